#!/usr/bin/env bash
# Part of the database stand-in: a local PostgreSQL 15 cluster in place of the host's SQL Server.
#   pgctl.sh start   creates the cluster when it is new (database rz20 with the sample import,
#                    database rz20_test with no import, for the tests), then starts it
#   pgctl.sh stop    stops it
# The cluster lives in $RZ20_PGDIR (default /tmp/rz20pg), which is also its socket folder; it takes
# connections on localhost and that socket at port $RZ20_PGPORT (default 54329) and runs as the
# postgres user, since PostgreSQL refuses root.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
bin=/usr/lib/postgresql/15/bin
dir=${RZ20_PGDIR:-/tmp/rz20pg}
port=${RZ20_PGPORT:-54329}
pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
sql() { pg psql -q -v ON_ERROR_STOP=1 -h "$dir" -p "$port" -U postgres "$@"; }

case "${1:-}" in
start)
	new=0
	if [ ! -f "$dir/data/PG_VERSION" ]; then
		mkdir -p "$dir"
		[ "$(id -u)" = 0 ] && chown postgres "$dir"
		pg "$bin/initdb" -D "$dir/data" -U postgres --auth=trust -E UTF8 --locale=C >/dev/null
		new=1
	fi
	if ! pg "$bin/pg_ctl" -D "$dir/data" status >/dev/null 2>&1; then
		pg "$bin/pg_ctl" -D "$dir/data" -l "$dir/log" -w -o "-p $port -k $dir -c listen_addresses=localhost" start >/dev/null
	fi
	if [ $new = 1 ]; then
		for db in rz20 rz20_test; do
			sql -d postgres -c "create database $db encoding 'UTF8' lc_collate 'C' lc_ctype 'C.UTF-8' template template0"
			sql -d $db -f "$here/setup.sql" -f "$here/host_schema.sql"
		done
		sql -d rz20 -f "$here/sample_import.sql"
	fi
	echo "PostgreSQL runs in $dir, port $port"
	;;
stop)
	pg "$bin/pg_ctl" -D "$dir/data" -m fast -w stop >/dev/null
	;;
*)
	echo "usage: $0 start|stop" >&2
	exit 2
	;;
esac
