#!/bin/bash
# Starts the site and what it needs on 127.0.0.1: MariaDB, the line-service stand-in, fastcgi-mono-server4
# and nginx. `bash start.sh stop` stops them. Run data lives in $SOLRIFEN_RUN (default /tmp/solrifen).
cd "$(dirname "$0")"
RUN=${SOLRIFEN_RUN:-/tmp/solrifen}
DB_PORT=3307
export MONO_IOMAP=all

stop() {
  for f in "$RUN"/*.pid; do [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null; rm -f "$f"; done
  return 0
}

start_db() {
  mkdir -p "$RUN"
  if [ ! -d "$RUN/mysql/mysql" ]; then
    mariadb-install-db --no-defaults --datadir="$RUN/mysql" --auth-root-authentication-method=normal --user="$(whoami)" >"$RUN/mysql-install.log" 2>&1 || return 1
  fi
  mariadbd --no-defaults --datadir="$RUN/mysql" --socket="$RUN/mysql.sock" --port=$DB_PORT --bind-address=127.0.0.1 \
    --pid-file="$RUN/mysql.pid" --user="$(whoami)" --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
    >"$RUN/mysql.log" 2>&1 &
  for i in $(seq 60); do mariadb -uroot --socket="$RUN/mysql.sock" -e "select 1" >/dev/null 2>&1 && break; sleep 1; done
  mariadb -uroot --socket="$RUN/mysql.sock" -e "CREATE USER IF NOT EXISTS 'solrifen'@'127.0.0.1' IDENTIFIED BY 'solrifen'; GRANT ALL ON *.* TO 'solrifen'@'127.0.0.1'; FLUSH PRIVILEGES;" || return 1
}

case "${1:-start}" in
  stop) stop ;;
  *)
    start_db || { echo "MariaDB did not start, see $RUN/mysql.log"; exit 1; }
    echo "MariaDB on 127.0.0.1:$DB_PORT"
    ;;
esac
