#!/usr/bin/env bash
# Builds the site (Ralvorix.Website + LS), lays it out in $SITE_DIR and serves it with Debian's
# fastcgi-mono-server4 behind nginx on http://127.0.0.1:$SITE_PORT/.   `start-site.sh stop` stops both.
# Settings: SITE_PORT (8089; fastcgi uses SITE_PORT+1), SITE_DIR (site/ at the repository root),
# SITE_CONNECTION (the "ralvorix" connection string: the console's SQL Server, by default stubs/SqlServer/start.sh's),
# SITE_USER (DOMAIN\name: the Windows account the IIS Windows authentication stand-in signs requests in as;
# empty: none, as a site with anonymous authentication, whose pages send the user to login.aspx).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port="${SITE_PORT:-8089}"
dir="${SITE_DIR:-$(dirname "$here")/site}"
run="$dir/App_Data/host"   # nginx and fastcgi configuration, pid files and logs
user="${SITE_USER-RALVORIX\\admin}"
connection="${SITE_CONNECTION:-Data Source=127.0.0.1,1433;Initial Catalog=ralvorix;Integrated Security=False;User ID=ralvorix;Password=ralvorix;Encrypt=False;Connect Timeout=5}"

stop() {
  for p in "$run/nginx.pid" "$run/fastcgi.pid"; do
    [ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null || true
    rm -f "$p"
  done
}
stop
[ "${1:-}" = stop ] && exit 0

for tool in nginx fastcgi-mono-server4; do
  command -v "$tool" >/dev/null || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y nginx mono-fastcgi-server4; break; }
done

proj="$here/Ralvorix.Website.csproj"
dotnet build "$proj" -nologo -v q
out="$(dotnet msbuild "$proj" -nologo -getProperty:TargetDir)"
mapfile -t sources < <(dotnet msbuild "$proj" -nologo -getItem:Compile | python3 -c \
  'import json,sys; [print(i["FullPath"]) for i in json.load(sys.stdin)["Items"]["Compile"]]')
python3 "$here/layout.py" "$dir" "$out" "$connection" "$user" "${sources[@]}"

# The third-party client libraries the pages include (Ralvorix.Website/client/package.json): installed with npm once into
# Ralvorix.Website/client/node_modules (again when package.json changes), then each file of its "layout" copied to its path
# under the site (nginx serves those at a .aspx path as the script files they are).
client="$here/client"
mkdir -p "$client/node_modules"
(
  flock 9
  if ! cmp -s "$client/package.json" "$client/node_modules/.installed-package.json"; then
    command -v npm >/dev/null || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y npm; }
    (cd "$client" && npm install --no-audit --no-fund --no-package-lock --ignore-scripts --legacy-peer-deps >&2)
    cp "$client/package.json" "$client/node_modules/.installed-package.json"
  fi
) 9> "$client/node_modules/.install.lock"
libraries="$(python3 - "$client" "$dir" <<'PY'
import json, os, shutil, sys
client, site = sys.argv[1:]
for path, source in json.load(open(os.path.join(client, 'package.json')))['layout'].items():
    source, target = os.path.join(client, 'node_modules', source), os.path.join(site, path)
    if os.path.isdir(source):
        shutil.copytree(source, target, dirs_exist_ok=True)
        continue
    os.makedirs(os.path.dirname(target), exist_ok=True)
    text = open(source, encoding='utf-8', newline='').read()
    # npm's jQuery UI 1.10 starts with a CommonJS require of jQuery, which a page has not: it takes the page's jQuery.
    text = text.replace("var jQuery = require('jquery');\n", '', 1)
    # The site's own part of such a file (Ralvorix.Website/src/<path>: e.g. its validation methods) follows the library's text.
    own = os.path.join(client, '..', 'src', path)
    if os.path.exists(own):
        text += open(own, encoding='utf-8', newline='').read()
    open(target, 'w', encoding='utf-8', newline='').write(text)
    if path.endswith('.aspx'):
        print('    location = /%s { types { } default_type application/javascript; }' % path)
PY
)"

# IIS ignores the case of a page's path and the console's links rely on it (e.g. the performance menu's memory.aspx):
# nginx maps each page's path in any case to the page.
rewrites="$(python3 - "$dir" <<'PY'
import os, re, sys
site = sys.argv[1]
paths = set(re.findall(r'<add verb="\*" path="([^"]+)"', open(os.path.join(site, 'web.config')).read()))
for root, _, files in os.walk(site):
    paths.update('/' + os.path.relpath(os.path.join(root, f), site) for f in files if f.lower().endswith(('.aspx', '.ashx')))
for path in sorted(paths):
    print('      rewrite "(?i)^%s$" %s break;' % (re.escape(path), path))
# A folder's Default.aspx answers for the folder, as IIS's default document does (e.g. / for the dashboard).
for path in sorted(p for p in paths if os.path.basename(p).lower() == 'default.aspx'):
    folder = os.path.dirname(path).rstrip('/')
    if folder:
        print('      rewrite "(?i)^%s$" %s/ permanent;' % (re.escape(folder), folder))
    print('      rewrite "(?i)^%s/$" %s break;' % (re.escape(folder), path))
PY
)"

mkdir -p "$run"
cat > "$run/nginx.conf" <<EOF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/body; fastcgi_temp_path $run/fastcgi; proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi; scgi_temp_path $run/scgi;
  server {
    listen 127.0.0.1:$port;
    absolute_redirect off;
    root $dir;
$libraries
    location / {
$rewrites
      include /etc/nginx/fastcgi_params;
      # the Host with its port (Debian's fastcgi_params give it without), which the application's redirects keep
      fastcgi_param HTTP_HOST \$host:\$server_port;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$((port + 1));
    }
  }
}
EOF
setsid fastcgi-mono-server4 /applications=/:"$dir" /socket=tcp:127.0.0.1:$((port + 1)) \
  > "$run/fastcgi.log" 2>&1 < /dev/null & echo $! > "$run/fastcgi.pid"
setsid nginx -c "$run/nginx.conf" > "$run/nginx.log" 2>&1 < /dev/null &

# The first request starts the application; wait until it answers.
for _ in $(seq 1 120); do
  case "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/ping.aspx")" in
    000|502|504) ;;
    *) echo "Site running: http://127.0.0.1:$port/"; exit 0 ;;
  esac
  sleep 1
done
echo "The site did not answer on http://127.0.0.1:$port/ping.aspx; see $run/" >&2
exit 1
