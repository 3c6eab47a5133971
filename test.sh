#!/usr/bin/env bash
# Builds every part and runs all tests under Mono in a virtual display of their own.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ExcelStore.slnx -nologo -v q
ready=$(mktemp -u)
mkfifo "$ready"
Xvfb -displayfd 3 -screen 0 1280x800x24 -nolisten tcp 3>"$ready" 2>/dev/null &
trap 'kill $!; rm -f "$ready"' EXIT
read -r display <"$ready"
DISPLAY=":$display" mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" out/ExcelStore.Tests/ExcelStore.Tests.dll -noshadow
