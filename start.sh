#!/bin/bash
# Starts the site on http://127.0.0.1:8080/ with all it needs: Debian packages, PostgreSQL and its
# database, the build, the SMTP stand-in (stubs/), fastcgi-mono-server4 and nginx.
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="$ROOT/.run"
mkdir -p "$RUN/mail"

need=""
for p in mono-devel mono-fastcgi-server4 libmono-microsoft-web-infrastructure1.0-cil nginx-light postgresql python3-aiosmtpd openssl; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need
fi

pg_lsclusters -h | while read -r ver cluster rest; do pg_ctlcluster "$ver" "$cluster" start 2>/dev/null || true; done
psql_do() { su postgres -c "psql -tAc \"$1\""; }
psql_do "SELECT 1 FROM pg_roles WHERE rolname='brownie'" | grep -q 1 || psql_do "CREATE ROLE brownie LOGIN PASSWORD 'brownie'"
psql_do "SELECT 1 FROM pg_database WHERE datname='brownie'" | grep -q 1 || psql_do "CREATE DATABASE brownie OWNER brownie"

dotnet build "$ROOT/src/Brownie.csproj" -nologo -v q

for f in "$RUN"/*.pid; do [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null || true; rm -f "$f"; done
sleep 1

# One certificate for localhost a machine: Mono's store keeps the first one of a subject.
CERT="${XDG_CONFIG_HOME:-$HOME/.config}/brownie-smtp"
if [ ! -f "$CERT/cert.pem" ]; then
  mkdir -p "$CERT"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
    -keyout "$CERT/key.pem" -out "$CERT/cert.pem" 2>/dev/null
fi
cert-sync --user "$CERT/cert.pem" >/dev/null
nohup /usr/bin/python3 "$ROOT/stubs/smtp_stub.py" "$CERT/cert.pem" "$CERT/key.pem" "$RUN/mail" >"$RUN/smtp.log" 2>&1 &
echo $! >"$RUN/smtp.pid"

nohup fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
echo $! >"$RUN/fastcgi.pid"

cat >"$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi_temp;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nohup nginx -c "$RUN/nginx.conf" >"$RUN/nginx.log" 2>&1 &

for i in $(seq 1 120); do
  if curl -sf -o /dev/null http://127.0.0.1:8080/Admin; then echo "Site up on http://127.0.0.1:8080/"; exit 0; fi
  sleep 2
done
echo "The site did not start: see $RUN/fastcgi.log" >&2
exit 1
