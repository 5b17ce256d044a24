#!/usr/bin/env bash
# Starts the program under Mono in the run folder run/, with the stand-in server (127.0.0.1:3700)
# and the stand-in EET service (127.0.0.1:3701). --no-server starts the program alone.
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
for p in WelviVio.csproj stubs/Server/Server.csproj stubs/EetService/EetService.csproj; do
  dotnet build "$p" -nologo -v q | grep -E " error |rror\(s\)" || true
done
mkdir -p run/server
[ -f run/phm_conf.xml ] || cp stubs/Server/phm_conf.xml run/
export MONO_IOMAP=all LANG=cs_CZ.UTF-8 FONTCONFIG_FILE="$root/mono-fonts.conf"
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
if [ "${1:-}" != "--no-server" ]; then
  mono stubs/Server/bin/Server.exe 3700 -data run/server -cert stubs/EetService/cert.cer -key stubs/EetService/cert.key & pids+=($!)
  mono stubs/EetService/bin/EetService.exe 3701 & pids+=($!)
  sleep 2
fi
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :7 -screen 0 240x320x24 -nolisten tcp & pids+=($!)
  export DISPLAY=:7
  sleep 1
fi
cd run
mono "$root/bin/WelviVio.exe"
