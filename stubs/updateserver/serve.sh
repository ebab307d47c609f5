#!/usr/bin/env bash
# Stand-in for the update servers AutoUpdate downloads from (the Dropbox links DROPBOX_XML_URL and
# DROPBOX_ZIP_URL): a plain HTTP server on this machine serving one folder.
# Usage: serve.sh FOLDER [PORT]   (PORT defaults to 8765, the port in ADUX1020Tool/App.config)
set -eu
exec python3 -m http.server --bind 127.0.0.1 --directory "$1" "${2:-8765}"
