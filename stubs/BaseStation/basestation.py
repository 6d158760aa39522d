#!/usr/bin/env python3
"""Stand-in for the 433 MHz wireless base station and its handheld scanners.

Written for this build (not the vendor's code). It is the device at the far end of the serial
line: it starts socat to make a linked pseudo-terminal pair, keeps one end for itself and leaves
the other end (--port) for the program, whose port setting (ClsGlobal.defaultComPort) must name
it. The program's serial port replacement (stubs/SerialPort) opens it like any tty; to have it
listed by SerialPort.GetPortNames, export BRATENO_SERIAL_PORTS=<port> for the program.

What it does, following the frame rules of ClsRealTimeControl (Control/DORREVIK):
  * answers the base-station codes: open FD FC FF -> FD FC FF, close FD FC 00 -> FD FC 00,
    system number FD FC 01 hi lo -> FD FC 01 hi lo (0 only asks: the reply carries the number
    kept), register FD FC 03 chHi chLo and cancel FD FC 04 chHi chLo -> FD FC 03|04
    <registered channels, one byte each> 00 (channel 0: register lists only, cancel clears all);
    Frm433Setup sends channel 0 and system number 0 when a port is chosen;
  * sends a scan frame (FD FA ch L 01 ... sumHi sumLo, 16-bit sum of bytes 2..L-1) for each
    record given to it, once the program has opened the line, and waits for its 4-byte
    acknowledgement FD FA ch 01 (up to 3 s) before the next one;
  * sends a goods query from a handheld (FD FA ch L 02, type 16) and prints the decoded reply
    (waits for it up to 3 s);
  * logs every frame in both directions (hex) to stdout and, with --log, to a file.

Records are JSON objects, one per line, from --records FILE and/or stdin:
  {"channel": 1, "type": 2, "barcode": "6901234567892", "qty": 2, "serial": 1,
   "time": "2024-05-17 09:30:00"}
  optional: "price", "selfid", "lot" ("lot\\tproduction\\texpiry" or "\\tproduction\\texpiry"),
  "bill", "machine", "flags" (byte 11: start flag high nibble, end flag low nibble),
  "bad_sum": true (the checksum's low byte is changed, so the program must refuse the frame);
  787 layout also "stock", "comrade", "oper". "time" defaults to now, "serial" counts up from 1.
  A goods query:  {"query": "6901234567892", "channel": 1}   (optional "selfid", "lot", "fuzzy")

Layouts (--layout): std = ClsRealTimeControl.AnalyseData2 (program default, isOldver false),
old = ClsRealTimeControl.AnalyseData (isOldver true, texts UTF-8),
787 = Cls787RealTimeControl.AnalyseData2 (frm787Main).
Scan texts are encoded with --encoding (the program reads them with Encoding.Default: UTF-8 under
Mono with a UTF-8 locale, GBK on Chinese Windows); queries are UTF-8 as AnalyseQueryData3 reads.

Start (Python 3 standard library only; needs socat):
  python3 stubs/BaseStation/basestation.py --port /tmp/ttyBS0 [--records scans.jsonl]
      [--layout std|old|787] [--encoding utf-8] [--log basestation.log]
then point the program at /tmp/ttyBS0 and type JSON lines on stdin (or pipe them in).
Stop it with Ctrl+C or SIGTERM; socat is stopped with it.
"""

import argparse
import datetime
import json
import os
import queue
import select
import signal
import subprocess
import sys
import threading
import time

log_file = None
log_lock = threading.Lock()


def log(text):
    line = datetime.datetime.now().strftime("%H:%M:%S.%f")[:-3] + " " + text
    with log_lock:
        print(line, flush=True)
        if log_file:
            log_file.write(line + "\n")
            log_file.flush()


def hexs(data):
    return " ".join("%02X" % b for b in data)


def bcd_time(text):
    """'2024-05-17 09:30:00' -> 24 05 17 09 30 00 (each pair printed as hex by the program)."""
    t = datetime.datetime.strptime(text, "%Y-%m-%d %H:%M:%S")
    return bytes(int(s, 16) for s in t.strftime("%y %m %d %H %M %S").split())


def be32(value):
    return int(round(value * 100)).to_bytes(4, "big")


