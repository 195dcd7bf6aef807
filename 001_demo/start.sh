#!/usr/bin/env bash
# Starts the demo site at http://127.0.0.1:${PORT:-8080}/ until it is stopped: makes sure MariaDB runs,
# creates the database and user demo/demo with App_Data/schema.sql when they are missing, builds the
# site, and serves it through fastcgi-mono-server4 behind nginx, both configured in a temporary folder.
set -euo pipefail
cd "$(dirname "$0")/.."
SITE="$PWD/001_demo/src"
PORT="${PORT:-8080}"
FASTCGI_PORT="${FASTCGI_PORT:-9000}"

service mariadb status >/dev/null 2>&1 || service mariadb start
if ! mariadb -e "USE demo" 2>/dev/null; then
    mariadb -e "CREATE DATABASE demo;
      CREATE USER IF NOT EXISTS 'demo'@'localhost' IDENTIFIED BY 'demo';
      GRANT ALL ON demo.* TO 'demo'@'localhost';"
    mariadb demo < "$SITE/App_Data/schema.sql"
fi

[ -d node_modules/jquery ] || npm ci
dotnet build "$SITE/demo.csproj"

RUN="$(mktemp -d)"
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$RUN"' EXIT
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    access_log $RUN/access.log;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
nginx -p "$RUN" -c "$RUN/nginx.conf" -g "daemon off;" &
echo "The demo runs at http://127.0.0.1:$PORT/test.aspx"
wait -n
