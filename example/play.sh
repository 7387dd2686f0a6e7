#!/usr/bin/env bash
# Starts the game: the web stand-in on loopback, and the example host pointed at it.
# Usage: bash example/play.sh [SCRIPT]   (commands come from SCRIPT, else from standard input)
set -e
cd "$(dirname "$0")/.."
dotnet build Game.slnx -nologo -v q -clp:ErrorsOnly
port=${PORT:-8085}
dotnet stubs/WebServer/bin/Debug/net10.0/WebServer.dll "$port" --version "${VERSION:-4.6}" --price "${PRICE:-19.99}" > "${TMPDIR:-/tmp}/webserver.log" &
server=$!
trap 'kill $server' EXIT
sleep 1
WWW_BASE=http://127.0.0.1:$port PREFS=${PREFS:-game.prefs} dotnet example/bin/Debug/net10.0/example.dll "$@"