def finish(frame):
    """Puts L (index of the checksum) in byte 3 and appends the 16-bit sum of bytes 2..L-1."""
    frame = bytearray(frame)
    frame[3] = len(frame)
    total = sum(frame[2:]) % 65536
    return bytes(frame) + bytes([total // 256, total % 256])


def scan_frame(rec, layout, encoding, serial):
    ch = int(rec.get("channel", 1))
    typ = int(rec.get("type", 0)) & 0x0F
    when = bcd_time(rec.get("time") or datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S"))
    num = int(serial).to_bytes(2, "big")
    price = be32(float(rec.get("price", 0)))
    qty = be32(float(rec.get("qty", 1)))
    if layout == "old":
        texts = [rec.get(k, "").encode("utf-8") for k in ("barcode", "selfid", "lot")]
        head = bytes([0xFD, 0xFA, ch, 0, 0x01, typ] + [len(t) for t in texts])
        return finish(head + num + when + price + qty + b"".join(texts))
    if layout == "787":
        keys = ("barcode", "selfid", "lot", "bill", "stock", "comrade", "machine", "oper")
        texts = [rec.get(k, "").encode(encoding) for k in keys]
        head = bytes([0xFD, 0xFA, ch, 0, 0x01, typ] + [len(t) for t in texts] + [0])
        return finish(head + num + when + b"\0\0" + price + qty + b"".join(texts))
    texts = [rec.get(k, "").encode(encoding) for k in ("barcode", "selfid", "lot", "bill", "machine")]
    head = bytes([0xFD, 0xFA, ch, 0, 0x01, typ] + [len(t) for t in texts] + [int(rec.get("flags", 0))])
    return finish(head + num + when + price + qty + b"".join(texts))


def query_frame(rec, serial):
    """Goods query (type 16) as ClsRealTimeControl.AnalyseQueryData3 reads it."""
    ch = int(rec.get("channel", 1))
    typ = 16 | (0x80 if rec.get("fuzzy") else 0)
    texts = [rec.get(k, "").encode("utf-8") for k in ("query", "selfid", "lot")]
    head = bytes([0xFD, 0xFA, ch, 0, 0x02, typ, serial & 0xFF, 0] + [len(t) for t in texts])
    return finish(head + b"".join(texts))


def goods_reply(data, encoding):
    """Decodes FD FA ch 02 + ClsRealTimeControl.ReturnGoodsInfo."""
    if len(data) < 18:
        return None
    pos = 18
    name = spec = unit = ""
    if data[4] > 0:
        end = data.index(0, pos)
        name, _, spec = data[pos:end].decode(encoding, "replace").partition(" \x07")
        pos = end + 1
    if data[5] > 0:
        end = data.index(0, pos)
        unit = data[pos:end].decode(encoding, "replace")
    price = [int.from_bytes(data[i:i + 4], "big", signed=True) / 100 for i in (6, 10, 14)]
    return {"channel": data[2], "name": name, "spec": spec, "unit": unit,
            "inprice": price[0], "outprice": price[1], "stockqty": price[2]}


class Station:
    def __init__(self, fd, layout, encoding):
        self.fd = fd
        self.layout = layout
        self.encoding = encoding
        self.system = 0
        self.channels = []
        self.opened = threading.Event()
        self.opened_at = 0
        self.acked = threading.Event()
        self.replied = threading.Event()
        self.jobs = queue.Queue()
        self.serial = 0
        self.query_serial = 0

    def send(self, data, what):
        os.write(self.fd, data)
        log("-> %s: %s" % (what, hexs(data)))

    def read_loop(self):
        """One burst (bytes with gaps under 20 ms) is taken as one frame, as the program does."""
        while True:
            select.select([self.fd], [], [])
            burst = os.read(self.fd, 1024)
            while select.select([self.fd], [], [], 0.02)[0]:
                burst += os.read(self.fd, 1024)
            self.handle(burst)

    def handle(self, data):
        log("<- %s" % hexs(data))
        if data[:2] == b"\xfd\xfc" and len(data) >= 3:
            cmd = data[2]
            if cmd == 0xFF:
                self.opened_at = time.time()
                self.opened.set()
                self.send(b"\xfd\xfc\xff", "open reply")
            elif cmd == 0x00:
                self.opened.clear()
                self.send(b"\xfd\xfc\x00", "close reply")
            elif cmd == 0x01 and len(data) >= 5:
                if data[3] * 256 + data[4] != 0:
                    self.system = data[3] * 256 + data[4]
                self.send(bytes([0xFD, 0xFC, 0x01, self.system // 256, self.system % 256]),
                          "system number %d" % self.system)
            elif cmd in (0x03, 0x04) and len(data) >= 5:
                ch = data[3] * 256 + data[4]
                if cmd == 0x03 and ch != 0 and ch not in self.channels:
                    self.channels.append(ch)
                elif cmd == 0x04:
                    self.channels = [c for c in self.channels if c != ch and ch != 0]
                reply = bytes([0xFD, 0xFC, cmd] + [c & 0xFF for c in self.channels] + [0])
                self.send(reply, "channels %s" % self.channels)
        elif data[:2] == b"\xfd\xfa" and len(data) >= 4:
            if data[3] == 0x01:
                log("   ack channel %d" % data[2])
                self.acked.set()
            elif data[3] == 0x02:
                log("   query reply %s" % json.dumps(goods_reply(data, self.encoding), ensure_ascii=False))
                self.replied.set()

    def send_loop(self):
        while True:
            rec = self.jobs.get()
            if not self.opened.is_set():
                log("   waiting for the program to open the line")
                self.opened.wait()
            # The program sends the open code 3 times 300 ms apart and reads the replies after
            # its waits; a frame glued to an open reply in one burst would be lost, so frames
            # wait until no open code has come for 0.7 s.
            while time.time() < self.opened_at + 0.7:
                time.sleep(0.05)
            try:
                if "query" in rec:
                    self.query_serial = self.query_serial % 255 + 1
                    self.replied.clear()
                    self.send(query_frame(rec, self.query_serial), "goods query")
                    if not self.replied.wait(3):
                        log("   no reply")
                else:
                    self.serial = int(rec.get("serial", self.serial + 1))
                    self.acked.clear()
                    frame = scan_frame(rec, self.layout, self.encoding, self.serial)
                    if rec.get("bad_sum"):
                        frame = frame[:-1] + bytes([frame[-1] ^ 0xFF])
                    self.send(frame, "scan serial %d%s" % (self.serial, " (bad sum)" if rec.get("bad_sum") else ""))
                    if not self.acked.wait(0.5 if rec.get("bad_sum") else 3):
                        log("   no acknowledgement")
            except (ValueError, KeyError) as e:
                log("   bad record %r: %s" % (rec, e))
            time.sleep(0.05)

    def add(self, line):
        line = line.strip()
        if line:
            try:
                self.jobs.put(json.loads(line))
            except ValueError as e:
                log("   bad line %r: %s" % (line, e))


def main():
    global log_file
    ap = argparse.ArgumentParser(description="433 MHz base station stand-in (see the docstring).")
    ap.add_argument("--port", default="/tmp/ttyBS0", help="pty link the program opens")
    ap.add_argument("--station", help="pty link kept by the stand-in (default: PORT.station)")
    ap.add_argument("--records", help="file of JSON lines to send once the program opens")
    ap.add_argument("--layout", choices=("std", "old", "787"), default="std")
    ap.add_argument("--encoding", default="utf-8", help="encoding of scan texts (e.g. gbk)")
    ap.add_argument("--log", help="also append the log to this file")
    args = ap.parse_args()
    station_link = args.station or args.port + ".station"
    if args.log:
        log_file = open(args.log, "a", encoding="utf-8")

    for link in (args.port, station_link):
        if os.path.lexists(link):
            os.remove(link)
    socat = subprocess.Popen(["socat", "-d", "-d",
                              "pty,raw,echo=0,link=" + station_link,
                              "pty,raw,echo=0,link=" + args.port])
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    try:
        for _ in range(50):
            if os.path.exists(station_link) and os.path.exists(args.port):
                break
            time.sleep(0.1)
        fd = os.open(station_link, os.O_RDWR | os.O_NOCTTY)
        st = Station(fd, args.layout, args.encoding)
        log("base station on %s, program port %s (%s)" % (station_link, args.port, os.path.realpath(args.port)))
        threading.Thread(target=st.read_loop, daemon=True).start()
        threading.Thread(target=st.send_loop, daemon=True).start()
        if args.records:
            with open(args.records, encoding="utf-8") as f:
                for line in f:
                    st.add(line)
        for line in sys.stdin:
            st.add(line)
        while True:
            time.sleep(1)
    except KeyboardInterrupt:
        pass
    finally:
        socat.terminate()
        socat.wait()


if __name__ == "__main__":
    main()
