/*
 * Tests for the settings loader, the update copier, the dongle check, the formula evaluator and
 * calculator, the rounding extensions, the ini wrapper and the table-to-object conversion, several
 * of them against files written into the program folder or the temp folder. Each path a test
 * writes is first passed through InApp or Created, which record it in m_created. Dispose then
 * deletes every recorded file or folder that still exists, so a path must be registered for it to
 * be cleaned up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Base.BaseData;
using Base.BaseSetting;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The start's settings, update copy, dongle check, formulas and rounding, through Base.BaseSetting's own classes.
    /// They share the program folder (SystemPath.ApplicationPath), so they run one at a time.
    /// </summary>
    [Collection("ProgramFolder")]
    public class BaseSettingTests : IDisposable
    {
        /// <summary>
        /// Paths in registration order. The same path may appear more than once, because Dispose
        /// deletes it on the first pass and finds nothing on later passes.
        /// </summary>
        private readonly List<string> m_created = new List<string>();

        /// <summary>
        /// A file or folder of the program folder, named the way the code names it; removed after the test.
        /// </summary>
        private string InApp(string name)
        {
            return Created(SystemPath.ApplicationPath + "\\" + name);
        }

        private string Created(string path)
        {
            m_created.Add(path);
            return path;
        }

        public void Dispose()
        {
            foreach (string path in m_created)
            {
                // The read-only mark is cleared first because File.Delete fails on a read-only
                // file, and the update test leaves bst_same.dll read-only. The recursive
                // Directory.Delete removes a folder together with its contents.
                if (File.Exists(path)) { File.SetAttributes(path, FileAttributes.Normal); File.Delete(path); }
                else if (Directory.Exists(path)) Directory.Delete(path, true);
            }
        }

        [Fact]
        public void LoadXmlReadsSettingBinaryAndSystemIni()
        {
            // IsReBuildBillCode=0 must read as false, AutoHideEarth=1 as IsHideEarth true,
            // Replace=True as true, and DisplayViewType=2 as DIST_BILL_TRENDER_VIEW.
            File.WriteAllLines(InApp("system.ini"), new[] { "[Bill]", "IsReBuildBillCode=0", "[ProjectParameter]", "AutoHideEarth=1", "DisplayViewType=2", "[MaterialPrice]", "Replace=True" });
            File.WriteAllText(InApp("Setting.binary"),
                "<SystemConfig><CustomConfig><QuantityPrice Default=\"3\"/><AutoSaveProject Default=\"true\"/><AutoSaveInterval Default=\"5\"/>" +
                "<BackgroundColor><Item Name=\"定额\" Default=\"#FF0000\"/></BackgroundColor></CustomConfig>" +
                "<ResourceLibFolder><Distribute><Item Name=\"定额库\" Path=\"\\资源库\\定额库\" Default=\"示例定额库\"/><Item Name=\"独立费库\" Path=\"\\资源库\\独立费库\" Default=\"\"/></Distribute></ResourceLibFolder>" +
                "<TemplateLibFolder><Distribute><Bill><Item Name=\"安装取费模板\" Path=\"\\模板库\\安装\" Default=\"甲\"/></Bill></Distribute></TemplateLibFolder></SystemConfig>");

            Assert.NotNull(SystemPathConfig.LoadXml());

            Assert.False(SystemPathConfig.IsReBuildBillCode);
            Assert.True(SystemPathConfig.IsHideEarth);
            Assert.True(SystemPathConfig.IsReplaceCombinationMeterialPrice);
            Assert.Equal(DefineEnum.DisplayViewType.DIST_BILL_TRENDER_VIEW, SystemPathConfig.DisplayViewType);
            Assert.Equal(3, SystemPathConfig.UnitDigit);
            Assert.True(SystemPathConfig.IsAutoSave);
            // AutoSaveInterval Default 5 is expected back as 300, that is 5 × 60.
            Assert.Equal(300, SystemPathConfig.AutoSaveInterval);
            Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0).ToArgb(), SystemPathConfig.DefineBackColor.RATION.ToArgb());
            // The expected path is StartupPath, then the item's Path \资源库\定额库, then its Default
            // name with .binary, giving ...\资源库\定额库\示例定额库.binary.
            string rationLib = System.Windows.Forms.Application.StartupPath + "\\资源库\\定额库\\示例定额库.binary";
            Assert.Equal(rationLib, SystemPathConfig.GetDefaultFilePath(DefineEnum.DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION));
            Assert.True(SystemPathConfig.IsDefaultUsed(rationLib));
            // An item whose Default is empty gives an empty string, not a folder path.
            Assert.Equal("", SystemPathConfig.GetDefaultFilePath(DefineEnum.DefaultFilePathEnum.RESOURCE_DISTRIBUTE_SIGLEFEE));
            Assert.EndsWith("\\模板库\\安装\\甲.binary", SystemPathConfig.GetDefaultFilePath(DefineEnum.DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_INSTALLFEE));
        }

        [Fact]
        public void MissingSettingBinaryIsReportedAndGivesNoDocument()
        {
            // File.Delete does not throw when the file is absent. Registering the path here also
            // lets Dispose remove the broken file written further down.
            File.Delete(InApp("Setting.binary"));

            Assert.Null(SystemPathConfig.LoadXml());
            // The text is read from the shared popup form and includes the full settings path.
            Assert.Equal("系统配置文件" + SystemPath.SettingFilePath + "不存在！", PopMessage.messageForm.ContentBox.Text);

            // A settings file that cannot be read gives no document either, and a save then leaves it as it is.
            File.WriteAllText(InApp("Setting.binary"), "<SystemConfig><CustomConfig>");
            // Truncated XML is expected to give null rather than throw.
            Assert.Null(SystemPathConfig.LoadXml());
            Assert.Null(SystemPathConfig.ConfigDocument);
            SystemPathConfig.SaveXml();
            // With no document loaded, SaveXml must leave the file byte-for-byte unchanged.
            Assert.Equal("<SystemConfig><CustomConfig>", File.ReadAllText(SystemPath.SettingFilePath));
        }

        [Fact]
        public void UpdateDllCopiesChangedFilesAndSkipsEqualOrEmptyOnes()
        {
            // AutoUpdate is registered as well, so Dispose also removes that folder if it is left
            // behind.
            string updateDir = Created(SystemPath.UpdateDllPath);
            InApp("AutoUpdate");
            Directory.CreateDirectory(updateDir);
            // Each call registers the path again, which is harmless as Dispose handles repeats.
            Func<string, string> target = name => Created(Path.Combine(SystemPath.ApplicationPath, name));
            File.WriteAllText(Path.Combine(updateDir, "bst_new.dll"), "v2");
            File.WriteAllText(target("bst_new.dll"), "v1");
            File.WriteAllText(Path.Combine(updateDir, "bst_same.dll"), "same");
            File.WriteAllText(target("bst_same.dll"), "same");
            File.SetAttributes(target("bst_same.dll"), FileAttributes.ReadOnly);
            // An empty update file must not overwrite the target, which keeps "kept".
            File.WriteAllText(Path.Combine(updateDir, "bst_empty.dll"), "");
            File.WriteAllText(target("bst_empty.dll"), "kept");
            File.WriteAllText(Path.Combine(updateDir, "bst_added.dll"), "added");
            // Only registered, not written; the update must create this file.
            target("bst_added.dll");

            CommonFunctions.UpdateDLL();

            Assert.Equal("v2", File.ReadAllText(target("bst_new.dll")));
            // An equal file is not copied, so its read-only mark stays.
            Assert.True(File.GetAttributes(target("bst_same.dll")).HasFlag(FileAttributes.ReadOnly));
            Assert.Equal("kept", File.ReadAllText(target("bst_empty.dll")));
            Assert.Equal("added", File.ReadAllText(target("bst_added.dll")));
        }

        [Fact]
        public void WithABlankKeyCheckDogPassesAndTheLicenceStaysUnmet()
        {
            Assert.True(Verify.CheckDog());
            // A passing check on a blank key must not produce the special dongle list file.
            Assert.False(File.Exists(SystemPath.SpecDogListFilePath));
            Assert.Equal(DefineEnum.DogType.NULL, Verify.getDogType());
            Assert.False(Verify.IsPlug);
            Assert.False(Verify.IsAvailable);
        }

        [Fact]
        public void FormulasAreEvaluatedAndAnUnknownVariableThrows()
        {
            // 2*(3+4) = 14 and 10/4 = 2.5, so 14 − 2.5 = 11.5.
            Assert.Equal(11.5M, FormulaUtil.ComputeFormula("2*(3+4)-10/4"));
            Assert.Equal(-6M, FormulaUtil.ComputeFormula("-2*3"));
            // Division by zero yields 0 instead of throwing.
            Assert.Equal(0M, FormulaUtil.ComputeFormula("5/0"));
            // 64 means ^ groups left to right, (2^3)^2; right grouping would give 2^9 = 512.
            Assert.Equal(64M, FormulaUtil.ComputeFormula("2^3^2"));
            List<Variable> vars = new List<Variable> { new Variable { Code = "人工费", Value = 100M }, new Variable { Code = "费率", Value = 3.333M } };
            // 100 × 3.333 / 100 = 3.333, rounded to 2 places is 3.33.
            Assert.Equal(3.33M, FormulaUtil.ComputeFormula("人工费*费率/100", vars, 2));
            // 材料费 is not among the variables, so the evaluation throws.
            Assert.Throws<InvalidOperationException>(() => FormulaUtil.ComputeFormula("人工费*材料费", vars));

            NetCalculator calculator = new NetCalculator();
            double result = 0;
            // 50% is read as 0.5: 40 + 14 − 0.5 = 53.5.
            Assert.True(calculator.Calculate("40+2*(3+4)-50%", ref result));
            Assert.Equal(53.5, result, 9);
            // An unbalanced bracket makes Calculate return false rather than throw.
            Assert.False(calculator.Calculate("2*(3+", ref result));
        }

        [Fact]
        public void FormulaTextKeepsItsDivisionAndBracketsAndTheLastInterpolationKeyGivesItsRow()
        {
            // A formula normalised through postfix and back, as the standard design library converts its formulas.
            Assert.Equal("人工费/2", FormulaUtil.TranInfix(FormulaUtil.TranPostfix("人工费/2")));
            // The brackets must survive the round trip because the minus applies to the whole sum.
            Assert.Equal("人工费-(材料费+机械费)", FormulaUtil.TranInfix(FormulaUtil.TranPostfix("人工费-(材料费+机械费)")));
            // A fee base equal to the table's last key, as the design fee is looked up.
            decimal[,] table = { { 0M, 10M }, { 100M, 20M } };
            // A key equal to the last row gives that row's value, 20, without reading past the
            // table.
            Assert.Equal(20M, FormulaUtil.CalculateInterpolation(table, 100M));
        }

        [Fact]
        public void CalculatorReadsPiAndTheSumTerm()
        {
            NetCalculator calculator = new NetCalculator();
            double result = 0;
            Assert.True(calculator.Calculate("4*pi/2", ref result));
            Assert.Equal(2 * Math.PI, result, 9);
            // Without E, the sum term contributes 0, so 1 + 0 = 1.
            Assert.True(calculator.Calculate("1+∑(I=1,F=3000#4500,N1=0,N2=2)", ref result));
            Assert.Equal(1, result, 9);
            // The rate E scales each period's amount by (1+E)^(N1+i)-1: 3000*0.1 + 4500*0.21.
            Assert.True(calculator.Calculate("∑(I=1,F=3000#4500,E=0.1,N1=0,N2=2)", ref result));
            Assert.Equal(1245, result, 9);
        }

        [Fact]
        public void RoundingIsHalfAwayFromZero()
        {
            Assert.Equal(3M, 2.5M.RoundAs(0));
            Assert.Equal(-3M, (-2.5M).RoundAs(0));
            // decimal holds 1.005 exactly, so the half rounds away from zero to 1.01.
            Assert.Equal(1.01M, 1.005M.RoundAs(2));
            // A null value rounds to 0.
            Assert.Equal(0M, ((decimal?)null).RoundAs(2));
            // The double overload also rounds the half up, giving 0.13; the comparison is to 9
            // digits.
            Assert.Equal(0.13, 0.125.RoundAs(2), 9);
            // The upper bound is inclusive and the lower bound is 0, so 0 passes and −0.01 fails.
            Assert.True(100M.CheckRange(100));
            Assert.True(0M.CheckRange());
            Assert.False(99.01M.CheckRange(99));
            Assert.False((-0.01M).CheckRange());
        }

        [Fact]
        public void IniValuesAreWrittenAndReadThroughTheProfileFunctions()
        {
            // A unique temp file name gives each run its own ini, and Created makes Dispose delete
            // it.
            Setting setting = new Setting(Created(Path.Combine(Path.GetTempPath(), "BaseSettingTests_" + Guid.NewGuid().ToString("N") + ".ini")));
            // A missing file or key reads as an empty string.
            Assert.Equal("", setting.GetKey("FormMain", "Width"));

            setting.SetKey("FormMain", "Width", "800");
            setting.SetKey("FormMain", "Height", "600");
            setting.SetKey("Grid", "列宽", "12");
            // Setting Width again replaces its value in place, so the key order stays Width,
            // Height.
            setting.SetKey("FormMain", "Width", "1024");

            Assert.True(setting.ExistFile());
            // Section and key names are matched without regard to case.
            Assert.Equal("1024", setting.GetKey("formmain", "width"));
            Assert.Equal("12", setting.GetKey("Grid", "列宽"));
            Assert.Equal(new object[] { "FormMain", "Grid" }, setting.ReadSections().ToArray());
            Assert.Equal(new object[] { "Width", "Height" }, setting.ReadKeys("FormMain").ToArray());

            // A null value removes the key from its section.
            setting.SetKey("FormMain", "Width", null);
            Assert.Equal(new object[] { "Height" }, setting.ReadKeys("FormMain").ToArray());
        }

        public class TableItem
        {
            public string Name { get; set; }
            public int Count { get; set; }
            /// <summary>
            /// Twice has no setter, so conversion must skip its column even though the column holds
            /// a value.
            /// </summary>
            public int Twice { get { return Count * 2; } }
        }

        [Fact]
        public void TableRowsBecomeItemsPastEmptyValuesAndColumnsWithNoProperty()
        {
            // Columns come from TableItem's properties; 备注, added next, matches no property.
            System.Data.DataTable table = CollectionHelper.CreateTable<TableItem>();
            table.Columns.Add("备注");
            // Name is never set, so it stays DBNull and the converted item's Name is null.
            System.Data.DataRow row = table.NewRow();
            row["Count"] = 3;
            row["Twice"] = 6;
            row["备注"] = "x";
            table.Rows.Add(row);

            TableItem item = CollectionHelper.ConvertTo<TableItem>(table)[0];
            Assert.Null(item.Name);
            Assert.Equal(3, item.Count);
        }
    }
}
