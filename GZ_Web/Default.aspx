<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>工资管理系统</title>
</head>
<body>
    <h2>工资管理系统</h2>
    <ul>
        <li><a href="GZ/login/SysLogin.aspx">管理员登录</a></li>
        <li><a href="GZ/client/Login.aspx">员工登录（查询工资、加班费）</a></li>
    </ul>
</body>
</html>
