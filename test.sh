#!/usr/bin/env bash
# Builds everything and runs tests/GZ.Tests under mono; the tests start the program as start.sh does.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build GZ.csproj -nologo -v q || exit 1
dotnet build stubs/SqlServer/SqlServer.csproj -c Release -nologo -v q || exit 1
dotnet build tests/GZ.Tests/GZ.Tests.csproj -nologo -v q || exit 1
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472" -name xunit.console.exe | head -1)
log=$(mktemp)
mono "$runner" tests/GZ.Tests/bin/Debug/net48/GZ.Tests.dll -noshadow -parallel none 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$log" | tail -1)
rm -f "$log"
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<< "$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<< "$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<< "$summary")
if [ -z "$summary" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ]
