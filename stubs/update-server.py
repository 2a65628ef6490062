#!/usr/bin/env python3
# Stand-in for the update server behind banben.php: answers every GET on
# 127.0.0.1:PORT with VERSION, the latest version it reports.
# Usage: python3 stubs/update-server.py PORT VERSION
import http.server, sys

class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        body = sys.argv[2].encode()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

http.server.HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
