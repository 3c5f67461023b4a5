<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>加班费列表</title>
    <script src="../../../js/grid.js"></script>
</head>
<body>
    <h3>加班费列表</h3>
    <div id="grid"></div>
    <script>
        Grid({
            url: 'SOLLAZO_Overtime_Dataview.aspx',
            columns: [{ field: 'o_eid', title: '姓名', sort: false }, { field: 'e_number', title: '身份证号码', sort: false },
                      { field: 'o_month', title: '月份' }, { field: 'o_zhiwujintie', title: '职务津贴' }, { field: 'o_xingzheng', title: '行政' },
                      { field: 'o_keshijiegou', title: '课时结构费' }, { field: 'o_caokeshifei', title: '超课时费' },
                      { field: 'o_zaodufei', title: '早读费' }, { field: 'o_wanzixi', title: '晚自习费' }, { field: 'o_kaoqing', title: '考勤' },
                      { field: 'o_kaoqingbeizhu', title: '考勤备注' }, { field: 'o_heji', title: '合计' }, { field: 'o_by1', title: '备用字段1' },
                      { field: 'o_by2', title: '备用字段2' }, { field: 'o_by3', title: '备用字段3' }, { field: 'o_cdate', title: '创建时间' }],
            filters: [{ name: 'e_name', title: '姓名' }, { name: 'e_number', title: '身份证号码' },
                      { name: 'o_month', title: '月份(yyyy-MM)' }, { name: 'o_cdate', title: '创建日期(yyyy-MM-dd)' }],
            add: 'SOLLAZO_Overtime_Insert.aspx', edit: 'SOLLAZO_Overtime_Edit.aspx', del: 'SOLLAZO_Overtime_Delete.aspx',
            importUrl: 'SOLLAZO_Overtime_Import.aspx', importKey: 'o_importKey'
        });
    </script>
</body>
</html>
