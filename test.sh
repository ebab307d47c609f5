#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono with a virtual display.
# Prints "N passed, N failed" as its last line; exits non-zero if the build or a test fails.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build ADUX1020Tool.slnx -nologo -v q || exit 1
# The board stand-in's serial port is a pty: Mono opens it only with this ioctl shim preloaded.
mkdir -p stubs/board/bin && gcc -shared -fPIC -O2 -o stubs/board/bin/libptyioctl.so stubs/board/ptyioctl.c -ldl || exit 1
export LD_PRELOAD="$PWD/stubs/board/bin/libptyioctl.so"
log=$(mktemp)
xvfb-run -a dotnet test ADUX1020Tool.slnx --no-build -nologo 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
line=$(grep -E "(Passed|Failed)!? +- +Failed: " "$log" | tail -1)
failed=$(echo "$line" | sed -nE 's/.*Failed: +([0-9]+).*/\1/p')
passed=$(echo "$line" | sed -nE 's/.*Passed: +([0-9]+).*/\1/p')
rm -f "$log"
echo "${passed:-0} passed, ${failed:-0} failed"
[ "$rc" = 0 ] && [ -n "$line" ]
