#!/usr/bin/env bash
# Builds everything and runs every test assembly under Mono (with Xvfb for the window tests).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Security.slnx -nologo -v:q -clp:ErrorsOnly
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
mapfile -t dlls < <(ls bin/*.Tests.dll)
rc=0
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" "${dlls[@]}" -noshadow -parallel none -xml bin/test-results.xml || rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
r = ET.parse("bin/test-results.xml").getroot()
t = lambda k: sum(int(a.get(k, 0)) for a in r.iter("assembly"))
print(f"{t('passed')} passed, {t('failed') + t('errors')} failed, {t('skipped')} skipped")
PY
exit $rc
