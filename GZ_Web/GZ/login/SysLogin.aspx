<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_login_SysLogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>工资管理系统 管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <h2>工资管理系统 管理员登录</h2>
    <p>用户名：<asp:TextBox ID="txtUsername" runat="server" MaxLength="50" /></p>
    <p>密　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" /></p>
    <asp:Panel ID="yzmPanel" runat="server">
        <p>验证码：<asp:TextBox ID="txtValidCode" runat="server" MaxLength="4" Width="60" />
        <img src="validCode.aspx" alt="验证码" title="看不清，换一张" style="cursor:pointer;vertical-align:middle"
            onclick="this.src='validCode.aspx?'+new Date().getTime()" /></p>
    </asp:Panel>
    <p><asp:ImageButton ID="btnLogin" runat="server" ImageUrl="login.svg" AlternateText="登录" OnClick="btn_submit_Click" />
        <asp:Label ID="labTs" runat="server" ForeColor="Red" /></p>
    </form>
</body>
</html>
