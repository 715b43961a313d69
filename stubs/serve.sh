#!/usr/bin/env bash
# Stand-in for the update server: fills FOLDER with the version file for VERSION and the package DemoApp.zip,
# which holds the stand-in application DemoApp.exe built from DemoApp.cs, then serves FOLDER on 127.0.0.1:8000.
# Usage: bash stubs/serve.sh VERSION [FOLDER]
set -e
version=${1:?usage: bash stubs/serve.sh VERSION [FOLDER]}
folder=${2:-/tmp/update-server}
mkdir -p "$folder/package"
mcs -nologo -target:winexe -r:System.Windows.Forms -out:"$folder/package/DemoApp.exe" "$(dirname "$0")/DemoApp.cs"
rm -f "$folder/DemoApp.zip"
(cd "$folder/package" && python3 -m zipfile -c ../DemoApp.zip DemoApp.exe)
printf '%s\n' DemoApp "$version" "$(date +%F)" http://127.0.0.1:8000/ DemoApp.zip > "$folder/version.txt"
exec python3 -m http.server 8000 --bind 127.0.0.1 --directory "$folder"
