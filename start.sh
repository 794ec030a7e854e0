#!/usr/bin/env bash
# Starts the program the way its users run it, beside the stand-ins for what can't be had here:
#   ./start.sh SITE_FOLDER CHANNEL:MODE...
# It builds, starts the YouTube site stand-in (serving SITE_FOLDER) and the SMTP stand-in (its
# mail lands in run/mail), prepares the run folder (run/, or $RUN_FOLDER) with Config.ini and a
# database that holds each CHANNEL as an active channel in MODE (made through the library), then
# runs mono ChannelDownloadingProject.exe there in the foreground until it is stopped (Ctrl-C).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
site=$(cd "${1:?usage: ./start.sh SITE_FOLDER CHANNEL:MODE...}" && pwd)
shift
run=${RUN_FOLDER:-$here/run}
port=${SITE_PORT:-8008}
out=$here/ChannelDownloadingProject/bin/Debug/net48
servers=$here/stubs/Servers/bin/Debug/net48/Servers.exe

dotnet build --nologo -v q "$here/ChannelDownloadingProject" >/dev/null
dotnet build --nologo -v q "$here/stubs/Servers" >/dev/null
mkdir -p "$run/mail"
cp "$out"/*.exe "$out"/*.dll "$out"/*.so "$run/"
[ -f "$run/Config.ini" ] || cp "$out/Config.ini" "$run/"
cd "$run"

# The mail server's certificate for smtp.gmail.com, which Mono is told to trust (its subject is
# the run folder's own, so that it stands beside those of other run folders in Mono's store).
if [ ! -f smtp.pfx ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=smtp.gmail.com/O=Stand-in $(date +%s%N)" \
    -addext subjectAltName=DNS:smtp.gmail.com -keyout smtp.key -out smtp.pem 2>/dev/null
  openssl pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 \
    -passout pass: -inkey smtp.key -in smtp.pem -out smtp.pfx
  cert-sync --user smtp.pem >/dev/null
fi

# The host's setup: Windows always has the Run key, Mono's registry lacks it until it is made.
# Then the database, made through the library, with each channel active in its mode.
db=$(sed -n 's/^DbPath=//p' Config.ini | tr -d '\r')
code="using YoutubeInformationCRUD;
Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@\"Software\\Microsoft\\Windows\\CurrentVersion\\Run\");
EntityBase.ConnectionString = \"Data Source='$db'\";
if (!System.IO.File.Exists(\"$db\")) DatabaseFile.CreateDatabase();
var channels = new YoutubeChannelRepository();"
for channel in "$@"; do
  id=${channel%%:*} mode=${channel##*:}
  code+="
var channel = new YoutubeChannel { ChannelId = \"$id\", URL = \"www.youtube.com/user/$id\", Mode = $mode, Description = \"$id\", IsActive = true };
if (channels.SelectByChannelId(channel.ChannelId) == null) channels.Create(channel); else channels.Update(channel);"
done
echo "$code" >setup.cs
csharp -r:./YoutubeInformationCRUD.dll setup.cs >/dev/null

mono "$servers" "$site" "$port" mail 587 smtp.pfx &
servers_pid=$!
trap 'kill $servers_pid 2>/dev/null' EXIT
for _ in $(seq 50); do (echo >"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done

# smtp.gmail.com points at this machine inside the program's own mount namespace.
{ cat /etc/hosts; echo "127.0.0.1 smtp.gmail.com"; } >hosts
http_proxy=http://127.0.0.1:$port unshare -m sh -c 'mount --bind hosts /etc/hosts && exec mono ChannelDownloadingProject.exe'
