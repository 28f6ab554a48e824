#!/bin/sh
# Builds everything and runs all the tests: ./test.sh [xunit.console options]
# Starts what the tests need (Xvfb, and the MariaDB server of stubs/OracleClient) and stops it afterwards.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Cyvovo.sln -nologo -v q -clp:ErrorsOnly
export TNS_ADMIN="$PWD/out/mariadb"
trap 'stubs/OracleClient/mariadb.sh stop' EXIT
stubs/OracleClient/mariadb.sh start
rm -f out/results.xml out/summary.txt
status=0
# A test that hangs is named every two minutes (tests/xunit.runner.json), and the run is stopped after half an hour.
# The tests' app domain is not unloaded at the end (MONO_NO_UNLOAD): Mono's unload of it can abort in a double free.
MONO_NO_UNLOAD=1 timeout -k 30 1800 xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
	out/Tests/Tests.dll -noshadow -xml out/results.xml "$@" </dev/null || status=$?
python3 - out/results.xml <<'PY' | tee out/summary.txt
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().findall("assembly")
print("%d passed, %d failed" % (sum(int(x.get("passed")) for x in a), sum(int(x.get("failed")) + int(x.get("errors", 0)) for x in a)))
PY
exit $status
