#!/usr/bin/env bash
# Starts the board stand-in (BoardStandIn.cs) behind a socat pty pair whose program end is
# /dev/ttyUSB<N>, where SerialPort.GetPortNames() lists it like a USB serial adapter.
# Usage: stubs/board/start.sh [-n N] [--map <xml>] [--chipid <hex>] [--mute <command>]... [--split-regs]
#   (N defaults to 0; run as root; the options are BoardStandIn.cs's)
# Stop with stubs/board/stop.sh [-n N]. Programs that open the port need
#   LD_PRELOAD=<this folder>/bin/libptyioctl.so MONO_IOMAP=all   (the lib is built here if needed).
set -eu
here="$(cd "$(dirname "$0")" && pwd -P)"
n=0
if [ "${1:-}" = "-n" ]; then n="$2"; shift 2; fi
state="/tmp/boardstandin-ttyUSB$n"
lib="$here/bin/libptyioctl.so"
exe="$here/bin/Debug/net48/BoardStandIn.exe"
map="$here/../../ADUX1020Tool/ADPD103_R0.xml"

mkdir -p "$here/bin"
if [ ! -f "$lib" ] || [ "$here/ptyioctl.c" -nt "$lib" ]; then
    gcc -shared -fPIC -O2 -o "$lib" "$here/ptyioctl.c" -ldl
fi
if [ ! -f "$exe" ]; then
    dotnet build "$here/BoardStandIn.csproj" -nologo -v q >/dev/null
fi
"$here/stop.sh" -n "$n"
mkdir -p "$state"

setsid socat pty,raw,echo=0,link="/dev/ttyUSB$n" pty,raw,echo=0,link="$state/board" \
    </dev/null >"$state/socat.log" 2>&1 &
echo $! >"$state/socat.pid"
for _ in $(seq 100); do [ -e "/dev/ttyUSB$n" ] && [ -e "$state/board" ] && break; sleep 0.05; done

setsid mono "$exe" --map "$map" "$@" "$state/board" </dev/null >"$state/board.log" 2>&1 &
echo $! >"$state/board.pid"
for _ in $(seq 300); do
    grep -q "ready" "$state/board.log" 2>/dev/null && { echo "board stand-in on /dev/ttyUSB$n"; exit 0; }
    kill -0 "$(cat "$state/board.pid")" 2>/dev/null || break
    sleep 0.05
done
cat "$state/board.log" >&2
"$here/stop.sh" -n "$n"
exit 1
