#!/usr/bin/env bash
# Builds the demo site and serves it in the foreground at http://127.0.0.1:$EWC_PORT/ (default 8080)
# until Ctrl-C: fastcgi-mono-server4 runs the ASP.NET application on $EWC_FCGI_PORT (default port+1)
# and nginx passes each request to it. EWC_SITE_DIR serves another copy of the site; EWC_NO_BUILD=1
# skips the build. The tests start the host through this script too.
set -uo pipefail
root=$(cd "$(dirname "$0")" && pwd)
port=${EWC_PORT:-8080}
fcgi=${EWC_FCGI_PORT:-$((port + 1))}
site=$(cd "${EWC_SITE_DIR:-$root/EwcControlTest/src}" && pwd)
if [ -z "${EWC_NO_BUILD:-}" ]; then
  dotnet build "$root/EwcControlTest/EwcControlTest.csproj" -nologo -v q || exit 1
fi
tmp=$(mktemp -d)
chmod 755 "$tmp"   # nginx workers write request bodies here
cat > "$tmp/nginx.conf" <<CONF
daemon off;
pid $tmp/nginx.pid;
error_log $tmp/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $tmp/nb; fastcgi_temp_path $tmp/nf; proxy_temp_path $tmp/np; uwsgi_temp_path $tmp/nu; scgi_temp_path $tmp/ns;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      index Default.aspx;
      fastcgi_pass 127.0.0.1:$fcgi;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:"$fcgi" &
fpid=$!
nginx -c "$tmp/nginx.conf" &
npid=$!
trap 'kill $fpid $npid 2>/dev/null; wait; rm -rf "$tmp"; exit 0' INT TERM
echo "Serving $site at http://127.0.0.1:$port/ (Ctrl-C ends both servers)"
wait -n
kill $fpid $npid 2>/dev/null; wait; rm -rf "$tmp"
