#!/bin/sh
# Starts the DORMEVAN2012 UART adapter stand-in in the background and prints its serial-port name.
# Usage: stubs/Adapter/start.sh [LINK [SERIAL_NUMBER]] [more dormevan2012_adapter.py options]
# e.g.   stubs/Adapter/start.sh /dev/ttyUSB78 DV41800001 --level -30
# Then run the program with LD_PRELOAD=stubs/ptyshim/libptyshim.so. Stop: kill "$(cat /tmp/dormevan2012-adapter-LINKNAME.pid)"
here=$(cd "$(dirname "$0")" && pwd)
link=${1:-/dev/ttyUSB78}; sn=${2:-DV41800001}
[ $# -gt 2 ] && shift 2 || shift $#
sh "$here/../ptyshim/build.sh" || exit 1
[ -L "$link" ] && rm -f "$link"
python3 "$here/dormevan2012_adapter.py" --link "$link" --sn "$sn" "$@" >/tmp/dormevan2012-adapter-${link##*/}.log 2>&1 &
echo $! >/tmp/dormevan2012-adapter-${link##*/}.pid
i=0; while [ ! -L "$link" ] && [ $i -lt 50 ]; do sleep 0.1; i=$((i + 1)); done
[ -L "$link" ] || { cat /tmp/dormevan2012-adapter-${link##*/}.log; exit 1; }
echo "$link"
