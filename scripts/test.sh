#!/usr/bin/env bash
# Builds and starts the site, runs the tests under Mono against it, and stops the site.
# Exits non-zero when a test fails.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
trap '"$root/scripts/stop.sh"' EXIT
"$root/scripts/start.sh"
dotnet build "$root/tests/Tests.csproj" -nologo -v q
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" "$root/tests/bin/Tests.dll"
