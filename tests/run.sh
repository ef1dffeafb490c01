#!/usr/bin/env bash
# Runs the tests under Mono with the xunit console runner and prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
gcc -shared -fPIC -o tests/bin/Debug/net48/libwin32stub.so stubs/keyboard_stub.c stubs/ini_stub.c || exit 1
out=$(MONO_IOMAP=all mono "$runner" tests/bin/Debug/net48/KeyboardDriver.Tests.dll -noshadow 2>&1); rc=$?
echo "$out"
echo "$out" | sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/p' | tail -1 |
  awk '{print $1-$2-$3-$4 " passed, " $2+$3 " failed"}'
exit $rc
