/*
 * Exercises the department pages of the running app over HTTP through a signed-in admin Client.
 * Add posts the insert form, List reads a filtered page of the JSON list, and Key takes an id from
 * that list. EmployeeTests reuses Add and Key so that each employee gets its own department. Each
 * test tags its names with eight hex characters from a new Guid, so rows from other runs against
 * the same database stay out of its lookups. One case writes an employee row straight to the
 * database to block a delete.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GZ.Tests
{
    /// <summary>
    /// Shares the xUnit collection named app with the other test classes, so none of them run in
    /// parallel with each other.
    /// </summary>
    [Collection("app")]
    public class DepartmentTests
    {
        const string Folder = "GZ/system/SOLLAZO_Department/";

        /// <summary>
        /// The insert form is loaded first so Submit has a form to post. Returns the reply text,
        /// which callers search for the close-and-reload script or an error message.
        /// </summary>
        public static string Add(Client client, string name, string sort = "1", string note = "")
        {
            client.Get(Folder + "SOLLAZO_Department_Insert.aspx");
            return client.Submit(new Dictionary<string, string> { { "txtd_name", name }, { "txtd_sort", sort }, { "txtd_note", note } }, "btnClose");
        }

        static JObject List(Client client, string name, int rows = 10, int page = 1)
        {
            // The name is escaped because it carries Chinese characters. Tests that pass only the
            // tag get every department containing it, so the d_name filter is not an exact match.
            return client.Json(Folder + "SOLLAZO_Department_Dataview.aspx?rows=" + rows + "&page=" + page + "&d_name=" + Uri.EscapeDataString(name));
        }

        public static string Key(Client client, string name)
        {
            // Takes the first matching row, so the name must be unique. Indexing an empty rows
            // array throws.
            return (string)List(client, name)["rows"][0]["id"];
        }

        [Fact]
        public void AddedDepartmentsAreListedAndPagedInOrder()
        {
            var client = Client.Admin();
            // Guid "N" format is 32 hex digits; the first 8 are enough to keep this run's names
            // apart.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The first department gets sort 9 and a note. The reply must hold the
            // close-and-reload script.
            Assert.Contains("window.close();window.opener.reload('last');", Add(client, "一部" + tag, "9", "备注一"));
            Add(client, "二部" + tag, "1");
            JObject first = List(client, tag);
            Assert.Equal(2, (int)first["total"]);
            // The expected order puts 一部 (sort 9) before 二部 (sort 1), so the list is not in
            // ascending sort order.
            Assert.Equal(new[] { "一部" + tag, "二部" + tag }, first["rows"].Select(r => (string)r["d_name"]).ToArray());
            Assert.Equal("备注一", (string)first["rows"][0]["d_note"]);
            // One row per page, page 2: total still counts both rows, and the single row returned
            // is the second one.
            JObject second = List(client, tag, 1, 2);
            Assert.Equal(2, (int)second["total"]);
            Assert.Equal("二部" + tag, (string)second["rows"].Single()["d_name"]);
        }

        [Fact]
        public void SortThatIsNotANumberSavesNothing()
        {
            var client = Client.Admin();
            string name = "坏排序" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // "abc" cannot be read as a number, so the error text comes back. The list check below
            // confirms that no row was stored.
            Assert.Contains("错误！排序无效的数值格式！", Add(client, name, "abc"));
            Assert.Equal(0, (int)List(client, name)["total"]);
        }

        [Fact]
        public void EditChangesNameSortAndNote()
        {
            var client = Client.Admin();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Add(client, "旧名" + tag, "3", "旧备注");
            // Opens the edit page for the key found by the old name. Its HTML must show the old
            // note before the new values are posted.
            client.Get(Folder + "SOLLAZO_Department_Edit.aspx?id=" + Key(client, "旧名" + tag));
            Assert.Contains("旧备注", client.Html);
            Assert.Contains("window.close();window.opener.reload();", client.Submit(new Dictionary<string, string> {
                { "txtd_name", "新名" + tag }, { "txtd_sort", "7" }, { "txtd_note", "新备注" } }, "btnSubmit"));
            // The lookup by tag alone finds the row under its new name, and Single proves no
            // second row was created.
            JToken row = List(client, tag)["rows"].Single();
            Assert.Equal("新名" + tag, (string)row["d_name"]);
            Assert.Equal("7", (string)row["d_sort"]);
            Assert.Equal("新备注", (string)row["d_note"]);
        }

        [Fact]
        public void DeleteByKeyAndByList()
        {
            var client = Client.Admin();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // All three departments share the tag, so one list call returns all three keys.
            foreach (string n in new[] { "删一", "删二", "删三" }) Add(client, n + tag);
            string[] keys = List(client, tag)["rows"].Select(r => (string)r["id"]).ToArray();
            Assert.Equal(1, (int)client.Json(Folder + "SOLLAZO_Department_Delete.aspx?deleteKey=" + keys[0])["state"]);
            // deleteList takes comma-separated keys. data reports how many were removed, here 2.
            JObject list = client.Json(Folder + "SOLLAZO_Department_Delete.aspx?deleteList=" + keys[1] + "," + keys[2]);
            Assert.Equal(1, (int)list["state"]);
            Assert.Equal(2, (int)list["data"]);
            Assert.Equal(0, (int)List(client, tag)["total"]);
        }

        [Fact]
        public void DepartmentWithAnEmployeeIsKept()
        {
            var client = Client.Admin();
            string name = "有员工" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Add(client, name);
            string key = Key(client, name);
            // The employee row goes straight into the table with e_did set to the department key.
            // new Guid throws if the key is not GUID text.
            AppFixture.Scalar("INSERT INTO SOLLAZO_Employee (e_id, e_did, e_name) VALUES (@e, @d, @n)",
                new SqlParameter("@e", Guid.NewGuid()), new SqlParameter("@d", new Guid(key)), new SqlParameter("@n", "员工"));
            // A state of -1 means the delete was refused. The list that follows shows the
            // department is still there.
            Assert.Equal(-1, (int)client.Json(Folder + "SOLLAZO_Department_Delete.aspx?deleteKey=" + key)["state"]);
            Assert.Equal(1, (int)List(client, name)["total"]);
        }
    }
}
