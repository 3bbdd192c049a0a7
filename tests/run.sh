#!/bin/bash
# 在临时目录启动网站，用 sqlite3 写入数据，用 curl 请求页面并检查
cd "$(dirname "$0")/.."
t=$(mktemp -d)
cp -r . "$t"
rm -f "$t/src/App_Data/Site.db" "$t/nginx.pid"
setsid "$t/run.sh" > "$t/log" 2>&1 &
site=$!
trap 'kill -- -$site; rm -rf "$t"' EXIT
U=http://127.0.0.1:8080/ContestList.aspx
for i in $(seq 60); do curl -s -o /dev/null $U && break; sleep 1; done
db() { sqlite3 "$t/src/App_Data/Site.db" "$1"; }
db "INSERT INTO ZL_User VALUES (1, 'alice', 'pw');
INSERT INTO ZL_Commodities VALUES (1, '苹果', '/img/a.JPG', '箱', 12.5, 10), (2, '梨', '', '斤', 3, 2.456);
INSERT INTO ZL_UserOrderList VALUES (1, 'alice', 7, 2, '梨', 5, 2, 1), (14, 'alice', 1, 1, '', 1, 1, 0), (15, 'bob', 7, 1, '', 1, 1, 0);
WITH RECURSIVE n(i) AS (SELECT 2 UNION ALL SELECT i + 1 FROM n WHERE i < 13)
INSERT INTO ZL_UserOrderList SELECT i, 'alice', 7, 1, '苹果', 2, 9.9, 0 FROM n;"
pass=0 fail=0
check() { # 名称 内容 须出现的文字…
    local name=$1 text=$2
    shift 2
    for p; do grep -qF -- "$p" <<< "$text" || { fail=$((fail + 1)); echo "FAIL: $name: $p"; return; }; done
    pass=$((pass + 1))
}
get() { curl -s -b "UserState=UserName=alice&UserPwd=pw" "$U?$@"; }
login=$(for c in '' 'UserState=UserName=alice&UserPwd=x'; do curl -s -o /dev/null -w '%{http_code} %{redirect_url};' -b "$c" "$U?menu=contest"; done)
check "未登录与密码错误转到登录页" "$login" "302 http://127.0.0.1:8080/User/Login.aspx;302 http://127.0.0.1:8080/User/Login.aspx;"
page1=$(get menu=contest)
check "页头" "$page1" '>alice<' '>团购网<'
check "列表" "$page1" 'Allnum">13<' '<img src=/img/a.jpg width=60' '<td>12.5</td><td>10.00</td><td>9.9</td><td>2箱</td><td>进行中</td>' 'cid=13"' '<option value="2">'
next=$(grep -o 'href=?[^>]*>下一页' <<< "$page1" | cut -d'>' -f1)
check "下一页" "$(get "${next#href=?}")" 'nopic.gif' '<td>梨</td><td>3.00</td><td>2.46</td><td>2.00</td><td>5斤</td><td>已结束</td>'
check "下拉框翻页" "$(get menu=contest -d DropDownList1=2)" 'cid=1"'
check "退出团购" "$(get 'menu=del&cid=13'; get 'menu=del&cid=15') 剩余:$(db 'SELECT group_concat(ID) FROM ZL_UserOrderList WHERE ID IN (13,15)')" 'Allnum">12<' '剩余:15'
check "已结算的不能退出" "$(get 'menu=del&cid=1') 剩余:$(db 'SELECT count(*) FROM ZL_UserOrderList WHERE ID=1')" '无法退出团购！' '剩余:1'
check "cid 不是数字" "$(get 'menu=del&cid=abc')" "alert('Input string"
check "SQL 注入" "$(get "menu=contest&x=1'or")" "alert('您提交的参数中含有非法字符！')"
echo "$pass passed, $fail failed"
[ $fail -eq 0 ]
