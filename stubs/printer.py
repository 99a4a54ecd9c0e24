#!/usr/bin/env python3
"""Stand-in for the serial ESC/POS receipt printer, which is a device and not to be had here.

printer.py PATH OUTFILE opens a virtual serial port (a pseudo-terminal), links it at PATH (such as
/dev/ttyUSB0, so that the port box lists it), appends every byte it receives to OUTFILE, and answers
each real-time status request 10 04 n with the status byte 12 (no error). It runs until it is
stopped, and then removes the link.
"""
import os
import pty
import signal
import sys
import tty

path, outfile = sys.argv[1], sys.argv[2]
master, slave = pty.openpty()
tty.setraw(slave)  # the slave stays open here too, so that the program may close and reopen it
if os.path.lexists(path):
    os.remove(path)
os.symlink(os.ttyname(slave), path)
signal.signal(signal.SIGTERM, lambda signum, frame: sys.exit(0))

try:
    with open(outfile, "ab", buffering=0) as log:
        pending = b""
        while True:
            data = os.read(master, 4096)
            log.write(data)
            pending += data
            start = pending.find(b"\x10\x04")
            while 0 <= start < len(pending) - 2:
                os.write(master, b"\x12")
                pending = pending[start + 3:]
                start = pending.find(b"\x10\x04")
            pending = pending[start:] if start >= 0 else pending[-1:]
finally:
    os.remove(path)
