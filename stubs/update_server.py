#!/usr/bin/env python3
"""Stand-in for the update-check server: a plain static server that answers every GET with the one
file it is given (the version JSON), on 127.0.0.1.

    python3 stubs/update_server.py FILE [PORT]      (PORT defaults to 8765)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

path = sys.argv[1]
port = int(sys.argv[2]) if len(sys.argv) > 2 else 8765


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        with open(path, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", port), Handler).serve_forever()
