#!/usr/bin/env bash
# Builds the whole solution (and the native stand-ins in stubs/); with "test" it also runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
make -s -C stubs/LorvenexCommunication
dotnet build Lorvenex.sln -c Debug
if [ "${1:-}" = "test" ]; then
  dotnet test tests/Lorvenex.Tests.csproj -c Debug --no-build
fi
