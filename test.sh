#!/usr/bin/env bash
# Builds every project of the suite, then runs every test under Mono and Xvfb.
# -m:1 runs the test projects one after another: several listen on the same loopback ports.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Suite.sln
xvfb-run -a dotnet test Suite.sln --no-build -m:1
