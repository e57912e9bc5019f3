#!/bin/bash
# Starts the check-in server stand-in on 127.0.0.1:$PORT (default 5180), points the program's
# server address (build/ServiceConfig.xml) at it and starts the program from the build output.
set -e
cd "$(dirname "$0")"
[ -f build/ValroZo.exe ] || dotnet build ValroZo.sln -nologo -v q
PORT=${PORT:-5180}
mono build/CheckInServer/CheckInServer.exe "$PORT" &
SERVER=$!
trap 'kill $SERVER' EXIT
cd build
printf '<?xml version="1.0" encoding="utf-8"?>\n<ServiceConfig>\n  <ServiceAddress>http://127.0.0.1:%s</ServiceAddress>\n</ServiceConfig>\n' "$PORT" > ServiceConfig.xml
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then mono ValroZo.exe; else xvfb-run -a mono ValroZo.exe; fi
