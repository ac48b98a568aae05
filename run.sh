#!/usr/bin/env bash
# Builds, tests and starts the module on this machine.
#   bash run.sh test          install what is missing, start the database, build, run the tests
#   bash run.sh start [ARGS]  start the database when it isn't running, then the program (ARGS: see README)
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD DATA=$PWD/.db PORT=${CBS_DB_PORT:-3307} SOCK=$PWD/.db/mysqld.sock
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

install() {
  local need=()
  command -v mono >/dev/null || need+=(mono-complete)
  command -v Xvfb >/dev/null || need+=(xvfb)
  command -v xdg-open >/dev/null || need+=(xdg-utils)
  command -v mariadbd >/dev/null || [ -x /usr/sbin/mariadbd ] || need+=(mariadb-server)
  if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
  fi
}

sql() { mariadb --no-defaults -uroot --socket="$SOCK" "$@"; }

db_start() {
  if [ ! -d "$DATA/mysql" ]; then
    mkdir -p "$DATA"
    mariadb-install-db --no-defaults --datadir="$DATA" --user=root --auth-root-authentication-method=normal >/dev/null
  fi
  if ! sql -e 'select 1' >/dev/null 2>&1; then
    (/usr/sbin/mariadbd --no-defaults --datadir="$DATA" --socket="$SOCK" --bind-address=127.0.0.1 --port="$PORT" \
       --lower-case-table-names=1 --user=root --log-error="$DATA/error.log" --pid-file="$DATA/mysqld.pid" >/dev/null 2>&1 &)
    for _ in $(seq 60); do sql -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
  fi
  sql -e "CREATE USER IF NOT EXISTS 'cbs'@'127.0.0.1' IDENTIFIED BY 'cbs'; GRANT ALL ON *.* TO 'cbs'@'127.0.0.1';"
}

# Makes database $1 anew from the schema files.
db_create() {
  sql -e "DROP DATABASE IF EXISTS $1; CREATE DATABASE $1 CHARACTER SET utf8mb4;"
  for f in db/*.sql stubs/db/*.sql; do sql "$1" < "$f"; done
}

display() {
  if [ -z "${DISPLAY:-}" ]; then
    (Xvfb :99 -screen 0 1600x1000x24 >/dev/null 2>&1 &); export DISPLAY=:99; sleep 1
  fi
}

case "${1:-}" in
  test)
    install; db_start; db_create cbs_test; display
    rc=0; dotnet test tests/CBS.Tests/CBS.Tests.csproj 2>&1 | tee /tmp/cbs-test.log || rc=$?
    sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+), Skipped: +([0-9]+).*/\2 passed, \1 failed, \3 skipped/p' /tmp/cbs-test.log
    exit $rc
    ;;
  start)
    shift; install; db_start
    sql -e "use cbs" 2>/dev/null || db_create cbs
    dotnet build src/CertificationBreakdownStructure.csproj -v q
    mono src/bin/Debug/net48/CertificationBreakdownStructure.exe "$@"
    ;;
  db) db_start; if [ -n "${2:-}" ]; then db_create "$2"; fi ;;
  *) echo "usage: bash run.sh test | start [ARGS]"; exit 2 ;;
esac
