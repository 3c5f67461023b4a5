<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_client_Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>员工登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <h2>员工工资查询 登录</h2>
    <p>身份证号码：<asp:TextBox ID="txtUsername" runat="server" MaxLength="50" /></p>
    <p>密　　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" /></p>
    <p>验 证 码：<asp:TextBox ID="txtValidCode" runat="server" MaxLength="4" Width="60" />
        <img src="../login/validCode.aspx" alt="验证码" title="看不清，换一张" style="cursor:pointer;vertical-align:middle"
            onclick="this.src='../login/validCode.aspx?'+new Date().getTime()" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="登录" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
