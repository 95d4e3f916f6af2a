# Local SMTP server for the tests (Debian's aiosmtpd, run by tests/servers.sh with /usr/bin/python3 as user dovecot).
# usage: smtpd.py MAILROOT USERS CERT KEY PLAIN_PORT STARTTLS_PORT SMTPS_PORT
# Each recipient's mail goes, as received, into the Maildir MAILROOT/<local part>, or MAILROOT/test for other names.
# AUTH PLAIN/LOGIN is offered (optional) with the accounts of USERS (dovecot passwd-file, {PLAIN} passwords).
import asyncio, mailbox, os, ssl, sys
from aiosmtpd.smtp import SMTP, AuthResult, LoginPassword

root, users, cert, key = sys.argv[1:5]
plain, starttls, smtps = map(int, sys.argv[5:8])
accounts = dict(l.strip().split(':')[:2] for l in open(users) if ':' in l)

class Users:
    async def handle_DATA(self, server, session, envelope):
        data = envelope.content.replace(b'\r\n', b'\n')
        boxes = {u if os.path.isdir(os.path.join(root, u)) else 'test' for u in (r.split('@')[0].lower() for r in envelope.rcpt_tos)}
        for u in boxes:
            mailbox.Maildir(os.path.join(root, u), create=False).add(data)
        return '250 OK'

def check(server, session, envelope, mechanism, data):
    ok = isinstance(data, LoginPassword) and accounts.get(data.login.decode()) == '{PLAIN}' + data.password.decode()
    return AuthResult(success=ok, handled=False, auth_data=data)

ctx = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
ctx.load_cert_chain(cert, key)
loop = asyncio.new_event_loop()
asyncio.set_event_loop(loop)
def smtp(**kw):
    return lambda: SMTP(Users(), hostname='localhost', authenticator=check, auth_require_tls=False, loop=loop, **kw)
for port, kw, tls in ((plain, {}, None), (starttls, dict(tls_context=ctx, require_starttls=True), None), (smtps, {}, ctx)):
    loop.run_until_complete(loop.create_server(smtp(**kw), '127.0.0.1', port, ssl=tls))
print('smtp up', plain, starttls, smtps, flush=True)
loop.run_forever()
