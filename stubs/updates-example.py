#!/usr/bin/env python3
# Stand-in for the update server https://updates.example/ (the only outside server the program
# talks to). Serves a local folder as https://updates.example/ on this machine:
#   python3 stubs/updates-example.py <folder>
# It points updates.example at 127.0.0.1 in /etc/hosts, makes (once, cached in
# ~/.cache/updates-example/) a CA and a certificate for updates.example signed by it with the
# openssl command, makes Mono trust the CA (cert-sync, user and machine store), and serves the
# folder over HTTPS on 127.0.0.1:443, accepting TLS 1.0 (the program forces TLS 1.0).
# Needs root (port 443, /etc/hosts, Mono's machine certificate store). Runs until killed.
import base64
import functools
import http.server
import os
import ssl
import subprocess
import sys
import tempfile
import time
import warnings

HOST = "updates.example"
CA_NAME = "updates.example stand-in CA"
CACHE = os.path.join(os.path.expanduser("~"), ".cache", "updates-example")


def run(*args):
    subprocess.run(args, check=True, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)


def add_hosts_line():
    with open("/etc/hosts") as f:
        for line in f:
            parts = line.split("#")[0].split()
            if len(parts) >= 2 and parts[0] == "127.0.0.1" and HOST in parts[1:]:
                return
    with open("/etc/hosts", "a") as f:
        f.write("127.0.0.1 %s\n" % HOST)


def make_certificates():
    """Returns (ca.pem, server.pem, server.key), made once and reused."""
    os.makedirs(CACHE, exist_ok=True)
    ca_key, ca_pem = os.path.join(CACHE, "ca.key"), os.path.join(CACHE, "ca.pem")
    key, csr, pem = (os.path.join(CACHE, "server." + x) for x in ("key", "csr", "pem"))
    ext = os.path.join(CACHE, "server.ext")
    if not (os.path.exists(ca_pem) and os.path.exists(pem) and os.path.exists(key)):
        # A new CA gets a new name: cert-sync's BTLS store names files by subject hash, and a
        # second CA with the same name can end up removed together with the old one.
        run("openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-sha256",
            "-days", "3650", "-subj", "/CN=%s %d" % (CA_NAME, time.time()),
            "-addext", "basicConstraints=critical,CA:TRUE",
            "-addext", "keyUsage=critical,keyCertSign,cRLSign",
            "-keyout", ca_key, "-out", ca_pem)
        run("openssl", "req", "-newkey", "rsa:2048", "-nodes", "-sha256",
            "-subj", "/CN=" + HOST, "-keyout", key, "-out", csr)
        with open(ext, "w") as f:
            f.write("basicConstraints=CA:FALSE\n"
                    "keyUsage=digitalSignature,keyEncipherment\n"
                    "extendedKeyUsage=serverAuth\n"
                    "subjectAltName=DNS:%s\n" % HOST)
        run("openssl", "x509", "-req", "-in", csr, "-CA", ca_pem, "-CAkey", ca_key,
            "-CAcreateserial", "-days", "3650", "-sha256", "-extfile", ext, "-out", pem)
    return ca_pem, pem, key


def remove_old_cas(ca_pem):
    # cert-sync leaves CAs made by earlier runs (when the cache was removed) in Mono's stores.
    with open(ca_pem) as f:
        current = ssl.PEM_cert_to_DER_cert(f.read())
    for base in (os.path.expanduser("~/.config/.mono"), "/usr/share/.mono"):
        for store in ("certs/Trust", "new-certs/Trust"):
            folder = os.path.join(base, store)
            for name in os.listdir(folder) if os.path.isdir(folder) else []:
                path = os.path.join(folder, name)
                with open(path, "rb") as f:
                    data = f.read()
                if b"-----BEGIN CERTIFICATE-----" in data:  # PEM, maybe followed by text
                    pem = data.split(b"-----BEGIN CERTIFICATE-----")[1].split(b"-----END")[0]
                    data = base64.b64decode(pem)
                if CA_NAME.encode() in data and data != current:
                    os.remove(path)


def trust_ca(ca_pem):
    # cert-sync makes a store hold exactly the certificates it is given (it removes the rest).
    # User store (~/.config/.mono; enough for programs of this user with this HOME): our CA.
    run("cert-sync", "--user", ca_pem)
    # Machine store (/usr/share/.mono, for any user or HOME): the system roots, as Debian's
    # ca-certificates hook puts there, plus our CA.
    system = "/etc/ssl/certs/ca-certificates.crt"
    if os.geteuid() == 0 and os.path.exists(system):
        with tempfile.NamedTemporaryFile("w", suffix=".pem") as bundle:
            for name in (system, ca_pem):
                with open(name) as f:
                    bundle.write(f.read().rstrip("\n") + "\n")
            bundle.flush()
            run("cert-sync", bundle.name)
    remove_old_cas(ca_pem)


class Handler(http.server.SimpleHTTPRequestHandler):
    def log_message(self, format, *args):
        pass


class Server(http.server.ThreadingHTTPServer):
    allow_reuse_address = True
    daemon_threads = True
    context = None

    def finish_request(self, request, client_address):
        # TLS handshake in the request's own thread, so one bad client cannot block the rest.
        try:
            request = self.context.wrap_socket(request, server_side=True)
        except (OSError, ValueError):
            return
        super().finish_request(request, client_address)


def main():
    if len(sys.argv) != 2 or not os.path.isdir(sys.argv[1]):
        sys.exit("usage: python3 updates-example.py <folder>")
    folder = os.path.abspath(sys.argv[1])
    add_hosts_line()
    ca_pem, pem, key = make_certificates()
    trust_ca(ca_pem)

    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    warnings.simplefilter("ignore", DeprecationWarning)  # TLS 1.0 is deprecated, but needed
    context.minimum_version = ssl.TLSVersion.TLSv1
    context.set_ciphers("DEFAULT:@SECLEVEL=0")
    context.load_cert_chain(pem, key)

    Server.context = context
    server = Server(("127.0.0.1", 443), functools.partial(Handler, directory=folder))
    print("serving %s at https://%s/" % (folder, HOST), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
