#!/bin/sh
# Starts the BELTANIX dongle stand-in in the background and prints its serial-port name.
# Usage: stubs/BELTANIXDongle/start.sh [LINK [TONE_HZ [LEVEL_DBFS]]] [more beltanix_dongle.py options]
# e.g.   stubs/BELTANIXDongle/start.sh /dev/ttyUSB77 1000.5e6 -20
# Then run the program with LD_PRELOAD=stubs/ptyshim/libptyshim.so. Stop: kill "$(cat /tmp/beltanix-dongle-LINKNAME.pid)"
here=$(cd "$(dirname "$0")" && pwd)
link=${1:-/dev/ttyUSB77}; freq=${2:-1000.5e6}; level=${3:--20}
[ $# -gt 3 ] && shift 3 || shift $#
sh "$here/../ptyshim/build.sh" || exit 1
[ -L "$link" ] && rm -f "$link"
python3 "$here/beltanix_dongle.py" --link "$link" --freq "$freq" --level "$level" "$@" >/tmp/beltanix-dongle-${link##*/}.log 2>&1 &
echo $! >/tmp/beltanix-dongle-${link##*/}.pid
i=0; while [ ! -L "$link" ] && [ $i -lt 50 ]; do sleep 0.1; i=$((i + 1)); done
[ -L "$link" ] || { cat /tmp/beltanix-dongle-${link##*/}.log; exit 1; }
echo "$link"
