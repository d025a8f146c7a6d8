#!/usr/bin/env bash
# Starts a throw-away Dovecot (IMAP + POP3) on 127.0.0.1 for the mail tests, with one user and one
# message in its inbox, and prints the variables the tests read.
# Usage: eval "$(tests/mail/start-dovecot.sh [imap-port] [pop3-port])"
set -euo pipefail
imap_port="${1:-10143}"
pop3_port="${2:-10110}"
user="${ENTERPRISE_MAIL_USER:-mailtest}"
password="${ENTERPRISE_MAIL_PASSWORD:-Mail-Test-$RANDOM$RANDOM}"
subject="Enterprise test message $RANDOM"
sudo=""; [ "$(id -u)" -eq 0 ] || sudo="sudo"

if [ ! -x /usr/sbin/dovecot ]; then
  $sudo apt-get update >&2
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y dovecot-imapd dovecot-pop3d >&2
fi
if ! id "$user" >/dev/null 2>&1; then
  $sudo useradd -m -s /bin/sh "$user" >&2
fi
uid=$(id -u "$user"); gid=$(id -g "$user")

dir=$(mktemp -d /tmp/enterprise-dovecot.XXXXXX)
chmod 755 "$dir"
mkdir -p "$dir/run" "$dir/state" "$dir/home/$user/Maildir/"{new,cur,tmp}
openssl req -x509 -newkey rsa:2048 -nodes -days 2 -subj "/CN=localhost" \
  -keyout "$dir/key.pem" -out "$dir/cert.pem" >/dev/null 2>&1
echo "$user:{PLAIN}$password" > "$dir/users"
cat > "$dir/home/$user/Maildir/new/1.test.localhost" <<MSG
From: Sender <sender@example.com>
To: $user@localhost
Subject: $subject
Date: $(LC_ALL=C date -R)
Message-ID: <$RANDOM.$RANDOM@localhost>
MIME-Version: 1.0
Content-Type: text/plain; charset=us-ascii

Hello from the Enterprise mail test.
MSG
$sudo chown -R "$uid:$gid" "$dir/home"

cat > "$dir/dovecot.conf" <<CONF
base_dir = $dir/run
state_dir = $dir/state
log_path = $dir/dovecot.log
protocols = imap pop3
listen = 127.0.0.1
ssl = yes
ssl_cert = <$dir/cert.pem
ssl_key = <$dir/key.pem
disable_plaintext_auth = no
auth_mechanisms = plain login
first_valid_uid = 1
mail_location = maildir:~/Maildir
pop3_uidl_format = %08Xu%08Xv
passdb {
  driver = passwd-file
  args = scheme=PLAIN username_format=%u $dir/users
}
userdb {
  driver = static
  args = uid=$uid gid=$gid home=$dir/home/%u
}
service imap-login {
  inet_listener imap {
    port = $imap_port
  }
  inet_listener imaps {
    port = 0
  }
}
service pop3-login {
  inet_listener pop3 {
    port = $pop3_port
  }
  inet_listener pop3s {
    port = 0
  }
}
CONF
$sudo /usr/sbin/dovecot -c "$dir/dovecot.conf"
for port in "$imap_port" "$pop3_port"; do
  for _ in $(seq 1 50); do
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.1
  done
done
echo "export ENTERPRISE_MAIL_PIDFILE=$dir/run/master.pid"
echo "export ENTERPRISE_MAIL_IMAP_PORT=$imap_port"
echo "export ENTERPRISE_MAIL_POP3_PORT=$pop3_port"
echo "export ENTERPRISE_MAIL_USER=$user"
echo "export ENTERPRISE_MAIL_PASSWORD='$password'"
echo "export ENTERPRISE_MAIL_SUBJECT='$subject'"
