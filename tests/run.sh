#!/bin/bash
# Builds the program and the tests, then runs every test under Mono inside a virtual display.
set -e
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
export APPDATA="${APPDATA:-$HOME/.config}" LOCALAPPDATA="${LOCALAPPDATA:-$HOME/.local/share}"
mkdir -p "$APPDATA" "$LOCALAPPDATA"
dotnet build tests/DorreRen.Tests.csproj -nologo -v q -clp:NoSummary
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a mono "$runner" tests/bin/Debug/net48/DorreRen.Tests.dll -noshadow "$@"
