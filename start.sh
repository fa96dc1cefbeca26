#!/usr/bin/env bash
# README's start command: builds the program, starts the stand-ins of stubs/ and opens the program.
# Without a screen run it as: Xvfb :1 & DISPLAY=:1 ./start.sh   (screenshot: import -window root shot.png)
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/start.sh
dotnet build TerminalRenkBeden.csproj -nologo -v q
cd bin/Debug/net48
export http_proxy=http://127.0.0.1:${TCMB_PORT:-8089} MONO_IOMAP=all
exec mono TerminalRenkBeden.exe
