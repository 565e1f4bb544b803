#!/usr/bin/env bash
# The start: builds, starts the service stand-in, then the game in the host, which reads the player's
# commands from standard input (see the README). The service stops when the host does.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build BallBounce.slnx -nologo -v q >&2
dotnet stubs/GameService/bin/Debug/net10.0/GameService.dll </dev/null >&2 &
service=$!
trap 'kill $service' EXIT
address=$(grep -o '127\.0\.0\.1:[0-9]*' stubs/GameService/appsettings.json)
for _ in $(seq 100); do (exec 3<>"/dev/tcp/${address%:*}/${address#*:}") 2>/dev/null && break; sleep 0.1; done
dotnet examples/Host/bin/Debug/net10.0/Host.dll
