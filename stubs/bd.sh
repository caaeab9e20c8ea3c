#!/bin/sh
# Stand-in for the Oracle database of SIM_API_PKG: starts afresh a throwaway PostgreSQL 15 on the Unix socket
# in /tmp/dalrazo-bd and loads stubs/sim_api_pkg.sql.
set -e
D=/tmp/dalrazo-bd
B=/usr/lib/postgresql/15/bin
como() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
como $B/pg_ctl -D $D/datos stop -m immediate >/dev/null 2>&1 || true
rm -rf $D
mkdir $D
[ "$(id -u)" != 0 ] || chown postgres $D
como $B/initdb -A trust -U postgres -D $D/datos >/dev/null
como $B/pg_ctl -D $D/datos -l $D/log -w -o "-k $D -c listen_addresses=''" start >/dev/null
$B/psql -h $D -U postgres -q -v ON_ERROR_STOP=1 -f "$(dirname "$0")/sim_api_pkg.sql"
