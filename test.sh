#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/WelviVio.Tests.csproj -nologo -v q
export MONO_IOMAP=all LANG=cs_CZ.UTF-8
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a -s "-screen 0 800x600x24" mono "$runner" tests/bin/WelviVio.Tests.dll -parallel none -noshadow "$@"
