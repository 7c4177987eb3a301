using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using Model.ProjectModel;
using Model.ResourceModel;
using UI.Project.CommonForm;
using UI.Project.QuantityEdit;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Two dialogs of a ration project made through the main window behind its licence check: 工程量编辑 ▸ 编辑公式
    /// (编制计算式) with lines typed one under another, and 典造分析 ▸ 计算架空指标 (架空指标计算) of a component linked
    /// to a line module of the typical-cost library.
    /// </summary>
    [Collection("ProgramFolder")]
    public class FormulaAndIndexTests : MainWindowTests
    {
        public FormulaAndIndexTests() : base(true, Templates.Concat(new[] { "资源库", "Calration.binary" }).ToArray()) { }

        public override void Dispose()
        {
            QuantityEditCommon.CalRationManager = null;   // read from the Calration.binary shipped here
            base.Dispose();
        }

        private FormProjectBudget NewProjectWindow(string name, out ProjectEntity project)
        {
            ProjectEntity created = project = NewProject(ProjectMode.RATION, name);
            return (FormProjectBudget)m_main.MdiChildren.Single(f => f.Text == created.BaseInfo.FilePath);
        }

        /// <summary>The user presses Enter in the box: the form's key handling (where the AcceptButton takes it) comes first, then the box.</summary>
        private static void PressEnter(TextBox box)
        {
            Message down = Message.Create(box.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);   // WM_KEYDOWN
            if (box.PreProcessMessage(ref down)) return;
            UiDriver.Call(box, "WndProc", down);
            UiDriver.Call(box, "WndProc", Message.Create(box.Handle, 0x102, (IntPtr)'\r', IntPtr.Zero));   // WM_CHAR
        }

        [Fact]
        public void TwoLinesTypedWithEnterIn编制计算式GiveTheirSum()
        {
            FormProjectBudget window = NewProjectWindow("计算式", out _);
            var edit = Tab<UserControlProjectAmountEdit4Ration>(window, "工程量编辑", "m_ucAmountEdit");
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            CatalogEntity chapter = QuantityEditTests.FirstLastCatalog(grid);
            QuantityEditTests.Focus(grid, chapter);
            QuantityEditTests.Insert(window.m_ucResource, QuantityType.RATION, window.m_ucResource.GetRationEntityByCode("PX1-1"));
            RationEntity ration = (RationEntity)chapter.Children.Single();
            QuantityEditTests.Focus(grid, ration);
            string sum = null;
            using (UiDriver.DriveDialog<FormFormulaEdit>("buttonOk", f =>
            {
                TextBox box = (TextBox)f.Controls.Find("textBoxFormula", true)[0];
                box.Focus();
                box.SelectAll();
                box.SelectedText = "2*3";
                PressEnter(box);
                box.SelectedText = "4";
                sum = f.Controls.Find("labelSum", true)[0].Text;
            }))
                UiDriver.Call(edit, "toolStripMenuItem_formula_Click", null, EventArgs.Empty);
            Assert.Equal(new object[] { "合计：10", "(2*3)+(4)", 10m }, new object[] { sum, ration.Formula, ration.Amount });
        }

        [Fact]
        public void ConfirmingTheLineLengthsIn架空指标计算GivesTheModulesActualIndexes()
        {
            FormProjectBudget window = NewProjectWindow("架空指标", out ProjectEntity project);
            // 组合件取用: DZ-PD-01 of the typical library, whose materials hold 混凝土杆 and 角钢横担 (塔材)
            var edit = Tab<UserControlProjectCombinationEdit4Ration>(window, "组合件取用", "m_ucCombinationEdit");
            QuantityEditTests.Focus(UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridCombination"), project.CombinationQuantityTable.Children[0]);
            string library = Path.Combine(SystemPath.TypicalCostLib4Ration, "配网", "2012年南网典型造价库V1.0(定额版).binary");
            QuantityEditTests.Insert(window.m_ucResource, QuantityType.COMBINATION, StandardDesignLibManager.Open(library).FindStandardDesignListByCode("DZ-PD-01").Single());
            CombinationEntity combination = (CombinationEntity)project.CombinationQuantityTable.Children[0].Children.Single();

            // 典造分析: the row linked to a line module as the library search's double-click links it (the shipped
            // library holds no module; the project keeps the linked entry)
            ResModuleEntity module = new ResModuleEntity { Code = "XL-01", Name = "10kV架空线路", Unit = "km" };
            project.ModuleCommonEntityDictionary[module.StorageGuid] = module;
            window.RefreshDistTypicalView(true);
            UserControlTypicalAnalyze analyze = Tab<UserControlTypicalAnalyze>(window, "典造分析", "m_ucTypicalAnalyze");
            var list = UiDriver.Field<C0FlexGridExtend>(analyze, "c1FlexGridCombinationList");
            list.Select(UiDriver.RowOf(list, combination), list.Cols.Fixed);
            UiDriver.Call(analyze, "c1FlexGridCombinationList_Click", null, EventArgs.Empty);
            UiDriver.Answering(modal => modal.DialogResult = DialogResult.Yes, () => analyze.UpdateRowData(module));   // 替换提示: 是, the row becomes 架空线路工程

            // 计算架空指标: 2 km of 混凝土杆 line and 0.5 km of 角钢塔 line confirmed
            using (UiDriver.DriveDialog<FormMaterialIndex>("buttonOk", f =>
            {
                f.Controls.Find("textBoxLength0", true)[0].Text = "2";
                f.Controls.Find("textBoxLength2", true)[0].Text = "0.5";
            }))
                list.Controls.OfType<GradientButton>().Single(b => b.Text == "计算架空指标").PerformClick();
            MaterialIndexTypeEntity index = project.MaterialIndexType.FindDataByModuleId(module.StorageGuid);
            // the module's materials (amount, weight in kg): 砼杆 counts the poles, 角钢塔 weighs; the indexes keep the project's 2 digits
            Assert.Equal(new[] { "环形混凝土电杆 砼杆 2 2311.5", "角钢横担 角钢塔 4 45.024" },
                combination.GetEnumerator().OfType<MaterialEntity>().Select(m => m.Name + " " + m.IndexType + " " + m.Amount.ToString("0.###") + " " + m.TotalWeight.ToString("0.###")));
            // 砼杆: 2 poles over 2 km; 角钢塔: 0.05 t over 0.5 km; no 钢管杆, foundation steel or concrete
            Assert.Equal(new[] { 1m, 0m, 0.1m, 0m, 0m }, new[] { "砼杆", "钢管杆", "角钢塔", "基础钢材", "基础混凝土" }.Select(n => index.GetIndexEntityByName(n).RealCost));
        }
    }
}
