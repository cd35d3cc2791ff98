#!/usr/bin/env bash
# Builds testXSD, then runs the built exe under Mono from the repo root, one case a job.
cd "$(dirname "$0")/.." && dotnet build -nologo -v q >/dev/null || exit 1
passed=0 failed=0
# t NAME STDIN CODE PATTERN ARGS...: wants exit CODE and the whole output to match the glob PATTERN.
t() {
  local name=$1 input=$2 code=$3 pattern=$4; shift 4
  out=$(mono bin/Debug/net48/testXSD.exe "$@" <"$input" 2>&1); rc=$?
  if [ $rc = $code ] && [[ $out == $pattern ]]; then passed=$((passed+1)); echo "ok $name"
  else failed=$((failed+1)); printf 'FAIL %s (exit %s)\n%s\n' "$name" $rc "$out"; fi
}
t valid /dev/null 0 '*Test OK!' Import_2019.xml ReqImport.xsd
t invalid /dev/null 144 '*ERROR: *Test error!' tests/bad.xml ReqImport.xsd
t empty-arguments /dev/null 0 '*Test : Import_2019.xml by :ReqImport.xsd*Test OK!' "" ""
t typed-names <(printf 'tests/bad.xml\nReqImport.xsd\n') 144 '*Test : tests/bad.xml by :ReqImport.xsd*ERROR: *Test error!'
t warning /dev/null 200 '*WARNING: *Warning!' tests/ns.xml ReqImport.xsd
t error-then-warning /dev/null 144 '*ERROR: *WARNING: *Test error!' tests/error-then-warning.xml ReqImport.xsd
t typed-empty-names <(printf '\n\n') 0 '*Test : Import_2019.xml by :ReqImport.xsd*Test OK!'
t typed-end-of-input /dev/null 0 '*Test : Import_2019.xml by :ReqImport.xsd*Test OK!'
t missing-file /dev/null 144 '*ERROR: *Test error!' tests/none.xml ReqImport.xsd
echo "$passed passed, $failed failed"
[ $failed = 0 ]
