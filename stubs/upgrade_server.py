#!/usr/bin/env python3
# 升级服务器的替身（stand-in）：upgrade.example 在此处无法访问。
# 只在 127.0.0.1 上监听，以代理形式（GET http://upgrade.example/app/sys/Server.xml）
# 应答请求，从 stubs/upgrade/ 读取文件。Update.exe 以 http_proxy=http://127.0.0.1:端口 启动。
# 用法：python3 stubs/upgrade_server.py [端口，默认 8080]
import functools, http.server, os, sys, urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)


root = os.path.join(os.path.dirname(os.path.abspath(__file__)), "upgrade")
port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Handler, directory=root)).serve_forever()
