#!/usr/bin/env bash
# Builds the solution, starts the SQL Server stand-in (with its MariaDB) and the site under xsp4 on 127.0.0.1:8080.
# Usage: scripts/start.sh [--no-build] [stop]
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN="$ROOT/.run"
mkdir -p "$RUN"
if [ "$1" = stop ] || [ "$2" = stop ]; then
  [ -f "$RUN/xsp4.pid" ] && kill "$(cat "$RUN/xsp4.pid")" 2>/dev/null || true
  [ -x "$ROOT/stubs/SqlServerStandIn/run.sh" ] && "$ROOT/stubs/SqlServerStandIn/run.sh" stop || true
  exit 0
fi
"$ROOT/scripts/install-deps.sh"
[ "$1" = --no-build ] || dotnet build "$ROOT/Lanvoza.sln" -nologo -v q
[ -x "$ROOT/stubs/SqlServerStandIn/run.sh" ] && "$ROOT/stubs/SqlServerStandIn/run.sh"
if ! (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null; then
  export MONO_IOMAP=all
  (cd "$ROOT/site" && nohup xsp4 --address 127.0.0.1 --port 8080 --root "$ROOT/site" --nonstop > "$RUN/xsp4.log" 2>&1 & echo $! > "$RUN/xsp4.pid")
  for i in $(seq 1 60); do (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null && break; sleep 1; done
fi
echo "site: http://127.0.0.1:8080/"
