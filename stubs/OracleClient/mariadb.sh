#!/bin/sh
# Stands in for the Oracle server: starts or stops a MariaDB server (sql_mode=ORACLE) on this
# machine, without a system service, with its own data folder under out/mariadb.
#   stubs/OracleClient/mariadb.sh start   fresh data folder, database, user, schema + sample data
#   stubs/OracleClient/mariadb.sh stop
# start writes out/mariadb/tnsnames.ora, which maps the data source alias CYVOVO to this server;
# point TNS_ADMIN at out/mariadb so that the OracleClient stand-in finds it.
# Settings (environment): MARIADB_DIR (out/mariadb), MARIADB_PORT (3307), DB_NAME (cyvovo), DB_USER (cyvovo), DB_PASSWORD (cyvovo).
set -e
root="$(cd "$(dirname "$0")/../.." && pwd)"
dir="${MARIADB_DIR:-$root/out/mariadb}"
port="${MARIADB_PORT:-3307}"
db="${DB_NAME:-cyvovo}"
user="${DB_USER:-cyvovo}"
pass="${DB_PASSWORD:-cyvovo}"
sock="$dir/mysqld.sock"

stop() {
	if [ -f "$dir/mysqld.pid" ]; then
		pid="$(cat "$dir/mysqld.pid")"
		kill "$pid" 2>/dev/null || true
		n=0
		while kill -0 "$pid" 2>/dev/null && [ $n -lt 60 ]; do sleep 0.5; n=$((n + 1)); done
		rm -f "$dir/mysqld.pid"
	fi
}

case "$1" in
start)
	stop
	rm -rf "$dir/data"
	mkdir -p "$dir/data"
	mariadb-install-db --no-defaults --user=root --datadir="$dir/data" --auth-root-authentication-method=socket \
		--skip-test-db >"$dir/install.log" 2>&1
	mariadbd --no-defaults --user=root --datadir="$dir/data" --socket="$sock" --port="$port" \
		--bind-address=127.0.0.1 --pid-file="$dir/mysqld.pid" --log-error="$dir/error.log" \
		--sql-mode=ORACLE --lower-case-table-names=1 --character-set-server=utf8mb4 \
		--collation-server=utf8mb4_general_ci --skip-log-bin >/dev/null 2>&1 &
	n=0
	until mariadb --no-defaults -S "$sock" -u root -e 'select 1' >/dev/null 2>&1; do
		n=$((n + 1))
		if [ $n -gt 120 ]; then echo "mariadb did not start, see $dir/error.log" >&2; exit 1; fi
		sleep 0.5
	done
	mariadb --no-defaults -S "$sock" -u root <<SQL
CREATE DATABASE IF NOT EXISTS $db;
CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$pass';
CREATE USER IF NOT EXISTS '$user'@'127.0.0.1' IDENTIFIED BY '$pass';
GRANT ALL ON $db.* TO '$user'@'localhost';
GRANT ALL ON $db.* TO '$user'@'127.0.0.1';
SQL
	for f in "$root"/Cyvovo/db/*.sql; do
		[ -f "$f" ] || continue
		mariadb --no-defaults -S "$sock" -u root "$db" <"$f"
	done
	cat >"$dir/tnsnames.ora" <<TNS
CYVOVO = (DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = 127.0.0.1)(PORT = $port)) (CONNECT_DATA = (SERVICE_NAME = $db)))
TNS
	;;
stop)
	stop
	;;
*)
	echo "usage: $0 start|stop" >&2
	exit 2
	;;
esac
