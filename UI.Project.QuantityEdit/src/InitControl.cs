/*
 * Sets up a C1FlexGridExtend that compares a pack entity's two quantities, and fills one row per
 * call from one side of that pair. LoadCompareCombinDetail installs the column list from
 * InitialCompareCombinColumn, builds the grid and freezes the leading columns.
 * CompareCombinUpdateValue then writes type-specific cells by column name, then the shared cells,
 * and calls SetCompareCombinaImage to place a type icon in the "Name" cell. The class keeps no
 * fields, so every method works only on the grid, row and entities passed in. SetCellStyle is
 * separate and only resets the grid's highlight style.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.CustomControls;
using Base.BaseSetting;
using Model.ProjectModel;
using Plugin.TypicalCostPlugin;
using C1.Win.C1FlexGrid;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// Builds the comparison grid's columns and fills one row at a time from either the left or the
    /// right quantity of a pack entity.
    /// </summary>
    public class InitControl
    {
        #region constructor
        /// <summary>
        /// The constructor does nothing, and because the class holds no state, one instance can
        /// serve any number of grids.
        /// </summary>
        public InitControl()
        { }
        #endregion

        #region 组合件新旧对比UI
        /// <summary>
        /// Column names must match the row keys used in CompareCombinUpdateValue, which throws if a
        /// name is missing. Entries that share a ParentName form one header group.
        /// </summary>
        private List<DefineColumn> InitialCompareCombinColumn()
        {
            // Columns appear in list order. Inserting or removing an entry before "Name" moves it,
            // so ShowTreeColIndex in LoadCompareCombinDetail must be changed to match.
            List<DefineColumn> titleList = new List<DefineColumn>();

            // One variable is reused, but each block assigns a fresh DefineColumn before adding
            // it, so no entry in the list is shared with another.
            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "供给方";
            column.Name = "Provider";
            column.Width = 45;
            titleList.Add(column);

            // IsAdd is typed bool to match the value copied from ration.IsAdd for norm rows. Other
            // row types leave it unset.
            column = new DefineColumn();
            column.Caption = "调增";
            column.Name = "IsAdd";
            column.DataType = typeof(bool);
            column.Width = 30;
            titleList.Add(column);

            // Code, Specification and Formula set no Width, so they keep whatever default
            // DefineColumn gives.
            column = new DefineColumn();
            column.Caption = "项目编码";
            column.Name = "Code";
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "标记";
            column.Name = "RationTag";
            column.Width = 30;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "项目名称";
            column.Name = "Name";
            column.Width = 200;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "规格及型号";
            column.Name = "Specification";
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "单位";
            column.Name = "Unit";
            column.Width = 50;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "工程量公式";
            column.Name = "Formula";
            titleList.Add(column);

            // Amount is a nullable decimal so the cell can stay empty, as it does for DEFINE rows
            // and for a side with no quantity.
            column = new DefineColumn();
            column.Caption = "数量";
            column.Name = "Amount";
            column.DataType = typeof(decimal?);
            column.Width = 60;
            titleList.Add(column);

            // TotalMarketPrice is hidden and has no ParentName, yet every typed branch in
            // CompareCombinUpdateValue still writes it.
            column = new DefineColumn();
            column.Caption = "合价";
            column.Name = "TotalMarketPrice";
            column.Visable = false;
            column.DataType = typeof(decimal?);
            titleList.Add(column);

            // The two 概预算 columns are not editable. Of them, only TotalPrice is written, and only
            // by single fees and combinations.
            column = new DefineColumn();
            column.Caption = "综合单价";
            column.Name = "UnitPrice";
            column.ParentName = "概预算";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "合价";
            column.Name = "TotalPrice";
            column.ParentName = "概预算";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            titleList.Add(column);

            // The equipment group gets its values from EQUIPMENT rows. EquMarketPrice is also
            // filled, as text, for bills and combinations.
            column = new DefineColumn();
            column.Caption = "市场价";
            column.Name = "EquMarketPrice";
            column.ParentName = "设备";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "运杂费(%)";
            column.Name = "EquipmentTransportMixRate";
            column.ParentName = "设备";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            titleList.Add(column);

            // Material-group cells are written for MATERIAL and MIXTURERATIO rows. MatMarketPrice,
            // IsTranPort and IsCalculateCustodyFee are written for MATERIAL rows only, though
            // bills and combinations also fill MatMarketPrice.
            column = new DefineColumn();
            column.Caption = "市场价";
            column.Name = "MatMarketPrice";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "单重(kg)";
            column.Name = "Weight";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "运输类型";
            column.Name = "TransportType";
            column.ParentName = "主要材料";
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "损耗(%)";
            column.Name = "UllageRate";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "包装系数";
            column.Name = "PackRate";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "配送费";
            column.Name = "IsTranPort";
            column.ParentName = "主要材料";
            column.DataType = typeof(bool);
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "采保费";
            column.Name = "IsCalculateCustodyFee";
            column.ParentName = "主要材料";
            column.DataType = typeof(bool);
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "计税";
            column.Name = "IsTax";
            column.ParentName = "主要材料";
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "图号";
            column.Name = "PictureID";
            column.ParentName = "主要材料";
            column.Width = 80;
            titleList.Add(column);

            // RationFee is hidden but still written by norm, single-fee, bill and combination
            // rows. For a single fee it holds the fee's own amount.
            column = new DefineColumn();
            column.Caption = "基价";
            column.Name = "RationFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            column.Visable = false;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "人工";
            column.Name = "LaborFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "材料";
            column.Name = "StuffFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            titleList.Add(column);

            column = new DefineColumn();
            column.Caption = "机械";
            column.Name = "MachineFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Width = 80;
            titleList.Add(column);

            // CatalogName is filled for norm, material and equipment rows in RATION mode only,
            // always for bills, for single fees outside a bill, and never for combinations.
            column = new DefineColumn();
            column.Caption = "项目划分";
            column.Name = "CatalogName";
            column.ComboListValue = "...";
            column.Width = 150;
            titleList.Add(column);

            // A new list is built on every call, so a grid that changes its column list does not
            // affect other grids.
            return titleList;
        }

        /// <summary>
        /// InitialControl must run after ColumnList and ShowTreeColIndex are set. Freezing runs
        /// last because it needs the column index of "Name".
        /// </summary>
        public void LoadCompareCombinDetail(C1FlexGridExtend<QuantityPackEntity> c1FlexGrid, QuantityPackEntity quantityPackRoot)
        {
            // The data source is assigned before the columns and before InitialControl, which
            // builds the grid from these settings.
            c1FlexGrid.CustomSource = quantityPackRoot;
            c1FlexGrid.ColumnList = InitialCompareCombinColumn();
            // Index 4 is the "Name" column once the grid's leading column is counted, so the tree
            // indent is drawn on the name column.
            c1FlexGrid.ShowTreeColIndex = 4;
            // Column freezing has to be enabled before InitialControl, because Cols.Frozen is set
            // only after the grid is built.
            c1FlexGrid.AllowFreezing = AllowFreezingEnum.Columns;
            c1FlexGrid.InitialControl();
            // Cols.Frozen takes a count, so setting it to the index of "Name" freezes every column
            // before "Name", which keeps them visible during horizontal scrolling.
            c1FlexGrid.Cols.Frozen = c1FlexGrid.Cols["Name"].Index;
        }

        /// <summary>
        /// Returns false only when the pack or the row is null. A pack with no quantity on the
        /// chosen side still gets a sequence number and returns true.
        /// </summary>
        public bool CompareCombinUpdateValue(C1FlexGrid c1FlexGrid, ProjectEntity project, QuantityPackEntity curPackQty, Row newRow, bool isShowLeft)
        {
            // Both checks run before any cell is touched, so a false result leaves the row without
            // even a sequence number.
            if (null == curPackQty || null == newRow) return false;

            // true reads RelationQty and false reads CurQty. The same columns serve both sides, so
            // the two grids line up cell for cell.
            QuantityBaseEntity quantity = isShowLeft ? curPackQty.RelationQty : curPackQty.CurQty;

            // The sequence number is Rows.Count minus 2. For example, with 5 rows (counting the
            // new one) the new row shows 3.
            newRow[0] = c1FlexGrid.Rows.Count - 2;

            // A missing side gets only its sequence number and returns before
            // SetCompareCombinaImage, so its row has no icon and blank cells.
            if (null == quantity) return true;
            // Each case casts with "as" and uses the result straight away, so an entity's TypeID
            // must agree with its runtime class.
            switch (quantity.TypeID)
            {
                case QuantityType.RATION:
                    RationEntity ration = quantity as RationEntity;
                    newRow["RationFee"] = ration.RationFee;
                    newRow["LaborFee"] = ration.LaborFee;
                    newRow["StuffFee"] = ration.StuffFee;
                    newRow["MachineFee"] = ration.MachineFee;
                    newRow["TotalMarketPrice"] = ration.TotalRationFee;
                    newRow["IsAdd"] = ration.IsAdd;
                    newRow["RationTag"] = ration.RationTag;

                    // In any other project mode, norm rows leave CatalogName empty.
                    if (project.BaseInfo.ProjectMode == ProjectMode.RATION)
                    {
                        newRow["CatalogName"] = ration.CatalogName;
                    }
                    break;
                // MIXTURERATIO shares the material branch, so mixture-ratio entities must also
                // cast to MaterialEntity.
                case QuantityType.MIXTURERATIO:
                case QuantityType.MATERIAL:
                    MaterialEntity material = quantity as MaterialEntity;
                    newRow["Provider"] = material.Provider;
                    newRow["Specification"] = material.Specification;
                    newRow["Weight"] = material.Weight;
                    newRow["TransportType"] = material.TransportType;
                    newRow["UllageRate"] = material.UllageRate;
                    newRow["PackRate"] = material.PackRate;
                    newRow["TotalMarketPrice"] = material.TotalMarketPrice;

                    // Mixture-ratio rows skip these three cells and keep the shared material cells
                    // above.
                    if (quantity.TypeID == QuantityType.MATERIAL)
                    {
                        newRow["MatMarketPrice"] = material.MatMarketPrice;
                        newRow["IsTranPort"] = material.IsTranPort;
                        newRow["IsCalculateCustodyFee"] = material.IsCalculateCustodyFee;
                    }

                    if (project.BaseInfo.ProjectMode == ProjectMode.RATION)
                    {
                        newRow["CatalogName"] = material.CatalogName;
                    }

                    // IsTax and PictureID are written for both materials and mixture ratios,
                    // whatever the project mode.
                    newRow["IsTax"] = material.IsTax;
                    newRow["PictureID"] = material.PictureID;
                    break;
                case QuantityType.EQUIPMENT:
                    EquipmentEntity equipment = quantity as EquipmentEntity;
                    newRow["Provider"] = equipment.Provider;
                    newRow["Specification"] = equipment.Specification;
                    newRow["EquMarketPrice"] = equipment.EquMarketPrice;
                    newRow["EquipmentTransportMixRate"] = equipment.EquipmentTransportMixRate;
                    newRow["TotalMarketPrice"] = equipment.TotalMarketPrice;

                    if (project.BaseInfo.ProjectMode == ProjectMode.RATION)
                    {
                        newRow["CatalogName"] = equipment.CatalogName;
                    }
                    break;
                case QuantityType.SINGLEFEE:
                    SingleFeeEntity singleFee = quantity as SingleFeeEntity;
                    // A single fee has no unit price split, so its amount goes into the RationFee
                    // column and its total goes into both TotalMarketPrice and TotalPrice.
                    newRow["RationFee"] = singleFee.SingleFee;
                    newRow["TotalMarketPrice"] = singleFee.TotalSingleFee;
                    newRow["TotalPrice"] = singleFee.TotalSingleFee;

                    // Catalog names are written only for standalone fees that do not sit under a
                    // bill.
                    if (singleFee.Parent.TypeID != QuantityType.BILL)
                    {
                        // singleFee.Parent is read without a null check, so a single fee shown
                        // here must have a parent.
                        newRow["CatalogName"] = singleFee.CatalogName;
                    }

                    break;
                case QuantityType.BILL:
                    // Bills write CatalogName in every project mode, unlike norm, material and
                    // equipment rows.
                    BillEntity bill = quantity as BillEntity;
                    // For bills and combinations, a zero amount is written as an empty string so
                    // that the cell shows blank, and other amounts are written as text.
                    newRow["TotalMarketPrice"] = bill.TotalMarketPrice == 0 ? "" : bill.TotalMarketPrice.ToString();
                    // For example, a MaterialMarketFee of 0 writes "" and 12.5 writes "12.5". The
                    // text follows decimal.ToString under the current culture.
                    newRow["MatMarketPrice"] = bill.MaterialMarketFee == 0 ? "" : bill.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = bill.EquipmentMarketFee == 0 ? "" : bill.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = bill.RationUnitPrice == 0 ? "" : bill.RationUnitPrice.ToString();
                    newRow["LaborFee"] = bill.LaborUnitPrice == 0 ? "" : bill.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = bill.StuffUnitPrice == 0 ? "" : bill.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = bill.MachineUnitPrice == 0 ? "" : bill.MachineUnitPrice.ToString();
                    newRow["CatalogName"] = bill.CatalogName;

                    break;
                case QuantityType.COMBINATION:
                    CombinationEntity combination = quantity as CombinationEntity;
                    // Combinations fill the same fee columns as bills plus TotalPrice, but never
                    // CatalogName.
                    newRow["TotalPrice"] = combination.TotalPrice == 0 ? "" : combination.TotalPrice.ToString();
                    newRow["TotalMarketPrice"] = combination.TotalMarketPrice == 0 ? "" : combination.TotalMarketPrice.ToString();
                    newRow["MatMarketPrice"] = combination.MaterialMarketFee == 0 ? "" : combination.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = combination.EquipmentMarketFee == 0 ? "" : combination.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = combination.RationUnitPrice == 0 ? "" : combination.RationUnitPrice.ToString();
                    newRow["LaborFee"] = combination.LaborUnitPrice == 0 ? "" : combination.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = combination.StuffUnitPrice == 0 ? "" : combination.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = combination.MachineUnitPrice == 0 ? "" : combination.MachineUnitPrice.ToString();
                    break;

                // DEFINE and any other type fall through here and receive only the shared cells
                // below.
                default: break;
            }

            // Code, Name, Unit and Formula are written for every non-null type after the switch,
            // so no branch above needs to set them.
            newRow["Code"] = quantity.Code;
            newRow["Name"] = quantity.Name;
            newRow["Unit"] = quantity.Unit;
            newRow["Formula"] = quantity.Formula;

            // Feature rows carry no amount, so their Amount cell stays empty.
            if (quantity.TypeID != QuantityType.DEFINE)
            {
                newRow["Amount"] = quantity.Amount;
            }

            // The icon is placed after all values, and it uses newRow.Index, so the row must
            // already belong to this grid.
            SetCompareCombinaImage(c1FlexGrid,newRow, quantity);
            return true;

        }

        /// <summary>
        /// Sets the type icon in the "Name" cell. Types with no case here get no icon.
        /// </summary>
        public void SetCompareCombinaImage(C1FlexGrid c1Control, Row newRow, QuantityBaseEntity curQty)
        {
            // Every icon comes from the 17x17 image list. Types without a case leave the cell's
            // existing image in place.
            var imglist = SystemPath.ImageList1717;
            var imglist14 = SystemPath.ImageList1514;

            // Norm rows pick their icon by IsAuto: 定额1 when it is true, 定额2 otherwise.
            switch (curQty.TypeID)
            {
                case QuantityType.RATION:
                    if (curQty.IsAuto)
                    {
                        // The column is looked up by name on every call, so the icon follows
                        // "Name" even if earlier columns are added or moved.
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imglist.Images["17-17-定额1.GIF"]);
                    }
                    else
                    {
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imglist.Images["17-17-定额2.gif"]);
                    }
                    break;
                case QuantityType.MATERIAL:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imglist.Images["17-17-材料.gif"]);
                    break;
                case QuantityType.MIXTURERATIO:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imglist.Images["17-17-配合比.gif"]);
                    break;
                case QuantityType.EQUIPMENT:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imglist.Images["17-17-设备.gif"]);
                    break;
                case QuantityType.DEFINE:
                    // The consumption icon is looked up by position in the image list rather than
                    // by key.
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imglist.Images[4]);
                    break;
                case QuantityType.SINGLEFEE:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imglist.Images["17-17-独立费.gif"]);
                    break;
                case QuantityType.BILL:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imglist.Images["17-17-清单.gif"]);
                    break;
                case QuantityType.COMBINATION:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imglist.Images["17-17-组合件.gif"]);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 设置当前选择行的高亮颜色，默认为灰色
        /// <summary>
        /// Clears the highlight style but keeps its current back colour, so selected rows show only
        /// that colour and lose any other highlight settings.
        /// </summary>
        public void SetCellStyle(C1FlexGrid flexGrid)
        {
            // The colour is read before Clear because Clear also resets BackColor.
            var bkColor = flexGrid.Styles.Highlight.BackColor;  //得到默认的系统颜色
            flexGrid.Styles.Highlight.Clear();  //清除
            // Putting the saved colour back after Clear leaves BackColor as the only highlight
            // setting, whatever it was before.
            flexGrid.Styles.Highlight.BackColor = bkColor;  //应用一个系统颜色属性
        }
        #endregion

    }
}
