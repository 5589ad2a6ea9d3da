#!/usr/bin/env bash
# Starts a private MariaDB server (the stand-in for SQL Server) on 127.0.0.1:3307 unless one is
# answering there, then creates the database easereports and its user ease and loads
# schema.sql into it once. The settings in ../app.config point at this server. Table names are
# compared without case, as SQL Server compares them (lower_case_table_names=1).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
port=3307
# A folder of its own: a data directory made without lower_case_table_names=1 can't take it on.
data="${EASE_DB_DIR:-${TMPDIR:-/tmp}/ease-mariadb-lc}"
client="mariadb --protocol=tcp --host=127.0.0.1 --port=$port"

if ! $client -uroot -e 'SELECT 1' >/dev/null 2>&1; then
    if [ ! -d "$data/mysql" ]; then
        mkdir -p "$data"
        mariadb-install-db --user=root --datadir="$data" --auth-root-authentication-method=normal \
            --lower-case-table-names=1 >/dev/null
    fi
    mariadbd --user=root --datadir="$data" --port=$port --bind-address=127.0.0.1 --lower-case-table-names=1 \
        --socket="$data/mariadb.sock" --pid-file="$data/mariadb.pid" --skip-name-resolve \
        --log-error="$data/error.log" 2>/dev/null &
    for i in $(seq 1 60); do
        $client -uroot -e 'SELECT 1' >/dev/null 2>&1 && break
        sleep 1
    done
fi

$client -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS easereports;
CREATE USER IF NOT EXISTS 'ease'@'127.0.0.1' IDENTIFIED BY 'ease';
GRANT ALL ON easereports.* TO 'ease'@'127.0.0.1';
SQL
if ! $client -uroot easereports -e 'SELECT 1 FROM ReportType LIMIT 1' >/dev/null 2>&1; then
    $client -uroot easereports < "$here/schema.sql"
fi
