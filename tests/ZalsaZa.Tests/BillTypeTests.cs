/*
 * Drives the bill editor of a bill project through its own click handlers and then checks the
 * project model. Each test opens an editor with BillEditor, fills it by importing bills or
 * entering a standard design, and calls a handler by name through UiDriver.Call. Modal dialogs
 * opened by that handler are answered by the callback given to UiDriver.AnsweringPosted, which
 * chooses its action by the dialog's type and closes any other dialog. Results are read from the
 * ProjectEntity, from a standard design library reopened from disk, and from the text PopMessage
 * last showed.
 */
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
using Model.ProjectReportModel;
using Model.ResourceModel;
using UI.Project.CommonForm;
using UI.Project.QuantityEdit;
using UI.ProjectManager;
using UI.Resource.TypicalCostLib;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The ordinary bills of a bill project (配网清单计价) as the project's bill lists find them, behind the main window's
    /// licence check: bills imported in 标准设计录入 get their characteristics from 设置清单特征, the bills of a standard
    /// design and the other bills are numbered (1, 1.1 …), and a standard design costs what its bills cost.
    /// </summary>
    [Collection("ProgramFolder")]
    public class BillTypeTests : BillProjectTests
    {
        [Fact]
        public void CharacteristicsSetFor设置清单特征ReachTheImportedBills()
        {
            Control editor = BillEditor("清单特征", out _, out ProjectEntity project);
            ImportBills(editor, m_dir);
            // The imported bills are captured before the dialog runs, so the asserts check the
            // same entities the dialog was meant to change.
            BillEntity[] bills = project.CatalogNameDic[Earthwork].Children.Cast<BillEntity>().ToArray();
            var grid = UiDriver.Field<C1FlexGridBase>(editor, "m_c1FlexGridCombination");
            // Children[1] is the 其他 group; selecting its row in the first non-fixed column picks
            // the group whose bills the dialog lists.
            grid.Select(UiDriver.RowOf(grid, project.CombinationQuantityTable.Children[1]), grid.Cols.Fixed);   // the 其他 row

            // 设置清单特征: every bill listed and ticked; 自定义清单项目特征 电压等级=10kV, 杆型=直线杆; 确定, 是
            string[] listed = null;
            // The callback runs once for each dialog in turn. The null check on listed means a
            // second FormBatchSetBillCharacter falls through to the final branch and is closed.
            UiDriver.AnsweringPosted(modal =>
            {
                if (modal is FormBatchSetBillCharacter && listed == null)
                {
                    C1FlexGridBase list = UiDriver.Field<C1FlexGridBase>(modal, "c0FlexGridBill");
                    // Reads the Code column of every row from Rows.Fixed up to Rows.Count, which
                    // leaves the header rows out.
                    listed = Enumerable.Range(list.Rows.Fixed, list.Rows.Count - list.Rows.Fixed).Select(r => list[r, "Code"].ToString()).ToArray();
                    UiDriver.Field<ToolStripMenuItem>(modal, "menuItemUserDifine").PerformClick();
                    UiDriver.Click(modal, "buttonOk");
                }
                else if (modal is FormSetCharacterItem)
                {
                    C1FlexGridBase items = UiDriver.Field<C1FlexGridBase>(modal, "c0FlexGridCharacter");
                    foreach (string[] item in new[] { new[] { "电压等级", "10kV" }, new[] { "杆型", "直线杆" } })
                    {
                        // Each add call appends a row, so Rows.Count - 1 is the row just added;
                        // column 1 takes the name and column 2 the value.
                        UiDriver.Call(modal, "tsMenuItemAdd_Click", null, EventArgs.Empty);
                        int row = items.Rows.Count - 1;
                        UiDriver.Type(items, row, 1, item[0]);
                        UiDriver.Type(items, row, 2, item[1]);
                    }
                    UiDriver.Click(modal, "buttonOk");
                }
                else if (modal is FormMessageBox) modal.DialogResult = DialogResult.Yes;   // 是否批量设置项目特征？
                else modal.Close();
            }, () => UiDriver.Call(editor, "cbtSetBillCharacter_Click", null, EventArgs.Empty));

            // The dialog listed every imported bill, in the project's order.
            Assert.Equal(bills.Select(b => b.Code), listed);
            // Each bill's characteristics are compared in order, as name=value pairs.
            Assert.All(bills, b => Assert.Equal(new[] { "电压等级=10kV", "杆型=直线杆" }, b.CharacterItemList.Select(c => c.CharacterName + "=" + c.CharacterValue)));
            Assert.Equal("批量设置清单项目特征成功！", PopMessage.messageForm.ContentBox.Text);
        }

        [Fact]
        public void ASheetByStandardDesignAddsTheDesignsWithTheirBillsAndTheOtherBills()
        {
            Control editor = BillEditor("按标准设计", out _, out ProjectEntity project);
            // Builds one sheet row of seven cells in the header order below, leaving 项目特征 and 费用编码
            // blank.
            string[] Row(string no, string code, string name, string unit = "", string amount = "") => new[] { no, code, name, "", unit, amount, "" };
            // Rows numbered 1.1 and 1.2 follow their design row, and the rows after 其他工程量清单 are
            // loose bills.
            ImportBills(editor, m_dir, "toolStripMenuItemImportCombinBill_Click", new[] { "序号", "清单编码", "名称及说明", "项目特征", "单位", "工程量", "费用编码" },
                Row("", "", "标准设计及清单"), Row("1", "SJ-01", "试验标准设计甲", "基", "2"), Row("1.1", "PA0101001", "混凝土杆", "根", "3"), Row("1.2", "PT0201002", "架空导线", "km", "0.5"),
                Row("2", "SJ-02", "试验标准设计乙", "基", "1"), Row("2.1", "PA0101002", "钢管杆", "根", "1"),
                Row("", "", "其他工程量清单"), Row("1", "PA0201001", "挖坑", "m3", "10"), Row("2", "PA0201002", "回填", "m3", "6"));

            // 标准设计: the designs, each with its bills; 其他: the loose bills; every bill under 土石方工程
            string Amounts(IEnumerable<QuantityBaseEntity> items) => string.Join(" ", items.Select(q => q.Name + "×" + q.Amount.ToString("0.####") + (q is CombinationEntity ? "(" + Amounts(q.Children) + ")" : "")));
            Assert.Equal("试验标准设计甲×2(混凝土杆×3 架空导线×0.5) 试验标准设计乙×1(钢管杆×1)", Amounts(project.CombinationQuantityTable.Children[0].Children));
            Assert.Equal("挖坑×10 回填×6", Amounts(project.CombinationQuantityTable.Children[1].Children));
            // Five bills are filed under Earthwork: three belong to the designs and two are loose;
            // the design rows themselves are not counted.
            Assert.Equal(5, project.CatalogNameDic[Earthwork].Children.Count);
        }

        [Fact]
        public void A组合件另存DesignHoldsItsEarthworkOnceWhenTheLibraryIsOpenedAgain()
        {
            Control editor = BillEditor("组合件另存", out FormProjectBudget window, out ProjectEntity project);
            // The default standard design library is both the source of the design and the file
            // reopened after the save.
            string library = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN);
            EnterDesign(window, editor, project, library, "PW-10-N12", 1);
            CombinationEntity design = project.GetAllCombination().Single();
            // Two earthwork entries are added so the saved copy can be checked for holding them
            // exactly once.
            foreach (string pit in new[] { "试坑甲", "试坑乙" }) design.EarthWorkList.Add(new EarthWorkEntity { Name = pit });
            var grid = UiDriver.Field<C1FlexGridBase>(editor, "m_c1FlexGridCombination");
            grid.Select(UiDriver.RowOf(grid, design), grid.Cols.Fixed);

            // 组合件另存 into 示例标准设计库 ▸ 10kV架空线路 ▸ 混凝土杆, 确定
            UiDriver.AnsweringPosted(modal =>
            {
                if (modal is FormTypicalChapterSelect)
                {
                    ComboBox libraries = UiDriver.Field<ComboBox>(modal, "comboBoxDocument");
                    // The library is chosen by its displayed text and the chapter row by its
                    // UserData's CatalogName, so row positions do not matter.
                    libraries.SelectedIndex = libraries.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("示例标准设计库");
                    var chapters = UiDriver.Field<C1FlexGridBase>(modal, "m_c1FlexGridExtendCatalog");
                    chapters.Row = Enumerable.Range(0, chapters.Rows.Count).First(r => (chapters.Rows[r].UserData as ResStandardDesignCatalogEntity)?.CatalogName == "混凝土杆");
                    UiDriver.Click(modal, "c1ButtonOK");
                }
                else modal.Close();
            }, () => UiDriver.Call(editor, "cbtCombinationSaveAs_Click", null, EventArgs.Empty));

            Assert.StartsWith("组件保存成功", PopMessage.messageForm.ContentBox.Text);
            // The library is reopened from disk, and the last design with this code is taken as
            // the copy just saved.
            ResStandardDesignEntity saved = StandardDesignLibManager.Open(library).FindStandardDesignListByCode("PW-10-N12").Last();
            Assert.Equal(new[] { "混凝土杆组立", "横担安装" }, saved.QuantityRoot.Children.Select(b => b.Name));   // reading its bills loads the earthwork too
            // Two entries rather than four show the earthwork was not added a second time when the
            // bills were read.
            Assert.Equal(new[] { "试坑甲", "试坑乙" }, saved.EarthWorkList.Select(e => e.Name));
        }

        [Fact]
        public void StandardDesignsAndTheOtherBillsAreNumberedAsTheProjectOpens()
        {
            Control editor = BillEditor("序号", out FormProjectBudget window, out ProjectEntity project);
            ImportBills(editor, m_dir);
            // Entered after ImportBills, so the project holds both a standard design and other
            // bills.
            EnterDesign(window, editor, project, SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN), "PW-10-N12", 2);

            // saved through 保存, then opened: 标准设计 一, the design 1 and its bills 1.1, 1.2; 其他 二, its bills 1, 2
            string path = project.BaseInfo.FilePath;
            UiDriver.Call(m_main, "ribbonButtonSaveProject_Click", null, EventArgs.Empty);
            // Closing the window brings up the save prompt, which is answered 否 because the ribbon
            // handler has already saved.
            UiDriver.AnsweringPosted(modal => modal.DialogResult = DialogResult.No, window.Close);   // 是否保存工程…？ 否: it is saved
            // Opening from disk means the order numbers checked are those assigned on opening, not
            // those the editor assigned.
            ProjectEntity opened = ProjectEntityManager.OpenProject(path, new ReportDataManager(), true, false, true);
            // Groups take 一 and 二, designs and loose bills restart at 1 in each group, and a
            // design's bills are numbered 1.1, 1.2 under it.
            Assert.Equal(new[] { "标准设计 一", "10kV耐张杆 12m单回路 1", "混凝土杆组立 1.1", "横担安装 1.2", "其他 二", "混凝土杆 1", "架空导线 2" },
                opened.CombinationQuantityTable.Children.SelectMany(c => c.GetEnumerator()).OfType<CatalogEntity>().Select(q => q.Name + " " + q.OrderNumber));
        }

        [Fact]
        public void AStandardDesignCostsWhatItsBillsAndTheirEquipmentCost()
        {
            Control editor = BillEditor("组件造价", out FormProjectBudget window, out ProjectEntity project);
            // The design comes from a typical-cost library under TypicalCostLib rather than from
            // the default standard design library.
            EnterDesign(window, editor, project, Path.Combine(SystemPath.TypicalCostLib, "配网", "2012年南网典型造价库V1.0(清单版).binary"), "DZ-PD-01", 1);

            // the editor's own recalculation after the entry: the design's rows are its bills, its 实际 cost their total and the transformer
            CombinationEntity design = project.GetAllCombination().Single();
            BillEntity[] bills = design.Children.Cast<BillEntity>().ToArray();
            Assert.Equal(new[] { "混凝土杆组立", "横担安装", "配电变压器安装" }, bills.Select(b => b.Name));
            // ActualModuleCost, 66453.81, is exactly the bills' TotalPrice of 4453.81 plus their
            // EquipmentFee of 62000.
            Assert.Equal(new[] { 4453.81m, 62000m, 66453.81m }, new[] { bills.Sum(b => b.TotalPrice), bills.Sum(b => b.EquipmentFee), design.ActualModuleCost });
        }
    }
}
