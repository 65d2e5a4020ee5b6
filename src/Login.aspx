<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理登录</title>
    <link href="Pl.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
        <table cellpadding="4">
            <tr><td>用户名</td><td><asp:TextBox ID="TxtName" runat="server" /></td></tr>
            <tr><td>密码</td><td><asp:TextBox ID="TxtPass" runat="server" TextMode="Password" /></td></tr>
            <tr><td></td><td><asp:Button ID="ButLogin" runat="server" Text="登录" OnClick="ButLogin_Click" /></td></tr>
            <tr><td></td><td><asp:Label ID="LabMsg" runat="server" /></td></tr>
        </table>
    </form>
</body>
</html>
