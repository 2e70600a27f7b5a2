#!/usr/bin/env bash
# Starts the API as the site reaches it: nginx on 127.0.0.1:8080 in front of fastcgi-mono-server4,
# with the stand-ins for its outside servers (SQLite database, Azurite blob storage, mail relay).
# ./start.sh stop ends what it started.
set -e
root=$(cd "$(dirname "$0")" && pwd)
run="$root/.run"
src="$root/src"
mkdir -p "$run"

stop() {
    for f in "$run"/*.pid; do
        [ -f "$f" ] || continue
        pid=$(cat "$f")
        kill "$pid" 2>/dev/null || true
        for i in $(seq 1 10); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
        kill -9 "$pid" 2>/dev/null || true
        rm -f "$f"
    done
}
if [ "${1:-}" = "stop" ]; then stop; exit 0; fi
stop

# What is missing gets installed.
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
command -v nginx >/dev/null || need="$need nginx-light"
command -v sqlite3 >/dev/null || need="$need sqlite3"
/usr/bin/python3 -c "import aiosmtpd" 2>/dev/null || need="$need python3-aiosmtpd"
[ -f /usr/share/fonts/truetype/dejavu/DejaVuSans.ttf ] || need="$need fonts-dejavu-core"
[ -f /usr/share/zoneinfo/Asia/Kolkata ] || need="$need tzdata"
if [ -n "$need" ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi
[ -x "$root/stubs/node_modules/.bin/azurite-blob" ] || (cd "$root/stubs" && npm ci --no-audit --no-fund)

dotnet build "$src" -nologo -v q

# The database, made from the schema when it is missing.
[ -f "$src/App_Data/dortario.db" ] || sqlite3 "$src/App_Data/dortario.db" < "$src/App_Data/schema.sql"
mkdir -p "$src/Excel" "$src/locker"

# The code's mail relays are this machine.
for h in relay-hosting.secureserver.net smtpout.secureserver.net; do
    grep -q " $h\$" /etc/hosts || echo "127.0.0.1 $h" >> /etc/hosts
done

# "India Standard Time", the Windows id that the code asks for.
mkdir -p "$run/zoneinfo"
cp /usr/share/zoneinfo/Asia/Kolkata "$run/zoneinfo/India Standard Time"
export TZDIR="$run/zoneinfo"

mkdir -p "$run/mail/tmp" "$run/mail/new" "$run/mail/cur" "$run/blobs" "$run/nginx"
for port in 25 80; do
    /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:$port -c aiosmtpd.handlers.Mailbox "$run/mail" > "$run/smtp$port.log" 2>&1 &
    echo $! > "$run/smtp$port.pid"
done
"$root/stubs/node_modules/.bin/azurite-blob" --blobHost 127.0.0.1 --blobPort 10000 -l "$run/blobs" --skipApiVersionCheck --loose > "$run/azurite.log" 2>&1 &
echo $! > "$run/azurite.pid"

cat > "$run/nginx/nginx.conf" <<CONF
daemon off;
pid $run/nginx/nginx.pid;
error_log $run/nginx/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $run/nginx/body;
    fastcgi_temp_path $run/nginx/fastcgi;
    proxy_temp_path $run/nginx/proxy;
    uwsgi_temp_path $run/nginx/uwsgi;
    scgi_temp_path $run/nginx/scgi;
    client_max_body_size 50m;
    server {
        listen 127.0.0.1:8080;
        root $src;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
(cd "$run" && exec fastcgi-mono-server4 /applications=/:"$src" /socket=tcp:127.0.0.1:9000 > "$run/mono.log" 2>&1) &
echo $! > "$run/mono.pid"
nginx -c "$run/nginx/nginx.conf" -p "$run/nginx" > "$run/nginx.log" 2>&1 &
echo $! > "$run/nginx.pid"

url=http://127.0.0.1:8080
for i in $(seq 1 120); do
    if curl -sf "$url/api/Country/GetCountries" > /dev/null; then
        echo "API running at $url"
        exit 0
    fi
    sleep 1
done
echo "The API did not answer; see $run/mono.log" >&2
exit 1
