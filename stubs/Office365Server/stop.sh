#!/bin/bash
# Stops the Office 365 stand-in started by start.sh with the same DATA.
DATA="${1:-/tmp/dorreren-o365}"
[ -f "$DATA/server.pid" ] && kill "$(cat "$DATA/server.pid")" 2>/dev/null
rm -f "$DATA/server.pid"
