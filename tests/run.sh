#!/usr/bin/env bash
# Builds everything and runs every test, with the local servers the tests talk to.
set -euo pipefail
cd "$(dirname "$0")/.."
eval "$(tests/ssh/start-sshd.sh)"
eval "$(tests/mail/start-dovecot.sh)"
eval "$(tests/snmp/start-snmpd.sh)"
eval "$(stubs/SqlServer/start.sh)"
trap 'kill "$(cat "$ENTERPRISE_SSHD_PIDFILE")" "$(cat "$ENTERPRISE_MAIL_PIDFILE")" "$(cat "$ENTERPRISE_SNMPD_PIDFILE")" 2>/dev/null || true; stubs/SqlServer/start.sh stop >/dev/null 2>&1 || true' EXIT
dotnet build Enterprise.slnx -nodeReuse:false
dotnet build-server shutdown >/dev/null 2>&1 || true   # the build's compiler servers are not needed by the tests
# --blame: a test host that crashes names the test that was running. The two test projects run one after the other:
# both write assets to the one database, and the Syncer tests' explicit asset ids move the ASSETS and tblAssets
# identities to the same values, so assets the two created at once would share their tblAssetCustom row.
rc=0
dotnet test tests/Enterprise.Tests.Net48/Enterprise.Tests.Net48.csproj --no-build --blame || rc=$?
dotnet test tests/Enterprise.Tests/Enterprise.Tests.csproj --no-build --blame || rc=$?
exit $rc
