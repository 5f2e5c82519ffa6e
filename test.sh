#!/usr/bin/env bash
# Builds everything and runs every test assembly of the solution under Mono (with Xvfb for the window tests),
# one process per assembly (Mono does not run several test AppDomains in one process reliably).
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Security.slnx -nologo -v:q -clp:ErrorsOnly || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
rc=0
# The tests make their own cases and exports: the program's case list (bin/GLB.db) and its last export options
# (ES.dat in Mono's common application data folder) are set aside meanwhile and put back after.
es=/usr/share/CDTPL/MailPro+/ES.dat
saved=$(mktemp -d); [ -f bin/GLB.db ] && mv bin/GLB.db "$saved/"; [ -f "$es" ] && mv "$es" "$saved/"
trap 'rm -f bin/GLB.db "$es"; [ -f "$saved/GLB.db" ] && mv "$saved/GLB.db" bin/; [ -f "$saved/ES.dat" ] && mv "$saved/ES.dat" "$es"; rm -rf "$saved"' EXIT
rm -f bin/test-results-*.xml
for proj in $(grep -o 'tests/[^"]*\.csproj' Security.slnx); do
  name=$(basename "$proj" .csproj)
  xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" "bin/$name.dll" -noshadow -parallel none \
    -xml "bin/test-results-$name.xml" || rc=1
done
python3 - <<'PY'
import glob, xml.etree.ElementTree as ET
asm = [a for f in glob.glob("bin/test-results-*.xml") for a in ET.parse(f).getroot().iter("assembly")]
t = lambda k: sum(int(a.get(k, 0)) for a in asm)
print(f"{t('passed')} passed, {t('failed') + t('errors')} failed, {t('skipped')} skipped")
PY
exit $rc
