#!/usr/bin/env bash
# Makes this machine the app's database server: installs MariaDB if missing, starts it, loads
# schema.sql and points the host name the code names (mysql-server.example) at 127.0.0.1.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
sudo=""
[ "$(id -u)" -eq 0 ] || sudo="sudo"

if ! command -v mariadbd >/dev/null 2>&1 && [ ! -x /usr/sbin/mariadbd ]; then
  export DEBIAN_FRONTEND=noninteractive
  $sudo apt-get install -y -q mariadb-server >/dev/null 2>&1 \
    || { $sudo apt-get update -q >/dev/null && $sudo apt-get install -y -q mariadb-server >/dev/null; }
fi

if ! $sudo mysqladmin ping >/dev/null 2>&1; then
  $sudo service mariadb start >/dev/null 2>&1 || {
    $sudo mkdir -p /run/mysqld && $sudo chown mysql:mysql /run/mysqld
    ($sudo /usr/bin/mysqld_safe >/dev/null 2>&1 &)
  }
  for _ in $(seq 1 60); do
    $sudo mysqladmin ping >/dev/null 2>&1 && break
    sleep 1
  done
fi

$sudo mysql < "$here/schema.sql"

grep -q "mysql-server.example" /etc/hosts || echo "127.0.0.1 mysql-server.example" | $sudo tee -a /etc/hosts >/dev/null
echo "MariaDB ready: admin_db, renritia_SwStartup, user useradmin; mysql-server.example -> 127.0.0.1"
