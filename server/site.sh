#!/usr/bin/env bash
# Startet und stoppt die Seite: fastcgi-mono-server4 hinter nginx, nur auf Loopback.
#   bash server/site.sh start [PORT [ADRESSE ...]]   PORT ist 80; nginx hört auf 127.0.0.1 und den weiteren Adressen
#   bash server/site.sh stop [PORT]
# fastcgi-mono-server4 hört auf 127.0.0.1, Port PORT+9000. Logs und PIDs liegen in server/run/PORT/.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
port=${2:-80}
run=$top/server/run/$port
case "$1" in
start)
	shift $(( $# < 2 ? $# : 2 ))
	fastcgi=$((port + 9000))
	listen="listen 127.0.0.1:$port;"
	for adresse in "$@"; do listen="$listen listen $adresse:$port;"; done
	dotnet build "$top/familie.csproj" -nologo -v q
	mkdir -p "$run"
	sed -e "s|@RUN@|$run|g" -e "s|@LISTEN@|$listen|" -e "s|@FASTCGI@|$fastcgi|" "$top/server/nginx.conf" > "$run/nginx.conf"
	# MONO_IOMAP=all: FamilieSettings sucht die Datenbank unter db\Familie0.mdb
	MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=/familie:"$top/src",/Familie:"$top/src" \
		--socket=tcp:127.0.0.1:$fastcgi > "$run/fastcgi.log" 2>&1 &
	echo $! > "$run/fastcgi.pid"
	nginx -p "$run" -c "$run/nginx.conf"
	# Die erste Anfrage übersetzt die Seiten
	for i in $(seq 60); do
		if curl -sf -o /dev/null "http://127.0.0.1:$port/Familie/default.aspx"; then
			echo "Gestartet: http://localhost:$port/Familie/default.aspx"
			exit 0
		fi
		sleep 1
	done
	echo "Die Seite antwortet nicht, siehe $run/" >&2
	exit 1
	;;
stop)
	[ ! -f "$run/nginx.pid" ] || nginx -p "$run" -c "$run/nginx.conf" -s stop
	[ ! -f "$run/fastcgi.pid" ] || kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
	rm -f "$run/fastcgi.pid"
	;;
*)
	echo "Aufruf: bash server/site.sh start [PORT [ADRESSE ...]] | stop [PORT]" >&2
	exit 2
	;;
esac
