#!/usr/bin/env bash
# Stand-in for SQL Server: starts a private PostgreSQL cluster and, in front of it, the TDS stand-in on
# 127.0.0.1:$SQLSERVER_PORT with a fresh database "ralvorix" that holds Database/Ralvorix.sql (and an empty "master");
# prints the variables the tests read. Usage: eval "$(stubs/SqlServer/start.sh)";  stubs/SqlServer/start.sh stop  (stops both).
# Settings: SQLSERVER_PORT (1433), SQLSERVER_STATE (/tmp/enterprise-sqlserver), SQLSERVER_PG_PORT (15432),
# SQLSERVER_USER / SQLSERVER_PASSWORD (ralvorix / ralvorix: the sign-in of the connection strings, a PostgreSQL role;
# a superuser of this private cluster, since the engine creates casts and functions in each database it opens).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/../.." && pwd)"
port="${SQLSERVER_PORT:-1433}"
state="${SQLSERVER_STATE:-/tmp/enterprise-sqlserver}"
pgport="${SQLSERVER_PG_PORT:-15432}"
user="${SQLSERVER_USER:-ralvorix}"
password="${SQLSERVER_PASSWORD:-ralvorix}"
pgbin=/usr/lib/postgresql/15/bin
pgdata="$state/pgdata"
as=(); [ "$(id -u)" -eq 0 ] && as=(runuser -u postgres --)   # PostgreSQL refuses to run as root

stop() {
  if [ -f "$state/server.pid" ]; then kill "$(cat "$state/server.pid")" 2>/dev/null || true; rm -f "$state/server.pid"; fi
  if [ -f "$pgdata/postmaster.pid" ]; then "${as[@]}" "$pgbin/pg_ctl" -D "$pgdata" -m fast -w stop >&2 || true; fi
}
stop
[ "${1:-}" = stop ] && exit 0

if [ ! -x "$pgbin/postgres" ]; then
  apt-get update >&2
  DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql postgresql-contrib >&2
fi
mkdir -p "$state"
[ ${#as[@]} -eq 0 ] || chown postgres "$state"
if [ ! -f "$pgdata/PG_VERSION" ]; then
  "${as[@]}" "$pgbin/initdb" -D "$pgdata" -U postgres -E UTF8 --locale=C.UTF-8 \
    --auth-local=trust --auth-host=scram-sha-256 >&2
fi
"${as[@]}" "$pgbin/pg_ctl" -D "$pgdata" -l "$state/postgres.log" -w \
  -o "-p $pgport -k $state -c listen_addresses=127.0.0.1" start >&2
"${as[@]}" "$pgbin/psql" -h "$state" -p "$pgport" -U postgres -d postgres -q -v ON_ERROR_STOP=1 \
  -v user="$user" -v password="$password" >&2 <<'SQL'
SELECT format('CREATE ROLE %I LOGIN', :'user') WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = :'user') \gexec
SELECT format('ALTER ROLE %I SUPERUSER PASSWORD %L', :'user', :'password') \gexec
DROP DATABASE IF EXISTS ralvorix WITH (FORCE);
DROP DATABASE IF EXISTS master WITH (FORCE);
SELECT format('CREATE DATABASE %I OWNER %I', d, :'user') FROM unnest(ARRAY['ralvorix', 'master']) d \gexec
\c ralvorix
CREATE EXTENSION IF NOT EXISTS citext;
SQL

proj="$here/SqlServer.csproj"
dotnet build "$proj" -nologo -v q >&2
dll="$(dotnet msbuild "$proj" -nologo -getProperty:TargetPath)"
postgres="Host=127.0.0.1;Port=$pgport;Database=ralvorix;Username=$user;Password=$password"
if [ -f "$root/Database/Ralvorix.sql" ]; then
  SQLSERVER_USER="$user" SQLSERVER_PASSWORD="$password" dotnet "$dll" --postgres "$postgres" apply "$root/Database/Ralvorix.sql" \
    >"$state/apply.log" 2>&1 || echo "start.sh: Database/Ralvorix.sql had errors, see $state/apply.log" >&2
fi
nohup dotnet "$dll" --port "$port" --postgres "$postgres" >"$state/server.log" 2>&1 &
echo $! > "$state/server.pid"
for _ in $(seq 1 300); do
  (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
  sleep 0.1
done
echo "export ENTERPRISE_SQLSERVER_PIDFILE=$state/server.pid"
echo "export ENTERPRISE_SQLSERVER_PORT=$port"
echo "export ENTERPRISE_SQLSERVER_CONNECTION='Data Source=127.0.0.1,$port;Initial Catalog=ralvorix;User ID=$user;Password=$password;Encrypt=False'"
