#!/bin/bash
# Builds, starts PostgreSQL, the TUAM server stand-in and the site on private ports, runs the tests under mono,
# stops what it started and exits with the tests' status.
cd "$(dirname "$0")/.." || exit 1
export TUAM_PORT="${TUAM_PORT:-18080}"
bash scripts/setup.sh || exit 1
source scripts/lib.sh
build
trap stop_all EXIT
start_db
start_server
start_site || { tail -50 "$VAR/fastcgi.log"; exit 1; }
export TUAM_REGISTRY="$VAR/registry.xml" TUAM_SITE_URL="http://$TUAM_ADDRESS:$TUAM_PORT/" \
    TUAM_SERVER_URL="http://127.0.0.1:$TUAM_SERVER_PORT/" TUAM_SITE_ROOT="$SITE" \
    TUAM_DB="Host=127.0.0.1;Port=$TUAM_PGPORT;Database=tuam;Username=tuam;Password=tuam"
mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/Tests.dll -parallel none "$@"
