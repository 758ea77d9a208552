#!/usr/bin/env bash
# Stops what scripts/start.sh started.
RUN=${RUN_DIR:-/tmp/crmsys-run}
for p in nginx fastcgi vendor sql; do
    [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null
    rm -f "$RUN/$p.pid"
done
exit 0
