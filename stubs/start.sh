#!/usr/bin/env bash
# Starts every stand-in of stubs/ on this machine (each script says what it stands in for).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
for s in "$here"/*/start.sh; do bash "$s"; done
