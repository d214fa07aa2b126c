#!/usr/bin/env bash
# Builds the solution and runs every test assembly under Mono; forms tests need a display, so the runner goes under Xvfb.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Security.sln -nologo -v q || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
xvfb-run -a mono "$runner" tests/*/bin/Debug/net48/*.Tests.dll -parallel none -noshadow
