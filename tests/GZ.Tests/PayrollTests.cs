/*
 * Tests the admin payroll pages: importing monthly sheets from an .xls workbook built in memory
 * with NPOI, listing them, editing one, and deleting. Import, also used by EmployeeAreaTests,
 * loads the import page, posts the month, an optional cbNewAdd flag and the workbook, and returns
 * the reply. List reads the JSON list page filtered by import key, month or ID number. Editing
 * reads the current form values back through EditFields, so the edit page must be loaded first. An
 * edit that would give an employee a second sheet for a month that is already taken is expected to
 * be refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using Xunit;

namespace GZ.Tests
{
    [Collection("app")]
    public class PayrollTests
    {
        const string Folder = "GZ/system/SOLLAZO_Payroll/";
        /// <summary>
        /// Field suffixes in the same order as Headers: index i of one names the same amount as
        /// index i of the other. The amount formula in Workbook relies on this.
        /// </summary>
        public static readonly string[] Fields = { "yingfagongzi", "gangweigongzi", "xinjigongzi", "gaodinggognzi", "baoliudiqubutie",
            "baoliudiqubutieliue", "guojiajiankubianyuandiqujintie", "gangweijintie", "narujixiaogongzidehuogongzi", "jixiaogognzi",
            "bufagongzi", "gerenjibenyiliaobaoxian", "shiyedanweishiyebaoxian", "dabingyiliaojiuzhujin", "zhufanggongjijin",
            "gerensuodeshuei", "daikou1", "daikou2", "yingfazongeheji", "shifazongeheji" };
        static readonly string[] Headers = { "应发工资小计", "岗位工资", "薪级工资", "高定工资", "保留地区补贴", "保留地区补贴保留额",
            "国家艰苦边远地区津贴", "岗位津贴", "纳入绩效工资的活工资", "绩效工资", "补发工资", "（个人）基本医疗保险",
            "（个人）事业单位失业保险", "（个人）大病医疗救助金", "（个人）住房公积金", "个人所得税", "代扣1", "代扣2", "应发总额合计", "实发总额合计" };

        /// <summary>A .xls payroll: title, a blank row, the header, a row that is skipped, the people, a total row that is skipped.</summary>
        static byte[] Workbook(params string[][] people)
        {
            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet("工资");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("工资表");
            var header = sheet.CreateRow(2);
            header.CreateCell(0).SetCellValue("账号");
            header.CreateCell(1).SetCellValue("姓名");
            header.CreateCell(2).SetCellValue("身份证");
            // Columns 0 to 2 hold account, name and ID number, so the twenty amounts start at
            // column 3.
            for (int i = 0; i < Headers.Length; i++) header.CreateCell(i + 3).SetCellValue(Headers[i]);
            sheet.CreateRow(3).CreateCell(0).SetCellValue("单位：元");
            for (int r = 0; r < people.Length; r++)
            {
                var row = sheet.CreateRow(r + 4);
                row.CreateCell(0).SetCellValue("6222" + r);
                row.CreateCell(1).SetCellValue(people[r][0]);
                row.CreateCell(2).SetCellValue(people[r][1]);
                // The amount in column i+3 is 1000 × (r+1) + i + 0.25. The first person gets
                // 1000.25 for yingfagongzi (i = 0) and 1019.25 for shifazongeheji (i = 19), and
                // the second gets 2000.25 and 2019.25.
                for (int i = 0; i < Headers.Length; i++) row.CreateCell(i + 3).SetCellValue(1000 * (r + 1) + i + 0.25);
            }
            sheet.CreateRow(people.Length + 4).CreateCell(0).SetCellValue("合计");
            var ms = new MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }

        public static string Import(Client admin, string month, bool newAdd, params string[][] people)
        {
            admin.Get(Folder + "SOLLAZO_Payroll_Import.aspx");
            var fields = new Dictionary<string, string> { { "txtMonth", month } };
            // A ticked cbNewAdd lets the import create employees it cannot find.
            if (newAdd) fields["cbNewAdd"] = "on";
            return admin.SubmitFile(fields, "payroll.xls", Workbook(people), "btnUpload");
        }

        static JObject List(Client client, string filter)
        {
            return client.Json(Folder + "SOLLAZO_Payroll_Dataview.aspx?rows=10&page=1&" + filter);
        }


        [Fact]
        public void ImportListsTheSheetsUnderTheirKeyAndMonth()
        {
            var admin = Client.Admin();
            string n1 = AppFixture.IdNumber("6101"), n2 = AppFixture.IdNumber("6101");
            EmployeeTests.Add(admin, "工一", n1, "pw");
            EmployeeTests.Add(admin, "工二", n2, "pw");
            string html = Import(admin, "2025-09", false, new[] { "工一", n1 }, new[] { "工二", n2 });
            Assert.Contains("已导入 2025-09 工资！", html);
            // The batch key is read from the reloadImport call in the reply, as for overtime.
            string key = Regex.Match(html, @"reloadImport\('([0-9a-f-]{36})'\)").Groups[1].Value;
            JToken[] rows = List(admin, "p_importKey=" + key)["rows"].ToArray();
            Assert.Equal(new[] { "工一", "工二" }, rows.Select(r => (string)r["p_eid"]).ToArray());
            Assert.Equal("1000.25", (string)rows[0]["p_yingfagongzi"]);
            Assert.Equal("2019.25", (string)rows[1]["p_shifazongeheji"]);
            // Filtering by month finds this employee's 2025-09 row but none for 2025-10.
            Assert.Equal(1, (int)List(admin, "p_month=2025-09&e_number=" + n2)["total"]);
            Assert.Equal(0, (int)List(admin, "p_month=2025-10&e_number=" + n2)["total"]);
        }

        [Fact]
        public void ImportAddsAStrangerWhenAsked()
        {
            var admin = Client.Admin();
            string number = AppFixture.IdNumber("6101");
            Import(admin, "2025-09", true, new[] { "新人", number });
            JToken employee = admin.Json("GZ/system/SOLLAZO_Employee/SOLLAZO_Employee_Dataview.aspx?rows=10&page=1&e_number=" + number)["rows"].Single();
            // An employee created by the import is listed under the department name shown here.
            Assert.Equal("导入新增员工", (string)employee["e_did"]);
            Assert.Equal("新人", (string)employee["e_name"]);
            Assert.Equal(1, (int)List(admin, "e_number=" + number)["total"]);
        }

        [Fact]
        public void ImportWithAStrangerOrABadMonthKeepsNothingOtherwise()
        {
            var admin = Client.Admin();
            string n1 = AppFixture.IdNumber("6101"), stranger = AppFixture.IdNumber("6101");
            EmployeeTests.Add(admin, "在册工", n1, "pw");
            Assert.Contains("错误！月份无效的格式！", Import(admin, "2025-13", false, new[] { "在册工", n1 }));
            // The stranger is not registered and cbNewAdd is off, so the error comes back, nothing
            // is kept for n1 and the stranger is not created.
            Assert.Contains("该员工在员工列表中不存在！", Import(admin, "2025-09", false, new[] { "在册工", n1 }, new[] { "陌生", stranger }));
            Assert.Equal(0, (int)List(admin, "e_number=" + n1)["total"]);
            Assert.Equal(0, (int)admin.Json("GZ/system/SOLLAZO_Employee/SOLLAZO_Employee_Dataview.aspx?rows=10&page=1&e_number=" + stranger)["total"]);
        }

        static Dictionary<string, string> EditFields(Client admin, string month)
        {
            // Copies the employee and every amount from the page the client last loaded, and takes
            // the month from the caller. Call it only after loading the edit page.
            var fields = new Dictionary<string, string> { { "ddlp_eid", admin.Field("ddlp_eid") }, { "txtp_month", month } };
            foreach (string f in Fields) fields["txtp_" + f] = admin.Field("txtp_" + f);
            return fields;
        }

        [Fact]
        public void EditChangesAmountsButNotIntoATakenMonth()
        {
            var admin = Client.Admin();
            string number = AppFixture.IdNumber("6101");
            EmployeeTests.Add(admin, "改工资", number, "pw");
            // Two months are imported so that 2025-11 is taken when the edit later tries to move
            // there.
            Import(admin, "2025-10", false, new[] { "改工资", number });
            Import(admin, "2025-11", false, new[] { "改工资", number });
            string id = (string)List(admin, "p_month=2025-10&e_number=" + number)["rows"][0]["id"];

            admin.Get(Folder + "SOLLAZO_Payroll_Edit.aspx?id=" + id);
            var fields = EditFields(admin, "2025-10");
            fields["txtp_gerensuodeshuei"] = "88.80";
            Assert.Contains("window.close();window.opener.reload();", admin.Submit(fields, "btnSubmit"));
            Assert.Equal("88.80", (string)List(admin, "p_month=2025-10&e_number=" + number)["rows"][0]["p_gerensuodeshuei"]);

            admin.Get(Folder + "SOLLAZO_Payroll_Edit.aspx?id=" + id);
            fields = EditFields(admin, "");
            // The blank month is refused first. The blank daikou2 is then saved as 0.00 on the
            // retry.
            fields["txtp_daikou2"] = "";
            Assert.Contains("错误！月份无效的格式！", admin.Submit(fields, "btnSubmit"));
            // The error reply still carries the form, so the same fields are posted again without
            // reloading.
            fields["txtp_month"] = "2025-10";
            Assert.Contains("window.close();window.opener.reload();", admin.Submit(fields, "btnSubmit"));
            Assert.Equal("0.00", (string)List(admin, "p_month=2025-10&e_number=" + number)["rows"][0]["p_daikou2"]);

            admin.Get(Folder + "SOLLAZO_Payroll_Edit.aspx?id=" + id);
            // Moving the 2025-10 sheet into 2025-11, which already has a row for this employee, is
            // refused, and the 2025-10 row is still there.
            Assert.Contains("错误！ 已该月份 该会员已存在工资信息！", admin.Submit(EditFields(admin, "2025-11"), "btnSubmit"));
            Assert.Equal(1, (int)List(admin, "p_month=2025-10&e_number=" + number)["total"]);
        }

        [Fact]
        public void DeleteByKeyAndList()
        {
            var admin = Client.Admin();
            string number = AppFixture.IdNumber("6101");
            EmployeeTests.Add(admin, "删工资", number, "pw");
            // Three imports, one for each month, give this employee three rows.
            foreach (string month in new[] { "2024-01", "2024-02", "2024-03" }) Import(admin, month, false, new[] { "删工资", number });
            string[] ids = List(admin, "e_number=" + number)["rows"].Select(r => (string)r["id"]).ToArray();
            Assert.Equal(1, (int)admin.Json(Folder + "SOLLAZO_Payroll_Delete.aspx?deleteKey=" + ids[0])["state"]);
            Assert.Equal(2, (int)admin.Json(Folder + "SOLLAZO_Payroll_Delete.aspx?deleteList=" + ids[1] + "," + ids[2])["data"]);
            Assert.Equal(0, (int)List(admin, "e_number=" + number)["total"]);
        }
    }
}
