/*
 * Builds column definitions for three C1FlexGrid views (a catalog tree, a component list and a
 * detail list) and fills one detail row from a quantity entity. The StandardDesignDetailColumns
 * values are cell indexes that count from 1 in the same order as the entries built by
 * InitStandardDesignDetailColumnList, so the two must change together. UpdateStandardDesignDetail
 * writes the cells shared by all types and picks a tree image by quantity type. It then hands the
 * row to one per-type Update method, which fills only that type's cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Base.BaseSetting;
using Model.ResourceModel;
using Base.CustomControls;
using Business.Command;

namespace UI.Resource.StandardDesignLib
{
    /// <summary>
    /// 标准设计库常用的常量
    /// </summary>

    public class StandardDesignLibCommon
    {
        /// <summary>枚举清单目录网给的列</summary>
        private enum StandardDesignListColumns
        {
            /// <summary>清单目录网的编码列的下标</summary>
            ITEM_CODE_COLUMN = 1,

            /// <summary>清单目录网的名称列的下标</summary>
            ITEM_NAME_COLUMN,

            /// <summary>清单目录网的单位列的下标</summary>
            UNIT_COLUMN,

            /// <summary>清单目录网的判据公式列的下标</summary>
            AMOUNT_FORMULAE_COLUMN,

            /// <summary>清单目录网的工程量列的下标</summary>
            AMOUNT_COLUMN
        }

        /// <summary>枚举概算清单网给上的列</summary>
        public enum StandardDesignDetailColumns
        {
            /// <summary>清单网的供给方类型列的下标</summary>
            SUPPLY_TYPE_COLUMN = 1,
            /// <summary>清单网的选择情况的下标</summary>
            ITEM_CHOICE = 2,
            /// <summary>清单网的调增情况的下标</summary>
            CONTROL_ADJUST_COLUMN = 3,
            /// <summary>清单网的项目类型列的下标</summary>
            ITEM_TYPE_COLUMN = 4,
            /// <summary>清单网的项目编号列的下标</summary>
            SUBSE_ID_COLUMN = 5,
            /// <summary>清单网的项目编码列的下标</summary>
            ITEM_CODE_COLUMN = 6,
            /// <summary>清单网的项目编名列的下标</summary>
            ITEM_NAME_COLUMN = 7,
            /// <summary>清单网的项目特征列的下标</summary>
            SPECIFICATION_COLUMN = 8,
            /// <summary>清单网的单位列的下标</summary>
            UNIT_COLUMN = 9,
            /// <summary>清单网的工程量公式列的下标</summary>
            AMOUNT_FORMULAE_COLUMN = 10,
            /// <summary>清单网的工程量列的下标</summary>
            AMOUNT_COLUMN = 11,
            /// <summary>清单网的设备市场价列的下标</summary>
            EQUIPMENT_COLUMN = 12,
            /// <summary>清单网的设备运杂费率(%)列的下标</summary>
            EQUIPMENT_TRANSIT_COLUMN = 13,
            /// <summary>清单网的材料市场价列的下标</summary>
            MATERIAL_COLUMN = 14,
            /// <summary>清单网的单重列的下标</summary>
            WEIGHT_COLUMN = 15,
            /// <summary>清单网的运输类型列的下标</summary>
            TRANSIT_CODE_COLUMN = 16,
            /// <summary>清单网的损耗率(%)的下标</summary>
            WASTAGE_RATE_COLUMN = 17,
            /// <summary>清单网的包装系数列的下标</summary>
            PACK_MODULUS_COLUMN = 18,
            /// <summary>配送费</summary>
            IS_TRANPORT,
            /// <summary>采保费</summary>
            IS_CALCULATE_CUSTODY_FEE,
            /// <summary>计税方式</summary>
            IS_TAX,
            /// <summary>清单综合基价</summary>
            RATION_FUND_COLUMN,
            /// <summary>人工费综合基价</summary>
            MANPOWER_FUND_COLUMN,
            /// <summary>材料费综合基价</summary>
            MATERIAL_FUND_COLUMN,
            /// <summary>机械费综合基价</summary>
            MACHINE_FUND_COLUMN,
            /// <summary>清单费合计</summary>
            TOTAL_FUND_COLUMN
        }

        /// <summary>
        /// 初始化类别 C1FlexGrid的ColumnList
        /// </summary>
        /// <param name="readOnly">是否只读</param>
        /// <returns>类别 C1Flexgrod的ColumnList</returns>
        public static List<DefineColumn> InitCatalogColumnList(bool readOnly = true)
        {
            // Each call returns a fresh one-column list. With the default readOnly of true the
            // name column is not editable; passing false makes it editable.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn c = null;

            // The single entry binds to CatalogName and is always visible.
            c = new DefineColumn();
            c.Caption = "名称";
            c.Name = "CatalogName";
            c.DataType = typeof(String);
            c.Visable = true;
            c.Editable = !readOnly;
            c.Width = 150;
            columnList.Add(c);

            return columnList;
        }

        /// <summary>
        /// 初始化标准设计列表 C1FlexGrid的ColumnList
        /// </summary>
        /// <param name="readOnly">是否只读</param>
        /// <returns>标准设计列表 C1Flexgrod的ColumnList</returns>
        public static List<DefineColumn> InitStandardDesignColumnList(bool readOnly = true)
        {
            // Builds three columns in this order: code, name, unit. Each call returns a new list,
            // and readOnly applies to all three alike, so passing false makes every column
            // editable.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn c = null;

            c = new DefineColumn();
            c.Caption = "组件编码";
            c.Name = "Code";
            c.DataType = typeof(String);
            c.Visable = true;
            c.Editable = !readOnly;
            c.Width = 150;
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "组件名称";
            c.Name = "Name";
            c.DataType = typeof(String);
            c.Visable = true;
            c.Editable = !readOnly;
            c.Width = 250;
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "单位";
            c.Name = "Unit";
            c.DataType = typeof(String);
            c.Visable = true;
            c.Editable = !readOnly;
            c.Width = 150;
            columnList.Add(c);

            return columnList;
        }

        /// <summary>
        /// 初始化标准设计详细列表 C1FlexGrid的ColumnList
        /// </summary>
        /// <returns>标准设计详细列表 C1Flexgrod的ColumnList</returns>
        public static List<DefineColumn> InitStandardDesignDetailColumnList()
        {
            // Entries are added in the exact order of StandardDesignDetailColumns, starting at
            // value 1: Provider is 1, IsChoice 2, and so on up to the unnamed total column at 26.
            // Inserting, removing or reordering an entry shifts every later index that the Update
            // methods write to.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn c = null;

            c = new DefineColumn();
            c.Caption = "供给方";
            c.Name = "Provider";
            c.Width = 50;
            // The supplier-type lookup is fetched from the GlobalVariables instance each time the
            // list is built, as are the unit, transport and tax lookups further down.
            c.DataMapValue = GlobalVariables.Instance().GetSupperType();
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "选择";
            c.Name = "IsChoice";
            c.DataType = typeof(Boolean);
            // Editable is set to true only here and on IsTranPort, IsCalculateCustodyFee and Tax.
            // Every other detail column keeps whatever default DefineColumn gives it, as do the
            // width and data type of columns that set only a caption and name.
            c.Editable = true;
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "调增";
            c.Width = 40;
            c.Name = "IsAdd";
            c.DataType = typeof(Boolean);
            columnList.Add(c);

            // This column, the quantity column and the total column have a caption but no Name.
            // They are filled only through their enum indexes ITEM_TYPE_COLUMN, AMOUNT_COLUMN and
            // TOTAL_FUND_COLUMN in the Update methods.
            c = new DefineColumn();
            c.Caption = "标记";
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "项目划分";
            c.Name = "BelongCatalog";
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "项目编码";
            c.Name = "Code";
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "项目名称";
            c.Name = "Name";
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "推荐规格型号";
            c.Name = "Specification";
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "单位";
            c.Name = "Unit";
            // Unit gets a combo list, whereas Provider, TransportType and Tax get data maps.
            c.ComboListValue = GlobalVariables.Instance().GetUnitType();
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "工程量公式";
            c.Name = "Formula";
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "数量";
            columnList.Add(c);

            c = new DefineColumn();
            c.Caption = "市场价";
            c.Name = "EquipmentMarketPrice";
            columnList.Add(c);
            // ParentName is assigned after Add. Because DefineColumn is a reference type, the
            // entry already in the list still receives the group name. The equipment, main
            // material and ration fee groups are each formed by consecutive entries that share a
            // ParentName.
            c.ParentName = "设备";

            c = new DefineColumn();
            c.Caption = "运杂费率（%）";
            c.Name = "EquipmentTransportMixRate";
            columnList.Add(c);
            c.ParentName = "设备";

            c = new DefineColumn();
            c.Caption = "市场价";
            c.Name = "MarketPrice";
            columnList.Add(c);
            c.ParentName = "主要材料";

            c = new DefineColumn();
            c.Caption = "单重";
            c.Name = "Weight";
            columnList.Add(c);
            c.ParentName = "主要材料";

            c = new DefineColumn();
            c.Caption = "运输类型";
            c.Name = "TransportType";
            c.DataMapValue = GlobalVariables.Instance().GetTransportType();
            columnList.Add(c);
            c.ParentName = "主要材料";

            c = new DefineColumn();
            c.Caption = "损耗率（%）";
            c.Name = "UllageRate";
            columnList.Add(c);
            c.ParentName = "主要材料";

            c = new DefineColumn();
            c.Caption = "包装系数";
            c.Name = "PackRate";
            columnList.Add(c);
            c.ParentName = "主要材料";

            // IS_TRANPORT, IS_CALCULATE_CUSTODY_FEE and IS_TAX take implicit values after
            // PACK_MODULUS_COLUMN = 18, giving 19, 20 and 21. That is why these three entries must
            // follow PackRate directly.
            c = new DefineColumn();
            c.Caption = "配送费";
            c.Name = "IsTranPort";
            c.DataType = typeof(Boolean);
            c.Editable = true;
            columnList.Add(c);
            c.ParentName = "主要材料";

            c = new DefineColumn();
            c.Caption = "采保费";
            c.Name = "IsCalculateCustodyFee";
            c.DataType = typeof(Boolean);
            c.Editable = true;
            columnList.Add(c);
            c.ParentName = "主要材料";

            c = new DefineColumn();
            c.Caption = "计税";
            c.Name = "Tax";
            c.DataMapValue = GlobalVariables.Instance().GetMaterialTaxType();
            c.Editable = true;
            columnList.Add(c);
            c.ParentName = "主要材料";

            // RationFee, LaborFee, StuffFee and MachineFee land at 22 to 25, matching
            // RATION_FUND_COLUMN, MANPOWER_FUND_COLUMN, MATERIAL_FUND_COLUMN and
            // MACHINE_FUND_COLUMN.
            c = new DefineColumn();
            c.Caption = "基价";
            c.Name = "RationFee";
            columnList.Add(c);
            c.ParentName = "定额费";

            c = new DefineColumn();
            c.Caption = "人工";
            c.Name = "LaborFee";
            columnList.Add(c);
            c.ParentName = "定额费";

            c = new DefineColumn();
            c.Caption = "材料";
            c.Name = "StuffFee";
            columnList.Add(c);
            c.ParentName = "定额费";

            c = new DefineColumn();
            c.Caption = "机械";
            c.Name = "MachineFee";
            columnList.Add(c);
            c.ParentName = "定额费";

            // The last entry is index 26, TOTAL_FUND_COLUMN, which every per-type Update method
            // writes.
            c = new DefineColumn();
            c.Caption = "合计（元）";
            columnList.Add(c);

            return columnList;
        }

        /// <summary>
        /// 更新标准设计清单
        /// </summary>
        /// <param name="currentData">数据</param>
        /// <param name="newRow">行</param>
        /// <param name="C1FlexGridQuantityBase">标准设计清单C1Flexgrid</param>
        /// <returns>true：成功 false：数据为null或类型不匹配</returns>
        public static bool UpdateStandardDesignDetail(ResQuantityBaseEntity currentData, Row newRow, C1FlexGridExtend<ResQuantityBaseEntity> C1FlexGridQuantityBase)
        {
            // The switch below picks its tree images from this list by key. The first write goes
            // to cell 0, one left of SUPPLY_TYPE_COLUMN, and stores the row's grid index minus one
            // as a serial number: a row at index 3 shows 2.
            ImageList imageList = SystemPath.ImageList1717;

            // 序号
            newRow[(int)StandardDesignDetailColumns.SUPPLY_TYPE_COLUMN - 1] = newRow.Index - 1;
            // 选择
            newRow[(int)StandardDesignDetailColumns.ITEM_CHOICE] = currentData.IsChoice;
            // 项目划分
            newRow[(int)StandardDesignDetailColumns.SUBSE_ID_COLUMN] = currentData.BelongCatalog;
            // 名称
            newRow[(int)StandardDesignDetailColumns.ITEM_NAME_COLUMN] = currentData.Name;
            // 编码
            newRow[(int)StandardDesignDetailColumns.ITEM_CODE_COLUMN] = currentData.Code;
            // 工程量公式
            newRow[(int)StandardDesignDetailColumns.AMOUNT_FORMULAE_COLUMN] = currentData.Formula;
            // 数量
            newRow[(int)StandardDesignDetailColumns.AMOUNT_COLUMN] = currentData.Amount;
            // 单位
            newRow[(int)StandardDesignDetailColumns.UNIT_COLUMN] = currentData.Unit;

            // 根据工序类型设置额外的tag属性
            switch (currentData.GetQuantityType())
            {
                // The shared cells above are written for every quantity type, including types that
                // reach default. Each case sets the tree-column image first, then returns the
                // result of its Update method. Cells that method does not write keep whatever the
                // row already held.
                case DefineEnum.QuantityType.BILL:
                    ResStandardDesignBillEntity bill = currentData as ResStandardDesignBillEntity;
                    // A bill marked as a combination gets a different tree image from a plain
                    // bill, but both go to UpdateBill.
                    if (bill.IsCombination)
                    {
                        C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, imageList.Images["17-17-组合件.gif"]);
                    }
                    else
                    {
                        C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, imageList.Images["17-17-清单.gif"]);
                    }
                    return UpdateBill(bill, newRow);
                case DefineEnum.QuantityType.EQUIPMENT:
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, imageList.Images["17-17-设备.gif"]);
                    // Each case casts with as to the entity type that matches its quantity type
                    // before delegating.
                    ResEquipmentQuantityEntity eqn = currentData as ResEquipmentQuantityEntity;
                    return UpdateEquipment(eqn, newRow);
                case DefineEnum.QuantityType.MIXTURERATIO:
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, imageList.Images["17-17-配合比.gif"]);
                    ResMixtureQuantityEntity mix = currentData as ResMixtureQuantityEntity;
                    return UpdateMixture(mix, newRow);
                case DefineEnum.QuantityType.MATERIAL:
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, imageList.Images["17-17-材料.gif"]);
                    ResMaterialQuantityEntity met = currentData as ResMaterialQuantityEntity;
                    return UpdateMaterial(met, newRow);
                case DefineEnum.QuantityType.RATION:
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, imageList.Images["17-17-定额2.gif"]);
                    ResRationQuantityEntity rat = currentData as ResRationQuantityEntity;
                    return UpdateRation(rat, newRow);
                case DefineEnum.QuantityType.SINGLEFEE:
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, imageList.Images["17-17-独立费.gif"]);
                    ResSingleFeeQuantityEntity sgFee = currentData as ResSingleFeeQuantityEntity;
                    return UpdateSingleFee(sgFee, newRow);
                // An unrecognised quantity type returns false, but the shared cells written before
                // the switch stay in the row.
                default:
                    return false;
            }
        }

        /// <summary>
        /// 更新标准设计清单下的 标准设计清单
        /// </summary>
        /// <param name="currentData">数据</param>
        /// <param name="newRow">行</param>
        /// <returns>true：成功 false：数据为null或类型不匹配</returns>
        public static bool UpdateBill(ResStandardDesignBillEntity currentData, Row newRow)
        {
            // 合计(元)
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalBillFee;
            // A bill row gets only its total; its price and fee cells are not written. Every
            // per-type method returns true unconditionally, so the only false from
            // UpdateStandardDesignDetail comes from its default case.
            return true;
        }

        /// <summary>
        /// 更新标准设计清单下的 定额
        /// </summary>
        /// <param name="currentData">数据</param>
        /// <param name="newRow">行</param>
        /// <returns>true：成功 false：数据为null或类型不匹配</returns>
        public static bool UpdateRation(ResRationQuantityEntity currentData, Row newRow)
        {
            /// <summary>标记</summary>
            newRow[(int)StandardDesignDetailColumns.ITEM_TYPE_COLUMN] = currentData.RationTag;
            /// <summary>人工综合工</summary>
            newRow[(int)StandardDesignDetailColumns.MANPOWER_FUND_COLUMN] = currentData.LaborFee;
            /// <summary>机械费</summary>
            newRow[(int)StandardDesignDetailColumns.MACHINE_FUND_COLUMN] = currentData.MachineFee;
            /// <summary>材料费</summary>
            newRow[(int)StandardDesignDetailColumns.MATERIAL_FUND_COLUMN] = currentData.StuffFee;
            /// <summary>清单定额基价</summary>
            newRow[(int)StandardDesignDetailColumns.RATION_FUND_COLUMN] = currentData.RationFee;
            /// <summary>是否调增</summary>
            newRow[(int)StandardDesignDetailColumns.CONTROL_ADJUST_COLUMN] = currentData.IsAdd;
            /// <summary>合计(元)</summary>
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalRationFee;
            // Besides the total, a ration row fills the tag, the adjust flag and the four fee
            // cells 22 to 25. It leaves the supplier, price and material cells unwritten.
            return true;
        }

        /// <summary>
        /// 更新标准设计清单下的 独立费
        /// </summary>
        /// <param name="currentData">数据</param>
        /// <param name="newRow">行</param>
        /// <returns>true：成功 false：数据为null或类型不匹配</returns>
        public static bool UpdateSingleFee(ResSingleFeeQuantityEntity currentData, Row newRow)
        {
            // 市场价
            newRow[(int)StandardDesignDetailColumns.MATERIAL_COLUMN] = currentData.MarketPrice;
            // 合计(元)
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalMarketPrice;
            // A single fee writes its market price into MATERIAL_COLUMN (14), the market price
            // column under the main material group, rather than into a column of its own.
            return true;
        }

        /// <summary>
        /// 更新标准设计清单下的 设备
        /// </summary>
        /// <param name="currentData">数据</param>
        /// <param name="newRow">行</param>
        /// <returns>true：成功 false：数据为null或类型不匹配</returns>
        public static bool UpdateEquipment(ResEquipmentQuantityEntity currentData, Row newRow)
        {
            // 市场价
            newRow[(int)StandardDesignDetailColumns.EQUIPMENT_COLUMN] = currentData.EquipmentMarketPrice;
            // 供给方类型
            newRow[(int)StandardDesignDetailColumns.SUPPLY_TYPE_COLUMN] = currentData.Provider;
            // 设备运输费率
            newRow[(int)StandardDesignDetailColumns.EQUIPMENT_TRANSIT_COLUMN] = currentData.EquipmentTransportMixRate;
            // 规格型号
            newRow[(int)StandardDesignDetailColumns.SPECIFICATION_COLUMN] = currentData.Specification;
            // 合计(元)
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalMarketPrice;

            // An equipment row fills the supplier, the specification, cells 12 and 13 and the
            // total. The material and ration fee cells stay as they were.
            return true;
        }

        /// <summary>
        /// 更新标准设计清单下的 配合比
        /// </summary>
        /// <param name="currentData">数据</param>
        /// <param name="newRow">行</param>
        /// <returns>true：成功 false：数据为null或类型不匹配</returns>
        public static bool UpdateMixture(ResMixtureQuantityEntity currentData, Row newRow)
        {
            // 合计(元)
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalMarketPrice;
            // A mixture row carries only its total.
            return true;
        }

        /// <summary>
        /// 更新标准设计清单下的 材料
        /// </summary>
        /// <param name="currentData">数据</param>
        /// <param name="newRow">行</param>
        /// <returns>true：成功 false：数据为null或类型不匹配</returns>
        public static bool UpdateMaterial(ResMaterialQuantityEntity currentData, Row newRow)
        {
            // 供给方类型
            newRow[(int)StandardDesignDetailColumns.SUPPLY_TYPE_COLUMN] = currentData.Provider;

            // 规格型号
            newRow[(int)StandardDesignDetailColumns.SPECIFICATION_COLUMN] = currentData.Specification;

            // 市场价
            newRow[(int)StandardDesignDetailColumns.MATERIAL_COLUMN] = currentData.MarketPrice;

            // 单重
            newRow[(int)StandardDesignDetailColumns.WEIGHT_COLUMN] = currentData.Weight;

            // 运输类型
            newRow[(int)StandardDesignDetailColumns.TRANSIT_CODE_COLUMN] = currentData.TransportType;

            // 包装系数
            newRow[(int)StandardDesignDetailColumns.PACK_MODULUS_COLUMN] = currentData.PackRate;

            // 损耗率
            newRow[(int)StandardDesignDetailColumns.WASTAGE_RATE_COLUMN] = currentData.UllageRate;

            /// <summary>配送费</summary>
            newRow[(int)StandardDesignDetailColumns.IS_TRANPORT] = currentData.IsTranPort;
            /// <summary>采保费</summary>
            newRow[(int)StandardDesignDetailColumns.IS_CALCULATE_CUSTODY_FEE] = currentData.IsCalculateCustodyFee;
            /// <summary>计税方式</summary>
            newRow[(int)StandardDesignDetailColumns.IS_TAX] = currentData.Tax;

            // 合计(元)
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalMarketPrice;
            // A material row fills cells 14 to 21 along with the supplier, the specification and
            // the total. TransportType and Tax go into columns that carry data maps in
            // InitStandardDesignDetailColumnList.
            return true;
        }
    }
}
