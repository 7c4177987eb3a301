/*
 * Copies a quantity entity's values into its grid row, decides cell by cell whether the focused
 * column may be edited, refreshes row images after a collapse, and handles a double-click on the
 * formula column. All of these methods work on the shared m_c1FlexGrid and m_project, except the
 * collapse handler, which gets its grid as a parameter. C1FlexGrid_UpdateValue first writes the
 * columns that depend on TypeID, then the columns every type shares, then the row images.
 * C1FlexGrid_EnterCell reads the focused node's UserData and overwrites AllowEditing on the
 * current column. C1FlexGridQuantity_BeforeDoubleClick stores the clicked cell's old value in
 * m_beforeDoubleClickOldValue before it does anything else.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Business.CalculateQuantity;
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using Tool.MetalConvertTool;
using Business.CalculateFeeTable;
using Model.FeeTableModel;
using Tool.GraphicsCalculateTool;
using UI.Project.CommonForm;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;
using ProjectMode = Base.BaseData.DefineEnum.ProjectMode;

namespace UI.Project.QuantityEdit
{
    public partial class QuantityEditCommonFunction
    {
        /// <summary>
        /// 将工料机明细数据更新到网格对应的行里
        /// </summary>
        /// <param name="curQty">工料机明细实体</param>
        /// <returns>实体或行为空时返回false</returns>
        public bool C1FlexGrid_UpdateValue(QuantityBaseEntity curQty, Row newRow, bool isQuantityEdit,bool isShowCatalogName = false)
        {
            // A null entity or null row writes nothing to the grid and returns false.
            if (curQty == null || newRow == null)
            {
                return false;
            }               
            // OrderNumber is written only when the grid has that column, so grids without it skip
            // the write further down.
            bool hadOrder = false;
            if (m_c1FlexGrid.Cols.Contains("OrderNumber"))
            {
                hadOrder = true;
            }
            // Column 0 shows a running number equal to the row index minus one, so a row at index
            // 5 shows 4. The end of this method blanks it again for marked rows.
            newRow[0] = newRow.Index - 1;
            #region 工料机明细数据更新

            // Each case casts with as and uses the result without a null check, so TypeID must
            // match the entity's runtime class.
            switch (curQty.TypeID)
            {
                case QuantityType.RATION:
                    RationEntity ration = curQty as RationEntity;
                    newRow["RationFee"] = ration.RationFee;
                    newRow["LaborFee"] = ration.LaborFee;
                    newRow["StuffFee"] = ration.StuffFee;
                    newRow["MachineFee"] = ration.MachineFee;
                    newRow["TotalMarketPrice"] = ration.TotalRationFee;
                    newRow["IsAdd"] = ration.IsAdd;
                    newRow["RationTag"] = ration.RationTag;

                    // The caller must ask for the catalog name, and the project must be in RATION
                    // mode, before CatalogName is filled.
                    if (isShowCatalogName && this.m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
                    {
                        newRow["CatalogName"] = ration.CatalogName;
                    }
                    // ListedAmount is filled only for settlement projects; in other projects the
                    // cell keeps whatever it already held.
                    if (ration.Project.BaseInfo.IsSettlement)
                    {
                        newRow["ListedAmount"] = ration.ListedAmount;
                    }
                    break;
                case QuantityType.MATERIAL:
                // MATERIAL and MIXTURERATIO share the MaterialEntity path. Weight, transport,
                // loss, pack rate, market price and custody columns are written only for MATERIAL.
                case QuantityType.MIXTURERATIO:
                    MaterialEntity material = curQty as MaterialEntity;                    
                    newRow["Provider"] = material.Provider;                    
                    newRow["Specification"] = material.Specification;
                    if (curQty.TypeID == QuantityType.MATERIAL)
                    {
                        newRow["Weight"] = material.Weight;
                        newRow["TransportType"] = material.TransportType;
                        newRow["UllageRate"] = material.UllageRate;
		                  newRow["PackRate"] = material.PackRate;
                    }                    
                    newRow["TotalMarketPrice"] = material.TotalMarketPrice;
                    if (curQty.TypeID == QuantityType.MATERIAL)
                    {
                        newRow["MatMarketPrice"] = material.MatMarketPrice;
                        newRow["IsTranPort"] = material.IsTranPort;
                        newRow["IsCalculateCustodyFee"] = material.IsCalculateCustodyFee;
                        // IsSafeKeepingFee is written only when the row is not being filled for
                        // the quantity-edit view.
                        if (!isQuantityEdit)
                        {
                            newRow["IsSafeKeepingFee"] = material.IsSafeKeepingFee;
                        }
                    }
                    if (isShowCatalogName && this.m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
                    {
                        // The catalog name is shown only for materials whose parent is neither a
                        // ration nor a mixture ratio; child materials keep their current cell.
                        if (material.Parent.TypeID != QuantityType.RATION && material.Parent.TypeID != QuantityType.MIXTURERATIO)
                        {
                            newRow["CatalogName"] = material.CatalogName;
                        }
                    }
                    if (material.Project.BaseInfo.IsSettlement)
                    {
                        newRow["ListedAmount"] = material.ListedAmount;
                    }
                    newRow["IsTax"] = material.IsTax;
                    //材料价格锚点赋值
                    newRow["PictureID"] = material.PictureID;
                    // Tenderlevel is an optional column, so it is written only when the grid has
                    // it.
                    if(m_c1FlexGrid.Cols.Contains("Tenderlevel"))
                    newRow["Tenderlevel"] = material.Tenderlevel;
                    break;
                case QuantityType.EQUIPMENT:
                    EquipmentEntity equipment = curQty as EquipmentEntity;
                    newRow["Provider"] = equipment.Provider;                    
                    newRow["Specification"] = equipment.Specification;
                    newRow["EquMarketPrice"] = equipment.EquMarketPrice;
                    newRow["EquipmentTransportMixRate"] = equipment.EquipmentTransportMixRate;
                    newRow["TotalMarketPrice"] = equipment.TotalMarketPrice;                    
                    newRow["IsNeedTransportMix"] = equipment.IsNeedTransportMix;
                    if (!isQuantityEdit)
                    {
                        newRow["IsSafeKeepingFee"] = equipment.IsSafeKeepingFee;
                    }
                    if (isShowCatalogName && this.m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
                    {
                        newRow["CatalogName"] = equipment.CatalogName;
                    }
                    if (equipment.Project.BaseInfo.IsSettlement)
                    {
                        newRow["ListedAmount"] = equipment.ListedAmount;
                    }
                    if (m_c1FlexGrid.Cols.Contains("Tenderlevel"))
                        newRow["Tenderlevel"] = equipment.Tenderlevel;
                    break;
                case QuantityType.SINGLEFEE:
                    SingleFeeEntity singleFee = curQty as SingleFeeEntity;
                    newRow["RationFee"] = singleFee.SingleFee;
                    newRow["TotalMarketPrice"] = singleFee.TotalSingleFee;
                    // In BILL mode, a single fee whose parent is not a bill also fills the price
                    // columns. The unit prices come from SingleFee and the totals from
                    // TotalSingleFee.
                    if (singleFee.Project.BaseInfo.ProjectMode == ProjectMode.BILL)
                    {
                        if (!(singleFee.Parent.TypeID == QuantityType.BILL))
                        {
                            newRow["TotalPrice"] = singleFee.TotalSingleFee;
                            newRow["UnitComprehensivePrice"] = singleFee.SingleFee;
                            newRow["UnitPrice"] = singleFee.SingleFee;
                            newRow["ComprehensiveTotalPrice"] = singleFee.TotalSingleFee;
                        }                        
                    }
                    // Unlike the other types, the single-fee catalog name skips the RATION-mode
                    // check and is left out only when the parent is a bill.
                    if (isShowCatalogName && singleFee.Parent.TypeID != QuantityType.BILL)
                    {
                        newRow["CatalogName"] = singleFee.GetCatalogName();
                    }
                    if (singleFee.Project.BaseInfo.IsSettlement)
                    {
                        newRow["ListedAmount"] = singleFee.ListedAmount;
                        if (!(singleFee.Parent.TypeID == QuantityType.BILL))
                        {
                            // DifferenceAmount is written only for single fees that do not sit
                            // directly under a bill.
                            newRow["DifferenceAmount"] = singleFee.DifferenceAmount;
                        }
                    }
                    break;
                case QuantityType.BILL:
                    BillEntity bill = curQty as BillEntity;
                        // Money values equal to zero become an empty string and all others become
                        // their default ToString text. Bill, combination and catalog cells
                        // therefore hold strings, not numbers.
                        newRow["TotalMarketPrice"] = bill.TotalMarketPrice == 0 ? "" : bill.TotalMarketPrice.ToString();
                        newRow["UnitComprehensivePrice"] = bill.ComprehensiveUnitPrice == 0 ? "" : bill.ComprehensiveUnitPrice.ToString();
                        newRow["ComprehensiveTotalPrice"] = bill.ComprehensivePrice == 0 ? "" : bill.ComprehensivePrice.ToString();
                    if (isShowCatalogName)
                    {
                        newRow["CatalogName"] = bill.CatalogName;
                    }
                    newRow["MatMarketPrice"] = bill.MaterialMarketFee == 0 ? "" : bill.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = bill.EquipmentMarketFee == 0 ? "" : bill.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = bill.RationUnitPrice == 0 ? "" : bill.RationUnitPrice.ToString();
                    newRow["LaborFee"] = bill.LaborUnitPrice == 0 ? "" : bill.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = bill.StuffUnitPrice == 0 ? "" : bill.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = bill.MachineUnitPrice == 0 ? "" : bill.MachineUnitPrice.ToString();
                    // Settlement projects show the listed amount, the difference and the float
                    // rate. Other projects show TotalPrice and UnitPrice, but only in BILL mode.
                    if (bill.Project.BaseInfo.IsSettlement)
                    {
                        newRow["ListedAmount"] = bill.ListedAmount;
                        newRow["DifferenceAmount"] = bill.DifferenceAmount;
                        newRow["BillFloatRate"] = bill.BillFloatRate;
                    }
                    else
                    {
                        if (bill.Project.BaseInfo.ProjectMode == ProjectMode.BILL)
                        {
                            newRow["TotalPrice"] = bill.TotalPrice == 0 ? "" : bill.TotalPrice.ToString();
                            newRow["UnitPrice"] = bill.UnitPrice == 0 ? "" : bill.UnitPrice.ToString();
                        }
                    }
                    break;
                case QuantityType.COMBINATION:
                    CombinationEntity combination = curQty as CombinationEntity;
                    newRow["TotalMarketPrice"] = combination.TotalMarketPrice == 0 ? "" : combination.TotalMarketPrice.ToString();
                    if (combination.Project.BaseInfo.IsSettlement)
                    {
                        newRow["ListedAmount"] = combination.ListedAmount;
                        newRow["DifferenceAmount"] = combination.DifferenceAmount;
                    }
                    else
                    {
                        //将合价取出来                     
                        if (combination.Project.BaseInfo.ProjectMode == ProjectMode.BILL)
                        {
                            newRow["TotalPrice"] = combination.TotalPrice == 0 ? "" : combination.TotalPrice.ToString();                            
                            //单价需计算                            
                            newRow["UnitPrice"] = combination.Amount == 0 || combination.TotalPrice == 0 ? "" : NumberExtend.RoundAs(combination.TotalPrice / combination.Amount, ProjectExtend.GetUnitDigit(this.m_project)).ToString();
                        }
                    }
                    // The comprehensive unit price is computed in BILL mode whether or not the
                    // project is a settlement, in the same way as ComprehensivePrice / Amount.
                    if (combination.Project.BaseInfo.ProjectMode == ProjectMode.BILL)
                    {
                        //综合单价需计算                        
                        newRow["UnitComprehensivePrice"] = combination.Amount == 0 || combination.ComprehensivePrice == 0 ? "" : NumberExtend.RoundAs(combination.ComprehensivePrice / combination.Amount, ProjectExtend.GetUnitDigit(this.m_project)).ToString();
                        newRow["ComprehensiveTotalPrice"] = combination.ComprehensivePrice == 0 ? "" : combination.ComprehensivePrice.ToString();
                    }
                    newRow["MatMarketPrice"] = combination.MaterialMarketFee == 0 ? "" : combination.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = combination.EquipmentMarketFee == 0 ? "" : combination.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = combination.RationUnitPrice == 0 ? "" : combination.RationUnitPrice.ToString();
                    newRow["LaborFee"] = combination.LaborUnitPrice == 0 ? "" : combination.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = combination.StuffUnitPrice == 0 ? "" : combination.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = combination.MachineUnitPrice == 0 ? "" : combination.MachineUnitPrice.ToString();
                    break;
                case QuantityType.CATALOG:
                    CatalogEntity catalog = curQty as CatalogEntity;
                    // Catalog rows show TotalPrice only outside settlement and in BILL mode. Their
                    // Amount cell is never written, as the check below shows.
                    if (!catalog.Project.BaseInfo.IsSettlement)
                    {
                        if (catalog.Project.BaseInfo.ProjectMode == ProjectMode.BILL)
                        {
                            newRow["TotalPrice"] = catalog.TotalPrice == 0 ? "" : catalog.TotalPrice.ToString();
                        }
                    }
                    newRow["TotalMarketPrice"] = catalog.TotalMarketPrice == 0 ? "" : catalog.TotalMarketPrice.ToString();
                    if (catalog.Project.BaseInfo.ProjectMode == ProjectMode.BILL)
                    {
                        newRow["ComprehensiveTotalPrice"] = catalog.ComprehensivePrice == 0 ? "" : catalog.ComprehensivePrice.ToString();
                    }                    
                    break;
            }

            #endregion

            // These columns are written for every type after the type-specific switch.
            newRow["Remark"] = curQty.Remark;
            newRow["Code"] = curQty.Code;

            if (hadOrder)
            {
                newRow["OrderNumber"] = curQty.OrderNumber;
            }
            if (curQty.TypeID == QuantityType.RATION)
            {
                // Rations get their display name from SetRationName; every other type shows its
                // Name unchanged.
                newRow["Name"] = SetRationName(curQty as RationEntity);
            }
            else
            {
                    newRow["Name"] = curQty.Name;
            }

                newRow["Unit"] = curQty.Unit;
            newRow["Formula"] = curQty.Formula;
            // Catalogs get no Amount. The global IsProjectAmountFillZero setting picks which of
            // the class's two format strings is used.
            if (curQty.TypeID != QuantityType.CATALOG)
            {
                if (SystemPathConfig.IsProjectAmountFillZero)
                {
                    newRow["Amount"] = curQty.Amount.ToString(this.amountFillZeroFormat);
                }
                else
                {
                    newRow["Amount"] = curQty.Amount.ToString(this.amountNonFillZeroFormat);
                }
            }

            // The tree icon comes from SetQuantityEditImage in the quantity-edit view and from
            // SetComnationEditImage otherwise.
            if (isQuantityEdit)
            {
                SetQuantityEditImage(m_c1FlexGrid, newRow, curQty);
            }
            else
            {
                SetComnationEditImage(m_c1FlexGrid, newRow, curQty);
            }

            ImageList imageList1 = SystemPath.ImageList1616;
            // The flag image goes into the last fixed column. It is set to null for unmarked
            // entries, so a reused row does not keep an old flag.
            int iconColPos = m_c1FlexGrid.Cols.Fixed - 1;
            m_c1FlexGrid.SetCellImage(newRow.Index, iconColPos, curQty.Mark ? imageList1.Images["16-16-flag.png"] : null);
            if (curQty.Mark)
            {
                // Marked rows replace the running number written into column 0 at the start with
                // an empty string.
                newRow[0] = "";
            }

            return true;
        }

        /// <summary>
        /// AllowEditing is a column setting, so this runs on every cell entry and sets it for the
        /// focused entity. Without it, one row's rule would carry over to the next row in the same
        /// column.
        /// </summary>
        public void C1FlexGrid_EnterCell() {

            if (m_c1FlexGrid.FocusedNode == null)
                return;
            var quantity = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null)
                return;
            // Captions not listed in the switch keep the column's current AllowEditing value.
            bool allowEdit = m_c1FlexGrid.Cols[m_c1FlexGrid.Col].AllowEditing;
            // An entry is locked when it is settlement-locked, or when it has an OrderID and the
            // project is not in rush-repair mode.
            bool isLock = quantity.IsSettlementLock || ( !m_project.IsRushRepair() && StringExtend.IsNotBlank(quantity.OrderID));
            // Rules are matched on the column caption text, so renaming a caption drops that
            // column's rule. Where one caption covers several columns, the column Name is checked
            // as well.
            switch (m_c1FlexGrid.Cols[m_c1FlexGrid.Col].Caption) {
                case "供给方":
                    allowEdit = isLock ? false : (quantity.TypeID == QuantityType.EQUIPMENT || quantity.TypeID == QuantityType.MATERIAL);
                    break;
                case "调增":
                    allowEdit = isLock ? false : quantity.TypeID == QuantityType.RATION;
                    break;
                case "单位":
                    allowEdit = isLock ? false : quantity.TypeID != QuantityType.CATALOG;
                    break;
                case "工程量公式":
                    // The formula cell needs a non-catalog entry with FreeEditFormula set. The
                    // lock applies only to types other than bill, combination and single fee.
                    allowEdit = quantity.TypeID != QuantityType.CATALOG;
                    if (!quantity.FreeEditFormula)
                        allowEdit = false;
                    if(quantity.TypeID != QuantityType.BILL && quantity.TypeID != QuantityType.COMBINATION && quantity.TypeID != QuantityType.SINGLEFEE)
                        allowEdit = allowEdit && !isLock;
                    break;
                case "浮动系数":
                    // The float rate is editable only for bills in settlement projects, and the
                    // lock is not checked.
                    allowEdit = quantity.TypeID == QuantityType.BILL ? quantity.Project.BaseInfo.IsSettlement : false;
                    break;
                case "设备":
                    allowEdit = quantity.TypeID == QuantityType.EQUIPMENT;
                    // A material whose material market price is zero may still edit the
                    // EquMarketPrice column; the material column below has the mirror rule for
                    // equipment.
                    if (quantity.TypeID == QuantityType.MATERIAL && (quantity as MaterialEntity).MatMarketPrice == 0 && m_c1FlexGrid.Cols[m_c1FlexGrid.Col].Name == "EquMarketPrice")
                        allowEdit = true;
                    allowEdit = allowEdit && !isLock;
                    break;
                case "主要材料":
                    allowEdit = quantity.TypeID == QuantityType.MATERIAL;
                    if (quantity.TypeID == QuantityType.EQUIPMENT && (quantity as EquipmentEntity).EquMarketPrice == 0 && m_c1FlexGrid.Cols[m_c1FlexGrid.Col].Name == "MatMarketPrice")
                        allowEdit = true;
                    allowEdit = allowEdit && !isLock;
                    break;
                case "定额费":
                    // Only the RationFee column under this caption is editable, and only for
                    // single fees.
                    allowEdit = m_c1FlexGrid.Cols[m_c1FlexGrid.Col].Name == "RationFee" ? quantity.TypeID == QuantityType.SINGLEFEE : false;
                    allowEdit = allowEdit && !isLock;
                    break;
                case "合价":
                    // Total price cells are never editable.
                    allowEdit = false;
                    break;
                case "项目编码":
                    allowEdit = quantity.TypeID != QuantityType.CATALOG;
                    allowEdit = allowEdit && !isLock;
                    // A combination that has an OrderID stays read-only even in rush-repair mode,
                    // where isLock would otherwise allow it.
                    if (quantity.TypeID == QuantityType.COMBINATION && StringExtend.IsNotBlank(quantity.OrderID))
                        allowEdit = false;
                    break;
                case "项目名称":
                    allowEdit = quantity.TypeID != QuantityType.CATALOG;
                    allowEdit = allowEdit && !isLock;
                    break;
                case "规格及型号":
                    allowEdit = quantity.TypeID == QuantityType.EQUIPMENT || quantity.TypeID==QuantityType.MATERIAL;
                    allowEdit = allowEdit && !isLock;
                    break;
                case "项目划分":
                    if (quantity.Project.BaseInfo.ProjectMode == ProjectMode.RATION)
                    {
                        allowEdit = quantity.TypeID != QuantityType.COMBINATION && quantity.TypeID != QuantityType.CATALOG;
                        allowEdit = allowEdit && (quantity.Parent.TypeID != QuantityType.MATERIAL && quantity.Parent.TypeID != QuantityType.MIXTURERATIO && quantity.Parent.TypeID != QuantityType.RATION);
                    }
                    else {
                        // Because && binds tighter than ||, bills are always allowed here, while
                        // single fees are allowed only when their parent is not a bill.
                        allowEdit = quantity.TypeID == QuantityType.BILL || quantity.TypeID == QuantityType.SINGLEFEE && quantity.Parent.TypeID != QuantityType.BILL;
                    }
                    allowEdit = allowEdit && !isLock;
                    break;
                case "卸车保管费":
                    allowEdit = quantity.TypeID == QuantityType.EQUIPMENT;
                    // Only equipment and materials may edit the unloading and storage fee, and
                    // both are subject to the lock.
                    allowEdit = allowEdit ? !isLock : (quantity.TypeID == QuantityType.MATERIAL ? !isLock : false);
                    break;
                case "招标级别":
                    // Tender level and remarks ignore the lock. Tender level is open to materials
                    // and equipment, and remarks to every non-catalog entry.
                    allowEdit = quantity.TypeID == QuantityType.MATERIAL ? true : quantity.TypeID == QuantityType.EQUIPMENT ? true : false;
                    break;
                case "备注":
                    allowEdit = quantity.TypeID != QuantityType.CATALOG;
                    break;
            }
            // The decision is written back to the column, so it also governs other rows until the
            // next cell entry.
            m_c1FlexGrid.Cols[m_c1FlexGrid.Col].AllowEditing = allowEdit;


        }

        public void C1FlexGrid_AfterCollapse(C1FlexGridExtend<QuantityBaseEntity> c1FlexGrid, RowColEventArgs e, bool isQuantityEdit = false) {
            // A negative row index, or a row without an entity in UserData, leaves the images
            // unchanged.
            if (e.Row >= 0)
            {
                Row newRow = c1FlexGrid.Rows[e.Row];
                QuantityBaseEntity curQty = newRow.UserData as QuantityBaseEntity;
                if (curQty == null)
                    return;
                if (isQuantityEdit)
                {
                    // The same image helpers as in C1FlexGrid_UpdateValue are reapplied, so the
                    // collapsed row's icon matches its new state.
                    SetQuantityEditImage(c1FlexGrid, newRow, curQty);
                }
                else
                {

                    SetComnationEditImage(c1FlexGrid, newRow, curQty);
                }
            }
        }

        /// <summary>
        /// 工程量计算式双击弹出设置窗口
        /// </summary>
        public void C1FlexGridQuantity_BeforeDoubleClick()
        {
            // The old value is stored only for cells outside the fixed rows and columns, and set
            // to null otherwise. This happens before the early returns, so it is always refreshed.
            if (m_c1FlexGrid.Row >= m_c1FlexGrid.Rows.Fixed && m_c1FlexGrid.Col >= m_c1FlexGrid.Cols.Fixed)
            {
                m_beforeDoubleClickOldValue = m_c1FlexGrid[m_c1FlexGrid.Row, m_c1FlexGrid.Col];
            }
            else
            {
                m_beforeDoubleClickOldValue = null;
            }
            var focusedNode = m_c1FlexGrid.FocusedNode;
            if (focusedNode == null)
                return;
            QuantityBaseEntity quantity = focusedNode.UserData as QuantityBaseEntity;
            if (quantity == null)
                return;
            // Settlement-locked entries return here unless they are combinations or bills, which
            // matches the formula-editing rule in C1FlexGrid_EnterCell.
            if (quantity.IsSettlementLock && (quantity.TypeID != QuantityType.COMBINATION && quantity.TypeID != QuantityType.BILL))
                return;
            if (m_c1FlexGrid.Cols[m_c1FlexGrid.Col].Caption == "工程量公式")
            {
                //单价组成要求工程量表达式和工程量锁定
                if (!quantity.FreeEditFormula)
                {
                    // When the formula is not free to edit, the formula dialog is opened through
                    // Formula_Click with null arguments.
                    Formula_Click(null, null);
                }
                else
                {
                    string parentAmountName = QuantityEditCommon.GetParentAmountName(quantity);
                    // When the formula is free to edit, the "/单位" suffix and the "*" plus parent
                    // amount name factor are removed. For example, "10*X/单位" with parent name "X"
                    // becomes "10*X" and then "10".
                    quantity.Formula = quantity.Formula.Replace("/单位", "");
                    // A blank parent name is skipped, since replacing just "*" would remove every
                    // multiplication sign.
                    if (parentAmountName.Trim().Length != 0)
                        quantity.Formula = quantity.Formula.Replace("*" + parentAmountName, "");
                    // The cleaned formula is also written into the Formula cell, so the editor
                    // opens on the shortened text.
                    m_c1FlexGrid[m_c1FlexGrid.Row, "Formula"] = quantity.Formula;
                }
            }
        }
    }
}
