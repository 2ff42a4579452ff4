#!/usr/bin/env bash
# Starts the game: the game server and course web server stand-ins on loopback (their output goes
# to Temp/servers.log), then the host program with its text screen on this terminal.
set -e
cd "$(dirname "$0")"
dotnet build Game.slnx -v q -nologo > /dev/null
mkdir -p Temp
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll > Temp/servers.log 2>&1 &
GAME_SERVER=$!
dotnet stubs/WebServer/bin/Debug/net10.0/WebServer.dll >> Temp/servers.log 2>&1 &
WEB_SERVER=$!
trap 'kill $GAME_SERVER $WEB_SERVER 2>/dev/null' EXIT
sleep 1
dotnet example/Host/bin/Debug/net10.0/Host.dll
