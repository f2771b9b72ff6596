# Shared by test.sh and start.sh: installs what the program needs and starts its services.
# Ports (settings): MariaDB 13306, the SQL Server stand-in 14330, the site 8080 (nginx) and 9000 (Mono).
export MONO_IOMAP=all
RUN_DIR="$PWD/.run"
MARIADB_PORT=${MARIADB_PORT:-13306}
SQLSERVER_PORT=${SQLSERVER_PORT:-14330}
SITE_PORT=${SITE_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SITE_ROOT="$PWD/Selsaza.CollegeManagement.Web"
DB_NAME=selsaza DB_USER=selsaza DB_PASSWORD=selsaza

install_packages() {
  local need=() p
  for p in mono-devel:mono mariadb-server:mariadbd mono-fastcgi-server4:fastcgi-mono-server4 nginx:nginx curl:curl; do
    command -v "${p#*:}" >/dev/null || [ -x "/usr/sbin/${p#*:}" ] || need+=("${p%%:*}")
  done
  if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || exit 1
  fi
}

wait_port() { # port seconds
  local i
  for i in $(seq 1 "$2"); do (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 1; done
  echo "nothing answers on port $1" >&2; return 1
}

start_mariadb() {
  mkdir -p "$RUN_DIR"
  rm -rf "$RUN_DIR/mariadb"
  mariadb-install-db --user=root --datadir="$RUN_DIR/mariadb" --auth-root-authentication-method=normal >"$RUN_DIR/mariadb-install.log" 2>&1 || { cat "$RUN_DIR/mariadb-install.log"; exit 1; }
  /usr/sbin/mariadbd --user=root --datadir="$RUN_DIR/mariadb" --socket="$RUN_DIR/mariadb.sock" --port="$MARIADB_PORT" \
    --bind-address=127.0.0.1 --pid-file="$RUN_DIR/mariadb.pid" >"$RUN_DIR/mariadb.log" 2>&1 &
  echo $! >"$RUN_DIR/mariadb.run"
  wait_port "$MARIADB_PORT" 60 || exit 1
  mariadb --socket="$RUN_DIR/mariadb.sock" -uroot <<SQL || exit 1
CREATE DATABASE $DB_NAME;
CREATE USER '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PASSWORD';
CREATE USER '$DB_USER'@'localhost' IDENTIFIED BY '$DB_PASSWORD';
GRANT ALL ON $DB_NAME.* TO '$DB_USER'@'127.0.0.1';
GRANT ALL ON $DB_NAME.* TO '$DB_USER'@'localhost';
SQL
  mariadb --socket="$RUN_DIR/mariadb.sock" -uroot "$DB_NAME" <Selsaza.CollegeManagement.DataAccessLayers/Database/selsaza.sql || exit 1
}

start_sqlserver_stub() {
  dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServerStub.dll 127.0.0.1 "$SQLSERVER_PORT" 127.0.0.1 "$MARIADB_PORT" >"$RUN_DIR/sqlserver-stub.log" 2>&1 &
  echo $! >"$RUN_DIR/sqlserver-stub.run"
  wait_port "$SQLSERVER_PORT" 30 || exit 1
}

start_site() {
  sed -e "s|@RUN_DIR@|$RUN_DIR|g; s|@SITE_PORT@|$SITE_PORT|g; s|@FASTCGI_PORT@|$FASTCGI_PORT|g; s|@SITE_ROOT@|$SITE_ROOT|g" \
    host/nginx.conf >"$RUN_DIR/nginx.conf"
  fastcgi-mono-server4 /applications=/:"$SITE_ROOT" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" >"$RUN_DIR/fastcgi.log" 2>&1 &
  echo $! >"$RUN_DIR/fastcgi.run"
  /usr/sbin/nginx -c "$RUN_DIR/nginx.conf" >"$RUN_DIR/nginx.log" 2>&1 &
  echo $! >"$RUN_DIR/nginx.run"
  wait_port "$SITE_PORT" 30 || exit 1
  # The first request compiles the site; wait until it answers.
  local i
  for i in $(seq 1 120); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$SITE_PORT/Location/GetStatesByCountryId/1" -X POST)" = 200 ] && return 0
    sleep 1
  done
  echo "the site does not answer" >&2; tail -20 "$RUN_DIR/fastcgi.log" >&2; exit 1
}

stop_all() {
  local f
  for f in "$RUN_DIR"/*.run; do
    [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null
    rm -f "$f"
  done
}

# Installs, builds and starts everything; what it started stops when the calling script exits.
start_all() {
  install_packages
  dotnet build Selsaza.CollegeManagement.slnx -nologo -v q || exit 1
  trap stop_all EXIT
  trap "exit 1" INT TERM
  start_mariadb
  start_sqlserver_stub
  start_site
}
