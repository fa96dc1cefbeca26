#!/usr/bin/env bash
# Stand-in for the ERP's MySQL server: stops the MariaDB that start.sh started for $ERP_PORT.
set -uo pipefail

ERP_PORT="${ERP_PORT:-3316}"
DATA="/tmp/erp-data-$ERP_PORT"
SOCK="$DATA/mariadbd.sock"
PIDF="$DATA/mariadbd.pid"

if mariadb-admin --no-defaults --socket="$SOCK" -uroot --connect-timeout=2 shutdown >/dev/null 2>&1; then
    echo "erp: server on port $ERP_PORT stopped"
elif [ -s "$PIDF" ] && kill "$(cat "$PIDF")" 2>/dev/null; then
    for _ in $(seq 1 100); do kill -0 "$(cat "$PIDF" 2>/dev/null)" 2>/dev/null || break; sleep 0.1; done
    echo "erp: server on port $ERP_PORT stopped"
else
    echo "erp: no server running on port $ERP_PORT"
fi
