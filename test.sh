#!/usr/bin/env bash
# A fresh database, the API started with its stand-ins, the HTTP tests run against it, then stopped.
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
rm -f src/App_Data/dortario.db
./start.sh || { ./start.sh stop; exit 1; }
dotnet test tests/BELVONIA.Api.Tests
status=$?
./start.sh stop
exit $status
