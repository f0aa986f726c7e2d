#!/usr/bin/env bash
# Starts QuaviZa, as root: builds it and the stand-ins, joins the routers' stand-in on its own
# network namespace (stubs/router/up.sh, with the settings file given, if any) and runs the
# program, under Xvfb when there is no display.
set -e
cd "$(dirname "$0")"
dotnet build src -nologo -v q
dotnet build stubs/wpcap -nologo -v q
stubs/router/up.sh "$@"
trap stubs/router/down.sh EXIT
export SYSTEMROOT="$PWD/stubs/wpcap/systemroot" MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
    mono src/bin/Debug/net48/QuaviZa.exe
else
    xvfb-run -a -s "-screen 0 1280x1024x24" mono src/bin/Debug/net48/QuaviZa.exe
fi
