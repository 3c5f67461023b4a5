/*
 * Tests the admin overtime pages: adding a sheet by form, editing, deleting, and importing many
 * sheets from an .xlsx workbook built in memory with NPOI. Sheet builds the form fields with fixed
 * amounts, Add posts them, and List reads the JSON list page filtered by month, name, ID number or
 * import key. Each test first creates its own employee through EmployeeTests.Add, so lookups by ID
 * number see only that test's rows. Import posts the workbook with a month and returns the reply,
 * and the batch key is read from that reply with a regular expression.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using NPOI.XSSF.UserModel;
using Xunit;

namespace GZ.Tests
{
    [Collection("app")]
    public class OvertimeTests
    {
        const string Folder = "GZ/system/SOLLAZO_Overtime/";
        /// <summary>
        /// Order matters. Sheet gives the amount at index i the value i+1 plus .5, so zhiwujintie
        /// (index 0) is 1.5 and heji (index 7) is 8.5. The list shows these as 1.50 and 8.50.
        /// </summary>
        static readonly string[] Amounts = { "zhiwujintie", "xingzheng", "keshijiegou", "caokeshifei", "zaodufei", "wanzixi", "kaoqing", "heji", "by1", "by2" };

        public static Dictionary<string, string> Sheet(string name, string eid, string month)
        {
            // ddlo_eid carries the employee's name and hfo_eid carries the key. Tests for a bad
            // amount or month overwrite single entries of the returned dictionary.
            var fields = new Dictionary<string, string> { { "ddlo_eid", name }, { "hfo_eid", eid }, { "txto_month", month },
                { "txto_kaoqingbeizhu", "全勤" }, { "txto_by3", "" } };
            for (int i = 0; i < Amounts.Length; i++) fields["txto_" + Amounts[i]] = (i + 1) + ".5";
            return fields;
        }

        public static string Add(Client client, Dictionary<string, string> sheet)
        {
            // The insert page is reloaded on every call, so the same dictionary can be posted
            // again after a failed attempt.
            client.Get(Folder + "SOLLAZO_Overtime_Insert.aspx");
            return client.Submit(sheet, "btnClose");
        }

        static JObject List(Client client, string filter)
        {
            return client.Json(Folder + "SOLLAZO_Overtime_Dataview.aspx?rows=10&page=1&" + filter);
        }


        [Fact]
        public void AddedSheetIsListedAndShownToTheEmployee()
        {
            var admin = Client.Admin();
            // The name takes the ID number from index 12 on, to keep it distinct.
            string number = AppFixture.IdNumber("5301"), name = "加" + number.Substring(12);
            string eid = EmployeeTests.Add(admin, name, number, "pw");
            Assert.Contains("window.close();window.opener.reload('last');", Add(admin, Sheet(name, eid, "2025-03")));
            JToken row = List(admin, "o_month=2025-03&e_name=" + Uri.EscapeDataString(name))["rows"].Single();
            // o_eid in the list shows the employee's name, and e_number comes with the row.
            Assert.Equal(name, (string)row["o_eid"]);
            Assert.Equal(number, (string)row["e_number"]);
            Assert.Equal("2025-03", (string)row["o_month"]);
            Assert.Equal("1.50", (string)row["o_zhiwujintie"]);
            Assert.Equal("8.50", (string)row["o_heji"]);
            Assert.Equal("全勤", (string)row["o_kaoqingbeizhu"]);

            // The same sheet must appear on the employee's own query page for that month.
            var employee = new Client();
            employee.EmployeeSignIn(number, "pw");
            employee.Submit(new Dictionary<string, string> { { "txtMonth", "2025-03" } }, "txtQuery");
            Assert.Equal("8.50", employee.Field("txto_heji"));
            Assert.Equal(name, employee.Field("ddlo_eid"));
        }

        [Fact]
        public void AmountThatIsNotANumberSavesNothing()
        {
            var admin = Client.Admin();
            string number = AppFixture.IdNumber("5301");
            string eid = EmployeeTests.Add(admin, "格式", number, "pw");
            var sheet = Sheet("格式", eid, "2025-04");
            // A non-numeric total makes the whole form fail, and listing by number then finds no
            // row.
            sheet["txto_heji"] = "八块";
            Assert.Contains("错误！合计无效的格式！", Add(admin, sheet));
            Assert.Equal(0, (int)List(admin, "e_number=" + number)["total"]);
        }

        [Fact]
        public void BlankAmountsSaveAsZeroButABadMonthSavesNothing()
        {
            var admin = Client.Admin();
            string number = AppFixture.IdNumber("5301");
            string eid = EmployeeTests.Add(admin, "空额", number, "pw");
            var sheet = Sheet("空额", eid, "2025-13");
            // Blank amounts are allowed, but with month 13 the post fails and nothing is stored.
            sheet["txto_heji"] = sheet["txto_kaoqing"] = "";
            Assert.Contains("错误！月份无效的格式！", Add(admin, sheet));
            Assert.Equal(0, (int)List(admin, "e_number=" + number)["total"]);
            // The same dictionary is retried with a valid month, and the blank amounts are then
            // stored as 0.00.
            sheet["txto_month"] = "2025-12";
            Assert.Contains("window.close();window.opener.reload('last');", Add(admin, sheet));
            JToken row = List(admin, "e_number=" + number)["rows"].Single();
            Assert.Equal("0.00", (string)row["o_heji"]);
            Assert.Equal("0.00", (string)row["o_kaoqing"]);
        }

        [Fact]
        public void EditChangesAmountsAndMonth()
        {
            var admin = Client.Admin();
            string number = AppFixture.IdNumber("5301");
            string eid = EmployeeTests.Add(admin, "改加班", number, "pw");
            Add(admin, Sheet("改加班", eid, "2025-05"));
            // Only one row exists for this employee, so the first row's id is its key.
            string id = (string)List(admin, "e_number=" + number)["rows"][0]["id"];
            admin.Get(Folder + "SOLLAZO_Overtime_Edit.aspx?id=" + id);
            // The edit moves the sheet from 2025-05 to 2025-06 and sets heji to 99.25.
            var sheet = Sheet("改加班", eid, "2025-06");
            sheet["txto_heji"] = "99.25";
            Assert.Contains("window.close();window.opener.reload();", admin.Submit(sheet, "btnSubmit"));
            JToken row = List(admin, "e_number=" + number)["rows"].Single();
            Assert.Equal("2025-06", (string)row["o_month"]);
            Assert.Equal("99.25", (string)row["o_heji"]);

            admin.Get(Folder + "SOLLAZO_Overtime_Edit.aspx?id=" + id);
            // A blank month is refused, and the stored month stays 2025-06.
            sheet["txto_month"] = "";
            Assert.Contains("错误！月份无效的格式！", admin.Submit(sheet, "btnSubmit"));
            Assert.Equal("2025-06", (string)List(admin, "e_number=" + number)["rows"][0]["o_month"]);
            admin.Get(Folder + "SOLLAZO_Overtime_Edit.aspx?id=" + id);
            sheet["txto_month"] = "2025-06";
            // A blank heji is saved as 0.00 on edit, just as on insert.
            sheet["txto_heji"] = "";
            Assert.Contains("window.close();window.opener.reload();", admin.Submit(sheet, "btnSubmit"));
            Assert.Equal("0.00", (string)List(admin, "e_number=" + number)["rows"][0]["o_heji"]);
        }

        [Fact]
        public void DeleteByKeyAndList()
        {
            var admin = Client.Admin();
            string number = AppFixture.IdNumber("5301");
            string eid = EmployeeTests.Add(admin, "删加班", number, "pw");
            // Three sheets for three months, all for one employee, so one list by number returns
            // all three ids.
            foreach (string month in new[] { "2025-01", "2025-02", "2025-03" }) Add(admin, Sheet("删加班", eid, month));
            string[] ids = List(admin, "e_number=" + number)["rows"].Select(r => (string)r["id"]).ToArray();
            Assert.Equal(1, (int)admin.Json(Folder + "SOLLAZO_Overtime_Delete.aspx?deleteKey=" + ids[0])["state"]);
            Assert.Equal(2, (int)admin.Json(Folder + "SOLLAZO_Overtime_Delete.aspx?deleteList=" + ids[1] + "," + ids[2])["data"]);
            Assert.Equal(0, (int)List(admin, "e_number=" + number)["total"]);
        }

        /// <summary>
        /// Builds a one-sheet .xlsx with the title in row 0, headers in row 1 and one row per
        /// person from row 2. Each person is given as name then ID number. Columns 2 to 8 get 10 ×
        /// (r+1) + column, so the first person has 12 in 职务津贴 and 18 in 考勤, and the second has 22
        /// and 28. Columns 11 to 13 get no cells.
        /// </summary>
        static byte[] Workbook(params string[][] people)
        {
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("加班费");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("加班费表");
            string[] headers = { "姓名", "身份证号码", "职务津贴", "行政", "课时结构费", "超课时费", "早读费", "晚自习费", "考勤",
                "考勤备注（文本）", "合计", "备用字段1（数值）", "备用字段2（数值）", "备用字段3（文本）" };
            var header = sheet.CreateRow(1);
            for (int i = 0; i < headers.Length; i++) header.CreateCell(i).SetCellValue(headers[i]);
            for (int r = 0; r < people.Length; r++)
            {
                var row = sheet.CreateRow(r + 2);
                row.CreateCell(0).SetCellValue(people[r][0]);
                row.CreateCell(1).SetCellValue(people[r][1]);
                for (int i = 2; i < 9; i++) row.CreateCell(i).SetCellValue(10 * (r + 1) + i);
                // Column 9 gets 备注 plus the person's index, so the second person has 备注1.
                row.CreateCell(9).SetCellValue("备注" + r);
                // Column 10 (合计) gets 100.75 × (r+1), which gives 100.75 and 201.50.
                row.CreateCell(10).SetCellValue(100.75 * (r + 1));
            }
            var ms = new MemoryStream();
            // Write puts the workbook into the stream, and ToArray returns the bytes for upload.
            book.Write(ms);
            return ms.ToArray();
        }

        static string Import(Client admin, string month, byte[] book)
        {
            admin.Get(Folder + "SOLLAZO_Overtime_Import.aspx");
            // Uploads the bytes as overtime.xlsx together with the month and returns the reply
            // text.
            return admin.SubmitFile(new Dictionary<string, string> { { "txtMonth", month } }, "overtime.xlsx", book, "btnUpload");
        }

        [Fact]
        public void ImportListsTheBatchUnderItsKey()
        {
            var admin = Client.Admin();
            string n1 = AppFixture.IdNumber("5301"), n2 = AppFixture.IdNumber("5301");
            EmployeeTests.Add(admin, "导一", n1, "pw");
            EmployeeTests.Add(admin, "导二", n2, "pw");
            string html = Import(admin, "2025-07", Workbook(new[] { "导一", n1 }, new[] { "导二", n2 }));
            // The reply calls reloadImport with the batch key, which is 36-character GUID text.
            string key = System.Text.RegularExpressions.Regex.Match(html, @"reloadImport\('([0-9a-f-]{36})'\)").Groups[1].Value;
            Assert.Contains("已导入 2025-07 加班费！", html);
            JToken[] rows = List(admin, "o_importKey=" + key)["rows"].ToArray();
            // The rows come back in the same order as in the workbook.
            Assert.Equal(new[] { "导一", "导二" }, rows.Select(r => (string)r["o_eid"]).ToArray());
            Assert.Equal(new[] { "12.00", "22.00" }, rows.Select(r => (string)r["o_zhiwujintie"]).ToArray());
            Assert.Equal(new[] { "18.00", "28.00" }, rows.Select(r => (string)r["o_kaoqing"]).ToArray());
            Assert.Equal(new[] { "100.75", "201.50" }, rows.Select(r => (string)r["o_heji"]).ToArray());
            Assert.Equal("备注1", (string)rows[1]["o_kaoqingbeizhu"]);
            Assert.All(rows, r => Assert.Equal("2025-07", (string)r["o_month"]));
        }

        [Fact]
        public void ImportWithAnUnknownEmployeeOrABadMonthKeepsNothing()
        {
            var admin = Client.Admin();
            string n1 = AppFixture.IdNumber("5301");
            EmployeeTests.Add(admin, "在册", n1, "pw");
            // Month 13 is refused for the whole import.
            Assert.Contains("错误！月份无效的格式！", Import(admin, "2025-13", Workbook(new[] { "在册", n1 })));
            // The second row names no known employee. The error comes back, and the first row,
            // whose employee exists, is not kept either.
            string html = Import(admin, "2025-08", Workbook(new[] { "在册", n1 }, new[] { "不在册", "000" }));
            Assert.Contains("该员工在员工列表中不存在！", html);
            Assert.Equal(0, (int)List(admin, "e_number=" + n1)["total"]);
        }
    }
}
