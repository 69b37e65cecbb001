#!/usr/bin/env bash
# Starts EOL_Win as its users start it (Program.Main -> frmPai), here under Mono, with the
# stand-ins of stubs/ beside it: the brake unit (ABS or TS, first argument, default ABS) on a
# pseudo terminal linked at /dev/ttyUSB0, and the update-check server on 127.0.0.1:8765. The
# program's ping and version URL settings are pointed at this machine in its EOL_Win.exe.config.
# Without a DISPLAY it runs on Xvfb.
set -e
cd "$(dirname "$0")"
unit="${1:-ABS}"; shift || true
dotnet build src/EOL_Win.csproj -v q -nologo
gcc -shared -fPIC -o stubs/libptyioctl.so stubs/ptyioctl.c -ldl
out=src/bin/Debug/net48
sed -i -e 's#<value>8\.8\.8\.8</value>#<value>127.0.0.1</value>#' \
  -e 's#<value>https://download\.vendor-updates\.example/EOLversion\.json</value>#<value>http://127.0.0.1:8765/EOLversion.json</value>#' \
  "$out/EOL_Win.exe.config"
python3 stubs/update_server.py stubs/EOLversion.json 8765 & server=$!
python3 stubs/brake_unit.py "$unit" "$@" & device=$!
trap 'kill $server $device 2>/dev/null' EXIT
sleep 1
shim="$PWD/stubs/libptyioctl.so"
cd "$out"
run="mono EOL_Win.exe"
[ -n "$DISPLAY" ] || run="xvfb-run -a $run"
LD_PRELOAD="$shim" LANG=pt_BR.UTF-8 MONO_IOMAP=all $run < /dev/null
