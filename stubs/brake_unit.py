#!/usr/bin/env python3
"""Stand-in for the trailer brake unit behind the K-line adapter (a device, not rebuilt): a plain
simulated ABS (address 0x28) or TS (0x66) unit on a pseudo terminal, so that EOL_Win's own code runs
end to end. It links the pty where Mono's SerialPort.GetPortNames() lists it (default /dev/ttyUSB0)
and speaks the adapter's ASCII framing: one line of hex bytes per frame, ended by a carriage
return. A frame is format byte (0x80 | payload length), target, source, payload, checksum (sum of
the bytes before it, mod 256); frames with a bad checksum, format byte or address get no answer.
Every reply is computed from the request and the unit's state: written values read back, cleared
faults stay cleared, wheel speeds change while it runs. Services other than the unlock and the
keep-alive are refused until the seed/key handshake has succeeded. Each change of the unit's
state (lamp, valves, brake, faults, written values) is printed on stdout.

    python3 stubs/brake_unit.py ABS|TS [--link /dev/ttyUSB0] [--model 2S/2M|4S/2M|4S/3M]
                                       [--voltage 24.0]
"""
import argparse
import math
import os
import random
import signal
import sys
import time
import tty

TESTER = 0xF1
ABS_MODELS = {"2S/2M": 0x22, "4S/2M": 0x42, "4S/3M": 0x43}


def frame(source, payload):
    data = bytes([0x80 | len(payload), TESTER, source]) + bytes(payload)
    return data + bytes([sum(data) & 0xFF])


def u16le(v):
    v = int(v) & 0xFFFF
    return [v & 0xFF, v >> 8]


def u32le(v):
    return [(int(v) >> s) & 0xFF for s in (0, 8, 16, 24)]


def say(event):
    print(event, flush=True)


class Unit:
    def __init__(self, args):
        self.started = time.time()
        self.unlocked = False
        self.seed = None
        self.voltage_raw = int(round(args.voltage / 0.2))

    def speed(self, wheel):
        """km/h of one wheel: the roller turns at about 20 km/h with a slow swing."""
        t = time.time() - self.started
        return 20 + 3 * math.sin(t / 2 + wheel)

    def answer(self, payload):
        if not self.unlocked and not self.open_service(payload):
            return self.refuse(payload)
        return self.service(payload)


