#!/bin/sh
# Builds libptyshim.so beside this script (not committed): LD_PRELOAD it into mono to open a pty as a serial port.
cd "$(dirname "$0")" && gcc -shared -fPIC -O2 -o libptyshim.so ptyshim.c -ldl
