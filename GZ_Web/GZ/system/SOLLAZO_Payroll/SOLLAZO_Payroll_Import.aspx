<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Payroll_SOLLAZO_Payroll_Import" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>导入工资</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
    <h3>导入工资</h3>
    <p>月份：<asp:TextBox ID="txtMonth" runat="server" placeholder="yyyy-MM" /><asp:RequiredFieldValidator ID="rfvMonth" runat="server" ControlToValidate="txtMonth" ErrorMessage="必填" ForeColor="Red" Display="Dynamic" /></p>
    <p>Excel 文件（.xls / .xlsx）：<asp:FileUpload ID="FileUpload" runat="server" /></p>
    <p><asp:CheckBox ID="cbNewAdd" runat="server" Text="员工列表中没有的人员自动新增为员工" /></p>
    <p><asp:Button ID="btnUpload" runat="server" Text="导入" OnClick="btnUpload_Click" /></p>
    <p>表头在第三行：账号, 姓名, 身份证 及各项金额；表头下第一行与最后一行不导入。</p>
    </form>
</body>
</html>
