/*
 * Tests the admin employee pages and provides Add, which other test classes call to create staff
 * who can sign in. Add creates a department named after the ID number through DepartmentTests and
 * posts the insert form with that department's key. It then finds the new employee by number on
 * the list page. Checks read the list JSON, and passwords are read straight from SOLLAZO_Employee
 * and compared with GZ_Common.EncryptString.Encrypt of the plain text, so the same input must give
 * the same stored text. Deleting an employee who has an overtime row is expected to be refused.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GZ.Tests
{
    [Collection("app")]
    public class EmployeeTests
    {
        const string Folder = "GZ/system/SOLLAZO_Employee/";

        /// <summary>Adds a department and an employee in it through the pages; returns the employee's key.</summary>
        public static string Add(Client client, string name, string number, string password, bool canSignIn = true)
        {
            // One department per employee, named from the unique ID number, keeps Key's name
            // lookup on a single match.
            string department = "部门" + number;
            DepartmentTests.Add(client, department);
            string did = DepartmentTests.Key(client, department);
            client.Get(Folder + "SOLLAZO_Employee_Insert.aspx");
            // e_user is set to the ID number, which is what employee sign-in in EmployeeAreaTests
            // passes as the login name.
            var fields = new Dictionary<string, string> { { "ddle_did", did }, { "txte_name", name }, { "txte_number", number },
                { "txte_user", number }, { "txte_pass", password }, { "txte_sex", "女" }, { "txte_note", "" } };
            // A checkbox is posted only when ticked, so leaving the key out stores the employee as
            // barred.
            if (canSignIn) fields["chke_islogin"] = "on";
            client.Submit(fields, "btnClose");
            // Row uses Single, so it throws unless exactly one employee has this number.
            return (string)Row(client, number)["id"];
        }

        static JObject List(Client client, string filter)
        {
            return client.Json(Folder + "SOLLAZO_Employee_Dataview.aspx?rows=10&page=1&" + filter);
        }

        static string Password(string number)
        {
            // Reads the stored value from the table because the list JSON leaves e_pass out.
            return (string)AppFixture.Scalar("SELECT e_pass FROM SOLLAZO_Employee WHERE e_number = @n", new SqlParameter("@n", number));
        }

        static JToken Row(Client client, string number)
        {
            return List(client, "e_number=" + number)["rows"].Single();
        }


        [Fact]
        public void AddedEmployeeIsListedWithItsDepartment()
        {
            var client = Client.Admin();
            // The name takes the ID number from index 10 on, so it differs between tests.
            // Substring throws if the number is shorter than 10 characters.
            string number = AppFixture.IdNumber("4401"), name = "张" + number.Substring(10);
            Add(client, name, number, "pw1");
            JToken row = List(client, "e_name=" + Uri.EscapeDataString(name))["rows"].Single();
            // In the list, e_did carries the department's name, not its key.
            Assert.Equal("部门" + number, (string)row["e_did"]);
            Assert.Equal(number, (string)row["e_number"]);
            Assert.Equal("女", (string)row["e_sex"]);
            // e_islogin comes back as the text True or False.
            Assert.Equal("True", (string)row["e_islogin"]);
            Assert.Null(row["e_pass"]);
            // The stored password must equal the plain text encrypted with passKey.
            Assert.Equal(GZ_Common.EncryptString.Encrypt("pw1", GZ_Common.EncryptString.passKey), Password(number));
        }

        [Fact]
        public void NameOverFiftyCharactersSavesNothing()
        {
            var client = Client.Admin();
            string number = AppFixture.IdNumber("4401");
            client.Get(Folder + "SOLLAZO_Employee_Insert.aspx");
            // 51 characters is one more than the limit named in the expected message. The count by
            // number then shows that nothing was stored.
            client.Submit(new Dictionary<string, string> { { "ddle_did", "" }, { "txte_name", new string('名', 51) },
                { "txte_number", number }, { "txte_user", "u" }, { "txte_pass", "p" }, { "txte_sex", "" }, { "txte_note", "" } }, "btnClose");
            Assert.Contains("姓名最多只能填写50个字符！", client.Html);
            Assert.Equal(0, (int)AppFixture.Scalar("SELECT COUNT(*) FROM SOLLAZO_Employee WHERE e_number = @n", new SqlParameter("@n", number)));
        }

        [Fact]
        public void EditKeepsABlankPasswordAndReplacesANewOne()
        {
            var client = Client.Admin();
            string number = AppFixture.IdNumber("4401");
            string key = Add(client, "李四", number, "old1");
            string stored = Password(number);
            var fields = new Dictionary<string, string> { { "txte_name", "李四改" }, { "txte_number", number }, { "txte_user", number },
                { "txte_pass", "" }, { "txte_pass2", "" }, { "chke_islogin", "on" }, { "txte_sex", "男" }, { "txte_note", "改" } };
            client.Get(Folder + "SOLLAZO_Employee_Edit.aspx?id=" + key);
            Assert.Contains("window.close();window.opener.reload();", client.Submit(fields, "btnSubmit"));
            JToken row = Row(client, number);
            Assert.Equal("李四改", (string)row["e_name"]);
            // Compared with the value read before the edit, so the blank fields changed nothing.
            Assert.Equal(stored, Password(number));

            // Both password boxes get the same new value. The edit page is loaded again so the
            // second post starts from a fresh form.
            fields["txte_pass"] = fields["txte_pass2"] = "new2";
            client.Get(Folder + "SOLLAZO_Employee_Edit.aspx?id=" + key);
            client.Submit(fields, "btnSubmit");
            Assert.Equal(GZ_Common.EncryptString.Encrypt("new2", GZ_Common.EncryptString.passKey), Password(number));
        }

        [Fact]
        public void SetShowTurnsSignInOffAndOn()
        {
            var client = Client.Admin();
            string number = AppFixture.IdNumber("4401");
            string key = Add(client, "王五", number, "pw");
            // setShow changes one flag for one key. column names the flag and show gives its new
            // value.
            Assert.Equal(1, (int)client.Json(Folder + "SOLLAZO_Employee_setShow.aspx?id=" + key + "&show=false&column=e_islogin")["state"]);
            Assert.Equal("False", (string)Row(client, number)["e_islogin"]);
            client.Get(Folder + "SOLLAZO_Employee_setShow.aspx?id=" + key + "&show=true&column=e_islogin");
            Assert.Equal("True", (string)Row(client, number)["e_islogin"]);
        }

        [Fact]
        public void DeleteByKeyAndListButNotWithASheet()
        {
            var client = Client.Admin();
            // ToArray runs Add four times in order. Each employee gets a new ID number and its own
            // department.
            string[] keys = Enumerable.Range(0, 4).Select(i => Add(client, "删" + i, AppFixture.IdNumber("4401"), "pw")).ToArray();
            // Only the fourth employee gets an overtime row, inserted straight into
            // SOLLAZO_Overtime.
            AppFixture.Scalar("INSERT INTO SOLLAZO_Overtime (o_id, o_eid, o_month) VALUES (@o, @e, '2026-01-01 00:00:00.000')",
                new SqlParameter("@o", Guid.NewGuid()), new SqlParameter("@e", new Guid(keys[3])));
            Assert.Equal(1, (int)client.Json(Folder + "SOLLAZO_Employee_Delete.aspx?deleteKey=" + keys[0])["state"]);
            JObject list = client.Json(Folder + "SOLLAZO_Employee_Delete.aspx?deleteList=" + keys[1] + "," + keys[2]);
            Assert.Equal(2, (int)list["data"]);
            // The fourth delete is refused with -1 because that employee has an overtime row.
            Assert.Equal(-1, (int)client.Json(Folder + "SOLLAZO_Employee_Delete.aspx?deleteKey=" + keys[3])["state"]);
            // Of the four employees, only the one with overtime should remain, so the count is 1.
            Assert.Equal(1, (int)AppFixture.Scalar("SELECT COUNT(*) FROM SOLLAZO_Employee WHERE e_id IN (@a, @b, @c, @d)",
                new SqlParameter("@a", new Guid(keys[0])), new SqlParameter("@b", new Guid(keys[1])),
                new SqlParameter("@c", new Guid(keys[2])), new SqlParameter("@d", new Guid(keys[3]))));
        }
    }
}
