#!/usr/bin/env bash
# Stand-in run: starts the loader against the stand-in for the testing machine
# (stubs/TestingMachine, as the first device of src/devices.txt) over the stand-in for its
# cable, a socat pseudo-terminal pair with /dev/ttyUSB0 on the loader's side.
# Usage: stubs/start.sh [firmware file]
set -e
[ $# -eq 0 ] || set -- "$(realpath "$1")"
cd "$(dirname "$0")/.."
dotnet build src -nologo -v q
dotnet build stubs/TestingMachine -nologo -v q
gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl
tmp=$(mktemp -d)
socat pty,raw,echo=0,link=/dev/ttyUSB0 pty,raw,echo=0,link="$tmp/testing-machine" &
socat_pid=$!
trap 'kill $machine_pid $socat_pid 2>/dev/null' EXIT
while [ ! -e "$tmp/testing-machine" ]; do sleep 0.1; done
IFS=, read -r name id row flash <<< "$(grep -v '^ *#' src/devices.txt | grep -m1 . | tr -d ' ')"
mono stubs/TestingMachine/bin/Debug/net48/TestingMachine.exe "$tmp/testing-machine" "$id" "$row" "$flash" "$tmp/image.bin" &
machine_pid=$!
echo "Testing machine stand-in ($name) writes its flash to $tmp/image.bin on Go"
run=()
[ -n "$DISPLAY" ] || run=(xvfb-run -a)
"${run[@]}" env LD_PRELOAD="$PWD/stubs/ptyserial.so" MONO_IOMAP=all mono src/bin/Debug/net48/winbootldr.exe "$@"
