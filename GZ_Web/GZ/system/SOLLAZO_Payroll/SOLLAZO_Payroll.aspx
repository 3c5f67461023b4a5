<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_system_SOLLAZO_Payroll_SOLLAZO_Payroll" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>工资列表</title>
    <script src="../../../js/grid.js"></script>
</head>
<body>
    <h3>工资列表</h3>
    <div id="grid"></div>
    <script>
        Grid({
            url: 'SOLLAZO_Payroll_Dataview.aspx',
            columns: [{ field: 'p_eid', title: '姓名', sort: false }, { field: 'e_number', title: '身份证号码', sort: false },
                      { field: 'p_month', title: '月份' }, { field: 'p_yingfagongzi', title: '应发工资小计' }, { field: 'p_gangweigongzi', title: '岗位工资' }, { field: 'p_xinjigongzi', title: '薪级工资' }, { field: 'p_gaodinggognzi', title: '高定工资' }, { field: 'p_baoliudiqubutie', title: '保留地区补贴' }, { field: 'p_baoliudiqubutieliue', title: '保留地区补贴保留额' }, { field: 'p_guojiajiankubianyuandiqujintie', title: '国家艰苦边远地区津贴' }, { field: 'p_gangweijintie', title: '岗位津贴' }, { field: 'p_narujixiaogongzidehuogongzi', title: '纳入绩效工资的活工资' }, { field: 'p_jixiaogognzi', title: '绩效工资' }, { field: 'p_bufagongzi', title: '补发工资' }, { field: 'p_gerenjibenyiliaobaoxian', title: '（个人）基本医疗保险' }, { field: 'p_shiyedanweishiyebaoxian', title: '（个人）事业单位失业保险' }, { field: 'p_dabingyiliaojiuzhujin', title: '（个人）大病医疗救助金' }, { field: 'p_zhufanggongjijin', title: '（个人）住房公积金' }, { field: 'p_gerensuodeshuei', title: '个人所得税' }, { field: 'p_daikou1', title: '代扣1' }, { field: 'p_daikou2', title: '代扣2' }, { field: 'p_yingfazongeheji', title: '应发总额合计' }, { field: 'p_shifazongeheji', title: '实发总额合计' },
                      { field: 'p_cdate', title: '创建时间' }],
            filters: [{ name: 'e_name', title: '姓名' }, { name: 'e_number', title: '身份证号码' },
                      { name: 'p_month', title: '月份(yyyy-MM)' }, { name: 'p_cdate', title: '创建日期(yyyy-MM-dd)' }],
            edit: 'SOLLAZO_Payroll_Edit.aspx', del: 'SOLLAZO_Payroll_Delete.aspx',
            importUrl: 'SOLLAZO_Payroll_Import.aspx', importKey: 'p_importKey'
        });
    </script>
</body>
</html>
