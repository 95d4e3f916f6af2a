#!/bin/bash
# Real local servers of the tests and of the program's start, from Debian's packages, all on 127.0.0.1 (run as root):
#   SMTP  (aiosmtpd)  SMTP_PORT=2525 plain, SMTP_TLS_PORT=2587 STARTTLS required, SMTPS_PORT=2465 implicit TLS; AUTH PLAIN/LOGIN optional
#   POP3  (dovecot)   POP3_PORT=2110 (STLS offered), POP3S_PORT=2995
#   IMAP  (dovecot)   IMAP_PORT=2143 (STARTTLS offered), IMAPS_PORT=2993
#   NNTP  (inn2)      NNTP_PORT=1119, groups local.test local.general, posting from 127.0.0.1
#   LDAP  (slapd)     LDAP_PORT=3389, base LDAP_BASE=dc=apicrypt,dc=org (dc=medical75 / dc=medical69 under it), anonymous read
# Accounts test/test and other/other (tests/servers/users): mail to other@... lands in other's Maildir, to any other name in test's.
# TLS: self-signed certificate for localhost/127.0.0.1 made at the first start in $SERVERS_STATE/tls/cert.pem.
# usage: bash tests/servers.sh start|stop|status|env     (eval "$(bash tests/servers.sh env)" exports the ports)
set -euo pipefail
CONF=$(cd "$(dirname "$0")" && pwd)/servers
export SERVERS_STATE=${SERVERS_STATE:-/var/tmp/security-servers} SMTP_PORT=${SMTP_PORT:-2525} SMTP_TLS_PORT=${SMTP_TLS_PORT:-2587} \
  SMTPS_PORT=${SMTPS_PORT:-2465} POP3_PORT=${POP3_PORT:-2110} POP3S_PORT=${POP3S_PORT:-2995} IMAP_PORT=${IMAP_PORT:-2143} \
  IMAPS_PORT=${IMAPS_PORT:-2993} NNTP_PORT=${NNTP_PORT:-1119} LDAP_PORT=${LDAP_PORT:-3389} LDAP_BASE=dc=apicrypt,dc=org
VARS="SERVERS_STATE SMTP_PORT SMTP_TLS_PORT SMTPS_PORT POP3_PORT POP3S_PORT IMAP_PORT IMAPS_PORT NNTP_PORT LDAP_PORT LDAP_BASE"
S=$SERVERS_STATE NEWS=/usr/lib/news/bin
PKGS="python3-aiosmtpd dovecot-pop3d dovecot-imapd inn2 slapd ldap-utils openssl"

