#!/usr/bin/env bash
# Builds EOL_Win and its tests and runs them under Mono on a virtual display. The device tests
# start the brake unit's stand-in (stubs/brake_unit.py) themselves; Mono's SerialPort reaches its
# pseudo terminal through the ioctl shim, built here.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/libptyioctl.so stubs/ptyioctl.c -ldl
DOTNET_CLI_UI_LANGUAGE=en LD_PRELOAD="$PWD/stubs/libptyioctl.so" LANG=pt_BR.UTF-8 MONO_IOMAP=all \
  xvfb-run -a dotnet test tests/EOL_Win.Tests "$@" < /dev/null
