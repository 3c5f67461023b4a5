<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Department_Insert" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>添加部门</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>添加部门</h3>
    <p>部门名称：<asp:TextBox ID="txtd_name" runat="server" /></p>
    <p>排　　序：<asp:TextBox ID="txtd_sort" runat="server" /></p>
    <p>备　　注：<asp:TextBox ID="txtd_note" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="保存并继续添加" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
