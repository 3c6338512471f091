#!/usr/bin/env python3
"""Stand-in for the SMTP server (smtp.gmail.com:587) of send_email_direct, on localhost:587.

Built on aiosmtpd (Debian's python3-aiosmtpd). It offers STARTTLS with the certificate that
stubs/start makes for localhost, accepts any login once TLS is on, and writes each mail it
receives, decoded, to <temp>/robot-relances/mails/<n>.txt: envelope, subject, then the body."""
import email, itertools, os, ssl, sys, tempfile, threading
from email import policy
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

OUT = os.path.join(tempfile.gettempdir(), 'robot-relances')
MAILS = os.path.join(OUT, 'mails')


class Handler:
    numbers = itertools.count(1)

    async def handle_DATA(self, server, session, envelope):
        message = email.message_from_bytes(envelope.content, policy=policy.default)
        body = message.get_body(('html', 'plain')).get_content()
        text = 'From: %s\nTo: %s\nSubject: %s\n\n%s\n' % (
            envelope.mail_from, ', '.join(envelope.rcpt_tos), message['Subject'], body)
        with open(os.path.join(MAILS, '%d.txt' % next(self.numbers)), 'w', encoding='utf-8') as out:
            out.write(text)
        return '250 Message accepted'


if __name__ == '__main__':
    os.makedirs(MAILS, exist_ok=True)
    for name in os.listdir(MAILS):
        os.remove(os.path.join(MAILS, name))
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.set_ciphers('DEFAULT@SECLEVEL=0')
    context.load_cert_chain(os.path.join(OUT, 'cert.pem'), os.path.join(OUT, 'key.pem'))
    controller = Controller(Handler(), hostname='localhost', port=587, tls_context=context,
                            require_starttls=True, auth_require_tls=True,
                            authenticator=lambda *args: AuthResult(success=True))
    controller.start()
    threading.Event().wait()
