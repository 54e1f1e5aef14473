#!/usr/bin/env bash
# Starts the game server stand-in (server.py) in the background unless it already answers on its port
# (GAME_SERVER_PORT, default 8765). First, if missing, makes a CA and a certificate for
# www.wordsource.example in GAME_SERVER_TLS (default ~/.game-server-tls, outside the project) and has
# the machine trust the CA (update-ca-certificates, which also syncs Mono's store).
# With a command after it, runs that command with the proxy setting pointing at the server.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port="${GAME_SERVER_PORT:-8765}"
tls="${GAME_SERVER_TLS:-$HOME/.game-server-tls}"
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo

if [ ! -f "$tls/server.crt" ]; then
	mkdir -p "$tls"
	openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Game server stand-in CA $(date +%s)" \
		-keyout "$tls/ca.key" -out "$tls/ca.crt" 2>/dev/null
	openssl req -newkey rsa:2048 -nodes -subj "/CN=www.wordsource.example" \
		-keyout "$tls/server.key" -out "$tls/server.csr" 2>/dev/null
	openssl x509 -req -in "$tls/server.csr" -CA "$tls/ca.crt" -CAkey "$tls/ca.key" -CAcreateserial -days 3650 \
		-extfile <(echo "subjectAltName=DNS:www.wordsource.example") -out "$tls/server.crt" 2>/dev/null
fi
trusted=/usr/local/share/ca-certificates/game-server-stand-in.crt
if ! cmp -s "$tls/ca.crt" "$trusted"; then
	$SUDO cp "$tls/ca.crt" "$trusted"
	$SUDO update-ca-certificates >/dev/null 2>&1
fi

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
if ! answers; then
	setsid nohup python3 "$here/server.py" "$port" "$tls" </dev/null >"$tls/server.log" 2>&1 &
	echo $! >"$tls/server.pid"
	for _ in $(seq 50); do answers && break; sleep 0.1; done
	answers || { echo "the game server did not start: see $tls/server.log" >&2; exit 1; }
fi

[ $# -eq 0 ] || http_proxy="http://127.0.0.1:$port" https_proxy="http://127.0.0.1:$port" exec "$@"
