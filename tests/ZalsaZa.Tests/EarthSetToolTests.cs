/*
 * Tests the earthwork settings through the real controls. Each test instance ships the editor's
 * data file and pictures to the program folder and makes its own temporary folder. Dispose then
 * closes the form kept in m_form, deletes that folder and removes the shipped copies. The first
 * test adds an earthwork through the list's add button and its editor dialog, and checks that an
 * unknown formula variable is refused. It then types the pit count, checks the rations and
 * compares them after a save and reopen. The second test edits the default soil split, pushes it
 * to an existing earthwork and confirms it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using Tool.EarthSetTool;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The earthwork settings of a project (基本信息 ▸ 土方参数): an earthwork added in the list through its editor,
    /// saved with the project's base information and read back, and the default soil split. The editor reads
    /// 基本参数.binary and its pictures from the program folder (the shipped copies are put there).
    /// </summary>
    [Collection("ProgramFolder")]
    public class EarthSetToolTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps each test's saved project apart; Dispose deletes the
        /// folder recursively.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "EarthSetToolTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Holds the paths that ShipToProgramFolder returns, so Dispose can hand each one to
        /// UiDriver.Remove.
        /// </summary>
        private readonly List<string> m_shipped = new List<string>();
        /// <summary>
        /// Set by Shown or directly by a test, and disposed in Dispose when it is not null.
        /// </summary>
        private Form m_form;

        public EarthSetToolTests()
        {
            Directory.CreateDirectory(m_dir);
            m_shipped.Add(UiDriver.ShipToProgramFolder("基本参数.binary"));
            m_shipped.Add(UiDriver.ShipToProgramFolder(Path.Combine("Images", "EarthWork")));
        }

        public void Dispose()
        {
            // m_form stays null if a test fails before it shows anything.
            if (m_form != null) m_form.Dispose();
            // The recursive delete also removes the project file that the first test saves here.
            Directory.Delete(m_dir, true);
            m_shipped.ForEach(UiDriver.Remove);
        }

        /// <summary>A project as a file opens it: full rights, the default soil split (all 普通土).</summary>
        private static ProjectEntity NewProject()
        {
            ProjectEntity project = new ProjectEntity(null);
            // A ration-mode project with READ_WRITE authority, so the controls open it for
            // editing.
            project.BaseInfo.SoftType = DefineEnum.SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = DefineEnum.ProjectMode.RATION;
            project.Password.Authority = PasswordEntity.PassWordAuthorityType.READ_WRITE;
            // The four soils are added in this order with 普通土 at 100 and the rest at 0. The second
            // test expects exactly this order back from the project's default list.
            foreach (string soil in new[] { "普通土", "坚土", "松砂石", "泥水坑" })
            {
                project.EarthWorkEntityRoot.SoilPercentList.Add(new SoilPercent { Name = soil, Percent = soil == "普通土" ? 100 : 0 });
            }
            return project;
        }

        /// <summary>
        /// Docks the control in a 900×500 BaseC1From and shows it without blocking, so its child
        /// controls and grids are created and respond to typing.
        /// </summary>
        private T Shown<T>(T control) where T : Control
        {
            m_form = new BaseC1From { Size = new System.Drawing.Size(900, 500) };
            control.Dock = DockStyle.Fill;
            m_form.Controls.Add(control);
            m_form.Show();
            return control;
        }

        private static C1FlexGrid Grid(Form form, string name)
        {
            // The search includes nested children; indexing [0] throws if no control has that
            // name, and the cast fails if the control is not a C1FlexGrid.
            return (C1FlexGrid)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void EarthworkAddedInTheListIsCalculatedSavedAndReadBack()
        {
            ProjectEntity project = NewProject();
            UserControlEarthWorkList list = Shown(new UserControlEarthWorkList(project));
            // Filled inside the dialog callback and asserted only after the using block, once the
            // dialog has closed.
            string refused = null;
            using (UiDriver.DriveDialog<FormEarthWorkListEdit>("c1ButtonCalculate", f =>
            {
                ComboBox type = (ComboBox)f.Controls.Find("comboBoxConfig", true)[0];
                type.Text = "方形基坑";
                // Setting Text does not raise SelectionChangeCommitted, so the handler is called
                // directly to load the variables of 方形基坑.
                UiDriver.Call(f, "comboBoxConfig_SelectionChangeCommitted", type, EventArgs.Empty);
                C1FlexGrid variables = Grid(f, "c1FlexGridEarthworkMount");
                // Row 1 of the variable grid is a and row 2 is h; column 2 holds the value.
                UiDriver.Type(variables, 1, 2, "1");     // a 坑底宽
                UiDriver.Type(variables, 2, 2, "1.5");   // h 坑深
                UiDriver.Type(Grid(f, "c1FlexGridRate"), 2, 2, "40");   // 坚土; 普通土 takes the rest
                // a formula with a variable the type does not have is refused and the dialog stays
                Control formula = f.Controls.Find("c1TextBoxFormula", true)[0];
                // Kept so the formula can be restored after the refused attempt.
                string given = formula.Text;
                formula.Text = given + "+k";
                ((Button)f.Controls.Find("c1ButtonCalculate", true)[0]).PerformClick();
                // "True" shows that the dialog was still visible after the refusal; the popup's
                // text is joined to it for one comparison.
                refused = f.Visible + " " + PopMessage.messageForm.ContentBox.Text;
                // The restored formula lets the dialog be accepted later with only known
                // variables.
                formula.Text = given;
            }))
            {
                ((Button)list.Controls.Find("buttonAddSibling", true)[0]).PerformClick();
            }
            Assert.Equal("True 存在未知变量，请重新输入！", refused);

            // Exactly one child must exist, so the dialog added one earthwork and no more.
            EarthWorkEntity earthwork = Assert.Single(project.EarthWorkEntityRoot.Children);
            Assert.Equal(new object[] { "方形基坑", "普通坑", 1.5m }, new object[] { earthwork.Name, earthwork.Holetype, earthwork.HoleDepth });
            // Only the two soils with a share appear, in this order; 60 is what remains after 坚土
            // takes 40.
            Assert.Equal(new[] { "普通土:60", "坚土:40" }, earthwork.SoilPercentList.Select(s => s.Name + ":" + s.Percent.ToString("0.##")));

            // the number of pits is typed in the list's own grid
            C1FlexGridBase grid = list.Controls.Find("panel1", true)[0].Controls.OfType<C1FlexGridBase>().First(g => g.Visible);
            // Row 1 is the new earthwork and column 3 is its count; typing 4 sets Amount and marks
            // the project as edited.
            UiDriver.Type(grid, 1, 3, "4");
            Assert.Equal(4m, earthwork.Amount);
            Assert.True(project.IsEdit);

            // frustum h/3·(A²+B²+AB), A = a+2fy, B = A+2fb·h: 普通土 (fy .2, fb .17) 4.14105 m³ a pit, 坚土 (fb .1) 3.615
            IDictionary<string, decimal> rations = EarthWorkCalulate.CalculateEarthWork(earthwork);
            // For 普通土, A = 1 + 2·0.2 = 1.4 and B = 1.4 + 2·0.17·1.5 = 1.91. That gives 0.5·(1.96 +
            // 3.6481 + 2.674) = 4.14105 per pit, and ×4 pits ×0.6 = 9.93852.
            Assert.Equal(4.14105m * 4 * 0.6m, rations["PX2-7"]);
            // For 坚土, B = 1.4 + 2·0.1·1.5 = 1.7, so 0.5·(1.96 + 2.89 + 2.38) = 3.615, and ×4 ×0.4
            // = 5.784.
            Assert.Equal(3.615m * 4 * 0.4m, rations["PX2-10"]);

            string zip = Path.Combine(m_dir, "工程.ctpdrcprj");
            Assert.True(new BaseInfoEntityManager(project).Save(zip, true));
            // A fresh entity proves that the values come from the file and not from the project in
            // memory.
            ProjectEntity loaded = new ProjectEntity(null);
            new BaseInfoEntityManager(loaded).Open(zip, true);   // false: this project has no crossing or index sections
            EarthWorkEntity read = Assert.Single(loaded.EarthWorkEntityRoot.Children);
            // Compares name, formula, hole type, depth, count, the variables typed in the dialog
            // and the soil split, all formatted as in the earlier checks.
            Assert.Equal(new object[] { earthwork.Name, earthwork.Formula, earthwork.Holetype, 1.5m, 4m, "a=1 h=1.5", "普通土:60 坚土:40" },
                new object[] { read.Name, read.Formula, read.Holetype, read.HoleDepth, read.Amount,
                    string.Join(" ", read.HoleVariableList.Select(v => v.Code + "=" + v.Value.ToString("0.##"))),
                    string.Join(" ", read.SoilPercentList.Select(s => s.Name + ":" + s.Percent.ToString("0.##"))) });
            // The reloaded earthwork must give the same ration codes with the same quantities.
            Assert.Equal(rations, EarthWorkCalulate.CalculateEarthWork(read));
        }

        [Fact]
        public void DefaultSoilSplitKeepsItsTotalAndIsAppliedToExistingEarthwork()
        {
            ProjectEntity project = NewProject();
            // This earthwork is added directly and not through the UI; its 100% 普通土 split is what
            // the extend step overwrites.
            EarthWorkEntity earthwork = new EarthWorkEntity { Name = "方形基坑" };
            earthwork.SoilPercentList.Add(new SoilPercent { Name = "普通土", Percent = 100 });
            project.EarthWorkEntityRoot.AddChild(earthwork);
            // the template's catalog that receives the earthwork rations when quantities are totalled
            CatalogEntity catalog = (CatalogEntity)QuantityFactory.GetInstance(DefineEnum.QuantityType.CATALOG, project);
            catalog.Name = "土石方工程";
            project.BuildQuantityTable.AddChild(catalog);
            // Kept in m_form so Dispose closes it even when an assertion fails.
            FormDefaultSoilPercent form = new FormDefaultSoilPercent(project);
            m_form = form;
            form.Show();
            C1FlexGrid grid = Grid(form, "c1FlexGridRate");

            UiDriver.Type(grid, 2, 2, "30");                  // 坚土 30: 普通土 becomes the remaining 70
            // Row 1 is 普通土; 100 − 30 leaves 70.
            Assert.Equal("70", grid.GetDataDisplay(1, 2));
            UiDriver.Type(grid, 3, 2, "80");                  // 松砂石 80 would leave 普通土 below 0: put back
            Assert.Equal("0", grid.GetDataDisplay(3, 2));
            Assert.Equal("70", grid.GetDataDisplay(1, 2));

            // The extend button asks through a FormMessageBox, and the cover-all choice applies
            // the split to the existing earthwork.
            using (UiDriver.DriveDialog<FormMessageBox>("buttonCoverAll"))
            {
                ((Button)form.Controls.Find("c1ButtonExtendUpdateAll", true)[0]).PerformClick();
            }
            // The earthwork now carries only the soils with a share, 70 and 30.
            Assert.Equal(new[] { "普通土:70", "坚土:30" }, earthwork.SoilPercentList.Select(s => s.Name + ":" + s.Percent.ToString("0.##")));

            ((Button)form.Controls.Find("c1ButtonOK", true)[0]).PerformClick();
            // Pressing OK closes the form with OK.
            Assert.Equal(DialogResult.OK, form.DialogResult);
            // The project's default list keeps all four soils in order, including the zero shares.
            Assert.Equal(new[] { "普通土:70", "坚土:30", "松砂石:0", "泥水坑:0" },
                project.EarthWorkEntityRoot.SoilPercentList.Select(s => s.Name + ":" + s.Percent.ToString("0.##")));
        }
    }
}
