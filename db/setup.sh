#!/usr/bin/env bash
# Starts MariaDB when it is not running, creates the app user, drops and re-creates one database
# for each SQL Server schema the code names, then loads db/Common.sql and every other db/*.sql.
set -euo pipefail
cd "$(dirname "$0")"
if ! mariadb-admin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe --user=mysql >/dev/null 2>&1 &)
  for _ in $(seq 60); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
{
  for db in dbo adver appdev bizz chattingapp enquirybot examptc fee gatepass greeting hostel icard \
            library mess parent ptcsms quaretia quiz ralvinex refer reportcard salary schoolapp \
            sittingplanner stockinventory superadmin timetable transport usdormeno1 valbefen; do
    echo "DROP DATABASE IF EXISTS \`$db\`; CREATE DATABASE \`$db\`;"
  done
  for host in localhost 127.0.0.1; do
    echo "CREATE USER IF NOT EXISTS 'app'@'$host' IDENTIFIED BY 'app'; GRANT ALL ON *.* TO 'app'@'$host';"
  done
} | mariadb
for f in Common.sql $(ls *.sql | grep -vx Common.sql); do
  mariadb < "$f"
done
