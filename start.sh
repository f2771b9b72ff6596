#!/usr/bin/env bash
# Builds and starts the whole program: MariaDB with a fresh database, the SQL Server stand-in, and
# the site (nginx in front of fastcgi-mono-server4). Prints the URL; Ctrl-C stops everything.
set -u
cd "$(dirname "$0")"
. ./services.sh
start_all
echo "The site is up: http://127.0.0.1:$SITE_PORT/Admin/Organization (Ctrl-C stops it)"
wait
