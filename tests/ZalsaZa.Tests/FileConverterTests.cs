/*
 * Builds a small old-format project as a SQLite file, runs the converter's forms on it and reads
 * the new project's zip entries as XML to check the converted values. The constructor writes
 * placeholder report and total templates under the executable's folder. Created and NewProject
 * record every folder and expected output path, so Dispose deletes them along with the temporary
 * folder. OldProject makes each table with the Table and Row helpers. RunForm runs a converter
 * form on its own STA thread with a message loop, closes any other window that opens there and
 * returns the texts of those windows. Entry and Child then walk the converted XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Data.DataAccess;
using FileConverter;
using Microsoft.Data.Sqlite;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// FileConverter's two jobs on a small old project database made here: the automatic conversion
    /// (FileAutoConvertForm, as FileConverter.exe and the main program run it) and the manual window.
    /// The converter reads its templates from the program folder, so these share it with other tests.
    /// </summary>
    [Collection("ProgramFolder")]
    public class FileConverterTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "FileConverterTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The folder of the running executable; the template folders are created beneath it and
        /// removed in Dispose.
        /// </summary>
        private readonly string m_appPath = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Folders are deleted recursively and other paths as files. File.Delete does not throw for
        /// a file that is missing, so output paths that were never written are harmless here.
        /// </summary>
        private readonly List<string> m_created = new List<string>();

        public FileConverterTests()
        {
            Directory.CreateDirectory(m_dir);
            // The template folders, named as ReportConvert and ConvertFeeTemplate name them.
            string reports = Created(m_appPath + "\\模板库\\报表模板\\清单报表\\清单预算");
            string totals = Created(m_appPath + "\\模板库\\总算模板\\配网\\清单计价");
            // The content is a placeholder; the first test only checks that this entry appears in
            // the new project.
            File.WriteAllText(Path.Combine(reports, "B01.grf"), "grf");
            // Two total templates are written, one for 预算 and one for 概算. The old project's STATE
            // is 预算, and the first test expects only the 预算 template in the output.
            File.WriteAllText(Path.Combine(totals, "总算表【预算】.tfee.binary"), "<TOTAL_BUDGET_TEMPLATE 名称=\"总算表\"/>");
            File.WriteAllText(Path.Combine(totals, "总算表【概算】.tfee.binary"), "<TOTAL_BUDGET_TEMPLATE 名称=\"总算表\"/>");
        }

        private string Created(string dir)
        {
            Directory.CreateDirectory(dir);
            m_created.Add(dir);
            return dir;
        }

        public void Dispose()
        {
            // m_dir goes first, so the output projects recorded under it are already gone when the
            // loop reaches them.
            Directory.Delete(m_dir, true);
            foreach (string path in m_created)
            {
                if (Directory.Exists(path)) Directory.Delete(path, true);
                else File.Delete(path);
            }
        }

        /// <summary>
        /// The new project of an old one in the test folder, where the converter writes it (joined with a backslash).
        /// </summary>
        private string NewProject(string name)
        {
            // The path is joined with a backslash to match the converter's output path, so the
            // asserted name is the same string.
            string path = m_dir + "\\" + name + ".ctpdbprj";
            // The path is recorded even when the test expects no file, as the failing conversions
            // do.
            m_created.Add(path);
            return path;
        }

        /// <summary>
        /// Creates an untyped table, which SQLite accepts, with every column quoted. It then
        /// inserts each row through the parameters $p0, $p1 and so on; a row shorter than the
        /// column list is padded with NULL.
        /// </summary>
        private static void Table(SqliteConnection connection, string name, string columns, params object[][] rows)
        {
            // The names are not trimmed, so a column list must contain no spaces.
            string[] names = columns.Split(',');
            SqliteCommand command = connection.CreateCommand();
            // Quoted: the old tables have columns named as SQL words (COVER.COLLATE).
            command.CommandText = "CREATE TABLE " + name + " (\"" + string.Join("\",\"", names) + "\")";
            command.ExecuteNonQuery();
            // For three columns this gives "VALUES ($p0,$p1,$p2)"; one command is reused for every
            // row.
            command.CommandText = "INSERT INTO " + name + " VALUES (" + string.Join(",", names.Select((c, i) => "$p" + i)) + ")";
            foreach (object[] row in rows)
            {
                // Each row adds the same parameter names again, so the previous row's parameters
                // must be cleared first.
                command.Parameters.Clear();
                // Values past the last column are ignored, and missing ones become DBNull.
                for (int i = 0; i < names.Length; i++) command.Parameters.AddWithValue("$p" + i, i < row.Length ? row[i] : DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        private static object[] Row(params object[] values) { return values; }

        /// <summary>
        /// An old bill-mode project with the tables the converter reads: a catalog 安装工程 / 架空线路
        /// holding one bill with a ration (and its labour), a main material and a characteristic,
        /// a component, and a collect-fee template.
        /// </summary>
        private string OldProject(string name)
        {
            string path = Path.Combine(m_dir, name);
            DbSQL.Close(); // sets up the SQLite library
            // With pooling off, the file is released when the connection is disposed, so the
            // converter can open it and Dispose can delete it.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
            {
                connection.Open();
                // The test later reads back 清单 as the project mode and 示例工程 as the project name
                // from this row.
                Table(connection, "EPPD_PROJECT_INFO", "WEAVE_TYPE,PROJECT_CODE,PROJECT_NAME,STORAGE_RATIO,SERVICE_RATIO,EQUIPMENT_TRANSIT,TAX,STATE,COMPUTE_STATE,MOUNTAIN_RATE,COUNTRY_RATE,HILL_RATE,ACCRUAL_SCALE,ACCRUAL_FUND,ACCRUAL_DATE,INTEREST_RATE",
                    Row("清单", "GC-01", "示例工程", "2", "1", "0.7", "9", "预算", "0", "10", "60", "30", "70", "0", "12", "4.9"));
                // Passing one object[] to the params object[][] argument makes a single row of
                // twenty equal values.
                Table(connection, "EPPD_B_BILL_ADJUST_MODULUS", "BUILD_MANPOWER,INSTALL_MANPOWER,BUILD_POWER_MATERIAL,BUILD_POWER_MACHINE,BUILD_TROLLY_WIRE_MATERIAL,BUILD_TROLLY_WIRE_MACHINE,BUILD_CABLE_MATERIAL,BUILD_CABLE_MACHINE,BUILD_COMMUNICATE_MATERIAL,BUILD_COMMUNICATE_MACHINE,BUILD_MONOMIAL_MATERIAL,BUILD_MONOMIAL_MACHINE,INSTALL_POWER_MATERIAL,INSTALL_POWER_MACHINE,INSTALL_TROLLY_WIRE_MATERIAL,INSTALL_TROLLY_WIRE_MACHINE,INSTALL_CABLE_MATERIAL,INSTALL_CABLE_MACHINE,INSTALL_COMMUNICATE_MATERIAL,INSTALL_COMMUNICATE_MACHINE",
                    Enumerable.Repeat<object>("1.05", 20).ToArray());
                // A table given no rows is created empty so that the converter finds every table
                // it reads.
                Table(connection, "EPPD_B_BILL_TRANSIT", "PROJECT_TYPE,TAXIS_POSITION");
                Table(connection, "EPPD_B_BILL_WEAVE_DEPICT", "PLAN_BASE,DYNAMIC_INVEST,STATIC_INVEST,PROJECT_THING,WEAVE_BASE,WEAVE_MEAN", Row("设计图纸"));
                // The cover's modification time is expected back as the 创建时间 item, as a
                // year-month-day string.
                Table(connection, "EPPD_B_BILL_COVER", "PROJECT_NAME,LAST_MODIFY_TIME,TOTAL_FUND,CONSTRUCT_FUND,OTHER_FUND,PLAN_FUND,CONSTRUCT_POSITION,WEAVE,WEAVE_DATA,COLLATE,COLLATE_DATA,CENSOR,CENSOR_DATA,DIRECTOR,DIRECTOR_DATA,LINKMAN,LINKMAN_DATA,COVER_LOGO,BLUEPRINT_CODE,DEPARTMENT,CERTIFICATE_CODE,AREA,PROJECT_TYPE,BLUEPRINT_TYPE,CONSTRUCT_DEPARTMENT,BUILD_DEPARTMENT,SUPERVISE_DEPARTMENT,DESIGN_DEPARTMENT",
                    Row("示例工程", "2015/3/7 10:20"));
                Table(connection, "EPPD_B_BILL_EARTHWORK", "BILL_POSITION,EARTHWORK_ID,TAXIS_POSITION");
                // Five empty section tables, whose PROJECT_ID values the first test expects in
                // five separate project ID boxes.
                foreach (string tech in new[] { "POWER_STATION", "KIT_SUBSTATION", "TROLLY_WIRE", "CABLE", "CBMM_ROBO" })
                    Table(connection, "EPPD_B_BILL_" + tech, "PROJECT_ID");
                Table(connection, "EPPD_B_BILL_PLAN_FUND", "PLAN_FUND");
                // The catalogs 1, 2, 2-1 and 3. The test expects three top-level catalogs, with
                // 架空线路 nested under 安装工程.
                Table(connection, "EPPD_B_BILL_SUBSE_SUBENTR", "SUPERIOR_CODE,SUBSE_ID,ITEM_CODE,ITEM_NAME,UNIT,CONTROL_PLAN_FUND,CONTROL_PLAN_EQUIPMENT,CONTROL_PLAN_GAP,CONTROL_RATIO_FUND,CONTROL_RATIO_EQUIPMENT,CONTROL_RATIO_GAP,RATIO_RADIX,RATIO,AMOUNT",
                    Row("1", "C1", "1", "建筑工程"), Row("2", "C2", "2", "安装工程"), Row("2-1", "C21", "2.1", "架空线路"), Row("3", "C3", "3", "拆除工程"));
                // B1 is the bill with the formula 2*1.5. R1 and M1 point to it through
                // BILL_POSITION as its ration and main material. G1 has no catalog and carries a
                // COMB_KEY_CODE, and the test expects it as the component 组件一. R1's
                // MANPOWER_MODULUS is 0, while the converted ration is expected to show 1.
                Table(connection, "EPPD_B_BILL_SUBSE_RATION", "SUBSE_ID,SUBSE_POSITION,TYPE_POSITION,TAXIS_POSITION,BILL_POSITION,RATION_POSITION,MATERIAL_POSITION,ITEM_CODE,ITEM_NAME,UNIT,AMOUNT_FORMULAE,AMOUNT,MANPOWER_FUND,MANPOWER_MODULUS,TRANSIT_CLASS_CODE,COMB_KEY_CODE,FUND_TYPE,SUBTOTAL,IS_PROPORTION,OPERATE_TYPE,MANAGE_FUND,MANAGE_MODULUS,MATERIAL_FUND,MATERIAL_MODULUS,MACHINE_FUND,MACHINE_MODULUS,TOTAL_FUND,FORMER_RATION_CODE,CONTROL_ADJUST,MODULUS_ADJUST,MATERIAL,CODE,ITEM_SPEC,WEIGHT,PACK_MODULUS,WASTAGE,CONTROL_STORAGE,CONTROL_SERVICE,EQUIPMENT,EQUIPMENT_TRANSIT",
                    Row("B1", "C21", 1, 1, "B1", "", "", "PT10101", "架空导线架设", "km", "2*1.5", "3"),
                    Row("R1", "C21", 2, 2, "B1", "", "", "YX3-1", "导线架设", "km", "", "3", "12.5", "0"),
                    Row("M1", "C21", 3, 3, "B1", "", "", "C001", "导线", "t", "", "0.8", "", "", "5"),
                    Row("G1", "", 0, 4, "", "", "", "ZJ-1", "组件一", "套", "", "2", "", "", "", "G1"));
                // A characteristic of bill B1, expected back as the bill's 特征值.
                Table(connection, "EPPD_B_BILL_SUBSE_CHARACTER", "BILL_ID,TAXIS_POSITION,CHARACTER_ITEM,CHARACTER_VALUE", Row("B1", 1, "导线型号", "JKLGYJ-240"));
                Table(connection, "EPPD_B_BILL_SUBSE_CONTENT", "BILL_ID,TAXIS_POSITION");
                Table(connection, "EPPD_B_BILL_SUBSE_RULE", "BILL_ID,TAXIS_POSITION");
                // A labour row of ration R1, expected under the converted ration with the category
                // 人工.
                Table(connection, "EPPD_B_BILL_SUBSE_RATION_LIST", "RATION_POSITION,TAXIS_POSITION,MAN_MATE_MACH_CODE,MAN_MATE_MACH_NAME,MAN_MATE_MACH_SPEC,UNIT,PRICE,AMOUNT,COMPUTE_TYPE,MAN_MATE_MACH_TYPE",
                    Row("R1", 1, "R0001", "普通工", "", "工日", "50", "2.5", "计价", "1"));
                Table(connection, "EPPD_B_BILL_SUBSE_RATION_MODU", "RATION_POSITION");
                Table(connection, "EPPD_B_BILL_OTHER_FUND", "SUPERIOR_CODE");
                Table(connection, "EPPD_B_BILL_PRI_TEMPLATE_NAME", "STENCIL_NAME_ID,FUND_TYPE,FUND_NAME", Row("T1", "安装", "取费表"));
                // Row 1.1 sits under row 1. The test expects their formulas as 定额费+主材费 and 定额费, in
                // an entry named after this template's name and fee type.
                Table(connection, "EPPD_B_BILL_PRICE_TEMPLATE", "STENCIL_NAME_ID,SUPERIOR_CODE,CODE,SYMBOL,ITEM_NAME,RATIO,COMPUTE_DEPICT,COMMENTS",
                    Row("T1", "1", "1", "A", "直接费", "", "FDE+FZC"), Row("T1", "1-1", "1.1", "A1", "定额费", "", "FDE"));
            }
            // The using block has already closed the connection, so the file is free for the
            // converter.
            return path;
        }

        /// <summary>
        /// Runs a form on a thread of its own, as a program's UI thread; every other window that opens
        /// on that thread meanwhile (a message box) has its text taken and is closed.
        /// </summary>
        private static List<string> RunForm(Func<Form> create, Action<Form> shown = null)
        {
            // Filled on the form's thread and read only after Join, so the test thread sees every
            // entry.
            List<string> messages = new List<string>();
            // An exception on a background thread would end the process, so it is caught here and
            // reported through Assert.Null instead.
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    // The form is created on this thread, so its windows and message loop belong
                    // to the thread.
                    Form form = create();
                    // A Windows Forms timer ticks through this thread's message loop every 50 ms,
                    // even while a modal box is open.
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        // The main form and windows of other threads (InvokeRequired is true for
                        // them) are skipped. ToList copies the list first because Close changes
                        // OpenForms.
                        foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f != form && !f.InvokeRequired).ToList())
                        {
                            messages.Add(Texts(other));
                            other.Close();
                        }
                    };
                    timer.Start();
                    // The callback is attached to Shown, so it runs inside the message loop once
                    // the form is displayed.
                    if (shown != null) form.Shown += (s, e) => shown(form);
                    // Blocks until the form closes, either by the form itself or by the callback.
                    Application.Run(form);
                    timer.Dispose();
                }
                catch (Exception ex) { error = ex; }
            });
            // Windows Forms needs a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A form that never closes fails the test after 60 seconds instead of hanging it.
            Assert.True(thread.Join(60000), "the form did not close");
            Assert.Null(error);
            return messages;
        }

        private static string Texts(Control control)
        {
            // Joins a control's text with the texts of all its descendants, depth first, with "|"
            // between them and empty texts skipped. A box titled "提示" with one label "x" gives
            // "提示|x".
            return string.Join("|", new[] { control.Text }.Concat(control.Controls.Cast<Control>().Select(Texts)).Where(t => t.Length > 0));
        }

        private static XmlNodeExtend Entry(string zip, string entry)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            // The entry name is the failure message, so a missing entry names itself.
            Assert.True(doc.Load(zip, entry, 2048, "", false), entry);
            return doc.GetRootNode();
        }

        private static XmlNodeExtend Child(XmlNodeExtend node, string name, string attribute = null, string value = null)
        {
            // With no attribute given, any child of that name matches; Single fails on none or on
            // more than one.
            return node.GetChildrenByName(name).Single(c => attribute == null || c.GetAttribute(attribute) == value);
        }

        [Fact]
        public void OldProjectOnTheCommandLineIsConvertedBesideIt()
        {
            string oldProject = OldProject("示例.ctpprj");

            // Any window besides the form itself would be recorded, so an empty list means the
            // conversion raised no message.
            Assert.Empty(RunForm(() => new FileAutoConvertForm(oldProject, oldProject)));

            // The new project is written beside the old one, with the same name and the .ctpdbprj
            // extension.
            string project = NewProject("示例");
            IList<string> entries = ZipUtil.ReadFileList(project);
            Assert.Contains("B01.grf", entries); // stored under 报表/
            Assert.Contains("总算表【预算】.tfee.binary", entries);
            Assert.DoesNotContain("总算表【概算】.tfee.binary", entries);

            XmlNodeExtend baseInfo = Entry(project, "工程基本信息.binary");
            Assert.Equal("清单", Child(baseInfo, "PROJECT_FILE").GetAttribute("工程模式"));
            XmlNodeExtend items = Child(baseInfo, "BASE_INFO");
            Assert.Equal("示例工程", Child(items, "ITEM", "textBoxProjectName", "示例工程").GetAttribute("textBoxProjectName"));
            // This item is found by its key alone, whatever its value.
            Assert.Equal("按参数计算", items.GetChildren().Single(i => i.ContainsKey("radioButtonAccrualType")).GetAttribute("radioButtonAccrualType"));
            Assert.Equal("2015-03-07", Child(Child(baseInfo, "COVER"), "ITEM", "名称", "创建时间").GetAttribute("值"));
            // The nine STUFF_MACHINE children come from the adjust-modulus row.
            Assert.Equal(9, Child(Child(baseInfo, "RATE_ADJUST"), "STUFF_MACHINE").GetChildren().Count);
            // Each section's PROJECT_ID goes to that section's own project ID box.
            Assert.Equal(new[] { "textProjectIdPower", "textProjectIdKit", "textProjectIdWire", "textProjectIdCable", "textProjectIdRobo" },
                Child(baseInfo, "TECH_ECNOMIC_INDEX").GetChildrenByName("PROJECT_ITEM").Select(s => Child(s, "ITEM").GetAttribute("名称")));

            XmlNodeExtend catalogs = Child(Entry(project, "工程量编辑.binary"), "CATALOG_TEMPLATE");
            Assert.Equal(new[] { "建筑工程", "安装工程", "拆除工程" }, catalogs.GetChildren().Select(c => c.GetAttribute("名称")));
            // Walks 安装工程, then 架空线路, to the single bill in that catalog.
            XmlNodeExtend bill = Child(Child(Child(catalogs, "CATALOG_ITEM", "名称", "安装工程"), "CATALOG_ITEM", "名称", "架空线路"), "QUANTITY_ITEM");
            Assert.Equal(new[] { "清单", "3", "2*1.5" }, new[] { bill.GetAttribute("类别"), bill.GetAttribute("数量"), bill.GetAttribute("计算式") });
            XmlNodeExtend ration = Child(bill, "QUANTITY_ITEM", "类别", "定额");
            Assert.Equal(new[] { "3", "1" }, new[] { ration.GetAttribute("数量"), ration.GetAttribute("人工系数") });
            Assert.Equal("人工", Child(Child(ration, "LABOUR_STUFF_MACHINE"), "ITEM").GetAttribute("类别"));
            XmlNodeExtend material = Child(bill, "QUANTITY_ITEM", "类别", "主材");
            Assert.Equal(new[] { "0.8", "线材" }, new[] { material.GetAttribute("工程量"), material.GetAttribute("运输类型ID") });
            Assert.Equal("JKLGYJ-240", Child(Child(bill, "BILL_GUIDE_CHARACTER"), "CHARACTER_ITEM").GetAttribute("特征值"));
            Assert.Equal("组件一", Child(Entry(project, "组合件录入.binary"), "COMBINATION").GetAttribute("名称"));

            XmlNodeExtend fee = Child(Entry(project, "取费表安装.install.cfee.binary"), "FEE_ITEM");
            Assert.Equal(new[] { "直接费", "定额费+主材费" }, new[] { fee.GetAttribute("名称"), fee.GetAttribute("计算公式") });
            Assert.Equal("定额费", Child(fee, "FEE_ITEM").GetAttribute("计算公式"));
        }

        [Fact]
        public void FileThatIsNotAnOldProjectIsReportedAndLeavesNoNewProject()
        {
            string path = Path.Combine(m_dir, "文本.ctpprj");
            // Text that is not a SQLite database cannot be read as an old project.
            File.WriteAllText(path, "这不是旧版本工程");

            List<string> messages = RunForm(() => new FileAutoConvertForm(path, path));

            // The one window collected carries the failure text, which names the new project's
            // file.
            Assert.Contains("文本.ctpdbprj转换失败", Assert.Single(messages));
            // A failed conversion leaves no output file.
            Assert.False(File.Exists(NewProject("文本")));
        }

        [Fact]
        public void ManualWindowConvertsTheListedProjectsAndMarksEach()
        {
            string good = OldProject("甲.ctpprj");
            string bad = Path.Combine(m_dir, "乙.ctpprj");
            // An empty file is the project that must fail.
            File.WriteAllText(bad, "");
            // Written on the form's thread by the timer below and read after RunForm returns.
            string[] states = null;

            List<string> messages = RunForm(() => new FileConvertForm(), form =>
            {
                ListView list = (ListView)form.Controls.Find("listViewFiles", true).Single();
                // A second, empty column is added to each item; the form writes each file's state
                // there.
                foreach (string file in new[] { good, bad }) list.Items.Add(file, file, 0).SubItems.Add("");
                Button convert = (Button)form.Controls.Find("buttonConvert", true).Single();
                convert.PerformClick();
                // Closing while converting stops after the current file and closes when done: wait instead.
                System.Windows.Forms.Timer done = new System.Windows.Forms.Timer { Interval = 50 };
                done.Tick += (s, e) =>
                {
                    // The timer waits until the convert button is enabled again before reading the
                    // states.
                    if (!convert.Enabled) return;
                    done.Stop();
                    // Column 1 holds each file's state, in list order.
                    states = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                    form.Close();
                };
                done.Start();
            });

            // The manual window reports failures in the list, so no message box is expected.
            Assert.Empty(messages);
            Assert.Equal("升级成功", states[0]);
            // Only the start is checked; the failure text may be followed by more detail.
            Assert.StartsWith("升级失败", states[1]);
            Assert.Contains("工程基本信息.binary", ZipUtil.ReadFileList(NewProject("甲")));
            Assert.False(File.Exists(NewProject("乙")));
        }
    }
}
