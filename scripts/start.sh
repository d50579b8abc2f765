#!/bin/bash
# Builds and starts PostgreSQL (with the schema and data), the TUAM server stand-in and the site at
# http://$TUAM_ADDRESS:$TUAM_PORT/ (127.0.0.1:8080 by default); stays in the foreground until stopped.
# TUAM_NO_REGISTRY=1 starts the site without a registry file (the error page then offers to fetch it).
cd "$(dirname "$0")/.." || exit 1
bash scripts/setup.sh || exit 1
source scripts/lib.sh
build
trap stop_all EXIT
trap 'exit 0' INT TERM
start_db
start_server
start_site || exit 1
echo "TUAM Web Reporting at http://$TUAM_ADDRESS:$TUAM_PORT/ (TUAM server stand-in at http://127.0.0.1:$TUAM_SERVER_PORT/)"
wait
