#!/usr/bin/env bash
# Builds the application, then starts the SQL Server stand-in (stubs/SqlServer), fastcgi-mono-server4 and
# nginx, and serves http://127.0.0.1:8080/. Ctrl-C stops all three.
# GZ_DATA: the stand-in's data file (made from db/GZ.sql when absent); GZ_NO_BUILD=1 skips the build.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
DATA=${GZ_DATA:-$ROOT/data/GZ.db}
RUN=$(mktemp -d /tmp/gz-run.XXXXXX)
if [ "${GZ_NO_BUILD:-}" != 1 ]; then
    dotnet build GZ.csproj -nologo -v q
    dotnet build stubs/SqlServer/SqlServer.csproj -c Release -nologo -v q
fi
mkdir -p "$(dirname "$DATA")" "$RUN/tmp"
pids=()
stop() { kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; rm -rf "$RUN"; }
trap stop EXIT
trap 'exit 0' INT TERM

dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll 14330 "$DATA" db/GZ.sql &
pids+=($!)
fastcgi-mono-server4 /applications=/:"$ROOT/GZ_Web" /socket=tcp:127.0.0.1:9000 /loglevels=Standard &
pids+=($!)
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $RUN/tmp/body;
    fastcgi_temp_path $RUN/tmp/fastcgi;
    proxy_temp_path $RUN/tmp/proxy;
    uwsgi_temp_path $RUN/tmp/uwsgi;
    scgi_temp_path $RUN/tmp/scgi;
    include /etc/nginx/mime.types;
    client_max_body_size 8m;
    server {
        listen 127.0.0.1:8080;
        root $ROOT/GZ_Web;
        index Default.aspx;
        location ~ (/bin/|\.cs\$) { deny all; }
        location / {
            try_files \$uri @mono;
        }
        location ~ \.aspx\$ {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
        location @mono {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf" -p "$RUN" &
pids+=($!)
echo "GZ 工资管理系统: http://127.0.0.1:8080/ (Ctrl-C stops it)"
wait
