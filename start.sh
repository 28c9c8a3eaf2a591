#!/bin/bash
# Starts the site on http://127.0.0.1:$PORT/ (default 8080): fastcgi-mono-server4 behind nginx, until
# stopped. It builds lib/ into src/bin/ and creates App_Data/site.db from App_Data/schema.sql when
# there is none. SITE names another copy of src/ to serve instead (the tests serve one, already built).
set -e
cd "$(dirname "$0")"
[ -n "$SITE" ] || { dotnet build lib -v q -nologo; SITE=src; }
SITE=$(realpath "$SITE"); PORT=${PORT:-8080}; FCGI=$((PORT + 1))
[ -f "$SITE/App_Data/site.db" ] || sqlite3 "$SITE/App_Data/site.db" < "$SITE/App_Data/schema.sql"
RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN;
  fastcgi_temp_path $RUN;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI & MONO=$!
nginx -c "$RUN/nginx.conf" & NGINX=$!
trap 'kill $MONO $NGINX 2>/dev/null; rm -rf "$RUN"; exit' INT TERM EXIT
echo "site: http://127.0.0.1:$PORT/"
wait
