#!/usr/bin/env python3
"""Stand-in for the SMS gateway (/sender/httpconnect.jsp) and for the intranet page
(/new/popup-relance-post-sms.php), on 127.0.0.1:8080.

The gateway accepts a number of 689 and 8 digits with a non-empty Content, answers
"MsgId=<id><br>\\nNbSMS=<parts>" and writes the SMS to <temp>/robot-relances/sms.log; anything else
gets an answer with no MsgId. The intranet page writes each post to posts.log beside it and
answers OK. Both logs hold one JSON object a line and are made anew at each start."""
import itertools, json, os, re, tempfile, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

OUT = os.path.join(tempfile.gettempdir(), 'robot-relances')
IDS = itertools.count(1001)
LOCK = threading.Lock()


def keep(name, record):
    with LOCK, open(os.path.join(OUT, name), 'a', encoding='utf-8') as log:
        log.write(json.dumps(record, ensure_ascii=False) + '\n')


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8')
        form = {k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()}
        if self.path == '/sender/httpconnect.jsp':
            number, text = form.get('DA', ''), form.get('Content', '')
            if re.fullmatch(r'689\d{8}', number) and text:
                with LOCK:
                    msg_id = next(IDS)
                keep('sms.log', {'id': msg_id, 'DA': number, 'Content': text, 'SOA': form.get('SOA')})
                answer = 'MsgId=%d<br>\nNbSMS=%d' % (msg_id, (len(text) + 159) // 160)
            else:
                answer = 'Status=ERROR<br>\nReason=invalid number or empty content'
        elif self.path == '/new/popup-relance-post-sms.php':
            keep('posts.log', form)
            answer = 'OK'
        else:
            self.send_error(404)
            return
        data = answer.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/html; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    os.makedirs(OUT, exist_ok=True)
    for name in ('sms.log', 'posts.log'):
        open(os.path.join(OUT, name), 'w').close()
    ThreadingHTTPServer(('127.0.0.1', 8080), Handler).serve_forever()
