#!/usr/bin/env bash
# RalvoRa: build everything, then either run the tests (./run.sh test) or serve the site (./run.sh start).
# Both start PostgreSQL, the SQL Server stand-in, stage the site as the setup package lays it out,
# run the setup custom action (DBCustomAction) through stubs/InstallUtil, serve the staged site with
# fastcgi-mono-server4 behind nginx on 127.0.0.1, and stop what they started when they end.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
WORK=$ROOT/.work                     # untracked: the staged site, logs, nginx's files
SITE=$WORK/site
SITE_PORT=${SITE_PORT:-8080}
TDS_PORT=${TDS_PORT:-1433}
FCGI_PORT=${FCGI_PORT:-9000}
export DB_NAME=${DB_NAME:-ExamV3}
export TDS_PORT PG_CONN=${PG_CONN:-Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres}
export MONO_IOMAP=all SITE_URL=http://127.0.0.1:$SITE_PORT/

wait_port() { for _ in $(seq 1 120); do (echo >/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 0.5; done; echo "port $1 did not open" >&2; return 1; }

PIDS=()
stop() {
	[ -f "$WORK/nginx.pid" ] && nginx -c "$WORK/nginx.conf" -s stop 2>/dev/null || true
	for p in "${PIDS[@]}"; do kill "$p" 2>/dev/null || true; done
	[ -n "${PG_STARTED:-}" ] && pg_ctlcluster 15 main stop || true
}
trap stop EXIT
trap "exit 130" INT TERM

echo "== build"
dotnet build RalvoRa.slnx -v q -nologo

echo "== PostgreSQL and the SQL Server stand-in"
rm -rf "$WORK" && mkdir -p "$WORK"
if ! pg_ctlcluster 15 main status >/dev/null 2>&1; then pg_ctlcluster 15 main start; PG_STARTED=1; fi
su postgres -c "psql -q -c \"alter user postgres password 'postgres'\""
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll > "$WORK/sqlserver.log" 2>&1 & PIDS+=($!)
wait_port "$TDS_PORT"

echo "== stage the site and run the installer"
mkdir -p "$SITE"
(cd RalvoRa/src && find . -type f ! -name '*.cs' -exec cp --parents {} "$SITE" \;)
mkdir -p "$SITE/PublicFile"
cp RalvoRa/src/bin/RalvoRa.dll "$SITE/RalvoRa.dll"
cp RalvoRa/db/ExamV3.sql "$SITE/ExamV3"
# What the installer copies and nothing else uses: blank placeholders (empty assemblies that ASP.NET can load).
echo > "$WORK/empty.cs"
for d in eWebEditorAdmin eWebEditorControl eWebEditorServer; do mcs -nologo -target:library -out:"$SITE/$d.dll" "$WORK/empty.cs"; done
: > "$SITE/FrmUserFile.aspx"; : > "$SITE/PaperTemp.aspx"
(cd "$WORK" && mono "$ROOT/stubs/InstallUtil/bin/Debug/net48/InstallUtil.exe" /server=127.0.0.1,$TDS_PORT /user=sa /pwd=sa /dbname=$DB_NAME \
	/targetdir="$SITE" "$ROOT/DBCustomAction/bin/Debug/net48/DBCustomAction.dll" > "$WORK/installer.log" 2>&1) \
	|| { cat "$WORK/installer.log"; exit 1; }
# The secret shared with the other site (FrmOtherLogin, FrmRegOther): a new one each run.
sed -i "s|\"OtherLoginKey\" value=\"\"|\"OtherLoginKey\" value=\"$(head -c 16 /dev/urandom | od -An -tx1 | tr -d ' \n')\"|" "$SITE/Web.config"

echo "== web server"
# The staged site does not change while served: no file watchers (Mono takes an inotify instance for each,
# and the user-wide limit of 128 runs out while the pages are compiled).
MONO_MANAGED_WATCHER=disabled fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT > "$WORK/fastcgi.log" 2>&1 & PIDS+=($!)
sed -e "s|@WORK@|$WORK|g" -e "s|@SITE@|$SITE|g" -e "s|@SITE_PORT@|$SITE_PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" nginx.conf > "$WORK/nginx.conf"
nginx -c "$WORK/nginx.conf"
wait_port "$SITE_PORT"
curl -s -o /dev/null --max-time 120 "${SITE_URL}FrmLogin.aspx" || true   # the first request compiles the pages

case "${1:-start}" in
test)
	export SITE_DIR=$SITE
	status=0
	dotnet test tests/RalvoRa.Tests/RalvoRa.Tests.csproj --no-build -nologo --logger "console;verbosity=normal" | tee "$WORK/test.log" || status=$?
	count() { grep -oE "^ +$1: +[0-9]+" "$WORK/test.log" | tail -1 | grep -oE "[0-9]+" || echo 0; }
	echo "$(count Passed) passed, $(count Failed) failed"
	exit $status ;;
start)
	echo "RalvoRa is served at ${SITE_URL}Index.htm  (administrator: admin / 000000). Ctrl-C stops it."
	wait ;;
esac
