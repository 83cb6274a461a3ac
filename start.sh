#!/usr/bin/env bash
# Builds the program and starts it under Mono.
set -e
cd "$(dirname "$0")"
dotnet build InnoRename/InnoRename.csproj
# Mono's fresh registry has no Run key, which the Options dialog writes.
mkdir -p ~/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run
exec mono InnoRename/bin/Debug/net48/InnoRename.exe
