#!/usr/bin/env bash
# Starts a throw-away OpenSSH server on 127.0.0.1 for the SSH tests and prints the variables
# the tests read. Usage: eval "$(tests/ssh/start-sshd.sh [port])"
set -euo pipefail
port="${1:-2222}"
user="${ENTERPRISE_SSH_USER:-sshtest}"
password="${ENTERPRISE_SSH_PASSWORD:-Ssh-Test-$RANDOM$RANDOM}"
sudo=""; [ "$(id -u)" -eq 0 ] || sudo="sudo"

if ! command -v sshd >/dev/null 2>&1 && [ ! -x /usr/sbin/sshd ]; then
  $sudo apt-get update >&2
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y openssh-server >&2
fi
if ! id "$user" >/dev/null 2>&1; then
  $sudo useradd -m -s /bin/sh "$user" >&2
fi
echo "$user:$password" | $sudo chpasswd

dir=$(mktemp -d /tmp/enterprise-sshd.XXXXXX)
for type in rsa ecdsa ed25519; do
  ssh-keygen -q -t "$type" -N "" -f "$dir/host_$type" >&2
done
# a client key in the OpenSSH format for public key logins
ssh-keygen -q -t rsa -N "" -f "$dir/client_rsa" >&2
cp "$dir/client_rsa.pub" "$dir/authorized_keys"
chmod 711 "$dir"; chmod 644 "$dir/authorized_keys"
cat > "$dir/sshd_config" <<CONF
ListenAddress 127.0.0.1
Port $port
HostKey $dir/host_rsa
HostKey $dir/host_ecdsa
HostKey $dir/host_ed25519
PidFile $dir/sshd.pid
PasswordAuthentication yes
KbdInteractiveAuthentication yes
PubkeyAuthentication yes
AuthorizedKeysFile $dir/authorized_keys
UsePAM no
StrictModes no
AllowUsers $user
CONF
$sudo mkdir -p /run/sshd
$sudo /usr/sbin/sshd -f "$dir/sshd_config" -E "$dir/sshd.log"
for _ in $(seq 1 50); do
  (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
  sleep 0.1
done
echo "export ENTERPRISE_SSHD_PIDFILE=$dir/sshd.pid"
echo "export ENTERPRISE_SSH_PORT=$port"
echo "export ENTERPRISE_SSH_USER=$user"
echo "export ENTERPRISE_SSH_KEYFILE=$dir/client_rsa"
echo "export ENTERPRISE_SSH_PASSWORD='$password'"
