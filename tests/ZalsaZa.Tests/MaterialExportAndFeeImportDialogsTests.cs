/*
 * Drives two dialogs through the main window fixture of MainWindowTests. The first test builds a
 * ration project, adds two materials to its last chapter and exports the material inventory with
 * supply-A marking in the 物资名称 column. It then reads the .xls back with NPOI. The second test
 * copies a standard design library and an extra tender fee template into the program folders. It
 * opens the library's parameter settings and records which fee tables the import list offers. In
 * both tests each modal is answered as it is posted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using UI.Project.CommonForm;
using UI.Project.QuantityEdit;
using UI.Resource.TypicalCostLib;
using UI.ResourceManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Dialogs reached as the user reaches them behind the licence
    /// check: 主辅分析's 导出材料清册 options, and the 取费表 导入 list of 资源库 ▸ 标准设计库 ▸ 设置取费参数.
    /// </summary>
    [Collection("ProgramFolder")]
    public class MaterialExportAndFeeImportDialogsTests : MainWindowTests
    {
        /// <summary>
        /// Besides Templates, the resource library, Parameter.binary and three template folders are
        /// handed to the base fixture.
        /// </summary>
        public MaterialExportAndFeeImportDialogsTests() : base(true, Templates.Concat(new[] { "资源库", "Parameter.binary", Path.Combine("模板库", "Excel导出模板"),
            Path.Combine("模板库", "取费模板"), Path.Combine("模板库", "典造库模板") }).ToArray()) { }

        [Fact]
        public void MaterialInventoryExportMarksSupplyAInThe物资名称Column()
        {
            ProjectEntity project = NewProject(ProjectMode.RATION, "清册");
            var window = (FormProjectBudget)m_main.MdiChildren.Single(f => f.Text == project.BaseInfo.FilePath);
            var edit = Tab<UserControlProjectAmountEdit4Ration>(window, "工程量编辑", "m_ucAmountEdit");
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            CatalogEntity chapter = QuantityEditTests.FirstLastCatalog(grid);
            // the library's 锥形水泥杆, 甲供, and a material the library does not hold
            foreach (string[] row in new[] { new[] { "500010501", "甲供" }, new[] { "500021517", "乙供", "角钢横担" } })
            {
                // Focusing the chapter before each add places the new material under it, so
                // chapter.Children.Last() is the row just added.
                QuantityEditTests.Focus(grid, chapter);
                UiDriver.Call(edit, "MenuItemAddMaterial_Click", null, EventArgs.Empty);
                QuantityEditTests.Type(grid, chapter.Children.Last(), "Code", row[0]);
                // Only the material missing from the library gets a typed name; the library code
                // 500010501 brings its own name, 锥形水泥杆.
                if (row.Length > 2) QuantityEditTests.Type(grid, chapter.Children.Last(), "Name", row[2]);
                QuantityEditTests.Type(grid, chapter.Children.Last(), "Formula", "3");
                QuantityEditTests.Type(grid, chapter.Children.Last(), "Provider", row[1]);
            }

            // 主辅分析 ▸ 导出材料 ▸ 物资申购Excel: 甲供标注列 物资名称, then 否 to opening the file
            string output = Path.Combine(m_dir, "清册材料清册.xls");
            var analysis = Tab<UI.Project.ProjectFee.UserControlMaterialAnalysis>(window, "主辅分析", "m_ucMaterialAnalyze");
            UiDriver.AnsweringPosted(modal =>
            {
                // Only the option form is filled in; any other modal posted by the export is
                // answered No.
                if (!(modal is FormBatchExportMaterialInventoryOption)) { modal.DialogResult = DialogResult.No; return; }
                modal.Controls.Find("textBoxPath", true)[0].Text = output;
                ((ComboBox)modal.Controls.Find("comboBoxProviderField", true)[0]).SelectedItem = "物资名称";
                UiDriver.Click(modal, "buttonOk");
            }, () => UiDriver.Field<ToolStripMenuItem>(analysis, "menuItemExportInterface").PerformClick());

            using (FileStream file = File.OpenRead(output))
            {
                NPOI.SS.UserModel.ISheet sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(file).GetSheet("材料清册");
                // Rows 3 and 4 (zero-based) hold the two materials, with code in column 2 and name
                // in column 3. Only the 甲供 material gains the (甲) mark.
                Assert.Equal(new[] { "500010501 锥形水泥杆(甲)", "500021517 角钢横担" },
                    Enumerable.Range(3, 2).Select(i => sheet.GetRow(i).GetCell(2).StringCellValue + " " + sheet.GetRow(i).GetCell(3).StringCellValue));
            }
        }

        [Fact]
        public void FeeTableImportOfTheStandardDesignLibraryListsTheRationTemplates()
        {
            // 资源库 ▸ 标准设计库 opens a library of its folder as FromResourceManager.LoadLibManageForm does
            string path = SystemPath.StandardDesignLib + "取费导入.binary";
            File.Copy(UiDriver.Shipped("资源库", "标准设计库", "配网", "示例标准设计库.binary"), path);
            // beside the ration templates, a tender one
            string tender = Path.Combine(SystemPath.CollectFeeTableTemplatePath, "配网", "定额计价", "安装", "安装取费表(招标).install.cfee.binary");
            // The copy is renamed as a (招标) template, and the expected list holds only (预算) names,
            // so the import list must leave it out.
            File.Copy(UiDriver.Shipped("模板库", "取费模板", "配网", "定额计价", "安装", "安装取费表(预算).install.cfee.binary"), tender);
            m_shipped.AddRange(new[] { path, path + ".bk", tender }.Select(f => new KeyValuePair<string, byte[]>(f, null)));   // removed by Dispose
            var lib = new UserControlTypicalStandardDesignLib(new UserControlResourceManager(SoftType.PROJECT_EDE, ProjectMode.BILL));
            lib.Show(path);
            string[] listed = null;
            using (Form form = new BaseC1From())
            {
                form.Controls.Add(lib);
                form.Show();
                // 设置取费参数 ▸ 取费表 ▸ 导入: the names listed, then 取消 and the settings closed
                UiDriver.AnsweringPosted(modal =>
                {
                    // Once listed is set, any later settings form falls through to the last branch
                    // and is closed, which ends the dialog chain.
                    if (modal is FormParameterSetting && listed == null)
                    {
                        // The 取费表 click has to come first, because the import handler is then
                        // called on the object held in that button's Tag.
                        UiDriver.Call(modal, "glassButtonCollectFee_Click", UiDriver.Field<Control>(modal, "glassButtonCollectFee"), EventArgs.Empty);
                        UiDriver.Call(UiDriver.Field<Control>(modal, "glassButtonCollectFee").Tag, "buttonImportTemplate_Click", null, EventArgs.Empty);
                    }
                    else if (modal is FormFileList)
                    {
                        C0FlexGridExtend files = ((FormFileList)modal).GetFlexGridFileList();
                        // Row 0 is the header, and column 1 holds each name. The names are sorted
                        // ordinally so the assertion does not depend on file order.
                        listed = Enumerable.Range(1, files.Rows.Count - 1).Select(i => Convert.ToString(files[i, 1])).OrderBy(n => n, StringComparer.Ordinal).ToArray();
                        modal.DialogResult = DialogResult.Cancel;
                    }
                    else modal.Close();
                }, () => UiDriver.Call(lib, "c1ButtonParaSetting_Click", null, EventArgs.Empty));
            }
            Assert.Equal(new[] { "安装取费表(预算).install.cfee", "建筑取费表(预算).build.cfee" }, listed);
        }
    }
}
