/*
 * Shows a project's components in a grid with two header rows, next to the typical-cost library
 * entries they are linked to, and lets the user link, unlink, auto-link, import and export those
 * links. On Load the grid is built (InitFlexGrid, then InitStyle), typical costs are recalculated
 * and LoadCombination fills the rows; every editing path calls LoadCombination again after it
 * changes CombinationEntity fields. Links are written onto CombinationEntity objects by
 * UpdateRowData, auto-link and Excel import, and each checks how single-project and overhead-line
 * components may pair with library items before writing. Each of those paths uses FillCombination
 * to copy link data from another component that already shares the same library ID. Every data row
 * carries two embedded buttons held in m_ctlArrayList. m_selectRowIndex, set by grid clicks or by
 * those buttons, tells the handlers which row to act on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using Base.BaseInterface;
using Model.ProjectModel;
using Model.ResourceModel;
using UI.Project.CommonForm;
using C1.Win.C1Input;
using System.IO;
using Plugin.TypicalCostPlugin;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlTypicalAnalyze : UserControl, IResourceOwner
    {
        /// <summary>
        /// Inclusive range of grid data rows whose library columns LoadCombination merges into one
        /// cell, because consecutive components share the same LibCombinationID.
        /// </summary>
        public struct MergeRow
        {
            public int beginRow;
            public int endRow;
        }
        /// <summary>
        /// Header texts the import Excel sheet must contain and the export DataTable uses;
        /// checkImportExcelIsCorrect accepts a sheet only when all four are present.
        /// </summary>
        private const string COMBINATION_CODE_COLUMN = "组件编号";
        private const string COMBINATION_NAME_COLUMN = "组件名称";
        private const string MODULE_CODE_COLUMN = "组件或模块编号";
        private const string MODULE_NAME_COLUMN = "组件或模块名称";
        private const int DATATABLE_COLUMN_COUNT = 4;
        private const int BEGIN_ROW = 2;//EXCEL导入跳过表头的行数
        private const int END_COL = 3;//EXCEL导入的列数

        /// <summary>
        /// Yellow style created in ResetStyle and applied by LoadCombination to the CombType cell
        /// of any component whose type maps to an empty display name; it must exist before
        /// LoadCombination runs.
        /// </summary>
        private CellStyle ThresholdStyle;//不满足单项工程的列用黄色底色标示
        //定义典型造价库路径
        private string m_typicalLibFullPath
        {
            // Picks the library file from the project's pricing mode, one file for BILL and
            // another for RATION. Any other mode, or a missing project, yields an empty string,
            // which File.Exists rejects, so callers fall into their "library does not exist"
            // message.
            get
            {
                if (null == m_projectEntity) return "";//20160511 BUG249204
                if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                {
                    return SystemPath.TypicalCostLib + "配网\\2012年南网典型造价库V1.0(清单版).binary";
                }
                else if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                {
                    return SystemPath.TypicalCostLib4Ration + "配网\\2012年南网典型造价库V1.0(定额版).binary";
                }
                else
                    return "";
            }
        }
        /// <summary>
        /// Once set, the yellow-cell warning in LoadCombination is not shown again until
        /// HideLibForm clears the flag.
        /// </summary>
        public bool bShowTip = false;//是否显示有不满足项
        /// <summary>
        /// Cell value captured in BeforeEdit so that AfterEdit can return early when the value is
        /// unchanged.
        /// </summary>
        private object oldValue = null;
        private ProjectEntity m_projectEntity = null;

        /// <summary>
        /// Computes typical and actual costs per component, owns the library data manager used by
        /// import, and is the second source searched in GetResourceByPath.
        /// </summary>
        private TypicalCostCalculate TypicalCalculate = null;
        /// <summary>
        /// FlexInnerControl entries, exactly two per data row in row order: the link button at even
        /// indexes and the compare/index button at odd indexes. LoadCombination relies on this
        /// layout to reuse them.
        /// </summary>
        private ArrayList m_ctlArrayList = new ArrayList();
        /// <summary>
        /// Library search window, created lazily by LoadResourceLib. Once created it is kept and
        /// reused by linking and auto-link, and it is closed only when the handle is destroyed.
        /// </summary>
        private FormTypicalSearch m_frmTypicalSearch = null;
        private UIEventCommand m_currentUICommand;
        /// <summary>
        /// Grid row the row-level handlers act on. It is -1 after a click with no selection; 0 and
        /// 1 are header rows, which the handlers reject with "&gt; 0" or "&lt;= 0" checks.
        /// </summary>
        private int m_selectRowIndex = -1;
        private CompareDetail m_compareDetail = null;
        /// <summary>
        /// Set by SetFormLock from the project's password authority. It enables the link buttons
        /// and is passed to the dialogs so they open read-only.
        /// </summary>
        private bool m_UIEnable = true;//如果没有编辑权限，为禁用状态

        public UIEventCommand CurrentUICommand
        {
            get { return m_currentUICommand; }
        }

        /// <summary>
        /// Only wires up data objects here; the grid columns, styles and rows are built later, in
        /// the Load handler.
        /// </summary>
        public UserControlTypicalAnalyze(ProjectEntity projectEntity)
        {
            InitializeComponent();
            this.buttonImport.Image = SystemPath.ImageList1616.Images["16-16-导入.png"];
            this.buttonExport.Image = SystemPath.ImageList1616.Images["16-16-导出.png"];
            m_projectEntity = projectEntity;
            // The calculator and the compare manager below are both bound to the same project
            // instance.
            TypicalCalculate = new TypicalCostCalculate(m_projectEntity);
            m_currentUICommand = new UIEventCommand();
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);

            m_compareDetail = new CompareDetail();
            m_compareDetail.leftTopName = "典设标准组件";
            m_compareDetail.rightTopName = "工程实际组件";
            m_compareDetail.Manager = new CompareManager(m_projectEntity);
        }
        //加载本界面数据之前，需要先调用该方法，以更新引用典造的数据
        public void UpdateProjectConnectLibData()
        {
            // Forwards to the library manager so that components referencing library data are
            // refreshed before the grid is loaded.
            if (TypicalCalculate != null)
            {
                TypicalCalculate.TypicalManager.UpdateProjectConnectLibData();
            }
        }
        /// <summary>
        /// Runs when the owning command activates this view: it rebuilds all derived data and then
        /// the grid. Cutting the grid back to its two header rows first keeps stale rows from
        /// pointing at components that were removed elsewhere while the new quantities are
        /// calculated.
        /// </summary>
        private void m_currentUICommand_OnActiveEvent()
        {
            c1FlexGridCombinationList.Rows.Count = 2;//解决在界面打开的情况下，其它界面增加或删除了组件，不刷新组件界面的BUG
            m_projectEntity.CombinationQuantityTable.Calculate(m_projectEntity);//解决在界面打开的情况下，其它界面增加或删除了组件，不刷新组件界面的BUG
            MaterialIndexCalculate calc = new MaterialIndexCalculate(m_projectEntity);
            // Material indices are recalculated before typical costs because costs for
            // overhead-line links are read through those indices.
            calc.CalculateTypicalMaterialIndex();

            TypicalCalculate.CalcAllTypicalCost();

            // Lock state is refreshed before LoadCombination so that newly created link buttons
            // get the current m_UIEnable value.
            SetFormLock(m_projectEntity);
            LoadCombination();
        }
        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitFlexGrid()
        {
            c1FlexGridCombinationList.AllowSorting = AllowSortingEnum.None;
            c1FlexGridCombinationList.AllowResizing = AllowResizingEnum.Both;
            c1FlexGridCombinationList.Rows.Count = 2;
            c1FlexGridCombinationList.Cols.Count = 16;
            #region 列定义

            // The resulting indexes are fixed by this order: No 0, CombType 1, CombCode 2 to
            // Amount 5, LibCombCode 6 to LibAmount 9, MatchOper 10, DiffOper 11, TypicalTotalPrice
            // 12 to DiffPrice 14, DiffReason 15. LoadCombination merges by these raw numbers.
            int colIndex = 0;
            c1FlexGridCombinationList.Cols[colIndex++].Name = "No";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "CombType";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "CombCode";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "CombName";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "Unit";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "Amount";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "LibCombCode";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "LibCombName";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "LibUnit";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "LibAmount";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "MatchOper";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "DiffOper";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "TypicalTotalPrice";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "RealTotalPrice";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "DiffPrice";
            c1FlexGridCombinationList.Cols[colIndex++].Name = "DiffReason";

            c1FlexGridCombinationList.Cols["No"].DataType = typeof(string);
            c1FlexGridCombinationList.Cols["CombType"].DataType = typeof(string);
            c1FlexGridCombinationList.Cols["CombCode"].DataType = typeof(string);
            c1FlexGridCombinationList.Cols["CombName"].DataType = typeof(string);
            c1FlexGridCombinationList.Cols["Unit"].DataType = typeof(string);
            c1FlexGridCombinationList.Cols["LibCombCode"].DataType = typeof(string);
            c1FlexGridCombinationList.Cols["LibCombName"].DataType = typeof(string);
            c1FlexGridCombinationList.Cols["LibUnit"].DataType = typeof(string);
            c1FlexGridCombinationList.Cols["DiffReason"].DataType = typeof(string);
            //让表格显示专业类型的名字，而不是存储名字
            ListDictionary pMapThird = new ListDictionary();
            ListDictionary pMap = GlobalVariables.Instance().GetProfessionalType();
            // With the blank-edit feature the map gets a leading empty entry, so the user can
            // clear the type; AfterEdit turns a blank value into UNKNOW_TYPE.
            pMapThird.Add("", "");
            foreach (object item in pMap.Keys)
            {
                pMapThird.Add(item, pMap[item]);
            }
            // AfterEdit parses the chosen key with Enum.Parse, so the keys of the
            // professional-type map must be ModelProfessionalType member names.
            if (GlobalVariables.GetFeatures(DefineEnum.Features.TypicalBlankEdit))
            {
                c1FlexGridCombinationList.Cols["CombType"].DataMap = pMapThird;
            }
            else
            {
                c1FlexGridCombinationList.Cols["CombType"].DataMap = pMap;
            }

            c1FlexGridCombinationList.Cols["No"].Caption = "序号";
            c1FlexGridCombinationList.Cols["CombType"].Caption = "所属单项工程";

            // A chained assignment writes one group caption into both the row 0 cells and the
            // column captions of all four columns, so the merged header shows a single label.
            c1FlexGridCombinationList.Rows[0]["CombCode"] = c1FlexGridCombinationList.Rows[0]["CombName"] =
                c1FlexGridCombinationList.Rows[0]["Unit"] = c1FlexGridCombinationList.Rows[0]["Amount"] =
                c1FlexGridCombinationList.Cols["CombCode"].Caption = c1FlexGridCombinationList.Cols["CombName"].Caption =
                c1FlexGridCombinationList.Cols["Unit"].Caption = c1FlexGridCombinationList.Cols["Amount"].Caption = "方案/模块";
            c1FlexGridCombinationList.Rows[1]["CombCode"] = "编号";
            c1FlexGridCombinationList.Rows[1]["CombName"] = "名称";
            c1FlexGridCombinationList.Rows[1]["Unit"] = "单位";
            c1FlexGridCombinationList.Rows[1]["Amount"] = "数量";

            c1FlexGridCombinationList.Rows[0]["LibCombCode"] = c1FlexGridCombinationList.Rows[0]["LibCombName"] =
                c1FlexGridCombinationList.Rows[0]["LibUnit"] = c1FlexGridCombinationList.Rows[0]["LibAmount"] =
                c1FlexGridCombinationList.Cols["LibCombCode"].Caption = c1FlexGridCombinationList.Cols["LibCombName"].Caption =
                c1FlexGridCombinationList.Cols["LibUnit"].Caption = c1FlexGridCombinationList.Cols["LibAmount"].Caption = "典型方案/模块";
            c1FlexGridCombinationList.Rows[1]["LibCombCode"] = "编号";
            c1FlexGridCombinationList.Rows[1]["LibCombName"] = "名称";
            c1FlexGridCombinationList.Rows[1]["LibUnit"] = "单位";
            c1FlexGridCombinationList.Rows[1]["LibAmount"] = "数量";

            c1FlexGridCombinationList.Rows[0]["TypicalTotalPrice"] =
                c1FlexGridCombinationList.Rows[0]["RealTotalPrice"] = c1FlexGridCombinationList.Rows[0]["DiffPrice"] = "本体造价";
            c1FlexGridCombinationList.Rows[1]["TypicalTotalPrice"] = "典型A";
            c1FlexGridCombinationList.Rows[1]["RealTotalPrice"] = "实际C";
            c1FlexGridCombinationList.Rows[1]["DiffPrice"] = "差异C-A";
            c1FlexGridCombinationList.Cols["Amount"].DataType = typeof(decimal?);
            c1FlexGridCombinationList.Cols["LibAmount"].DataType = typeof(decimal?);
            c1FlexGridCombinationList.Cols["TypicalTotalPrice"].DataType = typeof(decimal?);
            c1FlexGridCombinationList.Cols["RealTotalPrice"].DataType = typeof(decimal?);
            c1FlexGridCombinationList.Cols["DiffPrice"].DataType = typeof(decimal?);

            c1FlexGridCombinationList.Cols["DiffReason"].Caption = "差异原因";

            c1FlexGridCombinationList.Rows[0]["MatchOper"] =
            c1FlexGridCombinationList.Rows[0]["DiffOper"] = c1FlexGridCombinationList.Cols["MatchOper"].Caption =
            c1FlexGridCombinationList.Cols["DiffOper"].Caption = "用户操作";

            // Custom merging: only the ranges added explicitly below, plus the per-group ranges
            // LoadCombination adds, are merged.
            c1FlexGridCombinationList.AllowMerging = AllowMergingEnum.Custom;//自己控制合并
            c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(0, c1FlexGridCombinationList.Cols["No"].Index, 1, c1FlexGridCombinationList.Cols["No"].Index));
            c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(0, c1FlexGridCombinationList.Cols["CombType"].Index, 1, c1FlexGridCombinationList.Cols["CombType"].Index));
            c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(0, c1FlexGridCombinationList.Cols["CombCode"].Index, 0,
                c1FlexGridCombinationList.Cols["Amount"].Index));
            c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(0, c1FlexGridCombinationList.Cols["LibCombCode"].Index, 0,
                c1FlexGridCombinationList.Cols["LibAmount"].Index));
            c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(0, c1FlexGridCombinationList.Cols["TypicalTotalPrice"].Index, 0,
                c1FlexGridCombinationList.Cols["DiffPrice"].Index));
            c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(0, c1FlexGridCombinationList.Cols["DiffReason"].Index,
                1, c1FlexGridCombinationList.Cols["DiffReason"].Index));
            c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(0, c1FlexGridCombinationList.Cols["MatchOper"].Index,
                1, c1FlexGridCombinationList.Cols["DiffOper"].Index));

            // Every column except MatchOper, DiffOper, CombType and LibAmount is made read-only.
            // Only the type and the library quantity reach the AfterEdit logic, and the two button
            // columns stay interactive.
            for (int i = 0; i < c1FlexGridCombinationList.Cols.Count; i++)
            {
                {
                    if (c1FlexGridCombinationList.Cols[i].Name != "MatchOper" && "DiffOper" != c1FlexGridCombinationList.Cols[i].Name && "CombType" != c1FlexGridCombinationList.Cols[i].Name
                        && "LibAmount" != c1FlexGridCombinationList.Cols[i].Name)
                        c1FlexGridCombinationList.Cols[i].AllowEditing = false;
                }

                #endregion
            }
            c1FlexGridCombinationList.Rows[0].AllowMerging = true;
            // The first two rows become fixed, so data always starts at row 2. Every loop and
            // check in this class that begins at 2 depends on this.
            c1FlexGridCombinationList.Rows.Fixed = 2;
            c1FlexGridCombinationList.Rows[0].TextAlign = TextAlignEnum.CenterCenter;
            c1FlexGridCombinationList.Rows[1].TextAlign = TextAlignEnum.CenterCenter;

            for (int i = 0; i < c1FlexGridCombinationList.Cols.Count; i++)
            {
                c1FlexGridCombinationList.Cols[i].AllowMerging = true;
                c1FlexGridCombinationList.Cols[i].Width = 70;//调整默认宽度
            }
            c1FlexGridCombinationList.Cols["No"].Width = 30;
            c1FlexGridCombinationList.Cols["CombType"].Width = 90;
            c1FlexGridCombinationList.Cols["CombCode"].Width = c1FlexGridCombinationList.Cols["CombName"].Width =
            c1FlexGridCombinationList.Cols["LibCombCode"].Width = c1FlexGridCombinationList.Cols["LibCombName"].Width = 120;
            c1FlexGridCombinationList.Cols["MatchOper"].Width = 50;
            c1FlexGridCombinationList.Cols["DiffOper"].Width = 90;
            c1FlexGridCombinationList.Cols["DiffReason"].Width = 200;

            c1FlexGridCombinationList.ShowCellLabels = true;
            c1FlexGridCombinationList.SelectionMode = SelectionModeEnum.ListBox;
            // Paint keeps the embedded buttons positioned, and Click records the selected row.
            // Both are wired here rather than in the designer.
            c1FlexGridCombinationList.Paint += new PaintEventHandler(c1FlexGridCombinationList_Paint);
            c1FlexGridCombinationList.Click += new EventHandler(c1FlexGridCombinationList_Click);
        }
        #region 转换专业类型
        /// <summary>
        /// Maps a type to its display text. UNKNOW_TYPE and any unlisted value give an empty
        /// string, which LoadCombination treats as "type not set" and marks yellow.
        /// </summary>
        public string ChangeProfessinalType(DefineEnum.ModelProfessionalType professionalType)
        {
            switch (professionalType)
            {
                case DefineEnum.ModelProfessionalType.UNKNOW_TYPE:
                    return "";
                case DefineEnum.ModelProfessionalType.SUBSTATION:
                    return "配电站（开关站）工程";
                case DefineEnum.ModelProfessionalType.OVERHEADLINES:
                    return "架空线路工程";
                case DefineEnum.ModelProfessionalType.CABLES:
                    return "电缆线路工程";
                case DefineEnum.ModelProfessionalType.COMMUNICATION:
                    return "通信及调度自动化";
                case DefineEnum.ModelProfessionalType.SINGLEPROJECT:
                    return "工程相关单项工程";
                default:
                    return "";
            }
        }
        #endregion


        /// <summary>
        /// 点击表格内容响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridCombinationList_Click(object sender, EventArgs e)
        {
            // Reset first, so a click that leaves no selection also clears the target row and
            // blocks UpdateRowData and batch disconnect.
            m_selectRowIndex = -1;
            Row selectRow = C1FlexGridHelper.GetSelectedRow(c1FlexGridCombinationList);
            if (selectRow == null)
                return;
            // Ignores a row index outside the current row count before it moves the grid cursor.
            if (selectRow.Index >= c1FlexGridCombinationList.Rows.Count) return;//对应BUG 241827 在造价编制模块的典型造价关联关系中，有时上下翻界面，表格变宽
            c1FlexGridCombinationList.Row = selectRow.Index;
            m_selectRowIndex = selectRow.Index;
        }

        /// <summary>
        /// 更新表格某一行的数据
        /// </summary>
        /// <param name="combEntity">存储资源的单个组件</param>
        public void UpdateRowData(ModuleCommonEntity combEntity)
        {
            // Applies one library entry to every selected component. A stale or header selection,
            // or a null entity, changes nothing.
            if (m_selectRowIndex <= 0 || combEntity == null) return;

            // One flag per warning kind, so each message appears at most once per call even when
            // many rows are selected.
            bool showOtherTip = false;
            bool showRelationTip = false;
            bool showLineTip = false;

            // The answer given at the first prompt is reused for every later selected row that
            // needs the same type change.
            DialogResult replaceTip = DialogResult.Cancel;

            List<CombinationEntity> combList = C1FlexGridHelper.GetSelectItemList<CombinationEntity>(c1FlexGridCombinationList);
            foreach (CombinationEntity combEnt in combList)
            {
                if (null == combEnt) continue;

                if (combEnt.ProfessinalType == DefineEnum.ModelProfessionalType.SINGLEPROJECT)
                {
                    if (!showOtherTip)
                    {
                        PopMessage.PopupMessage("工程相关单项工程不能与典造库关联");
                        showOtherTip = true;
                    }
                    continue;
                }
                //按照造价库中的架空线路关联规则
                if (combEntity.TypeID == DefineEnum.ResCatalogType.MOUDLE)
                {
                    if (combEnt.ProfessinalType != DefineEnum.ModelProfessionalType.OVERHEADLINES && combEnt.ProfessinalType != DefineEnum.ModelProfessionalType.UNKNOW_TYPE)
                    {
                        if (!showRelationTip)
                        {
                            replaceTip = MessageBoxExtend.Show("属于架空线路工程的组件才能与模块关联，关联操作将修改组件的所属单项工程为架空线路工程。请确定是否执行此操作？", "替换提示",
                                false);
                            showRelationTip = true;
                        }

                        if (replaceTip == DialogResult.OK || replaceTip == DialogResult.Yes)
                        {
                            combEnt.ProfessinalType = DefineEnum.ModelProfessionalType.OVERHEADLINES;
                        }
                        else
                        {

                            continue;
                        }
                    }
                }
                else
                {
                    // Non-MOUDLE items may not go to an overhead-line component. Such rows are
                    // skipped, with a single message.
                    if (combEnt.ProfessinalType == DefineEnum.ModelProfessionalType.OVERHEADLINES)
                    {
                        if (!showLineTip)
                        {
                            PopMessage.PopupMessage("架空线路工程只能关联到模块");
                            showLineTip = true;
                        }
                        continue;
                    }
                }

                // The ID is set before FillCombination because that method looks for another
                // component sharing this ID. If one exists its code, name, unit, amount, reason
                // and cost are copied; otherwise the fields are filled from the library entity and
                // the library amount defaults to the component's own amount.
                combEnt.LibCombinationID = combEntity.StorageGuid;
                if (!FillCombination(combEnt))
                {
                    combEnt.LibCombinaCode = combEntity.Code;
                    combEnt.LibCombinaName = combEntity.Name;
                    // MOUDLE library items give RelationType.COMBINATION, shown with km and line
                    // length; all others give RelationType.MODULE.
                    combEnt.RelationType = (combEntity.TypeID == DefineEnum.ResCatalogType.MOUDLE) ? DefineEnum.RelationType.COMBINATION : DefineEnum.RelationType.MODULE;//关联类型
                    combEnt.LibUnit = combEntity.Unit;
                    combEnt.LibAmount = combEnt.Amount;
                }
                m_projectEntity.IsEdit = true;
                // A component with no type takes the library entry's type, so a linked row no
                // longer shows the yellow missing-type mark.
                if (combEnt.ProfessinalType == DefineEnum.ModelProfessionalType.UNKNOW_TYPE)
                    combEnt.ProfessinalType = combEntity.ProfessinalType;

                // For MOUDLE links a material-index entry keyed by the library ID is created and
                // calculated. Its four named real values are then seeded from the typical ones, so
                // the initial real and typical indices match.
                if (combEntity.TypeID == DefineEnum.ResCatalogType.MOUDLE)
                {
                    //计算材料指标
                    MaterialIndexTypeEntity materialIndex = new MaterialIndexTypeEntity("", "");
                    materialIndex.CreateData();
                    materialIndex.Project = m_projectEntity;
                    materialIndex.ModuleId = combEntity.StorageGuid;
                    m_projectEntity.MaterialIndexType.AddChild(materialIndex);
                    MaterialIndexCalculate calc = new MaterialIndexCalculate(m_projectEntity);
                    calc.CalcModuleTypicalIndex(materialIndex.ModuleId);
                    calc.CalcModuleMaterialIndex(materialIndex.ModuleId);

                    materialIndex.GetIndexEntityByName("导线型号").RealString = materialIndex.GetIndexEntityByName("导线型号").TypicalString;
                    materialIndex.GetIndexEntityByName("地线型号").RealString = materialIndex.GetIndexEntityByName("地线型号").TypicalString;
                    materialIndex.GetIndexEntityByName("基本风速").RealCost = materialIndex.GetIndexEntityByName("基本风速").TypicalCost;
                    materialIndex.GetIndexEntityByName("覆冰").RealCost = materialIndex.GetIndexEntityByName("覆冰").TypicalCost;
                }

                // Cost is recalculated per linked component, and the grid is reloaded once after
                // the loop.
                TypicalCalculate.CalcTypicalCost(combEnt);
            }

            LoadCombination();
        }

        /// <summary>
        /// 根据组件关联的典设库与已关联的典造库数量，客户端中所有的组件进行同步
        /// 对应bug BUG256505
        /// </summary>
        /// <param name="combination">当前选中组件</param>
        private bool FillCombination(CombinationEntity combination)
        {
            List<CombinationEntity> allCombination = m_projectEntity.GetAllCombination();

            if (null == allCombination) return false;

            foreach (CombinationEntity comb in allCombination)
            {
                //将中途的组件跳过，如果 组件所关联的典设组件与已经关联的典设组件一样的话 则按照中途的组件进行赋值 即以先直接关联的优先
                if (combination == comb) continue;

                if (comb.LibCombinationID == combination.LibCombinationID)
                {
                    combination.LibAmount = comb.LibAmount;
                    combination.LibUnit = comb.LibUnit;
                    combination.LibCombinaName = comb.LibCombinaName;
                    combination.LibCombinaCode = comb.LibCombinaCode;
                    combination.TypicalReason = comb.TypicalReason;
                    combination.RelationType = comb.RelationType;
                    combination.TypicalTotalCost = comb.TypicalTotalCost;
                    return true;
                }
            }
            return false;
        }

        private void c1FlexGridCombinationList_Paint(object sender, PaintEventArgs e)
        {
            // Each embedded button is moved to its cell's current bounds on every repaint, so
            // buttons follow scrolling, resizing and row changes.
            foreach (FlexInnerControl ctl in m_ctlArrayList) ctl.UpdatePosition();
        }

        /// <summary>
        /// Rebuilds all data rows from the project's components, ordered by GetMergeList, and
        /// merges library columns across consecutive rows that share a library ID. It then restores
        /// the previous selection, matching it by entity reference.
        /// </summary>
        private void LoadCombination()
        {
            if (m_projectEntity == null)
                return;

            // Removes merged ranges from the end down to index 7, leaving only the seven header
            // merges added in InitFlexGrid.
            int rangeStart = 7;//表头的合并区域保留
            for (int i = c1FlexGridCombinationList.MergedRanges.Count; i > rangeStart; i--)
            {
                c1FlexGridCombinationList.MergedRanges.RemoveAt(i - 1);
            }

            //得到之前的焦点
            CombinationEntity curCombination = C1FlexGridHelper.GetSelectedItem<CombinationEntity>(c1FlexGridCombinationList);

            List<MergeRow> mergeRowList = new List<MergeRow>();

            List<CombinationEntity> combList = GetMergeList();
            if (combList == null)
                return;

            c1FlexGridCombinationList.BeginUpdate();
            int dataRow = 2;//记录添加新项
            c1FlexGridCombinationList.Rows.Count = 2;//重新初始化

            string lastLibCode = "";
            MergeRow tempRow;
            tempRow.beginRow = tempRow.endRow = -1;
            // Each data row owns exactly two embedded buttons, the link button and then the
            // compare button, so m_ctlArrayList holds 2 × row count entries. When the count
            // already matches, the buttons are reused on the new rows and only the compare button's
            // caption is refreshed. Any other count, such as after a component is added or removed elsewhere,
            // disposes every button and rebuilds them all.
            bool bNeedUpdate = (m_ctlArrayList.Count == combList.Count * 2);//对应BUG 259382 在造价编制模块下-典型造价关联关系，关联一次组件后，其他组件无法关联
            if (!bNeedUpdate)
            {
                ClearFlexInnerControls();
            }
            foreach (CombinationEntity combEntity in combList)
            {
                c1FlexGridCombinationList.Rows.Count = dataRow + 1;
                c1FlexGridCombinationList.Rows[dataRow].UserData = combEntity;
                // Row 2 is shown as number 1, because the displayed number is the row index minus
                // the two header rows.
                c1FlexGridCombinationList.Rows[dataRow]["No"] = dataRow - 1;
                c1FlexGridCombinationList.Rows[dataRow]["CombType"] = ChangeProfessinalType(combEntity.ProfessinalType);

                // An empty display name means the type is unknown or unmapped. The cell is marked
                // yellow and the warning is shown once.
                if ("" == c1FlexGridCombinationList.Rows[dataRow]["CombType"].ToString())
                {
                    int index = c1FlexGridCombinationList.Cols.IndexOf("CombType");
                    if (index > 0)
                        c1FlexGridCombinationList.SetCellStyle(dataRow, index, ThresholdStyle);
                    if (!bShowTip)
                    {
                        PopMessage.PopupMessage("为保证报表汇总，所属单项工程为必填选项，已用黄底色标注！");//for bug：BUG247159
                        bShowTip = true;
                    }
                }


                c1FlexGridCombinationList.Rows[dataRow]["CombCode"] = combEntity.Code;
                c1FlexGridCombinationList.Rows[dataRow]["CombName"] = combEntity.Name;
                c1FlexGridCombinationList.Rows[dataRow]["LibCombCode"] = combEntity.LibCombinaCode;
                c1FlexGridCombinationList.Rows[dataRow]["LibCombName"] = combEntity.LibCombinaName;
                c1FlexGridCombinationList.Rows[dataRow]["DiffReason"] = combEntity.TypicalReason;
                c1FlexGridCombinationList.Rows[dataRow]["Amount"] = combEntity.Amount;
                c1FlexGridCombinationList.Rows[dataRow]["Unit"] =
                        combEntity.Unit;

                // COMBINATION relations take their library quantity from the material index in km.
                // The price columns are filled only when an index exists and its length is not
                // negative; when no index exists they are blanked.
                if (combEntity.RelationType == DefineEnum.RelationType.COMBINATION)
                {
                    c1FlexGridCombinationList.Rows[dataRow]["LibUnit"] = "km";

                    MaterialIndexTypeEntity materialIndex = m_projectEntity.MaterialIndexType.FindDataByModuleId(combEntity.LibCombinationID);
                    if (materialIndex != null)
                    {
                        c1FlexGridCombinationList.Rows[dataRow]["LibAmount"] = materialIndex.LineLength;
                        if (materialIndex.LineLength >= 0)
                        {
                            c1FlexGridCombinationList.Rows[dataRow]["TypicalTotalPrice"] = combEntity.TypicalTotalCost;
                            c1FlexGridCombinationList.Rows[dataRow]["RealTotalPrice"] = combEntity.ActualLineModuleTotalCost;
                            c1FlexGridCombinationList.Rows[dataRow]["DiffPrice"] = combEntity.TypicalDiff;
                        }
                    }
                    else
                    {
                        c1FlexGridCombinationList.Rows[dataRow]["TypicalTotalPrice"] = "";
                        c1FlexGridCombinationList.Rows[dataRow]["RealTotalPrice"] = "";
                        c1FlexGridCombinationList.Rows[dataRow]["DiffPrice"] = "";
                    }
                    //区分关联类型，如果是模块，则不显示差异原因
                    //对应需求UI-1-2-2-7
                    c1FlexGridCombinationList.Rows[dataRow]["DiffReason"] = "";
                }
                else if (combEntity.RelationType == DefineEnum.RelationType.MODULE)//关联到普通
                {
                    c1FlexGridCombinationList.Rows[dataRow]["LibUnit"] = combEntity.LibUnit;
                    if (combEntity.LibAmount >= 0)
                    {
                        c1FlexGridCombinationList.Rows[dataRow]["LibAmount"] = combEntity.LibAmount;
                    }
                    else
                    {
                        c1FlexGridCombinationList.Rows[dataRow]["LibAmount"] = "";
                    }
                    c1FlexGridCombinationList.Rows[dataRow]["TypicalTotalPrice"] = combEntity.TypicalTotalCost;
                    c1FlexGridCombinationList.Rows[dataRow]["RealTotalPrice"] = TypicalCalculate.GetActualModuleCost(combEntity);
                    c1FlexGridCombinationList.Rows[dataRow]["DiffPrice"] = TypicalCalculate.GetTypicalDiff(combEntity);
                    c1FlexGridCombinationList.Rows[dataRow]["DiffReason"] = combEntity.TypicalReason;
                }
                else
                {
                    c1FlexGridCombinationList.Rows[dataRow]["LibUnit"] = "";
                    c1FlexGridCombinationList.Rows[dataRow]["LibAmount"] = "";
                    c1FlexGridCombinationList.Rows[dataRow]["TypicalTotalPrice"] = "";
                    c1FlexGridCombinationList.Rows[dataRow]["RealTotalPrice"] = TypicalCalculate.GetActualModuleCost(combEntity);
                    c1FlexGridCombinationList.Rows[dataRow]["DiffPrice"] = "";
                    c1FlexGridCombinationList.Rows[dataRow]["DiffReason"] = "";
                }
                int matchCol = c1FlexGridCombinationList.Cols.IndexOf("MatchOper");
                int diffCol = c1FlexGridCombinationList.Cols.IndexOf("DiffOper");
                // Fresh buttons are created only when the button count does not match the rows.
                // The compare button's caption depends on the relation type and is set in both
                // paths.
                if (!bNeedUpdate)
                {
                    //如果没更新则new新对象，否则更新文字
                    GradientButton btnMatch = new GradientButton();
                    btnMatch.Text = "关 联";
                    btnMatch.Click += new EventHandler(btnMatchOper_Click);

                    GradientButton btnDiff = new GradientButton(); ;
                    if (combEntity.RelationType == DefineEnum.RelationType.COMBINATION)
                    {
                        btnDiff.Text = "计算架空指标";
                    }
                    else
                    {
                        btnDiff.Text = "组件明细对比";
                    }
                    btnDiff.Click += new EventHandler(btnDiffOper_Click);

                    m_ctlArrayList.Add(new FlexInnerControl(c1FlexGridCombinationList, btnMatch, dataRow, matchCol));
                    m_ctlArrayList.Add(new FlexInnerControl(c1FlexGridCombinationList, btnDiff, dataRow, diffCol));

                    // Only the link button follows the edit lock. The compare button stays
                    // enabled, and the dialogs it opens receive m_UIEnable.
                    btnMatch.Enabled = m_UIEnable;
                } 
                else
                {
                    // Row 2 owns entries 0 and 1 and row 3 owns entries 2 and 3, so the compare
                    // button for a row sits at 2 × (row − 2) + 1.
                    GradientButton btnDiff = (m_ctlArrayList[2 * (dataRow - 2) + 1] as FlexInnerControl).GetControl() as GradientButton;                    
                    // 沿用的按钮仍挂在上次加载的行上(已从表格移除, 行号为-1), 点击时找不到所在行: 改挂到本次加载的行
                    for (int i = 0; i < 2; i++)
                        m_ctlArrayList[2 * (dataRow - 2) + i] = new FlexInnerControl(c1FlexGridCombinationList, (m_ctlArrayList[2 * (dataRow - 2) + i] as FlexInnerControl).GetControl(), dataRow, i == 0 ? matchCol : diffCol);
                    if (combEntity.RelationType == DefineEnum.RelationType.COMBINATION)
                    {
                        btnDiff.Text = "计算架空指标";
                    }
                    else
                    {
                        btnDiff.Text = "组件明细对比";
                    }
                }
                //将相同的典型组件归类(对应bug65036)
                if (lastLibCode != "")
                {
                    if (combEntity.LibCombinationID == lastLibCode)
                    {
                        tempRow.endRow = dataRow;
                    }
                    else
                    {
                        if (tempRow.endRow > tempRow.beginRow && tempRow.beginRow != -1)//增加endRow只有大于beginRow时，开始行才有效(对应bug65261)
                        {
                            mergeRowList.Add(tempRow);
                        }

                        // Components without a library ID never start a run, so unlinked rows are
                        // never merged.
                        if (combEntity.LibCombinationID != "")
                        {
                            lastLibCode = combEntity.LibCombinationID;
                            tempRow.beginRow = dataRow;
                        }
                    }
                }
                else
                {
                    if (combEntity.LibCombinationID != "")
                    {
                        lastLibCode = combEntity.LibCombinationID;
                        tempRow.beginRow = dataRow;
                    }
                }
                dataRow++;
            }

            if (tempRow.endRow > tempRow.beginRow && tempRow.beginRow != -1)
            {
                mergeRowList.Add(tempRow);
            }

            // Merges only the library-side columns (indexes 6 to 9 and 12 to 15). The component's
            // own columns and the two button columns stay separate for each row.
            foreach (MergeRow row in mergeRowList)
            {
                c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(row.beginRow,
                    6, row.endRow, 6));
                c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(row.beginRow, 7,
                    row.endRow, 7));
                c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(row.beginRow, 8,
                    row.endRow, 8));
                c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(row.beginRow, 9,
                    row.endRow, 9));
                c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(row.beginRow, 12,
                    row.endRow, 12));
                c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(row.beginRow, 13,
                    row.endRow, 13));
                c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(row.beginRow, 14,
                    row.endRow, 14));
                c1FlexGridCombinationList.MergedRanges.Add(c1FlexGridCombinationList.GetCellRange(row.beginRow, 15,
                    row.endRow, 15));
            }

            c1FlexGridCombinationList.EndUpdate();

            if (null != curCombination)
            {
                // The row is found again by its UserData entity. If that component has gone, the
                // grid keeps its default position.
                Row curRow = C1FlexGridHelper.GetRowByUserData(c1FlexGridCombinationList, curCombination);
                if (null != curRow)
                {
                    c1FlexGridCombinationList.Row = curRow.Index;
                }
            }
        }

        /// <summary>
        /// Returns the first group's components reordered so that components sharing a library ID
        /// sit next to each other, which LoadCombination needs before it can merge them. Each
        /// component is inserted right after the first listed component with the same ID; unlinked
        /// ones and new IDs are appended. For A(x), B(""), C(x) the result is A, C, B.
        /// </summary>
        private List<CombinationEntity> GetMergeList()
        {
            List<CombinationEntity> outputList = new List<CombinationEntity>();
            QuantityBaseEntity parent = m_projectEntity.CombinationQuantityTable.Children[0];
            foreach (CombinationEntity combEntity in parent.Children)
            {
                if (null == combEntity) continue;
                bool find = false;
                for (int i = 0; i < outputList.Count; i++)
                {
                    CombinationEntity combIn = outputList[i];

                    //对应BUG 209084 典型造价库中一个组件对应2个模块，已经关联了2个模块。取消关联后，再次打典型造价关联关系，没有合并2个组件
                    if (combIn.LibCombinationID == "") continue;
                    if (combEntity.LibCombinationID == combIn.LibCombinationID)
                    {
                        outputList.Insert(i + 1, combEntity);
                        find = true;
                        break;
                    }
                }
                if (!find)
                {
                    outputList.Add(combEntity);
                }
            }
            return outputList;
        }

        /// <summary>
        /// Finds the FlexInnerControl that owns the clicked button and moves the grid cursor and
        /// m_selectRowIndex to that button's current row. If no entry matches, the previous
        /// selection stays.
        /// </summary>
        private void ChangeFocusedRow(object gradientButton)
        {
            GradientButton btn = gradientButton as GradientButton;
            if (m_ctlArrayList.Count > 0)
            {
                GradientButton tempBtn = null;
                Row designRow = null;

                foreach (FlexInnerControl flexInnerControl in m_ctlArrayList)
                {
                    tempBtn = flexInnerControl.GetControl() as GradientButton;
                    if (tempBtn.Equals(btn))
                    {
                        designRow = flexInnerControl.GetRow();
                        c1FlexGridCombinationList.Row = designRow.Index;
                        m_selectRowIndex = designRow.Index;
                        break;

                    }
                }
            }
        }

        /// <summary>
        /// 编制画面组件关联差异分析界面做成按钮形式，组件明细对比按钮,架空指标计算按钮，
        /// 点击按钮用以更改造价，并更新各级数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDiffOper_Click(object sender, EventArgs e)
        {
            ChangeFocusedRow(sender);
            // Relies on ChangeFocusedRow. A header or missing row stops here.
            if (!(m_selectRowIndex > 0)) return;

            CombinationEntity selectedCombEntity = (c1FlexGridCombinationList.Rows[m_selectRowIndex].UserData) as CombinationEntity;

            // COMBINATION rows open the overhead-line index editor. All other rows open the
            // component comparison, which needs the library file and a MODULE link.
            if (selectedCombEntity.RelationType == DefineEnum.RelationType.COMBINATION)
            {
                FormMaterialIndex frmMaterialIndex = new FormMaterialIndex(m_projectEntity, selectedCombEntity.LibCombinationID, m_UIEnable);
                CommonFunctions.AnimateWindowCenter(frmMaterialIndex.Handle, 1000);
                // 确定后按新的线路长度重算该模块的实际指标
                if (frmMaterialIndex.ShowDialog(this) == DialogResult.OK)
                    new MaterialIndexCalculate(m_projectEntity).CalcModuleMaterialIndex(selectedCombEntity.LibCombinationID);
                TypicalCalculate.CalcAllTypicalCost();
                LoadCombination();
            }
            else
            {
                
                if (File.Exists(m_typicalLibFullPath))
                {
                    if (CheckCombinaRelation(selectedCombEntity))
                    {
                        m_compareDetail.Manager.CompareCombination(selectedCombEntity);
                        OpenFormSchemCompare(m_compareDetail, "组件比较");
                    }
                    else
                    {
                        PopMessage.PopupMessage("当前组件没有被关联,请关联组件后再进行对比");
                    }
                }
                else
                {
                    PopMessage.PopupMessage("典型造价库不存在，无法关联");
                }
            }


        }
        /// <summary>
        /// 检查当前选择的组件的关联关系
        /// </summary>
        /// <param name="curCombina">当前选中组件</param>
        private bool CheckCombinaRelation(CombinationEntity curCombina)
        {
            if (curCombina.RelationType == DefineEnum.RelationType.MODULE && StringExtend.IsNotBlank(curCombina.LibCombinationID))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 打开方案对比界面（与典型分析界面交互）
        /// </summary>
        /// <param name="compareDetail">对比界面需要传入的对比细节</param>
        private void OpenFormSchemCompare(CompareDetail compareDetail, string formText)
        {
            // The comparison dialog is modal, and the grid is reloaded after it closes so that it
            // shows the entities' state at that point.
            FormSchemeCompare formSchemeCompare = new FormSchemeCompare(compareDetail, m_UIEnable, m_projectEntity);
            CommonFunctions.AnimateWindowCenter(formSchemeCompare.Handle, 1000);
            formSchemeCompare.Text = formText;
            formSchemeCompare.ShowDialog(this);
            LoadCombination();
        }

        private void btnMatchOper_Click(object sender, EventArgs e)
        {
            // Selects the button's row first, so the search window is positioned on that
            // component.
            ChangeFocusedRow(sender);
            ShowConnectSearchFrom();
        }

        /// <summary>
        /// Creates the search window and loads the library file into it behind a progress bar. When
        /// bShow is false the window is created and loaded but not shown, which is how auto-link
        /// reaches the library silently. A missing file only shows a message and leaves
        /// m_frmTypicalSearch null.
        /// </summary>
        private void LoadResourceLib(bool bShow)
        {
            if (File.Exists(m_typicalLibFullPath))
            {
                ProgressBarExtend.Show(true);
                ProgressBarExtend.UpdateStatus(100, 20, "打开典型造价库", true);
                m_frmTypicalSearch = new FormTypicalSearch(this);
                m_frmTypicalSearch.Dock = DockStyle.Fill;
                ProgressBarExtend.UpdateStatus(100, 50, "加载典型造价库", true);
                m_frmTypicalSearch.Show(m_typicalLibFullPath);
                if (bShow)
                {
                    LocaltionQuantity();
                    CommonFunctions.AnimateWindowCenter(m_frmTypicalSearch.Handle, 1000);
                    if (!m_frmTypicalSearch.Visible)
                    {
                        m_frmTypicalSearch.Show(this);
                    }

                }
                ProgressBarExtend.UpdateStatus(100, 100, "完成典型造价库加载", true);
                ProgressBarExtend.Hide();
            }
            else
            {
                PopMessage.PopupMessage("典型造价库不存在，无法关联");
            }
        }

        private void UserControlTypicalAnalyze_Load(object sender, EventArgs e)
        {
            // Order matters: ThresholdStyle is created in InitStyle and must exist before
            // LoadCombination paints yellow cells.
            InitFlexGrid();

            InitStyle();

            TypicalCalculate.CalcAllTypicalCost();
            LoadCombination();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Tears down in order: the activation handler, the embedded buttons, the search window
            // and the batch-link handler. Any exception during cleanup is caught and ignored.
            base.OnHandleDestroyed(e);
            try
            {
                m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);
                ClearFlexInnerControls();

                if (null != m_frmTypicalSearch)
                {
                    m_frmTypicalSearch.Close();
                    m_frmTypicalSearch.Dispose();
                    m_frmTypicalSearch = null;
                }
                this.gradientButtonBatchConnect.Click -= new System.EventHandler(this.gradientButtonBatchConnect_Click);
                m_compareDetail = null;
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// 清理颜色和添加按钮
        /// </summary>
        private void ClearFlexInnerControls()
        {
            // Detaches both click handlers from every embedded button and disposes its wrapper,
            // then empties the list. Removing a handler that was never attached does nothing, so
            // one loop serves both button kinds.
            GradientButton flexCtrl;
            foreach (FlexInnerControl fc in m_ctlArrayList)
            {
                flexCtrl = fc.GetControl() as GradientButton;
                if (null != flexCtrl)
                {
                    flexCtrl.Click -= new EventHandler(btnMatchOper_Click);
                    flexCtrl.Click -= new EventHandler(btnDiffOper_Click);
                    fc.Dispose();
                }
            }
            m_ctlArrayList.Clear();
        }

        //在单项对比时候需要用到这里的数据;在界面的用户操作-组件明细对比-自建/典型组件-工/料/机编码名称时候需要用到这里的数据

        public object GetResourceByPath(string path)
        {
            object resObject = null;
            if (m_compareDetail.Manager != null)
            {
                IResourceOwner ret = m_compareDetail.Manager;
                if (null != ret)
                {
                    resObject = ret.GetResourceByPath(path);
                    if (null != resObject)
                    {
                        return resObject;
                    }
                }
            }

            if (TypicalCalculate != null)
            {
                resObject = TypicalCalculate.GetResourceByPath(path);
                if (null != resObject)
                {
                    return resObject;
                }
            }
            //临时造价库
            if (m_frmTypicalSearch != null)
            {
                resObject = m_frmTypicalSearch.GetResourceByPath(path);
                if (null != resObject)
                {
                    return resObject;
                }
            }

            return null;
        }


        /// <summary>
        /// Handles edits to the editable data columns. Header rows and column 0 are ignored. Unless
        /// a branch returns early, every path ends by recalculating all typical costs and reloading
        /// the grid, which also puts back any rejected value.
        /// </summary>
        private void c1FlexGridCombinationList_AfterEdit(object sender, RowColEventArgs e)
        {
            if (e.Col < 1 || e.Row < 2) return;//分别表示：序号列; 前两行的表头不需要判断  
            string strNewValue = c1FlexGridCombinationList.Cols[e.Col][e.Row].ToString();
            if ((object)strNewValue == oldValue) return;


            // CombType edits must respect the pairing rules. A COMBINATION-linked component may
            // leave overhead lines only after the user accepts an unlink. A MODULE-linked one may
            // not become overhead lines. Choosing single-project always unlinks.
            if (c1FlexGridCombinationList.Cols[e.Col].Name == "CombType")//所属单项工程
            {
                CombinationEntity combinationEntity =
                    C1FlexGridHelper.GetSelectedItem<CombinationEntity>(c1FlexGridCombinationList);
                if (StringExtend.IsBlank(strNewValue))
                {
                    combinationEntity.ProfessinalType = DefineEnum.ModelProfessionalType.UNKNOW_TYPE;
                }
                else
                {
                    DefineEnum.ModelProfessionalType professionalType =
                        (DefineEnum.ModelProfessionalType)
                        Enum.Parse(typeof(DefineEnum.ModelProfessionalType), strNewValue);

                    if (combinationEntity.RelationType == DefineEnum.RelationType.COMBINATION)//架空模块关联
                    {
                        if (professionalType != DefineEnum.ModelProfessionalType.OVERHEADLINES)
                        {
                            // The cell is first set to the display text of the new type. If the
                            // user declines, LoadCombination restores the entity's real type.
                            c1FlexGridCombinationList.Cols[e.Col][e.Row] = ChangeProfessinalType(professionalType);

                            DialogResult res = MessageBoxExtend.Show(
                                "与模块关联的组件只能属于架空线路工程，修改后会自动取消关联。是否继续修改？",
                                "修改提示", false);
                            if (res == DialogResult.Yes || res == DialogResult.OK)
                            {
                                Disconnection(combinationEntity);
                            }
                            else
                            {
                                LoadCombination();
                                return;
                            }
                        }
                    }
                    else if (combinationEntity.RelationType == DefineEnum.RelationType.MODULE)//普通模块关联
                    {
                        if (professionalType == DefineEnum.ModelProfessionalType.OVERHEADLINES)
                        {
                            PopMessage.PopupMessage("关联到典造非架空模块的组件不能属于架空线路工程");
                            LoadCombination();
                            return;
                        }
                    }

                    if (professionalType == DefineEnum.ModelProfessionalType.SINGLEPROJECT)
                    {
                        //取消关联：把所关联的典造设置为为空
                        Disconnection(combinationEntity);
                        PopMessage.PopupMessage("选择工程相关单项工程将自动清空与典造的关联关系");
                    }
                    combinationEntity.ProfessinalType = professionalType;
                }
                m_projectEntity.IsEdit = true;
            }
            else if (c1FlexGridCombinationList.Cols[e.Col].Name == "DiffReason")
            {
                //差异原因，只是备注
            }
            else if (c1FlexGridCombinationList.Cols[e.Col].Name == "LibAmount")
            {
                CombinationEntity combinationEntity =
                    C1FlexGridHelper.GetSelectedItem<CombinationEntity>(c1FlexGridCombinationList);
                if (null == combinationEntity) return;//对应bug 243599 在造价编制模块下-典型造价关联关系，选择数量对应的那单元格，真正点击数量列的单元格才会有这个问题

                decimal newValue = strNewValue.ToDecimal();
                if (newValue < 0)
                {
                    PopMessage.PopupMessage("数量不能小于0");
                }
                else if (combinationEntity.RelationType == DefineEnum.RelationType.MODULE)
                {
                    ChangeLibAmount(combinationEntity, strNewValue.ToDecimal());
                }
                else if (combinationEntity.RelationType == DefineEnum.RelationType.COMBINATION)
                {
                    PopMessage.PopupMessage("线路总长度不能直接修改，请进入架空线路指标修改各段长度！");
                }
                else
                {
                    PopMessage.PopupMessage("所选组件没有关联到典造，请先关联再进行修改数量操作！");
                }
            }
            TypicalCalculate.CalcAllTypicalCost();
            LoadCombination();
        }
        /// <summary>
        /// 根据组件关联的典设库Id与已关联的典造库Id,将相同典设库的Id将做相应修改
        /// 即通过改变组件关联的典造库来保证组件数量同步修改
        /// BUG220755组件关联的典设库和典造库出现多份是所导致的
        /// </summary>
        /// <param name="combEntity">当前选中组件</param>
        private bool ChangeLibAmount(CombinationEntity combEntity, decimal libAmount)
        {
            List<CombinationEntity> lists = m_projectEntity.GetAllCombination();
            if (null == lists) return false;
            foreach (CombinationEntity item in lists)
            {
                if (item.LibCombinationID == combEntity.LibCombinationID)
                {
                    item.LibAmount = libAmount;
                }
                TypicalCalculate.CalcTypicalCost(item);
            }

            return true;
        }

        private void c1FlexGridCombinationList_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col < 1 || e.Row < 2) return;//分别表示：序号列; 前两行的表头不需要判断
            // The value is captured before editing so that AfterEdit can tell whether anything
            // changed.
            oldValue = c1FlexGridCombinationList.Cols[e.Col][e.Row];
        }
        /// <summary>
        /// 自动关联 表里的组件与典造库的所有组件进行自动关联(地方考虑临时造价库)
        /// 1.关联的典设组件编码与名称需一致;2.组件所属单项工程需一致
        /// </summary>
        private void gradientButtonAutoJoin_Click(object sender, EventArgs e)
        {
            // With only the two header rows there is nothing to link. The library is loaded
            // without showing the search window when it has not been loaded yet.
            if (!(c1FlexGridCombinationList.Rows.Count > 2)) return;
            if (null == m_frmTypicalSearch)
            {
                LoadResourceLib(false);
            }

            StandardDesignLibManager libSDManager = null;
            if (null != m_frmTypicalSearch)
            {
                libSDManager = m_frmTypicalSearch.GetStandardDesignLibManager();
            }
            if (null == libSDManager) return;

            // The loop starts at 0, but the header rows are skipped because their LibCombCode
            // cells hold caption text. Rows already showing a library code, and entities whose ID
            // is null or non-blank, are skipped too.
            for (int i = 0; i < c1FlexGridCombinationList.Rows.Count; i++)
            {
                if (null != c1FlexGridCombinationList.Rows[i]["LibCombCode"] &&
                    c1FlexGridCombinationList.Rows[i]["LibCombCode"].ToString() != string.Empty)
                    continue;//跳过已经关联的组件
                CombinationEntity combEntity = c1FlexGridCombinationList.Rows[i].UserData as CombinationEntity;
                if (null == combEntity || null == combEntity.LibCombinationID || StringExtend.IsNotBlank(combEntity.LibCombinationID)) continue;

                // A library entry matches only on the same code and the same name. The pairing
                // rules then drop single-project components, overhead components against
                // non-MOUDLE entries and non-overhead components against MOUDLE entries. For
                // example, a cable component whose match is a MOUDLE is left unlinked.
                ResStandardDesignEntity standardDesign =
                    libSDManager.FindStandardDesignListByCodeName(combEntity.Code, combEntity.Name);

                if (null != standardDesign)
                {
                    if (combEntity.ProfessinalType == DefineEnum.ModelProfessionalType.SINGLEPROJECT) continue;
                    if (combEntity.ProfessinalType == DefineEnum.ModelProfessionalType.OVERHEADLINES && standardDesign.TypeID != DefineEnum.ResCatalogType.MOUDLE) continue;
                    if (combEntity.ProfessinalType != DefineEnum.ModelProfessionalType.OVERHEADLINES && standardDesign.TypeID == DefineEnum.ResCatalogType.MOUDLE) continue;
                    if (combEntity.ProfessinalType == DefineEnum.ModelProfessionalType.UNKNOW_TYPE)
                    {
                        combEntity.ProfessinalType = standardDesign.ProfessinalType;
                    }
                    combEntity.LibCombinationID = standardDesign.StorageGuid;
                    if (!FillCombination(combEntity))
                    {
                        combEntity.LibCombinaCode = standardDesign.Code;
                        combEntity.LibCombinaName = standardDesign.Name;
                        combEntity.LibAmount = combEntity.Amount;
                        combEntity.LibUnit = standardDesign.Unit;
                        combEntity.RelationType = standardDesign.TypeID == DefineEnum.ResCatalogType.MOUDLE ? DefineEnum.RelationType.COMBINATION : DefineEnum.RelationType.MODULE;//关联类型

                    }
                            
                    TypicalCalculate.CalcTypicalCost(combEntity);
                }
            }
            LoadCombination();
        }
        /// <summary>
        /// 组件对比按钮（除架空组件）
        /// </summary>
        private void gradientButtonCompare_Click(object sender, EventArgs e)
        {
            if (File.Exists(m_typicalLibFullPath))
            {
                // Builds the comparison for all linked components. The dialog opens only if the
                // comparison root has at least one child.
                m_compareDetail.Manager.CompareCombination();
                if (m_compareDetail.Manager.ProjectCombinaRoot.Children.Count > 0)
                {
                    OpenFormSchemCompare(m_compareDetail, "所有组件比较");
                }
                else
                {
                    PopMessage.PopupMessage("不存在有关联的组件,请关联组件后再进行对比");
                }
            }
            else
            {
                PopMessage.PopupMessage("典型造价库不存在，无法关联");
            }
        }
        #region 手动导入关联关系
        /// <summary>
        /// 导入关联关系
        /// 2014-02-27 修改支持在VISTA环境下导入Excel数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            // The open dialog shows the import help page next to the Excel file filter. Nothing
            // changes until the user picks a file and confirms the replacement.
            FormFileOpen _FileOpenDialog = new FormFileOpen(SystemPath.ApplicationPath +
                                  "\\Help\\典造分析-关联关系.htm", SystemPath.EXCEL_FILE_FILTER, SystemPath.ApplicationPath);

            if (_FileOpenDialog.ShowDialog() == DialogResult.OK)
            {

                string excelFileFullPath = _FileOpenDialog.GetFileName();
                if (excelFileFullPath == string.Empty)
                {
                    return;
                }
                if (DialogResult.Yes ==
                    MessageBoxExtend.Show("确定将组件关联信息替换为Excel模板中的数据？", "提示", false))
                {
                    // Reading or applying the sheet may throw. Any exception is logged and
                    // reported, and the grid is reloaded either way so it shows whatever was
                    // applied before the failure.
                    try
                    {
                        DataTable dtTempTable = GetImportCombinationRelationData(excelFileFullPath);
                        if (null == dtTempTable)
                        {
                            PopMessage.PopupMessage("导入组件关联关系失败，没有取得有效数据！");
                            return;
                        }
                        ImportCombinationRelationData(dtTempTable);
                    }
                    catch (Exception ex)
                    {
                        PopMessage.PopupMessage("导入组件关联关系异常");
                        PopMessage.WriteLog(ex);
                    }
                    LoadCombination();
                }
            }
        }

        /// <summary>
        /// Reads the workbook starting at BEGIN_ROW and limited to END_COL columns. It returns the
        /// first sheet whose table has all four required headers, or null when the file yields no
        /// sheets or none of them qualifies.
        /// </summary>
        private DataTable GetImportCombinationRelationData(string fileName)
        {
            DataTable dataTable = null;

            ExcelFileInfo excelFileInfo = ExcelUtil.GetDataFromWorkSheet(
                           new ExcelFileImportInfo()
                           {
                               filePath = fileName,
                               beginRow = BEGIN_ROW,
                               endCol = END_COL,
                           });
            if (null == excelFileInfo || excelFileInfo.SheetInfoList.Count == 0)
            {
                PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！");
                return dataTable;
            }
            DataTable tempTable;
            foreach (SheetInfo item in excelFileInfo.SheetInfoList)
            {
                tempTable = item.source;
                if (!checkImportExcelIsCorrect(tempTable)) continue;//对应BUG 252088 在造价编制模块下-典型造价关联关系导入关联关系,明明已经是模板的excel文件
                dataTable = tempTable;
                break;//暂取第一个合法的sheet
            }

            return dataTable;
        }
        /// <summary>
        /// 导入组件关联关系数据，通过对比组件编条码和单项工程类型进行组件关联关系的修改
        /// </summary>
        /// <param name="dataTable">组件关联关系数据表</param>
        private void ImportCombinationRelationData(DataTable dataTable)
        {
            TypicalDataManager manager = TypicalCalculate.TypicalManager;
            string combinaCode = "";
            string combinaName = "";
            string libCombinaCode = "";
            string libCombinaName = "";
            ModuleCommonEntity libComb = null;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow row = dataTable.Rows[i];
                combinaCode = row[COMBINATION_CODE_COLUMN].ToString();
                combinaName = row[COMBINATION_NAME_COLUMN].ToString();
                libCombinaCode = row[MODULE_CODE_COLUMN].ToString();
                libCombinaName = row[MODULE_NAME_COLUMN].ToString();
                //此处导入需要注意只有当两个montage中数据的以下数据完全一样的时候才进行相应相应标准造价的替换：
                // （1）组件编码与“表格模板”中的组件编码一样；（2）组件名称与“表格模板”中的组件名称一样：
                for (int j = 2; j < c1FlexGridCombinationList.Rows.Count; j++)
                {
                    CombinationEntity comb = c1FlexGridCombinationList.Rows[j].UserData as CombinationEntity;
                    if (null == comb) continue;
                    if (comb.Code.Equals(combinaCode) && comb.Name.Equals(combinaName))
                    {
                        libComb = manager.FindModuleCommonByCodeName(libCombinaCode, libCombinaName);
                        if (null == libComb) continue;
                        if (comb.LibCombinaCode.Equals(libComb.Code) && comb.LibCombinaName.Equals(libComb.Name) && comb.LibCombinationID.Equals(libComb.StorageGuid)) continue;

                        if (comb.ProfessinalType == DefineEnum.ModelProfessionalType.SINGLEPROJECT) continue;//对应bug255432 在造价编制模块下-典型造价关联关系中，取消选中工程相关单项工程类型的"关联关系"组件，然后关联关系的导入组件关联关系结果是没有变化的
                        //架空线路工程的组件只能关联模块，非架空线路工程的组件不能关联模块
                        if (comb.ProfessinalType == DefineEnum.ModelProfessionalType.OVERHEADLINES && libComb.TypeID != DefineEnum.ResCatalogType.MOUDLE) continue;
                        if (comb.ProfessinalType != DefineEnum.ModelProfessionalType.OVERHEADLINES && libComb.TypeID == DefineEnum.ResCatalogType.MOUDLE) continue;

                        if (comb.ProfessinalType == DefineEnum.ModelProfessionalType.UNKNOW_TYPE)
                        {
                            comb.ProfessinalType = libComb.ProfessinalType;
                        }
                        comb.LibCombinationID = libComb.StorageGuid;

                        if (!FillCombination(comb))
                        {
                            comb.LibCombinaCode = libComb.Code;
                            comb.LibCombinaName = libComb.Name;
                            comb.RelationType = (libComb.TypeID == DefineEnum.ResCatalogType.MOUDLE) ? DefineEnum.RelationType.COMBINATION : DefineEnum.RelationType.MODULE;//关联类型
                            comb.LibUnit = libComb.Unit;
                            comb.LibAmount = comb.Amount;
                        }
                        // For COMBINATION links only an empty material-index entry keyed by the
                        // library ID is registered here; no index calculation runs in this method.
                        if (comb.RelationType == DefineEnum.RelationType.COMBINATION)
                        {
                            //计算材料指标
                            MaterialIndexTypeEntity materialIndex = new MaterialIndexTypeEntity("", "");
                            materialIndex.CreateData();
                            materialIndex.Project = m_projectEntity;
                            materialIndex.ModuleId = libComb.StorageGuid;
                            m_projectEntity.MaterialIndexType.AddChild(materialIndex);
                        }

                        TypicalCalculate.CalcTypicalCost(comb);
                        m_projectEntity.IsEdit = true;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }        
        /// <summary>
        /// 检测导入的EXCEL模板是否合法
        /// </summary>
        /// <param name="dtTemp">需要检测的数据表</param>
        private bool checkImportExcelIsCorrect(DataTable dtTemp)
        {
            bool bCorrect = dtTemp != null && dtTemp.Columns.Contains(COMBINATION_CODE_COLUMN)
                           && dtTemp.Columns.Contains(COMBINATION_NAME_COLUMN)
                           && dtTemp.Columns.Contains(MODULE_CODE_COLUMN)
                           && dtTemp.Columns.Contains(MODULE_NAME_COLUMN);
            return bCorrect;
        }
        #endregion

        #region 手动导出关联关系
        /// <summary>
        /// 导出关联关系
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "导出关联关系";
            saveFileDialog.Filter = "Excel文档(" + SystemPath.EXCEL_FILE_FILTER + ")|" + SystemPath.EXCEL_FILE_FILTER;
            saveFileDialog.FilterIndex = 1;
            // The default file name is built from the project name, with backslashes replaced so
            // they cannot act as path separators.
            saveFileDialog.FileName = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName.Replace("\\", " ＼") + "组件关联关系" + SystemPath.EXCEL_FILE_TYPE;
            saveFileDialog.RestoreDirectory = true;
            if (DialogResult.OK != saveFileDialog.ShowDialog()) return;

            DataTable dataTable = GetCombinationRelationData();

            DictionaryExtend<string, string> dictParams = new DictionaryExtend<string, string>();
            // The export copies a template workbook to the chosen path and writes the table into
            // the named sheet, starting at the begin row and begin column given here.
            dictParams[ExcelUtil.SOURCE_FILE_KEY] = GetTemplateFilePath();
            dictParams[ExcelUtil.DESTINATION_FILE_KEY] = saveFileDialog.FileName;
            dictParams[ExcelUtil.SHEET_NAME_KEY] = "组件关联关系导入模板";
            dictParams[ExcelUtil.TITLE_NAME_KEY] = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName + "_组件关联关系";
            dictParams[ExcelUtil.BEGIN_ROW_KEY] = "3";
            dictParams[ExcelUtil.BEGIN_COL_KEY] = "0";
            dictParams[ExcelUtil.SET_STYLE_KEY] = true.ToString();

            try
            {

                if (ExcelUtil.FillDataTableToExcel(dataTable, dictParams))
                {
                    if (DialogResult.Yes ==
                        MessageBoxExtend.Show("导出已经完成，是否要打开导出的文件？", "导出完成", false))
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(saveFileDialog.FileName);
                        }
                        catch
                        {
                            PopMessage.PopupMessage("打开文件失败，请确认系统已经正确安装了OFFICE EXCEL软件。");
                        }
                    }
                }
                else
                {
                    // A failed fill combined with an existing target file is reported as a file
                    // that is probably open. A failure with no file gives no message.
                    if (File.Exists(saveFileDialog.FileName))
                    {
                        PopMessage.PopupMessage("替换失败，请确认该文件是否已经打开！");
                    }
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("导出组件关联关系异常");
                PopMessage.WriteLog(ex);
            }

        }

        /// <summary>
        /// IMP and MAIN projects share one template folder, and every other project type uses the
        /// other folder. The file name is the same in both.
        /// </summary>
        private string GetTemplateFilePath()
        {
            switch (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                case DefineEnum.ProjectType.IMP:
                case DefineEnum.ProjectType.MAIN://暂定
                    return SystemPath.MainImpExcelExportTemplatePath + "\\" + "组件关联关系导出模板" + SystemPath.EXCEL_FILE_TYPE;
                default:
                    return SystemPath.EDEExcelExportTemplatePath + "\\" + "组件关联关系导出模板" + SystemPath.EXCEL_FILE_TYPE;
            }
        }
        /// <summary>
        /// 从表格中获取可以导入到Excel表格的格式
        /// </summary>
        /// <returns>返回一个用于导出Excel的数据表，如果数据表为空的话则返回一个空表，不返回NULL</returns>
        public DataTable GetCombinationRelationData()
        {
            // Always returns a table with the four headers, empty when no row qualifies. A row is
            // exported only when all four grid cells (code, name, library code, library name) are
            // non-empty, and the values are taken from the row's entity.
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add(COMBINATION_CODE_COLUMN, typeof(string));
            dataTable.Columns.Add(COMBINATION_NAME_COLUMN, typeof(string));
            dataTable.Columns.Add(MODULE_CODE_COLUMN, typeof(string));
            dataTable.Columns.Add(MODULE_NAME_COLUMN, typeof(string));

            for (int i = 2; i < c1FlexGridCombinationList.Rows.Count; i++)
            {
                if (null == c1FlexGridCombinationList.Rows[i]["CombCode"] ||
                    c1FlexGridCombinationList.Rows[i]["CombCode"].ToString() == string.Empty
                    || null == c1FlexGridCombinationList.Rows[i]["CombName"] ||
                    c1FlexGridCombinationList.Rows[i]["CombName"].ToString() == string.Empty
                    || null == c1FlexGridCombinationList.Rows[i]["LibCombCode"] ||
                    c1FlexGridCombinationList.Rows[i]["LibCombCode"].ToString() == string.Empty
                    || null == c1FlexGridCombinationList.Rows[i]["LibCombName"] ||
                    c1FlexGridCombinationList.Rows[i]["LibCombName"].ToString() == string.Empty) continue;
                CombinationEntity qtyData = c1FlexGridCombinationList.Rows[i].UserData as CombinationEntity;

                if (null == qtyData) continue;
                DataRow row = dataTable.NewRow();
                row[COMBINATION_CODE_COLUMN] = qtyData.Code;
                row[COMBINATION_NAME_COLUMN] = qtyData.Name;
                row[MODULE_CODE_COLUMN] = qtyData.LibCombinaCode;
                row[MODULE_NAME_COLUMN] = qtyData.LibCombinaName;
                dataTable.Rows.Add(row);
            }
            return dataTable;
        }
        #endregion

        private void ShowConnectSearchFrom()
        {
            // The first call loads the library and shows the window. Later calls reuse the window,
            // re-locate it on the selected component and show it again if it was hidden.
            if (null == m_frmTypicalSearch)
            {
                LoadResourceLib(true);
            }
            else
            {
                LocaltionQuantity();

                //单个关联组件增加界面打开动画
                CommonFunctions.AnimateWindowCenter(m_frmTypicalSearch.Handle, 1000);
                if (!m_frmTypicalSearch.Visible)
                {
                    m_frmTypicalSearch.Show(this);
                }
            }
        }
        /// <summary>
        /// 根据当前选中的工程定位
        /// </summary>
        private void LocaltionQuantity()
        {
            // Passes the selected component's code and name to the search window so it can locate
            // matching library entries. With no selection it only asks the user to pick one.
            Row tempRow = C1FlexGridHelper.GetSelectedRow(this.c1FlexGridCombinationList);
            if (null != tempRow)
            {
                CombinationEntity combina = (C1FlexGridHelper.GetSelectedRow(this.c1FlexGridCombinationList).UserData) as CombinationEntity;
                if (!(null == combina))
                {
                    m_frmTypicalSearch.LocaltionQuantity(combina.Code, combina.Name);
                }
            }
            else
            {
                PopMessage.PopupMessage("请选择需要关联的组件！");
            }

        }
        //批量关联组件按钮
        private void gradientButtonBatchConnect_Click(object sender, EventArgs e)
        {
            ShowConnectSearchFrom();
        }

        public void HideLibForm()
        {
            // The search window is hidden, not disposed, so it keeps its loaded library for the
            // next link action.
            bShowTip = false; //进入界面将该参数置为false（对应bug：BUG247159 在造价编制模块下-典型造价关联关系，当化学药剂表值为0时不弹出提示）
            if (null != m_frmTypicalSearch)
                m_frmTypicalSearch.Hide();
        }
        /// <summary>
        /// 批量取消关联组件按钮
        /// </summary>
        private void gradientButtonBatchDisconnect_Click(object sender, EventArgs e)
        {
            // Needs a data row to have been clicked or focused. All selected components are then
            // unlinked, not only the focused one.
            if (!(m_selectRowIndex > 0)) return;
            List<CombinationEntity> combList = C1FlexGridHelper.GetSelectItemList<CombinationEntity>(c1FlexGridCombinationList);
            
            foreach (CombinationEntity combEnt in combList)
            {
                if (null == combEnt) continue;

                Disconnection(combEnt);
                m_projectEntity.IsEdit = true;
            }
            LoadCombination();
        }
        /// <summary>
        /// BUG220755组件关联的典设库和典造库出现多份是所导致的
        /// 取消组件与典造的关联
        /// </summary>
        /// <param name="curCombinaQty"></param>
        private void Disconnection(CombinationEntity curCombinaQty)
        {
            // Resets every link field. With RelationType NULL, LoadCombination shows only the
            // actual cost, and the empty ID keeps the row out of merges and lets auto-link pick it
            // up again.
            curCombinaQty.LibCombinaCode = "";
            curCombinaQty.LibCombinaName = "";
            curCombinaQty.LibAmount = 0;
            curCombinaQty.LibUnit = "";
            curCombinaQty.RelationType = DefineEnum.RelationType.NULL;//为空
            curCombinaQty.LibCombinationID = "";
            curCombinaQty.TypicalTotalCost = 0;
            curCombinaQty.TypicalReason = "";
        }
        /// <summary>
        /// 初始化典型造价关联界面风格重置风格，添加DateGird不满足提示
        /// </summary>
        private void InitStyle()
        {
            // Must run before the first LoadCombination, because that method applies the
            // ThresholdStyle created here.
            ResetStyle(c1FlexGridCombinationList);
        }
        private void ResetStyle(C1FlexGrid flexGrid)
        {
            // Clearing the highlight style drops its other settings, but its back color is saved
            // first and restored afterwards.
            Color c = flexGrid.Styles.Highlight.BackColor;
            flexGrid.Styles.Highlight.Clear();
            flexGrid.Styles.Highlight.BackColor = c;

            //强制控制库需满足情况下的造价明细，造价明细框架-工程概况
            string styleCodeCode = "thresholdStylesCode";
            // The style is removed and added again so that repeated calls still leave exactly one
            // yellow style under this name.
            if (flexGrid.Styles.Contains(styleCodeCode))
            {
                flexGrid.Styles.Remove(styleCodeCode);
            }
            ThresholdStyle = flexGrid.Styles.Add(styleCodeCode);
            ThresholdStyle.BackColor = Color.Yellow;
        }

        private void SetFormLock(ProjectEntity project)
        {
            if (null == project) return;
            // Read-only authority disables linking, unlinking, auto-link, import, export and cell
            // editing, and any other authority enables them again. Comparison and the parameter
            // button are left as they are.
            if (project.Password.Authority == PasswordEntity.PassWordAuthorityType.READ)
            {
                m_UIEnable = false;
            }
            else
            {
                m_UIEnable = true;
            }
            this.gradientButtonAutoJoin.Enabled = m_UIEnable;
            this.gradientButtonBatchConnect.Enabled = m_UIEnable;
            this.gradientButtonBatchDisconnect.Enabled = m_UIEnable;
            this.buttonImport.Enabled = m_UIEnable;
            this.buttonExport.Enabled = m_UIEnable;
            c1FlexGridCombinationList.AllowEditing = m_UIEnable;
            // Embedded buttons are found by their caption. Only the link buttons ("关 联") follow
            // the lock.
            foreach(FlexInnerControl fc in m_ctlArrayList)
            {
                GradientButton btn = fc.GetControl() as GradientButton;
                if(null != btn && btn.Text=="关 联")
                {
                    btn.Enabled = m_UIEnable;
                }
            }
        }

        private void buttonParameterSet_Click(object sender, EventArgs e)
        {
            // The parameter dialog is modal, and the grid is not reloaded afterwards.
            FormSetTypicalParameter parameterset = new FormSetTypicalParameter(m_projectEntity);
            parameterset.ShowDialog();
        }
    }
}
