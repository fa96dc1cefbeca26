#!/usr/bin/env bash
# Stand-in for the ERP's MySQL server: starts a local MariaDB on 127.0.0.1:$ERP_PORT with its own
# data folder, creates database `erp` and user terminal/terminal, then (re)loads every
# stubs/erp/*.sql file in name order into a freshly recreated `erp`.
# If the server already runs on that port (same data folder), only the reload is done.
set -euo pipefail

ERP_PORT="${ERP_PORT:-3316}"
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
DATA="/tmp/erp-data-$ERP_PORT"
SOCK="$DATA/mariadbd.sock"
PIDF="$DATA/mariadbd.pid"
LOG="$DATA/mariadbd.err"

root_sql() { mariadb --no-defaults --socket="$SOCK" -uroot "$@"; }
alive() { mariadb-admin --no-defaults --socket="$SOCK" -uroot --connect-timeout=2 ping >/dev/null 2>&1; }

if ! alive; then
    if [ ! -d "$DATA/mysql" ]; then
        mkdir -p "$DATA"
        mariadb-install-db --no-defaults --datadir="$DATA" --user=root \
            --auth-root-authentication-method=normal --skip-test-db \
            --lower-case-table-names=1 --character-set-server=latin1 \
            >"$DATA/install.log" 2>&1 || { echo "erp: mariadb-install-db failed, see $DATA/install.log" >&2; exit 1; }
    fi
    rm -f "$SOCK" "$PIDF"
    setsid mariadbd --no-defaults --datadir="$DATA" --user=root \
        --bind-address=127.0.0.1 --port="$ERP_PORT" --socket="$SOCK" --pid-file="$PIDF" \
        --log-error="$LOG" --skip-name-resolve \
        --lower-case-table-names=1 \
        --character-set-server=latin1 --collation-server=latin1_swedish_ci \
        --log-bin-trust-function-creators=1 \
        </dev/null >/dev/null 2>&1 &
    for _ in $(seq 1 300); do
        alive && break
        sleep 0.1
    done
    alive || { echo "erp: server did not answer on port $ERP_PORT, see $LOG" >&2; exit 1; }
fi

root_sql <<'SQL'
DROP DATABASE IF EXISTS erp;
CREATE DATABASE erp CHARACTER SET latin1 COLLATE latin1_swedish_ci;
CREATE USER IF NOT EXISTS 'terminal'@'127.0.0.1' IDENTIFIED BY 'terminal';
CREATE USER IF NOT EXISTS 'terminal'@'localhost' IDENTIFIED BY 'terminal';
GRANT ALL PRIVILEGES ON erp.* TO 'terminal'@'127.0.0.1';
GRANT ALL PRIVILEGES ON erp.* TO 'terminal'@'localhost';
SQL

n=0
while IFS= read -r f; do
    root_sql --default-character-set=utf8mb4 erp <"$f" || { echo "erp: loading $(basename "$f") failed" >&2; exit 1; }
    n=$((n + 1))
done < <(LC_ALL=C ls -1 "$HERE"/*.sql 2>/dev/null | LC_ALL=C sort)

echo "erp: MariaDB on 127.0.0.1:$ERP_PORT (data $DATA) database erp user terminal/terminal, $n sql file(s) loaded"
