#!/usr/bin/env bash
# Stops the central bank rates feed stand-in started by start.sh on $TCMB_PORT (default 8089).
port=${TCMB_PORT:-8089}
pidfile=/tmp/tcmb-stub-$port.pid
[ -f "$pidfile" ] || exit 0
kill "$(cat "$pidfile")" 2>/dev/null || true
rm -f "$pidfile"
