#!/bin/bash
# Starts the site and what it needs on 127.0.0.1: MariaDB, the line-service stand-in, fastcgi-mono-server4
# and nginx. `bash start.sh stop` stops them. Run data lives in $SOLRIFEN_RUN (default /tmp/solrifen).
cd "$(dirname "$0")"
RUN=${SOLRIFEN_RUN:-/tmp/solrifen}
DB_PORT=3307
SITE_PORT=8080
FCGI_PORT=9000
SITE="$PWD/Solrifen.WEB"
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

start_site() {
  [ -f "$SITE/bin/Solrifen.WEB.dll" ] || dotnet build "$SITE/Solrifen.WEB.csproj" -c Release -nologo -v q || return 1
  mkdir -p "$RUN/nginx"
  cat >"$RUN/nginx.conf" <<EOF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $RUN/nginx; fastcgi_temp_path $RUN/nginx; proxy_temp_path $RUN/nginx; uwsgi_temp_path $RUN/nginx; scgi_temp_path $RUN/nginx;
  server {
    listen 127.0.0.1:$SITE_PORT;
    root $SITE;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
EOF
  fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:$FCGI_PORT --printlog >"$RUN/fastcgi.log" 2>&1 &
  echo $! >"$RUN/fastcgi.pid"
  nginx -c "$RUN/nginx.conf" -p "$RUN" -e "$RUN/nginx-error.log" || return 1
  # The first request compiles the views: wait until the login page answers.
  python3 -c "
import time, urllib.request
for i in range(120):
    try: urllib.request.urlopen('http://127.0.0.1:$SITE_PORT/Login/Index', timeout=60); break
    except Exception: time.sleep(1)
else: raise SystemExit(1)"
}

case "${1:-start}" in
  stop) stop ;;
  *)
    start_db || { echo "MariaDB did not start, see $RUN/mysql.log"; exit 1; }
    echo "MariaDB on 127.0.0.1:$DB_PORT"
    LINE=stubs/LineService/bin/Release/net48/LineService.exe
    [ -f "$LINE" ] || dotnet build stubs/LineService/LineService.csproj -c Release -nologo -v q >/dev/null || exit 1
    mono "$LINE" 4382 >"$RUN/line-service.log" 2>&1 &
    echo $! >"$RUN/line-service.pid"
    echo "Line-service stand-in on 127.0.0.1:4382"
    start_site || { echo "The site did not start, see $RUN/fastcgi.log and $RUN/nginx-error.log"; exit 1; }
    echo "Site on http://127.0.0.1:$SITE_PORT/ (login operator)"
    ;;
esac
