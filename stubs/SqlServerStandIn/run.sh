#!/usr/bin/env bash
# Starts the SQL Server stand-in: a local MariaDB (data under $ROOT/.run/mariadb) and the TDS listener
# (stubs/SqlServerStandIn) in the background, and applies the forum's database (stubs/DiscuzNTForum).
# Idempotent: a part already running is left alone.
# Usage: run.sh [start|stop]
# Settings (environment): LANVOZA_SQL_PORT (1433), LANVOZA_MARIADB_PORT (3306), LANVOZA_MARIADB_DIR,
# LANVOZA_SQL_USER / LANVOZA_SQL_PASSWORD (the login created in MariaDB, lanvoza / lanvoza),
# LANVOZA_SQL_DATABASE (database created, Lanvoza).
set -euo pipefail
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
RUN="$ROOT/.run"
DATA="${LANVOZA_MARIADB_DIR:-$RUN/mariadb}"
MYPORT="${LANVOZA_MARIADB_PORT:-3306}"
SQLPORT="${LANVOZA_SQL_PORT:-1433}"
# an instance on other ports keeps its pid files, socket and logs apart, so start touches only that instance;
# stop stops every instance this checkout started (its pid files under .run/), whatever the settings
if [ "$SQLPORT" != 1433 ] || [ "$MYPORT" != 3306 ]; then RUN="$RUN/$SQLPORT-$MYPORT"; fi
SOCK="$RUN/mariadb.sock"
USER_NAME="${LANVOZA_SQL_USER:-lanvoza}"
USER_PASS="${LANVOZA_SQL_PASSWORD:-lanvoza}"
DB_NAME="${LANVOZA_SQL_DATABASE:-Lanvoza}"
mkdir -p "$RUN"

port_open() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
pid_alive() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }

stop_all() {
  for f in "$ROOT/.run/standin.pid" "$ROOT/.run"/*-*/standin.pid "$ROOT/.run/mariadb.pid" "$ROOT/.run"/*-*/mariadb.pid; do
    if pid_alive "$f"; then
      p="$(cat "$f")"; kill "$p" 2>/dev/null || true
      for _ in $(seq 1 60); do kill -0 "$p" 2>/dev/null || break; sleep 0.5; done
    fi
    rm -f "$f"
  done
}

if [ "${1:-start}" = "stop" ]; then stop_all; exit 0; fi

if ! command -v mariadbd >/dev/null 2>&1; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi

# 1. MariaDB
if ! pid_alive "$RUN/mariadb.pid"; then
  if [ ! -d "$DATA/mysql" ]; then
    mkdir -p "$DATA"
    mariadb-install-db --user=root --datadir="$DATA" --auth-root-authentication-method=socket >"$RUN/mariadb-install.log" 2>&1
  fi
  mkdir -p "$RUN/tmp"   # its own temporary tables, out of the shared /tmp
  nohup mariadbd --no-defaults --user=root --datadir="$DATA" --socket="$SOCK" --port="$MYPORT" --tmpdir="$RUN/tmp" \
    --bind-address=127.0.0.1 --pid-file="$RUN/mariadb.pid" --log-error="$RUN/mariadb.err" \
    --sql-mode=MSSQL,NO_BACKSLASH_ESCAPES,NO_ENGINE_SUBSTITUTION \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci --lower-case-table-names=1 \
    --skip-log-bin --innodb-buffer-pool-size=64M >/dev/null 2>&1 &
  echo $! >"$RUN/mariadb.pid"
  for _ in $(seq 1 120); do
    mariadb --no-defaults -uroot --socket="$SOCK" -e "SELECT 1" >/dev/null 2>&1 && break; sleep 0.5
  done
  mariadb --no-defaults -uroot --socket="$SOCK" -e "SELECT 1" >/dev/null || { echo "MariaDB did not start, see $RUN/mariadb.err" >&2; exit 1; }
fi
mariadb --no-defaults -uroot --socket="$SOCK" <<SQL
CREATE DATABASE IF NOT EXISTS \`$DB_NAME\` CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS '$USER_NAME'@'127.0.0.1' IDENTIFIED BY '$USER_PASS';
CREATE USER IF NOT EXISTS '$USER_NAME'@'localhost' IDENTIFIED BY '$USER_PASS';
GRANT ALL PRIVILEGES ON *.* TO '$USER_NAME'@'127.0.0.1' WITH GRANT OPTION;
GRANT ALL PRIVILEGES ON *.* TO '$USER_NAME'@'localhost' WITH GRANT OPTION;
SQL
# the forum's database, for the forum integration plug-in (stubs/DiscuzNTForum)
mariadb --no-defaults -uroot --socket="$SOCK" <"$ROOT/stubs/DiscuzNTForum/forum.sql"

# 2. The TDS listener
if ! pid_alive "$RUN/standin.pid"; then
  dotnet build "$HERE/SqlServerStandIn.csproj" -c Release -nologo -v q >"$RUN/standin-build.log" 2>&1 || { cat "$RUN/standin-build.log" >&2; exit 1; }
  LANVOZA_SQL_PORT="$SQLPORT" LANVOZA_MARIADB_PORT="$MYPORT" \
    nohup dotnet "$HERE/bin/Release/SqlServerStandIn.dll" >"$RUN/standin.log" 2>&1 &
  echo $! >"$RUN/standin.pid"
fi
for _ in $(seq 1 120); do port_open "$SQLPORT" && break; sleep 0.5; done
port_open "$SQLPORT" || { echo "the SQL Server stand-in did not start, see $RUN/standin.log" >&2; exit 1; }
echo "SQL Server stand-in on 127.0.0.1:$SQLPORT (MariaDB on 127.0.0.1:$MYPORT)"
