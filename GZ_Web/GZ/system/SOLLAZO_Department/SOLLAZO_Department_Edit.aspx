<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Department_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改部门</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>修改部门</h3>
    <p>部门名称：<asp:TextBox ID="txtd_name" runat="server" /></p>
    <p>排　　序：<asp:TextBox ID="txtd_sort" runat="server" /></p>
    <p>备　　注：<asp:TextBox ID="txtd_note" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
