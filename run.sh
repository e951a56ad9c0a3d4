#!/usr/bin/env bash
# Zenravel 站点：安装、构建、启动、停止、测试
#   bash run.sh start   启动（SQL Server 替身 + fastcgi-mono-server4 + nginx），一直运行到 stop
#   bash run.sh stop    停止
#   bash run.sh test    安装、构建并运行测试
# 环境变量：ZR_ADDR 监听的回环地址（默认 127.0.0.1），ZR_DBPORT 数据库替身端口（默认 1433），
#   ZR_STATE 运行目录（默认 ./run），ZR_COPY=1 时把 web/ 复制到运行目录再服务（测试用，全新数据库）
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
ADDR=${ZR_ADDR:-127.0.0.1}
DBPORT=${ZR_DBPORT:-1433}
STATE=${ZR_STATE:-$ROOT/run}

install() {
  local need=""
  command -v mono >/dev/null || need=1
  command -v fastcgi-mono-server4 >/dev/null || need=1
  command -v nginx >/dev/null || need=1
  [ -f /usr/lib/mono/4.5/I18N.CJK.dll ] || need=1
  [ -x /usr/bin/aiosmtpd ] && command -v mcs >/dev/null || need=1
  if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-runtime mono-fastcgi-server4 nginx-light \
      libmono-i18n4.0-all libmono-system-web4.0-cil libmono-system-data4.0-cil libmono-system-drawing4.0-cil libgdiplus python3-aiosmtpd mono-mcs >/dev/null
  fi
}

build() {
  dotnet build "$ROOT/Zenravel.csproj" -nologo -v q
  dotnet build "$ROOT/stubs/sqlserver/SqlServerStub.csproj" -nologo -v q
}

wait_port() { # $1 host $2 port
  for _ in $(seq 1 150); do
    (exec 3<>"/dev/tcp/$1/$2") 2>/dev/null && return 0
    sleep 0.2
  done
  echo "timeout waiting for $1:$2" >&2; return 1
}

start() {
  install; build
  mkdir -p "$STATE"
  local site="$ROOT/web"
  if [ "${ZR_COPY:-}" = 1 ]; then
    rm -rf "$STATE/site"; cp -r "$ROOT/web" "$STATE/site"; site="$STATE/site"
    sed -i "s/Data Source=127.0.0.1,1433;/Data Source=127.0.0.1,$DBPORT;/" "$site/web.config"
    rm -f "$STATE/zenravel.db"
  fi
  mkdir -p "$site/upload"
  # SQL Server 替身
  nohup dotnet "$ROOT/stubs/sqlserver/bin/Debug/net10.0/SqlServerStub.dll" --port "$DBPORT" \
    --db "$STATE/zenravel.db" --schema "$ROOT/db/schema.sql" >"$STATE/sqlserver.log" 2>&1 &
  echo $! >"$STATE/sqlserver.pid"
  wait_port 127.0.0.1 "$DBPORT"
  # ASP.NET (Mono)
  nohup fastcgi-mono-server4 --applications="/:$site" --socket="tcp:$ADDR:9000" >"$STATE/fastcgi.log" 2>&1 &
  echo $! >"$STATE/fastcgi.pid"
  wait_port "$ADDR" 9000
  # nginx
  sed -e "s#@ADDR@#$ADDR#g; s#@SITE@#$site#g; s#@STATE@#$STATE#g; s#@FCGI@#$ADDR:9000#g; s#@STUBS@#$ROOT/stubs#g" \
    "$ROOT/host/nginx.conf" >"$STATE/nginx.conf"
  nginx -c "$STATE/nginx.conf" -p "$STATE" -e "$STATE/nginx-error.log"
  wait_port "$ADDR" 80
  echo "Zenravel: http://$ADDR/  (admin http://$ADDR/acad/login.aspx)"
}

stop() {
  [ -f "$STATE/nginx.pid" ] && nginx -c "$STATE/nginx.conf" -p "$STATE" -e "$STATE/nginx-error.log" -s stop 2>/dev/null || true
  for p in fastcgi sqlserver; do
    [ -f "$STATE/$p.pid" ] && kill "$(cat "$STATE/$p.pid")" 2>/dev/null || true
    rm -f "$STATE/$p.pid"
  done
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  test) install; build; dotnet test "$ROOT/tests/Zenravel.Tests" -nologo ;;
  *) echo "usage: bash run.sh start|stop|test" >&2; exit 2 ;;
esac
