#!/usr/bin/env bash
# Builds the solution, starts the SQL Server stand-in (with its MariaDB) and the site on 127.0.0.1:8080.
# The site runs under Mono's ASP.NET FastCGI server behind nginx: Debian's xsp4 4.2 dies at start on Mono 6.8
# (it needs Mono.Security's TLS classes, which that Mono no longer has).
# Usage: scripts/start.sh [--no-build] | scripts/start.sh stop
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN="$ROOT/.run"
PORT=${LANVOZA_PORT:-8080}
FCGI=${LANVOZA_FASTCGI_PORT:-9080}
mkdir -p "$RUN/nginx"
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
if [ "$1" = stop ]; then
  pkill -f "fastcgi-mono-server4.exe /applications=/:$ROOT/site/" || true
  [ -f "$RUN/nginx/nginx.pid" ] && nginx -c "$RUN/nginx/nginx.conf" -s stop 2>/dev/null || true
  [ -x "$ROOT/stubs/SqlServerStandIn/run.sh" ] && "$ROOT/stubs/SqlServerStandIn/run.sh" stop || true
  exit 0
fi
"$ROOT/scripts/install-deps.sh"
[ "$1" = --no-build ] || dotnet build "$ROOT/Lanvoza.sln" -nologo -v q
[ -x "$ROOT/stubs/SqlServerStandIn/run.sh" ] && "$ROOT/stubs/SqlServerStandIn/run.sh"
export MONO_IOMAP=all
# Polling file watcher: inotify instances run short on this machine (limit 128), and a crashed watcher takes the FastCGI server down.
export MONO_MANAGED_WATCHER=enabled
if ! up "$FCGI"; then
  (cd "$ROOT/site" && nohup fastcgi-mono-server4 /applications=/:"$ROOT/site/" /socket=tcp:127.0.0.1:$FCGI > "$RUN/fastcgi.log" 2>&1 &)
fi
if ! up "$PORT"; then
  sed -e "s#@RUN@#$RUN#g" -e "s#@ROOT@#$ROOT/site#g" -e "s#@PORT@#$PORT#g" -e "s#@FCGI@#$FCGI#g" "$ROOT/scripts/nginx.conf" > "$RUN/nginx/nginx.conf"
  nginx -c "$RUN/nginx/nginx.conf"
fi
for i in $(seq 1 60); do up "$FCGI" && up "$PORT" && break; sleep 1; done
echo "site: http://127.0.0.1:$PORT/"
