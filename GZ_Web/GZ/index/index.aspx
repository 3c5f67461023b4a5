<%@ Page Language="C#" AutoEventWireup="true" Inherits="MAA_system_index_index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>工资管理系统</title>
    <style>
        body { margin: 0; font-family: sans-serif; }
        #menu { position: absolute; left: 0; top: 0; bottom: 0; width: 180px; background: #eef3f8; padding: 8px; box-sizing: border-box; }
        #menu h4 { margin: 12px 0 4px; }
        #menu a { display: block; padding: 2px 8px; }
        #main { position: absolute; left: 180px; top: 0; right: 0; bottom: 0; width: calc(100% - 180px); height: 100%; border: 0; }
    </style>
</head>
<body>
    <div id="menu">
        <asp:Label ID="labFont" runat="server" Text="工资管理系统" Font-Bold="true" />
        <asp:Panel ID="Panel1" runat="server">
            <h4>部门管理</h4>
            <a href="../system/SOLLAZO_Department/SOLLAZO_Department.aspx" target="main">部门列表</a>
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            <h4>员工管理</h4>
            <a href="../system/SOLLAZO_Employee/SOLLAZO_Employee.aspx" target="main">员工列表</a>
        </asp:Panel>
        <asp:Panel ID="Panel3" runat="server">
            <h4>工资管理</h4>
            <a href="../system/SOLLAZO_Payroll/SOLLAZO_Payroll.aspx" target="main">工资列表</a>
            <a href="../system/SOLLAZO_Payroll/SOLLAZO_Payroll_Import.aspx" target="_blank">导入工资</a>
        </asp:Panel>
        <asp:Panel ID="Panel4" runat="server">
            <h4>加班费管理</h4>
            <a href="../system/SOLLAZO_Overtime/SOLLAZO_Overtime.aspx" target="main">加班费列表</a>
            <a href="../system/SOLLAZO_Overtime/SOLLAZO_Overtime_Insert.aspx" target="_blank">添加加班费</a>
            <a href="../system/SOLLAZO_Overtime/SOLLAZO_Overtime_Import.aspx" target="_blank">导入加班费</a>
        </asp:Panel>
        <h4>账户</h4>
        <a href="UpdatePassword.aspx" target="main">修改用户名和密码</a>
        <a href="Exit.aspx">退出登录</a>
    </div>
    <iframe id="main" name="main" src="<%= DefaultUrl %>"></iframe>
</body>
</html>
