using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using Model.ResourceModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using UI.Project.CommonForm;
using UI.Project.QuantityEdit;
using UI.ProjectManager;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The base of the tests on a new bill project (配网清单计价) behind the main window's licence check: its window
    /// showing 标准设计录入, bills brought in by 导入清单, and a standard design entered from a library.
    /// </summary>
    public abstract class BillProjectTests : MainWindowTests
    {
        internal const string Earthwork = "建筑工程项目.架空线路工程.土石方工程";

        protected BillProjectTests() : base(true, "Setting.binary", "system.ini", "模板库", "资源库") { }

        public override void Dispose()
        {
            QuantityEditCommon.CalRationManager = null;
            base.Dispose();
        }

        /// <summary>A new bill project's window showing its 标准设计录入 tab; the editor.</summary>
        protected Control BillEditor(string name, out FormProjectBudget window, out ProjectEntity project)
        {
            project = NewProject(ProjectMode.BILL, name);
            string path = project.BaseInfo.FilePath;
            window = (FormProjectBudget)m_main.MdiChildren.Single(f => f.Text == path);
            return Tab<Control>(window, "标准设计录入", "m_ucCombinationEdit");
        }

        /// <summary>设置项目划分 as a user answers it: 全选, 批量设置项目划分 to the leaf 土石方工程, 确定; false for another dialog.</summary>
        internal static bool AllUnderEarthwork(Form modal)
        {
            if (modal is FormCombinationSelectCatalog)
            {
                foreach (string button in new[] { "c1ButtonSelect", "c1ButtonBatchSet", "buttonOk" }) UiDriver.Click(modal, button);
            }
            else if (modal is FormCatalogSelect)
            {
                TreeNode Find(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().Select(n => Earthwork.Equals(n.Tag) ? n : Find(n.Nodes)).FirstOrDefault(n => n != null);
                TreeView tree = (TreeView)modal.Controls.Find("treeViewCatalog", true)[0];
                tree.SelectedNode = Find(tree.Nodes);
                UiDriver.Call(modal, "buttonOk_Click", null, EventArgs.Empty);
            }
            else return false;
            return true;
        }

        /// <summary>导入清单 ▸ the handler's item on a sheet of these rows written into the folder, the first its header (none: PA0101001 混凝土杆 ×4 and PT0201002 架空导线 ×1.2), put under 土石方工程 with 全选 and 批量设置项目划分.</summary>
        internal static void ImportBills(Control editor, string folder, string handler = "toolStripMenuItemImportBill_Click", params string[][] cells)
        {
            string sheet = Path.Combine(folder, "清单.xls");
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet rows = book.CreateSheet("清单");
            if (cells.Length == 0) cells = new[] { new[] { "清单编码", "名称及说明", "项目特征", "单位", "工程量" }, new[] { "PA0101001", "混凝土杆", "", "根", "4" }, new[] { "PT0201002", "架空导线", "", "km", "1.2" } };
            for (int r = 0; r < cells.Length; r++) for (int c = 0; c < cells[r].Length; c++) (rows.GetRow(r) ?? rows.CreateRow(r)).CreateCell(c).SetCellValue(cells[r][c]);
            using (FileStream file = File.Create(sheet)) book.Write(file);
            UiDriver.AnsweringPosted(modal =>
            {
                if (modal is FormFileOpen)
                {
                    UiDriver.Field<TextBox>(modal, "m_textBoxFile").Text = sheet;
                    modal.DialogResult = DialogResult.OK;
                }
                else if (modal is FormResourceSelect) UiDriver.Click(modal, "c1ButtonExtendOK");   // 匹配组合件
                else if (!AllUnderEarthwork(modal)) modal.Close();
            }, () => UiDriver.Call(editor, handler, null, EventArgs.Empty));
        }

        /// <summary>The design of the library handed in by the resource panel with the focus on the 标准设计 row.</summary>
        protected void EnterDesign(FormProjectBudget window, Control editor, ProjectEntity project, string library, string code, decimal amount)
        {
            m_shipped.Add(new KeyValuePair<string, byte[]>(library + ".bk", null));   // a plain library opened is kept as .bk beside its zipped form
            QuantityEditCommon.CalRationManager = RationLibManager.Open(SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION));
            var design = StandardDesignLibManager.Open(library).FindStandardDesignListByCode(code).Single();
            var grid = UiDriver.Field<C1FlexGridBase>(editor, "m_c1FlexGridCombination");
            grid.Select(UiDriver.RowOf(grid, project.CombinationQuantityTable.Children[0]), grid.Cols.Fixed);
            UiDriver.AnsweringPosted(modal => modal.Close(), () => UiDriver.Field<AddResourceDataHandle>(window.m_ucResource, "AddResourceDataEvent")(QuantityType.COMBINATION, design, "", amount, 0));
        }
    }
}
