#!/usr/bin/env bash
# Builds (unless SKIP_BUILD=1) and starts CRMSYS on 127.0.0.1: the SQL Server stand-in, the vendor-server
# stand-in, fastcgi-mono-server4 with the site, and nginx in front of it. Stop with scripts/stop.sh.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
SITE=${SITE:-$ROOT/CRMSYS/src}
RUN=${RUN_DIR:-/tmp/crmsys-run}
WEB_PORT=${WEB_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9101}
SQL_PORT=${SQL_PORT:-14330}
VENDOR_PORT=${VENDOR_PORT:-8091}
mkdir -p "$RUN"
if [ "${SKIP_BUILD:-0}" != 1 ]; then
    dotnet build "$ROOT/CRMSYS.sln" -v q -nologo
fi
wait_for() { # file, text, pid
    for _ in $(seq 1 600); do
        grep -q "$2" "$1" 2>/dev/null && return 0
        kill -0 "$3" 2>/dev/null || break
        sleep 0.1
    done
    echo "$1: not started" >&2; cat "$1" >&2; exit 1
}
dotnet "$ROOT/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" --port "$SQL_PORT" --db "$RUN/crmsys.db" \
    --schema "$ROOT/DAL/sql/CRMSYS.sql" > "$RUN/sql.log" 2>&1 &
echo $! > "$RUN/sql.pid"
wait_for "$RUN/sql.log" listening "$(cat "$RUN/sql.pid")"
if [ -f "$ROOT/stubs/Vendor/bin/Vendor.exe" ]; then
    MONO_PATH="$SITE/bin" mono "$ROOT/stubs/Vendor/bin/Vendor.exe" "$VENDOR_PORT" "http://127.0.0.1:$WEB_PORT" \
        "$SITE" > "$RUN/vendor.log" 2>&1 &
    echo $! > "$RUN/vendor.pid"
    wait_for "$RUN/vendor.log" listening "$(cat "$RUN/vendor.pid")"
fi
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:"$FCGI_PORT" \
    > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
for _ in $(seq 1 600); do (exec 3<>"/dev/tcp/127.0.0.1/$FCGI_PORT") 2>/dev/null && break; sleep 0.1; done
sed -e "s|@RUN@|$RUN|g" -e "s|@SITE@|$SITE|g" -e "s|@WEB_PORT@|$WEB_PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" \
    "$ROOT/scripts/nginx.conf" > "$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf"
echo "CRMSYS: http://127.0.0.1:$WEB_PORT/Handlers/Login.aspx"
