#!/usr/bin/env bash
# Builds everything, starts the stand-in database and the site, and runs the tests.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
"$ROOT/scripts/start.sh"
dotnet test "$ROOT/tests/Lanvoza.Tests/Lanvoza.Tests.csproj" -nologo
