# Stand-in for the game's servers: www.gamehost.example (the download server, the clothes list),
# php.gamehost.example (the time pages) and www.wordsource.example (the banned-word list, HTTPS).
# It is reached as the machine's HTTP proxy (http_proxy/https_proxy point at it): plain requests come
# as "GET http://host/path", HTTPS as "CONNECT host:443", answered over TLS with the certificate that
# start.sh made. Static files (a folder answers its index.html) are served from the folder named after
# the host; the time pages answer this machine's clock; the word list is words.txt joined by '|' in
# Base64.
# Usage: python3 server.py PORT TLS_FOLDER
import base64, datetime, http.server, json, os, socketserver, ssl, sys, urllib.parse

HERE = os.path.dirname(os.path.abspath(__file__))
PORT, TLS = int(sys.argv[1]), sys.argv[2]


class Handler(http.server.BaseHTTPRequestHandler):
	protocol_version = "HTTP/1.1"

	def do_CONNECT(self):
		if self.path != "www.wordsource.example:443":
			return self.send_error(404)
		self.send_response(200)
		self.end_headers()
		context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
		context.load_cert_chain(os.path.join(TLS, "server.crt"), os.path.join(TLS, "server.key"))
		self.connection = context.wrap_socket(self.connection, server_side=True)
		self.rfile = self.connection.makefile("rb")
		self.wfile = socketserver._SocketWriter(self.connection)
		self.close_connection = False

	def do_GET(self):
		url = urllib.parse.urlsplit(self.path)
		host = url.hostname or self.headers.get("Host", "").split(":")[0]
		body = self.answer(host, os.path.normpath(urllib.parse.unquote(url.path)))
		if body is None:
			return self.send_error(404)
		self.send_response(200)
		self.send_header("Content-Length", str(len(body)))
		self.end_headers()
		self.wfile.write(body)

	def answer(self, host, path):
		now = datetime.datetime.now()
		if host == "php.gamehost.example" and path == "/PocketGirl/time.php":
			return now.strftime("%Y-%m-%d").encode()
		if host == "php.gamehost.example" and path == "/PocketGirl/date_time.php":
			return now.strftime("%Y-%m-%d %H:%M:%S").encode()
		if host == "www.wordsource.example" and path == "/channel/app/words.json":
			with open(os.path.join(HERE, "words.txt"), encoding="utf-8") as f:
				words = "|".join(line.strip() for line in f if line.strip())
			return json.dumps({"code": "200", "msg": "success", "data": base64.b64encode(words.encode()).decode()}).encode()
		if host != "www.gamehost.example":
			return None
		file = os.path.join(HERE, host, path.lstrip("/"))
		if os.path.isdir(file):
			file = os.path.join(file, "index.html")
		return open(file, "rb").read() if os.path.isfile(file) else None


http.server.ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
