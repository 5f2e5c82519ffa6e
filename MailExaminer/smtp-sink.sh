#!/usr/bin/env bash
# Local SMTP server for Help > Activate Product > "Get a licence file" (the request goes to the host the
# LicenceSmtpHost setting names, port 25, with STARTTLS): Debian's python3-aiosmtpd, storing each mail in a Maildir.
# Usage: smtp-sink.sh [maildir]   (needs root for port 25; apt-get install python3-aiosmtpd openssl)
set -e
MAILDIR="${1:-/tmp/mailexaminer-sink}"
CERTDIR="$MAILDIR.tls"
mkdir -p "$MAILDIR/tmp" "$MAILDIR/new" "$MAILDIR/cur" "$CERTDIR"
if [ ! -f "$CERTDIR/cert.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=localhost" \
    -addext "subjectAltName=DNS:localhost" -keyout "$CERTDIR/key.pem" -out "$CERTDIR/cert.pem" 2>/dev/null
  # Mono checks the server certificate: trust this one (user store).
  cert-sync --user "$CERTDIR/cert.pem" >/dev/null
fi
# Mono's TLS client offers the older protocols and signature algorithms: let OpenSSL accept them for this server.
cat > "$CERTDIR/openssl.cnf" <<'CNF'
openssl_conf = openssl_init
[openssl_init]
ssl_conf = ssl_sect
[ssl_sect]
system_default = system_default_sect
[system_default_sect]
MinProtocol = TLSv1
CipherString = DEFAULT@SECLEVEL=0
CNF
export OPENSSL_CONF="$CERTDIR/openssl.cnf"
# A sink: any sign-in is taken (the program signs in with its sender address), every mail is kept in the Maildir.
exec /usr/bin/python3 - "$MAILDIR" "$CERTDIR" <<'PY'
import asyncio, ssl, sys
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

maildir, certdir = sys.argv[1], sys.argv[2]
context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.load_cert_chain(certdir + "/cert.pem", certdir + "/key.pem")
controller = Controller(Mailbox(maildir), hostname="127.0.0.1", port=25, tls_context=context,
                        authenticator=lambda server, session, envelope, mechanism, auth_data: AuthResult(success=True),
                        auth_require_tls=True)
controller.start()
print("SMTP sink on 127.0.0.1:25, mail kept in", maildir, flush=True)
asyncio.get_event_loop().run_forever()
PY
