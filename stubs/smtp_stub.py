# SMTP stand-in for the order mail (the studio's real mail server can't be reached here).
# Listens on 127.0.0.1:587, offers STARTTLS as Mono's SmtpClient needs it, takes any login
# after STARTTLS, and writes each mail it receives to MAILDIR as <n>.eml.
# Usage: /usr/bin/python3 smtp_stub.py CERT KEY MAILDIR
import asyncio, os, ssl, sys
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class SaveMail:
    def __init__(self, folder):
        self.folder = folder

    async def handle_DATA(self, server, session, envelope):
        name = os.path.join(self.folder, "%d.eml" % len(os.listdir(self.folder)))
        with open(name, "wb") as f:
            f.write(b"X-Rcpt-To: " + ", ".join(envelope.rcpt_tos).encode() + b"\r\n")
            f.write(envelope.original_content)
        return "250 OK"


def login(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True)


cert, key, folder = sys.argv[1:4]
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.set_ciphers("DEFAULT:@SECLEVEL=0")
context.minimum_version = ssl.TLSVersion.TLSv1
context.load_cert_chain(cert, key)
controller = Controller(SaveMail(folder), hostname="127.0.0.1", port=587, tls_context=context,
                        require_starttls=True, authenticator=login, auth_require_tls=True)
controller.start()
asyncio.get_event_loop().run_forever()