class AbsUnit(Unit):
    address = 0x28

    def __init__(self, args):
        super().__init__(args)
        self.model_id = ABS_MODELS[args.model]
        self.radius_mm = 500
        self.lamp = "auto"
        # per wheel: open circuit, short circuit, missing teeth, sensor clearance
        self.wheel_faults = [[1, 0, 2, 0], [0, 1, 0, 0], [0, 0, 0, 3], [2, 0, 0, 0]]
        self.valve_faults, self.eeprom_faults, self.power_faults = 1, 0, 1
        self.odometer = 0x0101C8  # 0.1 km steps

    def open_service(self, p):
        return p[0] in (0x81, 0x27, 0x3E)

    def refuse(self, p):
        return [0x7F, p[0], 0x33]

    @staticmethod
    def key(seed):
        return ((((seed >> 2) ^ seed) << 3) ^ 0x55AA55AA) & 0xFFFFFFFF

    def service(self, p):
        sid = p[0]
        if sid == 0x81:
            return [0xC1, 0xEA, 0x8F]
        if sid == 0x27 and p[1:2] == [0x01]:
            self.seed = random.getrandbits(32) | 1
            return [0x67, 0x01] + [(self.seed >> s) & 0xFF for s in (24, 16, 8, 0)]
        if sid == 0x27 and p[1:2] == [0x02] and len(p) == 6:
            key = (p[2] << 24) | (p[3] << 16) | (p[4] << 8) | p[5]
            if self.seed is not None and key == self.key(self.seed):
                self.unlocked = True
                say("unlocked")
                return [0x67, 0x02, 0x34]
            say("key refused")
            return [0x7F, 0x27, 0x35]
        if sid == 0x3E:
            return [0x7E]
        if sid == 0x99:
            wheels = sum(self.wheel_faults, [])
            return ([self.model_id, self.voltage_raw, self.radius_mm >> 8, self.radius_mm & 0xFF] + wheels
                    + [self.valve_faults, self.eeprom_faults, self.power_faults])
        if p == [0x21, 0x14]:
            speeds = []
            for w in range(4 if self.model_id != 0x22 else 2):
                v = int(self.speed(w) * 100)
                speeds += [v >> 8, v & 0xFF]
            speeds += [0] * (12 - len(speeds))
            return [0x61, 0x14] + speeds
        if sid == 0x31 and len(p) == 5 and p[2] in (0x10, 0x01) + ((0x02,) if self.model_id == 0x43 else ()):
            say("valve %02X" % p[2])
            return [0x71, 0x01, p[2], 0x01, 0x01]
        if sid == 0x96:
            # the count in three bytes, low byte first
            c = self.odometer
            return [0x96, c & 0xFF, (c >> 8) & 0xFF, (c >> 16) & 0xFF]
        if sid == 0x76 and len(p) == 2:
            self.radius_mm = ((p[1] >> 4) * 10 + (p[1] & 0x0F)) * 10
            say("radius %d" % self.radius_mm)
            return [0x76, p[1]]
        if p == [0x33]:
            self.radius_mm, self.lamp = 500, "auto"
            say("factory reset")
            return [0x33]
        if p in ([0x30, 0x01, 0x07, 0xFF], [0x30, 0x01, 0x07, 0x00]):
            self.lamp = "on" if p[3] else "off"
            say("lamp " + self.lamp)
            return [0x70] + p[1:]
        if p == [0x30, 0x01, 0x00]:
            self.lamp = "auto"
            say("lamp auto")
            return [0x70, 0x01, 0x00]
        if p == [0x14, 0xFF, 0xFF]:
            self.wheel_faults = [[0] * 4 for _ in range(4)]
            self.valve_faults = self.eeprom_faults = self.power_faults = 0
            say("faults cleared")
            return [0x54, 0xFF, 0xFF]
        return [0x7F, sid, 0x12]


