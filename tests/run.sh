#!/usr/bin/env bash
# README's test command: builds the program and its tests, starts the stand-ins, runs every test
# under Mono and ends with the runner's totals as "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
bash stubs/start.sh
dotnet build tests/TerminalRenkBeden.Tests/TerminalRenkBeden.Tests.csproj -nologo -v q
out=tests/TerminalRenkBeden.Tests/bin/Debug/net48
export http_proxy=http://127.0.0.1:${TCMB_PORT:-8089} MONO_REGISTRY_PATH=$PWD/$out/registry MONO_IOMAP=all
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
cmd=(mono "$runner" "$out/TerminalRenkBeden.Tests.dll" -noshadow)
[ -n "${DISPLAY:-}" ] || cmd=(xvfb-run -a "${cmd[@]}")
set +e
"${cmd[@]}" | tee "$out/tests.log"
rc=${PIPESTATUS[0]}
set -e
line=$(grep -E "=== TEST EXECUTION SUMMARY ===" -A3 "$out/tests.log" | grep -oE "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" | tail -1)
if [ -z "$line" ]; then
  echo "test run failed: the runner ended (exit $rc) without its summary, see $out/tests.log" >&2
  exit 1
fi
total=$(echo "$line" | sed -E 's/Total: ([0-9]+).*/\1/'); failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/'); errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit "$rc"
