#!/usr/bin/env bash
# The start command: builds, starts the server stand-in on 127.0.0.1, points the game at it with
# http_proxy, runs the example host on standard input (its options pass through), stops the server.
# PORT (default 8765) and SERVER_DATA (default: the server's own data folder) may be set.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Game.sln -nologo -v q >&2
port="${PORT:-8765}"
server=(dotnet stubs/ExhibitionServer/bin/Debug/net10.0/ExhibitionServer.dll --port "$port")
[ -n "${SERVER_DATA:-}" ] && server+=(--data "$SERVER_DATA")
"${server[@]}" >&2 &
pid=$!
trap 'kill $pid 2>/dev/null' EXIT
for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null && break; sleep 0.1; done
http_proxy="http://127.0.0.1:$port" dotnet example/bin/Debug/net10.0/Example.dll "$@"
