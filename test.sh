#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, then runs the tests under Mono and Xvfb.
# Arguments go to xunit.console (for example: -class WelviVio.Tests.FrmMainTests).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/WelviVio.Tests.csproj -nologo -v q
export MONO_IOMAP=all LANG=cs_CZ.UTF-8 FONTCONFIG_FILE="$PWD/mono-fonts.conf"
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
log=$(mktemp)
trap 'rm -f "$log"' EXIT
set +e
xvfb-run -a -s "-screen 0 240x320x24" mono "$runner" tests/bin/WelviVio.Tests.dll -parallel none -noshadow "$@" | tee "$log"
status=${PIPESTATUS[0]}
set -e
# The closing line in the plain form: "N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" | tail -1 |
  awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
exit $status