up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
alive() { [ -s "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }
wait_up() { # NAME LOG PORT...
  local n=$1 log=$2 p i; shift 2
  for p; do
    for i in $(seq 60); do up "$p" && continue 2; sleep 0.5; done
    echo "servers.sh: $n did not come up on 127.0.0.1:$p" >&2; tail -n 20 "$log" >&2 || true; exit 1
  done
  echo "$n up"
}
missing() { local p; for p in $PKGS; do dpkg-query -W -f='${Status}\n' "$p" 2>/dev/null | grep -q 'ok installed' || echo "$p"; done; }
innconf() { # inn2 configures only once inn.conf names a domain; listen on 127.0.0.1:NNTP_PORT
  local kv
  for kv in domain:localdomain pathhost:localhost server:127.0.0.1 bindaddress:127.0.0.1 bindaddress6:none \
    port:$NNTP_PORT nnrpdpostport:$NNTP_PORT nnrpdloadlimit:0 doinnwatch:false; do sed -i -E "s|^#?${kv%%:*}:.*|${kv%%:*}: ${kv#*:}|" /etc/news/inn.conf; done
}

install_pkgs() {
  local need; need=$(missing)
  [ -z "$need" ] && return 0
  export DEBIAN_FRONTEND=noninteractive
  echo "slapd slapd/no_configuration boolean true" | debconf-set-selections
  if [ ! -e /usr/sbin/policy-rc.d ]; then # no system instance of any of them is started by the install
    printf '#!/bin/sh\nexit 101\n' >/usr/sbin/policy-rc.d; chmod 755 /usr/sbin/policy-rc.d
    trap 'rm -f /usr/sbin/policy-rc.d' EXIT
  fi
  ls /var/lib/apt/lists/*_Packages >/dev/null 2>&1 || apt-get update -qq
  apt-get install -y -q --no-install-recommends $need || true # inn2's configure fails here until innconf
  [ -f /etc/news/inn.conf ] && innconf
  dpkg --configure -a
  need=$(missing); [ -z "$need" ] || { echo "servers.sh: could not install $need" >&2; exit 1; }
}

start() {
  install_pkgs
  innconf
  install -d -m 755 "$S" "$S/mail" "$S/ldap" "$S/log"; install -d -m 750 -g dovecot "$S/tls"
  if [ ! -s "$S/tls/cert.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost,IP:127.0.0.1 \
      -keyout "$S/tls/key.pem" -out "$S/tls/cert.pem" 2>/dev/null
  fi
  chgrp dovecot "$S/tls/key.pem"; chmod 640 "$S/tls/key.pem"; chmod 644 "$S/tls/cert.pem"
  local f v u d
  for f in dovecot.conf slapd.conf; do
    cp "$CONF/$f" "$S/$f"; for v in $VARS; do sed -i "s|@$v@|${!v}|g" "$S/$f"; done; sed -i "s|@STATE@|$S|g" "$S/$f"
  done
  install -m 644 "$CONF/smtpd.py" "$CONF/base.ldif" "$S/"; install -m 640 -g dovecot "$CONF/users" "$S/users"
  for u in $(cut -d: -f1 "$CONF/users"); do
    for d in "" /cur /new /tmp; do install -d -m 700 -o dovecot -g dovecot "$S/mail/$u$d"; done
  done

  if alive "$S/smtpd.pid"; then echo "smtp already running"; else
    setsid setpriv --reuid=dovecot --regid=dovecot --init-groups /usr/bin/python3 -W ignore "$S/smtpd.py" "$S/mail" "$S/users" \
      "$S/tls/cert.pem" "$S/tls/key.pem" "$SMTP_PORT" "$SMTP_TLS_PORT" "$SMTPS_PORT" </dev/null >>"$S/log/smtp.log" 2>&1 &
    echo $! >"$S/smtpd.pid"
    wait_up smtp "$S/log/smtp.log" "$SMTP_PORT" "$SMTP_TLS_PORT" "$SMTPS_PORT"
  fi

  if alive "$S/dovecot/master.pid"; then echo "dovecot already running"; else
    dovecot -c "$S/dovecot.conf" </dev/null >>"$S/log/dovecot.log" 2>&1
    wait_up dovecot "$S/log/dovecot.log" "$POP3_PORT" "$POP3S_PORT" "$IMAP_PORT" "$IMAPS_PORT"
  fi

  if alive /run/news/innd.pid; then echo "inn2 already running"; else
    install -d -o news -g news /run/news
    (cd / && setsid runuser -u news -- $NEWS/rc.news </dev/null >>"$S/log/inn.log" 2>&1 &)
    wait_up inn2 "$S/log/inn.log" "$NNTP_PORT"
    for d in local.test local.general; do
      grep -q "^$d " /var/lib/news/active || runuser -u news -- $NEWS/ctlinnd newgroup $d y news >/dev/null
    done
  fi

  if alive "$S/ldap/slapd.pid"; then echo "slapd already running"; else
    rm -rf "$S/ldap/db"; install -d -m 700 "$S/ldap/db"
    slapadd -q -f "$S/slapd.conf" -l "$S/base.ldif"
    slapd -f "$S/slapd.conf" -h "ldap://127.0.0.1:$LDAP_PORT/" </dev/null >>"$S/log/slapd.log" 2>&1
    wait_up slapd "$S/log/slapd.log" "$LDAP_PORT"
  fi
  env_lines >"$S/env"
}

stop() {
  local p
  if alive "$S/smtpd.pid"; then kill "$(cat "$S/smtpd.pid")"; fi
  if alive "$S/dovecot/master.pid"; then dovecot -c "$S/dovecot.conf" stop; fi
  if alive /run/news/innd.pid; then (cd / && runuser -u news -- $NEWS/rc.news stop >>"$S/log/inn.log" 2>&1) || true; fi
  if alive "$S/ldap/slapd.pid"; then kill "$(cat "$S/ldap/slapd.pid")"; fi
  for p in $SMTP_PORT $SMTP_TLS_PORT $SMTPS_PORT $POP3_PORT $POP3S_PORT $IMAP_PORT $IMAPS_PORT $NNTP_PORT $LDAP_PORT; do
    for i in $(seq 40); do up "$p" || continue 2; sleep 0.5; done
    echo "servers.sh: port $p still in use" >&2; exit 1
  done
  echo "servers stopped"
}

env_lines() { local v; for v in $VARS; do echo "export $v=${!v}"; done; }

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  env) env_lines ;;
  status) for p in $SMTP_PORT $SMTP_TLS_PORT $SMTPS_PORT $POP3_PORT $POP3S_PORT $IMAP_PORT $IMAPS_PORT $NNTP_PORT $LDAP_PORT; do
      up "$p" && echo "$p up" || echo "$p down"; done ;;
  *) echo "usage: bash $0 start|stop|status|env" >&2; exit 2 ;;
esac
