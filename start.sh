#!/bin/bash
# Builds and starts the program under Mono; inside a virtual display when there is none.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
export APPDATA="${APPDATA:-$HOME/.config}" LOCALAPPDATA="${LOCALAPPDATA:-$HOME/.local/share}"
mkdir -p "$APPDATA" "$LOCALAPPDATA"
dotnet build src/DorreRen.csproj -nologo -v q -clp:NoSummary
if [ -n "$DISPLAY" ]; then exec mono src/bin/Debug/net48/DorreRen.exe "$@"; fi
exec xvfb-run -a mono src/bin/Debug/net48/DorreRen.exe "$@"
