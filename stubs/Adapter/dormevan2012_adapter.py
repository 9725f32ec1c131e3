#!/usr/bin/env python3
"""Stand-in for the DORMEVAN2012 UART adapter (the device behind MainForm.serialPort, "Firmware update" panel).

A device program on a pseudo-terminal, linked under a serial-port name (e.g. /dev/ttyUSB78) that
SerialPort.GetPortNames() lists. It speaks the frames of Protocol/DORMEVAN2012Adapter.cs:
  frame: 0x10, ID, SubID, LEN_L, LEN_H, payload, AA AA 10 03 (Make_Minimum_Packet :123); LEN <= 272 (:378)
  0x08 SendCalibrationData sub 0x00..0x36 -> 0x04 Ack (b2 = ErrorType 0), the slice kept in a pending image;
       sub 0x37 SaveFile -> Ack and the pending image becomes the stored one; bad sub / length -> 0x05 Nack;
  0x07 ReceiveCalibrationData -> Ack, then ten 0x09 frames, sub 0..9 (Compare_Calibration_Data :279):
       0-6 amplitude tables (272 B), 7 linearity (160 B), 8 serial number (10 B), 9 frequency offset (4 B);
  0x01 Run (15-byte payload) -> Ack, then 0x06 frames, b2 = segment, up to 61 little-endian floats (dBm)
       each (Write_to_DORMEVANDongle, MainForm.AdapterProtocol.cs), a noise floor with a tone, sweep after sweep; 0x02 Stop -> Ack, stops.
Before any upload the image is all zero but for a serial number of its own.
Usage: dormevan2012_adapter.py --link /dev/ttyUSB78 --sn DV41800001 --tone 0.5 --level -30
"""
import argparse, math, os, random, select, signal, struct, sys, time, tty

TRAILER = b'\xaa\xaa\x10\x03'
RUN, STOP, ACK, NACK, DATA, GET_CAL, SEND_CAL, CAL_DATA = 0x01, 0x02, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09
# Protocol/DORMEVAN2012.cs:11 ErrorType codes
OK, POINTS_ERROR, FORMAT_ERROR, CAL_SUBID_ERROR, CAL_LENGTH_ERROR = 0, 7, 14, 19, 20
SAVE_FILE = 0x37
IMAGE_LENGTH = 14 + 7 * 272 + 160      # CalibrationFile/DORMEVAN2012.cs:22
SEGMENT = 61                           # floats per 0x06 frame (MainForm.AdapterProtocol.cs)
RUN_LENGTH = 15                        # Make_Run_Command_Packet, DORMEVAN2012Adapter.cs:153


def frame(cid, sub=0, payload=b''):
    return bytes([0x10, cid, sub]) + struct.pack('<H', len(payload)) + payload + TRAILER


def slice_place(sub):
    """(offset, length) in the image of send sub id `sub`, as Make_Calibration_Data_Packet
    (DORMEVAN2012Adapter.cs:201-271) cuts it: SN 10 B at 4, offset 4 B at 0, SaveFile none,
    else 14 + the lengths of all lower subs, 32 B for every seventh (X6) slice, 40 B otherwise."""
    if sub == 0x35:
        return 4, 10
    if sub == 0x36:
        return 0, 4
    if sub == SAVE_FILE:
        return 0, 0
    size = lambda j: 32 if j % 7 == 6 else 40
    return 14 + sum(size(j) for j in range(sub)), size(sub)


def readback(image):
    """The 0x09 frames for sub 0..9, placed as Compare_Calibration_Data (:279-323) checks them."""
    parts = [image[14 + n * 272:14 + (n + 1) * 272] for n in range(7)]
    parts += [image[1918:2078], image[4:14], image[0:4]]
    return [frame(CAL_DATA, sub, p) for sub, p in enumerate(parts)]


