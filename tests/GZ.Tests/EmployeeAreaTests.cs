/*
 * Drives the employee-facing pages under GZ/client: sign-in by ID number and password, the
 * verification code, the sign-in switch, the monthly query, password change and sign-out. Staff
 * and data are set up by an admin Client through EmployeeTests.Add, PayrollTests.Import and
 * OvertimeTests.Add. A fresh Client with no session then acts as the employee. Landing on
 * Query.aspx counts as signed in, and staying on Login.aspx counts as refused.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace GZ.Tests
{
    [Collection("app")]
    public class EmployeeAreaTests
    {

        [Fact]
        public void EmployeeSignsInWithIdNumberAndPassword()
        {
            // The number from IdNumber serves as both the employee's ID number and the login name.
            string number = AppFixture.IdNumber("3201");
            EmployeeTests.Add(Client.Admin(), "登录员", number, "mypw");
            var employee = new Client();
            employee.EmployeeSignIn(number, "mypw");
            Assert.Equal("/GZ/client/Query.aspx", employee.Url.AbsolutePath);
        }

        [Fact]
        public void WrongCaptchaIsRefused()
        {
            var employee = new Client();
            employee.Get("GZ/client/Login.aspx");
            // The code image is requested before posting, as the sign-in form expects. QQQQ is
            // then expected to be refused.
            employee.GetBytes("GZ/login/validCode.aspx");
            employee.Submit(new Dictionary<string, string> { { "txtUsername", "x" }, { "txtPassword", "y" }, { "txtValidCode", "QQQQ" } }, "btnSubmit");
            Assert.Contains("验证码输入不正确！", employee.Html);
        }

        [Fact]
        public void BarredEmployeeIsRefused()
        {
            string number = AppFixture.IdNumber("3201");
            // Passing false leaves the sign-in checkbox unposted, so this employee is stored as
            // barred.
            EmployeeTests.Add(Client.Admin(), "禁止员", number, "pw", false);
            var employee = new Client();
            employee.EmployeeSignIn(number, "pw");
            Assert.Contains("当前员工已被禁止登录！", employee.Html);
            Assert.EndsWith("Login.aspx", employee.Url.AbsolutePath);
        }

        [Fact]
        public void QueryShowsTheMonthsSheetsOrSaysThereAreNone()
        {
            var admin = Client.Admin();
            string number = AppFixture.IdNumber("3201");
            string eid = EmployeeTests.Add(admin, "查询员", number, "pw");
            // The payroll workbook gives the first person yingfagongzi 1000.25 and shifazongeheji
            // 1019.25. Sheet gives heji 8.5, which is shown as 8.50.
            PayrollTests.Import(admin, "2026-01", false, new[] { "查询员", number });
            OvertimeTests.Add(admin, OvertimeTests.Sheet("查询员", eid, "2026-01"));

            var employee = new Client();
            employee.EmployeeSignIn(number, "pw");
            // txtQuery is the name of the button that posts the month.
            employee.Submit(new Dictionary<string, string> { { "txtMonth", "2026-01" } }, "txtQuery");
            Assert.Equal("查询员", employee.Field("ddlp_eid"));
            Assert.Equal("2026-01", employee.Field("txtp_month"));
            Assert.Equal("1000.25", employee.Field("txtp_yingfagongzi"));
            Assert.Equal("1019.25", employee.Field("txtp_shifazongeheji"));
            Assert.Equal("8.50", employee.Field("txto_heji"));
            Assert.DoesNotContain("没有对应的", employee.Html);

            // Month 13 fails the format check. The empty month 2026-02 yields two no-data
            // messages, one for pay and one for overtime, and the pay fields are gone, so Field
            // returns null.
            employee.Submit(new Dictionary<string, string> { { "txtMonth", "2026-13" } }, "txtQuery");
            Assert.Contains("错误！月份无效的格式！", employee.Html);
            employee.Submit(new Dictionary<string, string> { { "txtMonth", "2026-02" } }, "txtQuery");
            Assert.Contains("2026-02 没有对应的工资信息", employee.Html);
            Assert.Contains("2026-02 没有对应的加班信息", employee.Html);
            Assert.Null(employee.Field("txtp_yingfagongzi"));
        }

        [Fact]
        public void PasswordChange()
        {
            string number = AppFixture.IdNumber("3201");
            EmployeeTests.Add(Client.Admin(), "改密员", number, "old");
            var employee = new Client();
            employee.EmployeeSignIn(number, "old");
            employee.Get("GZ/client/updatePass.aspx");
            // Mismatched entries are refused before anything changes.
            Assert.Contains("两次密码输入不一致！');", employee.Submit(new Dictionary<string, string> { { "txtPassword", "a1" }, { "txtPass2", "b2" } }, "btnSubmit"));
            Assert.Contains("已提交修改密码！", employee.Submit(new Dictionary<string, string> { { "txtPassword", "new9" }, { "txtPass2", "new9" } }, "btnSubmit"));

            // A new Client proves the changed password works for a fresh sign-in.
            var again = new Client();
            again.EmployeeSignIn(number, "new9");
            Assert.Equal("/GZ/client/Query.aspx", again.Url.AbsolutePath);
        }

        [Fact]
        public void SignOut()
        {
            string number = AppFixture.IdNumber("3201");
            EmployeeTests.Add(Client.Admin(), "退出员", number, "pw");
            var employee = new Client();
            employee.EmployeeSignIn(number, "pw");
            employee.Get("GZ/client/Exit.aspx");
            Assert.Equal("/GZ/client/Login.aspx", employee.Url.AbsolutePath);
            // After sign-out, the query page sends the client back to login.
            employee.Get("GZ/client/Query.aspx");
            Assert.Equal("/GZ/client/Login.aspx", employee.Url.AbsolutePath);
        }
    }
}
