#!/bin/sh
# 启动选号网站: 没有数据库时由 SelNum.sql 建库, 再起 fastcgi-mono-server4 和 nginx
cd "$(dirname "$0")"
[ -f src/App_Data/SelNum.db ] || sqlite3 src/App_Data/SelNum.db < src/App_Data/SelNum.sql || exit 1
fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 &
exec nginx -p "$PWD" -c nginx.conf -e stderr
