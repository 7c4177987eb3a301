/*
 * Checks FeeEntityManager's persistence of fee trees. Collect and other-fee trees are built in
 * memory, saved as entries of a project zip, found again by file-name suffix, opened, and compared
 * through a recursive text dump of every stored field. Hand-written XML templates then check
 * defaults, the tax-rate override and how bad input is reported, and rates are updated by name.
 * Each instance works in its own GUID-named temp folder, made in the constructor and deleted with
 * its contents by Dispose. The tax-rate test restores the global rate in finally, so the other
 * tests of the collection see the original value.
 */
using System;
using System.IO;
using System.Linq;
using Base.BaseSetting;
using Model.FeeTableModel;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Fee tables of a project: saved into and opened from the project zip through FeeEntityManager, as ProjectEntityManager does.
    /// PopMessage and GlobalVariables.TaxRate are shared, so these run with the other tests of the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class FeeTableModelTests : IDisposable
    {
        /// <summary>
        /// xUnit makes an instance per test, so every test gets a folder of its own.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "FeeTableModelTests_" + Guid.NewGuid().ToString("N"));

        public FeeTableModelTests() { Directory.CreateDirectory(m_dir); }

        public void Dispose() { Directory.Delete(m_dir, true); }

        private static CollectFeeEntity Collect(string code, string name, decimal rate, string formula, params CollectFeeEntity[] children)
        {
            // PrintCode gets a P prefix, so a round trip that lost it and fell back to the code
            // would no longer match.
            CollectFeeEntity fee = new CollectFeeEntity { OrderID = code, Code = code, PrintCode = "P" + code, Name = name, Rate = rate, RateFormula = rate.ToString(), Formula = formula, FormulaExplain = "说明" + code, Remark = "备注" };
            // Children keep the order they are added in; the Parent links are checked after
            // loading.
            foreach (CollectFeeEntity child in children) fee.AddChild(child);
            return fee;
        }

        /// <summary>A table's root: only its rows are stored.</summary>
        private static CollectFeeEntity Root(params CollectFeeEntity[] children)
        {
            CollectFeeEntity root = new CollectFeeEntity();
            foreach (CollectFeeEntity child in children) root.AddChild(child);
            return root;
        }

        private static string Describe(CollectFeeEntity fee)
        {
            // Joins every field with "|" and wraps the children's dumps in braces, so two dumps
            // are equal only when fields, order and nesting all match.
            return fee.OrderID + "|" + fee.Code + "|" + fee.PrintCode + "|" + fee.Name + "|" + fee.Rate + "|" + fee.RateFormula + "|" + fee.Formula + "|" + fee.FormulaExplain + "|" + fee.Remark
                + "{" + string.Join(",", fee.Children.Select(Describe)) + "}";
        }

        private static string Describe(OtherFeeEntity fee)
        {
            // The other-fee dump also covers Totalprice, WeaveBase and FormularVisible.
            return fee.OrderID + "|" + fee.Code + "|" + fee.PrintCode + "|" + fee.Name + "|" + fee.Rate + "|" + fee.Totalprice + "|" + fee.Formula + "|" + fee.WeaveBase + "|" + fee.FormularVisible + "|" + fee.Remark
                + "{" + string.Join(",", fee.Children.Select(Describe)) + "}";
        }

        private string Template(string fileName, string xml)
        {
            // The file name's suffix decides how Open reads the file.
            string path = Path.Combine(m_dir, fileName);
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void CollectAndOtherFeeTablesSavedIntoProjectZipOpenBackEqual()
        {
            string zip = Path.Combine(m_dir, "工程.ctpdrcprj");
            CollectFeeEntity collect = Root(
                Collect("1", "直接费", 0, "RGF+CLF+JXF", Collect("1.1", "人工费", 0, "RGF")),
                Collect("2", "措施费", 0.045m, "[1]*费率"));
            // Set on the root and checked after loading.
            collect.FeeTableType = 1;
            FeeEntityManager saved = new FeeEntityManager { FeeEntity = collect, FeeTableName = "建筑取费表", FileName = "建筑取费表.build.cfee.binary", IsContainsDiff = true };
            Assert.True(saved.Save(zip, true));

            OtherFeeEntity other = new OtherFeeEntity();
            other.AddChild(new OtherFeeEntity { OrderID = "1", Code = "JSCDZYF", PrintCode = "一", Name = "建设场地征用及清理费", Rate = 0.012m, Totalprice = 1234.5m, Formula = "[BTF]*费率", WeaveBase = "依据", FormularVisible = true, Remark = "r" });
            // The zip already exists here, and this Save adds its entry beside the collect table,
            // since both are opened below.
            Assert.True(new FeeEntityManager { FeeEntity = other, FeeTableName = "其他费用表", FileName = "其他费用表.ofee.binary" }.Save(zip, true));

            // Opened as LoadCollectFeeTable / LoadOtherFeeTable find them: by the entry's suffix.
            FeeEntityManager opened = new FeeEntityManager();
            // ".build" plus the collect-fee type finds only the collect table's entry.
            Assert.Equal(new[] { "建筑取费表.build.cfee.binary" }, opened.GetFileName(zip, ".build", SystemPath.COLLECT_FEE_FILE_TYPE));
            Assert.True(opened.Open(zip, "建筑取费表.build.cfee.binary", true));
            CollectFeeEntity loaded = Assert.IsType<CollectFeeEntity>(opened.FeeEntity);
            Assert.Equal(Describe(collect), Describe(loaded));
            // Loading rebuilds the Parent links, not just the children.
            Assert.Same(loaded.Children[0], loaded.Children[0].Children[0].Parent);
            Assert.Equal(1, loaded.FeeTableType);
            Assert.Equal("建筑取费表", opened.FeeTableName);
            // The id generated by the saving manager is written and read back.
            Assert.Equal(saved.FeeTableId, opened.FeeTableId);
            Assert.True(opened.IsContainsDiff);

            FeeEntityManager openedOther = new FeeEntityManager();
            // An empty part plus the other-fee type finds the single other-fee entry.
            string otherFile = openedOther.GetFileName(zip, "", SystemPath.OTHER_FEE_FILE_TYPE).Single();
            Assert.True(openedOther.Open(zip, otherFile, true));
            Assert.Equal(Describe(other), Describe(Assert.IsType<OtherFeeEntity>(openedOther.FeeEntity)));
            Assert.Equal("其他费用表", openedOther.FeeTableName);
        }

        [Fact]
        public void TemplateFileDefaultsMissingAttributesAndTakesCurrentTaxRate()
        {
            decimal taxRate = GlobalVariables.TaxRate;
            GlobalVariables.TaxRate = 0.09m;
            try
            {
                // The root has 是否含价差 and 类型 but no 名称 or GUID; item A lacks 报表代号 and 费率公式; SJ is
                // saved with 0.11.
                string path = Template("安装取费表.install.cfee.binary",
                    "<X 是否含价差=\"true\" 类型=\"1\"><FEE_ITEM 代号=\"A\" 名称=\"规费\" 费率=\"0.12345\"/><FEE_ITEM 代号=\"SJ\" 名称=\"税金\" 费率=\"0.11\" 费率公式=\"0.11\"/></X>");
                FeeEntityManager manager = new FeeEntityManager();
                // The constructor already generated an id; it is captured before Open.
                string generatedId = manager.FeeTableId;
                Assert.True(manager.Open(path));

                // No 名称 or GUID on the root: the name comes from the file name, the id stays the generated one.
                Assert.Equal("安装取费表", manager.FeeTableName);
                Assert.Equal(generatedId, manager.FeeTableId);
                Assert.True(manager.IsContainsDiff);
                CollectFeeEntity fee = (CollectFeeEntity)manager.FeeEntity;
                Assert.Equal(1, fee.FeeTableType);
                // No 报表代号 / 费率公式: the print code is the code, the rate formula the stored rate text; the rate keeps 3 places.
                Assert.Equal("A", fee["A"].PrintCode);
                // 0.12345 is kept to three places as 0.123, while the rate formula keeps the full
                // text.
                Assert.Equal(0.123m, fee["A"].Rate);
                Assert.Equal("0.12345", fee["A"].RateFormula);
                // 税金 follows the current tax rate, not the one the template was saved with.
                Assert.Equal(0.09m, fee["SJ"].Rate);
            }
            finally
            {
                GlobalVariables.TaxRate = taxRate;
            }
        }

        [Fact]
        public void MissingEntryUnknownSuffixAndBadNumberAreReported()
        {
            string zip = Path.Combine(m_dir, "工程.ctpdrcprj");
            OtherFeeEntity other = new OtherFeeEntity();
            // The zip holds only the other-fee entry.
            Assert.True(new FeeEntityManager { FeeEntity = other, FileName = "其他费用表.ofee.binary" }.Save(zip, true));

            // The requested entry is absent, so Open returns false.
            Assert.False(new FeeEntityManager().Open(zip, "总算表.tfee.binary", true));
            FeeEntityManager unknown = new FeeEntityManager();
            // The .txt suffix names no fee-table type, so Open fails and FeeEntity stays null.
            Assert.False(unknown.Open(Template("说明.txt.binary", "<X/>")));
            Assert.Null(unknown.FeeEntity);

            // A rate that is no number reads as 0 and is reported.
            FeeEntityManager bad = new FeeEntityManager();
            // Open still succeeds despite the bad number.
            Assert.True(bad.Open(Template("坏.build.cfee.binary", "<X><FEE_ITEM 代号=\"A\" 名称=\"A\" 费率=\"1.2.3\"/></X>")));
            Assert.Equal(0m, ((CollectFeeEntity)bad.FeeEntity)["A"].Rate);
            Assert.Equal("数字'1.2.3'不合法！", PopMessage.messageForm.ContentBox.Text);
        }

        [Fact]
        public void AreaRatesUpdateRatesByNameThroughTheTree()
        {
            CollectFeeEntity collect = Root(Collect("1", "直接费", 0.1m, "", Collect("1.1", "临时设施费", 0.2m, "")), Collect("2", "规费", 0.3m, ""));
            FeeEntityManager manager = new FeeEntityManager();
            // Rates are matched by fee name: the nested 临时设施费 is reached as well, and 直接费, which
            // is absent from the dictionary, keeps 0.1.
            Assert.True(manager.UpdateCollectFeeEntity(collect, new System.Collections.Generic.Dictionary<string, decimal> { { "临时设施费", 0.25m }, { "规费", 0.35m } }));
            // The enumerator walks depth first: 直接费, 临时设施费, 规费.
            Assert.Equal(new[] { 0.1m, 0.25m, 0.35m }, collect.GetChildrenEnumerator().Select(f => f.Rate));

            // An empty dictionary changes nothing and returns false, as does a tree that is not a
            // collect table.
            Assert.False(manager.UpdateCollectFeeEntity(collect, new System.Collections.Generic.Dictionary<string, decimal>()));
            Assert.False(manager.UpdateCollectFeeEntity(new OtherFeeEntity(), new System.Collections.Generic.Dictionary<string, decimal> { { "规费", 1m } }));
        }
    }
}
