<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Department" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>部门列表</title>
    <script src="../../../js/grid.js"></script>
</head>
<body>
    <h3>部门列表</h3>
    <div id="grid"></div>
    <script>
        Grid({
            url: 'SOLLAZO_Department_Dataview.aspx',
            columns: [{ field: 'd_name', title: '部门名称' }, { field: 'd_sort', title: '排序' },
                      { field: 'd_cdate', title: '创建时间' }, { field: 'd_note', title: '备注' }],
            filters: [{ name: 'd_name', title: '部门名称' }],
            add: 'SOLLAZO_Department_Insert.aspx', edit: 'SOLLAZO_Department_Edit.aspx', del: 'SOLLAZO_Department_Delete.aspx'
        });
    </script>
</body>
</html>
