#!/usr/bin/env bash
# Baut, startet die Seite wie server/site.sh auf 127.0.0.1:8089 (nginx auch auf 127.0.0.2 für den
# Adress-Test), führt die Tests aus und stoppt die Seite wieder.
set -eo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
export FAMILIE_PORT=8089
trap 'bash "$top/server/site.sh" stop $FAMILIE_PORT' EXIT
bash "$top/server/site.sh" start $FAMILIE_PORT 127.0.0.2
log=$top/server/run/$FAMILIE_PORT/tests.log
status=0
dotnet test "$top/tests/familie.Tests/familie.Tests.csproj" 2>&1 | tee "$log" || status=$?
# Schlusszeile "N passed, N failed"
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$log"
exit $status
