#!/usr/bin/env bash
# Builds every project of the suite, then runs every test under Mono and Xvfb.
# -m:1 runs the test projects one after another: several listen on the same loopback ports.
# The tests run with a home folder of their own: EvneTo and its stand-ins keep their files
# under ~/EvneTo, and Mono reads HOME once, at start.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Suite.sln
export NUGET_PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}" DOTNET_CLI_HOME="${DOTNET_CLI_HOME:-$HOME}"
test_home=$(mktemp -d)
trap 'rm -rf "$test_home"' EXIT
HOME="$test_home" xvfb-run -a dotnet test Suite.sln --no-build -m:1
