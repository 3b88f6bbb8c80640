#!/usr/bin/env bash
# Stand-in for the LED driver board and its serial cable: runs COMMAND with the board's stand-in
# (LEDDriverBoard.cs) on the far end of a virtual serial cable (a socat pty pair).
# Usage: stubs/led-driver.sh COMMAND...  (COMMAND finds the near end in LEDDRIVER_PORT)
set -eu
stubs=$(cd "$(dirname "$0")" && pwd)
bin="$stubs/bin"
mkdir -p "$bin"
if [ "$stubs/modemlines.c" -nt "$bin/modemlines.so" ]; then
	gcc -shared -fPIC -o "$bin/modemlines.so" "$stubs/modemlines.c" -ldl
fi
if [ "$stubs/LEDDriverBoard.cs" -nt "$bin/LEDDriverBoard.exe" ]; then
	mcs -r:System.dll -out:"$bin/LEDDriverBoard.exe" "$stubs/LEDDriverBoard.cs"
fi

tmp=$(mktemp -d)
pids=()
trap 'kill "${pids[@]}" 2> /dev/null; rm -rf "$tmp"' EXIT
socat pty,raw,echo=0,link="$tmp/board" pty,raw,echo=0,link="$tmp/port" &
pids+=($!)
until [ -e "$tmp/board" ] && [ -e "$tmp/port" ]; do sleep 0.1; done

export LD_PRELOAD="$bin/modemlines.so"
exec 3< <(mono "$bin/LEDDriverBoard.exe" "$(readlink -f "$tmp/board")" 2>&1)
pids+=($!)
read -r line <&3
echo "$line"
cat <&3 &
pids+=($!)

export LEDDRIVER_PORT=$(readlink -f "$tmp/port")
echo "LED driver port: $LEDDRIVER_PORT"
set +e
"$@"
exit $?
