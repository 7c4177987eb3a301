/*
 * Lets the user assign a project division (catalog name) to bill, fee and combination items. It
 * shows them in a check-box grid, then writes the chosen names back onto the entities. Rows fill
 * through UpdateDataEvent. Items without a catalog name found in the project's CatalogNameDic are
 * painted yellow and pre-selected, unless a remembered division is found, which paints them green.
 * Names come from the per-row cell button or the batch button, both of which open
 * FormCatalogSelect and rebuild the grid. OK validates every item, optionally counts items for
 * detail import, and saves the remembered divisions before closing.
 */
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Model.ProjectModel;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    ///清单设置项目划分
    /// </summary>
    public partial class FormCombinationSelectCatalog : BaseC1From
    {
        /// <summary>
        /// Flat list of items to edit; used when no single combination is given, otherwise ignored
        /// by loading, validation and saving.
        /// </summary>
        private List<QuantityBaseEntity> m_qtyList = null;
        /// <summary>
        /// 在列表中显示的对象类型 0 显示清单和定额   1 显示清单子项
        /// </summary>
        private int m_showType = 0;
        /// <summary>
        /// 项目划分列表规范类
        /// </summary>
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridSelect;

        /// <summary>
        /// 是否导入清单明细
        /// </summary>
        public bool IsImportDetail = false;
        /// <summary>
        /// 需要导入的清单明细统计
        /// </summary>
        public int RegulBillCount = 0;

        /// <summary>
        /// Single combination whose children are edited; when set it takes priority over m_qtyList
        /// in every branch of this form.
        /// </summary>
        private QuantityBaseEntity m_combination;
        /// <summary>
        /// Supplies CatalogNameDic, the set of valid division names that every check here looks up,
        /// and is passed on to FormCatalogSelect.
        /// </summary>
        private ProjectEntity m_project;
        /// <summary>
        /// 清单实体定义
        /// </summary>
        public FormCombinationSelectCatalog(ProjectEntity project,QuantityBaseEntity combination = null, List<QuantityBaseEntity> qtyList = null, int showType = 0, bool isShowCheckBoxImportDetail = false)
        {
            // Designer controls must exist before the grid is parented to panelCatalog and before
            // the buttons and check box are configured below.
            InitializeComponent();

            // The combination is marked expanded before the grid is built, which it relies on when
            // displaying the combination's children.
            m_combination = combination;
            if (combination != null)
                combination.Expanded = true;
            m_project = project;
            m_qtyList = qtyList;
            m_showType = showType;

            // The grid lives in panelCatalog, and its first column is hidden. Its four events
            // drive row filling, the division button, edit locking and select propagation.
            m_c1FlexGridSelect = new C1FlexGridExtend<QuantityBaseEntity>(false, false, 1);
            m_c1FlexGridSelect.Parent = panelCatalog;
            m_c1FlexGridSelect.Cols[0].Visible = false;

            m_c1FlexGridSelect.CellButtonClick += m_c1FlexGridSelect_CellButtonClick;
            m_c1FlexGridSelect.UpdateDataEvent += m_c1FlexGridSelect_UpdateDataEvent;
            m_c1FlexGridSelect.EnterCell += m_c1FlexGridSelect_EnterCell;
            m_c1FlexGridSelect.AfterEdit += m_c1FlexGridSelect_AfterEdit;

            c1ButtonSelect.Image = SystemPath.ImageList1616.Images["16-16-全选.png"];
            c1ButtonUnSelect.Image = SystemPath.ImageList1616.Images["16-16-反选.png"];

            // IsImportDetail is still false here, so the check box always starts unchecked.
            checkBoxImportDetail.Checked = IsImportDetail;
            checkBoxImportDetail.Visible = isShowCheckBoxImportDetail;
            // When the list holds no combination entry, the check box caption switches to the
            // shorter wording; a null list keeps the designer caption.
            if (isShowCheckBoxImportDetail && qtyList != null && qtyList.Find(p => p.TypeID == DefineEnum.QuantityType.COMBINATION) == null)
            {
                checkBoxImportDetail.Text = "录入清单明细";
            }
        }
        /// <summary>
        /// 保证所有同组合价工料机的选中状态一致取消选中，批量设置组价，替换市场价的操作都需要用到
        /// 现在限制了工料机不能跟清单/定额放一起来设置项目划分，所以保证工料机的状态一致的代码好像没必要存在了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridSelect_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only a combination row's edit is propagated; edits to other rows are left as they
            // are.
            QuantityBaseEntity qty = m_c1FlexGridSelect.Rows[e.Row].UserData as QuantityBaseEntity;
            if (qty != null && qty.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                Row row = m_c1FlexGridSelect.Rows[e.Row];
                bool isChange = false;
                // The new check state is read back from the cell as text; if it does not parse as
                // a bool, nothing is propagated.
                if (!bool.TryParse(row["IsSelect"].ToString(), out isChange))
                    return;
                // Each row whose entity is one of this combination's children gets the same check
                // state. Rows without UserData (such as the header) are skipped.
                foreach (Row r in m_c1FlexGridSelect.Rows)
                {
                    if (r.UserData == null)
                        continue;

                    QuantityBaseEntity temp = r.UserData as QuantityBaseEntity;
                    if (temp == null)
                        continue;

                    if (qty.Children == null)
                        continue;

                    if (!qty.Children.Contains(temp))
                        continue;
                    r["IsSelect"] = isChange;
                }

            }
        }

        /// <summary>
        /// Detaches the handlers attached in the constructor and designer once the window handle
        /// goes away; any exception raised here is swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                base.OnHandleDestroyed(e);

                m_c1FlexGridSelect.CellButtonClick -= m_c1FlexGridSelect_CellButtonClick;
                m_c1FlexGridSelect.UpdateDataEvent -= m_c1FlexGridSelect_UpdateDataEvent;
                m_c1FlexGridSelect.EnterCell -= m_c1FlexGridSelect_EnterCell;
                buttonCancel.Click -= c1ButtonCancel_Click;
                buttonOk.Click -= c1ButtonOK_Click;
                this.Load -= CombinationSelectCatalog_Load;
                m_c1FlexGridSelect.AfterEdit -= m_c1FlexGridSelect_AfterEdit;
            }
            catch (Exception ey)
            {
            }
        }

        /// <summary>
        /// Negative Row means no current cell, so there is nothing to lock.
        /// </summary>
        private void m_c1FlexGridSelect_EnterCell(object sender, EventArgs e)
        {
            if (m_c1FlexGridSelect.Row < 0)
                return;

            Row row = m_c1FlexGridSelect.Rows[m_c1FlexGridSelect.Row];
            QuantityBaseEntity qtyBase = row.UserData as QuantityBaseEntity;
            if (qtyBase != null)
            {
                // Combination rows become read-only once entered, and nothing here sets
                // AllowEditing back.
                if (qtyBase.TypeID == DefineEnum.QuantityType.COMBINATION)
                {
                    row.AllowEditing = false;
                }
            }
        }

        /// <summary>
        /// Handles the division cell's button for one row. Cancelling the picker leaves everything
        /// unchanged; OK stores the trimmed name on non-combination entities and then rebuilds the
        /// grid.
        /// </summary>
        private void m_c1FlexGridSelect_CellButtonClick(object sender, RowColEventArgs e)
        {
            int rowIndex = e.Row;
            // Rows below 1 are not data rows and are ignored.
            if (rowIndex < 1)
                return;

            Row row = m_c1FlexGridSelect.Rows[rowIndex];
            if (row != null)
            {
                string catalogName = "";

                QuantityBaseEntity quantity = row.UserData as QuantityBaseEntity;
                // Combination rows open the picker with an empty preselection, and any name picked
                // for them is discarded.
                if (quantity != null && quantity.TypeID != DefineEnum.QuantityType.COMBINATION)
                {
                    catalogName = quantity.CatalogName;
                }

                UI.Project.CommonForm.FormCatalogSelect formCatalogSelect = new UI.Project.CommonForm.FormCatalogSelect(catalogName, m_project);
                if (formCatalogSelect.ShowDialog() == DialogResult.OK)
                {
                    catalogName = formCatalogSelect.CatalogName;

                    if (quantity != null && quantity.TypeID != DefineEnum.QuantityType.COMBINATION)
                    {
                        quantity.CatalogName = catalogName.Trim();
                    }
                }
                else
                    return;
            }

            // The rebuild uses the same source branch as loading, so row colours and check marks
            // are recomputed from the updated entities.
            if (m_combination == null)
            {
                m_c1FlexGridSelect.Populate(m_qtyList, false);
            }
            else
            {
                m_c1FlexGridSelect.Populate(false, true);
            }
            // The rebuild resets the cursor, so the clicked row is selected again.
            m_c1FlexGridSelect.Row = rowIndex;
        }

        /// <summary>
        /// Fills one new grid row from its entity and returns true when the row was filled; false
        /// comes back for null input or entities not filled under the current m_showType.
        /// </summary>
        private bool m_c1FlexGridSelect_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            if (curQty == null || newRow == null)
                return false;
            // Mode 0 fills only combination, bill and single-fee entities; every other type falls
            // through to return false.
            if (m_showType == 0)
            {
                if (curQty.TypeID == DefineEnum.QuantityType.COMBINATION ||
                    curQty.TypeID == DefineEnum.QuantityType.BILL ||
                    curQty.TypeID == DefineEnum.QuantityType.SINGLEFEE)
                {
                    newRow["Code"] = curQty.Code;
                    newRow["Name"] = curQty.Name;
                    newRow["CatalogName"] = curQty.CatalogName;
                    newRow["IsSelect"] = false;

                    // A non-combination whose name is missing from CatalogNameDic first tries the
                    // remembered division (green). Failing that, it is painted yellow and
                    // pre-checked so a batch set will include it.
                    if (curQty.TypeID != DefineEnum.QuantityType.COMBINATION && !m_project.CatalogNameDic.ContainsKey(curQty.CatalogName))
                    {
                        if (!LoadBelongCatalogMemory(newRow, curQty))
                        {
                            newRow.StyleNew.BackColor = Color.Yellow;
                            newRow["IsSelect"] = true;
                        }
                    }
                    return true;
                }
            }
            else
            {
                // In child mode, entities whose parent is a material item are not shown, and
                // neither are DEFINE entities that have a parent.
                if (curQty.Parent != null && (curQty.Parent.TypeID == DefineEnum.QuantityType.MATERIAL ||
                    curQty.TypeID == DefineEnum.QuantityType.DEFINE))//复合工料机是合价的子项，需要显示
                    return false;

                newRow["Code"] = curQty.Code;
                newRow["Name"] = curQty.Name;
                newRow["CatalogName"] = curQty.CatalogName;
                newRow["IsSelect"] = false;

                if (curQty.TypeID != DefineEnum.QuantityType.COMBINATION && !m_project.CatalogNameDic.ContainsKey(curQty.CatalogName))
                {
                    if (!LoadBelongCatalogMemory(newRow, curQty))
                    {
                        newRow.StyleNew.BackColor = Color.Yellow;
                        newRow["IsSelect"] = true;
                    }
                }

                //清单如果其下所有的工料机都没有项目划分，那么这行清单被选中。
                if (curQty.TypeID == DefineEnum.QuantityType.COMBINATION)
                {
                    // setCount counts children lacking a valid division. Example: 3 children all
                    // unassigned gives 3 == 3, so the combination is pre-checked; if one is
                    // assigned, 2 != 3 and it stays unchecked. Null children are skipped and not
                    // counted.
                    int setCount = 0;
                    foreach (QuantityBaseEntity qty in curQty.Children)
                    {
                        if (qty == null)
                            continue;
                        if (!m_project.CatalogNameDic.ContainsKey(qty.CatalogName))
                            setCount++;
                    }
                    if (curQty.Children != null && setCount == curQty.Children.Count)
                    {
                        newRow["IsSelect"] = true;
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonOK_Click(object sender, EventArgs e)
        {
            // The import count and flag are only refreshed when the check box is shown; otherwise
            // callers see the defaults.
            if (checkBoxImportDetail.Visible)
            {
                // Counting runs before validation, so RegulBillCount is updated even if the check
                // below then keeps the dialog open.
                StatisticalBillCount();
                IsImportDetail = checkBoxImportDetail.Checked;
            }

            // A failed check has already shown a message; the dialog stays open for correction.
            if (!CheckQuantity())
                return;

            // DialogResult is set first and memory is saved only after validation passes, so only
            // accepted assignments are remembered.
            DialogResult = DialogResult.OK;

            SaveBelongCatalogMemory();

            Close();
        }

        /// <summary>
        /// 统计需要导入的清单明细个数
        /// </summary>
        private void StatisticalBillCount()
        {
            // Counts items whose non-empty division exists in CatalogNameDic, walking the same
            // items CheckQuantity checks. Example: children with names "A" (valid), "" and "Z"
            // (unknown) give a count of 1.
            RegulBillCount = 0;
            if (m_combination != null)
            {
                foreach (QuantityBaseEntity qty in m_combination.Children)
                {
                    if (qty.CatalogName == "" || !m_project.CatalogNameDic.ContainsKey(qty.CatalogName))
                        continue;

                    RegulBillCount++;
                }

            }
            else
            {
                foreach (QuantityBaseEntity qty in m_qtyList)
                {
                    // In list mode a combination is represented only by its children; the
                    // combination's own name is not counted.
                    if (qty.TypeID == DefineEnum.QuantityType.COMBINATION)
                    {
                        foreach (QuantityBaseEntity combineQty in qty.Children)
                        {
                            if (combineQty.CatalogName == "" || !m_project.CatalogNameDic.ContainsKey(combineQty.CatalogName))
                                continue;
                            RegulBillCount++;
                        }
                    }
                    else
                    {
                        if (qty.CatalogName == "" || !m_project.CatalogNameDic.ContainsKey(qty.CatalogName))
                            continue;

                        RegulBillCount++;

                    }

                }
            }
        }
        /// <summary>
        /// 检测是否符合工程量规则
        /// </summary>
        /// <returns></returns>
        private bool CheckQuantity()
        {

            // Stops at the first item whose division is empty or not in CatalogNameDic and names
            // its code in the message. An empty child list or empty m_qtyList passes.
            if (m_combination != null)
            {
                foreach (QuantityBaseEntity qty in m_combination.Children)
                {
                    if (qty.CatalogName == "" || !m_project.CatalogNameDic.ContainsKey(qty.CatalogName))
                    {
                        PopMessage.PopupMessage("编号为“" + qty.Code + "”的工程量没有设置项目划分！");
                        return false;
                    }
                }

            }
            else
            {
                foreach (QuantityBaseEntity qty in m_qtyList)
                {
                    // Combination entries are validated only through their children, matching the
                    // grid, where combination divisions cannot be set.
                    if (qty.TypeID == DefineEnum.QuantityType.COMBINATION)
                    {
                        foreach (QuantityBaseEntity combineQty in qty.Children)
                        {
                            if (combineQty.CatalogName == "" || !m_project.CatalogNameDic.ContainsKey(combineQty.CatalogName))
                            {
                                PopMessage.PopupMessage("编号为“" + combineQty.Code + "”的工程量没有设置项目划分！");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (qty.CatalogName == "" || !m_project.CatalogNameDic.ContainsKey(qty.CatalogName))
                        {
                            PopMessage.PopupMessage("编号为“" + qty.Code + "”的工程量没有设置项目划分！");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// 界面载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CombinationSelectCatalog_Load(object sender, EventArgs e)
        {
            // CustomSource and ColumnList must be set before InitialControl builds rows. If both
            // m_combination and m_qtyList are null, the grid is never initialized.
            m_c1FlexGridSelect.CustomSource = m_combination;
            m_c1FlexGridSelect.ColumnList = InitialRightColumn();

            if (m_combination != null)
            {
                m_c1FlexGridSelect.InitialControl(true);
            }
            else
            {
                if (m_qtyList != null)
                    m_c1FlexGridSelect.InitialControl(m_qtyList);
            }
        }

        /// <summary>
        /// 再是clomns有哪些字段
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitialRightColumn()
        {
            // Column Name values are the keys used by row["IsSelect"], row["Code"], row["Name"]
            // and row["CatalogName"] throughout this form. Renaming one breaks those lookups.
            List<DefineColumn> columns = new List<DefineColumn>();

            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "选择";
            column.Name = "IsSelect";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = true;
            column.Width = 40;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "编码";
            column.Name = "Code";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 100;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "名称";
            column.Name = "Name";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 200;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "项目划分";
            column.Name = "CatalogName";
            column.DataType = typeof(string);
            // The division column is not directly editable; its "..." combo value provides the
            // cell button handled by m_c1FlexGridSelect_CellButtonClick.
            column.ComboListValue = "...";
            column.Visable = true;
            column.Editable = false;
            column.Width = 200;
            columns.Add(column);

            return columns;
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonSelect_Click(object sender, EventArgs e)
        {
            // Rows without UserData (the header) are skipped so their caption is not overwritten.
            foreach (Row rowCol in m_c1FlexGridSelect.Rows)
            {
                if (rowCol.UserData == null)
                    continue;

                rowCol["IsSelect"] = true;

            }
        }

        /// <summary>
        /// 反选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonUnSelect_Click(object sender, EventArgs e)
        {
            foreach (Row rowCol in m_c1FlexGridSelect.Rows)
            {
                if (rowCol.UserData == null)
                    continue;

                // Toggles each data row's check; a cell whose text is not a bool is left as is.
                bool isSelect = false;
                if (!bool.TryParse(rowCol["IsSelect"].ToString(), out isSelect))
                    continue;

                rowCol["IsSelect"] = !isSelect;
            }
        }
        /// <summary>
        /// 通过弹窗批量设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonBatchSet_Click(object sender, EventArgs e)
        {
            string catalogName = "";

            // The picker opens with no preselection; cancelling leaves every row unchanged.
            UI.Project.CommonForm.FormCatalogSelect formCatalogSelect = new UI.Project.CommonForm.FormCatalogSelect("", m_project);
            if (formCatalogSelect.ShowDialog() == DialogResult.OK)
            {
                catalogName = formCatalogSelect.CatalogName;
            }
            else
                return;

            // Only rows whose IsSelect parses as true are updated. The header's caption text fails
            // to parse, and combination rows are skipped, since their division is not set
            // directly.
            foreach (Row rowCol in m_c1FlexGridSelect.Rows)
            {
                bool bResult = false;
                if (!bool.TryParse(rowCol["IsSelect"].ToString(), out bResult))
                    continue;

                if (!bResult)
                    continue;

                QuantityBaseEntity quantity = rowCol.UserData as QuantityBaseEntity;
                if (quantity != null && quantity.TypeID != DefineEnum.QuantityType.COMBINATION)
                {
                    quantity.CatalogName = catalogName.Trim();
                }
            }

            // The current row is remembered across the rebuild and restored afterwards.
            int row = m_c1FlexGridSelect.Row;
            if (m_combination == null)
            {
                m_c1FlexGridSelect.Populate(m_qtyList, false);
            }
            else
            {
                m_c1FlexGridSelect.Populate(false, true);
            }
            m_c1FlexGridSelect.Row = row;
        }
        #region 项目划分记忆功能
        /// <summary>
        /// 保存选定的项目划分记忆
        /// </summary>
        private void SaveBelongCatalogMemory()
        {
            // Does nothing when division memory is switched off in configuration.
            if (!SystemPathConfig.IsUseBelongCatalogMemory)
                return;

            // Collects the combinations whose children are remembered: either m_combination alone
            // or every combination entry of m_qtyList.
            List<CombinationEntity> combinations = new List<CombinationEntity>();
            if (m_combination != null)
                combinations.Add(m_combination as CombinationEntity);
            else
                if (m_qtyList != null && m_qtyList.Count > 0)
                    combinations.AddRange(m_qtyList.FindAll(p => p.TypeID == QuantityType.COMBINATION).Select(p => p as CombinationEntity));

            bool isSaveBill = false;
            bool isSaveRation = false;
            for (int i = 0; i < combinations.Count; i++)
            {
                if (combinations != null)
                    SaveCombinationBelongCatalog(combinations[i], combinations[i].Children, ref isSaveBill, ref isSaveRation);
            }

            // With no combinations, only BILL entries of the list are remembered, keyed under an
            // empty combination part.
            if (combinations.Count == 0 && m_qtyList.Count > 0)
            {
                SaveCombinationBelongCatalog(null, m_qtyList.FindAll(p => p.TypeID == QuantityType.BILL), ref isSaveBill, ref isSaveRation);
            }

            // Each memory dictionary is persisted only if at least one entry was written to it.
            if (isSaveBill)
            {
                GlobalVariables.SaveBelongCatalogMemoryDictionary(GlobalVariables.BillBelongCatalogMemoryDictionary);
            }

            if (isSaveRation)
            {
                GlobalVariables.SaveBelongCatalogMemoryDictionary(GlobalVariables.RationBelongCatalogMemoryDictionary);
            }
        }

        /// <summary>
        /// 保存组价或指引的所有项目划分
        /// 保存完是按顺序先保存组价，再保存清单，比如清单下组价没有项目划分，但清单编码、名称和此组价一样，那清单就不会被记忆。组价的情况也一样
        /// </summary>
        /// <param name="combination"></param>
        /// <param name="qtys"></param>
        /// <param name="isSaveBill"></param>
        /// <param name="isSaveRation"></param>
        private void SaveCombinationBelongCatalog(CombinationEntity combination, List<QuantityBaseEntity> qtys, ref bool isSaveBill, ref bool isSaveRation)
        {
            // A null combination yields an empty code and name, so the key prefix is just the
            // Chr(1) separator. This matches the key LoadBelongCatalogMemory builds for items
            // without a combination parent.
            string combinationCode = combination == null ? "" : combination.Code;
            string combinationName = combination == null ? "" : combination.Name;

            //添加组价或者指引清单关系
            string combinationKey = combinationCode + CommonFunctions.Chr(1) + combinationName;

            foreach (QuantityBaseEntity qty in qtys)
            {
                // Items with no division, or with both code and name blank, are not remembered.
                if ((qty.Code.IsBlank() && qty.Name.IsBlank()) ||
                    qty.CatalogName.IsBlank())
                    continue;

                if (qty.TypeID == QuantityType.BILL || qty.TypeID == QuantityType.SINGLEFEE)//清单记忆的值
                {
                    // Bill keys use the truncated code. Example: combination "C1"/"Wall" with bill
                    // "010401003001"/"Brick" stores key
                    // "C1"+Chr(1)+"Wall"+Chr(2)+"0104010"+Chr(1)+"Brick". An existing entry for
                    // the same key is overwritten.
                    string billKey = FormatBillCode(qty.Code) + CommonFunctions.Chr(1) + qty.Name;
                    GlobalVariables.BillBelongCatalogMemoryDictionary[combinationKey + CommonFunctions.Chr(2) + billKey] = qty.CatalogName;
                    isSaveBill = true;
                }
                else//记忆的组价和指引界面上显示的值一样
                {
                    // Non-bill items are keyed by their full, unchanged code.
                    string rationKey = qty.Code + CommonFunctions.Chr(1) + qty.Name;
                    GlobalVariables.RationBelongCatalogMemoryDictionary[combinationKey + CommonFunctions.Chr(2) + rationKey] = qty.CatalogName;
                    isSaveRation = true;
                }
            }
        }

        /// <summary>
        /// 为兼容复合清单，只取清单编码的前7位
        /// </summary>
        /// <param name="billcode"></param>
        /// <returns></returns>
        private string FormatBillCode(string billcode)
        {
            // Truncates to the first 7 characters and upper-cases, e.g. "010101001001" becomes
            // "0101010" and "a12" becomes "A12". Both saving and loading use it, so bill keys
            // match.
            if (billcode.Length > 7)
            {
                return billcode.Substring(0, 7).ToUpper();
            }
            else
            {
                return billcode.ToUpper();
            }
        }

        /// <summary>
        /// 尝试加载上次选定的项目划分
        /// </summary>
        private bool LoadBelongCatalogMemory(Row curRow, QuantityBaseEntity qty)
        {
            // Returns true only when a remembered division was applied to both entity and row.
            // Memory is skipped when it is disabled, and an item that already has a (possibly
            // unknown) name keeps it.
            if (!SystemPathConfig.IsUseBelongCatalogMemory)
                return false;
            if (!qty.CatalogName.IsBlank())
                return false;

            //目前记忆的只有清单和组价
            DictionaryExtend<string, string> belongCatalogMemoryDic = new DictionaryExtend<string, string>();
            // Bill and single-fee items read the bill memory; every other type reads the ration
            // memory.
            if (qty.TypeID == QuantityType.BILL || qty.TypeID == QuantityType.SINGLEFEE)
            {
                belongCatalogMemoryDic = GlobalVariables.BillBelongCatalogMemoryDictionary;
            }
            else
            {
                belongCatalogMemoryDic = GlobalVariables.RationBelongCatalogMemoryDictionary;
            }

            string key = "";
            CombinationEntity combination = qty.CombinationParent as CombinationEntity;
            // The key mirrors SaveCombinationBelongCatalog: combination code and name, then
            // Chr(2), then the item code (bill codes through FormatBillCode) and name. If both
            // item code and name are blank, key stays empty and no lookup happens.
            if (combination != null && (combination.Code + combination.Name).IsNotBlank() && (qty.Code + qty.Name).IsNotBlank())
            {
                if (qty.TypeID == QuantityType.BILL || qty.TypeID == QuantityType.SINGLEFEE)
                {
                    key = combination.Code + CommonFunctions.Chr(1) + combination.Name + CommonFunctions.Chr(2) + FormatBillCode(qty.Code) + CommonFunctions.Chr(1) + qty.Name;
                }
                else
                {
                    key = combination.Code + CommonFunctions.Chr(1) + combination.Name + CommonFunctions.Chr(2) + qty.Code + CommonFunctions.Chr(1) + qty.Name;
                }
            }
            else if ((qty.Code + qty.Name).IsNotBlank())
            {
                if (qty.TypeID == QuantityType.BILL || qty.TypeID == QuantityType.SINGLEFEE)
                {
                    // Without a usable combination parent, the prefix is Chr(1)+Chr(2), the same
                    // as saving with a null combination.
                    key = CommonFunctions.Chr(1) + CommonFunctions.Chr(2) + FormatBillCode(qty.Code) + CommonFunctions.Chr(1) + qty.Name;
                }
                else
                {
                    key = CommonFunctions.Chr(1) + CommonFunctions.Chr(2) + qty.Code + CommonFunctions.Chr(1) + qty.Name;
                }
            }
            // A remembered name is applied only if it still exists in this project's
            // CatalogNameDic. Otherwise the caller paints the row yellow instead.
            if (key.IsNotBlank() && belongCatalogMemoryDic.ContainsKey(key) && m_project.CatalogNameDic.ContainsKey(belongCatalogMemoryDic[key]))
            {
                qty.CatalogName = belongCatalogMemoryDic[key];
                curRow["CatalogName"] = qty.CatalogName;
                // Recalled rows start unchecked and green, so a batch set does not overwrite them
                // unless the user checks them.
                curRow["IsSelect"] = false;
                curRow.StyleNew.BackColor = Color.GreenYellow;

                return true;
            }
            return false;
        }
        #endregion
    }
}
