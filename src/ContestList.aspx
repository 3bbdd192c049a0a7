<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ContestList.aspx.cs" Inherits="User_OrderForm_ContestList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的团购订单</title></head>
<body>
<form id="form1" runat="server">
<p>您好，<asp:Label ID="LblUserName" runat="server" />！欢迎光临<asp:Label ID="LblSiteName" runat="server" /></p>
<table>
<tr><th>图片</th><th>商品名称</th><th>市场价</th><th>零售价</th><th>团购价</th><th>数量</th><th>状态</th><th>操作</th></tr>
<asp:Repeater ID="cartinfo" runat="server"><ItemTemplate>
<tr><td><%# getproimg(Eval("ProID").ToString()) %></td><td><%# Eval("Proname") %></td><td><%# getjiage("1", Eval("ProID").ToString()) %></td><td><%# getjiage("2", Eval("ProID").ToString()) %></td><td><%# shijia(Eval("Price").ToString()) %></td><td><%# Eval("Pronum") %><%# getProUnit(Eval("ProID").ToString()) %></td><td><%# getprojia(Eval("Settle").ToString()) %></td><td><a href="?menu=del&amp;cid=<%# Eval("ID") %>">退出团购</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p>共<asp:Label ID="Allnum" runat="server" />条 <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
页次：<asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" />页 <asp:Label ID="pagess" runat="server" />条/页
转到第<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" EnableViewState="false" />页</p>
</form>
</body>
</html>
