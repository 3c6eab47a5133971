#!/usr/bin/env bash
# Builds every part and runs all tests under Mono in a virtual display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ExcelStore.slnx -nologo -v q
xvfb-run -a -s "-screen 0 1280x800x24" mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" out/ExcelStore.Tests/ExcelStore.Tests.dll -noshadow
