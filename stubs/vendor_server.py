#!/usr/bin/env python3
"""Stand-in for the vendor's API servers, which can't be reached here: the licence server
(/license/activation) and the update server (/version/latest), on both host names the manager
posts to. It is a proxy on 127.0.0.1 that the manager reaches through http_proxy: it accepts
CONNECT, then answers over TLS with a certificate that it makes at start for both names.

The licence server always refuses: it answers with an errorMessage and never a license or an
edition. The update server answers version=<latest>, where latest is --latest or LATEST_VERSION.
Each request's path and form fields are printed.
"""
import argparse
import http.server
import os
import ssl
import subprocess
import urllib.parse

HOSTS = ('api.vendor.example', 'api.garnelix.example')


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_CONNECT(self):
        if self.path.rsplit(':', 1)[0] not in HOSTS:
            self.send_error(502, 'Only the vendor\'s API hosts are served here')
            return
        self.send_response(200, 'Connection established')
        self.end_headers()
        # The requests that follow on this connection come over TLS.
        self.connection = self.server.tls.wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile('rb')
        self.wfile = self.connection.makefile('wb')

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode()
        form = urllib.parse.parse_qsl(body, keep_blank_values=True)
        print('POST %s %s' % (self.path, dict(form)), flush=True)
        if self.path == '/license/activation':
            reply = {'errorMessage': 'The product key could not be activated.'}
        elif self.path == '/version/latest':
            reply = {'version': self.server.latest}
        else:
            self.send_error(404)
            return
        data = urllib.parse.urlencode(reply).encode()
        self.send_response(200)
        self.send_header('Content-Type', 'application/x-www-form-urlencoded')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description=__doc__.split('\n\n')[0])
    parser.add_argument('--dir', required=True, help='folder for the certificate, its key and the port file')
    parser.add_argument('--latest', default=os.environ.get('LATEST_VERSION', '1.0.0'), help='the version the update server calls the latest')
    args = parser.parse_args()

    cert, key = os.path.join(args.dir, 'server.pem'), os.path.join(args.dir, 'server.key')
    subprocess.run(['openssl', 'req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-days', '30',
                    '-keyout', key, '-out', cert, '-subj', '/CN=' + HOSTS[0],
                    '-addext', 'subjectAltName=' + ','.join('DNS:' + host for host in HOSTS)],
                   check=True, capture_output=True)

    server = http.server.ThreadingHTTPServer(('127.0.0.1', 0), Handler)
    server.latest = args.latest
    server.tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    server.tls.load_cert_chain(cert, key)
    with open(os.path.join(args.dir, 'server.port'), 'w') as f:
        f.write(str(server.server_address[1]))
    print('vendor servers on 127.0.0.1:%d, latest version %s' % (server.server_address[1], args.latest), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
