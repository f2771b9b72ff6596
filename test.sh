#!/usr/bin/env bash
# Builds everything, starts MariaDB, the SQL Server stand-in and the site, runs all tests and stops
# what it started; prints "N passed, N failed" and exits non-zero on a failure.
set -u
cd "$(dirname "$0")"
. ./services.sh
start_all
out=$(dotnet test tests --no-build -nologo 2>&1); code=$?
echo "$out"
passed=$(echo "$out" | sed -n 's/.*Passed: *\([0-9]*\).*/\1/p' | tail -1)
failed=$(echo "$out" | sed -n 's/.*Failed: *\([0-9]*\),.*/\1/p' | tail -1)
echo "${passed:-0} passed, ${failed:-0} failed"
[ "$code" -eq 0 ] && [ "${passed:-0}" -gt 0 ]
