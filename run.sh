#!/usr/bin/env bash
# Starts the game's host with the server-time stand-in on 127.0.0.1 (port 8090, or SERVER_TIME_PORT).
# An argument shifts the stand-in's clock by that many days, to show another day's word.
set -e
cd "$(dirname "$0")"
dotnet build example -nologo -v q
dotnet build stubs/ServerTimeService -nologo -v q
port=${SERVER_TIME_PORT:-8090}
dotnet run --no-build --project stubs/ServerTimeService -- "$port" "${1:-0}" &
server=$!
trap 'kill $server' EXIT
for i in $(seq 100); do
	(echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break
	sleep 0.1
done
WWW_PROXY=http://127.0.0.1:$port dotnet run --no-build --project example
