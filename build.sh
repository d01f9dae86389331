#!/usr/bin/env bash
# Builds the whole solution (and the native stand-ins in stubs/); with "test" it also runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
make -s -C stubs/LorvenexCommunication
dotnet build Lorvenex.sln -c Debug
if [ "${1:-}" = "test" ]; then
  log=$(mktemp)
  dotnet test tests/Lorvenex.Tests.csproj -c Debug --no-build | tee "$log"
  sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+), Skipped: +([0-9]+).*/tests: \2 passed, \1 failed, \3 skipped/p' "$log"
fi
