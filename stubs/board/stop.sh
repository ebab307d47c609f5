#!/usr/bin/env bash
# Stops the board stand-in and its socat pty pair started by start.sh. Usage: stop.sh [-n N]
n=0
if [ "${1:-}" = "-n" ]; then n="$2"; fi
state="/tmp/boardstandin-ttyUSB$n"
for p in board socat; do
    if [ -f "$state/$p.pid" ]; then
        pid="$(cat "$state/$p.pid")"
        kill "$pid" 2>/dev/null
        for _ in $(seq 40); do kill -0 "$pid" 2>/dev/null || break; sleep 0.05; done
        rm -f "$state/$p.pid"
    fi
done
[ -L "/dev/ttyUSB$n" ] && rm -f "/dev/ttyUSB$n"
rm -f "$state/board"
exit 0
