#!/usr/bin/env bash
set -eu
cd "$(dirname "$0")"
pkgs="mono-devel libmono-system-web-mvc3.0-cil libmono-system-web-http-webhost4.0-cil libmono-microsoft-web-infrastructure1.0-cil mono-fastcgi-server4 nginx-light sqlite3"
dpkg -s $pkgs > /dev/null 2>&1 || { apt-get update -q; DEBIAN_FRONTEND=noninteractive apt-get install -y -q $pkgs; }
dotnet build src -v q
mkdir -p src/images
db=src/App_Data/Database1.db
[ "${1:-}" = test ] && rm -f $db
[ -f $db ] || sqlite3 $db < src/App_Data/Database1.sql
site=$PWD/src
echo "daemon off; pid $site/obj/nginx.pid; events {} http { server { listen 127.0.0.1:8080; root $site; location / {
  include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO \"\"; fastcgi_pass 127.0.0.1:9123;
  fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; } } }" > src/obj/nginx.conf
fastcgi-mono-server4 /applications=/:$site /socket=tcp:127.0.0.1:9123 & fcgi=$!
nginx -c $site/obj/nginx.conf & web=$!
trap 'kill $fcgi $web' EXIT
[ "${1:-}" = test ] || { wait; exit; }
for i in $(seq 30); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 2; done
dotnet test tests
