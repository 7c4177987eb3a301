/*
 * Constructs each listed screen against a project created from a shipped template, then disposes
 * it; a screen passes when its construction completes without throwing. The class joins the
 * ProgramFolder collection, so xUnit does not run it alongside the other tests that use the
 * program folder. Each instance ships the template library and Setting.binary through UiDriver.
 * Dispose removes them again and resets ProjectEntityManager's static project state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Base.BaseSetting;
using Business.Command;
using Model.FeeTableModel;
using Model.ProjectModel;
using UI.Project.ProjectFee;
using UI.Project.ProjectFee.FormulaCheck;
using UI.Project.QuantityEdit;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>Screens whose InitializeComponent reads images, grid layouts and styles from their .resx build on a template project.</summary>
    [Collection("ProgramFolder")]
    public class DesignerResourcesTests : IDisposable
    {
        /// <summary>
        /// The list is built per test instance, so every theory case ships its files afresh, and
        /// Dispose removes exactly the paths this list holds.
        /// </summary>
        private readonly List<string> m_shipped = new List<string> { UiDriver.ShipToProgramFolder(Path.Combine("模板库", "工程模板")), UiDriver.ShipToProgramFolder("Setting.binary") };

        public void Dispose()
        {
            // ProjectEntityManager is static, so without clearing it the project created in one
            // case would still be registered and active in the next.
            ProjectEntityManager.Clear(); ProjectEntityManager.ActiveProject = null;
            m_shipped.ForEach(UiDriver.Remove);
        }

        /// <summary>
        /// Each name is a separate case with its own instance and its own new project.
        /// </summary>
        [Theory]
        [InlineData("FormCalcCustomConfig")] [InlineData("FormCreateCollectFeeTable")] [InlineData("FormDesignFee4ImpMain")] [InlineData("FormEditFormula")]
        [InlineData("FormLongDistanceFee")] [InlineData("FormPriceFloat")] [InlineData("FormSpecialFee")] [InlineData("FormSubseChoosen")] [InlineData("FormSurveyFee")]
        [InlineData("FormTotalBudgetTable")] [InlineData("UserControlTotalFeePrintRow")] [InlineData("FormStattisticsItemSelect")] [InlineData("UserControlBillWorkContent")]
        public void ScreenBuildsFromItsResources(string screen)
        {
            ProjectEntity project = new ProjectEntity(null);
            // Creates a distribution (PROJECT_EDE) ration-mode project whose model path points at
            // the 定额计价 template in the shipped library. Its file path sits in the temporary folder
            // and uses the distribution ration file type.
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE; project.BaseInfo.ProjectMode = ProjectMode.RATION;
            project.BaseInfo.FilePath = Path.Combine(Path.GetTempPath(), "DesignerResources" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE);
            project.BaseInfo.ProjectModelPath = Path.Combine(SystemPath.ProjectTemplatePath, "配网", "定额计价", "定额计价.cymerio");
            ProjectEntityManager.CreateProject(project);
            project.SurveyFeeTable = new FeeTableTemplate<SurveyFeeEntity> { FeeEntity = new SurveyFeeEntity() }; // as with the survey fee feature on
            // The map holds factories rather than instances, so only the screen named by the case
            // is built; a name missing from the map throws KeyNotFoundException.
            var screens = new Dictionary<string, Func<Control>> {
                ["FormCalcCustomConfig"] = () => new FormCalcCustomConfig(project),
                ["FormCreateCollectFeeTable"] = () => new FormCreateCollectFeeTable(project),
                ["FormDesignFee4ImpMain"] = () => new FormDesignFee4ImpMain(project),
                ["FormEditFormula"] = () => new FormEditFormula(new CommonVariable(), FormEditFormula.FormulaType.DYNAMIC_REPORT, ""),
                ["FormLongDistanceFee"] = () => new FormLongDistanceFee(project, new CommandManager(null)),
                ["FormPriceFloat"] = () => new FormPriceFloat(),
                ["FormSpecialFee"] = () => new FormSpecialFee(project, new CommandManager(null)),
                ["FormSubseChoosen"] = () => new FormSubseChoosen(project, false),
                ["FormSurveyFee"] = () => new FormSurveyFee(project, new CommandManager(null)),
                ["FormTotalBudgetTable"] = () => new FormTotalBudgetTable("", ""),
                ["UserControlTotalFeePrintRow"] = () => new UserControlTotalFeePrintRow(new TotalFeeEntity()),
                ["FormStattisticsItemSelect"] = () => new FormStattisticsItemSelect(),
                ["UserControlBillWorkContent"] = () => new UserControlBillWorkContent() };
            // The using block disposes the control and its window handles at the end of each case.
            using (Control control = screens[screen]()) Assert.NotNull(control);
        }
    }
}
