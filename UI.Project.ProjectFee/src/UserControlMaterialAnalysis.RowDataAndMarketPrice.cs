/*
 * Rebuilds the right-hand grid from material or equipment summary lists, shows the detail rows
 * behind one summary in the lower grid, and writes imported prices and attributes back to project
 * entities. ShowMaterialData and ShowEquipmentData clear c0FlexGridExtendRight while keeping its
 * sort column and check marks, then add one row per non-empty summary with a library price looked
 * up through GetPriceInLib. ShowBelowData picks captions, editability and row contents for
 * c0FlexGridExtendBelow from the runtime type of the user data it is given. Both
 * RefreshMaterialEquipmentPrice overloads collect every material and equipment through
 * GetAllMaterialEquipment, gather ChangeValueCommand objects, and hand them to m_commandManager as
 * a single BatchOperationCommand. The DataTable overload also restats project quantities when a
 * quantity-affecting column is present.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Base.CustomControls;
using Base.BaseInterface;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Model.ProjectModel;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Business.Command;
using System.Collections.Specialized;
using UI.Project.CommonForm;
using ExportTool;
using Business.CalculateFeeTable;
using Business.CalculateQuantity;
using Data.DataAccess;
using Model.FeeTableModel;
using Model.ResourceModel;
using UI.ProjectManager;
namespace UI.Project.ProjectFee
{
    public partial class UserControlMaterialAnalysis : BaseUserControl, IResourceOwner
    {
        #region 数据显示

        /// <summary>
        /// Rebuilds the right grid from material summaries; the current sort and check states are
        /// captured first, because the rows they belong to are discarded below.
        /// </summary>
        private void ShowMaterialData(List<MaterialEntityLst> lst)
        {
            SortFlags sortFlg = SortFlags.Ascending;
            // A sortCol of -1 means no column was sorted, and it turns the re-sort at the end into
            // a no-op.
            int sortCol = -1;
            if (c0FlexGridExtendRight.SortColumn != null)
            {
                sortFlg = c0FlexGridExtendRight.SortColumn.Sort;
                sortCol = c0FlexGridExtendRight.SortColumn.Index;
            }
            // Check states are recorded before Rows.Count is reset, then looked up again per new
            // row through QuerySelectStatus.
            Dictionary<string, bool> dictStatus = RecordSelectStatus();
            c0FlexGridExtendRight.BeginUpdate();

            // Keeping a count of 1 leaves only header row 0 and drops every data row before
            // refilling.
            c0FlexGridExtendRight.Rows.Count = 1;
            // The header check box at row 0, column 1 is cleared, so the header never keeps a
            // checked state from the previous fill.
            c0FlexGridExtendRight.SetCellCheck(0, 1, CheckEnum.Unchecked);
            foreach (MaterialEntityLst temp in lst)
            {
                // Summaries with a zero Amount get no row, and because Num is taken from the row
                // count they leave no gap in the numbering.
                if (temp.Amount == 0)
                {
                    continue;
                }
                // Inserting at Rows.Count appends, so Num becomes Rows.Count - 1 after the insert:
                // the first data row lands at index 1 (after the header) and gets Num 1.
                Row row = c0FlexGridExtendRight.Rows.Insert(c0FlexGridExtendRight.Rows.Count);
                // Rows for settlement-locked summaries are read-only; all others stay editable.
                row.AllowEditing = !temp.IsSettlementLock;
                // UserData keeps the summary object so later handlers can reach the entity behind
                // the row.
                row.UserData = temp;
                row["Num"] = c0FlexGridExtendRight.Rows.Count - 1;
                row["Provider"] = temp.Provider;
                row["TaxType"] = temp.TaxType;
                row["Code"] = temp.Code;
                row["Name"] = temp.Name;
                row["Specification"] = temp.Specification;
                row["Unit"] = temp.Unit;
                row["Amount"] = temp.Amount;
                row["MatMarketPrice"] = temp.MatMarketPrice;
                row["TotalMarketPrice"] = temp.TotalMarketPrice;
                row["UllageRate"] = temp.UllageRate;
                row["PackRate"] = temp.PackRate;
                row["TransportType"] = temp.TransportType;
                row["Weight"] = temp.Weight;
                row["TotalWeight"] = temp.TotalWeight;
                row["IsTranPort"] = temp.IsTranPort;
                row["IsCalculateCustodyFee"] = temp.IsCalculateCustodyFee;
                row["IsSafeKeepingFee"] = temp.IsSafeKeepingFee;
                row["PictureID"] = temp.PictureID;
                row["NoTaxRate"] = temp.NoTaxRate;

                // When GetPriceInLib returns false, price stays 0 and priceName stays empty. The
                // library cell is then left blank, but the entity's MarketPriceInLib is still set
                // to 0.
                decimal price = 0;
                string priceName = "";
                if (GetPriceInLib(temp[0], GetCurrentPriceIDList(), ref price, ref priceName))
                {
                    row["MatMarketPriceInLib"] = price;
                }
                temp.MarketPriceInLib = price;
                temp.PriceName = priceName;
                // IsOutOfRange is read only after MarketPriceInLib and PriceName have been
                // assigned; a true value marks the library price cell with ThresholdStyle.
                if (temp.IsOutOfRange)
                {
                    int val_ColIndex = c0FlexGridExtendRight.Cols["MatMarketPriceInLib"].Index;
                    c0FlexGridExtendRight.SetCellStyle(row.Index, val_ColIndex, ThresholdStyle);
                }
                row["Select"] = QuerySelectStatus(dictStatus, row.Index);
            }
            // Sorting runs after all rows are filled, so Num keeps insertion order while the rows
            // end up in the user's sort order.
            if (sortCol != -1)
            {
                c0FlexGridExtendRight.Sort(sortFlg, sortCol);
            }
            // The recorded states are cleared once every row has queried them.
            if (dictStatus != null)
            {
                dictStatus.Clear();
                dictStatus = null;
            }
            // EndUpdate closes the BeginUpdate above, so the grid repaints once rather than per
            // inserted row.
            c0FlexGridExtendRight.EndUpdate();
        }

        /// <summary>
        /// Mirrors ShowMaterialData for equipment summaries, with equipment columns, a second skip
        /// condition and an extra check of the transport-mix rate.
        /// </summary>
        private void ShowEquipmentData(List<EquipmentEntityLst> lst)
        {
            SortFlags sortFlg = SortFlags.Ascending;
            int sortCol = -1;
            if (c0FlexGridExtendRight.SortColumn != null)
            {
                sortFlg = c0FlexGridExtendRight.SortColumn.Sort;
                sortCol = c0FlexGridExtendRight.SortColumn.Index;
            }
            Dictionary<string, bool> dictStatus = RecordSelectStatus();

            c0FlexGridExtendRight.BeginUpdate();
            c0FlexGridExtendRight.Rows.Count = 1;
            c0FlexGridExtendRight.SetCellCheck(0, 1, CheckEnum.Unchecked);
            foreach (EquipmentEntityLst temp in lst)
            {
                // A summary is skipped when either Count or Amount is zero. Only summaries with
                // both values non-zero get a row.
                if (temp.Count == 0)
                {
                    continue;
                }
                if (temp.Amount == 0)
                {
                    continue;
                }
                Row row = c0FlexGridExtendRight.Rows.Insert(c0FlexGridExtendRight.Rows.Count);
                row.AllowEditing = !temp.IsSettlementLock;
                row.UserData = temp;
                // As with materials, Num equals the new row's index, which counts from 1 because
                // row 0 is the header.
                row["Num"] = c0FlexGridExtendRight.Rows.Count - 1;
                row["Provider"] = temp.Provider;
                row["Code"] = temp.Code;
                row["Name"] = temp.Name;
                row["Specification"] = temp.Specification;
                row["Unit"] = temp.Unit;
                row["Amount"] = temp.Amount;
                row["EquMarketPrice"] = temp.EquMarketPrice;
                row["TotalMarketPrice"] = temp.TotalMarketPrice;
                row["EquipmentTransportMixRate"] = temp.EquipmentTransportMixRate;
                row["IsSafeKeepingFee"] = temp.IsSafeKeepingFee;
                row["IsNeedTransportMix"] = temp.IsNeedTransportMix;

                // If no library price is found, the entity's MarketPriceInLib and PriceName are
                // reset to 0 and empty text.
                decimal price = 0;
                string priceName = "";
                if (GetPriceInLib(temp[0], GetCurrentPriceIDList(), ref price, ref priceName))
                {
                    row["EquMarketPriceInLib"] = price;
                }

                temp.MarketPriceInLib = price;
                temp.PriceName = priceName;
                if (temp.IsOutOfRange)
                {
                    int val_ColIndex = c0FlexGridExtendRight.Cols["EquMarketPriceInLib"].Index;
                    c0FlexGridExtendRight.SetCellStyle(row.Index, val_ColIndex, ThresholdStyle);
                }
                row["Select"] = QuerySelectStatus(dictStatus, row.Index);

                //比较运杂费
                if (temp.EquipmentTransportMixRate != m_project.BaseInfo.EquipmentTransportMixRate)
                {
                    // A rate that differs from the project base rate is highlighted. For example,
                    // an equipment rate of 0.07 against a project rate of 0.05 gets
                    // ThresholdStyle, while equal rates stay unstyled.
                    c0FlexGridExtendRight.SetCellStyle(row.Index, c0FlexGridExtendRight.Cols["EquipmentTransportMixRate"].Index, ThresholdStyle);
                }
            }
            // The saved sort is reapplied only when one existed before the refill.
            if (sortCol != -1)
            {
                c0FlexGridExtendRight.Sort(sortFlg, sortCol);
            }
            if (dictStatus != null)
            {
                dictStatus.Clear();
                dictStatus = null;
            }
            c0FlexGridExtendRight.EndUpdate();
        }

        /// <summary>
        /// Fills the lower grid with the detail rows behind one summary; the branch follows the
        /// runtime type of userData, and any other type leaves only the header row.
        /// </summary>
        private void ShowBelowData(object userData)
        {

            c0FlexGridExtendBelow.BeginUpdate();
            c0FlexGridExtendBelow.Rows.Count = 1;
            // For labour, material and machine consumption lists, the columns show the parent
            // ration. Name, Code and Price are locked because they describe the ration rather than
            // the item.
            if (userData is LSMEntityLst)
            {
                c0FlexGridExtendBelow.Cols["Name"].Caption = "定额名称";
                c0FlexGridExtendBelow.Cols["Code"].Caption = "定额编号";
                c0FlexGridExtendBelow.Cols["Formula"].Caption = "定额公式";
                c0FlexGridExtendBelow.Cols["Name"].AllowEditing = false;
                c0FlexGridExtendBelow.Cols["Code"].AllowEditing = false;
                c0FlexGridExtendBelow.Cols["Price"].AllowEditing = false;
                LSMEntityLst lstLS = userData as LSMEntityLst;
                foreach (LSMEntity temp in lstLS)
                {
                    // Rows are appended after the header, and Num repeats the numbering scheme of
                    // the right grid.
                    Row row = c0FlexGridExtendBelow.Rows.Insert(c0FlexGridExtendBelow.Rows.Count);
                    row.UserData = temp;
                    row["Num"] = c0FlexGridExtendBelow.Rows.Count - 1;
                    row["Code"] = temp.RationParent.Code;
                    row["Name"] = temp.RationParent.Name;
                    // Formula and the catalogue name come from the parent ration cast to
                    // QuantityBaseEntity.
                    row["Formula"] = ((QuantityBaseEntity)temp.RationParent).Formula;
                    // The rate defaults to 1, so any LsmType outside the three cases leaves the
                    // amount unscaled.
                    decimal rate = 1;
                    switch (temp.LsmType)
                    {
                        case LsmType.LABOR:
                            rate = temp.RationParent.LaborRate * m_project.BaseInfo.LaborRateModify;
                            break;
                        case LsmType.STURFF:
                            rate = temp.RationParent.StuffRate * m_project.BaseInfo.StuffRateModify;
                            break;
                        case LsmType.MACHINE:
                            rate = temp.RationParent.MachineRate * m_project.BaseInfo.MachineRateModify;
                            break;
                    }
                    // The shown quantity is item amount × ration amount × adjusted rate, rounded
                    // to 4 places. For example, 0.5 × 10 × (1.2 × 1.0) gives 6.0000.
                    row["Amount"] = (temp.Amount * temp.RationParent.Amount * rate).RoundAs(4);
                    row["Price"] = temp.MarketPrice;
                    row["SubSeInfo"] = ((QuantityBaseEntity)(temp.RationParent)).GetCatalogName();
                    // In ration mode the combination comes from the ration itself. Otherwise the
                    // ration's parent fills BillInfo, and that parent's combination fills
                    // ComBoInfo.
                    if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
                    {
                        if (temp.RationParent.CombinationParent != null)
                        {
                            row["ComBoInfo"] = temp.RationParent.CombinationParent.Name;
                        }
                    }
                    else
                    {
                        row["BillInfo"] = temp.RationParent.Parent.Name;
                        if (temp.RationParent.Parent.CombinationParent != null)
                        {
                            row["ComBoInfo"] = temp.RationParent.Parent.CombinationParent.Name;
                        }
                    }
                }
            }
            else if (userData is MaterialEntityLst)
            {
                // Material detail rows use generic captions and allow editing of Name, Code and
                // Price, which the ration branch above locks.
                c0FlexGridExtendBelow.Cols["Name"].Caption = "名称";
                c0FlexGridExtendBelow.Cols["Code"].Caption = "编号";
                c0FlexGridExtendBelow.Cols["Formula"].Caption = "公式";
                c0FlexGridExtendBelow.Cols["Name"].AllowEditing = true;
                c0FlexGridExtendBelow.Cols["Code"].AllowEditing = true;
                c0FlexGridExtendBelow.Cols["Price"].AllowEditing = true;
                MaterialEntityLst lstLS = userData as MaterialEntityLst;
                foreach (MaterialEntity temp in lstLS)
                {
                    Row row = c0FlexGridExtendBelow.Rows.Insert(c0FlexGridExtendBelow.Rows.Count);
                    row.UserData = temp;
                    row["Num"] = c0FlexGridExtendBelow.Rows.Count - 1;
                    row["Code"] = temp.Code;
                    row["Name"] = temp.Name;
                    row["Formula"] = temp.Formula;
                    row["Amount"] = temp.Amount;
                    row["Price"] = temp.MatMarketPrice;
                    row["SubSeInfo"] = ((QuantityBaseEntity)temp).GetCatalogName();
                    // In bill mode the code climbs Parent links until it reaches a BILL node,
                    // whose name goes into BillInfo. If a TOP node comes first, BillInfo stays
                    // empty.
                    if (m_project.BaseInfo.ProjectMode == ProjectMode.BILL)
                    {
                        QuantityBaseEntity temp1 = temp.Parent;
                        while (temp1.TypeID != QuantityType.TOP)
                        {
                            if (temp1.TypeID == QuantityType.BILL)
                            {
                                row["BillInfo"] = temp1.Name;
                                break;
                            }
                            temp1 = temp1.Parent;
                        }
                    }
                }
            }
            else if (userData is EquipmentEntityLst)
            {
                // Equipment detail rows get the same captions and editability as material rows.
                c0FlexGridExtendBelow.Cols["Name"].Caption = "名称";
                c0FlexGridExtendBelow.Cols["Code"].Caption = "编号";
                c0FlexGridExtendBelow.Cols["Formula"].Caption = "公式";
                c0FlexGridExtendBelow.Cols["Name"].AllowEditing = true;
                c0FlexGridExtendBelow.Cols["Code"].AllowEditing = true;
                c0FlexGridExtendBelow.Cols["Price"].AllowEditing = true;
                EquipmentEntityLst lstLS = userData as EquipmentEntityLst;
                foreach (EquipmentEntity temp in lstLS)
                {
                    Row row = c0FlexGridExtendBelow.Rows.Insert(c0FlexGridExtendBelow.Rows.Count);
                    row.UserData = temp;
                    row["Num"] = c0FlexGridExtendBelow.Rows.Count - 1;
                    row["Code"] = temp.Code;
                    row["Name"] = temp.Name;
                    row["Formula"] = temp.Formula;
                    row["Amount"] = temp.Amount;
                    row["Price"] = temp.EquMarketPrice;
                    row["SubSeInfo"] = ((QuantityBaseEntity)temp).GetCatalogName();
                    // For equipment, the direct parent's name is used as the bill with no upward
                    // walk, unlike the material branch.
                    if (m_project.BaseInfo.ProjectMode == ProjectMode.BILL)
                    {
                        row["BillInfo"] = temp.Parent.Name;
                    }
                }
            }
            // EndUpdate closes the BeginUpdate at the top of the method for every branch,
            // including the one that adds no rows.
            c0FlexGridExtendBelow.EndUpdate();
        }
        #endregion


        #region 事件

        /// <summary>
        /// Shows the batch-setting dialog on the tab named by strshowMode. It returns the dialog's
        /// UpdateValue on OK, and the literal "cancel" for any other result or for any exception,
        /// so callers distinguish the outcomes by that string.
        /// </summary>
        private string UpdateBatchShowForm(string strshowMode)
        {
            try
            {
                FormMaterialUpdateBatch form = new FormMaterialUpdateBatch();
                // The tab is selected before ShowDialog, so the dialog opens on the requested
                // page.
                form.SelectTabToShow(strshowMode);
                form.Text = "批量设置" + strshowMode;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    return form.UpdateValue;
                }
                return "cancel";
            }
            catch
            {
                return "cancel";
            }
        }
        #endregion

        #region 刷新市场价
        /// <summary>
        /// Refreshes market prices of every material and equipment from the given price library
        /// IDs. The two helpers add their changes to one shared list.
        /// </summary>
        private void RefreshMaterialEquipmentPrice(List<string> priceID)
        {
            List<MaterialEntity> lstMaerial = new List<MaterialEntity>();
            List<EquipmentEntity> lstEquipment = new List<EquipmentEntity>();
            List<ICommand> iMatEqu = new List<ICommand>();
            // GetAllMaterialEquipment fills both lists, which the two refresh helpers then read.
            this.GetAllMaterialEquipment(lstMaerial, lstEquipment);

            RefreshMaterialPrice(lstMaerial, priceID, iMatEqu);
            RefreshEquipmentPrice(lstEquipment, priceID, iMatEqu);
            // A batch is submitted only when at least one change was collected, so a refresh that
            // finds nothing adds no command.
            if (iMatEqu.Count > 0)
            {
                m_commandManager.AddCommand(new BatchOperationCommand(iMatEqu, true));
            }
        }
        #endregion

        #region 刷新主材信息
        /// <summary>
        /// Applies an imported table to project entities. Each table row is matched by code, name,
        /// specification, unit and supply type, and only the columns the table actually contains
        /// are written.
        /// </summary>
        private void RefreshMaterialEquipmentPrice(DataTable dtRefreshInfo)
        {
            #region 获取数据
            //获取所有主材，设备
            List<MaterialEntity> lstMaerial = new List<MaterialEntity>();
            List<EquipmentEntity> lstEquipment = new List<EquipmentEntity>();
            List<ICommand> iMatEqu = new List<ICommand>();
            this.GetAllMaterialEquipment(lstMaerial, lstEquipment);
            // Quantity statistics are recalculated only when one of these six columns is present.
            // A table that changes only price, unloading-storage flag or drawing number does not
            // trigger the recalculation.
            bool isRefreshQuantity = (dtRefreshInfo.Columns.Contains("损耗率") || dtRefreshInfo.Columns.Contains("运输类型")
                || dtRefreshInfo.Columns.Contains("单重(kg)") || dtRefreshInfo.Columns.Contains("是否计算配送费")
                || dtRefreshInfo.Columns.Contains("是否计算采保费") || (dtRefreshInfo.Columns.Contains("运杂费率"))
                );

            #endregion
            #region 遍历
            for (int i = 0; i < dtRefreshInfo.Rows.Count; i++)
            {
                DataRow drValue = dtRefreshInfo.Rows[i];
                // Field<string> returns null for a DBNull cell. A null supply type is read as empty
                // text, and null key fields match only entities whose values are also null.
                string strCode = drValue.Field<string>("编码");
                string strName = drValue.Field<string>("名称");
                string strSpecification = drValue.Field<string>("补充规格");
                string strUnit = drValue.Field<string>("单位");
                string prdrString = drValue.Field<string>("供应类型") ?? "";
                // Any supply type containing 甲供 maps to 甲供, and everything else, including empty
                // text, maps to 乙供.
                string strProvider = prdrString.IndexOf("甲供") >= 0 ? "甲供" : "乙供";
                // Any text containing 材料 selects materials, and all other text selects equipment.
                // For example, 甲供材料 updates 甲供 materials, and 设备 updates 乙供 equipment.
                QuantityType QuantityTypeMat = prdrString.IndexOf("材料") >= 0 ? QuantityType.MATERIAL : QuantityType.EQUIPMENT;
                #region 材料
                if (QuantityTypeMat == QuantityType.MATERIAL)
                {
                    // All five fields must match exactly, so one table row can update several
                    // entities or none at all.
                    List<MaterialEntity> result = lstMaerial.FindAll(delegate(MaterialEntity mat)
                    {
                        return mat.Code == strCode && mat.Name == strName && mat.Specification == strSpecification && mat.Unit == strUnit && mat.Provider == strProvider;
                    });
                    foreach (MaterialEntity targetmat in result)
                    {
                        if (dtRefreshInfo.Columns.Contains("单价"))
                        {
                            // A price parsed as zero is not applied, which leaves the current
                            // market price in place. The other numeric columns below are written
                            // even when they are zero.
                            decimal price = drValue["单价"].ToString().ToDecimal();
                            if (price != 0)
                            {
                                iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetmat, "MatMarketPrice", targetmat.MatMarketPrice, price));
                            }
                        }
                        #region 刷新工料机
                        if (dtRefreshInfo.Columns.Contains("损耗率"))
                        {
                            decimal ullage = drValue["损耗率"].ToString().ToDecimal();
                            iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetmat, "UllageRate", targetmat.UllageRate, ullage));
                        }
                        if (dtRefreshInfo.Columns.Contains("运输类型"))
                        {
                            string transport = drValue.Field<string>("运输类型");
                            // A transport type outside the known set, or a missing one, is stored
                            // as empty text rather than the raw cell value.
                            ListDictionary hs = GlobalVariables.Instance().GetTransportType();
                            if (transport == null || !hs.Contains(transport))
                            {
                                transport = "";
                            }
                            iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetmat, "TransportType", targetmat.TransportType, transport));
                        }
                        if (dtRefreshInfo.Columns.Contains("单重(kg)"))
                        {
                            decimal weight = drValue["单重(kg)"].ToString().ToDecimal();
                            iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetmat, "Weight", targetmat.Weight, weight));
                        }
                        if (dtRefreshInfo.Columns.Contains("是否计算配送费"))
                        {
                            string isTranPort = drValue.Field<string>("是否计算配送费");
                            // Only the exact text 是 yields true; any other value, including an
                            // empty cell, writes false.
                            iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetmat, "IsTranPort", targetmat.IsTranPort, "是".Equals(isTranPort)));
                        }
                        if (dtRefreshInfo.Columns.Contains("是否计算采保费"))
                        {
                            string isCalculateCustodyFee = drValue.Field<string>("是否计算采保费");
                            iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetmat, "IsCalculateCustodyFee", targetmat.IsCalculateCustodyFee, "是".Equals(isCalculateCustodyFee)));
                        }
                        if (dtRefreshInfo.Columns.Contains("是否计算卸车保管费"))
                        {
                            string isSafeKeepingFee = drValue.Field<string>("是否计算卸车保管费");
                            iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetmat, "IsSafeKeepingFee", targetmat.IsSafeKeepingFee, "是".Equals(isSafeKeepingFee)));
                        }
                        if (dtRefreshInfo.Columns.Contains("图号"))
                        {
                            string materialpictureId = drValue.Field<string>("图号");
                            iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetmat, "PictureID", targetmat.PictureID, materialpictureId));
                        }
                        #endregion
                    }

                }
                #endregion
                #region 设备
                else
                {
                    // Equipment uses the same five-field match as materials, but only price,
                    // transport-mix rate and the unloading-storage flag are applied.
                    List<EquipmentEntity> result = lstEquipment.FindAll(delegate(EquipmentEntity mat)
                    {
                        return mat.Code == strCode && mat.Name == strName && mat.Specification == strSpecification && mat.Unit == strUnit && mat.Provider == strProvider;
                    });
                    foreach (EquipmentEntity targetequ in result)
                    {
                        if (dtRefreshInfo.Columns.Contains("单价"))
                        {
                            decimal price = drValue["单价"].ToString().ToDecimal();
                            if (price != 0)
                            {
                                iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetequ, "EquMarketPrice", targetequ.EquMarketPrice, price));
                            }
                        }

                        #region 刷新工料机
                        if (dtRefreshInfo.Columns.Contains("运杂费率"))
                        {
                            // The transport-mix rate is written even when it parses to zero,
                            // unlike the price above.
                            decimal rate = drValue["运杂费率"].ToString().ToDecimal();
                            iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetequ, "EquipmentTransportMixRate", targetequ.EquipmentTransportMixRate, rate));
                        }
                        if (dtRefreshInfo.Columns.Contains("是否计算卸车保管费"))
                        {
                            string isSafeKeepingFee = drValue.Field<string>("是否计算卸车保管费");
                            iMatEqu.Add(new ChangeValueCommand(m_changeValueOperation, targetequ, "IsSafeKeepingFee", targetequ.IsSafeKeepingFee, "是".Equals(isSafeKeepingFee)));
                        }
                        #endregion
                    }
                }
                #endregion
            }
            #endregion
            // The commands from all table rows go in as one batch, and the quantity restat runs
            // after the batch has been added and only when at least one command exists.
            if (iMatEqu.Count > 0)
            {
                m_commandManager.AddCommand(new BatchOperationCommand(iMatEqu, true));
                if (isRefreshQuantity)
                {
                    QuantityEditCommon.StatProjectQuantity(m_project);
                }

            }
        }
        #endregion
    }
}
