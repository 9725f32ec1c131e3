#!/usr/bin/env python3
"""Stand-in for a BELTANIX serial/USB-CDC dongle (the device behind MainForm.mySerialPort).

A device program on a pseudo-terminal, linked under a serial-port name (e.g. /dev/ttyUSB77) that
SerialPort.GetPortNames() lists. It speaks the frames the program builds and parses:
  host frame / ack:  0x10, CMD, b2, b3, b4, b5, LEN_L, LEN_H, payload, AA AA AA AA 10 03; ack CMD|0x80
  0x19 -> 0x99 with the serial number (50 bytes); 0x14 -> 0x94 status 0x80 and keeps the new number;
  0x12 -> 0x92 (b3, b4 echoed) and keeps the calibration buffer of type b2; 0x17 -> 0x97 with that
  buffer (else a table of its own); 0x11 -> 0x91 and keeps the hopping table; 0x13 -> 0x93;
  0x10 -> 0x90, and with a non-zero working mode streams data packages sized from the frame's tags:
  PackageHeaderLength-4 bytes 7E E7 7E ..., group index and package index (12 bit LE), then 12-bit
  samples (low byte, high nibble) of a synthesised tone plus noise around mid-scale 2057.
Working mode 0 stops the stream. Usage: beltanix_dongle.py --link /dev/ttyUSB77 --freq 1000.5e6 --level -20
--mod KIND,RATE,DEV modulates the tone, computed on the sample clock: fsk (pseudo-random bits at RATE
baud, +-DEV Hz), psk (QPSK symbols at RATE baud), fm (sine of RATE Hz, DEV Hz peak), am (depth DEV).
"""
import argparse, array, math, os, random, select, signal, struct, sys, time, tty

TRAILER = b'\xaa\xaa\xaa\xaa\x10\x03'
# Tag -> value size of the 0x10 config frame (SendCommand, MainForm.BELTANIXCommands.cs).
TAG_SIZE = {0x00: 4, 0x01: 8, 0x02: 8, 0x03: 4, 0x04: 4, 0x05: 4, 0x07: 1, 0x08: 8, 0x09: 8, 0x0A: 8,
            0x0B: 2, 0x0C: 2, 0x0D: 2, 0x0E: 8, 0x0F: 1, 0x10: 4, 0x11: 4, 0x12: 1, 0x13: 1, 0x14: 8,
            0x15: 2, 0x16: 8, 0x17: 2, 0x18: 2, 0x19: 2, 0x1A: 8, 0x1B: 8, 0x1C: 4, 0x1D: 8, 0x1E: 1,
            0x1F: 1, 0x20: 1, 0x21: 1}
TAG_SIZE.update((t, 2) for t in range(0x28, 0x3A))
DOUBLE_TAGS = {0x08, 0x09, 0x0A, 0x0E, 0x14, 0x16, 0x1A, 0x1B, 0x1D}
FLOAT_TAGS = {0x04, 0x05}
DC = 2057          # mid-scale the program subtracts (SADongleParameter.DC, BELTANIXDongleFunction.cs:261)
CHUNK = 256        # calibration slice (everyCaliDataLength, MainForm.cs:274)
SN_DATA_LENGTH = 50  # 0x99 payload bytes the program reads (snDataLength, MainForm.cs:290)


def frame(cmd, b2=0, b3=0, b4=0, status=0, payload=b''):
    return bytes([0x10, cmd, b2, b3, b4, status]) + struct.pack('<H', len(payload)) + payload + TRAILER


def parse_tags(payload):
    tags, i = {}, 0
    while i < len(payload) and payload[i] in TAG_SIZE:
        tag, size = payload[i], TAG_SIZE[payload[i]]
        raw = payload[i + 1:i + 1 + size]
        if len(raw) < size:
            break
        fmt = 'd' if tag in DOUBLE_TAGS else 'f' if tag in FLOAT_TAGS else {1: 'B', 2: 'H', 4: 'I', 8: 'Q'}[size]
        tags[tag] = struct.unpack('<' + fmt, raw)[0]
        i += 1 + size
    return tags


