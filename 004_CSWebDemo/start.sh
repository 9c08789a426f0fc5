#!/usr/bin/env bash
# Serves the web demo (this folder) on 127.0.0.1: fastcgi-mono-server4 (Debian's mono-fastcgi-server4) runs
# the page, nginx (its own config, pid and logs in a temp dir) passes the requests to it.
# Usage: start.sh <http port> <fastcgi port>    Build 004_CSWebDemo first (the page's DLLs go to bin/).
# Runs until ended (Ctrl+C or SIGTERM); then stops both servers.
set -euo pipefail

if [ $# -ne 2 ]; then
    echo "usage: $0 <http port> <fastcgi port>" >&2
    exit 2
fi
nHttpPort=$1
nFastCgiPort=$2
sSite=$(cd "$(dirname "$0")" && pwd)
sNginx=$(command -v nginx || echo /usr/sbin/nginx)
sTemp=$(mktemp -d)

nFastCgiPid=
nNginxPid=
_stop()
{
    trap - EXIT INT TERM
    set +e
    [ -n "$nNginxPid" ] && kill "$nNginxPid" 2>/dev/null
    [ -n "$nFastCgiPid" ] && kill "$nFastCgiPid" 2>/dev/null
    wait 2>/dev/null
    rm -rf "$sTemp"
}
trap _stop EXIT
trap 'exit 0' INT TERM

cat > "$sTemp/nginx.conf" <<CONF
daemon off;
pid $sTemp/nginx.pid;
error_log $sTemp/error.log;
events { worker_connections 64; }
http {
    access_log $sTemp/access.log;
    client_body_temp_path $sTemp/body;
    fastcgi_temp_path $sTemp/fastcgi;
    proxy_temp_path $sTemp/proxy;
    scgi_temp_path $sTemp/scgi;
    uwsgi_temp_path $sTemp/uwsgi;
    server {
        listen 127.0.0.1:$nHttpPort;
        root $sSite;
        index Default.aspx;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_index Default.aspx;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$nFastCgiPort;
        }
    }
}
CONF

fastcgi-mono-server4 --applications=/:"$sSite" --socket=tcp:127.0.0.1:"$nFastCgiPort" \
    --logfile="$sTemp/fastcgi.log" &
nFastCgiPid=$!
"$sNginx" -e "$sTemp/error.log" -p "$sTemp" -c "$sTemp/nginx.conf" &
nNginxPid=$!

echo "web demo: http://127.0.0.1:$nHttpPort/"
# either server ending ends the script (and the trap stops the other)
wait -n
