#!/usr/bin/env python3
"""Stand-in for the PELVEVEL customer's receiving web service (lms-web).

Written for this build (not the customer's or the vendor's service). For customer PELVEVEL the
program posts every scan, with no body and the fields in the query string, to
  http://{defaultSocketIP}:{defaultSocketPort}/lms-web/third/receivingData?tableNo=...
(ClsPELVEVELScanDataControl.insertDB through ClsRunURL). This receiver records each POST as one
JSON line {"path": ..., "query": {name: value}} on stdout and, with --log, in a file. A POST to
/lms-web/third/receivingData is answered {"result":"success"}, which ClsRunURL reads as saved
(the value after the first colon); any other path gets HTTP 404, so a wrong address fails.

Start (Python 3 standard library only):
  python3 stubs/PELVEVELService/receiver.py [--port 8080] [--log posted.jsonl]
and set the program's service address to 127.0.0.1 and its port to the same number
(Parameter.ini: defaultSocketIP=127.0.0.1, defaultSocketPort=8080, or the settings dialog).
Stop it with Ctrl+C or SIGTERM.
"""

import argparse
import http.server
import json
import signal
import sys
import urllib.parse

log_file = None


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        url = urllib.parse.urlsplit(self.path)
        # keep_blank_values: the program sends empty fields (e.g. acquisitionBy=) as they are
        query = dict(urllib.parse.parse_qsl(url.query, keep_blank_values=True))
        line = json.dumps({"path": url.path, "query": query}, ensure_ascii=False)
        print(line, flush=True)
        if log_file:
            log_file.write(line + "\n")
            log_file.flush()
        if url.path != "/lms-web/third/receivingData":
            self.send_error(404)
            return
        body = b'{"result":"success"}'
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


def main():
    global log_file
    ap = argparse.ArgumentParser(description="PELVEVEL receiving service stand-in (see the docstring).")
    ap.add_argument("--port", type=int, default=8080)
    ap.add_argument("--log", help="also append each posted scan to this file")
    args = ap.parse_args()
    if args.log:
        log_file = open(args.log, "a", encoding="utf-8")
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    server = http.server.HTTPServer(("127.0.0.1", args.port), Handler)
    print("receiving on http://127.0.0.1:%d/lms-web/third/receivingData" % args.port, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
