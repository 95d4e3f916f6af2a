#!/usr/bin/env bash
# Starts Apimail V3 here: builds, starts the local stand-ins (web stand-in for the journal, directory,
# specialities and autoconfig addresses; the Apicrypt 2 companion on the pipe ApiPipe) and the local servers
# of tests/servers.sh (SMTP, POP3, IMAP, NNTP, LDAP), points the program's settings at them and opens the
# program (under Xvfb when there is no display). Data: stubs/data (keys in stubs/data/clefs, journal, directory).
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
data="${APIMAIL_DATA:-$root/stubs/data}"
port="${WEB_PORT:-8089}"
dotnet build "$root/Security.sln" -v q -nologo
bash "$root/tests/servers.sh" start
eval "$(bash "$root/tests/servers.sh" env)"
export APICRYPT_KEYPATH="$data"
# a demo Apicrypt key of this year (224-byte header, then the key)
mkdir -p "$data/clefs"
key="$data/clefs/demo.1$(date +%y)"
[ -f "$key" ] || { printf 'APICRYPT%0216d' 0; seq 1 200; } > "$key"
bin="$root/001_elnono/bin/Debug/net48"
mono "$root/stubs/WebStandIn/bin/Debug/net48/WebStandIn.exe" "$port" "$data" "$data" &
web=$!
mono "$root/stubs/ApiCompanion/bin/Debug/net48/ApiCompanion.exe" "$data" "$data/mails" &
companion=$!
trap 'kill $web $companion 2>/dev/null' EXIT
sed -e "s#key=\"\(Url[A-Za-z]*\)\" value=\"\"#key=\"\1\" value=\"http://127.0.0.1:$port\"#" \
    -e "s#key=\"LdapAnnu\" value=\"\"#key=\"LdapAnnu\" value=\"ldap://127.0.0.1:$LDAP_PORT\"#" \
    "$root/001_elnono/App.config" > "$bin/ApimailV3.exe.config"
cd "$bin"
if [ -n "${DISPLAY:-}" ]; then mono ApimailV3.exe "$data"; else xvfb-run -a mono ApimailV3.exe "$data"; fi
