#!/usr/bin/env bash
# Builds and starts the program.
set -u
cd "$(dirname "$0")"
. ./services.sh
install_packages
dotnet build Selsaza.CollegeManagement.slnx -nologo -v q || exit 1
