<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Employee_SOLLAZO_Employee" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>员工列表</title>
    <script src="../../../js/grid.js"></script>
</head>
<body>
    <h3>员工列表</h3>
    <div id="grid"></div>
    <script>
        Grid({
            url: 'SOLLAZO_Employee_Dataview.aspx',
            columns: [{ field: 'e_did', title: '部门', sort: false }, { field: 'e_name', title: '姓名' },
                      { field: 'e_number', title: '身份证号码' }, { field: 'e_user', title: '帐号' },
                      { field: 'e_islogin', title: '允许登录', check: 'SOLLAZO_Employee_setShow.aspx' }, { field: 'e_sex', title: '性别' },
                      { field: 'e_note', title: '备注' }],
            filters: [{ name: 'e_name', title: '姓名' }, { name: 'e_number', title: '身份证号码' }],
            add: 'SOLLAZO_Employee_Insert.aspx', edit: 'SOLLAZO_Employee_Edit.aspx', del: 'SOLLAZO_Employee_Delete.aspx'
        });
    </script>
</body>
</html>
