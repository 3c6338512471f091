#!/usr/bin/env python3
"""Stand-in for the SQL Server behind Class_connect (catalogs Poemapp and WINPASS_PCC).

A small TDS 7.4 server on 127.0.0.1:1433 over a SQLite database that is made anew at each start
from seed.sql beside this file, at <temp>/robot-relances/poemapp.db. It runs the SQL it is sent:
"select top N ..." becomes "select ... limit N", and a procedure call "name @a = 'x',@b = 1"
records one row (a column a parameter) in the seed's table of that name. SQL that SQLite can't run
comes back as a SQL Server error."""
import datetime, os, re, socketserver, sqlite3, struct, tempfile

HERE = os.path.dirname(os.path.abspath(__file__))
DB = os.path.join(tempfile.gettempdir(), 'robot-relances', 'poemapp.db')
COLLATION = b'\x09\x04\xd0\x00\x34'
EPOCH = datetime.datetime(1900, 1, 1)


def bvarchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def done(status, command, count):
    return b'\xfd' + struct.pack('<HHQ', status, command, count)


def error(number, message):
    body = struct.pack('<iBBH', number, 1, 16, len(message)) + message.encode('utf-16-le')
    body += bvarchar('stubs') + bvarchar('') + struct.pack('<i', 1)
    return b'\xaa' + struct.pack('<H', len(body)) + body + done(0x02, 0xC1, 0)


def kind_of(decl, values):
    decl = (decl or '').upper()
    if 'INT' in decl:
        return 'int'
    if any(word in decl for word in ('REAL', 'FLOA', 'DOUB', 'NUM', 'DEC', 'MONEY')):
        return 'float'
    if 'DATE' in decl or 'TIME' in decl:
        return 'date'
    if not decl:
        value = next((v for v in values if v is not None), None)
        if isinstance(value, int):
            return 'int'
        if isinstance(value, float):
            return 'float'
    return 'text'


TYPE_INFO = {'int': b'\x26\x08', 'float': b'\x6d\x08', 'date': b'\x6f\x08',
             'text': b'\xe7' + struct.pack('<H', 8000) + COLLATION}


def encode(kind, value):
    if kind == 'text':
        if value is None:
            return b'\xff\xff'
        data = str(value).encode('utf-16-le')
        return struct.pack('<H', len(data)) + data
    if value is None:
        return b'\x00'
    if kind == 'int':
        return b'\x08' + struct.pack('<q', int(value))
    if kind == 'float':
        return b'\x08' + struct.pack('<d', float(value))
    moment = datetime.datetime.fromisoformat(str(value))
    delta = moment - EPOCH
    return b'\x08' + struct.pack('<iI', delta.days, round(delta.seconds * 300 + delta.microseconds * 3 / 10000))


def result_set(cursor, db, sql):
    names = [d[0] for d in cursor.description]
    rows = cursor.fetchall()
    table = re.search(r'\bfrom\s+\[?(\w+)', sql, re.I)
    declared = {}
    if table:
        declared = {r[1].lower(): r[2] for r in db.execute('PRAGMA table_info(%s)' % table.group(1))}
    kinds = [kind_of(declared.get(n.lower()), [r[i] for r in rows]) for i, n in enumerate(names)]
    out = b'\x81' + struct.pack('<H', len(names))
    for name, kind in zip(names, kinds):
        out += struct.pack('<IH', 0, 1) + TYPE_INFO[kind] + bvarchar(name)
    for row in rows:
        out += b'\xd1' + b''.join(encode(k, v) for k, v in zip(kinds, row))
    return out + done(0x10, 0xC1, len(rows))


def literal(text):
    if text.startswith("'"):
        return text[1:-1].replace("''", "'")
    try:
        return int(text)
    except ValueError:
        return text


def execute(db, sql):
    try:
        call = re.match(r"\s*(?:exec(?:ute)?\s+)?(\w+)\s+(@.*)$", sql, re.I | re.S)
        if call:
            params = re.findall(r"@(\w+)\s*=\s*('(?:[^']|'')*'|[^,\s]+)", call.group(2))
            columns = ','.join('"%s"' % name for name, _ in params)
            db.execute('INSERT INTO "%s" (%s) VALUES (%s)' % (call.group(1), columns, ','.join('?' * len(params))),
                       [literal(value) for _, value in params])
            return done(0x10, 0xC3, 1)
        sql = re.sub(r'^\s*select\s+top\s+(\d+)\s+(.*?);?\s*$', r'select \2 limit \1', sql, flags=re.I | re.S)
        cursor = db.execute(sql)
        if cursor.description:
            return result_set(cursor, db, sql)
        return done(0x10, 0xC3, max(cursor.rowcount, 0))
    except sqlite3.Error as e:
        return error(208 if 'no such' in str(e) else 102, str(e))


class Handler(socketserver.BaseRequestHandler):
    def read(self, size):
        data = b''
        while len(data) < size:
            chunk = self.request.recv(size - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def message(self):
        kind, payload = None, b''
        while True:
            header = self.read(8)
            kind, status, length = header[0], header[1], struct.unpack('>H', header[2:4])[0]
            payload += self.read(length - 8)
            if status & 0x01:
                return kind, payload

    def reply(self, payload, size=4096):
        chunks = [payload[i:i + size - 8] for i in range(0, len(payload), size - 8)] or [b'']
        for number, chunk in enumerate(chunks, 1):
            status = 1 if number == len(chunks) else 0
            self.request.sendall(struct.pack('>BBHHBB', 4, status, len(chunk) + 8, 0, number % 256, 0) + chunk)

    def handle(self):
        db = sqlite3.connect(DB, isolation_level=None)
        try:
            while True:
                kind, payload = self.message()
                if kind == 0x12:  # PRELOGIN: version 11.0, no encryption, no MARS
                    options = [(0, b'\x0b\x00\x08\x34\x00\x00'), (1, b'\x02'), (2, b'\x00'), (4, b'\x00')]
                    offset, head, body = 5 * len(options) + 1, b'', b''
                    for token, data in options:
                        head += struct.pack('>BHH', token, offset + len(body), len(data))
                        body += data
                    self.reply(head + b'\xff' + body)
                elif kind == 0x10:  # LOGIN7: any login is accepted
                    ack = b'\x01\x74\x00\x00\x04' + bvarchar('Microsoft SQL Server') + b'\x0b\x00\x08\x34'
                    self.reply(b'\xad' + struct.pack('<H', len(ack)) + ack + done(0, 0, 0))
                elif kind == 0x01:  # SQL batch: ALL_HEADERS, then the text
                    headers = struct.unpack('<I', payload[:4])[0]
                    self.reply(execute(db, payload[headers:].decode('utf-16-le')))
                else:
                    self.reply(error(102, 'Unsupported request type %d' % kind))
        except (EOFError, ConnectionError):
            pass
        finally:
            db.close()


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == '__main__':
    os.makedirs(os.path.dirname(DB), exist_ok=True)
    if os.path.exists(DB):
        os.remove(DB)
    with sqlite3.connect(DB) as seed, open(os.path.join(HERE, 'seed.sql'), encoding='utf-8') as script:
        seed.executescript(script.read())
    Server(('127.0.0.1', 1433), Handler).serve_forever()
