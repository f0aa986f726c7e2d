#!/usr/bin/env python3
"""Stand-in for the routers that QuaviZa finds and configures (a device, not rebuilt).

Runs inside the routers' network namespace (see up.sh) on one interface, for every router of a
settings file (routers.json is the one the start command uses):
- answers the device-info broadcast (EtherType 0x890E, bytes 14-17 = 01 00 01 00) with one frame
  per router: status, reason text (serial number first), IP and mask;
- takes the set-IP request sent to a router's MAC: status 6 for a wrong password, 7 for an address
  in the router's WAN network, else 0 at once and, after change_delay seconds, 1 with the new IP
  and mask, and moves the router's address on the interface;
- serves GET /priv/script/php/get.php?nvram=NAME on port 80 of each router's address with HTTP
  Digest authentication (user admin, the router's password), answering NAME=value.
Usage: router.py INTERFACE SETTINGS.json
"""
import hashlib, ipaddress, json, os, socket, subprocess, sys, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

ETHERTYPE = 0x890E
REALM = "router"
interface, settings = sys.argv[1], json.load(open(sys.argv[2]))
routers = settings["routers"]
lock = threading.Lock()


def mac_bytes(mac):
    return bytes.fromhex(mac.replace(":", ""))


def prefix(ip, mask):
    return str(ipaddress.ip_interface(ip + "/" + mask))


def set_address(router, ip, mask):
    """Moves the router's address on the interface; an address that another router shares stays."""
    with lock:
        old = prefix(router["ip"], router["mask"])
        router["ip"], router["mask"] = ip, mask
        if all(prefix(r["ip"], r["mask"]) != old for r in routers):
            subprocess.run(["ip", "addr", "del", old, "dev", interface])
        subprocess.run(["ip", "addr", "replace", prefix(ip, mask), "dev", interface], check=True)


def reply(sock, router, request, status, body=b""):
    frame = request[6:12] + mac_bytes(router["mac"]) + request[12:17] + bytes([status]) + body
    sock.send(frame.ljust(60, b"\0"))


def device_info(sock, router, request):
    reason = router["reason"].encode("ascii")
    body = bytes([0, len(reason)]) + reason + bytes([8, 0])
    body += ipaddress.IPv4Address(router["ip"]).packed + ipaddress.IPv4Address(router["mask"]).packed
    reply(sock, router, request, router.get("status", 1), body)


def set_ip(sock, router, request):
    length = request[19]
    password = request[20:20 + length].decode("ascii", "replace")
    block = request[20 + length:]
    if request[18] != 5 or block[0:2] != b"\x03\x08":
        return
    ip, mask = str(ipaddress.IPv4Address(block[2:6])), str(ipaddress.IPv4Address(block[6:10]))
    if password != router["password"]:
        reply(sock, router, request, 6)
    elif ipaddress.IPv4Address(ip) in ipaddress.IPv4Network(router["wan"]):
        reply(sock, router, request, 7)
    else:
        reply(sock, router, request, 0)

        def done():
            set_address(router, ip, mask)
            reply(sock, router, request, 1, bytes(2) + block[2:10])
        threading.Timer(settings.get("change_delay", 2), done).start()


def ethernet():
    sock = socket.socket(socket.AF_PACKET, socket.SOCK_RAW, socket.htons(ETHERTYPE))
    sock.bind((interface, ETHERTYPE))
    own = {mac_bytes(r["mac"]) for r in routers}
    while True:
        request = sock.recv(1514)
        if len(request) < 18 or request[6:12] in own or request[12:14] != b"\x89\x0e":
            continue
        if request[14:18] == b"\x01\x00\x01\x00" and request[0:6] == b"\xff" * 6:
            for router in routers:
                device_info(sock, router, request)
        elif request[14:18] == b"\x01\x00\x02\x00":
            for router in routers:
                if mac_bytes(router["mac"]) == request[0:6]:
                    set_ip(sock, router, request)


def md5(text):
    return hashlib.md5(text.encode()).hexdigest()


class Http(BaseHTTPRequestHandler):
    def authorized(self, router):
        header = self.headers.get("Authorization", "")
        if not header.startswith("Digest "):
            return False
        fields = {}
        for part in header[7:].split(","):
            key, _, value = part.strip().partition("=")
            fields[key] = value.strip('"')
        if fields.get("username") != "admin" or fields.get("realm") != REALM:
            return False
        ha1 = md5("admin:%s:%s" % (REALM, router["password"]))
        ha2 = md5("%s:%s" % (self.command, fields.get("uri", "")))
        if "qop" in fields:
            expected = md5(":".join([ha1, fields.get("nonce", ""), fields.get("nc", ""),
                                     fields.get("cnonce", ""), fields["qop"], ha2]))
        else:
            expected = md5("%s:%s:%s" % (ha1, fields.get("nonce", ""), ha2))
        return fields.get("response") == expected

    def do_GET(self):
        address = self.connection.getsockname()[0]
        router = next((r for r in routers if r["ip"] == address), None)
        url = urlparse(self.path)
        if router is None or url.path != "/priv/script/php/get.php":
            self.send_error(404)
        elif not self.authorized(router):
            self.send_response(401)
            self.send_header("WWW-Authenticate", 'Digest realm="%s", nonce="%s", qop="auth", '
                             'algorithm=MD5' % (REALM, os.urandom(8).hex()))
            self.send_header("Content-Length", "0")
            self.end_headers()
        else:
            name = parse_qs(url.query).get("nvram", [""])[0]
            if name not in router["nvram"]:
                self.send_error(404)
                return
            body = ("%s=%s\n" % (name, router["nvram"][name])).encode()
            self.send_response(200)
            self.send_header("Content-Type", "text/plain")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)


for router in routers:
    subprocess.run(["ip", "addr", "replace", prefix(router["ip"], router["mask"]), "dev", interface],
                   check=True)
server = ThreadingHTTPServer(("0.0.0.0", 80), Http)
threading.Thread(target=ethernet, daemon=True).start()
print("routers ready", flush=True)
server.serve_forever()
