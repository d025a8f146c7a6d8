#!/usr/bin/env bash
# Starts a throw-away Net-SNMP agent (v1/v2c, one read-only community) on 127.0.0.1 for the SNMP tests and prints
# the variables the tests read. Usage: eval "$(tests/snmp/start-snmpd.sh [port])"
set -euo pipefail
port="${1:-16161}"
community="${ENTERPRISE_SNMP_COMMUNITY:-snmp-test-$RANDOM$RANDOM}"
sysname="enterprise-snmp-$RANDOM"
sudo=""; [ "$(id -u)" -eq 0 ] || sudo="sudo"

if [ ! -x /usr/sbin/snmpd ]; then
  $sudo apt-get update >&2
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y snmpd >&2
fi

dir=$(mktemp -d /tmp/enterprise-snmpd.XXXXXX)
chmod 755 "$dir"
cat > "$dir/snmpd.conf" <<CONF
agentAddress udp:127.0.0.1:$port
rocommunity $community 127.0.0.1
sysName $sysname
sysLocation Enterprise SNMP test
sysContact snmptest@localhost
CONF
# -C: only this config; the agent's persistent state goes to the temp folder too.
MIBS= SNMP_PERSISTENT_DIR="$dir/state" $sudo /usr/sbin/snmpd -C -c "$dir/snmpd.conf" -p "$dir/snmpd.pid" -Lf "$dir/snmpd.log" -r
for _ in $(seq 1 50); do
  grep -q "NET-SNMP version" "$dir/snmpd.log" 2>/dev/null && break
  sleep 0.1
done
echo "export ENTERPRISE_SNMPD_PIDFILE=$dir/snmpd.pid"
echo "export ENTERPRISE_SNMP_PORT=$port"
echo "export ENTERPRISE_SNMP_COMMUNITY='$community'"
echo "export ENTERPRISE_SNMP_SYSNAME=$sysname"
