#!/usr/bin/env python3
# Stand-in for the central bank's daily exchange-rate feed (http://www.tcmb.gov.tr/kurlar/today.xml)
# that the sales slip's "TCMB'den Kur Getir" reads through http_proxy. Any GET (the client sends
# the feed's absolute URL to this proxy address) is answered with today's rates rendered from
# kurlar.csv in the feed's XML shape: Tarih_Date root, one Currency element per row with its
# CurrencyCode attribute and Unit, Isim, CurrencyName, ForexBuying/Selling, BanknoteBuying/Selling.
import datetime
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape, quoteattr

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "kurlar.csv")
FIELDS = ["Unit", "Isim", "CurrencyName", "ForexBuying", "ForexSelling", "BanknoteBuying", "BanknoteSelling"]


def render():
    today = datetime.date.today()
    out = ['<?xml version="1.0" encoding="UTF-8"?>',
           '<Tarih_Date Tarih=%s Date=%s Bulten_No=%s>' % (
               quoteattr(today.strftime("%d.%m.%Y")), quoteattr(today.strftime("%m/%d/%Y")),
               quoteattr(today.strftime("%Y/%j")))]
    with open(DATA, encoding="utf-8") as f:
        order = 0
        for line in f:
            line = line.strip()
            if not line or line.startswith("#"):
                continue
            parts = line.split(";")
            code, values = parts[0], parts[1:]
            out.append('\t<Currency CrossOrder="%d" Kod=%s CurrencyCode=%s>' % (order, quoteattr(code), quoteattr(code)))
            for name, value in zip(FIELDS, values):
                out.append("\t\t<%s>%s</%s>" % (name, escape(value), name))
            out.append("\t</Currency>")
            order += 1
    out.append("</Tarih_Date>")
    return "\n".join(out).encode("utf-8")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        body = render()
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=UTF-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, fmt, *args):
        sys.stderr.write("tcmb stand-in: " + (fmt % args) + "\n")


if __name__ == "__main__":
    port = int(os.environ.get("TCMB_PORT", "8089"))
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
