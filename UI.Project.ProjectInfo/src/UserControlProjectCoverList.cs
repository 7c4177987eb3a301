/*
 * Shows a project's cover fields in a grid, where column 0 holds the row number, column 1 the
 * field name and column 2 the value, and writes the user's edits back into the project entity. On
 * Load the grid is styled. LoadCover then chooses one of two fixed field sets, or their union,
 * from the project's soft type, project mode, rush-repair flag and the configured display view. It
 * fills those fields from the project's CoverList, and LoadCoverItems adds one row per field,
 * keeping the CoverEntity in the row's UserData. UserControlProjectCoverList_Enter decides whether
 * the grid can be edited. BeforeEdit stores the old display text in m_strOldValue, and AfterEdit
 * compares the new text with it before updating the CoverEntity and some ProjectPropertyInfo
 * fields. KeyUpEdit checks lengths and amounts while the user types, and the LOGO row gets a
 * button through EnterCell that stores a picked image as a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseSetting;
using Base.CustomControls;
using Base.BaseData;
using Model.ProjectModel;
using System.IO;

namespace UI.Project.ProjectInfo
{
    public partial class UserControlProjectCoverList : BaseUserControl
    {
        /// <summary>
        /// Grid column indexes: NAME_COLUMN is 1 and VALUE_COLUMN is 2, so NAME_COLUMN - 1 gives
        /// column 0, the row-number column.
        /// </summary>
        private enum COLUMNS
        {
            NAME_COLUMN = 1,
            VALUE_COLUMN
        }

        #region 变量

        /// <summary>
        /// 封面对应的工程实体
        /// </summary>
        private ProjectEntity m_projectEntity = null;
        /// <summary>
        /// 修改前封面值
        /// </summary>
        private string m_strOldValue = "";
        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlProjectCoverList(ProjectEntity projectEntity)
        {
            // The grid must exist before SetDoubleBuffered and the handlers that Load attaches can
            // use it.
            InitializeComponent();
            base.SetDoubleBuffered();
            // The entity is only stored here. LoadCover and LoadCoverItems read it without a null
            // check, so it must be set before Load fires. Only the permission handler accepts a
            // null entity.
            this.m_projectEntity = projectEntity;
        }
        #endregion


        #region 界面加载
        /// <summary>
        /// 界面信息刷新
        /// </summary>
        public void RefreshUI()
        {
            // EnterCell is detached while LoadCover cuts the grid back to the header and adds the
            // rows again, so the LOGO ComboList switch does not run during the rebuild. It is
            // attached again afterwards.
            this.c1FlexGridProjectCover.EnterCell -= new System.EventHandler(c1FlexGridProjectCover_EnterCell);
            //刷新封面列表
            LoadCover();
            this.c1FlexGridProjectCover.EnterCell += new System.EventHandler(c1FlexGridProjectCover_EnterCell);
            // Both arguments are ignored by the handler. This call applies the edit permission
            // again for the entity's current state.
            UserControlProjectCoverList_Enter(null, null);
        }
        /// <summary>
        /// 界面加载时的事件
        /// </summary>
        private void UserControlProjectCoverList_Load(object sender, EventArgs e)
        {
            //设置表格控件样式
            SetFlexGridCellStyle();
            //加载实体对象封面
            LoadCover();
            //加载控件事件
            this.c1FlexGridProjectCover.EnterCell += new System.EventHandler(this.c1FlexGridProjectCover_EnterCell);
            // BeforeEdit and AfterEdit are a pair that share m_strOldValue, so they are attached
            // together. Only KeyUpEdit is wired in the designer.
            this.c1FlexGridProjectCover.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridProjectCover_BeforeEdit);
            this.c1FlexGridProjectCover.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridProjectCover_AfterEdit);
            // CellButtonClick fires only on cells that show a button. EnterCell gives that button
            // only to the LOGO row.
            this.c1FlexGridProjectCover.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGridProjectCover_CellButtonClick);
            // The permission handler is reused for VisibleChanged, so AllowEditing is worked out
            // again each time the control is shown or hidden.
            this.VisibleChanged += UserControlProjectCoverList_Enter;
            if (this.m_projectEntity != null)
                UserControlProjectCoverList_Enter(null, null);
        }

        /// <summary>
        /// 界面加载是判断用户权限
        /// </summary>
        private void UserControlProjectCoverList_Enter(object sender, EventArgs e)
        {
            if (m_projectEntity == null)
                return;
            // Any authority other than READ_WRITE makes the whole grid read-only.
            if ((m_projectEntity.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE))
            {
                this.c1FlexGridProjectCover.AllowEditing = false;
            }
            else
            {
                this.c1FlexGridProjectCover.AllowEditing = true;
            }
            // This runs after the authority check, so a settlement project that is not a new
            // settlement is read-only even with READ_WRITE authority. Column and row AllowEditing
            // settings still apply on top of this.
            if (this.m_projectEntity.BaseInfo.IsSettlement && !this.m_projectEntity.BaseInfo.IsNewSettlementProject)
            {
                this.c1FlexGridProjectCover.AllowEditing = false;
            }
        }
        /// <summary>
        /// Detaches the handlers attached in Load and in the designer before the handle goes away.
        /// Removing a delegate that was never attached does nothing, so this is harmless if Load
        /// never ran.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Any exception while detaching is swallowed, so base.OnHandleDestroyed always runs.
            try
            {
                this.Load -= new EventHandler(this.UserControlProjectCoverList_Load);
                this.c1FlexGridProjectCover.EnterCell -= new System.EventHandler(this.c1FlexGridProjectCover_EnterCell);
                this.c1FlexGridProjectCover.EnterCell -= new System.EventHandler(this.c1FlexGridProjectCover_EnterCell);
                this.c1FlexGridProjectCover.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridProjectCover_BeforeEdit);
                this.c1FlexGridProjectCover.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridProjectCover_AfterEdit);
                this.c1FlexGridProjectCover.CellButtonClick -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGridProjectCover_CellButtonClick);
                this.VisibleChanged -= UserControlProjectCoverList_Enter;
            }
            catch (Exception) { }
            base.OnHandleDestroyed(e);
        }


        /// <summary>
        /// 设置表格样式
        /// </summary>
        private void SetFlexGridCellStyle()
        {
            //设置控件的基本外观样式
            C0FlexGridExtend.SetStyle(c1FlexGridProjectCover);

            //设置单元格显示类型为日期
            C1.Win.C1FlexGrid.CellStyle style = this.c1FlexGridProjectCover.Styles.Add("dateTimeStyle");
            // Cells that use this style are shown as yyyy-MM-dd. LoadCoverItems finds it by the
            // name "dateTimeStyle", so the name must match.
            style.DataType = typeof(DateTime);
            // string.Format with no arguments returns the pattern unchanged.
            style.Format = string.Format("yyyy-MM-dd");

            //设置标题行水平文本显示方式为居左
            this.c1FlexGridProjectCover.Rows[0].TextAlign = TextAlignEnum.LeftCenter;

            //设置序号和封面项为非编辑状态
            this.c1FlexGridProjectCover.Cols[(int)COLUMNS.NAME_COLUMN - 1].AllowEditing = false;
            // Columns 0 and 1 are locked, so only the value column can ever be edited.
            this.c1FlexGridProjectCover.Cols[(int)COLUMNS.NAME_COLUMN].AllowEditing = false;

            //设置列水平文本显示方式为居左
            this.c1FlexGridProjectCover.Cols[(int)COLUMNS.NAME_COLUMN].TextAlign = TextAlignEnum.LeftCenter;
            this.c1FlexGridProjectCover.Cols[(int)COLUMNS.VALUE_COLUMN].TextAlign = TextAlignEnum.LeftCenter;
            // The style is added and bound to the value column only when no style of that name
            // exists yet.
            if (this.c1FlexGridProjectCover.Styles.Contains("EditorAlign") == false)
            {
                CellStyle NewAlignCenterStyle = this.c1FlexGridProjectCover.Styles.Add("EditorAlign");
                NewAlignCenterStyle.TextAlign = TextAlignEnum.LeftCenter;
                this.c1FlexGridProjectCover.Cols[(int)COLUMNS.VALUE_COLUMN].Style = NewAlignCenterStyle;
            }
            //不允许列排序
            this.c1FlexGridProjectCover.AllowSorting = AllowSortingEnum.None;
        }

        /// <summary>
        /// 加载项目封面列表
        /// </summary>
        public void LoadCover()
        {
            // The main cover field set. Every value starts as null and is replaced below by the
            // matching entry from CoverList. A null that remains means the project has no entry
            // for that field yet, and LoadCoverItems creates one. The set holds 30 fields.
            Dictionary<string, CoverEntity> newProjectCoverDict = new Dictionary<string, CoverEntity>();
            newProjectCoverDict.Add("地区", null);
            newProjectCoverDict.Add("工程地点", null);
            newProjectCoverDict.Add("工程名称", null);
            newProjectCoverDict.Add("项目类型", null);
            newProjectCoverDict.Add("创建时间", null);
            newProjectCoverDict.Add("总费用(元)", null);
            newProjectCoverDict.Add("施工费(元)", null);
            newProjectCoverDict.Add("其他费用(元)", null);
            newProjectCoverDict.Add("设计费(元)", null);
            newProjectCoverDict.Add("单位名称", null);
            newProjectCoverDict.Add("公司LOGO", null);
            newProjectCoverDict.Add("编制人", null);
            newProjectCoverDict.Add("编制日期", null);
            newProjectCoverDict.Add("校核", null);
            newProjectCoverDict.Add("校核日期", null);
            newProjectCoverDict.Add("审核", null);
            newProjectCoverDict.Add("审核日期", null);
            newProjectCoverDict.Add("主管", null);
            newProjectCoverDict.Add("主管审核日期", null);
            newProjectCoverDict.Add("联系人", null);
            newProjectCoverDict.Add("联系人审核日期", null);
            newProjectCoverDict.Add("建设单位", null);
            newProjectCoverDict.Add("施工单位", null);
            newProjectCoverDict.Add("监理单位", null);
            newProjectCoverDict.Add("图  号", null);
            newProjectCoverDict.Add("图纸名称", null);
            newProjectCoverDict.Add("图纸类型", null);
            newProjectCoverDict.Add("设计单位", null);
            newProjectCoverDict.Add("设计证书编号", null);
            newProjectCoverDict.Add("设计日期", null);

            // The second field set holds 17 fields. Eight of them also appear in the main set
            // (工程地点, 工程名称, 编制人, 编制日期, 设计单位, 设计日期, 单位名称, 图纸名称). The other nine appear only here.
            Dictionary<string, CoverEntity> dctDesignDrawingCover = new Dictionary<string, CoverEntity>();
            dctDesignDrawingCover.Add("工程地点", null);
            dctDesignDrawingCover.Add("工程名称", null);
            dctDesignDrawingCover.Add("编制人", null);
            dctDesignDrawingCover.Add("编制日期", null);
            dctDesignDrawingCover.Add("设计单位", null);
            dctDesignDrawingCover.Add("设计日期", null);
            dctDesignDrawingCover.Add("单位名称", null);
            dctDesignDrawingCover.Add("图纸名称", null);
            dctDesignDrawingCover.Add("计价文件", null);
            dctDesignDrawingCover.Add("计价程序表", null);
            dctDesignDrawingCover.Add("人、材、机单价", null);
            dctDesignDrawingCover.Add("材料价格取定时间", null);

            dctDesignDrawingCover.Add("招标人", null);
            dctDesignDrawingCover.Add("招标法定(授权)代表人", null);
            dctDesignDrawingCover.Add("招标代理机构", null);
            dctDesignDrawingCover.Add("投标人", null);
            dctDesignDrawingCover.Add("投标法定(授权)代表人", null);

            //比对并赋值实体封面
            foreach (CoverEntity makeDescription in this.m_projectEntity.CoverList)
            {
                // A name found in both sets is assigned to both dictionaries, so the two sets
                // share the same CoverEntity object. If CoverList holds two entries with the same
                // name, the later one wins.
                if (newProjectCoverDict.ContainsKey(makeDescription.Name))
                {
                    newProjectCoverDict[makeDescription.Name] = makeDescription;
                }
                if (dctDesignDrawingCover.ContainsKey(makeDescription.Name))
                {
                    dctDesignDrawingCover[makeDescription.Name] = makeDescription;
                }
            }
            // Keeps only the header row. LoadCoverItems appends new rows after whatever row count
            // it finds.
            this.c1FlexGridProjectCover.Rows.Count = 1;

            // The main set is used when the soft type or the project mode is unknown, or when the
            // view is DIST_BILL_VIEW. These tests come first, so they win over the rush-repair and
            // view tests below.
            if (Base.BaseData.DefineEnum.SoftType.UNKNOW_TYPE == this.m_projectEntity.BaseInfo.SoftType
                || SystemPathConfig.DisplayViewType == Base.BaseData.DefineEnum.DisplayViewType.DIST_BILL_VIEW
                || Base.BaseData.DefineEnum.ProjectMode.UNKNOW_TYPE == this.m_projectEntity.BaseInfo.ProjectMode)
            {
                LoadCoverItems(newProjectCoverDict);
            }
            else if (!this.m_projectEntity.IsRushRepair() && SystemPathConfig.DisplayViewType == Base.BaseData.DefineEnum.DisplayViewType.DIST_BILL_TRENDER_VIEW)
            {
                // The second set is used for a project that is not a rush repair in
                // DIST_BILL_TRENDER_VIEW. A rush-repair project in that same view fails this test
                // and falls through to the union.
                LoadCoverItems(dctDesignDrawingCover);
            }
            else if (this.m_projectEntity.IsRushRepair() || SystemPathConfig.DisplayViewType == Base.BaseData.DefineEnum.DisplayViewType.DIST_BILL_ALL_VIEW)
            {
                // Builds the union: the main set's keys first, then the second set's keys that are
                // not already present. Shared keys point to the same CoverEntity, so taking the
                // main set's value loses nothing. With 30 + 9 keys this gives 39 rows, or 36 for a
                // new settlement. If no branch matches, only the header row is shown.
                Dictionary<string, CoverEntity> allItemsCoverDict = new Dictionary<string, CoverEntity>();
                foreach (string key in newProjectCoverDict.Keys)
                {
                    string strKey = key;
                    if (allItemsCoverDict.ContainsKey(strKey))
                        continue;
                    allItemsCoverDict[strKey] = newProjectCoverDict[strKey];
                }
                foreach (string key in dctDesignDrawingCover.Keys)
                {
                    string strKey = key;
                    if (allItemsCoverDict.ContainsKey(strKey))
                        continue;
                    allItemsCoverDict[strKey] = dctDesignDrawingCover[strKey];
                }
                LoadCoverItems(allItemsCoverDict);
            }
        }

        /// <summary>
        /// Adds one row per dictionary entry, in the order the dictionary enumerates them. index
        /// starts at the current row count, which is 1 after LoadCover, and always names the row
        /// being filled. It is also written into column 0 as the displayed number.
        /// </summary>
        private void LoadCoverItems(Dictionary<string, CoverEntity> coverDist)
        {
            // BeginUpdate and EndUpdate stop repainting while the rows are added.
            this.c1FlexGridProjectCover.BeginUpdate();
            int index = this.c1FlexGridProjectCover.Rows.Count;
            foreach (KeyValuePair<string, CoverEntity> kvp in coverDist)
            {
                CoverEntity coverItem = kvp.Value;
                if (null == coverItem)
                {
                    // A missing field gets an empty entry. If CoverList has no entry with that
                    // name, the new one is added to it, so the next load finds the entry and does
                    // not add it twice. This happens even for fee rows that are then skipped.
                    coverItem = new CoverEntity(kvp.Key, "");
                    CoverEntity coverExistItem = this.m_projectEntity.CoverList.Find(p => p.Name.Equals(kvp.Key));
                    if (null == coverExistItem)
                    {
                        this.m_projectEntity.CoverList.Add(coverItem);
                    }
                }

                //新建结算,增加概算后不显示分部分项信息
                if (this.m_projectEntity.BaseInfo.IsNewSettlementProject)
                {
                    if (coverItem.Name.Equals("施工费(元)")
                        || coverItem.Name.Equals("其他费用(元)")
                        || coverItem.Name.Equals("设计费(元)"))
                        continue;
                }
                this.c1FlexGridProjectCover.Rows.Count += 1;
                this.c1FlexGridProjectCover.Rows[index].UserData = coverItem;
                this.c1FlexGridProjectCover.Rows[index][(int)COLUMNS.NAME_COLUMN - 1] = index;
                this.c1FlexGridProjectCover.Rows[index][(int)COLUMNS.NAME_COLUMN] = coverItem.Name;
                // These rows are computed and read-only. Each load overwrites their Rate: the
                // project name comes from ProjectPropertyInfo and the fees come from GetVariable,
                // so a stored Rate for these fields is never shown.
                if (coverItem.Name.Equals("工程名称")
                    || coverItem.Name.Equals("总费用(元)")
                    || coverItem.Name.Equals("施工费(元)")
                    || coverItem.Name.Equals("其他费用(元)")
                    || coverItem.Name.Equals("其他费用(元)")
                    || coverItem.Name.Equals("设计费(元)"))
                {
                    this.c1FlexGridProjectCover.Rows[index].AllowEditing = false;
                    switch (coverItem.Name)
                    {
                        case "工程名称":
                            coverItem.Rate = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                            break;
                        case "总费用(元)":
                        case "施工费(元)":
                        case "其他费用(元)":
                        case "设计费(元)":
                            coverItem.Rate = this.m_projectEntity.GetVariable(coverItem.Name).ToString();
                            break;
                    }
                    this.c1FlexGridProjectCover.Rows[index][(int)COLUMNS.VALUE_COLUMN] = coverItem.Rate;
                }
                else if (coverItem.Name.Equals("公司LOGO"))
                {
                    // The LOGO Rate holds the image as a string, the same string that
                    // CellButtonClick stores. Its text is never put in the cell. When decoding
                    // gives an image, the row and column are sized to fit it: a 200×100 image
                    // gives a row height of 102 and a column width of 200.
                    if (coverItem.Rate.Trim().Length > 0)
                    {
                        Image image = CommonFunctions.ToImage(coverItem.Rate);
                        if (image != null)
                        {
                            this.c1FlexGridProjectCover.SetCellImage(index, (int)COLUMNS.VALUE_COLUMN, image);
                            this.c1FlexGridProjectCover.Rows[index].Height = image.Height + 2;
                            this.c1FlexGridProjectCover.Cols[(int)COLUMNS.VALUE_COLUMN].Width = image.Width;
                        }
                    }
                }
                else
                {
                    // Every other field shows its stored Rate as plain text.
                    this.c1FlexGridProjectCover.Rows[index][(int)COLUMNS.VALUE_COLUMN] = coverItem.Rate;
                }

                // Only the value cell of these seven date fields gets the date style. The Rate
                // string itself is not changed.
                if (coverItem.Name.Equals("创建时间")
                    || coverItem.Name.Equals("编制日期")
                    || coverItem.Name.Equals("校核日期")
                    || coverItem.Name.Equals("审核日期")
                    || coverItem.Name.Equals("主管审核日期")
                    || coverItem.Name.Equals("联系人审核日期")
                    || coverItem.Name.Equals("设计日期"))
                {
                    CellRange cell = this.c1FlexGridProjectCover.GetCellRange(index, (int)COLUMNS.VALUE_COLUMN);
                    cell.Style = this.c1FlexGridProjectCover.Styles["dateTimeStyle"];
                }
                index++;
            }
            this.c1FlexGridProjectCover.EndUpdate();
        }
        #endregion

        #region C1FlexGrid相关函数
        /// <summary>
        /// The header row is skipped. The captured display text is what AfterEdit compares against.
        /// </summary>
        private void c1FlexGridProjectCover_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Row > 0)
            {
                this.m_strOldValue = this.c1FlexGridProjectCover.GetDataDisplay(e.Row, e.Col);
            }
        }

        /// <summary>
        /// 修改表格值后更新创建项目类的事件
        /// </summary>
        private void c1FlexGridProjectCover_AfterEdit(object sender, RowColEventArgs e)
        {
            // Header-row edits are ignored, the same as in BeforeEdit.
            if (e.Row <= 0)
            {
                return;
            }
            string strNewValue = this.c1FlexGridProjectCover.GetDataDisplay(e.Row, e.Col);
            // If the text did not change (for example "A1" edited back to "A1"), the stored old
            // value is reset and nothing is marked as edited.
            if (strNewValue.Equals(this.m_strOldValue))
            {
                this.m_strOldValue = "";
                return;
            }

            // The row's UserData, set in LoadCoverItems, links the grid row to its CoverEntity.
            // Changing Rate changes the entry in the project's CoverList directly.
            CoverEntity coverItem = this.c1FlexGridProjectCover.Rows[e.Row].UserData as CoverEntity;
            if (null == coverItem)
            {
                PopMessage.PopupMessage("请选中封面项");
                return;
            }
            else
            {
                coverItem.Rate = strNewValue;
                // The project is flagged as edited before the field is mirrored. Names that are
                // not listed below only update the CoverEntity.
                this.m_projectEntity.IsEdit = true;
                // Copies the new value into the matching ProjectPropertyInfo field. The read-only
                // computed rows never reach this point, because they cannot be edited.
                switch (coverItem.Name)
                {
                    case "创建时间":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCreateTime = coverItem.Rate;
                        break;
                    case "编制日期":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectEditTime = coverItem.Rate;
                        break;
                    case "校核日期":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCheckTime = coverItem.Rate;
                        break;
                    case "审核日期":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectAssessTime = coverItem.Rate;
                        break;
                    case "主管审核日期":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ChargerAssessTime = coverItem.Rate;
                        break;
                    case "联系人审核日期":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ContactAssessTime = coverItem.Rate;
                        break;
                    case "建设单位":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectBuildCompany = coverItem.Rate;
                        break;
                    case "施工单位":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectConstuctCompany = coverItem.Rate;
                        break;
                    case "监理单位":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectStakeoutCompany = coverItem.Rate;
                        break;
                    case "设计单位":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectDesignCompany = coverItem.Rate;
                        break;
                    case "图纸名称":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.DrawingName = coverItem.Rate;
                        break;
                    case "设计日期":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.DesignTime = coverItem.Rate;
                        break;
                    case "计价文件":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.PricingDocument = coverItem.Rate;
                        break;
                    case "招标人":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.Tenderee = coverItem.Rate;
                        break;
                    case "招标法定(授权)代表人":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.TenderStatutory = coverItem.Rate;
                        break;
                    case "招标代理机构":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.TenderAgent = coverItem.Rate;
                        break;
                    case "投标人":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.Bidder = coverItem.Rate;
                        break;
                    case "投标法定(授权)代表人":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.BidderStatutory = coverItem.Rate;
                        break;
                    case "计价程序表":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.PricingTable = coverItem.Rate;
                        break;
                    case "人、材、机单价":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.LSMUnitPrice = coverItem.Rate;
                        break;
                    case "材料价格取定时间":
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.MaterialPriceTakeTime = coverItem.Rate;
                        break;
                }
            }
        }

        /// <summary>
        /// Runs when the LOGO row's button is clicked. Rows without a CoverEntity are ignored.
        /// </summary>
        private void c1FlexGridProjectCover_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            CoverEntity coverItem = this.c1FlexGridProjectCover.Rows[e.Row].UserData as CoverEntity;
            if (null == coverItem)
                return;
            DialogResult result = DialogResult.No;
            // If a logo is already shown, the user is asked whether to clear it. Yes removes the
            // image, sets the row back to the height of row 1, empties Rate and flags the project
            // as edited.
            if (null != this.c1FlexGridProjectCover.GetCellImage(e.Row, e.Col))
            {
                result = MessageBoxExtend.Show("是否需要清除已存在的公司LOGO", "公司LOGO", false);
                if (DialogResult.Yes == result)
                {
                    this.c1FlexGridProjectCover.SetCellImage(e.Row, e.Col, null);
                    this.c1FlexGridProjectCover.Rows[e.Row].Height = this.c1FlexGridProjectCover.Rows[1].Height;
                    coverItem.Rate = "";
                    this.m_projectEntity.IsEdit = true;
                }
            }

            // The file dialog opens whatever the answer was. Cancelling it after a clear leaves
            // the logo removed.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = "选择图片";
            dlg.Filter = "*.jpg|*.jpg|*.gif|*.gif|*.bmp|*.bmp";
            dlg.RestoreDirectory = true;
            if (DialogResult.OK != dlg.ShowDialog())
                return;
            try
            {
                // The file is read fully into memory, and the image is decoded from that buffer.
                byte[] buffer = File.ReadAllBytes(dlg.FileName);
                MemoryStream stream = new MemoryStream(buffer);
                Image img = Image.FromStream(stream);
                //图片像素数不能超过100000
                if (img.Width * img.Height > 100000)
                {
                    PopMessage.PopupMessage("图片大小不能超过500*200,请选择合适的图片！");
                    return;
                }
                // The image is stored in Rate as a string. LoadCoverItems turns it back into an
                // image through CommonFunctions.ToImage.
                coverItem.Rate = CommonFunctions.ToBase64String(img);
                stream.Dispose();
                stream.Close();
                this.m_projectEntity.IsEdit = true;
                this.c1FlexGridProjectCover.SetCellImage(e.Row, e.Col, img);
                // The row is sized to the image height plus 2, and the column to the image width,
                // the same way LoadCoverItems does it.
                this.c1FlexGridProjectCover.Rows[e.Row].Height = img.Height + 2;
                this.c1FlexGridProjectCover.Cols[e.Col].Width = img.Width;
            }
            catch
            {
                // Any failure while reading or decoding ends here with a message, and the stored
                // logo is left as it was.
                PopMessage.PopupMessage("您选择的图片不能被读取或文件类型不对！");
                return;
            }
        }
        /// <summary>
        /// ComboList belongs to the whole value column, so it is switched each time the current
        /// cell changes. "..." gives the LOGO row a button that raises CellButtonClick. An empty
        /// string gives every other row plain text editing. The header row is ignored.
        /// </summary>
        private void c1FlexGridProjectCover_EnterCell(object sender, EventArgs e)
        {
            if (0 >= this.c1FlexGridProjectCover.Row)
                return;
            string cellKey = (this.c1FlexGridProjectCover.Rows[this.c1FlexGridProjectCover.Row][(int)COLUMNS.NAME_COLUMN]).ToString();
            if (cellKey.Equals("公司LOGO"))
            {
                this.c1FlexGridProjectCover.Cols[(int)COLUMNS.VALUE_COLUMN].ComboList = "...";
            }
            else
            {
                this.c1FlexGridProjectCover.Cols[(int)COLUMNS.VALUE_COLUMN].ComboList = "";
            }
        }
        /// <summary>
        /// Runs after each key press in the cell editor and checks the text typed so far. On a
        /// failure the editor text is reset to the cell's committed display value, which is still
        /// the value from before the edit.
        /// </summary>
        private void c1FlexGridProjectCover_KeyUpEdit(object sender, KeyEditEventArgs e)
        {
            C1FlexGrid c1flexGrid = (C1FlexGrid)sender;
            try
            {
                // Blank text is not checked.
                if (true == CommonFunctions.IsBlank(c1flexGrid.Editor.Text))
                    return;
                int count = c1flexGrid.Editor.Text.Length;
                string strFieldName = c1flexGrid.GetDataDisplay(c1flexGrid.Row, (int)COLUMNS.NAME_COLUMN).ToString();
                // Any field whose name contains "(元)" must parse as a decimal in the current
                // culture and be below 10^15. Text such as "12a" makes Convert.ToDecimal throw, so
                // the catch block restores the old value.
                if (strFieldName.IndexOf("(元)") >= 0)
                {
                    decimal value = Convert.ToDecimal(c1flexGrid.Editor.Text);
                    if (value >= 1000000000000000)
                    {
                        PopMessage.PopupMessage("你输入的值已超出有效范围，请输入小于1000000000000000数值！");
                        c1flexGrid.Editor.Text = c1flexGrid.GetDataDisplay(c1flexGrid.Row, c1flexGrid.Col);
                        return;
                    }
                }
                else if (strFieldName.Equals("工程地点") || strFieldName.Equals("建设单位")
                    || strFieldName.Equals("施工单位") || strFieldName.Equals("监理单位")
                    || strFieldName.Equals("地区") || strFieldName.Equals("项目类型") || strFieldName.Equals("编制人")
                    || strFieldName.Equals("校核") || strFieldName.Equals("审核") || strFieldName.Equals("主管")
                    || strFieldName.Equals("联系人") || strFieldName.Equals("图纸类型") || strFieldName.Equals("设计证书编号")
                    || strFieldName.Equals("图  号") || strFieldName.Equals("设计单位") || strFieldName.Equals("图纸名称")
                    || strFieldName.Equals("计价文件") || strFieldName.Equals("招标人") || strFieldName.Equals("招标法定(授权)代表人")
                    || strFieldName.Equals("招标代理机构") || strFieldName.Equals("投标人") || strFieldName.Equals("投标法定(授权)代表人")
                    || strFieldName.Equals("计价程序表") || strFieldName.Equals("人、材、机单价"))
                {
                    if (count > 100)
                    {
                        PopMessage.PopupMessage("你输入的值已超出有效范围，请输入小于或等于100个文字！");
                        c1flexGrid.Editor.Text = c1flexGrid.GetDataDisplay(c1flexGrid.Row, c1flexGrid.Col);
                        return;
                    }
                }
                else
                {
                    // Every other field, including the date fields such as 编制日期, is limited to 50
                    // characters.
                    if (count > 50)
                    {
                        PopMessage.PopupMessage("你输入的值已超出有效范围，请输入小于或等于50个文字！");
                        c1flexGrid.Editor.Text = c1flexGrid.GetDataDisplay(c1flexGrid.Row, c1flexGrid.Col);
                        return;
                    }
                }
            }
            catch
            {
                // This catches any failure above, mainly decimal parsing or overflow on amount
                // fields, and restores the cell's previous display text.
                PopMessage.PopupMessage("你输入的值已超出有效范围！");
                c1flexGrid.Editor.Text = c1flexGrid.GetDataDisplay(c1flexGrid.Row, c1flexGrid.Col);
                return;
            }
        }
        #endregion
    }
}
