<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_Edit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>修改员工</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>修改员工</h3>
    <p>部　　门：<asp:DropDownList ID="ddle_did" runat="server" /></p>
    <p>姓　　名：<asp:TextBox ID="txte_name" runat="server" /> <asp:RequiredFieldValidator ID="rfve_name" runat="server" ControlToValidate="txte_name" ErrorMessage="请填写姓名！" ForeColor="Red" /></p>
    <p>身份证号码：<asp:TextBox ID="txte_number" runat="server" /> <asp:RequiredFieldValidator ID="rfve_number" runat="server" ControlToValidate="txte_number" ErrorMessage="请填写身份证号码！" ForeColor="Red" /></p>
    <p>帐　　号：<asp:TextBox ID="txte_user" runat="server" /> <asp:RequiredFieldValidator ID="rfve_user" runat="server" ControlToValidate="txte_user" ErrorMessage="请填写帐号！" ForeColor="Red" /></p>
    <p>新密码：<asp:TextBox ID="txte_pass" runat="server" TextMode="Password" />（不修改请留空）</p>
    <p>确认新密码：<asp:TextBox ID="txte_pass2" runat="server" TextMode="Password" />
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txte_pass2" ControlToCompare="txte_pass" ErrorMessage="两次密码输入不一致！" ForeColor="Red" /></p>
    <p>允许登录：<asp:CheckBox ID="chke_islogin" runat="server" /></p>
    <p>性　　别：<asp:DropDownList ID="txte_sex" runat="server"><asp:ListItem Value="" Text="" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList></p>
    <p>备　　注：<asp:TextBox ID="txte_note" runat="server" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
