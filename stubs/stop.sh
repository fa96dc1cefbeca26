#!/usr/bin/env bash
# Stops every stand-in of stubs/.
here=$(cd "$(dirname "$0")" && pwd)
for s in "$here"/*/stop.sh; do bash "$s" || true; done
