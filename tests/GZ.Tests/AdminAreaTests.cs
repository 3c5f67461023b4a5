using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Xunit;

namespace GZ.Tests
{
    [Collection("app")]
    public class AdminAreaTests
    {
        /// <summary>
        /// Inserts an admin that may sign in, with a_isAdmin 0, straight into the table. The
        /// password is stored encrypted with the app's key, the form the sign-in page accepts,
        /// since the tests then sign in with it.
        /// </summary>
        static void AddAdmin(string user, string password)
        {
            AppFixture.Scalar("INSERT INTO SOLLAZO_Admin (a_id, a_user, a_pass, a_name, a_islogin, a_isAdmin) VALUES (@id, @u, @p, @n, 1, 0)",
                new SqlParameter("@id", Guid.NewGuid()), new SqlParameter("@u", user),
                new SqlParameter("@p", GZ_Common.EncryptString.Encrypt(password, GZ_Common.EncryptString.passKey)), new SqlParameter("@n", "管理员" + user));
        }

        [Theory]
        [InlineData("admin", "admin123", "SOLLAZO_Employee/SOLLAZO_Employee.aspx", "Panel1,Panel2,Panel3,Panel4")]
        [InlineData("gongzi", "gongzi123", "SOLLAZO_Payroll/SOLLAZO_Payroll.aspx", "Panel3")]
        [InlineData("jiaban", "jiaban123", "SOLLAZO_Overtime/SOLLAZO_Overtime.aspx", "Panel4")]
        public void StartPageFollowsTheRole(string user, string password, string list, string panels)
        {
            var client = new Client();
            string html = client.AdminSignIn(user, password);
            Assert.Equal("/GZ/index/index.aspx", client.Url.AbsolutePath);
            Assert.Contains("name=\"main\" src=\"/GZ/system/" + list + "\"", html);
            foreach (string panel in new[] { "Panel1", "Panel2", "Panel3", "Panel4" })
            {
                // Wrapping both sides in commas makes each match exact: ",Panel3," is found in
                // ",Panel3,", while a bare "Panel3" would also hit a longer name such as
                // "Panel30".
                if (("," + panels + ",").Contains("," + panel + ",")) Assert.Contains("id=\"" + panel + "\"", html);
                else Assert.DoesNotContain("id=\"" + panel + "\"", html);
            }
        }

        [Fact]
        public void StartPageSendsStrangersToSignIn()
        {
            var client = new Client();
            client.Get("GZ/index/index.aspx");
            Assert.Equal("/GZ/login/SysLogin.aspx", client.Url.AbsolutePath);
        }

        /// <summary>
        /// Both new-password fields get the same value, so only the name and old-password checks
        /// can refuse the change.
        /// </summary>
        static string Change(Client client, string oldName, string oldPassword, string newName, string newPassword)
        {
            return client.Post("GZ/index/UpdatePassword.aspx", new Dictionary<string, string> {
                { "oldName", oldName }, { "oldPassword", oldPassword }, { "newName", newName },
                { "newPassword", newPassword }, { "newPasswordTow", newPassword } });
        }

        [Fact]
        public void NameAndPasswordChange()
        {
            AddAdmin("change1", "old123");
            var client = new Client();
            client.AdminSignIn("change1", "old123");
            Assert.Equal("{\"state\":1}", Change(client, "change1", "old123", "change2", "new456"));

            // A new client has no cookies, so signing in again proves the stored name and password
            // changed, not just the session.
            var again = new Client();
            again.AdminSignIn("change2", "new456");
            Assert.Equal("/GZ/index/index.aspx", again.Url.AbsolutePath);
        }

        [Fact]
        public void ChangeRefusesAWrongOldPasswordATakenNameAndAMistypedPassword()
        {
            AddAdmin("change3", "old123");
            var client = new Client();
            client.AdminSignIn("change3", "old123");
            // Each refusal leaves the account as it was, which is why every later call still
            // passes change3 and old123.
            Assert.Equal("{\"state\":-1,\"msg\":\"用户名或密码错误！\"}", Change(client, "change3", "bad", "change4", "x"));
            Assert.Equal("{\"state\":-1,\"msg\":\"新用户名称已存在请重新填写！\"}", Change(client, "change3", "old123", "admin", "x"));
            Assert.Equal("{\"state\":-1,\"msg\":\"两次密码输入不一致！\"}", client.Post("GZ/index/UpdatePassword.aspx", new Dictionary<string, string> {
                { "oldName", "change3" }, { "oldPassword", "old123" }, { "newName", "change3" }, { "newPassword", "new1" }, { "newPasswordTow", "new2" } }));
        }

        [Fact]
        public void SignOut()
        {
            var client = new Client();
            client.AdminSignIn("admin", "admin123");
            client.Get("GZ/index/Exit.aspx");
            Assert.Equal("/GZ/login/SysLogin.aspx", client.Url.AbsolutePath);
            // Index must still send the client to sign-in after Exit; this shows the session
            // ended, not just that one redirect happened.
            client.Get("GZ/index/index.aspx");
            Assert.Equal("/GZ/login/SysLogin.aspx", client.Url.AbsolutePath);
        }
    }
}
