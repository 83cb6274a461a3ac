#!/usr/bin/env bash
# Builds everything and runs every test; the tests make windows, so they need a display.
# No separate test AppDomain: Mono can hang unloading one whose timer thread is still running.
set -e
cd "$(dirname "$0")"
dotnet build InnoRename.sln
cd tests/InnoRename.Tests/bin/Debug/net48
xvfb-run -a mono xunit.console.exe InnoRename.Tests.dll -noshadow -appdomains denied
