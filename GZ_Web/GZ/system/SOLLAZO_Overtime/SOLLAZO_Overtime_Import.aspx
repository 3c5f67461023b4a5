<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Import" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>导入加班费</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
    <h3>导入加班费</h3>
    <p>月份：<asp:TextBox ID="txtMonth" runat="server" placeholder="yyyy-MM" /><asp:RequiredFieldValidator ID="rfvMonth" runat="server" ControlToValidate="txtMonth" ErrorMessage="必填" ForeColor="Red" Display="Dynamic" /></p>
    <p>Excel 文件（.xls / .xlsx）：<asp:FileUpload ID="FileUpload" runat="server" /></p>

    <p><asp:Button ID="btnUpload" runat="server" Text="导入" OnClick="btnUpload_Click" /></p>
    <p>表头在第二行：姓名, 身份证号码, 职务津贴, 行政, 课时结构费, 超课时费, 早读费, 晚自习费, 考勤, 考勤备注（文本）, 合计, 备用字段1（数值）, 备用字段2（数值）, 备用字段3（文本）</p>
    </form>
</body>
</html>
