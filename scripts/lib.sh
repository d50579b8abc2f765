#!/bin/bash
# Shared by start.sh and test.sh: PostgreSQL, the TUAM server stand-in and the site (nginx + fastcgi-mono-server4).
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
VAR="${TUAM_VAR:-$ROOT/var}"
SITE_SOURCE="$ROOT/IBM.TUAM.WebReporting/Web"
SITE="$SITE_SOURCE"
# A run with its own TUAM_VAR serves a copy of the site, so that runs side by side don't share runtime files.
if [ -n "${TUAM_VAR:-}" ]; then
    SITE="$VAR/site"
fi
TUAM_ADDRESS="${TUAM_ADDRESS:-127.0.0.1}"
TUAM_PORT="${TUAM_PORT:-8080}"
TUAM_FCGI_PORT="${TUAM_FCGI_PORT:-$((TUAM_PORT + 1))}"
TUAM_SERVER_PORT="${TUAM_SERVER_PORT:-$((TUAM_PORT + 2))}"
TUAM_PGPORT="${TUAM_PGPORT:-$((TUAM_PORT + 3))}"
PGBIN="$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)"
PIDS=()

build() {
    dotnet build "$ROOT/TUAM.sln" -nologo -v q || exit 1
}

start_db() {
    mkdir -p "$VAR/pgsock"
    if [ ! -f "$VAR/pg/PG_VERSION" ]; then
        mkdir -p "$VAR/pg"
        chown postgres "$VAR/pg" "$VAR/pgsock"
        runuser -u postgres -- "$PGBIN/initdb" -D "$VAR/pg" -U tuam -A trust >/dev/null || exit 1
    fi
    touch "$VAR/pg.log"
    chown postgres "$VAR/pgsock" "$VAR/pg.log"
    runuser -u postgres -- "$PGBIN/pg_ctl" -D "$VAR/pg" -l "$VAR/pg.log" -w start \
        -o "-p $TUAM_PGPORT -k $VAR/pgsock -c listen_addresses=127.0.0.1" >/dev/null || exit 1
    PGPID="$(head -1 "$VAR/pg/postmaster.pid")"
    "$PGBIN/dropdb" -h 127.0.0.1 -p "$TUAM_PGPORT" -U tuam --if-exists tuam
    "$PGBIN/createdb" -h 127.0.0.1 -p "$TUAM_PGPORT" -U tuam tuam || exit 1
    for f in schema.sql data.sql; do
        "$PGBIN/psql" -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$TUAM_PGPORT" -U tuam -d tuam -f "$ROOT/IBM.TUAM/Database/$f" >/dev/null || exit 1
    done
}

# The registry file that points at this PostgreSQL and this TUAM server stand-in.
write_registry() {
    mkdir -p "$(dirname "$1")"
    cat > "$1" <<XML
<?xml version="1.0" encoding="utf-8"?>
<Registry serverUrl="http://127.0.0.1:$TUAM_SERVER_PORT/">
  <DataSources reporting="TUAMDB">
    <DataSource name="TUAMDB" ConnectionType="PostgreSQL" PlatformType="Unix" ConnectionString="Host=127.0.0.1;Port=$TUAM_PGPORT;Database=tuam;Username=tuam;Password=tuam" />
  </DataSources>
</Registry>
XML
}

start_server() {
    write_registry "$VAR/registry.xml"
    mono "$ROOT/stubs/TuamServer/bin/Debug/TuamServer.exe" --prefix "http://127.0.0.1:$TUAM_SERVER_PORT/" \
        --users "$ROOT/stubs/TuamServer/users.txt" --registry "$VAR/registry.xml" >"$VAR/tuamserver.log" 2>&1 &
    PIDS+=($!)
}

start_site() {
    if [ "$SITE" != "$SITE_SOURCE" ]; then
        mkdir -p "$SITE"
        cp -r "$SITE_SOURCE/." "$SITE/"
        rm -rf "$SITE/App_Data"
    fi
    mkdir -p "$VAR/nginx" "$SITE/App_Data" "$SITE/data" "$SITE/reports/custom" "$SITE/reports/saved"
    if [ "${TUAM_NO_REGISTRY:-}" != "1" ]; then
        write_registry "$SITE/App_Data/registry.xml"
    fi
    mkdir -p "$VAR/aspnet-tmp"
    (cd "$SITE" && TMPDIR="$VAR/aspnet-tmp" MONO_IOMAP=all exec fastcgi-mono-server4 --applications=/:"$SITE" \
        --socket=tcp:127.0.0.1:"$TUAM_FCGI_PORT" >"$VAR/fastcgi.log" 2>&1) &
    PIDS+=($!)
    sed -e "s|@VAR@|$VAR|g" -e "s|@SITE@|$SITE|g" -e "s|@ROOT@|$ROOT|g" -e "s|@ADDRESS@|$TUAM_ADDRESS|g" \
        -e "s|@PORT@|$TUAM_PORT|g" -e "s|@FCGI_PORT@|$TUAM_FCGI_PORT|g" "$ROOT/scripts/nginx.conf" >"$VAR/nginx/nginx.conf"
    nginx -c "$VAR/nginx/nginx.conf" &
    PIDS+=($!)
    for i in $(seq 1 120); do
        curl -s -o /dev/null "http://$TUAM_ADDRESS:$TUAM_PORT/default.aspx" && return 0
        sleep 1
    done
    echo "the site did not answer" >&2
    return 1
}

stop_all() {
    for ((i = ${#PIDS[@]} - 1; i >= 0; i--)); do
        kill "${PIDS[$i]}" 2>/dev/null
    done
    wait 2>/dev/null
    if [ -n "${PGPID:-}" ]; then
        kill -INT "$PGPID" 2>/dev/null
        while kill -0 "$PGPID" 2>/dev/null; do sleep 0.2; done
    fi
}
