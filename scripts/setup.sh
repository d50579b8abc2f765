#!/bin/bash
# Installs the Debian packages that the build, the site and the tests need.
set -e
packages="mono-complete mono-fastcgi-server4 nginx-light postgresql libgdiplus fontconfig fonts-dejavu-core"
missing=""
for p in $packages; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
