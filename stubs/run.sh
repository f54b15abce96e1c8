#!/bin/sh
# Runs COMMAND in BINDIR with the serial adapter stand-in (i2cdev, linked as /dev/ttyUSB0, its traffic
# logged to i2cdev.log) on a virtual screen, with BINDIR on PATH (the viewer stand-in) and Mono
# preloaded with ptyfix.so so that it can open the adapter.
# Usage: stubs/run.sh BINDIR COMMAND...
cd "$1" || exit 1
shift
./i2cdev /dev/ttyUSB0 > i2cdev.log 2>&1 &
dev=$!
while [ ! -e /dev/ttyUSB0 ] && kill -0 $dev 2>/dev/null; do sleep 0.1; done
xvfb-run -a -s "-screen 0 1400x1000x24" env LD_PRELOAD="$PWD/ptyfix.so" PATH="$PWD:$PATH" "$@"
rc=$?
kill $dev
wait $dev
exit $rc
