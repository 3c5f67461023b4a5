<%@ Page Language="C#" AutoEventWireup="true" Inherits="GZ_client_Query" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>工资和加班费查询</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>工资和加班费查询</h3>
    <p>月份：<asp:TextBox ID="txtMonth" runat="server" placeholder="yyyy-MM" />
        <asp:Button ID="txtQuery" runat="server" Text="查询" OnClick="txtQuery_Click" />
        <a href="updatePass.aspx">修改密码</a> <a href="Exit.aspx">退出</a></p>
    <asp:Panel ID="PanelPayroll" runat="server" Visible="false">
        <h4>工资</h4>
        <table>
            <tr><td>姓名</td><td><asp:TextBox ID="ddlp_eid" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>月份</td><td><asp:TextBox ID="txtp_month" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>应发工资小计</td><td><asp:TextBox ID="txtp_yingfagongzi" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>岗位工资</td><td><asp:TextBox ID="txtp_gangweigongzi" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>薪级工资</td><td><asp:TextBox ID="txtp_xinjigongzi" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>高定工资</td><td><asp:TextBox ID="txtp_gaodinggognzi" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>保留地区补贴</td><td><asp:TextBox ID="txtp_baoliudiqubutie" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>保留地区补贴保留额</td><td><asp:TextBox ID="txtp_baoliudiqubutieliue" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>国家艰苦边远地区津贴</td><td><asp:TextBox ID="txtp_guojiajiankubianyuandiqujintie" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>岗位津贴</td><td><asp:TextBox ID="txtp_gangweijintie" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>纳入绩效工资的活工资</td><td><asp:TextBox ID="txtp_narujixiaogongzidehuogongzi" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>绩效工资</td><td><asp:TextBox ID="txtp_jixiaogognzi" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>补发工资</td><td><asp:TextBox ID="txtp_bufagongzi" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>（个人）基本医疗保险</td><td><asp:TextBox ID="txtp_gerenjibenyiliaobaoxian" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>（个人）事业单位失业保险</td><td><asp:TextBox ID="txtp_shiyedanweishiyebaoxian" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>（个人）大病医疗救助金</td><td><asp:TextBox ID="txtp_dabingyiliaojiuzhujin" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>（个人）住房公积金</td><td><asp:TextBox ID="txtp_zhufanggongjijin" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>个人所得税</td><td><asp:TextBox ID="txtp_gerensuodeshuei" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>代扣1</td><td><asp:TextBox ID="txtp_daikou1" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>代扣2</td><td><asp:TextBox ID="txtp_daikou2" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>应发总额合计</td><td><asp:TextBox ID="txtp_yingfazongeheji" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>实发总额合计</td><td><asp:TextBox ID="txtp_shifazongeheji" runat="server" ReadOnly="true" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="PanelPayrollEmpty" runat="server" Visible="false"><p><asp:Label ID="labPayroll" runat="server" /></p></asp:Panel>
    <asp:Panel ID="PanelOvertime" runat="server" Visible="false">
        <h4>加班费</h4>
        <table>
            <tr><td>姓名</td><td><asp:TextBox ID="ddlo_eid" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>月份</td><td><asp:TextBox ID="txto_month" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>职务津贴</td><td><asp:TextBox ID="txto_zhiwujintie" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>行政</td><td><asp:TextBox ID="txto_xingzheng" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>课时结构费</td><td><asp:TextBox ID="txto_keshijiegou" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>超课时费</td><td><asp:TextBox ID="txto_caokeshifei" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>早读费</td><td><asp:TextBox ID="txto_zaodufei" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>晚自习费</td><td><asp:TextBox ID="txto_wanzixi" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>考勤</td><td><asp:TextBox ID="txto_kaoqing" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>考勤备注</td><td><asp:TextBox ID="txto_kaoqingbeizhu" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>合计</td><td><asp:TextBox ID="txto_heji" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>备用字段1</td><td><asp:TextBox ID="txto_by1" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>备用字段2</td><td><asp:TextBox ID="txto_by2" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>备用字段3</td><td><asp:TextBox ID="txto_by3" runat="server" ReadOnly="true" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="PanelOvertimeEmpty" runat="server" Visible="false"><p><asp:Label ID="labOvertime" runat="server" /></p></asp:Panel>
    </form>
</body>
</html>
