<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_client_updatePass" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>修改密码</h3>
    <p>新密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPassword" ErrorMessage="请填写新密码！" ForeColor="Red" /></p>
    <p>确认新密码：<asp:TextBox ID="txtPass2" runat="server" TextMode="Password" />
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtPass2" ControlToCompare="txtPassword" ErrorMessage="两次密码输入不一致！" ForeColor="Red" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /> <a href="Query.aspx">返回查询</a></p>
    </form>
</body>
</html>
