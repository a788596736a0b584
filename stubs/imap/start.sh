#!/bin/bash
# Starts the IMAP stand-in (Debian's dovecot-imapd) on 127.0.0.1 from a private config.
# Usage: stubs/imap/start.sh [DIR] [PORT] [USER] [PASSWORD]; prints the server's host and port.
set -e
DIR="${1:-/tmp/dorreren-imap}"
PORT="${2:-10143}"
USER_NAME="${3:-ann.lee@example.test}"
PASSWORD="${4:-secret}"
mkdir -p "$DIR/run" "$DIR/state" "$DIR/mail"
chmod 755 "$DIR" "$DIR/mail"
chown mail:mail "$DIR/mail"
sed -e "s#@DIR@#$DIR#g" -e "s#@PORT@#$PORT#g" "$(dirname "$0")/dovecot.conf.template" > "$DIR/dovecot.conf"
echo "$USER_NAME:{PLAIN}$PASSWORD::::::" > "$DIR/users"
dovecot -c "$DIR/dovecot.conf"
for i in $(seq 50); do
    (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break
    sleep 0.1
done
echo "127.0.0.1 $PORT"
