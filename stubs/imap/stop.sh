#!/bin/bash
# Stops the IMAP stand-in started by start.sh from the same DIR.
DIR="${1:-/tmp/dorreren-imap}"
doveadm -c "$DIR/dovecot.conf" stop 2>/dev/null || true
