<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_Insert" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>添加员工</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>添加员工</h3>
    <p>部　　门：<asp:DropDownList ID="ddle_did" runat="server" /></p>
    <p>姓　　名：<asp:TextBox ID="txte_name" runat="server" /></p>
    <p>身份证号码：<asp:TextBox ID="txte_number" runat="server" /></p>
    <p>帐　　号：<asp:TextBox ID="txte_user" runat="server" /></p>
    <p>密　　码：<asp:TextBox ID="txte_pass" runat="server" TextMode="Password" /></p>
    <p>允许登录：<asp:CheckBox ID="chke_islogin" runat="server" /></p>
    <p>性　　别：<asp:DropDownList ID="txte_sex" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList></p>
    <p>备　　注：<asp:TextBox ID="txte_note" runat="server" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="保存并继续添加" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
