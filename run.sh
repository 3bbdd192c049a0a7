#!/bin/sh
# 启动网站：缺少数据库时由 schema.sql 建立，fastcgi-mono-server4 在后台，nginx 在前台 http://127.0.0.1:8080/
cd "$(dirname "$0")"
[ -f src/App_Data/Site.db ] || sqlite3 src/App_Data/Site.db < src/App_Data/schema.sql
fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 &
exec nginx -p "$PWD/" -c nginx.conf -e stderr