def own_calibration(kind, lowlow_mhz):
    """Calibration buffer laid out as makeCalibrationBuffer (MainForm.GeneratorCalibration.cs) makes it: byte 0 =
    slice count - 1; type 2: #freq u16, #levels u8, freq/1e9 u16 each, levels as doubles, then the
    5 x 78 table (all 0 dB: no correction); type 3: four scope offsets (0); types 0/1: nothing."""
    body = b''
    if kind == 2:
        freqs = [1e9] + [k * 5e9 for k in range(1, 7)] + [lowlow_mhz * 1e9, 40e9] + \
                [k * 25e9 for k in range(2, 9)] + [k * 100e9 for k in range(3, 65)]   # setCalFreqRef order, mHz
        levels = [0, -10, -20, -30, -40]
        body = struct.pack('<HB', len(freqs), len(levels)) + b''.join(struct.pack('<H', int(f // 1e9)) for f in freqs)
        body += b''.join(struct.pack('<d', lv) for lv in levels) + struct.pack('<d', 0.0) * (len(levels) * len(freqs))
    elif kind == 3:
        body = struct.pack('<4d', 0, 0, 0, 0)
    count = (1 + len(body) + CHUNK - 1) // CHUNK
    return bytes([count - 1]) + body


class Dongle:
    def __init__(self, args):
        self.a = args
        self.sn = args.sn.encode('ascii')[:13].ljust(13, b'0')
        self.cal = {}            # type -> calibration buffer (as uploaded by 0x12)
        self.upload = {}         # type -> {seq: slice}
        self.hops = []           # hopping table (mHz) from 0x11
        self.cfg = None          # tags of the running 0x10 frame
        self.schedule = []       # (group index, package index) cycle
        self.pos = 0
        self.n = 0               # sample clock, keeps the tone continuous
        self.phase = 0.0         # carrier phase, runs on from package to package (--mod)
        self.noise = [random.gauss(0, args.noise) for _ in range(9973)]
        kind, rate, dev = (args.mod or 'none,0,0').split(',')
        self.mod = (kind, float(rate), float(dev))

    def log(self, *msg):
        if self.a.verbose:
            print('dongle:', *msg, file=sys.stderr, flush=True)

    def handle(self, f):
        """Answers one host frame; returns the replies (each written in one piece)."""
        cmd, b2, b3, b4, b5 = f[1], f[2], f[3], f[4], f[5]
        payload = f[8:-6]
        self.log('rx cmd 0x%02X b2=%d b3=%d b4=%d len=%d' % (cmd, b2, b3, b4, len(payload)))
        if cmd == 0x19:
            return [frame(0x99, payload=self.sn.ljust(SN_DATA_LENGTH, b'\0'))]
        if cmd == 0x14:
            self.sn = payload[:13].ljust(13, b'0')
            return [frame(0x94, status=0x80)]
        if cmd == 0x11:
            if b4 <= 1:
                self.hops = []
            self.hops += [v for (v,) in struct.iter_unpack('<Q', payload[:len(payload) // 8 * 8])]
            del self.hops[b2 + 256 * b3:]
            return [frame(0x91, b2, b3, b4)]
        if cmd == 0x12:
            parts = self.upload.setdefault(b2, {})
            if b4 == 0:
                parts.clear()
            parts[b4] = payload
            if b4 >= b3:
                self.cal[b2] = b''.join(parts[k] for k in sorted(parts))
                self.log('calibration type %d stored, %d bytes' % (b2, len(self.cal[b2])))
            return [frame(0x92, b2, b3, b4)]
        if cmd == 0x13:
            return [frame(0x93, b2, b3, b4)]
        if cmd == 0x17:
            buf = self.cal.get(b2) or own_calibration(b2, self.a.lowlow / 1e6)
            count = (len(buf) + CHUNK - 1) // CHUNK
            if b4 == 0:          # first reply: b3 = b4 = 0, one byte = slice count - 1
                return [frame(0x97, b2, 0, 0, payload=bytes([count - 1]))]
            # slice b4 (1-based); b3 = slice count, so b3 == b4 marks the last one
            return [frame(0x97, b2, count, b4, payload=buf[(b4 - 1) * CHUNK:b4 * CHUNK])]
        if cmd == 0x10:
            tags = parse_tags(payload)
            if tags.get(0x00, 0) == 0:
                self.cfg = None
                self.log('stop')
            else:
                self.start(tags)
            return [frame(0x90)]
        return []

    def start(self, tags):
        mode, group = tags[0x00], max(tags.get(0x0D, 1), 1)
        self.cfg = tags
        self.samples = tags.get(0x0B, 0) * tags.get(0x0C, 0) * (group if mode & 0x100000 else 1)
        groups = 1 if mode & 0x100000 else group
        self.hopping = bool(mode & 0x30) and bool(self.hops)
        pkgs = len(self.hops) if self.hopping else 1
        self.centres = self.hops if self.hopping else [tags.get(0x01, 0)]
        self.schedule = [(g, p) for p in range(pkgs) for g in range(1, groups + 1)]
        self.pos = 0
        self.log('start mode 0x%X width %d height %d group %d -> %d samples/package, %d packages/cycle'
                 % (mode, tags.get(0x0B, 0), tags.get(0x0C, 0), group, self.samples, len(self.schedule)))
        self.log('tags ' + ' '.join('%02X=%s' % (t, v) for t, v in sorted(tags.items())))

    def package(self):
        g, p = self.schedule[self.pos]
        self.pos = (self.pos + 1) % len(self.schedule)
        t, a = self.cfg, self.a
        fs = t.get(0x16, 0.0) or 1e6
        centre = self.centres[p] / 1000.0                   # mHz -> Hz
        div = t.get(0x15, 4) or 4
        if centre <= a.lowlow or t[0x00] & 0x800:           # directly sampled (low-low band, DC mode)
            step = a.freq / fs
        elif self.hopping:                                  # hop: the mixer's IF is |f - hop|, either side of the
            step = abs(a.freq - centre) / fs                # hop (the program joins the pair hop - fs/8, hop + fs/8)
        else:                                               # centre mixed to fs / ClockDiv
            step = 1.0 / div + (a.freq - centre) / fs
        w, amp, n0 = 2 * math.pi * step, 2047 * 10 ** (a.level / 20.0), self.n
        noise, start = self.noise, random.randrange(len(self.noise))   # a random stretch of a fixed noise block (fast)
        tone = self.modulated(step, fs) if a.mod else (math.cos(w * (n0 + k)) for k in range(self.samples))
        vals = array.array('H', (min(4095, max(0, int(round(DC + amp * x + noise[(start + k) % len(noise)]))))
                                 for k, x in enumerate(tone)))
        self.n += self.samples
        if sys.byteorder != 'little':
            vals.byteswap()
        head = bytes((0x7E, 0xE7)[k % 2] for k in range(a.header - 4))
        return head + struct.pack('<HH', g & 0xFFF, p & 0xFFF) + vals.tobytes()

    def modulated(self, step, fs):
        """The tone of one package as --mod says (values -1..1), sample time n / fs."""
        kind, rate, dev = self.mod
        for k in range(self.samples):
            t = (self.n + k) / fs
            symbol = BITS[int(t * rate) % len(BITS)] + 2 * BITS[(int(t * rate) + 7) % len(BITS)]
            m = math.sin(2 * math.pi * rate * t) if kind in ('fm', 'am') else 2 * (symbol & 1) - 1
            self.phase = (self.phase + 2 * math.pi * (step + (dev * m / fs if kind in ('fm', 'fsk') else 0))) % (2 * math.pi)
            if kind == 'psk':
                yield math.cos(self.phase + math.pi / 4 + math.pi / 2 * symbol)
            else:
                yield (1 + dev * m if kind == 'am' else 1) * math.cos(self.phase)


BITS = [int(b) for b in format(random.Random(7).getrandbits(127), '0127b')]   # the data the --mod signals carry


def take_frame(buf):
    """Cuts one host frame from the front of buf; returns (frame or None, rest)."""
    start = buf.find(b'\x10')
    if start < 0:
        return None, b''
    buf = buf[start:]
    if len(buf) < 14:
        return None, buf
    length = buf[6] + 256 * buf[7]
    if buf[8 + length:14 + length] == TRAILER:
        return buf[:14 + length], buf[14 + length:]
    end = buf.find(TRAILER, 8)   # a frame whose length bytes miss the trailer ends at the trailer
    if end < 0:
        return None, buf
    return buf[:end + 6], buf[end + 6:]


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument('--link', default='/dev/ttyUSB77', help='serial-port name linked to the pty')
    ap.add_argument('--freq', type=float, default=1000.5e6, help='tone frequency, Hz')
    ap.add_argument('--level', type=float, default=-20.0, help='tone level, dB below ADC full scale')
    ap.add_argument('--noise', type=float, default=2.0, help='noise, ADC steps rms')
    ap.add_argument('--sn', default='CN63900001001', help='13-character serial number')
    ap.add_argument('--header', type=int, default=16, help='PackageHeaderLength')
    ap.add_argument('--interval', type=float, default=0.1, help='seconds between packages')
    ap.add_argument('--gap', type=float, default=0.03, help='quiet seconds between two writes')
    ap.add_argument('--lowlow', type=float, default=36e6, help='centres up to this (Hz) are sampled directly')
    ap.add_argument('--mod', default='', help='KIND,RATE,DEV: fsk, psk, fm or am modulation of the tone')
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
    dev, rx, out, busy, last_write, last_pkg = Dongle(a), b'', [], b'', 0.0, 0.0
    try:
        while True:
            now = time.monotonic()
            if not busy and now - last_write >= a.gap:
                if out:
                    busy = out.pop(0)
                elif dev.cfg and dev.samples and now - last_pkg >= a.interval:
                    busy, last_pkg = dev.package(), now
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
                    out += dev.handle(f)
            if w and busy:
                busy = busy[os.write(master, busy):]
                last_write = time.monotonic()
    finally:
        if os.path.islink(a.link):
            os.unlink(a.link)


if __name__ == '__main__':
    main()
