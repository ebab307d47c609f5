#!/usr/bin/env bash
# Stands in for the board's firmware flashing program (the outside tool that Tools > Firmware
# Update starts with the packaged firmware hex; App.config key FLASHING_TOOL). It checks the Intel
# HEX file as a flasher would before programming (record syntax, checksums, end record), counts the
# bytes it would write, and reports the result on stdout and, if FLASHER_LOG is set, in that file.
# Usage: flash.sh <firmware.hex>    Exit code 0 = flashed, 1 = bad or missing file.
hex="${1:-}"
report() {
    echo "$1"
    if [ -n "${FLASHER_LOG:-}" ]; then echo "$1" >>"$FLASHER_LOG"; fi
}
if [ ! -f "$hex" ]; then report "FAIL no such file: $hex"; exit 1; fi
bytes=0; line=0; ended=0
while IFS= read -r rec || [ -n "$rec" ]; do
    rec="${rec%$'\r'}"; line=$((line + 1))
    [ -z "$rec" ] && continue
    if [[ ! "$rec" =~ ^:([0-9A-Fa-f]{2})+$ ]]; then report "FAIL line $line: not a hex record"; exit 1; fi
    sum=0
    for ((i = 1; i < ${#rec}; i += 2)); do sum=$((sum + 16#${rec:i:2})); done
    if (( sum % 256 != 0 )); then report "FAIL line $line: checksum"; exit 1; fi
    count=$((16#${rec:1:2})); type=$((16#${rec:7:2}))
    if (( ${#rec} != 11 + 2 * count )); then report "FAIL line $line: length"; exit 1; fi
    if (( type == 0 )); then bytes=$((bytes + count)); fi
    if (( type == 1 )); then ended=1; break; fi
done <"$hex"
if (( ended == 0 )); then report "FAIL no end record"; exit 1; fi
report "OK flashed $bytes bytes from $(basename "$hex")"
exit 0
