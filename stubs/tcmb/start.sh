#!/usr/bin/env bash
# Starts the stand-in for the central bank's daily rates feed (server.py) on 127.0.0.1:$TCMB_PORT
# (default 8089); the program reaches it through http_proxy=http://127.0.0.1:$TCMB_PORT.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${TCMB_PORT:-8089}
pidfile=/tmp/tcmb-stub-$port.pid
if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then exit 0; fi
TCMB_PORT=$port nohup python3 "$here/server.py" >/tmp/tcmb-stub-$port.log 2>&1 &
echo $! >"$pidfile"
for _ in $(seq 50); do
  python3 -c "import socket,sys; socket.create_connection(('127.0.0.1', $port), 0.2)" 2>/dev/null && exit 0
  sleep 0.1
done
echo "tcmb stand-in did not start (see /tmp/tcmb-stub-$port.log)" >&2
exit 1
