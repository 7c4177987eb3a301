/*
 * Models a catalog node of a project's quantity tree and computes its fee totals from its
 * children. Calculate first recalculates the children when isAll is set, then fills the fee fields
 * in one of three ways. CalculateRollUp sums child catalogs, CalculateSum prices the node's own
 * rations, materials and equipment with rate adjustments, and CalculateBackout prices demolition
 * on labour only; labour days are counted afterwards. The indexer exposes the totals by fee symbol
 * for formulas, and the unit-price properties divide them by Amount. LoadXmlStorage and
 * SaveXmlStorage read and write the node and its children as CATALOG_ITEM and QUANTITY_ITEM
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;

namespace Model.ProjectModel
{
    /// <summary>
    /// 目录
    /// </summary>
    public class CatalogEntity : QuantityBaseEntity
    {
        #region 字段
        /// <summary>
        /// CalculateSum sets this to the 甲供 materials' market total and then adds their wastage,
        /// transport and custody. The roll-up sums it from child catalogs. It is read through the
        /// 甲供主材 symbol.
        /// </summary>
        private decimal m_materialFeeA;

        /// <summary>
        /// 甲供主材费
        /// </summary>
        public decimal MaterialFeeA
        {
            get { return m_materialFeeA; }
            set { m_materialFeeA = value; }
        }
        private decimal m_materialDiffCostA;

        /// <summary>
        /// 甲供主材价差
        /// </summary>
        public decimal MaterialDiffCostA
        {
            get { return m_materialDiffCostA; }
            set { m_materialDiffCostA = value; }
        }

        /// <summary>
        /// Wastage on 甲供 materials: each material's TotalMarketPrice times its UllageRate percent,
        /// summed, then rounded to TotalPriceDigit. Example: 5000 at 2 gives 100. The roll-up sums
        /// it from child catalogs.
        /// </summary>
        private decimal m_materialUllageFeeA;

        /// <summary>
        /// 甲供主材损耗
        /// </summary>
        public decimal MaterialUllageFeeA
        {
            get { return m_materialUllageFeeA; }
            set { m_materialUllageFeeA = value; }
        }
        /// <summary>
        /// The market total of the direct 甲供 EquipmentEntity children plus their
        /// transport-and-miscellaneous fee, as set in CalculateSum. It is read through the 甲供设备
        /// symbol.
        /// </summary>
        private decimal m_equipmentFeeA;

        /// <summary>
        ///甲供设备原价
        /// </summary>
        public decimal EquipmentFeeA
        {
            get { return m_equipmentFeeA; }
            set { m_equipmentFeeA = value; }
        }
        private decimal m_equipmentDiffCostA;

        /// <summary>
        ///甲供设备价差
        /// </summary>
        public decimal EquipmentDiffCostA
        {
            get { return m_equipmentDiffCostA; }
            set { m_equipmentDiffCostA = value; }
        }
        /// <summary>
        /// Each 甲供 equipment child's TotalMarketPrice times its own EquipmentTransportMixRate
        /// percent, summed and then rounded. Example: 20000 at 1.5 gives 300. It is already
        /// included in EquipmentFeeA.
        /// </summary>
        private decimal m_equipmentTransportMixFeeA;

        /// <summary>
        ///甲供设备运杂费
        /// </summary>
        public decimal EquipmentTransportMixFeeA
        {
            get { return m_equipmentTransportMixFeeA; }
            set { m_equipmentTransportMixFeeA = value; }
        }

        private decimal m_equipmentDiffCostB;

        /// <summary>
        ///乙供设备价差
        /// </summary>
        public decimal EquipmentDiffCostB
        {
            get { return m_equipmentDiffCostB; }
            set { m_equipmentDiffCostB = value; }
        }
        /// <summary>
        /// The same fee as the 甲供 figure, for every equipment child whose Provider is not 甲供, blank
        /// providers included.
        /// </summary>
        private decimal m_equipmentTransportMixFeeB;

        /// <summary>
        ///乙供设备运杂费
        /// </summary>
        public decimal EquipmentTransportMixFeeB
        {
            get { return m_equipmentTransportMixFeeB; }
            set { m_equipmentTransportMixFeeB = value; }
        }
        /// <summary>
        /// Built like MaterialFeeA, but from every material whose Provider is not 甲供. It is read
        /// through the 乙供主材 symbol.
        /// </summary>
        private decimal m_materialFeeB;

        /// <summary>
        /// 乙供主材费
        /// </summary>
        public decimal MaterialFeeB
        {
            get { return m_materialFeeB; }
            set { m_materialFeeB = value; }
        }
        private decimal m_materialDiffCostB;

        /// <summary>
        /// 乙供主材价差
        /// </summary>
        public decimal MaterialDiffCostB
        {
            get { return m_materialDiffCostB; }
            set { m_materialDiffCostB = value; }
        }
        /// <summary>
        /// Wastage on materials whose Provider is not 甲供, rounded like the 甲供 figure. It is read
        /// through the 乙供主材损耗 symbol.
        /// </summary>
        private decimal m_materialUllageFeeB;

        /// <summary>
        /// 乙供主材损耗
        /// </summary>
        public decimal MaterialUllageFeeB
        {
            get { return m_materialUllageFeeB; }
            set { m_materialUllageFeeB = value; }
        }

        /// <summary>
        /// The market total of non-甲供 equipment plus EquipmentTransportMixFeeB. It is read through
        /// the 乙供设备 symbol.
        /// </summary>
        private decimal m_equipmentFeeB;

        /// <summary>
        ///乙供设备原价
        /// </summary>
        public decimal EquipmentFeeB
        {
            get { return m_equipmentFeeB; }
            set { m_equipmentFeeB = value; }
        }

        /// <summary>
        /// The sum of the direct rations' TotalLaborFee in CalculateSum and CalculateBackout, or of
        /// the child catalogs' LaborFee in the roll-up. It is the base of the labour price
        /// difference and of LaborUnitPrice.
        /// </summary>
        private decimal m_laborFee;

        /// <summary>
        /// 人工费
        /// </summary>
        public decimal LaborFee
        {
            get { return m_laborFee; }
            set { m_laborFee = value; }
        }

        /// <summary>
        /// The sum of the rations' TotalStuffFee and the base of the material price difference at
        /// stuffRate. CalculateBackout leaves it at 0.
        /// </summary>
        private decimal m_stuffFee;

        /// <summary>
        /// 辅材费
        /// </summary>
        public decimal StuffFee
        {
            get { return m_stuffFee; }
            set { m_stuffFee = value; }
        }
        /// <summary>
        /// The sum of the rations' TotalStuffFeeA, or of the child catalogs' values in the roll-up.
        /// It is read through the 定额甲供材料 symbol.
        /// </summary>
        private decimal m_stuffFeeA;

        public decimal StuffFeeA
        {
            get { return m_stuffFeeA; }
            set { m_stuffFeeA = value; }
        }
        /// <summary>
        /// The sum of the rations' TotalStuffFeeB, or of the child catalogs' values in the roll-up.
        /// It is read through the 定额乙供材料 symbol.
        /// </summary>
        private decimal m_stuffFeeB;

        public decimal StuffFeeB
        {
            get { return m_stuffFeeB; }
            set { m_stuffFeeB = value; }
        }
        /// <summary>
        /// The sum of the rations' TotalMachineFee and the base of the machine price difference at
        /// machineRate. It stays 0 in demolition pricing.
        /// </summary>
        private decimal m_machineFee;

        /// <summary>
        /// 机械费
        /// </summary>
        public decimal MachineFee
        {
            get { return m_machineFee; }
            set { m_machineFee = value; }
        }

        /// <summary>
        /// In CalculateSum this is the sum of the rations' TotalRationFee and the starting value of
        /// TotalMarketPrice. In CalculateBackout it equals LaborFee. It is saved as 定额合计.
        /// </summary>
        private decimal m_rationBaseFee;

        /// <summary>
        /// 定额基价
        /// </summary>
        public decimal RationBaseFee
        {
            get { return m_rationBaseFee; }
            set { m_rationBaseFee = value; }
        }

        /// <summary>
        /// MaterialFeeA plus MaterialFeeB once both include wastage, transport and custody. It is
        /// read through the 主材费 symbol and saved as 合计主材费.
        /// </summary>
        private decimal m_materialFee;
        /// <summary>
        /// 主材费
        /// </summary>
        public decimal MaterialFee
        {
            get { return m_materialFee; }
            set { m_materialFee = value; }
        }
        /// <summary>
        /// MaterialUllageFeeA plus MaterialUllageFeeB, both in CalculateSum and in the roll-up; it
        /// is never summed from children directly.
        /// </summary>
        private decimal m_materialUllageFee;

        /// <summary>
        /// 主材损耗
        /// </summary>
        public decimal MaterialUllageFee
        {
            get { return m_materialUllageFee; }
            set { m_materialUllageFee = value; }
        }

        private decimal m_materialDiffCost;

        /// <summary>
        /// 主材价差
        /// </summary>
        public decimal MaterialDiffCost
        {
            get { return m_materialDiffCost; }
            set { m_materialDiffCost = value; }
        }

        /// <summary>
        /// EquipmentFeeA plus EquipmentFeeB, so it includes the transport-and-miscellaneous fees.
        /// ActualModuleCost reads it through the 设备费 symbol.
        /// </summary>
        private decimal m_equipmentFee;

        /// <summary>
        ///设备原价
        /// </summary>
        public decimal EquipmentFee
        {
            get { return m_equipmentFee; }
            set { m_equipmentFee = value; }
        }
        /// <summary>
        /// The sum of the 甲供 and non-甲供 transport-and-miscellaneous fees.
        /// </summary>
        private decimal m_equipmentTransportMixFee;

        /// <summary>
        ///设备运杂费
        /// </summary>
        public decimal EquipmentTransportMixFee
        {
            get { return m_equipmentTransportMixFee; }
            set { m_equipmentTransportMixFee = value; }
        }
        private decimal m_equipmentDiffCost;

        /// <summary>
        ///设备价差
        /// </summary>
        public decimal EquipmentDiffCost
        {
            get { return m_equipmentDiffCost; }
            set { m_equipmentDiffCost = value; }
        }

        /// <summary>
        /// Only the roll-up assigns this: the child catalogs' sum, plus standalone fees at leaf
        /// level, minus any rush-repair deductions. CalculateSum and CalculateBackout leave it as
        /// it was. ActualModuleCost builds on it.
        /// </summary>
        private decimal m_totalPrice;

        /// <summary>
        /// 总价
        /// </summary>
        public decimal TotalPrice
        {
            get { return m_totalPrice; }
            set { m_totalPrice = value; }
        }

        private decimal m_UnitPrice;

        /// <summary>
        /// 单价
        /// </summary>
        public decimal UnitPrice
        {
            get { return m_UnitPrice; }
            set { m_UnitPrice = value; }
        }
        /// <summary>
        /// Summed from child catalogs in the roll-up, then adjusted exactly like TotalPrice for
        /// standalone fees and rush-repair deductions.
        /// </summary>
        private decimal m_comprehensivePrice;

        /// <summary>
        /// 综合价
        /// </summary>
        public decimal ComprehensivePrice
        {
            get { return m_comprehensivePrice; }
            set { m_comprehensivePrice = value; }
        }
        private decimal m_comprehensiveUnitPrice;

        /// <summary>
        /// 综合单价
        /// </summary>
        public decimal ComprehensiveUnitPrice
        {
            get { return m_comprehensiveUnitPrice; }
            set { m_comprehensiveUnitPrice = value; }
        }
        /// <summary>
        /// In CalculateSum this is the ration base plus the raw material and equipment market
        /// totals plus standalone fees. In CalculateBackout it is only the ration base. In the
        /// roll-up it is summed and adjusted like TotalPrice.
        /// </summary>
        private decimal m_totalMarketPrice;
        /// <summary>
        /// 合计市场价
        /// </summary>
        public decimal TotalMarketPrice
        {
            get { return m_totalMarketPrice; }
            set { m_totalMarketPrice = value; }
        }
        /// <summary>
        /// Stored as 取费表ID. SetCatalogFeeID writes one value down every catalog in the subtree.
        /// </summary>
        private string m_feeTableID;

        public string FeeTableID
        {
            get { return m_feeTableID; }
            set { m_feeTableID = value; }
        }
        /// <summary>
        /// The stored category text (类别). LoadXmlStorage turns it into SpecialityType through
        /// GetSpecialityType, and SaveXmlStorage writes the text back unchanged.
        /// </summary>
        private string m_typeName;
        /// <summary>
        /// 类别名称
        /// </summary>
        public string TypeName
        {
            get { return m_typeName; }
            set { m_typeName = value; }
        }
        /// <summary>
        /// This flag and the five below each round-trip through the attribute of the same name:
        /// StringExtend.ToBool on load, bool.ToString on save.
        /// </summary>
        private bool m_isInstallCalculateFee;
        /// <summary>
        /// 安装是否计费额
        /// </summary>
        public bool IsInstallCalculateFee
        {
            get { return m_isInstallCalculateFee; }
            set { m_isInstallCalculateFee = value; }
        }
        private bool m_isEquipmentCalculateFee;
        /// <summary>
        /// 设备是否计费额
        /// </summary>
        public bool IsEquipmentCalculateFee
        {
            get { return m_isEquipmentCalculateFee; }
            set { m_isEquipmentCalculateFee = value; }
        }
        private bool m_isDifferenceCalculateFee;
        /// <summary>
        /// 价差是否计费额
        /// </summary>
        public bool IsDifferenceCalculateFee
        {
            get { return m_isDifferenceCalculateFee; }
            set { m_isDifferenceCalculateFee = value; }
        }
        private bool m_isInstallCalculateRatio;
        /// <summary>
        /// 安装是否计算费率
        /// </summary>
        public bool IsInstallCalculateRatio
        {
            get { return m_isInstallCalculateRatio; }
            set { m_isInstallCalculateRatio = value; }
        }
        private bool m_isEquipmentCalculateRatio;

        /// <summary>
        /// 设备是否计算费率
        /// </summary>
        public bool IsEquipmentCalculateRatio
        {
            get { return m_isEquipmentCalculateRatio; }
            set { m_isEquipmentCalculateRatio = value; }
        }
        private bool m_isDifferenceCalculateRatio;
        /// <summary>
        /// 价差是否计算费率
        /// </summary>
        public bool IsDifferenceCalculateRatio
        {
            get { return m_isDifferenceCalculateRatio; }
            set { m_isDifferenceCalculateRatio = value; }
        }
        /// <summary>
        /// Round-trips through the 典型造价所属项目类型 attribute as plain text.
        /// </summary>
        private string m_typicalCatalogType;
        /// <summary>
        /// 典型造价所属项目类型
        /// </summary>
        public string TypicalCatalogType
        {
            get { return m_typicalCatalogType; }
            set { m_typicalCatalogType = value; }
        }
        private List<QuantityBaseEntity> m_quantityList = new List<QuantityBaseEntity>();

        /// <summary>
        /// 工程量清单
        /// </summary>
        public List<QuantityBaseEntity> QuantityList
        {
            get { return m_quantityList; }
            set { m_quantityList = value; }
        }

        /// <summary>
        /// Loaded from 拆除费率 with StringExtend.ToDecimal and saved with decimal.ToString.
        /// </summary>
        private decimal m_backoutRate;

        /// <summary>
        /// 拆除费率
        /// </summary>
        public decimal BackoutRate
        {
            get { return m_backoutRate; }
            set { m_backoutRate = value; }
        }
        /// <summary>
        /// Round-trips through the 拆除取费基数 attribute as plain text.
        /// </summary>
        private string m_backoutBaseFee;

        /// <summary>
        /// 拆除取费基数
        /// </summary>
        public string BackoutBaseFee
        {
            get { return m_backoutBaseFee; }
            set { m_backoutBaseFee = value; }
        }

        /// <summary>
        /// LaborFee times the chosen labour rate percent, rounded to TotalPriceDigit. It is read
        /// through the 定额人工价差 symbol.
        /// </summary>
        private decimal m_laborDiffFee;

        /// <summary>
        /// 人工价差（合计）
        /// </summary>
        public decimal LaborDiffFee
        {
            get { return m_laborDiffFee; }
            set { m_laborDiffFee = value; }
        }
        /// <summary>
        /// StuffFee times stuffRate percent, rounded. It is 0 when no rate item matches, and always
        /// 0 in demolition pricing.
        /// </summary>
        private decimal m_stuffDiffFee;

        /// <summary>
        /// 辅材价差（合计）
        /// </summary>
        public decimal StuffDiffFee
        {
            get { return m_stuffDiffFee; }
            set { m_stuffDiffFee = value; }
        }
        /// <summary>
        /// MachineFee times machineRate percent, rounded. It is 0 when no rate item matches.
        /// </summary>
        private decimal m_machineDiffFee;

        /// <summary>
        /// 机械价差（合计）
        /// </summary>
        public decimal MachineDiffFee
        {
            get { return m_machineDiffFee; }
            set { m_machineDiffFee = value; }
        }
        /// <summary>
        /// The sum of the three rounded differences, so it needs no rounding of its own. It is
        /// saved as 价差合计.
        /// </summary>
        private decimal m_rationDiffFee;

        /// <summary>
        /// 定额价差
        /// </summary>
        public decimal RationDiffFee
        {
            get { return m_rationDiffFee; }
            set { m_rationDiffFee = value; }
        }
        /// <summary>
        /// CalculateSum grosses LaborDiffFee up by the project TaxRate. CalculateBackout computes
        /// it from the unrounded difference instead.
        /// </summary>
        private decimal m_laborDiffTaxFee;

        /// <summary>
        /// 人工含税价差
        /// </summary>
        public decimal LaborDiffTaxFee
        {
            get { return m_laborDiffTaxFee; }
            set { m_laborDiffTaxFee = value; }
        }
        private decimal m_stuffDiffTaxFee;

        /// <summary>
        /// 辅材含税价差
        /// </summary>
        public decimal StuffDiffTaxFee
        {
            get { return m_stuffDiffTaxFee; }
            set { m_stuffDiffTaxFee = value; }
        }
        private decimal m_machineDiffTaxFee;

        /// <summary>
        /// 机械含税价差
        /// </summary>
        public decimal MachineDiffTaxFee
        {
            get { return m_machineDiffTaxFee; }
            set { m_machineDiffTaxFee = value; }
        }
        /// <summary>
        /// The sum of the three tax-inclusive differences. ActualModuleCost adds it through 定额含税价差
        /// when the collected fees do not contain differences.
        /// </summary>
        private decimal m_rationDiffTaxFee;

        /// <summary>
        /// 定额含税价差
        /// </summary>
        public decimal RationDiffTaxFee
        {
            get { return m_rationDiffTaxFee; }
            set { m_rationDiffTaxFee = value; }
        }

        /// <summary>
        /// Starts as the market total of 甲供 materials marked 不计税. Their wastage is then added, and
        /// transport and custody as well when IsNoTaxIncludeTransport is set.
        /// </summary>
        private decimal m_noTaxMaterialFee;

        /// <summary>
        /// 不计税主材
        /// </summary>
        public decimal NoTaxMaterialFee
        {
            get { return m_noTaxMaterialFee; }
            set { m_noTaxMaterialFee = value; }
        }

        /// <summary>
        /// Wastage of 甲供 no-tax materials, rounded to TotalPriceDigit; it is always part of the
        /// final NoTaxMaterialFee.
        /// </summary>
        private decimal m_noTaxMaterialUllageFee;

        /// <summary>
        /// 不计税主材损耗
        /// </summary>
        public decimal NoTaxMaterialUllageFee
        {
            get { return m_noTaxMaterialUllageFee; }
            set { m_noTaxMaterialUllageFee = value; }
        }
        /// <summary>
        /// Built like NoTaxMaterialFee, but only for no-tax materials whose Provider is exactly 乙供.
        /// </summary>
        private decimal m_noTaxMaterialFeeB;

        /// <summary>
        /// 乙供不计税主材
        /// </summary>
        public decimal NoTaxMaterialFeeB
        {
            get { return m_noTaxMaterialFeeB; }
            set { m_noTaxMaterialFeeB = value; }
        }

        private decimal m_noTaxMaterialUllageFeeB;

        /// <summary>
        /// 乙供不计税主材损耗
        /// </summary>
        public decimal NoTaxMaterialUllageFeeB
        {
            get { return m_noTaxMaterialUllageFeeB; }
            set { m_noTaxMaterialUllageFeeB = value; }
        }
        /// <summary>
        /// Transport of 甲供 no-tax materials flagged IsTranPort, computed on WithTaxTotalMarketPrice
        /// at MaterialTransportRate percent. It is added into NoTaxMaterialFee only when
        /// IsNoTaxIncludeTransport is set.
        /// </summary>
        private decimal m_noTaxTranPortFee;
        /// <summary>
        /// 不计税主材运费
        /// </summary>
        public decimal NoTaxTranPortFee
        {
            get { return m_noTaxTranPortFee; }
            set { m_noTaxTranPortFee = value; }
        }
        /// <summary>
        /// Custody of 甲供 no-tax materials flagged IsCalculateCustodyFee, at MaterialCustodyRate
        /// percent.
        /// </summary>
        private decimal m_noTaxMaterialCustodyFee;

        /// <summary>
        /// 不计税主材采保费
        /// </summary>
        public decimal NoTaxMaterialCustodyFee
        {
            get { return m_noTaxMaterialCustodyFee; }
            set { m_noTaxMaterialCustodyFee = value; }
        }
        /// <summary>
        /// The 乙供 counterpart of NoTaxTranPortFee, matching Provider exactly on 乙供.
        /// </summary>
        private decimal m_noTaxTranPortFeeB;

        /// <summary>
        /// 不计税主材运费(乙供)
        /// </summary>
        public decimal NoTaxTranPortFeeB
        {
            get { return m_noTaxTranPortFeeB; }
            set { m_noTaxTranPortFeeB = value; }
        }
        /// <summary>
        /// The 乙供 counterpart of NoTaxMaterialCustodyFee, matching Provider exactly on 乙供.
        /// </summary>
        private decimal m_noTaxMaterialCustodyFeeB;

        /// <summary>
        /// 乙供不计税主材采保费
        /// </summary>
        public decimal NoTaxMaterialCustodyFeeB
        {
            get { return m_noTaxMaterialCustodyFeeB; }
            set { m_noTaxMaterialCustodyFeeB = value; }
        }
        /// <summary>
        /// TranPortFeeA plus TranPortFeeB. It is read through the 配送费 symbol.
        /// </summary>
        private decimal m_tranPortFee;

        /// <summary>
        /// 主材运费
        /// </summary>
        public decimal TranPortFee
        {
            get { return m_tranPortFee; }
            set { m_tranPortFee = value; }
        }

        /// <summary>
        /// Transport of 甲供 materials flagged IsTranPort at MaterialTransportRate percent, grossed
        /// up for wastage when TransportIncludeUllage is set. Both 甲供材料配送费 and 甲供主材配送费 read it.
        /// </summary>
        private decimal m_tranPortFeeA;

        /// <summary>
        /// 甲供主材运费
        /// </summary>
        public decimal TranPortFeeA
        {
            get { return m_tranPortFeeA; }
            set { m_tranPortFeeA = value; }
        }
        /// <summary>
        /// Built like TranPortFeeA, for materials whose Provider is not 甲供. No indexer symbol
        /// returns it alone.
        /// </summary>
        private decimal m_tranPortFeeB;

        /// <summary>
        /// 乙供主材运费
        /// </summary>
        public decimal TranPortFeeB
        {
            get { return m_tranPortFeeB; }
            set { m_tranPortFeeB = value; }
        }
        /// <summary>
        /// The A and B custody fees added together. It is read through the 采保费 symbol.
        /// </summary>
        private decimal m_materialCustodyFee;

        /// <summary>
        /// 主材采保费
        /// </summary>
        public decimal MaterialCustodyFee
        {
            get { return m_materialCustodyFee; }
            set { m_materialCustodyFee = value; }
        }
        /// <summary>
        /// Custody of 甲供 materials flagged IsCalculateCustodyFee. Example: WithTaxTotalMarketPrice
        /// 10000 at MaterialCustodyRate 1 gives 100.
        /// </summary>
        private decimal m_materialCustodyFeeA;

        /// <summary>
        /// 甲供主材采保费
        /// </summary>
        public decimal MaterialCustodyFeeA
        {
            get { return m_materialCustodyFeeA; }
            set { m_materialCustodyFeeA = value; }
        }
        private decimal m_materialCustodyFeeB;

        /// <summary>
        /// 乙供主材采保费
        /// </summary>
        public decimal MaterialCustodyFeeB
        {
            get { return m_materialCustodyFeeB; }
            set { m_materialCustodyFeeB = value; }
        }

        /// <summary>
        /// At leaf level this is the sum of the SingleFeeEntity children, less rush-repair
        /// deductions. Above leaf level it is the child catalogs' sum. It is 0 for demolition.
        /// </summary>
        private decimal m_totalSingleFee;

        /// <summary>
        /// 独立费
        /// </summary>
        public decimal TotalSingleFee
        {
            get { return m_totalSingleFee; }
            set { m_totalSingleFee = value; }
        }
        /// <summary>
        /// Labour days of resources named 普通工. GetTotalLabourDays recounts them for leaf catalogs;
        /// other nodes sum them from child catalogs.
        /// </summary>
        private decimal m_totalCommonDays;

        /// <summary>
        /// 普工合计
        /// </summary>
        public decimal TotalCommonDays
        {
            get { return m_totalCommonDays; }
            set { m_totalCommonDays = value; }
        }

        /// <summary>
        /// Labour days of resources named 技术工, counted the same way as TotalCommonDays.
        /// </summary>
        private decimal m_technoDays;

        /// <summary>
        /// 技工合计
        /// </summary>
        public decimal TechnoDays
        {
            get { return m_technoDays; }
            set { m_technoDays = value; }
        }
        /// <summary>
        /// The raw market total of the direct material children, with no wastage or transport. It
        /// is the basis of MaterialMarketFee.
        /// </summary>
        private decimal m_totalMaterialMarketFee;

        /// <summary>
        /// 主材市场价合计
        /// </summary>
        public decimal TotalMaterialMarketFee
        {
            get { return m_totalMaterialMarketFee; }
            set { m_totalMaterialMarketFee = value; }
        }
        /// <summary>
        /// Applies to 甲供 materials flagged IsSafeKeepingFee at MaterialSafekeepingRate percent. It
        /// is read through 主材卸车保管费 and is part of 卸车保管费.
        /// </summary>
        private decimal m_materialSafekeepingFee;

        /// <summary>
        /// 主材保管费(甲供)
        /// </summary>
        public decimal MaterialSafekeepingFee
        {
            get { return m_materialSafekeepingFee; }
            set { m_materialSafekeepingFee = value; }
        }
        /// <summary>
        /// Applies to 甲供 equipment flagged IsSafeKeepingFee at EquipmentSafekeepingRate percent. It
        /// is never grossed up for wastage.
        /// </summary>
        private decimal m_equipmentSafekeepingFee;

        /// <summary>
        /// 设备保管费(甲供)
        /// </summary>
        public decimal EquipmentSafekeepingFee
        {
            get { return m_equipmentSafekeepingFee; }
            set { m_equipmentSafekeepingFee = value; }
        }

        /// <summary>
        /// 主材市场单价
        /// </summary>
        public decimal MaterialMarketFee
        {
            get
            {
                // Every unit price returns 0 when Amount is 0 to avoid division by zero. Otherwise
                // it is the total over Amount, rounded to UnitDigit. For example, 1234 / 3 at 2
                // digits gives 411.33.
                if (this.Amount == 0)
                    return 0;
                else
                    return NumberExtend.RoundAs(this.TotalMaterialMarketFee / this.Amount, this.UnitDigit);
            }
        }
        /// <summary>
        /// The raw market total of the direct equipment children, without the
        /// transport-and-miscellaneous fee. It is the basis of EquipmentMarketFee.
        /// </summary>
        private decimal m_totalEquipmentMarketFee;

        /// <summary>
        /// 设备市场价合计
        /// </summary>
        public decimal TotalEquipmentMarketFee
        {
            get { return m_totalEquipmentMarketFee; }
            set { m_totalEquipmentMarketFee = value; }
        }

        /// <summary>
        /// 设备市场单价
        /// </summary>
        public decimal EquipmentMarketFee
        {
            get
            {
                if (this.Amount == 0)
                    return 0;
                else
                    return NumberExtend.RoundAs(this.TotalEquipmentMarketFee / this.Amount, this.UnitDigit);
            }
        }

        /// <summary>
        /// 人工单价（合计）
        /// </summary>
        public decimal LaborUnitPrice
        {
            get
            {
                // Example: LaborFee 1500 over Amount 6 gives 250.00 at 2 digits. UnitDigit sets
                // the precision here, not TotalPriceDigit.
                if (this.Amount == 0)
                    return 0;
                else
                    return NumberExtend.RoundAs(this.LaborFee / this.Amount, this.UnitDigit);
            }
        }

        /// <summary>
        /// 辅材单价（合计）
        /// </summary>
        public decimal StuffUnitPrice
        {
            get
            {
                if (this.Amount == 0)
                    return 0;
                else
                    return NumberExtend.RoundAs(this.StuffFee / this.Amount, this.UnitDigit);
            }
        }

        /// <summary>
        /// 机械单价
        /// </summary>
        public decimal MachineUnitPrice
        {
            get
            {
                if (this.Amount == 0)
                    return 0;
                else
                    return NumberExtend.RoundAs(this.MachineFee / this.Amount, this.UnitDigit);
            }
        }

        /// <summary>
        /// 定额单价（合计）
        /// </summary>
        public decimal RationUnitPrice
        {
            get
            {
                if (this.Amount == 0)
                    return 0;
                else
                    return NumberExtend.RoundAs(this.RationBaseFee / this.Amount, this.UnitDigit);
            }
        }

        /// <summary>
        /// 独立费单价（合计）
        /// </summary>
        public decimal SingleUnitPrice
        {
            get
            {
                // Example: TotalSingleFee 900 over Amount 4 gives 225.00 at 2 digits.
                if (this.Amount == 0)
                    return 0;
                else
                    return NumberExtend.RoundAs(this.TotalSingleFee / this.Amount, this.UnitDigit);
            }
        }
        public decimal ActualModuleCost
        {
            get
            {
                // When collected fees do not already contain price differences, the tax-inclusive
                // ration difference is added here. Missing indexer keys count as 0.
                if (!this.Project.BaseInfo.IsCollectFeeContainsDiff)
                {
                    // 单个单元实际费用
                    return this.TotalPrice + (this["设备费"] ?? 0) + (this["定额含税价差"] ?? 0);
                }
                else
                {
                    // Example: TotalPrice 1000, 设备费 200 and 定额含税价差 50 give 1250 in the branch
                    // above and 1200 here.
                    return this.TotalPrice + (this["设备费"] ?? 0);
                }
            }
        }
        /// <summary>
        /// Round-trips through the 是否允许编辑 attribute.
        /// </summary>
        private bool m_allowEdit;

        /// <summary>
        /// 是否允许编辑
        /// </summary>
        public bool AllowEdit
        {
            get { return m_allowEdit; }
            set { m_allowEdit = value; }
        }
        /// <summary>
        /// Round-trips through the 是否允许添加子级 attribute.
        /// </summary>
        private bool m_allowAddChild;

        /// <summary>
        /// 是否允许添加子级
        /// </summary>
        public bool AllowAddChild
        {
            get { return m_allowAddChild; }
            set { m_allowAddChild = value; }
        }
        /// <summary>
        /// The nine-character code that SetItemStatusCode assigns. It is neither loaded nor saved
        /// here.
        /// </summary>
        private string m_itemStatusCode;
        /// <summary>
        /// 名称码
        /// </summary>
        public string ItemStatusCode
        {
            get { return m_itemStatusCode; }
            set { m_itemStatusCode = value; }
        }

        /// <summary>
        /// The stored 安全文明施工费 value. The indexer returns it only when Amount is not 0.
        /// </summary>
        private decimal m_safeFee;

        /// <summary>
        /// 安全文明施工费
        /// </summary>
        public decimal SafeFee
        {
            get { return m_safeFee; }
            set { m_safeFee = value; }
        }
        #endregion

        #region 构造
        public CatalogEntity()
            : base()
        {
            // Every new instance starts typed as a catalog. SetItemStatusCode and the roll-up test
            // in Calculate both branch on this TypeID.
            this.TypeID = DefineEnum.QuantityType.CATALOG;
        }
        /// <summary>
        /// Maps a fee symbol used in fee formulas to the matching total; an unknown symbol returns
        /// null, and callers substitute their own default.
        /// </summary>
        public decimal? this[string symbol]
        {
            get
            {
                // A string switch matches exactly and is case-sensitive, so a symbol with extra
                // spaces falls to default and returns null.
                switch (symbol)
                {
                    case "定额费":
                        return this.RationBaseFee;
                    case "定额人工":
                        return this.LaborFee;
                    case "定额材料":
                        return this.StuffFee;
                    case "定额机械":
                        return this.MachineFee;
                    case "主材费":
                        return this.MaterialFee;
                    case "甲供主材":
                        return this.MaterialFeeA;
                    case "乙供主材":
                        return this.MaterialFeeB;
                    case "甲供主材损耗":
                        return this.MaterialUllageFeeA;
                    case "乙供主材损耗":
                        return this.MaterialUllageFeeB;
                    case "不计税主材":
                        return this.NoTaxMaterialFee;
                    case "不计税主材损耗":
                        return this.NoTaxMaterialUllageFee;
                    // The 甲供 no-tax symbols share the general no-tax fields, because
                    // NoTaxMaterialFee holds only 甲供 materials.
                    case "不计税甲供主材":
                        return this.NoTaxMaterialFee;
                    case "不计税甲供主材损耗":
                        return this.NoTaxMaterialUllageFee;
                    case "不计税乙供主材":
                        return this.NoTaxMaterialFeeB;
                    case "不计税乙供主材损耗":
                        return this.NoTaxMaterialUllageFeeB;
                    case "设备费":
                        return this.EquipmentFee;
                    case "甲供设备":
                        return this.EquipmentFeeA;
                    case "乙供设备":
                        return this.EquipmentFeeB;
                    case "甲供设备运杂费":
                        return this.EquipmentTransportMixFeeA;
                    case "乙供设备运杂费":
                        return this.EquipmentTransportMixFeeB;
                    case "定额价差":
                        return this.RationDiffFee;
                    case "定额人工价差":
                        return this.LaborDiffFee;
                    case "定额材料价差":
                        return this.StuffDiffFee;
                    case "定额机械价差":
                        return this.MachineDiffFee;
                    case "定额含税价差":
                        return this.RationDiffTaxFee;
                    case "定额人工含税价差":
                        return this.LaborDiffTaxFee;
                    case "定额材料含税价差":
                        return this.StuffDiffTaxFee;
                    case "定额机械含税价差":
                        return this.MachineDiffTaxFee;
                    case "独立费":
                        return this.TotalSingleFee;
                    case "配送费":
                        return this.TranPortFee;
                    case "采保费":
                        return this.MaterialCustodyFee;
                    case "定额甲供材料":
                        return this.StuffFeeA;
                    case "定额乙供材料":
                        return this.StuffFeeB;
                    // Both the 材料 and the 主材 spelling return the 甲供 transport figure. No symbol
                    // returns TranPortFeeB or MaterialCustodyFeeB alone.
                    case "甲供材料配送费":
                    case "甲供主材配送费":
                        return this.TranPortFeeA;
                    case "甲供材料采保费":
                    case "甲供主材采保费":
                        return this.MaterialCustodyFeeA;
                    case "主材卸车保管费":
                        return this.MaterialSafekeepingFee;
                    case "设备卸车保管费":
                        return this.EquipmentSafekeepingFee;
                    // The combined unloading-and-safekeeping symbol is material plus equipment
                    // safekeeping.
                    case "卸车保管费":
                        return this.MaterialSafekeepingFee + this.EquipmentSafekeepingFee;
                    case "安全文明施工费":
                        // A catalog with zero quantity reports no safety fee even if a SafeFee
                        // value is stored.
                        if (this.Amount == 0)
                            return 0;
                        return this.SafeFee;
                    default:
                        return null;
                }
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// A catalog's amount is not derived from anything, so this always reports success and
        /// leaves Amount unchanged.
        /// </summary>
        public override bool CalcAmount()
        {
            return true;
        }

        /// <summary>
        /// The one-argument form always recalculates the whole subtree.
        /// </summary>
        public override bool Calculate(ProjectEntity prj)
        {
            return this.Calculate(prj, true);
        }

        public override bool Calculate(ProjectEntity prj, bool isAll)
        {
            // A null project returns false before any field is touched.
            if (null == prj)
                return false;
            if (isAll)
            {
                // With isAll, children are calculated first so that every roll-up below reads
                // their fresh totals rather than the previous ones.
                foreach (QuantityBaseEntity quantity in this.Children)
                {
                    // Child catalogs run this same method with isAll set, so one call at the top
                    // recomputes every catalog from the bottom up.
                    quantity.Calculate(prj);
                }
            }
            // Roll-up path: a non-leaf catalog, any leaf catalog or component in a bill project
            // (whose bills are its child catalogs), a professional-measure node, or a
            // construction-measure node in a bill project takes its figures from child catalogs
            // instead of from its own rations, materials and equipment. Because && binds tighter
            // than ||, the bill-mode test applies only to the leaf-catalog term, not to the whole
            // condition.
            if ((this.TypeID == DefineEnum.QuantityType.CATALOG && !this.IsLastCatalog()) || this.IsLastCatalog() && prj.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL
                || (this.TypeID == DefineEnum.QuantityType.COMBINATION && prj.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL) ||
                this.SpecialityType == DefineEnum.SpecialityType.COMBINATION || (this.SpecialityType == DefineEnum.SpecialityType.COMBINATION_OTHER && prj.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL))
            {
                this.CalculateRollUp(prj);
            }
            else
            {
                // Power projects whose nearest leaf-catalog ancestor is of the demolition type are
                // priced on labour alone; every other node sums its own rations, materials and
                // equipment.
                if (prj.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && this.GetLastCatalogParent() != null && this.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BACKOUT)
                {
                    // Only power projects (PROJECT_EDE) take this path. In other projects a 拆除
                    // ancestor changes only the labour rate chosen in CalculateSum.
                    this.CalculateBackout(prj);
                }
                else
                    this.CalculateSum(prj);
            }

            // Labour days are first summed from child catalogs, then recomputed from ration
            // resources when this node is a leaf catalog, so a leaf overwrites the child sum.
            this.TotalCommonDays = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TotalCommonDays);
            this.TechnoDays = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TechnoDays);
            this.GetTotalLabourDays();
            // Returns true whenever prj is not null; the children's results are not checked.
            return true;
        }

        /// <summary>
        /// 报价表计算
        /// </summary>
        /// <param name="prj"></param>
        public void CalculateRollUp(ProjectEntity prj)
        {
            // Every field in this method is a plain sum over direct children that are
            // CatalogEntity. Rations, materials and other children are not read here, so their
            // figures count only through child catalogs.
            this.LaborFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).LaborFee);
            this.StuffFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).StuffFee);
            this.MachineFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MachineFee);
            this.RationBaseFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).RationBaseFee);
            this.StuffFeeA = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).StuffFeeA);
            this.StuffFeeB = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).StuffFeeB);

            this.RationDiffFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).RationDiffFee);
            this.LaborDiffFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).LaborDiffFee);
            this.StuffDiffFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).StuffDiffFee);
            this.MachineDiffFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MachineDiffFee);

            this.RationDiffTaxFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).RationDiffTaxFee);
            this.LaborDiffTaxFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).LaborDiffTaxFee);
            this.StuffDiffTaxFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).StuffDiffTaxFee);
            this.MachineDiffTaxFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MachineDiffTaxFee);

            this.NoTaxMaterialUllageFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).NoTaxMaterialUllageFee);
            this.NoTaxMaterialUllageFeeB = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).NoTaxMaterialUllageFeeB);
            this.NoTaxMaterialFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).NoTaxMaterialFee);
            this.NoTaxMaterialFeeB = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).NoTaxMaterialFeeB);
            this.MaterialUllageFeeA = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MaterialUllageFeeA);
            this.MaterialFeeA = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MaterialFeeA);
            this.MaterialUllageFeeB = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MaterialUllageFeeB);
            // Wastage is rebuilt from its A and B parts instead of being summed, so it always
            // equals their total.
            this.MaterialUllageFee = this.MaterialUllageFeeA + this.MaterialUllageFeeB;
            this.MaterialFeeB = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MaterialFeeB);
            // MaterialFee is summed directly from the children and is not rebuilt from its A and B
            // parts.
            this.MaterialFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MaterialFee);

            this.TranPortFeeA = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TranPortFeeA);
            this.TranPortFeeB = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TranPortFeeB);
            this.TranPortFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TranPortFee);

            this.MaterialCustodyFeeA = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MaterialCustodyFeeA);
            this.MaterialCustodyFeeB = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MaterialCustodyFeeB);
            this.MaterialCustodyFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MaterialCustodyFee);

            this.EquipmentTransportMixFeeB = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).EquipmentTransportMixFeeB);
            this.EquipmentTransportMixFeeA = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).EquipmentTransportMixFeeA);
            this.EquipmentTransportMixFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).EquipmentTransportMixFee);
            this.EquipmentFeeB = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).EquipmentFeeB);
            this.EquipmentFeeA = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).EquipmentFeeA);
            this.EquipmentFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).EquipmentFee);
            this.MaterialSafekeepingFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).MaterialSafekeepingFee);

            this.EquipmentSafekeepingFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).EquipmentSafekeepingFee);
            // TotalPrice, ComprehensivePrice and TotalMarketPrice start as child sums; the
            // standalone fees and rush-repair deductions below are then applied to them.
            this.TotalPrice = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TotalPrice);
            this.ComprehensivePrice = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).ComprehensivePrice);
            this.TotalMarketPrice = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TotalMarketPrice);
            this.TotalMaterialMarketFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TotalMaterialMarketFee);
            this.TotalEquipmentMarketFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TotalEquipmentMarketFee);

            // Demolition nodes in power projects never carry standalone fees in the roll-up.
            if (prj.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && this.SpecialityType == DefineEnum.SpecialityType.BACKOUT)
            {
                this.TotalSingleFee = 0;
            }
            else
            {
                // Components are treated like leaf catalogs here, so their SingleFeeEntity
                // children are added into their prices.
                if (this.IsLastCatalog() || this.TypeID == DefineEnum.QuantityType.COMBINATION)
                {
                    // The rush-repair deduction applies only to plain leaf catalogs. Components on
                    // rush-repair bills take the else branch and keep every standalone fee.
                    if ((this.TypeID == DefineEnum.QuantityType.CATALOG && prj.IsBillRushRepair() && this.IsLastCatalog()))
                    {
                        // On rush-repair bills, standalone fees that carry an OrderID are
                        // subtracted, so only standalone fees without an OrderID count toward this
                        // leaf catalog.
                        decimal decMesStandFee = ((this.Children as List<QuantityBaseEntity>).FindAll(p => p is SingleFeeEntity && StringExtend.IsNotBlank((p as SingleFeeEntity).OrderID))).Sum(p => (p as SingleFeeEntity).TotalSingleFee);
                        this.TotalSingleFee = this.Children.Where(p => p is SingleFeeEntity).Sum(p => (p as SingleFeeEntity).TotalSingleFee);
                        // Example: standalone children of 300 and 200, the 200 one carrying an
                        // OrderID, leave TotalSingleFee at 300.
                        this.TotalSingleFee -= decMesStandFee;
                        // For the node named 标准设计 with professional-measure type, the prices of
                        // components that carry an OrderID are also taken out of all three price
                        // totals. For example, child totals of 1000 with an OrderID component of
                        // 200 leave 800.
                        if (prj.IsBillRushRepair() && this.Name == "标准设计" && this.SpecialityType == DefineEnum.SpecialityType.COMBINATION)
                        {
                            // The sum casts each match to CombinationEntity, so every child whose
                            // type is 组件 must be that class, or the cast yields null and throws.
                            decimal decMesTotalPrice = (this.Children as List<QuantityBaseEntity>).FindAll(p => StringExtend.IsNotBlank(p.OrderID) && p.TypeID == DefineEnum.QuantityType.COMBINATION).Sum(p => (p as CombinationEntity).TotalPrice);
                            this.TotalPrice -= decMesTotalPrice;
                            this.ComprehensivePrice -= decMesTotalPrice;
                            this.TotalMarketPrice -= decMesTotalPrice;
                        }

                    }
                    else
                    {
                        this.TotalSingleFee = this.Children.Where(p => p is SingleFeeEntity).Sum(p => (p as SingleFeeEntity).TotalSingleFee);
                    }
                    // Standalone fees are added into the price totals only at leaf catalogs and
                    // components; higher levels inherit them through their children's TotalPrice,
                    // so adding them again there would count them twice.
                    this.TotalPrice = this.TotalPrice + this.TotalSingleFee;
                    // Example: a ComprehensivePrice of 5000 from the children with standalone fees
                    // of 300 becomes 5300, and TotalMarketPrice gets the same 300.
                    this.ComprehensivePrice = this.ComprehensivePrice + this.TotalSingleFee;
                    this.TotalMarketPrice = this.TotalMarketPrice + this.TotalSingleFee;
                }
                else
                {
                    // Above the leaf level TotalSingleFee only reports the children's sum and is
                    // not added to the prices again.
                    this.TotalSingleFee = this.Children.Where(p => p is CatalogEntity).Sum(p => (p as CatalogEntity).TotalSingleFee);
                }
            }
        }
        /// <summary>
        /// 概算毛价计算
        /// </summary>
        /// <param name="prj"></param>
        public void CalculateSum(ProjectEntity prj)
        {
            // In a bill project a component keeps its current figures (its bills roll up into it)
            // and is not recomputed from rations.
            if (prj.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL && this.TypeID == DefineEnum.QuantityType.COMBINATION) { return; }
            // Ration totals come from direct RationEntity children only.
            this.LaborFee = this.Children.Where(p => p is RationEntity).Sum(p => (p as RationEntity).TotalLaborFee);
            this.StuffFee = this.Children.Where(p => p is RationEntity).Sum(p => (p as RationEntity).TotalStuffFee);
            this.MachineFee = this.Children.Where(p => p is RationEntity).Sum(p => (p as RationEntity).TotalMachineFee);
            this.RationBaseFee = this.Children.Where(p => p is RationEntity).Sum(p => (p as RationEntity).TotalRationFee);
            this.StuffFeeA = this.Children.Where(p => p is RationEntity).Sum(p => (p as RationEntity).TotalStuffFeeA);
            this.StuffFeeB = this.Children.Where(p => p is RationEntity).Sum(p => (p as RationEntity).TotalStuffFeeB);
            // projectType names the rate row to look up: 建筑 or 安装 in power projects, and 检修, 技改 or
            // 拆除 in other projects.
            string projectType = string.Empty;
            decimal laborRate = 0;
            decimal stuffRate = 0;
            decimal machineRate = 0;
            RateAdjustEntity rateEntity;
            // Power projects pick the labour rate by the nearest leaf-catalog ancestor's type and
            // match material and machine rates on both speciality and catalog type name. Other
            // projects match on speciality only.
            if (prj.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                if (this.GetLastCatalogParent() != null && this.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BUILD)
                {
                    laborRate = prj.RateAdjustType.BuildLabor;
                    projectType = "建筑";
                }
                else
                    if (this.GetLastCatalogParent() != null)
                    {
                        laborRate = prj.RateAdjustType.InstallLabor;
                        projectType = "安装";
                    }
                // With no leaf-catalog ancestor, projectType stays empty and the labour rate stays
                // 0, so usually no rate item matches and all three price differences become 0.
                rateEntity = prj.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == projectType && p.ProjectType == this.GetCatalogTypeName());
                if (rateEntity != null)
                {
                    stuffRate = rateEntity.StuffRate;
                    machineRate = rateEntity.MachineRate;
                }
                else
                {
                    stuffRate = 0;
                    machineRate = 0;
                }
            }
            else
            {
                // Projects of type MAIN use the install labour rate and the 检修 row, whatever the
                // catalog's speciality.
                if (prj.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                {
                    laborRate = prj.RateAdjustType.InstallLabor;
                    projectType = "检修";
                }
                else
                    if (this.GetLastCatalogParent() != null && this.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BUILD)
                    {
                        laborRate = prj.RateAdjustType.BuildLabor;
                        projectType = "技改";
                    }
                    else
                        if (this.GetLastCatalogParent() != null && this.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BACKOUT)
                        {
                            laborRate = prj.RateAdjustType.BackoutLabor;
                            projectType = "拆除";
                        }
                        else
                        {
                            laborRate = prj.RateAdjustType.InstallLabor;
                            // A node with no leaf-catalog ancestor also ends up here, so outside
                            // power projects a labour rate is always chosen.
                            projectType = "技改";
                        }
                // Only the first rate item whose speciality matches is used; when none matches,
                // the stuff and machine rates fall back to 0.
                rateEntity = prj.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == projectType);

                if (rateEntity != null)
                {
                    stuffRate = rateEntity.StuffRate;
                    machineRate = rateEntity.MachineRate;
                }
                else
                {
                    stuffRate = 0;
                    machineRate = 0;
                }
            }
            // Rates are percentages. For example, LaborFee 5000 with laborRate 12 gives a
            // LaborDiffFee of 600.00, rounded to TotalPriceDigit.
            this.LaborDiffFee = NumberExtend.RoundAs(this.LaborFee * laborRate / 100, this.TotalPriceDigit);
            // Example: StuffFee 2000 with stuffRate 5 gives 100.00.
            this.StuffDiffFee = NumberExtend.RoundAs(this.StuffFee * stuffRate / 100, this.TotalPriceDigit);
            this.MachineDiffFee = NumberExtend.RoundAs(this.MachineFee * machineRate / 100, this.TotalPriceDigit);
            // Example: 600.00 + 100.00 + 30.00 gives a RationDiffFee of 730.00.
            this.RationDiffFee = this.LaborDiffFee + this.StuffDiffFee + this.MachineDiffFee;

            // Each tax-inclusive difference is grossed up from the already rounded difference. For
            // example, 600.00 at TaxRate 9 gives 654.00.
            this.LaborDiffTaxFee = NumberExtend.RoundAs(this.LaborDiffFee * (1 + prj.BaseInfo.TaxRate / 100), this.TotalPriceDigit);
            this.StuffDiffTaxFee = NumberExtend.RoundAs(this.StuffDiffFee * (1 + prj.BaseInfo.TaxRate / 100), this.TotalPriceDigit);
            this.MachineDiffTaxFee = NumberExtend.RoundAs(this.MachineDiffFee * (1 + prj.BaseInfo.TaxRate / 100), this.TotalPriceDigit);
            this.RationDiffTaxFee = this.LaborDiffTaxFee + this.StuffDiffTaxFee + this.MachineDiffTaxFee;
            // childQuantitys comes from GetEnumerator and is used for every material filter below.
            // The equipment fees and the market totals use direct Children instead, so the two
            // sets of figures may cover different nodes.
            var childQuantitys = this.GetEnumerator();
            // Each filter casts to MaterialEntity after checking TypeID 主材, so any node with that
            // type must be a MaterialEntity or the cast result is null and throws.
            this.NoTaxMaterialUllageFee = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "甲供").Sum(p => (p as MaterialEntity).TotalMarketPrice * (p as MaterialEntity).UllageRate / 100), this.TotalPriceDigit);
            this.NoTaxMaterialUllageFeeB = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "乙供").Sum(p => (p as MaterialEntity).TotalMarketPrice * (p as MaterialEntity).UllageRate / 100), this.TotalPriceDigit);
            // At this point the no-tax figures are raw market totals. Wastage, and optionally
            // transport and custody, are added further down.
            this.NoTaxMaterialFee = childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "甲供").Sum(p => (p as MaterialEntity).TotalMarketPrice);
            this.NoTaxMaterialFeeB = childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "乙供").Sum(p => (p as MaterialEntity).TotalMarketPrice);
            // Any provider other than 甲供 counts as 乙供 in the A/B split, including a blank
            // provider. The no-tax figures instead test for 乙供 exactly, so an unmarked no-tax
            // material falls into neither no-tax bucket.
            this.MaterialUllageFeeA = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider == "甲供").Sum(p => (p as MaterialEntity).TotalMarketPrice * (p as MaterialEntity).UllageRate / 100), this.TotalPriceDigit);
            // MaterialFeeA starts as the raw 甲供 market total and is grossed up once transport and
            // custody are known.
            this.MaterialFeeA = childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider == "甲供").Sum(p => (p as MaterialEntity).TotalMarketPrice);
            this.MaterialUllageFeeB = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider != "甲供").Sum(p => (p as MaterialEntity).TotalMarketPrice * (p as MaterialEntity).UllageRate / 100), this.TotalPriceDigit);
            this.MaterialFeeB = childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider != "甲供").Sum(p => (p as MaterialEntity).TotalMarketPrice);

            // When transport includes wastage, the base is grossed up by the wastage rate. For
            // example, 10000 with UllageRate 2 and MaterialTransportRate 3 gives 10000 × 102/100 ×
            // 3/100 = 306.
            if (prj.BaseInfo.TransportIncludeUllage)
            {
                this.TranPortFeeA = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider == "甲供" && (p as MaterialEntity).IsTranPort).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * (100 + (p as MaterialEntity).UllageRate) / 100 * prj.BaseInfo.MaterialTransportRate / 100), this.TotalPriceDigit);
                this.TranPortFeeB = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider != "甲供" && (p as MaterialEntity).IsTranPort).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * (100 + (p as MaterialEntity).UllageRate) / 100 * prj.BaseInfo.MaterialTransportRate / 100), this.TotalPriceDigit);
                // The no-tax transport figures use the same formula, limited to 不计税 materials,
                // with the B figure matching 乙供 exactly.
                this.NoTaxTranPortFee = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "甲供" && (p as MaterialEntity).IsTranPort).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * (100 + (p as MaterialEntity).UllageRate) / 100 * prj.BaseInfo.MaterialTransportRate / 100), this.TotalPriceDigit);
                this.NoTaxTranPortFeeB = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "乙供" && (p as MaterialEntity).IsTranPort).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * (100 + (p as MaterialEntity).UllageRate) / 100 * prj.BaseInfo.MaterialTransportRate / 100), this.TotalPriceDigit);
            }
            else
            {
                // Without the wastage gross-up, 10000 at MaterialTransportRate 3 gives 300.
                this.TranPortFeeA = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider == "甲供" && (p as MaterialEntity).IsTranPort).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * prj.BaseInfo.MaterialTransportRate / 100), this.TotalPriceDigit);
                this.TranPortFeeB = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider != "甲供" && (p as MaterialEntity).IsTranPort).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * prj.BaseInfo.MaterialTransportRate / 100), this.TotalPriceDigit);
                this.NoTaxTranPortFee = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "甲供" && (p as MaterialEntity).IsTranPort).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * prj.BaseInfo.MaterialTransportRate / 100), this.TotalPriceDigit);
                this.NoTaxTranPortFeeB = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "乙供" && (p as MaterialEntity).IsTranPort).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * prj.BaseInfo.MaterialTransportRate / 100), this.TotalPriceDigit);
            }
            // The total adds the two rounded parts. Example: 306 + 120 = 426.
            this.TranPortFee = this.TranPortFeeA + this.TranPortFeeB;

            // Custody fees never include wastage; they are WithTaxTotalMarketPrice times
            // MaterialCustodyRate percent.
            this.MaterialCustodyFeeA = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider == "甲供" && (p as MaterialEntity).IsCalculateCustodyFee).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * prj.BaseInfo.MaterialCustodyRate / 100), this.TotalPriceDigit);
            this.MaterialCustodyFeeB = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).Provider != "甲供" && (p as MaterialEntity).IsCalculateCustodyFee).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * prj.BaseInfo.MaterialCustodyRate / 100), this.TotalPriceDigit);
            this.NoTaxMaterialCustodyFee = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "甲供" && (p as MaterialEntity).IsCalculateCustodyFee).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * prj.BaseInfo.MaterialCustodyRate / 100), this.TotalPriceDigit);
            this.NoTaxMaterialCustodyFeeB = NumberExtend.RoundAs(childQuantitys.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL && (p as MaterialEntity).IsTax == "不计税" && (p as MaterialEntity).Provider == "乙供" && (p as MaterialEntity).IsCalculateCustodyFee).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * prj.BaseInfo.MaterialCustodyRate / 100), this.TotalPriceDigit);
            this.MaterialCustodyFee = this.MaterialCustodyFeeA + this.MaterialCustodyFeeB;

            // From here on MaterialFeeA/B mean price plus wastage plus transport plus custody. The
            // wastage, transport and custody parts are still stored separately, so do not add them
            // again downstream.
            this.MaterialFeeA = this.MaterialFeeA + this.MaterialUllageFeeA + this.TranPortFeeA + this.MaterialCustodyFeeA;
            this.MaterialFeeB = this.MaterialFeeB + this.MaterialUllageFeeB + this.TranPortFeeB + this.MaterialCustodyFeeB;
            this.MaterialUllageFee = this.MaterialUllageFeeA + this.MaterialUllageFeeB;
            // Example: 甲供 10000, wastage 200, transport 306 and custody 100 give a MaterialFeeA of
            // 10606, and MaterialFee adds MaterialFeeB to that.
            this.MaterialFee = this.MaterialFeeA + this.MaterialFeeB;

            // The no-tax totals always include wastage; transport and custody are added only when
            // IsNoTaxIncludeTransport is set.
            if (prj.BaseInfo.IsNoTaxIncludeTransport)
            {
                this.NoTaxMaterialFee = this.NoTaxMaterialFee + this.NoTaxMaterialUllageFee + this.NoTaxTranPortFee + this.NoTaxMaterialCustodyFee;
                this.NoTaxMaterialFeeB = this.NoTaxMaterialFeeB + this.NoTaxMaterialUllageFeeB + this.NoTaxTranPortFeeB + this.NoTaxMaterialCustodyFeeB;
            }
            else
            {
                this.NoTaxMaterialFee = this.NoTaxMaterialFee + this.NoTaxMaterialUllageFee;
                this.NoTaxMaterialFeeB = this.NoTaxMaterialFeeB + this.NoTaxMaterialUllageFeeB;
            }


            // The safekeeping fee applies only to 甲供 materials flagged IsSafeKeepingFee; the
            // project flag decides whether the wastage gross-up applies.
            if (prj.BaseInfo.SafekeepingFeeIncludeUllage)
            {
                this.MaterialSafekeepingFee = NumberExtend.RoundAs(childQuantitys.Where(p => (p.TypeID == DefineEnum.QuantityType.MATERIAL) && (p as MaterialEntity).Provider == "甲供" && (p as MaterialEntity).IsSafeKeepingFee).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * (100 + (p as MaterialEntity).UllageRate) / 100 * prj.BaseInfo.MaterialSafekeepingRate / 100), this.TotalPriceDigit);
            }
            else
            {
                // Without the wastage gross-up, 10000 at MaterialSafekeepingRate 0.5 gives 50.
                this.MaterialSafekeepingFee = NumberExtend.RoundAs(childQuantitys.Where(p => (p.TypeID == DefineEnum.QuantityType.MATERIAL) && (p as MaterialEntity).Provider == "甲供" && (p as MaterialEntity).IsSafeKeepingFee).Sum(p => (p as MaterialEntity).WithTaxTotalMarketPrice * prj.BaseInfo.MaterialSafekeepingRate / 100), this.TotalPriceDigit);
            }
            // These equipment figures test direct children by class (EquipmentEntity), not by
            // TypeID.
            this.EquipmentTransportMixFeeB = NumberExtend.RoundAs(this.Children.Where(p => p is EquipmentEntity && (p as EquipmentEntity).Provider != "甲供").Sum(p => (p as EquipmentEntity).TotalMarketPrice * (p as EquipmentEntity).EquipmentTransportMixRate / 100), this.TotalPriceDigit);
            this.EquipmentTransportMixFeeA = NumberExtend.RoundAs(this.Children.Where(p => p is EquipmentEntity && (p as EquipmentEntity).Provider == "甲供").Sum(p => (p as EquipmentEntity).TotalMarketPrice * (p as EquipmentEntity).EquipmentTransportMixRate / 100), this.TotalPriceDigit);
            // Equipment original price includes its own transport-and-miscellaneous fee, so
            // EquipmentFee already contains EquipmentTransportMixFee.
            this.EquipmentFeeB = this.Children.Where(p => p is EquipmentEntity && (p as EquipmentEntity).Provider != "甲供").Sum(p => (p as EquipmentEntity).TotalMarketPrice) + this.EquipmentTransportMixFeeB;
            this.EquipmentFeeA = this.Children.Where(p => p is EquipmentEntity && (p as EquipmentEntity).Provider == "甲供").Sum(p => (p as EquipmentEntity).TotalMarketPrice) + this.EquipmentTransportMixFeeA;
            this.EquipmentTransportMixFee = this.EquipmentTransportMixFeeB + this.EquipmentTransportMixFeeA;
            this.EquipmentFee = this.EquipmentFeeB + this.EquipmentFeeA;
            // The equipment safekeeping fee reads childQuantitys with TypeID 设备, unlike the other
            // equipment figures above, which read direct children by class.
            this.EquipmentSafekeepingFee = NumberExtend.RoundAs(childQuantitys.Where(p => (p.TypeID == DefineEnum.QuantityType.EQUIPMENT) && (p as EquipmentEntity).Provider == "甲供" && (p as EquipmentEntity).IsSafeKeepingFee).Sum(p => (p as EquipmentEntity).TotalMarketPrice * prj.BaseInfo.EquipmentSafekeepingRate / 100), this.TotalPriceDigit);
            // On this path TotalSingleFee is only the direct SingleFeeEntity children, with no
            // OrderID deduction.
            this.TotalSingleFee = this.Children.Where(p => p is SingleFeeEntity).Sum(p => (p as SingleFeeEntity).TotalSingleFee);
            // The market total is ration base plus raw material and equipment market prices plus
            // standalone fees. It leaves out wastage, transport and custody, unlike MaterialFee.
            this.TotalMarketPrice = this.RationBaseFee;
            this.TotalMarketPrice = this.TotalMarketPrice + this.Children.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL).Sum(p => (p as MaterialEntity).TotalMarketPrice);
            this.TotalMarketPrice = this.TotalMarketPrice + this.Children.Where(p => p is EquipmentEntity).Sum(p => (p as EquipmentEntity).TotalMarketPrice);
            this.TotalMarketPrice = this.TotalMarketPrice + this.TotalSingleFee;
            // This holds the material part of TotalMarketPrice on its own, and MaterialMarketFee
            // divides it by Amount.
            this.TotalMaterialMarketFee = this.Children.Where(p => p.TypeID == DefineEnum.QuantityType.MATERIAL).Sum(p => (p as MaterialEntity).TotalMarketPrice);
            this.TotalEquipmentMarketFee = this.Children.Where(p => p.TypeID == DefineEnum.QuantityType.EQUIPMENT).Sum(p => (p as EquipmentEntity).TotalMarketPrice);
        }

        /// <summary>
        /// 电力拆除取费方式计算
        /// </summary>
        /// <param name="prj"></param>
        public void CalculateBackout(ProjectEntity prj)
        {
            // Every roll-up figure is cleared first so that values from an earlier non-demolition
            // calculation cannot linger on this node.
            this.LaborFee = 0;
            this.StuffFee = 0;
            this.MachineFee = 0;
            this.RationBaseFee = 0;
            this.RationDiffFee = 0;
            this.LaborDiffFee = 0;
            this.StuffDiffFee = 0;
            this.MachineDiffFee = 0;
            this.RationDiffTaxFee = 0;
            this.LaborDiffTaxFee = 0;
            this.StuffDiffTaxFee = 0;
            this.MachineDiffTaxFee = 0;
            this.NoTaxMaterialUllageFee = 0;
            this.NoTaxMaterialFee = 0;
            this.NoTaxMaterialUllageFeeB = 0;
            this.NoTaxMaterialFeeB = 0;
            this.MaterialUllageFeeA = 0;
            this.MaterialFeeA = 0;
            this.MaterialUllageFeeB = 0;
            this.MaterialFeeB = 0;
            this.MaterialUllageFee = 0;
            this.MaterialFee = 0;
            this.TranPortFeeA = 0;
            this.TranPortFeeB = 0;
            this.TranPortFee = 0;
            this.MaterialCustodyFeeA = 0;
            this.MaterialCustodyFeeB = 0;
            this.MaterialCustodyFee = 0;
            this.EquipmentTransportMixFeeB = 0;
            this.EquipmentTransportMixFeeA = 0;
            this.EquipmentTransportMixFee = 0;
            this.EquipmentFeeB = 0;
            this.EquipmentFeeA = 0;
            this.EquipmentFee = 0;
            this.MaterialSafekeepingFee = 0;
            this.EquipmentSafekeepingFee = 0;
            this.TotalSingleFee = 0;
            this.TotalMarketPrice = 0;
            this.TotalMaterialMarketFee = 0;
            this.TotalEquipmentMarketFee = 0;

            this.LaborFee = this.Children.Where(p => p is RationEntity).Sum(p => (p as RationEntity).TotalLaborFee);
            // In demolition pricing the ration base is labour only, so material and machine costs
            // from the rations are ignored.
            this.RationBaseFee = this.LaborFee;

            decimal laborRate = 0;
            // The building labour rate is chosen by catalog name containing 建筑工程, not by
            // speciality type as in CalculateSum.
            if (this.GetCatalogName().Contains("建筑工程"))
            {
                laborRate = prj.RateAdjustType.BuildLabor;
            }
            else
            {
                // A node with no leaf-catalog ancestor keeps a labour rate of 0, so both its
                // differences come out 0.
                if (this.GetLastCatalogParent() != null)
                    laborRate = prj.RateAdjustType.InstallLabor;
            }

            // Example: LaborFee 2000 at rate 10 gives 200.00, and at TaxRate 9 the tax-inclusive
            // figure below is 218.00.
            this.LaborDiffFee = NumberExtend.RoundAs(this.LaborFee * laborRate / 100, this.TotalPriceDigit);
            this.RationDiffFee = this.LaborDiffFee;

            // Unlike CalculateSum, tax is applied to the unrounded labour difference, which can
            // differ from LaborDiffFee grossed up by a cent.
            this.LaborDiffTaxFee = NumberExtend.RoundAs(this.LaborFee * laborRate / 100 * (1 + prj.BaseInfo.TaxRate / 100), this.TotalPriceDigit);
            this.RationDiffTaxFee = this.LaborDiffTaxFee;

            // TotalMarketPrice, RationBaseFee and LaborFee all end as the labour total; TotalPrice
            // is not touched here.
            this.TotalMarketPrice = this.RationBaseFee;
        }

        /// <summary>
        /// 获取目录的安装和设备类别，根据类别计算价差
        /// </summary>
        public RateAdjustEntity GetMaterialMachinRateAjust(ProjectEntity prj, string specialityType)
        {
            // Uses the same lookup as CalculateSum, but with the speciality passed in. It returns
            // null rather than zero rates when no item matches.
            RateAdjustEntity rateEntity = null;
            if (prj.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                rateEntity = prj.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == specialityType && p.ProjectType == this.GetCatalogTypeName());
            }
            else
            {
                rateEntity = prj.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == specialityType);
            }

            return rateEntity;
        }

        /// <summary>
        /// 取价差类型人工费率
        /// </summary>
        public decimal GetLabourRate(ProjectEntity prj)
        {
            // Chooses the labour rate with the same branches as CalculateSum. It returns 0 for a
            // power-project node with no leaf-catalog ancestor.
            decimal labourRate = 0;
            if (prj.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                if (this.GetLastCatalogParent() != null && this.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BUILD)
                {
                    labourRate = prj.RateAdjustType.BuildLabor;
                }
                else
                    if (this.GetLastCatalogParent() != null)
                    {
                        labourRate = prj.RateAdjustType.InstallLabor;
                    }
            }
            else
            {
                if (prj.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                {
                    labourRate = prj.RateAdjustType.InstallLabor;
                }
                else
                    if (this.GetLastCatalogParent() != null && this.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BUILD)
                    {
                        labourRate = prj.RateAdjustType.BuildLabor;
                    }
                    else
                        if (this.GetLastCatalogParent() != null && this.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BACKOUT)
                        {
                            labourRate = prj.RateAdjustType.BackoutLabor;
                        }
                        else
                        {
                            labourRate = prj.RateAdjustType.InstallLabor;
                        }
            }
            return labourRate;
        }


        /// <summary>
        /// 计算普工、技工合计
        /// </summary>
        private void GetTotalLabourDays()
        {
            // Only leaf catalogs recount labour days; the unit amount of each labour resource is
            // multiplied by the parent ration's quantity. For example, 0.5 days × 20 units = 10.
            if (this.IsLastCatalog())
            {
                List<QuantityBaseEntity> child = null;
                // Only direct ration children are counted.
                child = this.Children.Where(p => p.TypeID == DefineEnum.QuantityType.RATION).ToList();
                decimal totalCommonDays = 0;//普工合计
                decimal totalTechnoDays = 0;//技工合计
                List<LSMEntity> lsmList;
                foreach (QuantityBaseEntity quantity in child)
                {
                    lsmList = (quantity as RationEntity).LsmList;
                    // LsmList is dereferenced before the count check, so each ration child must
                    // have a non-null list.
                    if (lsmList.Count > 0)
                    {
                        totalCommonDays = totalCommonDays + lsmList.Where(p => p.Name == "普通工").Sum(p => p.Amount * p.RationParent.Amount);
                        totalTechnoDays = totalTechnoDays + lsmList.Where(p => p.Name == "技术工").Sum(p => p.Amount * p.RationParent.Amount);
                    }
                }
                this.TotalCommonDays = totalCommonDays;
                this.TechnoDays = totalTechnoDays;
            }
        }


        /// <summary>
        /// Pushes the fee table ID down through the whole catalog subtree; non-catalog children
        /// keep their own.
        /// </summary>
        public bool SetCatalogFeeID(string feeID)
        {
            this.FeeTableID = feeID;
            foreach (QuantityBaseEntity entity in this.Children)
            {
                if (entity is CatalogEntity)
                {
                    (entity as CatalogEntity).SetCatalogFeeID(feeID);
                }
            }

            return true;
        }

        public void SetItemStatusCode(string strCode)
        {
            // Nodes that are not plain catalogs, such as components, neither get a code nor pass
            // one down.
            if (this.TypeID != DefineEnum.QuantityType.CATALOG)
                return;
            // Codes are padded with zeros to 9 characters. Child catalogs get the unpadded parent
            // code plus their 1-based position among catalog siblings, so non-catalog children do
            // not shift the numbering.
            this.ItemStatusCode = strCode.PadRight(9, '0');
            // PadRight never shortens, so a code of nine characters or more is stored as given.
            // Example: "01" is stored as "010000000", and its second catalog child is called with
            // "01" plus ChangeIntToString(2).
            int iCount = 0;
            for (int i = 0; i < this.Children.Count; i++)
            {
                QuantityBaseEntity child = this.Children[i];
                if (child.TypeID == DefineEnum.QuantityType.CATALOG)
                {
                    iCount++;
                    (child as CatalogEntity).SetItemStatusCode(strCode + CommonFunctions.ChangeIntToString(iCount));
                }
            }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return this.CloneFields();
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node, or one with no attribute collection, is rejected before anything is
            // read.
            if (null == node || null == node.Attributes)
                return false;
            // LoadCommonData runs first, so any field it sets that is also read below takes the
            // later value.
            this.LoadCommonData(node);
            this.Name = node.GetAttribute("名称");
            this.TypeName = node.GetAttribute("类别");
            // SpecialityType is derived from the stored category text; unknown text maps to 无.
            this.SpecialityType = this.GetSpecialityType(this.TypeName);
            // TypeID is forced to CATALOG, whatever the common data held.
            this.TypeID = DefineEnum.QuantityType.CATALOG;
            this.Code = node.GetAttribute("编号");
            this.Unit = node.GetAttribute("单位");
            this.Editable = StringExtend.ToBool(node.GetAttribute("可编辑"));
            this.Custom = StringExtend.ToBool(node.GetAttribute("自定义"));
            this.IsInstallCalculateFee = StringExtend.ToBool(node.GetAttribute("安装是否计费额"));
            this.IsEquipmentCalculateFee = StringExtend.ToBool(node.GetAttribute("设备是否计费额"));
            this.IsDifferenceCalculateFee = StringExtend.ToBool(node.GetAttribute("价差是否计费额"));
            this.IsInstallCalculateRatio = StringExtend.ToBool(node.GetAttribute("安装是否计算费率"));
            this.IsEquipmentCalculateRatio = StringExtend.ToBool(node.GetAttribute("设备是否计算费率"));
            this.IsDifferenceCalculateRatio = StringExtend.ToBool(node.GetAttribute("价差是否计算费率"));
            this.BackoutBaseFee = node.GetAttribute("拆除取费基数");
            this.BackoutRate = StringExtend.ToDecimal(node.GetAttribute("拆除费率"));
            this.FeeTableID = node.GetAttribute("取费表ID");
            // Amount comes from 指标数量 and is the divisor in every unit-price property.
            this.Amount = StringExtend.ToDecimal(node.GetAttribute("指标数量"));
            this.AllowEdit = StringExtend.ToBool(node.GetAttribute("是否允许编辑"));
            this.AllowAddChild = StringExtend.ToBool(node.GetAttribute("是否允许添加子级"));
            this.SafeFee = StringExtend.ToDecimal(node.GetAttribute("安全文明施工费"));
            this.TypicalCatalogType = node.GetAttribute("典型造价所属项目类型");
            // A node holds either child catalogs or quantity items; when any CATALOG_ITEM exists,
            // QUANTITY_ITEM children are never read.
            List<XmlNodeExtend> catalogNodes = node.GetChildrenByName("CATALOG_ITEM");
            if (catalogNodes.Count > 0)
            {
                foreach (XmlNodeExtend catalogNode in catalogNodes)
                {
                    // Each child catalog is made through QuantityFactory with this node's Project
                    // and loads its own subtree recursively.
                    CatalogEntity catalog = QuantityFactory.GetInstance(DefineEnum.QuantityType.CATALOG, this.Project) as CatalogEntity;
                    // A child that fails to load is dropped silently, and loading of its siblings
                    // continues.
                    if (catalog.LoadXmlStorage(catalogNode))
                    {
                        this.Children.Add(catalog);
                        catalog.Parent = this;
                    }
                }
            }
            else
            {
                foreach (XmlNodeExtend quantityNode in node.GetChildrenByName("QUANTITY_ITEM"))
                {
                    // Quantity items without attributes are skipped, as are annotation items and
                    // unrecognised categories, since quantity stays null.
                    if (quantityNode.Attributes == null || quantityNode.Attributes.Count == 0)
                        continue;
                    QuantityBaseEntity quantity = null;
                    // The 类别 text picks the kind of entity. If the factory returns another type,
                    // the as-cast gives null and the item is skipped like an unknown category.
                    if (quantityNode.GetAttribute("类别").Equals("清单"))
                    {
                        quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.BILL, this.Project) as BillEntity;
                    }
                    else
                        if (quantityNode.GetAttribute("类别").Equals("组件"))
                        {
                            quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.COMBINATION, this.Project) as CombinationEntity;
                        }
                        else
                            if (quantityNode.GetAttribute("类别").Equals("定额"))
                            {
                                quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.RATION, this.Project) as RationEntity;
                            }
                            else
                                if (quantityNode.GetAttribute("类别").Equals("主材"))
                                {
                                    quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, this.Project) as MaterialEntity;
                                }
                                else
                                    if (quantityNode.GetAttribute("类别").Equals("设备"))
                                    {
                                        quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.EQUIPMENT, this.Project) as EquipmentEntity;
                                    }
                                    else
                                        if (quantityNode.GetAttribute("类别").Equals("配合比"))
                                        {
                                            quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.MIXTURERATIO, this.Project) as MixtureRatioEntity;
                                        }
                                        else
                                            if (quantityNode.GetAttribute("类别").Equals("注释"))
                                            {
                                                continue;
                                            }
                                            else
                                                if (quantityNode.GetAttribute("类别").Equals("独立费"))
                                                {
                                                    quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.SINGLEFEE, this.Project) as SingleFeeEntity;
                                                }
                                                else
                                                    if (quantityNode.GetAttribute("类别").Equals("项目清单"))
                                                    {
                                                        quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.ITEMBILL, this.Project) as ItemBillEntity;
                                                    }
                    // A child is attached only after it loads successfully, and its Parent is set
                    // after it is added.
                    if (quantity != null && quantity.LoadXmlStorage(quantityNode))
                    {
                        this.Children.Add(quantity);
                        quantity.Parent = this;
                    }
                }
            }
            // Returns true even when some children were skipped.
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            this.SaveComminData(node);
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("类别", this.TypeName);
            node.SetAttribute("编号", this.Code);
            // Booleans and decimals are written with ToString; on load they are read back through
            // StringExtend.ToBool and ToDecimal.
            node.SetAttribute("可编辑", this.Editable.ToString());
            node.SetAttribute("自定义", this.Custom.ToString());
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("安装是否计费额", this.IsInstallCalculateFee.ToString());
            node.SetAttribute("设备是否计费额", this.IsEquipmentCalculateFee.ToString());
            node.SetAttribute("价差是否计费额", this.IsDifferenceCalculateFee.ToString());
            node.SetAttribute("安装是否计算费率", this.IsInstallCalculateRatio.ToString());
            node.SetAttribute("设备是否计算费率", this.IsEquipmentCalculateRatio.ToString());
            node.SetAttribute("价差是否计算费率", this.IsDifferenceCalculateRatio.ToString());
            node.SetAttribute("拆除取费基数", this.BackoutBaseFee);
            node.SetAttribute("拆除费率", this.BackoutRate.ToString());
            node.SetAttribute("取费表ID", this.FeeTableID);
            node.SetAttribute("指标数量", this.Amount.ToString());
            // The fee totals are written for readers of the file only; LoadXmlStorage does not
            // read them back, so they are recomputed after loading.
            node.SetAttribute("合计设备费", this.EquipmentFee.ToString());
            node.SetAttribute("合计主材费", this.MaterialFee.ToString());
            node.SetAttribute("合计人工费", this.LaborFee.ToString());
            node.SetAttribute("合计辅材费", this.StuffFee.ToString());
            node.SetAttribute("合计机械费", this.MachineFee.ToString());
            node.SetAttribute("定额合计", this.RationBaseFee.ToString());
            node.SetAttribute("价差合计", this.RationDiffFee.ToString());
            node.SetAttribute("是否允许编辑", this.AllowEdit.ToString());
            node.SetAttribute("是否允许添加子级", this.AllowAddChild.ToString());
            node.SetAttribute("安全文明施工费", this.SafeFee.ToString());
            node.SetAttribute("典型造价所属项目类型", this.TypicalCatalogType);
            if (this.Children.Count > 0)
            {
                foreach (QuantityBaseEntity quantity in this.Children)
                {
                    // Every child, catalog or not, is saved into a new element of its own, which
                    // is added only after the child saves successfully.
                    XmlNodeExtend newNode = new XmlNodeExtend();
                    // Catalogs and 分部工程 nodes are written as CATALOG_ITEM, and on loading every
                    // CATALOG_ITEM becomes a catalog.
                    if (quantity.TypeID == DefineEnum.QuantityType.CATALOG || quantity.TypeID == DefineEnum.QuantityType.CATALOG)
                    {
                        newNode.Name = "CATALOG_ITEM";
                    }
                    else
                    {
                        newNode.Name = "QUANTITY_ITEM";
                    }
                    // Saving stops at the first child that fails, and returns false with the node
                    // partly filled.
                    if (!quantity.SaveXmlStorage(newNode))
                        return false;
                    node.AddChild(newNode);
                }
            }
            return true;
        }

        private DefineEnum.SpecialityType GetSpecialityType(string strType)
        {
            // Matching is exact, so any other text, extra spaces included, gives UNKNOW_TYPE. The
            // COMBINATION specialities are never produced here, so a freshly loaded catalog meets
            // Calculate's roll-up test only through its other terms.
            if (strType == "建筑")
            {
                return DefineEnum.SpecialityType.BUILD;
            }
            else
                if (strType == "安装")
                {
                    return DefineEnum.SpecialityType.INSTALL;
                }
                else
                    if (strType == "拆除")
                    {
                        return DefineEnum.SpecialityType.BACKOUT;
                    }
                    else
                        if (strType == "架空")
                        {
                            return DefineEnum.SpecialityType.OVERHEADLINES;
                        }
                        else
                            if (strType == "电缆")
                            {
                                return DefineEnum.SpecialityType.CABLES;
                            }
                            else
                                if (strType == "检修")
                                {
                                    return DefineEnum.SpecialityType.MAIN;
                                }
            return DefineEnum.SpecialityType.UNKNOW_TYPE;
        }
        #endregion

    }

}
