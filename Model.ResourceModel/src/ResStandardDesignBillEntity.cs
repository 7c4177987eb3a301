/*
 * Models one bill item of a standard design. After loading it keeps its XML node and parses the
 * child quantities, work contents, characteristics, earthwork rows, calc rule and comment only on
 * first access, then discards them again after saving. Prices come from a string-keyed indexer
 * that sums ration, material, equipment and single-fee children by symbol. CalcCollectFee clones
 * the catalog's fee table and evaluates each row's postfix formula, resolving each name against
 * the table first, then the indexer, then as a number. It takes the 合计 row, or else the last row,
 * as the base cost, fills the summary fields and asks the parent to roll up.
 */
using System;
using System.Collections;
using System.Linq; 
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseData.CymerioException;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ResourceModel
{
    /// <summary>
    /// 设计信息层次结构信息的标准设计汇总单实体类
    /// </summary>
    public class ResStandardDesignBillEntity : ResQuantityBaseEntity
    {
        /// <summary>
        /// true表示该汇总单是由组合键拆分而出
        /// </summary>
        public bool IsCombination;
        /// <summary>
        /// 工作内容
        /// </summary>
        private List<ResBillWorkContentEntity> m_billWorkContentList = new List<ResBillWorkContentEntity>();
        /// <summary>
        /// 工程特征
        /// </summary>
        private List<ResBillCharacterItemEntity> m_billCharacterItemList = new List<ResBillCharacterItemEntity>();
        /// <summary>
        /// 土石方表
        /// </summary>
        private List<ResEarthWorkQuantityEntity> m_earthworkList = new List<ResEarthWorkQuantityEntity>();
        /// <summary>
        /// 计算规则
        /// </summary>
        private string m_calcRule = "";
        /// <summary>
        /// 备注信息
        /// </summary>
        private string m_comment = "";
        /// <summary>
        /// 该实体是否已经加载过子元素
        /// </summary>
        private bool bInit = false;

        /// <summary>
        /// 公式价格
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        public decimal? this[string symbol, TerrainType type = TerrainType.PLAIN]
        {
            // Maps a formula symbol to one of the four fee helpers and passes the terrain only to
            // ration fees. Keys marked 兼容 are aliases that reach the same calculation. Any
            // unlisted symbol yields null, and GetOperand relies on that null to fall through to
            // numeric parsing of the term.
            get
            {
                switch (symbol)
                {
                    case "定额费":
                        return GetRationFee("定额费", type);
                    case "定额人工":
                        return GetRationFee("定额人工", type);
                    case "定额材料":
                        return GetRationFee("定额材料", type);
                    case "定额机械":
                        return GetRationFee("定额机械", type);
                    case "主材费":
                        return GetMaterialFee("主材费");
                    case "甲供主材":
                        return GetMaterialFee("甲供主材");
                    case "乙供主材":
                        return GetMaterialFee("乙供主材");
                    case "甲供主材损耗":
                        return GetMaterialFee("甲供主材损耗");
                    case "乙供主材损耗":
                        return GetMaterialFee("乙供主材损耗");
                    case "不计税主材":
                        return GetMaterialFee("不计税主材");
                    case "不计税主材损耗":
                        return GetMaterialFee("不计税主材损耗");
                    // These two alias keys go to GetMaterialFee under their own names, where they
                    // share a case with 不计税主材 and 不计税主材损耗.
                    case "不计税甲供主材":  //兼容
                        return GetMaterialFee("不计税甲供主材");
                    case "不计税甲供主材损耗":  //兼容
                        return GetMaterialFee("不计税甲供主材损耗");
                    case "不计税乙供主材":
                        return GetMaterialFee("不计税乙供主材");
                    case "不计税乙供主材损耗":
                        return GetMaterialFee("不计税乙供主材损耗");
                    case "设备费":
                        return GetEquipmentFee("设备费");
                    case "甲供设备":
                        return GetEquipmentFee("甲供设备");
                    case "乙供设备":
                        return GetEquipmentFee("乙供设备");
                    case "甲供设备运杂费":
                        return GetEquipmentFee("甲供设备运杂费");
                    case "乙供设备运杂费":
                        return GetEquipmentFee("乙供设备运杂费");
                    case "定额价差":
                        return GetRationFee("定额价差", type);
                    case "定额人工价差":
                        return GetRationFee("定额人工价差", type);
                    case "定额材料价差":
                        return GetRationFee("定额材料价差", type);
                    case "定额机械价差":
                        return GetRationFee("定额机械价差", type);
                    case "定额含税价差":
                        return GetRationFee("定额含税价差", type);
                    case "定额人工含税价差":
                        return GetRationFee("定额人工含税价差", type);
                    case "定额材料含税价差":
                        return GetRationFee("定额材料含税价差", type);
                    case "定额机械含税价差":
                        return GetRationFee("定额机械含税价差", type);
                    case "独立费":
                        return GetCommonFee("独立费");
                    case "配送费":
                        return GetMaterialFee("配送费");
                    // Both spellings call the helper with the 主材 key, so the 材料 alias text never
                    // reaches GetMaterialFee from here.
                    case "甲供主材配送费":
                    case "甲供材料配送费":  //兼容
                        return GetMaterialFee("甲供主材配送费");
                    case "乙供主材配送费":
                    case "乙供材料配送费":  //兼容
                        return GetMaterialFee("乙供主材配送费");
                    case "采保费":
                        return GetMaterialFee("采保费");
                    case "甲供主材采保费":
                    case "甲供材料采保费":  //兼容
                        return GetMaterialFee("甲供主材采保费");
                    case "乙供主材采保费":
                    case "乙供材料采保费":  //兼容
                        return GetMaterialFee("乙供主材采保费");
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// 获得定额费
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private decimal? GetRationFee(string code, TerrainType type)
        {
            // Filters the lazily loaded children down to ration quantities. The query is deferred,
            // so each Count or Sum below enumerates the child list again.
            IEnumerable<ResRationQuantityEntity> lst = from p in GetEnumerator()
                                                       where p is ResRationQuantityEntity
                                                       select p as ResRationQuantityEntity;
            // With no ration children every code returns 0 rather than null, even an unknown one.
            // This means ration symbols always resolve when a formula uses them.
            if (lst.Count() == 0) return 0;
            decimal laborRate = 0, stuffRate = 0, machineRate = 0;
            string projectType = "";
            // Rates are looked up for every price-difference code, including the 含税 ones and each
            // recursive call they make. The labour rate depends only on speciality. A speciality
            // other than build or install leaves laborRate at 0 and projectType empty.
            if (code.Contains("价差"))
            {
                if (GetSpecialityType() == SpecialityType.BUILD)
                {
                    laborRate = LibManager.RateAdjustType.BuildLabor;
                    projectType = "建筑";
                }
                else if (GetSpecialityType() == SpecialityType.INSTALL)
                {
                    laborRate = LibManager.RateAdjustType.InstallLabor;
                    projectType = "安装";
                }
                // Material and machine rates come from the first adjustment row that matches both
                // the speciality name and this bill's catalog type. If no row matches, both rates
                // are 0.
                LibRateAdjustEntity tm = LibManager.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == projectType && p.ProjectType == GetCatalogTypeName());
                if (tm != null)
                {
                    stuffRate = tm.StuffRate;
                    machineRate = tm.MachineRate;
                }
                else
                {
                    stuffRate = 0;
                    machineRate = 0;
                }
            }
            decimal? re = 0;

            switch (code)
            {
                case "定额费":
                    // Sums the three parts by recursion, and each part rebuilds lst and the rates
                    // for itself.
                    return GetRationFee("定额人工", type) + GetRationFee("定额材料", type) + GetRationFee("定额机械", type);
                case "定额人工":
                    re = lst.Sum(p => p.TotalLaborFee);
                    // For 架空 and 电缆 catalogs the IsAdd rows are counted once in the plain sum and
                    // again scaled by the terrain coefficient. Example: a labour total of 1000, of
                    // which IsAdd rows are 200, with coefficient 0.2 gives 1000 + 200 × 0.2 =
                    // 1040.
                    if (GetCatalogTypeName() == "架空" ||
                        GetCatalogTypeName() == "电缆")
                    {
                        re += lst.Where(p => p.IsAdd == true).Sum(p => p.TotalLaborFee) * GlobalVariables.TerrainCoefficient[type];
                    }
                    return re;
                case "定额材料":
                    // Material cost gets no terrain surcharge, whatever the catalog type.
                    return lst.Sum(p => p.TotalStuffFee);
                case "定额机械":
                    re = lst.Sum(p => p.TotalMachineFee);
                    if (GetCatalogTypeName() == "架空" ||
                        GetCatalogTypeName() == "电缆")
                    {
                        re += lst.Where(p => p.IsAdd == true).Sum(p => p.TotalMachineFee) * GlobalVariables.TerrainCoefficient[type];
                    }
                    return re;
                case "定额价差":
                    return GetRationFee("定额人工价差", type) + GetRationFee("定额材料价差", type) + GetRationFee("定额机械价差", type);
                case "定额人工价差":
                    // Rates are percentages. Labour of 1040 with laborRate 10 gives 1040 × 10 /
                    // 100 = 104, rounded to TotalPriceDigit.
                    return (GetRationFee("定额人工", type) * laborRate / 100).RoundAs(TotalPriceDigit);
                case "定额材料价差":
                    return (GetRationFee("定额材料", type) * stuffRate / 100).RoundAs(TotalPriceDigit);
                case "定额机械价差":
                    return (GetRationFee("定额机械", type) * machineRate / 100).RoundAs(TotalPriceDigit);
                case "定额含税价差":
                    // Each part is rounded before the three are added, so the total can differ
                    // slightly from rounding the sum once.
                    return GetRationFee("定额人工含税价差", type) + GetRationFee("定额材料含税价差", type) + GetRationFee("定额机械含税价差", type);
                case "定额人工含税价差":
                    // Adds tax on top of the untaxed difference: 104 at a 9 percent tax rate gives
                    // 104 × 1.09 = 113.36 before rounding.
                    return (GetRationFee("定额人工价差", type) * (1 + LibManager.BaseInfo.TaxRate / 100)).RoundAs(TotalPriceDigit);
                case "定额材料含税价差":
                    return (GetRationFee("定额材料价差", type) * (1 + LibManager.BaseInfo.TaxRate / 100)).RoundAs(TotalPriceDigit);
                case "定额机械含税价差":
                    return (GetRationFee("定额机械价差", type) * (1 + LibManager.BaseInfo.TaxRate / 100)).RoundAs(TotalPriceDigit);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获得材料费
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private decimal? GetMaterialFee(string code)
        {
            // re starts at 0 so the additions below begin from a value. A null from any added term
            // would make the whole nullable sum null.
            decimal? re = 0;
            IEnumerable<ResMaterialQuantityEntity> lst = from p in GetEnumerator()
                                                         where p is ResMaterialQuantityEntity
                                                         select p as ResMaterialQuantityEntity;

            switch (code)
            {
                // Split by provider: any item whose Provider is not exactly 甲供 counts on the 乙供
                // side, so the two halves together cover every material child.
                case "主材费":
                    return GetMaterialFee("甲供主材")
                        + GetMaterialFee("乙供主材");
                case "甲供主材":
                    // The 甲供 total is market price plus loss, delivery fee and custody fee.
                    // Example: one item at 1000 with UllageRate 1, IsTranPort set, transport rate
                    // 2 and custody rate 1 gives 1000 + 10 + 20 + 10 = 1040.
                    re = re + lst.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice);
                    re = re + GetMaterialFee("甲供主材损耗");
                    re = re + GetMaterialFee("甲供主材配送费");
                    // This custody term repeats the 甲供主材采保费 calculation inline. The per-item
                    // products are summed and only that sum is rounded.
                    re = re + lst.Where(p => p.Provider == "甲供" && p.IsCalculateCustodyFee)
                            .Sum(p => (p.TotalMarketPrice * LibManager.BaseInfo.MaterialCustodyRate / 100)).RoundAs(TotalPriceDigit);
                    return re;
                case "乙供主材":
                    re = re + lst.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice);
                    re = re + GetMaterialFee("乙供主材损耗");
                    re = re + GetMaterialFee("乙供主材配送费");
                    re = re + lst.Where(p => p.Provider != "甲供" && p.IsCalculateCustodyFee)
                            .Sum(p => (p.TotalMarketPrice * LibManager.BaseInfo.MaterialCustodyRate / 100)).RoundAs(TotalPriceDigit);
                    return re;
                case "甲供主材损耗":
                    // Loss is each item's price times its own UllageRate percent, summed and then
                    // rounded once.
                    return lst.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100).RoundAs(TotalPriceDigit);
                case "乙供主材损耗":
                    return lst.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100).RoundAs(TotalPriceDigit);
                case "不计税主材":
                case "不计税甲供主材":  //兼容
                    // Untaxed material counts only items whose Tax is 不计税 and whose Provider is
                    // exactly 甲供. Delivery and custody fees are not added in this case.
                    re = re + lst.Where(p => p.Tax == "不计税" && p.Provider == "甲供").Sum(p => p.TotalMarketPrice);
                    re = re + GetMaterialFee("不计税主材损耗");
                    return re;
                case "不计税主材损耗":
                case "不计税甲供主材损耗":  //兼容
                    return lst.Where(p => p.Tax == "不计税" && p.Provider == "甲供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100).RoundAs(TotalPriceDigit);
                case "不计税乙供主材":
                    // This case matches Provider equal to 乙供, unlike the 乙供主材 cases above, which
                    // take every provider other than 甲供.
                    re = re + lst.Where(p => p.Tax == "不计税" && p.Provider == "乙供").Sum(p => p.TotalMarketPrice);
                    re = re + GetMaterialFee("不计税乙供主材损耗");
                    return re;
                case "不计税乙供主材损耗":
                    return lst.Where(p => p.Tax == "不计税" && p.Provider == "乙供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100).RoundAs(TotalPriceDigit);
                case "配送费":
                    // The delivery fee applies only to items flagged IsTranPort, at the global
                    // MaterialTransportRate percent.
                    return GetMaterialFee("甲供主材配送费") + GetMaterialFee("乙供主材配送费");
                case "甲供主材配送费":
                case "甲供材料配送费":  //兼容
                    return lst.Where(p => p.Provider == "甲供" && p.IsTranPort).Sum(p => (p.TotalMarketPrice * LibManager.BaseInfo.MaterialTransportRate / 100)).RoundAs(TotalPriceDigit);
                case "乙供主材配送费":
                case "乙供材料配送费":  //兼容
                    return lst.Where(p => p.Provider != "甲供" && p.IsTranPort).Sum(p => (p.TotalMarketPrice * LibManager.BaseInfo.MaterialTransportRate / 100)).RoundAs(TotalPriceDigit);
                case "采保费":
                    return GetMaterialFee("甲供主材采保费") + GetMaterialFee("乙供主材采保费");
                case "甲供主材采保费":
                case "甲供材料采保费":  //兼容
                    // The custody fee uses the global MaterialCustodyRate, and only on items
                    // flagged IsCalculateCustodyFee.
                    return lst.Where(p => p.Provider == "甲供" && p.IsCalculateCustodyFee).
                    Sum(p => (p.TotalMarketPrice * LibManager.BaseInfo.MaterialCustodyRate / 100)).RoundAs(TotalPriceDigit);
                case "乙供主材采保费":
                case "乙供材料采保费":  //兼容
                    return lst.Where(p => p.Provider != "甲供" && p.IsCalculateCustodyFee).
                    Sum(p => (p.TotalMarketPrice * LibManager.BaseInfo.MaterialCustodyRate / 100)).RoundAs(TotalPriceDigit);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获得设备费
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private decimal? GetEquipmentFee(string code)
        {
            // Equipment follows the material pattern: a provider total plus a transport and
            // miscellaneous fee. It has no loss, delivery or custody terms.
            decimal? re = 0;
            IEnumerable<ResEquipmentQuantityEntity> lst = from p in GetEnumerator()
                                                          where p is ResEquipmentQuantityEntity
                                                          select p as ResEquipmentQuantityEntity;
            switch (code)
            {
                case "设备费":
                    return GetEquipmentFee("甲供设备")
                        + GetEquipmentFee("乙供设备");
                case "甲供设备":
                    // Example: a 甲供 item at 5000 with EquipmentTransportMixRate 3 gives 5000 + 150
                    // = 5150.
                    re += lst.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice);
                    re += GetEquipmentFee("甲供设备运杂费");
                    return re;
                case "乙供设备":
                    re += lst.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice);
                    re += GetEquipmentFee("乙供设备运杂费");
                    return re;
                case "甲供设备运杂费":
                    // The rate here is read from each item, not from global settings.
                    return lst.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice * p.EquipmentTransportMixRate / 100).RoundAs(TotalPriceDigit);
                case "乙供设备运杂费":
                    return lst.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice * p.EquipmentTransportMixRate / 100).RoundAs(TotalPriceDigit);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获得独立费
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private decimal? GetCommonFee(string code)
        {
            switch (code)
            {
                case "独立费":
                    // Single fees are taken at market price, with no rate or rounding applied.
                    IEnumerable<ResSingleFeeQuantityEntity> lst = from p in GetEnumerator()
                                                                  where p is ResSingleFeeQuantityEntity
                                                                  select p as ResSingleFeeQuantityEntity;
                    return lst.Sum(p => p.TotalMarketPrice);
                default:
                    return null;
            }
        }
        /// <summary>
        /// 取单个汇总单典型材料表总价
        /// 不考虑管控（平原、高原、丘陵、山地）的系数
        /// </summary>
        /// <returns></returns>
        public decimal GetTypicalCost(TerrainType type = TerrainType.PLAIN)
        {
            // The terrain type only reaches the ration fees that the fee-table formulas use.
            LibCollectFeeEntity compositeFee = GetTypicalCollectFee(type);

            // A null table gives a base cost of 0.
            if (compositeFee != null)
            {
                return compositeFee.Totalprice;
            }
            return 0;
        }

        /// <summary>
        /// 获得用于汇总单的典型材料表
        /// </summary>
        /// <returns></returns>
        public LibCollectFeeEntity GetTypicalCollectFee(TerrainType type = TerrainType.PLAIN)
        {
            // Works on a clone so the library table stays untouched and every call starts fresh.
            // Each row's prices are zeroed before evaluation.
            LibCollectFeeEntity compositeFee = GetBelongCollectFeeEntity().Clone() as LibCollectFeeEntity;

            foreach (LibCollectFeeEntity fee in compositeFee.GetEnumerator())
            {
                fee.Unitprice = 0;
                fee.Totalprice = 0;
            }

            // Only top-level rows are visited here. Nested rows are reached through
            // CalculateFeeItem's recursion, and rows already finished as formula references are
            // skipped.
            foreach (LibCollectFeeEntity p in compositeFee.Children)
            {
                if (p.Status != CalculationStatusEnum.DONE)
                    CalculateFeeItem(p, compositeFee, type);
            }

            bool searchTotal = false;
            if (compositeFee.Children.Count > 0)
            {
                // Scans the flattened row list from the end, so if several rows are named 合计, the
                // last one wins.
                List<LibCollectFeeEntity> rlst = compositeFee.GetEnumerator();
                for (int i = rlst.Count - 1; i >= 0; i--)
                {
                    LibCollectFeeEntity el = rlst[i];
                    //查找典型材料表里的合计行总价
                    if ("合计" == el.Name)
                    {
                        compositeFee.Totalprice = el.Totalprice;
                        searchTotal = true;
                        break;
                    }
                }

                //如果没有合计行，就取の最后一行的合计值为总价，兼容客户自定义的计算单表
                if (!searchTotal)
                {
                    // The fallback reads the last top-level child's total, not the last row of the
                    // flattened list.
                    compositeFee.Totalprice = compositeFee.Children[compositeFee.Children.Count - 1].Totalprice;
                }
            }
            return compositeFee;
        }

        /// <summary>
        /// 递归计算费用项的总价
        /// </summary>
        /// <param name="feeEntity"></param>
        /// <returns></returns>
        /// <remarks>为了让信息集计算时，依次自动计算计算公式内的值是否成功</remarks>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal CalculateFeeItem(LibCollectFeeEntity feeEntity, LibCollectFeeEntity feeTable, TerrainType type)
        {
            // Status drives both caching and cycle detection. DONE returns the stored total, and
            // RUNNING means this row is already on the current evaluation path.
            if (feeEntity.Status == CalculationStatusEnum.DONE)
            {
                return feeEntity.Totalprice;
            }
            else if (feeEntity.Status == CalculationStatusEnum.RUNNING)
            {
                throw new CircularReferenceException("取费表中，出现计算公式循环引用，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);
            }
            // The row is marked RUNNING before its children or formula terms are evaluated. A
            // formula that refers back to this row, directly or through other rows, therefore
            // throws instead of recursing without end.
            feeEntity.Status = CalculationStatusEnum.RUNNING;

            // Fee-table rows round to the configured cost-table digit, not to TotalPriceDigit.
            int CostTableAreaDigit = SystemPathConfig.CostTableDigit; //计算过程精度 

            //如果有下级，则把下级的总价累加起来，作为该feeEntity的总价
            decimal subtotal;
            // Children are always evaluated, even when the parent has its own formula, so their
            // states are DONE before the formula can use them.
            if (feeEntity.Children.Count > 0)
            {
                subtotal = 0;
                foreach (LibCollectFeeEntity childEetry in feeEntity.Children)
                {
                    subtotal += CalculateFeeItem(childEetry, feeTable, type);
                }

                //没有计算公式，则把下级的总价累加起来，作为该feeEntity的总价
                if (StringExtend.IsBlank(feeEntity.Formula))
                {
                    feeEntity.Unitprice = subtotal;
                    // Rate is a percentage of the child sum: children totalling 500 at Rate 100
                    // give 500, and at Rate 50 give 250. Unitprice keeps the unscaled 500.
                    feeEntity.Totalprice = (subtotal * feeEntity.Rate / 100).RoundAs(CostTableAreaDigit);
                    feeEntity.Status = CalculationStatusEnum.DONE;

                    return feeEntity.Totalprice;
                }
            }

            IList<string> termlst = FormulaUtil.TranPostfix(feeEntity.Formula);
            // A postfix list with no terms sets the row to zero and marks it done.
            if (termlst.Count == 0)
            {
                feeEntity.Unitprice = 0;
                feeEntity.Totalprice = 0;
                feeEntity.Status = CalculationStatusEnum.DONE;

                return feeEntity.Totalprice;
            }

            Stack<string> operandStack = new Stack<string>();
            // Standard postfix evaluation: for the terms A B +, A and B are pushed, then the
            // operator pops two operands and pushes the result back as text.
            foreach (string term in termlst)
            {
                if (FormulaUtil.IsOperator(term))
                {
                    // Right is popped before left, which matters for - and /: the terms A B -
                    // compute A - B.
                    decimal right_operand = GetOperand(feeTable, operandStack, type);
                    decimal left_operand = GetOperand(feeTable, operandStack, type);
                    operandStack.Push(FormulaUtil.Operate(left_operand, right_operand, term).ToString());
                }
                else
                {
                    operandStack.Push(term);
                }
            }

            // A valid formula leaves exactly one entry. Leftover entries mean there were more
            // operands than operators.
            if (operandStack.Count != 1)
            {
                throw new InvalidFormulaException("取费表中，计算公式中无效，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);
            }

            // The last entry may still be a name, as in a one-term formula, so it is resolved
            // through GetOperand like any other operand.
            subtotal = GetOperand(feeTable, operandStack, type);
            // Rows flagged for rural networks or for overhead lines contribute zero unless the
            // root module matches. They are still marked DONE with that zero value.
            if (feeEntity.IsRuralPowerNetworkSpecific)  //农网专用
            {
                if (RootEntity.Area != NetworkArea.VILLAGE)
                {
                    subtotal = 0;
                }
            }
            if (feeEntity.IsOverheadLinesSpecific) //架空线路专用
            {
                if (RootEntity.ProfessinalType != ModelProfessionalType.OVERHEADLINES)
                {
                    subtotal = 0;
                }
            }
            // Applies the same Rate percentage as the case without a formula.
            feeEntity.Unitprice = subtotal;
            feeEntity.Totalprice = (feeEntity.Unitprice * feeEntity.Rate / 100).RoundAs(CostTableAreaDigit);
            feeEntity.Status = CalculationStatusEnum.DONE;

            return feeEntity.Totalprice;
        }

        /// <summary>
        /// 根据计算表，算出计算公式的值
        /// </summary>
        /// <param name="feeTable"></param>
        /// <param name="operandStack"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal GetOperand(LibCollectFeeEntity feeTable, Stack<string> operandStack, TerrainType type)
        {
            // An operator that finds too few operands on the stack ends here.
            if (operandStack.Count == 0)
            {
                throw new InvalidFormulaException("取费表中，计算公式中无效，公式：" + feeTable.Formula);
            }

            decimal operand;
            string feeUrl = operandStack.Pop();

            // Names resolve in this order: a row found by the fee table's indexer, then a symbol
            // of this entity's indexer, then a decimal literal. A table row therefore shadows an
            // indexer symbol with the same name.
            if (feeTable[feeUrl] != null)
            {
                LibCollectFeeEntity feeEntity = feeTable[feeUrl];
                // Referenced rows are computed on demand, so a formula may use rows that appear
                // later in the table.
                operand = CalculateFeeItem(feeEntity, feeTable, type);
            }
            else if (this[feeUrl, type] != null)
            {
                // The ?? 0 only satisfies the nullable type, because the null check just above has
                // already passed.
                operand = this[feeUrl, type] ?? 0;
            }
            else if (!decimal.TryParse(feeUrl, out operand))
            {
                // Anything that is not a row, a symbol or a number aborts the whole fee-table
                // calculation.
                throw new InvalidParameterException("取费表中，计算公式中，代号" + feeUrl + "不是有效变量");
            }

            return operand;
        }

        #region IQuanlityTransformObject
        /// <summary>
        /// 计算该实体的价格
        /// </summary>
        /// <returns></returns>
        public override bool CalcCollectFee()
        {
            // Only overhead lines pick a terrain: the sub-module's SubModuleType when the
            // standard-design parent sits under a sub-module, and PLAIN otherwise.
            if (this.RootEntity.ProfessinalType == ModelProfessionalType.OVERHEADLINES)
            {
                if (this.StandarDesignParent != null &&
                    this.StandarDesignParent.Parent != null &&
                    this.StandarDesignParent.Parent is ResSubModuleEntity)
                {
                    ResSubModuleEntity sm = this.StandarDesignParent.Parent as ResSubModuleEntity;
                    TotalCost = GetTypicalCost(sm.SubModuleType);
                }
                else
                {
                    TotalCost = GetTypicalCost(TerrainType.PLAIN);
                }
            }
            else
            {
                TotalCost = GetTypicalCost(TerrainType.PLAIN);
            }

            // Each symbol is recomputed through the indexer, and ?? 0 keeps the fields numeric if
            // a helper yields null.
            EquipmentFee = this["设备费"] ?? 0;
            MaterialFee = this["主材费"] ?? 0;
            DiffTaxFee = this["定额含税价差"] ?? 0;
            LaborFee = this["定额人工"] ?? 0;
            // Module cost is the fee-table base plus equipment: 12000 + 5150 = 17150, rounded to
            // TotalPriceDigit.
            ModuleCost = (TotalCost + EquipmentFee).RoundAs(TotalPriceDigit);
            if (StandarDesignParent != null)
            {
                // Rolls the new figures up only after every field above is set. Calling it earlier
                // would roll up values from the previous run.
                StandarDesignParent.RollUpFee();
            }
            return true;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 汇总单包含的工作内容条目
        /// </summary>
        public List<ResBillWorkContentEntity> BillWorkContentList
        {
            // Reading any of these content properties triggers the one-time load from the stored
            // node. Callers never see an empty list just because loading has not happened yet.
            get
            {
                //如果没有加载该汇总单的下级
                LoadChildrenAsyn();
                return m_billWorkContentList;
            }
            // Setters replace the list without loading. A later first get still runs LoadChildren,
            // which appends to whatever list is set then.
            set { m_billWorkContentList = value; }
        }

        /// <summary>
        /// 汇总单包含的专业名条目
        /// </summary>
        public List<ResBillCharacterItemEntity> BillCharacterItemList
        {
            get
            {
                //如果没有加载该汇总单的下级
                LoadChildrenAsyn();
                return m_billCharacterItemList;
            }
            set { m_billCharacterItemList = value; }
        }

        /// <summary>
        /// 土石方表
        /// </summary>
        public List<ResEarthWorkQuantityEntity> EarthWorkList
        {
            get
            {
                //如果没有加载该汇总单的下级
                LoadChildrenAsyn();
                return m_earthworkList;
            }
            set { m_earthworkList = value; }
        }

        /// <summary>
        /// 汇总单计费规则
        /// </summary>
        public string CalcRule
        {
            get
            {
                //如果没有加载该汇总单的下级
                LoadChildrenAsyn();
                return m_calcRule;
            }
            set { m_calcRule = value; }
        }

        /// <summary>
        /// 编制说明
        /// </summary>
        public string Comment
        {
            get
            {
                LoadChildrenAsyn();
                return m_comment;
            }
            set { m_comment = value; }
        }

        /// <summary>
        /// 材料预算价
        /// </summary>
        private decimal m_totalMertialMarketFee;
        public decimal TotalMertialMarketFee
        {
            get
            {
                // These totals are stored in the backing fields, which CalcQuantity fills. When
                // NeedCalc is set, the getter first runs Calc. The stored value stays unrounded,
                // and only the returned value is rounded to ScaleTotal.
                if (NeedCalc)
                {
                    Calc();
                }
                return m_totalMertialMarketFee.RoundAs(ScaleTotal);
            }
            set { m_totalMertialMarketFee = value; }
        }

        /// <summary>
        /// 设备预算价
        /// </summary>
        private decimal m_totalEquipmentMarketFee;
        public decimal TotalEquipmentMarketFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return m_totalEquipmentMarketFee.RoundAs(ScaleTotal);
            }
            set { m_totalEquipmentMarketFee = value; }
        }

        /// <summary>
        /// 定额工程量总价
        /// </summary>
        private decimal m_totalRationFee;
        public decimal TotalRationFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return m_totalRationFee.RoundAs(ScaleTotal);
            }
            set { m_totalRationFee = value; }
        }

        /// <summary>
        /// 定额工程量人工总价
        /// </summary>
        private decimal m_totalLaborFee;
        public decimal TotalLaborFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return m_totalLaborFee.RoundAs(ScaleTotal);
            }
            set { m_totalLaborFee = value; }
        }

        /// <summary>
        /// 定额工程量机械总价
        /// </summary>
        private decimal m_totalMachineFee;
        public decimal TotalMachineFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return m_totalMachineFee.RoundAs(ScaleTotal);
            }
            set { m_totalMachineFee = value; }
        }

        /// <summary>
        /// 定额工程量材料总价
        /// </summary>
        private decimal m_totalStuffFee;
        public decimal TotalStuffFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return m_totalStuffFee.RoundAs(ScaleTotal);
            }
            set { m_totalStuffFee = value; }
        }

        /// <summary>
        /// 总价（预算\决算金额）
        /// </summary>
        private decimal m_totalBillFee;
        public decimal TotalBillFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return m_totalBillFee.RoundAs(ScaleTotal);
            }
            set { m_totalBillFee = value; }
        }

        /// <summary>
        /// 取费基价
        /// </summary>
        private decimal m_totalCost;
        public decimal TotalCost
        {
            // Unlike the totals above, these summary fields are plain storage. CalcCollectFee and
            // LoadXmlStorage fill them, and reading them never starts a calculation.
            get => m_totalCost;
            set => m_totalCost = value;
        }

        /// <summary>
        /// 设备费
        /// </summary>
        private decimal m_equipmentFee;
        public decimal EquipmentFee
        {
            get => m_equipmentFee;
            set => m_equipmentFee = value;
        }

        /// <summary>
        /// 主材费
        /// </summary>
        private decimal m_materialFee;
        public decimal MaterialFee
        {
            get => m_materialFee;
            set => m_materialFee = value;
        }

        /// <summary>
        /// 定额人工费
        /// </summary>
        private decimal m_laborFee;
        public decimal LaborFee
        {
            get => m_laborFee;
            set => m_laborFee = value;
        }

        /// <summary>
        /// 定额含税价差
        /// </summary>
        private decimal m_diffTaxFee;
        public decimal DiffTaxFee
        {
            get => m_diffTaxFee;
            set => m_diffTaxFee = value;
        }

        /// <summary>
        /// 模块造价
        /// </summary>
        private decimal m_moduleCost;
        public decimal ModuleCost
        {
            get => m_moduleCost;
            set => m_moduleCost = value;
        }

        /// <summary>
        /// 是否改动系数
        /// </summary>
        public bool IsModify
        {
            get
            {
                // True as soon as this bill or any of its descendants has IsChoice cleared.
                return !GetAllChoice(this);
            }
        }

        /// <summary>
        /// 获得项目组装树(LibConsumeEntity)的顶级父类型
        /// </summary>
        /// <returns></returns>
        public ModuleCommonEntity RootEntity
        {
            get
            {
                // Walks up from the standard-design parent while each Parent is a
                // ModuleCommonEntity. It returns null when that parent is null, so callers such as
                // CalcCollectFee and CalculateFeeItem need a non-null parent chain.
                ModuleCommonEntity curItem = StandarDesignParent;
                while (null != curItem && curItem.Parent is ModuleCommonEntity)
                {
                    curItem = curItem.Parent as ModuleCommonEntity;
                }

                return curItem;
            }
        }
        #endregion

        #region 功能方法
        /// <summary>
        /// 判断当前费用项及其所有子节点的使用状态是否都为true
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        private bool GetAllChoice(ResQuantityBaseEntity quantity)
        {
            // Each level checks the IsChoice of the item being visited.
            if (quantity.IsChoice)
            {
                // A false item returns at once without visiting its children, and one false
                // descendant stops the whole walk.
                foreach (ResQuantityBaseEntity item in quantity.Children)
                {
                    if (!GetAllChoice(item))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 取工程量类型的枚举值
        /// </summary>
        /// <returns></returns>
        public override QuantityType GetQuantityType()
        {
            return QuantityType.BILL;
        }

        /// <summary>
        /// 计算实体节点工程量和价格
        /// </summary>
        protected override bool CalcQuantity()
        {
            //计算直接下级的总价
            CalcResult calcResult = CalcChildrenQuantity();

            //设置算出来的总价
            TotalBillFee = calcResult.TotalFee;

            // 设置材料、下料等换算值明细
            TotalEquipmentMarketFee = calcResult.TotalEquipmentMarketFee;
            // These assignments go through the setters, which write the backing fields directly
            // without starting another Calc.
            TotalLaborFee = calcResult.TotalLaborFee;
            TotalStuffFee = calcResult.TotalStuffFee;
            TotalMachineFee = calcResult.TotalMachineFee;
            TotalRationFee = calcResult.TotalRationFee;
            TotalMertialMarketFee = calcResult.TotalMertialMarketFee;

            return true;
        }
        #endregion

        /// <summary>
        /// 加载xml节点信息
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Optional flags are assigned only when their attribute is non-empty, so an empty
            // attribute keeps the current value. The other attributes are taken as read.
            if ("" != node.GetAttribute("是否除单位"))
            {
                DevUnit = node.GetAttribute("是否除单位").ToBool();
            }

            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            FormulaForSave = node.GetAttribute("计算公式");
            Unit = node.GetAttribute("单位");
            BelongCatalog = node.GetAttribute("所属项目划分");
            Amount = node.GetAttribute("工程量").ToDecimal();
            // The stored base cost and module cost are restored, so they are available before any
            // recalculation.
            TotalCost = node.GetAttribute("取费总价").ToDecimal();
            ModuleCost = node.GetAttribute("模块造价").ToDecimal();
            if ("" != node.GetAttribute("是否乘上级数量"))
            {
                UseParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            }

            //该属性在加载时使用
            IsCombination = !("标准设计" == node.GetAttribute("组件类型"));

            //暂时存储node，用来加载子元素
            m_node = node;

            //抹去父类型，保证在进行子元素加载时
            m_node.Parent = null;

            // Only attributes are read at this point. Child elements wait in m_node until the
            // first access through LoadChildrenAsyn.
            return true;
        }

        //保存临时xml节点信息
        private XmlNodeExtend m_node;

        /// <summary>
        /// 取到(汇总单)子工程量元素的迭代器
        /// </summary>
        /// <returns></returns>
        public List<ResQuantityBaseEntity> GetEnumerator()
        {
            // Hides the base GetEnumerator so every fee helper sees loaded children. The base call
            // then returns the child quantities.
            LoadChildrenAsyn();
            return base.GetEnumerator();
        }

        /// <summary>
        /// 异步加载子元素节点
        /// </summary>
        public override void LoadChildrenAsyn()
        {
            // Runs LoadChildren inline on the calling thread. bInit is set only after a stored
            // node has been read; with no node it stays false, and later calls check again.
            if (!bInit)
            {
                if (null != m_node)
                {
                    // LoadChildren appends to the lists and to Children without clearing them.
                    // bInit is what stops a second load from duplicating entries, and UnLoad
                    // clears the lists before resetting it.
                    LoadChildren(m_node);
                    bInit = true;
                }
            }
        }

        /// <summary>
        /// 加载下级费用项及其下级
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool LoadChildren(XmlNodeExtend node)
        {
            // Known element names fill the comment, work contents, calc rule, characteristics and
            // earthwork. Every other child element is tried as a quantity.
            List<XmlNodeExtend> childNodes = node.GetChildren();
            //加载下级
            foreach (XmlNodeExtend childNode in childNodes)
            {
                //如果是注释信息则取出注释信息
                if (0 == childNode.Name.CompareTo("COMMENT_ITEM"))
                {
                    // If several comment elements exist, the last one wins. The same holds for the
                    // calc rule below.
                    m_comment = childNode.Text;
                    continue;
                }
                //如果是工作内容则取出工作内容
                if (0 == childNode.Name.CompareTo("BILL_WORK_CONTENT"))
                {
                    //读工作内容
                    List<XmlNodeExtend> workContentNodeList = childNode.GetChildrenByName("WORK_CONTENT");
                    foreach (XmlNodeExtend workContentNode in workContentNodeList)
                    {
                        ResBillWorkContentEntity workContent = new ResBillWorkContentEntity();
                        // Items whose LoadXmlStorage returns false are left out of the list
                        // without any error.
                        if (workContent.LoadXmlStorage(workContentNode))
                        {
                            m_billWorkContentList.Add(workContent);
                        }
                    }

                    continue;
                }

                //如果是计费规则
                if (0 == childNode.Name.CompareTo("BILL_GUIDE_RULE"))
                {
                    m_calcRule = childNode.Text;
                    continue;
                }

                //如果是专业名
                if (0 == childNode.Name.CompareTo("BILL_GUIDE_CHARACTER"))
                {
                    //读专业名信息
                    List<XmlNodeExtend> characterItemNodeList = childNode.GetChildrenByName("CHARACTER_ITEM");
                    foreach (XmlNodeExtend characterNode in characterItemNodeList)
                    {
                        ResBillCharacterItemEntity characterItem = new ResBillCharacterItemEntity();
                        if (characterItem.LoadXmlStorage(characterNode))
                        {
                            m_billCharacterItemList.Add(characterItem);
                        }
                    }
                    continue;
                }

                //如果是土石方表
                if (0 == childNode.Name.CompareTo("EARTHWORK_LIST"))
                {
                    //读土石方表
                    List<XmlNodeExtend> earthworkNodeList = childNode.GetChildrenByName("EARTHWORK_ITEM");
                    foreach (XmlNodeExtend earthworkNode in earthworkNodeList)
                    {
                        ResEarthWorkQuantityEntity earthworkEntity = new ResEarthWorkQuantityEntity();
                        if (earthworkEntity.LoadXmlStorage(earthworkNode))
                        {
                            m_earthworkList.Add(earthworkEntity);
                        }
                    }
                    continue;
                }

                //加载下级工程量，为了保持在加载完；不用判断代号（EQUIPMENT_ITEM，RATION_ITEM,MERTERIAL_ITEM,BANGDING_ITEM,BEEF_ITEM,COMPOSITEFEE_ITEM,SINGLEFEE_ITEM,ATTACTFILE_ITEM,INFORM_FIEE_ITEM，COMPOSITIONKEY_ITEM）
                bool bSuccess = false;
                // The library manager and the standard-design parent are passed in with the
                // element. When bSuccess comes back false, the element is skipped.
                ResQuantityBaseEntity childQuantity = GetQuantityFromXml(childNode, ref bSuccess, LibManager, StandarDesignParent);

                //加入子列表
                if (bSuccess)
                {
                    base.AddChild(childQuantity);
                }

            }
            return true;
        }

        /// <summary>
        /// 保存xml节点信息
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Writes the element as BILL_ITEM with the same attribute names that LoadXmlStorage
            // reads, so a saved node loads back into the same fields.
            node.Name = "BILL_ITEM";
            node.SetAttribute("是否除单位", DevUnit.ToString());
            node.SetAttribute("编号", Code);
            node.SetAttribute("名称", Name);
            node.SetAttribute("计算公式", FormulaForSave);
            node.SetAttribute("单位", Unit);
            node.SetAttribute("所属项目划分", BelongCatalog);
            node.SetAttribute("工程量", Amount.ToString());
            node.SetAttribute("是否乘上级数量", UseParentAmount.ToString());
            // IsCombination is stored as 组合键 or 标准设计, and loading maps anything but 标准设计 back to
            // true.
            node.SetAttribute("组件类型", IsCombination ? "组合键" : "标准设计");
            node.SetAttribute("取费总价", TotalCost.ToString());
            node.SetAttribute("模块造价", ModuleCost.ToString());

            //保存下级工程量
            foreach (ResQuantityBaseEntity childQuantity in Children)
            {
                // Child quantities are written first, then the fixed sections in this order:
                // comment, work content, calc rule, characteristics, earthwork. Loading switches
                // on element names, so it does not depend on this order.
                XmlNodeExtend childNode = new XmlNodeExtend();

                if (childQuantity.SaveXmlStorage(childNode))
                {
                    node.AddChild(childNode);
                }
            }

            //保存注释信息
            XmlNodeExtend commentNode = new XmlNodeExtend();
            commentNode.Name = "COMMENT_ITEM";
            // Comment, CalcRule and the list properties call LoadChildrenAsyn, so for a bill not
            // yet loaded these sections are read from its stored node first.
            commentNode.Text = Comment;
            node.AddChild(commentNode);
            //保存工作内容
            XmlNodeExtend workContentListNode = new XmlNodeExtend();
            workContentListNode.Name = "BILL_WORK_CONTENT";
            node.AddChild(workContentListNode);
            foreach (ResBillWorkContentEntity billWrokContentEntity in this.BillWorkContentList)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "WORK_CONTENT";
                if (billWrokContentEntity.SaveXmlStorage(childNode))
                {
                    workContentListNode.AddChild(childNode);
                }
            }

            //保存汇总单计算规则
            XmlNodeExtend guideRuleNode = new XmlNodeExtend();
            guideRuleNode.Name = "BILL_GUIDE_RULE";
            guideRuleNode.Text = CalcRule;
            node.AddChild(guideRuleNode);

            //保存专业名信息
            XmlNodeExtend characterListNode = new XmlNodeExtend();
            characterListNode.Name = "BILL_GUIDE_CHARACTER";
            node.AddChild(characterListNode);
            foreach (ResBillCharacterItemEntity characterItemEntity in this.BillCharacterItemList)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "CHARACTER_ITEM";
                if (characterItemEntity.SaveXmlStorage(childNode))
                {
                    characterListNode.AddChild(childNode);
                }
            }

            //保存土石方表
            XmlNodeExtend earthworkListNode = new XmlNodeExtend();
            earthworkListNode.Name = "EARTHWORK_LIST";
            node.AddChild(earthworkListNode);
            foreach (ResEarthWorkQuantityEntity earthworkEntity in this.EarthWorkList)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "EARTHWORK_ITEM";
                if (earthworkEntity.SaveXmlStorage(childNode))
                {
                    earthworkListNode.AddChild(childNode);
                }
            }
            // After saving, all loaded content is released; the node just written becomes m_node,
            // so the next access reloads what was saved.
            m_node = node;
            UnLoad();

            return true;
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public void UnLoad()
        {

            //注释信息清空
            m_comment = String.Empty;

            //工作内容清空
            m_billWorkContentList.Clear();

            //计算规则清空
            m_calcRule = String.Empty;

            //专业名清空
            m_billCharacterItemList.Clear();

            //卸载土建工程
            m_earthworkList.Clear();

            //卸载子树
            Children.Clear();

            //是否初始化
            bInit = false;

        }

        #region 克隆实体

        /// <summary>
        /// 克隆该实体
        /// </summary>
        public override object Clone()
        {
            // CloneFields makes the new entity, and the content lists are then replaced with the
            // results of CloneList. Reading BillWorkContentList first triggers the load, so
            // m_earthworkList is already filled when it is read through the field below.
            ResStandardDesignBillEntity entity = CloneFields() as ResStandardDesignBillEntity;

            //新的实体的工作内容需要重新创建
            entity.BillWorkContentList = CloneList(BillWorkContentList);

            //新的实体的工程特征需要重新创建
            entity.BillCharacterItemList = CloneList(BillCharacterItemList);

            //新的实体的土石方表需要重新创建
            entity.m_earthworkList = CloneList(m_earthworkList);

            return entity;
        }
        #endregion
    }
}
