#!/usr/bin/env bash
# Builds everything and runs all tests under Xvfb, against the stand-ins in stubs/.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl
LD_PRELOAD="$PWD/stubs/ptyserial.so" MONO_IOMAP=all xvfb-run -a dotnet test tests "$@"