class Adapter:
    def __init__(self, args):
        self.a = args
        self.image = bytearray(IMAGE_LENGTH)
        self.image[4:14] = args.sn.encode('ascii')[:10].ljust(10, b'0')
        self.pending = bytearray(self.image)
        self.points = 0          # sample count of the running sweep, 0 = stopped
        self.segment = 0

    def log(self, *msg):
        if self.a.verbose:
            print('adapter:', *msg, file=sys.stderr, flush=True)

    def handle(self, f):
        """Answers one host frame; returns the replies."""
        cid, sub, payload = f[1], f[2], f[5:-4]
        self.log('rx id 0x%02X sub 0x%02X len %d' % (cid, sub, len(payload)))
        if cid == SEND_CAL:
            if sub > SAVE_FILE:
                return [frame(NACK, CAL_SUBID_ERROR)]
            at, size = slice_place(sub)
            if len(payload) != size:
                return [frame(NACK, CAL_LENGTH_ERROR)]
            self.pending[at:at + size] = payload
            if sub == SAVE_FILE:
                self.image = bytearray(self.pending)
                self.log('image saved, serial number', self.image[4:14].decode('ascii', 'replace'))
            return [frame(ACK, OK)]
        if cid == GET_CAL:
            return [frame(ACK, OK)] + readback(self.image)
        if cid == RUN:
            if len(payload) != RUN_LENGTH:
                return [frame(NACK, FORMAT_ERROR)]
            tg, rbw, att, direction, points, corr, pn, _ = struct.unpack('<fIBBHBBB', payload)
            if not 0 < points <= 256 * SEGMENT:          # segment index is one byte
                return [frame(NACK, POINTS_ERROR)]
            self.log('run tg %.1f rbw %d att %d dir %d points %d corr %d pn %d' % (tg, rbw, att, direction, points, corr, pn))
            self.points, self.segment = points, 0
            return [frame(ACK, OK)]
        if cid == STOP:
            self.points = 0
            return [frame(ACK, OK)]
        return [frame(NACK, FORMAT_ERROR)]

    def data(self):
        """Next 0x06 frame: noise floor plus a tone at --tone of the sweep, power-summed, in dBm."""
        a, first = self.a, self.segment * SEGMENT
        count = min(SEGMENT, self.points - first)
        centre, floor, tone = a.tone * (self.points - 1), 10 ** (a.floor / 10), 10 ** (a.level / 10)
        vals = [10 * math.log10(floor * random.expovariate(1.0) + tone * math.exp(-((i - centre) / a.width) ** 2))
                for i in range(first, first + count)]
        out = frame(DATA, self.segment, struct.pack('<%df' % count, *vals))
        self.segment = 0 if first + count >= self.points else self.segment + 1
        return out


def take_frame(buf):
    """Cuts one host frame from the front of buf; returns (frame or None, rest)."""
    start = buf.find(b'\x10')
    if start < 0:
        return None, b''
    buf = buf[start:]
    if len(buf) < 9:
        return None, buf
    end = 9 + buf[3] + 256 * buf[4]
    if end <= 9 + 272 and len(buf) < end:
        return None, buf
    if end > 9 + 272 or buf[end - 4:end] != TRAILER:
        return take_frame(buf[1:])       # not a frame start: resync on the next DLE
    return buf[:end], buf[end:]


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument('--link', default='/dev/ttyUSB78', help='serial-port name linked to the pty')
    ap.add_argument('--sn', default='DV41800001', help='10-character serial number before any upload')
    ap.add_argument('--floor', type=float, default=-90.0, help='noise floor, dBm')
    ap.add_argument('--level', type=float, default=-30.0, help='tone level, dBm')
    ap.add_argument('--tone', type=float, default=0.5, help='tone position as a fraction of the sweep')
    ap.add_argument('--width', type=float, default=2.0, help='tone half width, points')
    ap.add_argument('--interval', type=float, default=0.02, help='seconds between data frames')
    ap.add_argument('--verbose', action='store_true')
    a = ap.parse_args()

    master, slave = os.openpty()
    tty.setraw(slave)
    os.set_blocking(master, False)
    if os.path.islink(a.link):
        os.unlink(a.link)
    os.symlink(os.ttyname(slave), a.link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print(a.link, flush=True)
    dev, rx, busy, last_data = Adapter(a), b'', b'', 0.0
    try:
        while True:
            now = time.monotonic()
            if not busy and dev.points and now - last_data >= a.interval:
                busy, last_data = dev.data(), now
            r, w, _ = select.select([master], [master] if busy else [], [], 0.005)
            if r:
                try:
                    rx += os.read(master, 65536)
                except OSError:
                    time.sleep(0.05)
                while True:
                    f, rx = take_frame(rx)
                    if not f:
                        break
                    busy += b''.join(dev.handle(f))
            if w and busy:
                busy = busy[os.write(master, busy):]
    finally:
        if os.path.islink(a.link):
            os.unlink(a.link)


if __name__ == '__main__':
    main()
