/*
 * Lists the materials found in a set of combination entities and lets the user give each one an
 * index type. The choices go into a clone of the project's MaterialIndexRule, and the project only
 * receives that clone when OK is pressed. The constructor clones the rule and adds two cell
 * styles. Load builds the grid columns, hooks the edit events and calls LoadMaterialList, which
 * gathers one material list per COMBINATION entity, merges equal materials through
 * MergeMaterialLst and CheckAndMerge, and rebuilds the grid with ShowMaterialData. Cell edits and
 * Excel import write to the clone, set m_isModify and reload the grid, while export writes the
 * clone's types for the shown rows into an Excel template.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using UI.Project.CommonForm;
using Base.BaseSetting;
using Base.BaseData;
using Model.ProjectModel;
using Tool.GraphicsCalculateTool;
using System.Data;
using UI.ResourceManager;
using C1.Win.C1FlexGrid.Util;
using Model.CommonModel;
using Base.BaseInterface;
using Base.CustomControls;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 选择类别
    /// </summary>
    public partial class FormSetMaterialType : Base.BaseSetting.BaseC1From,INotify
    {
        /// <summary>
        /// Column captions used on both sides of Excel exchange: checkImportExcelIsCorrect requires
        /// all four in an imported sheet, ImportIndexTypeData reads cells by these names, and
        /// GetIndexTypeData creates its export columns with them.
        /// </summary>
        private const string INDEX_TYPE_COLUMN = "指标类型";
        private const string MATERIAL_CODE_COLUMN = "材料编号";
        private const string MATERIAL_NAME_COLUMN = "材料名称";
        private const string SPECIFICATION_COLUMN = "推荐规格型号";
        private const int DATATABLE_COLUMN_COUNT = 4;

        /// <summary>
        /// Passed unchanged as beginRow and endCol to ExcelFileImportInfo in
        /// GetImportIndexTypeData.
        /// </summary>
        private const int BEGIN_ROW = 2;
        private const int END_COL = 3;
        
        /// <summary>
        /// Same list object the caller passed in, so the Clear in OnHandleDestroyed empties the
        /// caller's list too.
        /// </summary>
        private List<CombinationEntity> m_combinationEntityList = null;
        /// <summary>
        /// Display text of the cell as BeforeEdit saw it, so AfterEdit can tell whether the value
        /// really changed.
        /// </summary>
        private object m_strOldValue = null;

        /// <summary>
        /// Merged material lists, at most one per material that CheckAndMerge treats as equal;
        /// rebuilt on every LoadMaterialList call.
        /// </summary>
        List<MaterialEntityLst> m_materialLst = null;
        /// <summary>
        /// Set only when a cell edit or an import changes the clone; it is never reset, so it stays
        /// true even if the dialog is later cancelled.
        /// </summary>
        private bool m_isModify = false;

        private ProjectEntity m_project = null;
        /// <summary>
        /// Working copy of the project's rule: indexing it with a material entity gives that
        /// material's index type, and AddItem sets it. It is assigned to the project only in the OK
        /// handler.
        /// </summary>
        private RuleDictionary m_materialRuleClone = null;

        /// <summary>
        /// Named styles created in the constructor; ShowMaterialData applies one of them to the
        /// IndexType cell of each row, and only UnEditableStyle gets a colour (light gray).
        /// </summary>
        public C1.Win.C1FlexGrid.CellStyle EditableStyle = null;
        public C1.Win.C1FlexGrid.CellStyle UnEditableStyle = null;
        public string EditableStyleCode = "EditableStyleCode";
        public string UnEditableStyleCode = "UnEditableStyleCode";


        /// <summary>
        /// The project and its MaterialIndexRule are dereferenced before InitializeComponent, so
        /// both must be non-null when the form is created.
        /// </summary>
        public FormSetMaterialType(List<CombinationEntity> combinationEntityList, ProjectEntity project)
        {
            m_project = project;
            m_combinationEntityList = combinationEntityList;
            m_materialRuleClone = m_project.MaterialIndexRule.Clone();
            InitializeComponent();
            this.SetDoubleBuffered();
            // Starts as Cancel so that closing the window any way other than OK reports Cancel.
            this.DialogResult = DialogResult.Cancel;
            m_materialLst = new List<MaterialEntityLst>();

            // Button images are looked up by key in the shared 16x16 image list.
            buttonImport.Image = SystemPath.ImageList1616.Images["16-16-导入.png"];
            buttonExport.Image = SystemPath.ImageList1616.Images["16-16-导出.png"];

            // Only EnterCell is hooked here; the edit handlers are hooked in the Load handler, and
            // all of them are removed again in OnHandleDestroyed.
            this.c1FlexGridMaterialList.EnterCell += new EventHandler(c1FlexGridMaterialList_EnterCell);

            // Styles.Add registers each style under its code name; EditableStyle keeps the grid's
            // default look.
            EditableStyle = this.c1FlexGridMaterialList.Styles.Add(EditableStyleCode);
            UnEditableStyle = this.c1FlexGridMaterialList.Styles.Add(UnEditableStyleCode);
            UnEditableStyle.BackColor = System.Drawing.Color.LightGray;
        }

        /// <summary>
        /// 进入单元格，如果运输类别和指标类别一样，不能编辑
        /// </summary>
        void c1FlexGridMaterialList_EnterCell(object sender, EventArgs e)
        {
            int col = c1FlexGridMaterialList.Col;

            // If no MaterialEntityLst is returned for the current row, the column's editing flag
            // is left as it was.
            MaterialEntityLst materialEntityLst = C1FlexGridHelper.GetSelectedItem<MaterialEntityLst>(c1FlexGridMaterialList);
            if (null == materialEntityLst)
            {
                return;
            }

            // AllowEditing belongs to the whole column, so it is recomputed for the current row
            // each time a cell in the index-type column is entered. Example: if GetIndexType on
            // the transport type returns "X" and the material's IndexType is also "X", the column
            // is locked; an empty result or a different type unlocks it. This is the same test
            // ShowMaterialData uses to gray the cell.
            if (c1FlexGridMaterialList.Cols[c1FlexGridMaterialList.Col].Caption == INDEX_TYPE_COLUMN)
            {
                string nIndexType = RuleDictionary.GetIndexType(materialEntityLst.TransportType);
                if (nIndexType != "")
                {
                    if (nIndexType == materialEntityLst.IndexType)
                    {
                        c1FlexGridMaterialList.Cols[c1FlexGridMaterialList.Col].AllowEditing = false;
                        return;
                    }
                }

                c1FlexGridMaterialList.Cols[c1FlexGridMaterialList.Col].AllowEditing = true;
            }

        }

        /// <summary>
        /// 是否修改了材料类型
        /// </summary>
        public bool IsModified()
        {
            // Reports whether an edit or import changed the cloned rule during this dialog's life.
            return m_isModify;
        }

        /// <summary>
        /// 窗口载入
        /// </summary>
        private void FormSetMaterialType_Load(object sender, EventArgs e)
        { 
            //初始化材料列、工料机（材料）
            InitMaterialColumn(c1FlexGridMaterialList);
            // These handlers are attached on Load rather than in the constructor, after
            // InitMaterialColumn has set up the columns they read.
            c1FlexGridMaterialList.BeforeEdit += new RowColEventHandler(c1FlexGridMaterialList_BeforeEdit);
            c1FlexGridMaterialList.AfterEdit += new RowColEventHandler(c1FlexGridMaterialList_AfterEdit);
            c1FlexGridMaterialList.SelectionMode = SelectionModeEnum.Row;//整行选择
            // The designer sets Rows.Count to 4, so row 1 exists here before LoadMaterialList cuts
            // the grid down and refills it.
            c1FlexGridMaterialList.Select(1, 2);
            LoadMaterialList();
        }

        /// <summary>
        /// Empties the material collections and detaches every handler the form attached, including
        /// the designer's Load and button handlers.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            m_combinationEntityList.Clear();
            m_combinationEntityList = null;

            m_materialLst.Clear();
            m_materialLst = null;
            this.Load -= new EventHandler(FormSetMaterialType_Load);
            this.c1FlexGridMaterialList.BeforeEdit -= new RowColEventHandler( c1FlexGridMaterialList_BeforeEdit);
            this.c1FlexGridMaterialList.AfterEdit -= new RowColEventHandler(c1FlexGridMaterialList_AfterEdit);
            buttonImport.Click -= new EventHandler(buttonImport_Click);
            buttonExport.Click -= new EventHandler(buttonExport_Click);
            this.c1FlexGridMaterialList.EnterCell -= new EventHandler(c1FlexGridMaterialList_EnterCell);
        }

        private void LoadMaterialList()
        {
             // With no entities the grid is left as it was, so no row carries a MaterialEntityLst
             // and edits or export find nothing to act on.
             if (m_combinationEntityList == null || m_combinationEntityList.Count <= 0) return;

             // Cleared first because this method runs again after every edit and import and must
             // rebuild the merged list from scratch.
             m_materialLst.Clear();

            // Settlement projects collect materials through GetUnlockedMaterial, others through
            // GetMaterial; both are called with the same false argument.
            bool isSettlement = m_project.BaseInfo.IsSettlement;
            foreach (CombinationEntity item in m_combinationEntityList)
            {
                // Entities of any other relation type contribute no materials.
                if (item.RelationType != Base.BaseData.DefineEnum.RelationType.COMBINATION)
                {
                    continue;
                }


                List<MaterialEntityLst> materialLst = null;
                if (isSettlement)
                {
                    materialLst = CommonEditFunction.GetUnlockedMaterial(item, false);
                }
                else
                {
                    materialLst = CommonEditFunction.GetMaterial(item, false);
                }

                MergeMaterialLst(materialLst);//材料统一合并
            }

                // Called even when nothing was gathered, so ShowMaterialData reduces the grid to
                // its header row in that case.
                ShowMaterialData(m_materialLst);
        }

        /// <summary>
        /// Null or empty input is ignored. When the accumulated list is empty the incoming list
        /// object itself becomes m_materialLst; otherwise each incoming material list is merged one
        /// by one.
        /// </summary>
        private void MergeMaterialLst(List<MaterialEntityLst> newLst)
        {
            if (newLst == null || newLst.Count <= 0) return;
            if (m_materialLst == null || m_materialLst.Count <= 0)
            {
                m_materialLst = newLst;
                return;
            }

            foreach (MaterialEntityLst item in newLst)
            {
                CheckAndMerge(item);
            }
        }

        /// <summary>
        /// 逐条检查材料进行合并，如已存在相同材料（名称、编码、规格、标准等均相同）则替换为新的材料数据
        /// </summary>
        /// <param name="checkingLst">待检查的工料机</param>
        private void CheckAndMerge(MaterialEntityLst checkingLst)
        {
            // The first entity stands for the whole incoming list when looking for a match, and a
            // list whose first entity is null is dropped.
            MaterialEntity mEntity = checkingLst[0];
            if (mEntity == null) return;

            bool bFind = false;
            MaterialEntityLst newLst = null;

            // The loop breaks on the first match, which leaves newLst pointing at the list to
            // extend.
            for (int i = 0; i < m_materialLst.Count; i++)
            {
                newLst = m_materialLst[i];
                if (newLst.Check(mEntity))
                {
                    bFind = true;
                    break;
                }
            }

            if (bFind)
            {
                // Example: existing entry [A1] and incoming [A2, A3] with a matching A2 gives [A1,
                // A2, A3]; with no match, the incoming list is appended as a new entry.
                foreach (MaterialEntity item in checkingLst)
                {
                    newLst.Add(item);//如果找到完全相同的，则合并至原先新加入的
                }
            }
            else
            {
                m_materialLst.Add(checkingLst);//如果没有相同的则新加入一个
            }
        }


        //(1)***********************材料clb文件**********
        /// <summary>
        /// 显示材料列表
        /// </summary>
        /// <param name="lst">待显示材料列表</param>
        private void ShowMaterialData(List<MaterialEntityLst> lst)
        {
            // Cutting the grid to the header row before the empty check means an empty or null
            // list clears the grid.
            c1FlexGridMaterialList.Rows.Count = 1;
            if (lst == null || lst.Count <= 0)
            {
                return;
            }
            int nRow = c1FlexGridMaterialList.Row;//记住当前行，刷新行数后不会再指到第一行

            //ScrollableControl控件，待数据更新完毕,根据内容调整xy滚动后再刷新控件，这样会提高性能
            c1FlexGridMaterialList.BeginUpdate();
            c1FlexGridMaterialList.Rows.Count = 1;
            foreach (MaterialEntityLst item in lst)
            {
                // Materials with zero amount get no row. Because Num is taken from the row count,
                // numbering stays contiguous: amounts 5, 0, 3 give rows numbered 1 and 2.
                if (item.Amount == 0m)
                {
                    continue;
                }

                // Inserting at the current count appends the row at the end.
                Row row = c1FlexGridMaterialList.Rows.Insert(c1FlexGridMaterialList.Rows.Count);
                // Rows of settlement-locked materials are read-only.
                row.AllowEditing = !item.IsSettlementLock;//编辑
                // UserData links the row back to its material list; the edit handlers, import and
                // export all read it from here.
                row.UserData = item;
                //*************清单列材料
                row["Num"] = c1FlexGridMaterialList.Rows.Count - 1;
                // The cell shows the clone's type for the first entity, while the styling below
                // compares the material's own IndexType with the type derived from its transport
                // type.
                row["IndexType"] = m_materialRuleClone[item[0]];
                row["Code"] = item.Code;
                row["Name"] = item.Name;
                row["Specification"] = item.Specification;
                row["Unit"] = item.Unit;
                row["Amount"] = item.Amount;//已用量提取该列，单独显示

                row["Weight"] = item.Weight;
                row["TotalWeight"] = item.TotalWeight;
                // Gray (UnEditableStyle) only when the derived type is non-empty and equals
                // IndexType; every other case gets EditableStyle, matching the lock rule in the
                // EnterCell handler.
                string nIndexType = RuleDictionary.GetIndexType(item.TransportType);
                if (nIndexType != "")
                {
                    if (nIndexType == item.IndexType)
                    {
                        c1FlexGridMaterialList.SetCellStyle(c1FlexGridMaterialList.Rows.Count - 1, c1FlexGridMaterialList.Cols["IndexType"].Index, this.UnEditableStyle);
                    }
                    else
                    {
                        c1FlexGridMaterialList.SetCellStyle(c1FlexGridMaterialList.Rows.Count - 1, c1FlexGridMaterialList.Cols["IndexType"].Index, this.EditableStyle);
                    }
                }
                else
                {
                    c1FlexGridMaterialList.SetCellStyle(c1FlexGridMaterialList.Rows.Count - 1, c1FlexGridMaterialList.Cols["IndexType"].Index, this.EditableStyle);
                }

            }

            //指向刷新前所在的行，方便用户查看数据
            if (nRow > 0 && nRow < c1FlexGridMaterialList.Rows.Count)
            {
                c1FlexGridMaterialList.Row = nRow;
            }


            // Pairs with BeginUpdate; the only early return happens before BeginUpdate, so the two
            // always match.
            c1FlexGridMaterialList.EndUpdate();
        }

        /// <summary>
        /// 初始化材料数据表格列
        /// </summary>
        private void InitMaterialColumn(C1FlexGrid flexGrid)
        {
            // Nine columns, indexes 0 to 8. Their Names are the keys used by ShowMaterialData, the
            // AfterEdit handler and export, and the IndexType caption is the text the EnterCell
            // handler compares.
            flexGrid.Cols.Count = 9;
            int index = 0;

            //***************材料
            flexGrid.Cols[index].Name = "Num";
            flexGrid.Cols[index].Caption = "";
            flexGrid.Cols[index].AllowEditing = false;
            flexGrid.Cols[index].Width = 30;
            flexGrid.Cols[index].DataType = typeof(decimal?);
            flexGrid.Cols[index].AllowSorting = false;

            index++;
            flexGrid.Cols[index].Name = "IndexType";
            flexGrid.Cols[index].Caption = "指标类型";
            // With a DataMap, the cell stores the map key and shows the mapped text;
            // GetDataDisplay in the edit handlers returns the shown text.
            flexGrid.Cols[index].DataMap = GlobalVariables.Instance().GetMaterialIndexType();
            flexGrid.Cols[index].AllowEditing = true;//允许编辑
            flexGrid.Cols[index].Width = 100;
            flexGrid.Cols[index].DataType = typeof(string);//如果不显式地设置DataType，则不能正常显示ImportData中datatable的“数值类型”
            flexGrid.Cols[index].AllowSorting = false;//不允许排序

            index++;
            flexGrid.Cols[index].Name = "Code";
            flexGrid.Cols[index].Caption = "编号";
            flexGrid.Cols[index].AllowEditing = false;//不允许编辑
            flexGrid.Cols[index].Width = 100;
            flexGrid.Cols[index].DataType = typeof(string);//如果不显式地设置DataType，则不能正常显示ImportData中datatable的“数值类型”
            flexGrid.Cols[index].AllowSorting = false;//不允许排序

            index++;
            flexGrid.Cols[index].Name = "Name";
            flexGrid.Cols[index].Caption = "名称";
            flexGrid.Cols[index].AllowEditing = false;//不允许编辑
            flexGrid.Cols[index].Width = 200;
            flexGrid.Cols[index].DataType = typeof(string);//如果不显式地设置DataType，则不能正常显示ImportData中datatable的“数值类型”
            flexGrid.Cols[index].AllowSorting = false;//不允许排序

            index++;
            flexGrid.Cols[index].Name = "Specification";
            flexGrid.Cols[index].Caption = "推荐规格型号";
            flexGrid.Cols[index].AllowEditing = false;//不允许编辑
            flexGrid.Cols[index].Width = 150;
            flexGrid.Cols[index].DataType = typeof(string);//如果不显式地设置DataType，则不能正常显示ImportData中datatable的“数值类型”
            flexGrid.Cols[index].AllowSorting = false;//不允许排序

            index++;
            flexGrid.Cols[index].Name = "Unit";
            flexGrid.Cols[index].Caption = "单位";
            flexGrid.Cols[index].AllowEditing = false;//不允许编辑
            flexGrid.Cols[index].Width = 50;
            flexGrid.Cols[index].DataType = typeof(string);//如果不显式地设置DataType，则不能正常显示ImportData中datatable的“数值类型”
            flexGrid.Cols[index].AllowSorting = false;//不允许排序

            index++;
            flexGrid.Cols[index].Name = "Amount";
            flexGrid.Cols[index].Caption = "已用量";
            flexGrid.Cols[index].AllowEditing = false;//不允许编辑
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(decimal?);
            flexGrid.Cols[index].AllowSorting = false;//不允许排序

            index++;
            flexGrid.Cols[index].Name = "Weight";
            flexGrid.Cols[index].Caption = "单重";
            flexGrid.Cols[index].AllowEditing = false;//不允许编辑
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(decimal?);
            flexGrid.Cols[index].AllowSorting = false;//不允许排序

            index++;
            flexGrid.Cols[index].Name = "TotalWeight";
            flexGrid.Cols[index].Caption = "总重";
            flexGrid.Cols[index].AllowEditing = false;//不允许编辑
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(decimal?);
            flexGrid.Cols[index].AllowSorting = false;//不允许排序
            //*************************************


            C0FlexGridExtend.SetStyle(flexGrid);
            // Column 0 (Num) becomes the fixed header column, and the next three (IndexType, Code,
            // Name) stay in view while scrolling horizontally.
            flexGrid.Cols.Fixed = 1;//固定列数
            flexGrid.Cols.Frozen = 3;//冻结列  
            flexGrid.AllowFreezing = AllowFreezingEnum.Columns;
        }

        /// <summary>
        /// 材料编辑前
        /// </summary>
        private void c1FlexGridMaterialList_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Row 0 is the header row and is ignored.
            if (e.Row <= 0)
            {
                return;
            }

            // Kept as object, while AfterEdit compares it against a string.
            m_strOldValue = c1FlexGridMaterialList.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// 材料编辑后
        /// </summary>
        private void c1FlexGridMaterialList_AfterEdit(object sender, RowColEventArgs e)
        {
            if (e.Row <= 0)
            {
                return;
            }

            // Unchanged text resets the saved value and returns, so the rule is not touched and
            // the grid is not reloaded.
            string strNewValue = c1FlexGridMaterialList.GetDataDisplay(e.Row, e.Col);
            if (strNewValue.Equals(m_strOldValue))
            {
                m_strOldValue = "";
                return;
            }

            // A null UserData means the row was not built by ShowMaterialData.
            MaterialEntityLst materialEntityLst = c1FlexGridMaterialList.Rows[e.Row].UserData as MaterialEntityLst;
            if (null == materialEntityLst)
            {
                PopMessage.PopupMessage("请选中行数据进行编辑！");
                return;
            }
            // Only the IndexType column writes to the rule. The key is the list's first entity,
            // and the value is the cell's stored value converted to string, not its display text.
            if ("IndexType" == c1FlexGridMaterialList.Cols[e.Col].Name)//材料编辑
            {
                m_materialRuleClone.AddItem(materialEntityLst[0], Convert.ToString(c1FlexGridMaterialList[e.Row, e.Col]));
                m_isModify = true;
            }

            // The reload rebuilds every row from the entities and the clone, and also runs after
            // edits to columns other than IndexType.
            LoadMaterialList();
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void c1ButtonExtendOK_Click(object sender, EventArgs e)
        {
            // The clone becomes the project's rule, and the result is DialogResult.Yes rather than
            // OK.
            this.m_project.MaterialIndexRule = m_materialRuleClone;
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void c1ButtonExtendCancel_Click(object sender, EventArgs e)
        {
            // The project's rule is untouched and the edited clone is discarded.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 导入
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            //获取导入文件
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "导入材料指标类别";
            // Starts in the application folder and shows only files matching the Excel filter from
            // SystemPath.
            openFileDialog.InitialDirectory = SystemPath.ApplicationPath;//初始路径
            openFileDialog.Filter = "Excel文档(" + SystemPath.EXCEL_FILE_FILTER + ")|" + SystemPath.EXCEL_FILE_FILTER;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FilterIndex = 1;
            String strFileName = string.Empty;
            // Cancelling the file dialog returns before the confirmation prompt; only a Yes answer
            // to the prompt goes on.
            if (DialogResult.OK != openFileDialog.ShowDialog()) return;
            
            strFileName = openFileDialog.FileName;

            if (DialogResult.Yes != MessageBoxExtend.Show("确定将材料指标类别替换为Excel模板中的数据？", "提示", false))
            {
                return;
            }

            try
            {
                // Null means no sheet had the four required columns. Any exception during reading
                // or applying is shown briefly and logged, and the grid is then not reloaded.
                DataTable dtTemp = GetImportIndexTypeData(strFileName);
                if (null == dtTemp)
                {
                    PopMessage.PopupMessage("导入组件关联关系失败，没有取得有效数据！");
                    return;
                }
                ImportIndexTypeData(dtTemp);
                LoadMaterialList();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("导入组件关联关系异常");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 获取Excel导入数据
        /// </summary>
        private DataTable GetImportIndexTypeData(string fileName)
        {
            // Returns null if the workbook yields no sheets; otherwise returns the first sheet
            // whose table passes checkImportExcelIsCorrect, ignoring the rest, or null if none
            // passes.
            DataTable dtTemp = null;

            ExcelFileImportInfo excelFileImportInfo = new ExcelFileImportInfo();
            excelFileImportInfo.filePath = fileName;
            excelFileImportInfo.beginRow = BEGIN_ROW;
            excelFileImportInfo.endCol = END_COL;
 

            //获取excel的所有工作表，并通过BEGIN_ROW和END_COL限制取值范围
            ExcelFileInfo excelFileInfo = ExcelUtil.GetDataFromWorkSheet(excelFileImportInfo);
            if (null == excelFileInfo || excelFileInfo.SheetInfoList.Count == 0)
            {
                PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！");
                return dtTemp;
            }

            DataTable dtSource;
            foreach (SheetInfo info in excelFileInfo.SheetInfoList)
            {

                dtSource = info.source;
                if (!checkImportExcelIsCorrect(dtSource)) continue;

                dtTemp = dtSource;
                break; ;
                
            }


            return dtTemp;
        }


        /// <summary>
        /// 导入材料类别表格数据库
        /// </summary>
        private void ImportIndexTypeData(DataTable dataTable)
        {
            // Each Excel row is applied to every grid row whose Code and Name both match it
            // exactly; the specification is read but plays no part in the match. When several
            // Excel rows match the same material, the last one wins.
            string indexType = "";
            string materialCode = "";
            string materialName = "";
            string materialStandard = "";


            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow dr = dataTable.Rows[i];

                // An empty Excel cell arrives as DBNull, whose ToString gives an empty string, so
                // it is applied as an empty type.
                indexType = dr[INDEX_TYPE_COLUMN].ToString();
                materialCode = dr[MATERIAL_CODE_COLUMN].ToString();
                materialName = dr[MATERIAL_NAME_COLUMN].ToString();
                materialStandard = dr[SPECIFICATION_COLUMN].ToString();

                for (int j = 1; j < c1FlexGridMaterialList.Rows.Count; j++)
                {
                    MaterialEntityLst o = c1FlexGridMaterialList.Rows[j].UserData as MaterialEntityLst;
                    if (null == o)
                    {
                        continue;
                    }

                    if (o.Code.Equals(materialCode) && o.Name.Equals(materialName))
                    {
                        // A type that already equals the clone's value is skipped, so m_isModify
                        // is set only on a real change.
                        if (m_materialRuleClone[o[0]].Equals(indexType)) continue;
                        // The cell is updated at once, and the caller then reloads the grid from
                        // the clone anyway.
                        c1FlexGridMaterialList.Rows[j]["IndexType"] = indexType;
                        m_materialRuleClone.AddItem(o[0], indexType);
                        m_isModify = true;
                    }
                }
            }
        }

        /// <summary>
        /// 验证导入的EXCEL数据是否正确
        /// </summary>
        private bool checkImportExcelIsCorrect(DataTable dtTemp)
        {
            //Excel至少应该包含“指标类型”、“材料编号”、“材料名称”和“推荐规格型号”这4列，可以多列
            bool bIsCorrect = dtTemp != null
                 && dtTemp.Columns.Contains(INDEX_TYPE_COLUMN)
                 && dtTemp.Columns.Contains(MATERIAL_CODE_COLUMN)
                 && dtTemp.Columns.Contains(MATERIAL_NAME_COLUMN)
                 && dtTemp.Columns.Contains(SPECIFICATION_COLUMN);

            // True only when the table exists and has all four captions; extra columns do not
            // matter.
            return bIsCorrect;
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            //保存导出文件
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "导出材料指标类别";
            saveFileDialog.Filter = "Excel文档(" + SystemPath.EXCEL_FILE_FILTER + ")|" + SystemPath.EXCEL_FILE_FILTER; ;
            saveFileDialog.FilterIndex = 1;
            // The default name is the project name, with each backslash replaced by a space and a
            // full-width backslash, followed by the suffix and the Excel extension.
            saveFileDialog.FileName = m_project.BaseInfo.ProjectPropertyInfo.ProjectName.Replace("\\", " ＼") + "材料指标类别" + SystemPath.EXCEL_FILE_TYPE;
            saveFileDialog.RestoreDirectory = true;
            if (DialogResult.OK != saveFileDialog.ShowDialog()) return;

            // Built from the rows currently in the grid, so materials hidden for zero amount are
            // not exported.
            DataTable dt = GetIndexTypeData();


            DictionaryExtend<string, string> dicDest = new DictionaryExtend<string, string>();
            // The template depends on the project type. The start row and start column are passed
            // as strings, and SET_STYLE_KEY as "True".
            dicDest[ExcelUtil.SOURCE_FILE_KEY] = this.GetTemplateFilePath();
            dicDest[ExcelUtil.DESTINATION_FILE_KEY] = saveFileDialog.FileName;
            dicDest[ExcelUtil.SHEET_NAME_KEY] = "材料指标类别导入模板";
            dicDest[ExcelUtil.TITLE_NAME_KEY] = m_project.BaseInfo.ProjectPropertyInfo.ProjectName + "_材料指标类别";
            dicDest[ExcelUtil.BEGIN_ROW_KEY] = "3";
            dicDest[ExcelUtil.BEGIN_COL_KEY] = "0";
            dicDest[ExcelUtil.SET_STYLE_KEY] = true.ToString();



            try
            {
                //将DataTable的值填充到目标Excel中，使用时须指定Excel的路径和文件名
                bool ret = ExcelUtil.FillDataTableToExcel(dt, dicDest);
                // When filling fails, a message is shown only if the target file exists; a failure
                // with no file present passes silently.
                if (ret)
                {
                    if (DialogResult.Yes == MessageBoxExtend.Show("导出已经完成，是否要打开导出的文件？", "导出完成", false))
                    {
                        try
                        {
                            // Opens the file with the system's default handler; a failure here
                            // only shows a message and does not affect the export result.
                            System.Diagnostics.Process.Start(saveFileDialog.FileName);
                        }
                        catch
                        {
                            PopMessage.PopupMessage(string.Format("打开文件失败，请确认系统已经正确安装了OFFICE EXCEL软件。"));
                        }
                    }
                }
                else
                {
                    if (System.IO.File.Exists(saveFileDialog.FileName))
                    {
                        PopMessage.PopupMessage("替换失败，请确认该文件是否已经打开！");
                    }
                }


            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("导出材料指标类别异常");
                PopMessage.WriteLog(ex);
            }
        }

        private string GetTemplateFilePath()
        {
            // IMP and MAIN projects use the main/imp template folder and every other project type
            // uses the EDE folder; the file name is the same in both.
            switch (m_project.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                case Base.BaseData.DefineEnum.ProjectType.IMP:
                case Base.BaseData.DefineEnum.ProjectType.MAIN:
                    return SystemPath.MainImpExcelExportTemplatePath + "\\材料指标类别导出模板" + SystemPath.EXCEL_FILE_TYPE;
                default:
                    return SystemPath.EDEExcelExportTemplatePath + "\\材料指标类别导出模板" + SystemPath.EXCEL_FILE_TYPE;
            }
        }

        /// <summary>
        /// 获取材料指标类别表格数据
        /// </summary>
        public System.Data.DataTable GetIndexTypeData()
        {
            // The table gets the same four captions that checkImportExcelIsCorrect looks for on
            // import.
            DataTable dt = new DataTable();
 
            dt.Columns.Add(INDEX_TYPE_COLUMN, typeof(string));
            dt.Columns.Add(MATERIAL_CODE_COLUMN, typeof(string));
            dt.Columns.Add(MATERIAL_NAME_COLUMN, typeof(string));
            dt.Columns.Add(SPECIFICATION_COLUMN, typeof(string));

            // Row 0 of the grid is the header row.
            for (int i = 1; i < c1FlexGridMaterialList.Rows.Count; i++)//第0行为列名
            {
                // Rows with an empty or null IndexType, Code or Name are left out, so materials
                // without a type are not exported.
                if (null == c1FlexGridMaterialList.Rows[i]["IndexType"]
                    || c1FlexGridMaterialList.Rows[i]["IndexType"].ToString() == string.Empty
                    || null == c1FlexGridMaterialList.Rows[i]["Code"]
                    || c1FlexGridMaterialList.Rows[i]["Code"].ToString() == string.Empty
                    || null == c1FlexGridMaterialList.Rows[i]["Name"]
                    || c1FlexGridMaterialList.Rows[i]["Name"].ToString() == string.Empty)
                {
                    continue;
                }

                MaterialEntityLst o = c1FlexGridMaterialList.Rows[i].UserData as MaterialEntityLst;
                if (null == o)
                {
                    continue;
                }

                DataRow dr = dt.NewRow();

                // The type is read again from the clone through the row's first entity, rather
                // than taken from the cell text.
                dr[INDEX_TYPE_COLUMN] = m_materialRuleClone[o[0]];
                dr[MATERIAL_CODE_COLUMN] = o.Code;
                dr[MATERIAL_NAME_COLUMN] = o.Name;
                dr[SPECIFICATION_COLUMN] = o.Specification;

                dt.Rows.Add(dr);
            }

            return dt;
        }


    }
}
