#!/usr/bin/env bash
# Starts the backend stand-in and the example together: bash example/run.sh [commands-file]
set -euo pipefail
cd "$(dirname "$0")/.."
PORT=${PORT:-8765}
dotnet build example/Example.csproj -v q -nologo >/dev/null
dotnet build stubs/Server/Server.csproj -v q -nologo >/dev/null
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$PORT" >/tmp/galnetix-server.log 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 0.2; done
SCRIPT=${1:+$(realpath "$1")}
mkdir -p example/data && cd example/data
http_proxy=http://127.0.0.1:$PORT dotnet ../bin/Debug/net10.0/Example.dll ${SCRIPT:+"$SCRIPT"}