class TsUnit(Unit):
    address = 0x66
    STRINGS = {0xA4: 0xA7, 0xA5: 0xA8, 0xA6: 0xA9}

    def __init__(self, args):
        super().__init__(args)
        self.teeth, self.diameter, self.phase, self.power_coil = 100, 600, 0, 1
        self.sizes = [12000, 2600, 4000, 1500, 1200]
        self.security, self.suspension, self.implement = 1, 0, 0
        self.texts = {0xA7: "9BWZZZ377VT004251", 0xA8: "Fabricante", 0xA9: "Semirreboque", 0xB5: "SN000123"}
        self.versions = [3, 0x0102, 0x0200, 0x0107]
        self.brake = self.plus = self.minus = 0

    def open_service(self, p):
        return p[:2] in ([0x80, 0x03], [0x81, 0x03], [0x82, 0x03])

    def refuse(self, p):
        return [0x33]

    @staticmethod
    def key(seed):
        return ((seed + 0x041E3140) ^ 0x1CA4DA1A) & 0xFFFFFFFF

    def service(self, p):
        cmd = p[:2]
        if cmd == [0x80, 0x03]:
            self.seed = random.getrandbits(32)
            return u32le(self.seed)
        if cmd == [0x81, 0x03] and len(p) == 6:
            key = p[2] | (p[3] << 8) | (p[4] << 16) | (p[5] << 24)
            self.unlocked = self.seed is not None and key == self.key(self.seed)
            say("unlocked" if self.unlocked else "key refused")
            return [0x00 if self.unlocked else 0x01]
        if cmd == [0x82, 0x03]:
            return [0x00]
        t = time.time() - self.started
        if cmd == [0x00, 0x00]:
            yaw, lat = 0.05 * math.sin(t), 0.02 * math.cos(t)
            return (u16le(self.speed(0) * 100) + u16le(self.speed(1) * 100) + [0, 0, 0]
                    + u16le(yaw * 1000) + u16le(lat * 1000) + u16le(0) + u16le(1000) + u16le(self.versions[3]))
        if cmd == [0x02, 0x00]:
            gyro = [0.1 * math.sin(t + i) for i in range(3)]
            acc = [0.01 * math.sin(t), 0.01 * math.cos(t), 1.0]
            count = int(t * 100)
            return sum((u16le(v * 1000) for v in gyro + acc), []) + u32le(count) + u32le(count)
        if cmd == [0x03, 0x00]:
            return sum((u32le(v) for v in self.versions), [])
        if cmd == [0xA0, 0x00]:
            return (u16le(self.teeth) + [self.phase, self.power_coil] + sum((u16le(v) for v in self.sizes), [])
                    + [self.security, self.suspension, self.implement])
        if p[0] == 0x99:
            return [0x42, self.voltage_raw] + [0] * 21
        if p[0] == 0x31 and len(p) == 5 and p[2] in (4, 5):
            say("valve %02X" % p[2])
            return [0x71, 0x01, p[2], 0x01, 0x01]
        if p[0] in (0xA7, 0xA8, 0xA9, 0xB5):
            return list(self.texts[p[0]].encode("ascii"))
        if len(p) < 2 or p[1] not in (0x01, 0x02):
            return [0x12]
        if p[0] == 0xA1 and len(p) == 6:
            self.diameter, self.teeth = p[2] | (p[3] << 8), p[4] | (p[5] << 8)
        elif p[0] == 0xA2 and len(p) == 12:
            self.sizes = [p[i] | (p[i + 1] << 8) for i in range(2, 12, 2)]
        elif p[0] == 0xA3 and len(p) == 3:
            self.security = p[2]
        elif p[0] in self.STRINGS:
            self.texts[self.STRINGS[p[0]]] = bytes(p[2:]).decode("ascii")
        elif p[0] == 0xAA and len(p) == 3:
            self.suspension = p[2]
        elif p[0] == 0xAB and len(p) == 3:
            self.implement = p[2]
        elif p[0] == 0xC0 and len(p) == 3:
            self.brake = p[2]
        elif p[0] == 0xC1 and len(p) == 3:
            self.plus = p[2]
        elif p[0] == 0xC2 and len(p) == 3:
            self.minus = p[2]
        elif p == [0xBA, 0x02]:
            pass  # everything written is already what the unit reads back
        else:
            return [0x12]
        say("write " + " ".join("%02X" % b for b in p))
        return [0x00]


def handle(unit, line):
    try:
        data = [int(x, 16) for x in line.split()]
    except ValueError:
        return None
    if len(data) < 4 or sum(data[:-1]) & 0xFF != data[-1]:
        return None
    fmt, target, source, payload = data[0], data[1], data[2], data[3:-1]
    if fmt & 0xC0 != 0x80 or fmt & 0x3F != len(payload) or target != unit.address or source != TESTER:
        return None
    if not payload:
        return None
    return frame(unit.address, unit.answer(payload))


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("unit", choices=["ABS", "TS"])
    ap.add_argument("--link", default="/dev/ttyUSB0")
    ap.add_argument("--model", default="4S/3M", choices=sorted(ABS_MODELS))
    ap.add_argument("--voltage", type=float, default=24.0)
    args = ap.parse_args()
    unit = AbsUnit(args) if args.unit == "ABS" else TsUnit(args)

    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.islink(args.link):
        os.unlink(args.link)
    os.symlink(os.ttyname(slave), args.link)
    print("%s unit on %s -> %s" % (args.unit, args.link, os.ttyname(slave)), flush=True)
    buf = b""
    try:
        while True:
            buf += os.read(master, 4096)
            while b"\r" in buf:
                line, buf = buf.split(b"\r", 1)
                reply = handle(unit, line.decode("ascii", "replace"))
                if reply is not None:
                    os.write(master, (" ".join("%02X" % b for b in reply) + "\r").encode())
    finally:
        os.unlink(args.link)


if __name__ == "__main__":
    sys.exit(main())
