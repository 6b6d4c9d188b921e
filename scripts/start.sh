#!/usr/bin/env bash
# Builds the site, makes the database when it is not there yet, and serves the site on
# http://127.0.0.1:$PORT/ (8088 unless PORT is set) through fastcgi-mono-server4 behind nginx.
# scripts/stop.sh stops it.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
port=${PORT:-8088}
fastcgi_port=${FASTCGI_PORT:-9088}
run="$root/obj/site"
mkdir -p "$run"

dotnet build "$root/StorePrint.csproj" -nologo -v q

pg_isready -q -h localhost || service postgresql start
sql() { (cd / && runuser -u postgres -- psql -q -tA -v ON_ERROR_STOP=1 "$@"); }
if [ -z "$(sql -c "SELECT 1 FROM pg_database WHERE datname = 'storeprint'")" ]; then
  [ -n "$(sql -c "SELECT 1 FROM pg_roles WHERE rolname = 'storeprint'")" ] ||
    sql -c "CREATE ROLE storeprint LOGIN PASSWORD 'storeprint'"
  sql -c "CREATE DATABASE storeprint OWNER storeprint"
  PGPASSWORD=storeprint psql -q -h localhost -U storeprint -d storeprint -v ON_ERROR_STOP=1 -f "$root/db/schema.sql"
fi

cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    include /etc/nginx/mime.types;
    access_log off;
    server {
        listen 127.0.0.1:$port;
        root $root;
        location /javascript/ { root /usr/share; }
        location / {
            fastcgi_pass 127.0.0.1:$fastcgi_port;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:$fastcgi_port \
  > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -p "$run" -c "$run/nginx.conf"

# The first request compiles the page and takes several seconds.
url="http://127.0.0.1:$port/src/Store_StorePrint.aspx"
for _ in $(seq 120); do
  curl -sf -o /dev/null "$url" && break
  sleep 1
done
curl -sf -o /dev/null "$url"
echo "Serving $url"
