#!/bin/bash
# Starts the Office 365 stand-in on https://localhost:PORT/ with its data under DATA.
# Usage: stubs/Office365Server/start.sh [PORT] [DATA] [server options, e.g. --approve-as USER --client-id ID]
# Makes a self-signed certificate for localhost, installs it for Mono's HttpListener and trusts it for Mono.
set -e
PORT="${1:-10443}"
DATA="${2:-/tmp/dorreren-o365}"
shift $(( $# < 2 ? $# : 2 ))
HERE="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$DATA"
# One certificate for every start on this machine, so that the one trusted is the one served.
KEYS="$HOME/.config/.mono/dorreren-o365"
if [ ! -f "$KEYS/cert.pem" ]; then
    mkdir -p "$KEYS"
    openssl req -x509 -newkey rsa:2048 -nodes -keyout "$KEYS/key.pem" -out "$KEYS/cert.pem" -days 3650 \
        -subj "/CN=localhost" -addext "subjectAltName=DNS:localhost" 2>/dev/null
    rm -f "$HOME/.config/.mono/new-certs/Trust/$(openssl x509 -in "$KEYS/cert.pem" -noout -subject_hash).0"
fi
CERTS="$HOME/.config/.mono/httplistener"
mkdir -p "$CERTS"
openssl x509 -in "$KEYS/cert.pem" -outform DER -out "$CERTS/$PORT.cer"
openssl rsa -in "$KEYS/key.pem" -outform PVK -pvk-none -out "$CERTS/$PORT.pvk" 2>/dev/null
cert-sync --user "$KEYS/cert.pem" >/dev/null 2>&1
dotnet build "$HERE/Office365Server.csproj" -nologo -v q -clp:NoSummary >/dev/null
# a server left running on this port is stopped first
[ -f "$KEYS/$PORT.pid" ] && kill "$(cat "$KEYS/$PORT.pid")" 2>/dev/null && sleep 0.5
nohup mono "$HERE/bin/Debug/net48/Office365Server.exe" --port "$PORT" --data "$DATA" "$@" > "$DATA/server.log" 2>&1 &
echo $! > "$DATA/server.pid"
cp "$DATA/server.pid" "$KEYS/$PORT.pid"
for i in $(seq 100); do
    (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break
    sleep 0.1
done
echo "Authority: https://localhost:$PORT/common/"
echo "EWS URL:   https://localhost:$PORT/EWS/Exchange.asmx"
echo "Sign-in:   https://localhost:$PORT/devicelogin"
