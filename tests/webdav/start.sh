#!/usr/bin/env bash
# Starts the tests' WebDAV server as root: start.sh DIR PORT SSLPORT
# http://127.0.0.1:PORT/ serves DIR/www; /secret/ wants user "user", password "secret";
# https://127.0.0.1:SSLPORT/ uses DIR/cert.pem. Stop it with: kill $(cat DIR/httpd.pid)
set -e
export WEBDAV_DIR=$(readlink -f "$1") WEBDAV_PORT=$2 WEBDAV_SSL_PORT=$3
mkdir -p "$WEBDAV_DIR/www/secret" "$WEBDAV_DIR/lock"
htpasswd -cb "$WEBDAV_DIR/htpasswd" user secret 2>/dev/null
openssl req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 \
	-keyout "$WEBDAV_DIR/key.pem" -out "$WEBDAV_DIR/cert.pem" 2>/dev/null
chown -R www-data:www-data "$WEBDAV_DIR"
chmod 755 "$WEBDAV_DIR"
apache2 -f "$(dirname "$(readlink -f "$0")")/httpd.conf" -k start
