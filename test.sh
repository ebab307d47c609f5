#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono with a virtual display.
# Prints "N passed, N failed" as its last line; exits non-zero if the build or a test fails.
# Tests that start the tool's program or AutoUpdate's dialogs run in test processes of their own:
# under Mono their forms belong to the first UI thread of a process, and Exit closes every form in it.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build ADUX1020Tool.slnx -nologo -v q || exit 1
# The board stand-in's serial port is a pty: Mono opens it only with this ioctl shim preloaded.
mkdir -p stubs/board/bin && gcc -shared -fPIC -O2 -o stubs/board/bin/libptyioctl.so stubs/board/ptyioctl.c -ldl || exit 1
export LD_PRELOAD="$PWD/stubs/board/bin/libptyioctl.so"
passed=0; failed=0; ok=1
run() {
  local log line p f rc
  log=$(mktemp)
  # -noreset: Xvfb resets when its last client leaves, and drops a connection made meanwhile: Mono's System.Drawing
  # opens and closes a display at start-up, and Windows Forms opens its own right after.
  xvfb-run -a -s -noreset timeout 300 dotnet test tests/Tests.csproj --no-build -nologo --filter "$1" 2>&1 | tee "$log"; rc=${PIPESTATUS[0]}
  [ "$rc" = 0 ] || ok=0
  line=$(grep -E "(Passed|Failed)!? +- +Failed: " "$log" | tail -1)
  f=$(echo "$line" | sed -nE 's/.*Failed: +([0-9]+).*/\1/p'); p=$(echo "$line" | sed -nE 's/.*Passed: +([0-9]+).*/\1/p')
  [ -n "$line" ] || { ok=0; f=1; }
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
  rm -f "$log"
}
own="MainWindowTests RemoteControlTests"
filter="FullyQualifiedName!~AutoUpdateTests"
for c in $own; do filter="$filter&FullyQualifiedName!~$c"; done
run "$filter"
for c in $own; do run "FullyQualifiedName~Tests.$c"; done
for t in $(grep -A1 '\[Fact' tests/AutoUpdateTests.cs | grep -oE 'public void \w+' | cut -d' ' -f3); do
  run "FullyQualifiedName=Tests.AutoUpdateTests.$t"
done
echo "$passed passed, $failed failed"
[ "$ok" = 1 ] && [ "$failed" = 0 ]
