<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改加班费</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>修改加班费</h3>
    <p>员　　工：<asp:TextBox ID="ddlo_eid" runat="server" onkeydown="return false;" onclick="window.open('../SOLLAZO_Employee/SOLLAZO_Employee_Select.aspx?name=ddlo_eid&amp;key=hfo_eid', '_blank', 'width=760,height=520');" placeholder="点击选择员工" />
        <asp:HiddenField ID="hfo_eid" runat="server" /><asp:RequiredFieldValidator ID="rfvo_eid" runat="server" ControlToValidate="ddlo_eid" ErrorMessage="请选择员工" ForeColor="Red" Display="Dynamic" /></p>
    <p>月　　份：<asp:TextBox ID="txto_month" runat="server" placeholder="yyyy-MM" /><asp:RequiredFieldValidator ID="rfvo_month" runat="server" ControlToValidate="txto_month" ErrorMessage="必填" ForeColor="Red" Display="Dynamic" /></p>
    <p>职务津贴：<asp:TextBox ID="txto_zhiwujintie" runat="server" /></p>
    <p>行政：<asp:TextBox ID="txto_xingzheng" runat="server" /></p>
    <p>课时结构费：<asp:TextBox ID="txto_keshijiegou" runat="server" /></p>
    <p>超课时费：<asp:TextBox ID="txto_caokeshifei" runat="server" /></p>
    <p>早读费：<asp:TextBox ID="txto_zaodufei" runat="server" /></p>
    <p>晚自习费：<asp:TextBox ID="txto_wanzixi" runat="server" /></p>
    <p>考勤：<asp:TextBox ID="txto_kaoqing" runat="server" /></p>
    <p>考勤备注（文本）：<asp:TextBox ID="txto_kaoqingbeizhu" runat="server" /></p>
    <p>合计：<asp:TextBox ID="txto_heji" runat="server" /></p>
    <p>备用字段1（数值）：<asp:TextBox ID="txto_by1" runat="server" /></p>
    <p>备用字段2（数值）：<asp:TextBox ID="txto_by2" runat="server" /></p>
    <p>备用字段3（文本）：<asp:TextBox ID="txto_by3" runat="server" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
