/*
 * Computes the typical cost (典型造价) and the correction trial cost (修正试算) of standardized module
 * combinations, reading rates, precision, terrain factors and fee tables from one ProjectEntity.
 * Typical cost comes from library resources found through TypicalManager: either a design entity's
 * "合计" fee row times the amount, or a module's sub-module costs weighted by terrain percentages
 * and scaled by line length. Correction cost takes the library design entity, splits its
 * quantities into install and build bills per catalog type, and prices each bill with a fee table
 * whose formulas are turned into postfix and evaluated on a stack. Formula symbols resolve to
 * other fee rows, to ration, material, equipment or independent-fee parameters, or to numeric
 * literals. In ration mode the actual cost is delegated to RationModeActualCostCalculate, and many
 * methods are Synchronized, so they lock on this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Base.BaseInterface;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseData.CymerioException;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ResourceModel;
using Model.FeeTableModel;
using Model.CommonModel;
using Data.DataAccess;
using Business.CalculateQuantity;

namespace Plugin.TypicalCostPlugin
{
    /// <summary>
    /// 典型造价计算（包含典型造价和修正试算的计算）
    /// </summary>
    public class TypicalCostCalculate : IResourceOwner, ICalculate
    {
        /// <summary>
        /// Source of every rate, precision, terrain factor, fee table and combination tree used
        /// below; only some entry points check it for null.
        /// </summary>
        ProjectEntity m_project;                 // 工程对象
        /// <summary>
        /// Built from the same project in the constructor and used only when the project is in
        /// ration mode, to compute actual cost after typical cost.
        /// </summary>
        RationModeActualCostCalculate RationCalculate;
        /// <summary>
        /// 典型数据资源管理类
        /// </summary>
        public TypicalDataManager TypicalManager;
        #region 精度处理
        /// <summary>
        /// 总价精度
        /// </summary>
        public int TotalPriceDigit
        {
            // Read on every access rather than cached, so rounding always follows the project's
            // current total-price precision; used as the digit count for RoundAs on money totals.
            get
            {
                return m_project.GetTotalPriceDigit();
            }
        }
        /// <summary>
        /// 单价精度
        /// </summary>
        public int UnitPriceDigit
        {
            get
            {
                return m_project.GetUnitDigit();
            }
        }
        /// <summary>
        /// 税率
        /// </summary>
        public decimal TaxRate
        {
            // Stored as a percentage: the tax-inclusive price-difference codes multiply by (1 +
            // TaxRate / 100), so a TaxRate of 9 gives a factor of 1.09.
            get { return m_project.BaseInfo.TaxRate; }
        }
        /// <summary>
        /// 材料采保费费率
        /// </summary>
        public decimal MaterialCustodyRate
        {
            // Percentage applied to a material's TotalMarketPrice for the 采保费 parameters and for
            // the custody part added into 甲供主材 and 乙供主材.
            get { return m_project.BaseInfo.MaterialCustodyRate; }
        }
        /// <summary>
        /// 设备保管费费率
        /// </summary>
        public decimal EquipmentSafekeepingRate
        {
            // Percentage applied only to 甲供 equipment flagged IsEquipmentSafeKeepingFee when
            // computing 设备卸车保管费.
            get { return m_project.BaseInfo.EquipmentSafekeepingRate; }
        }
        /// <summary>
        /// 材料保管费费率
        /// </summary>
        public decimal MaterialSafekeepingRate
        {
            // Percentage applied only to 甲供 materials flagged IsMaterialSafekeepingFee when
            // computing 主材卸车保管费.
            get { return m_project.BaseInfo.MaterialSafekeepingRate; }
        }
        /// <summary>
        /// 材料配送费费率
        /// </summary>
        public decimal MaterialTransportRate
        {
            // Percentage applied to materials flagged IsTranPort when computing the 配送费
            // parameters.
            get { return m_project.BaseInfo.MaterialTransportRate; }
        }
        #endregion
        /// <summary>
		/// 构造函数
		/// </summary>
        public TypicalCostCalculate(ProjectEntity project)
		{
            // The project must be set before the two helpers are created, because both are built
            // from it and all later calculations read it.
            m_project = project;
            // Resource lookups by library combination ID and by path both go through this manager.
            this.TypicalManager = new TypicalDataManager(project);
            // The ration-mode calculator receives the same project, so its actual-cost results
            // land on the same combination objects this class updates.
            this.RationCalculate = new RationModeActualCostCalculate(project);
		}

        /// <summary>
        /// 计算典型造价
        /// </summary>
        /// <param name="combination">要计算典型造价的组合</param>
        /// <returns>是否计算成功</returns>
        public bool CalcTypicalCost(CombinationEntity combination)
        {
            // Returns false only when no project is set; every other path returns true whatever
            // the relation type or project mode.
            if (m_project == null) return false;

            // MODULE and COMBINATION both store CalculateTypicalCost's result; any other relation
            // type keeps its existing TypicalTotalCost.
            if (combination.RelationType == RelationType.MODULE)
            {
                // 计算典型造价
                combination.TypicalTotalCost = CalculateTypicalCost(combination);
            }
            else if (combination.RelationType == RelationType.COMBINATION)
            {
                // 计算典型造价
                combination.TypicalTotalCost = CalculateTypicalCost(combination);
            }
            // 计算实际造价
            if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
            {
                // Runs after TypicalTotalCost is set and for every relation type, so the
                // ration-mode actual cost can use the fresh typical figure.
                RationCalculate.CalculateActualCostRationMode(combination);
            }
            return true;
        }

        /// <summary>
        /// 计算某个工程量分类的数值
        /// </summary>
        /// <param name="catalog">分类对象</param>
        public bool CalcTypicalCost(CatalogEntity catalog)
        {
            //为了正反馈首先算这个
            if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION && catalog.SpecialityType == SpecialityType.COMBINATION_OTHER)
            {
                // Only the COMBINATION_OTHER catalog is computed, and only in ration mode; any
                // other catalog or mode does nothing and still returns true.
                RationCalculate.CalculateActualCostRationMode(catalog);
            }
            return true;
        }


        #region CalcTypicalCost计算典型造价和修正试算

        /// <summary>
        /// 计算典型造价和修正试算 
        /// </summary>
        public void Calculate()
        {
            // ICalculate entry point; the success flag from CalcAllTypicalCost is discarded.
            CalcAllTypicalCost();
        }

        /// <summary>
        /// 计算项目中所有组合的典型造价和修正试算
        /// </summary>
        /// <returns>是否计算成功</returns>
        public bool CalcAllTypicalCost()
        {
            if (m_project == null) return false;
            // Only the children of the first top-level node of the combination quantity table are
            // walked; each must be a CombinationEntity, or the foreach cast throws.
            List<Model.ProjectModel.QuantityBaseEntity> list = m_project.CombinationQuantityTable.Children[0].Children;
            foreach (CombinationEntity cp in list)
            {
                // Children whose TypeID is not COMBINATION are skipped.
                if (cp.TypeID == QuantityType.COMBINATION)
                    CalcTypicalCost(cp);
            }
            if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
            {
                // The combination quantities are reloaded before the second top-level node is
                // read, so the catalog pass sees data refreshed after the per-combination pass.
                this.m_project.LoadCombinationQuantity(true);
                // The second top-level node is treated as a catalog; the CatalogEntity overload
                // only acts on it when it is COMBINATION_OTHER.
                CalcTypicalCost(this.m_project.CombinationQuantityTable.Children[1] as CatalogEntity);
            }
            return true;
        }

        /// <summary>
        /// 计算一个组合的典型造价
        /// </summary>
        /// <param name="combination">计算对象</param>
        /// <returns>典型造价</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Decimal CalculateTypicalCost(CombinationEntity combination)
        {
            // A null combination and an empty LibCombinationID both give 0, so a combination not
            // tied to a library entry has no typical cost.
            if (combination == null) return 0;
            // 标准模块组合
            if (combination.LibCombinationID == "")
            {
                return 0;
            }
            // The combination's LibAmount is the multiplier used when the library entry carries a
            // "合计" fee row.
            return CalculateTypicalCostByLibId(combination.LibCombinationID, combination.LibAmount);
        }
        /// <summary>
        /// 根据标准化模块ID计算典型造价
        /// </summary>
        /// <param name="libCombinationID"></param>
        /// <param name="amount">标准化模块数量</param>
        /// <returns></returns>
        public Decimal CalculateTypicalCostByLibId(string libCombinationID, decimal amount)
        {
            // The looked-up entry is either a ResStandardDesignEntity with a fee summary or a
            // ResModuleEntity with sub-modules; each kind gets its own branch below.
            ModuleCommonEntity module_index = TypicalManager.GetResModuleCommonEntity(libCombinationID);
            ResStandardDesignEntity res_module_index = module_index as ResStandardDesignEntity;
            if (res_module_index != null)
            {
                // Only the "合计" row is used. For example, a TotalFee of 120.5 and an amount of 2
                // with two-digit precision give 241.00.
                TypicalTotalFeeEntity typical = res_module_index.TotalFeeEntityList["合计"];
                if (typical != null)
                {
                    return (typical.TotalFee * amount).RoundAs(TotalPriceDigit);
                }
                else
                {
                    // A design entity without a "合计" row has no typical cost.
                    return 0;
                }
            }
            else
            {
                // Module entries do not use amount; their scale comes from the ratio of line
                // lengths computed below.
                ResModuleEntity res_module = module_index as ResModuleEntity;
                decimal single_cost = 0;
                if (res_module != null)
                {
                    // 地形系数
                    Model.ProjectModel.TerrainFactorEntity terrain = m_project.BaseInfo.TerrainFactor;
                    foreach (ResStandardDesignCatalogEntity b in res_module.Children)
                    {
                        // Every child of a module must be a ResSubModuleEntity, or this cast
                        // throws.
                        ResSubModuleEntity sub_module = (ResSubModuleEntity)b;
                        // Each sub-module cost is weighted by its terrain percentage. For example,
                        // a ModuleCost of 1000 with a terrain value of 120 adds 1200.
                        single_cost += sub_module.ModuleCost * terrain[sub_module.SubModuleType] / 100;
                    }
                    // The project may map this library ID to a material index type whose
                    // LineLength replaces the default of 1.
                    MaterialIndexTypeEntity materialIndexType = m_project.MaterialIndexType.FindDataByModuleId(libCombinationID);
                    Decimal indexLength = 1;
                    if (materialIndexType != null)
                    {
                        indexLength = materialIndexType.LineLength;
                    }
                    decimal module_cost = 0;
                    // A zero module or index line length leaves the cost at 0 instead of dividing
                    // by zero.
                    if (res_module.ModuleParameter.LineLength != 0 && indexLength != 0)
                    {
                        // Cost per unit of module line length times the index length. For example,
                        // single_cost 1200, module LineLength 2 and indexLength 3 give 1800 before
                        // rounding.
                        module_cost = (single_cost / res_module.ModuleParameter.LineLength * indexLength).RoundAs(TotalPriceDigit);
                    }
                    return module_cost;
                }
            }
            // An entry that is neither kind, or a lookup that found nothing, gives 0.
            return 0;
        }
        /// <summary>
        /// 根据标准化模块ID计算典型造价明细
        /// </summary>
        /// <param name="libCombinationID"></param>
        /// <param name="amount">标准化模块数量</param>
        /// <returns></returns>
        public DictionaryExtend<string, decimal> CalculateTypicalCostDetailByLibId(string libCombinationID, decimal amount)
        {
            // Each call returns a new dictionary, so callers may change it freely.
            DictionaryExtend<string, decimal> fee_detail = new DictionaryExtend<string, decimal>();
            // Code values matched by position against the first five rows of the fee summary.
            string[] key = new string[] { "一", "二", "三", "四", "五" };
            // Output keys, matched by position with the codes above. Row i matches when its Key
            // starts with the first two characters of the name, so "工程单项" matches on "工程".
            string[] fee_name = new string[] { "配电", "架空", "电缆", "通信", "工程单项" };
            for (int i = 0; i < fee_name.Length; i++)
            {
                // All five keys start at 0, so every result carries them even when nothing
                // matches.
                fee_detail[fee_name[i]] = 0;
            }
            ModuleCommonEntity module_index = TypicalManager.GetResModuleCommonEntity(libCombinationID);
            ResStandardDesignEntity res_module_index = module_index as ResStandardDesignEntity;
            if (res_module_index != null && res_module_index.TotalFeeEntityList != null)
            {
                int cnt = 0;
                decimal total_fee = 0;
                // At most five rows are read, and never more than the list holds; rows after the
                // fifth are ignored.
                for (int i = 0; i < res_module_index.TotalFeeEntityList.Count && i < key.Length; i++)
                {
                    TypicalTotalFeeEntity entity = res_module_index.TotalFeeEntityList[i];
                    // A row counts only if its code, its key prefix and its position all agree and
                    // its fee is non-zero. For example, row 1 with Code "二" and a Key starting
                    // "架空" fills 架空.
                    if (entity.Code == key[i] && entity.Key.IndexOf(fee_name[i].Substring(0, 2)) == 0 && entity.TotalFee != 0)
                    {
                        fee_detail[fee_name[i]] = entity.TotalFee;
                        total_fee += entity.TotalFee;
                        cnt++;
                    }
                }
                // When no row matched, the five zeros come back and no "合计" entry is set.
                if (cnt == 0)
                {
                    return fee_detail;
                }
                TypicalTotalFeeEntity total_fee_entity = res_module_index.TotalFeeEntityList["合计"];
                decimal temp_sum_total_fee = 0;
                // The keys are captured before "合计" is added, so the scaling and rounding loops
                // below cover only the five item entries.
                List<string> fee_key_list = fee_detail.Keys.ToList();
                // When a non-zero "合计" row exists, each item is scaled so the items add up to it.
                // For example, items 60 and 40 (sum 100) with a 合计 of 110 become 66 and 44.
                if (total_fee_entity != null && total_fee_entity.TotalFee != 0)
                {
                    temp_sum_total_fee = total_fee_entity.TotalFee;
                    for (int i = 0; i < fee_key_list.Count; i++)
                    {
                        // fee + fee × (T − total_fee) / total_fee equals fee × T / total_fee,
                        // which is a proportional share of the 合计 value T.
                        fee_detail[fee_key_list[i]] = fee_detail[fee_key_list[i]] + fee_detail[fee_key_list[i]] * (temp_sum_total_fee - total_fee) / total_fee;
                    }
                }
                for (int i = 0; i < fee_key_list.Count; i++)
                {
                    // Amount and rounding are applied per item after scaling, so after rounding
                    // the items may not add up exactly to the rounded 合计.
                    fee_detail[fee_key_list[i]] = (fee_detail[fee_key_list[i]] * amount).RoundAs(TotalPriceDigit);
                }
                // This holds the "合计" fee multiplied by amount and rounded, like the per-item
                // entries above. It stays 0 when there is no usable "合计" row.
                fee_detail["合计"] = (temp_sum_total_fee * amount).RoundAs(TotalPriceDigit);
                return fee_detail;
            }
            else
            {
                // Same terrain-weighted and line-length-scaled computation as in
                // CalculateTypicalCostByLibId; amount is not used here either.
                ResModuleEntity res_module = module_index as ResModuleEntity;
                decimal single_cost = 0;
                if (res_module != null)
                {
                    // 地形系数
                    Model.ProjectModel.TerrainFactorEntity terrain = m_project.BaseInfo.TerrainFactor;
                    foreach (ResStandardDesignCatalogEntity b in res_module.Children)
                    {
                        // Every child must be a ResSubModuleEntity, or this cast throws.
                        ResSubModuleEntity sub_module = (ResSubModuleEntity)b;
                        single_cost += sub_module.ModuleCost * terrain[sub_module.SubModuleType] / 100;
                    }
                    MaterialIndexTypeEntity materialIndexType = m_project.MaterialIndexType.FindDataByModuleId(libCombinationID);
                    Decimal indexLength = 1;
                    if (materialIndexType != null)
                    {
                        indexLength = materialIndexType.LineLength;
                    }
                    decimal module_cost = 0;
                    // A zero line length on either side leaves the module cost at 0.
                    if (res_module.ModuleParameter.LineLength != 0 && indexLength != 0)
                    {
                        module_cost = (single_cost / res_module.ModuleParameter.LineLength * indexLength).RoundAs(TotalPriceDigit);
                    }
                    // The whole module cost is recorded under fee_name[1], which is "架空", and the
                    // same value goes into "合计"; the other four items stay 0.
                    fee_detail[fee_name[1]] = module_cost;
                    fee_detail["合计"] = module_cost;
                    return fee_detail;
                }
            }
            // An unknown or missing entry gives the five zero items and no "合计" entry.
            return fee_detail;
        }
        /// <summary>
        /// 计算一个组合的修正试算
        /// </summary>
        /// <param name="combination">计算对象</param>
        /// <returns>修正试算</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public decimal CalculateCorrectionCost(CombinationEntity combination)
        {
            // Only a null combination is short-circuited here; an empty LibCombinationID is passed
            // on to the lookup.
            if (combination == null) return 0;
            return CalculateCorrectionCostByLibId(combination.LibCombinationID, combination.LibAmount);
        }
        /// <summary>
        /// 根据标准化模块ID计算修正试算
        /// </summary>
        /// <param name="libCombinationID"></param>
        /// <param name="amount">标准化模块数量</param>
        /// <returns></returns>
        public decimal CalculateCorrectionCostByLibId(string libCombinationID, decimal amount)
        {
            // The lookup result is used directly in the next line, so it must not be null here.
            ModuleCommonEntity module_index = TypicalManager.GetResModuleCommonEntity(libCombinationID);
            // Amount is set below on the object returned by Clone, not on the resource held by
            // TypicalManager.
            ResStandardDesignEntity res_module_index = module_index.Clone() as ResStandardDesignEntity;
            // 计算修正试算
            if (res_module_index != null)
            {
                res_module_index.Amount = amount;
                // Bill mode prices the bill entities one by one; any other project mode goes
                // through the ration-mode split by catalog type and speciality.
                if (m_project.BaseInfo.ProjectMode == ProjectMode.BILL)
                {
                    return CalculateCorrectionCostBillMode(res_module_index);
                }
                else
                {
                    return CalculateCorrectionCostRationMode(res_module_index);
                }
            }
            else
            {
                ResModuleEntity res_module = module_index as ResModuleEntity;
                if (res_module != null)
                {
                    // Module entries have no correction cost, so they give 0, the same as an
                    // unknown entry.
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// 清单法算价公式示例，（规范归档，实际运算在filterCombination）一批计算
        /// </summary>
        /// <param name="typicalCombination"></param>
        /// <returns>修正试算价格</returns>
        public decimal CalculateCorrectionCostBillMode(ResStandardDesignEntity typicalCombination)
        {
            decimal totalCost = 0;
            // Only the direct children of QuantityRoot are read; each bill is priced through its
            // fee table, and independent fee items add their market price as-is.
            foreach (ResQuantityBaseEntity item2 in typicalCombination.QuantityRoot.Children)
            {
                ResStandardDesignBillEntity resBill = item2 as ResStandardDesignBillEntity;
                if (resBill != null)
                {
                    // Each bill is priced on its own, so every bill gets its own fee table from
                    // GetBillCollectFeeEntity.
                    totalCost += CalculateCorrectionCost(resBill);
                }
                ResSingleFeeQuantityEntity simpleFee = item2 as ResSingleFeeQuantityEntity;
                if (simpleFee != null)
                {
                    // Independent fees are not run through a fee table or rounded; they add their
                    // TotalMarketPrice directly.
                    totalCost += simpleFee.TotalMarketPrice;
                }
            }

            // Children that are neither bills nor single-fee items add nothing.
            return totalCost;
        }

        /// <summary>
        /// 定额法下计算ResStandardDesignEntity的造价，(规范归档，实际运算在filterCombination)
        /// </summary>
        /// <param name="typicalCombination"></param>
        /// <returns>修正试算价格</returns>
        public decimal CalculateCorrectionCostRationMode(ResStandardDesignEntity typicalCombination)
        {
            decimal totalCost = 0;
            decimal equipmentFee = 0;
            decimal moduleCost = 0;
            // EquipmentFee is cleared up front; the entity is overwritten with the new sums after
            // the loop.
            typicalCombination.EquipmentFee = 0;

            // 枚举分类类型
            foreach (string catalogTypeName in GlobalVariables.CatalogType.Keys)
            {
                ResStandardDesignBillEntity installBill = this.GetSpecialityPart(typicalCombination, SpecialityType.INSTALL, catalogTypeName);
                ResStandardDesignBillEntity constructBill = this.GetSpecialityPart(typicalCombination, SpecialityType.BUILD, catalogTypeName);
                // TotalCost is the fee table's resolved total, taken from the "合计" row or the last
                // top-level row, for that speciality and catalog slice.
                installBill.TotalCost = CalculateCorrectionCollectFee(installBill).Totalprice;
                constructBill.TotalCost = CalculateCorrectionCollectFee(constructBill).Totalprice;

                // When the fee table does not already include the tax-inclusive ration price
                // difference, it is added here, along with equipment fee, to form ModuleCost.
                if (!this.m_project.BaseInfo.IsCollectFeeContainsDiff)
                {
                    // For example, TotalCost 1000, equipment 200 and a difference of 50 give a
                    // ModuleCost of 1250; with IsCollectFeeContainsDiff set the same inputs give
                    // 1200.
                    installBill.ModuleCost = installBill.TotalCost + (this.GetPara("设备费", installBill) ?? 0) + (this.GetPara("定额含税价差", installBill) ?? 0);
                    constructBill.ModuleCost = constructBill.TotalCost + (this.GetPara("设备费", constructBill) ?? 0) + (this.GetPara("定额含税价差", constructBill) ?? 0);
                }
                else
                {
                    installBill.ModuleCost = installBill.TotalCost + (this.GetPara("设备费", installBill) ?? 0);
                    constructBill.ModuleCost = constructBill.TotalCost + (this.GetPara("设备费", constructBill) ?? 0);
                }
                // The three totals are kept apart: TotalCost is the fee-table part only, equipment
                // is summed separately, and ModuleCost holds both plus any difference.
                totalCost += installBill.TotalCost + constructBill.TotalCost;
                // GetPara recomputes the equipment fee here instead of reusing the values from
                // above; the result is the same because the bills are unchanged.
                equipmentFee += (this.GetPara("设备费", installBill) ?? 0) + (this.GetPara("设备费", constructBill) ?? 0);
                moduleCost += installBill.ModuleCost + constructBill.ModuleCost;
            }
            // 累计计算合计的修正试算 
            typicalCombination.TotalCost = totalCost;
            typicalCombination.EquipmentFee = equipmentFee;
            typicalCombination.ModuleCost = moduleCost;
            // Only the module cost is returned; TotalCost and EquipmentFee are available on the
            // entity.
            return moduleCost;
        }

        /// <summary>
        /// 获取配置好的清单
        /// </summary>
        /// <param name="typicalCombination">典型方案包含的配置好的清单项</param>
        /// <param name="speciality">专业类型</param>
        /// <param name="typeName">分类类型 架空、电缆、通信等</param>
        /// <returns></returns>
        private ResStandardDesignBillEntity GetSpecialityPart(ResStandardDesignEntity typicalCombination, SpecialityType speciality, string typeName)
        {
            //提取配置好的安装清单
            ResStandardDesignBillEntity bill = new ResStandardDesignBillEntity();
            // Only direct children of QuantityRoot whose speciality and catalog type name both
            // match are collected into the new bill.
            bill.Children.AddRange(from p in typicalCombination.QuantityRoot.Children
                                   where p.GetSpecialityType() == speciality && p.GetCatalogTypeName() == typeName
                                   select p);
            // The display name comes from the catalog type mapping and is then prefixed to form
            // BelongCatalog.
            bill.Name = GlobalVariables.CatalogType[typeName];
            if (speciality == SpecialityType.INSTALL)
            {
                // Install bills are labelled 安装工程项目 and build bills 建筑工程项目; any other speciality
                // leaves BelongCatalog unset.
                bill.BelongCatalog = "安装工程项目" + bill.Name;
            }
            else if (speciality == SpecialityType.BUILD)
            {
                bill.BelongCatalog = "建筑工程项目" + bill.Name;
            }
            return bill;
        }

        /// <summary>
        /// 计算配置好的清单的修正试算 
        /// </summary>
        /// <param name="bill">配置好的清单</param>
        /// <returns>清单的修正试算</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public decimal CalculateCorrectionCost(ResStandardDesignBillEntity bill)
        {
            // Applies the same rule as the ration-mode loop: fee table total plus equipment fee,
            // plus the tax-inclusive difference only when the table does not include it.
            CollectFeeEntity table = CalculateCorrectionCollectFee(bill);
            // 定额模式取费表中不含定额含税价差 
            if (!m_project.BaseInfo.IsCollectFeeContainsDiff)
            {
                // 包括定额含税价差的取费表 
                return table.Totalprice + (this.GetPara("设备费", bill) ?? 0) + (this.GetPara("定额含税价差", bill) ?? 0);
            }
            else
            {
                return table.Totalprice + (this.GetPara("设备费", bill) ?? 0);
            }
        }

        /// <summary>
        /// 计算配置好的清单的修正试算中的取费表
        /// </summary>
        /// <param name="bill">配置好的清单</param>
        /// <returns>清单的修正试算</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public CollectFeeEntity CalculateCorrectionCollectFee(ResStandardDesignBillEntity bill)
        {
            // Evaluation works on the object returned by GetBillCollectFeeEntity, which comes from
            // Clone or from a new fallback table.
            CollectFeeEntity table = GetBillCollectFeeEntity(bill);
            // Unit and total prices of every node the table enumerates are zeroed before
            // evaluation, so no old values enter the new totals.
            foreach (CollectFeeEntity feeItem in table.GetEnumerator())
            {
                feeItem.Unitprice = 0;
                feeItem.Totalprice = 0;
            }
            // Only top-level rows are started here; nested rows and rows referenced by formulas
            // are evaluated through recursion in CalculateFeeItem.
            foreach (CollectFeeEntity item in table.Children)
            {
                // Rows already marked DONE, for example because an earlier row's formula pulled
                // them in, are not evaluated again.
                if (item.Status != CalculationStatusEnum.DONE)                
                    this.CalculateFeeItem(item, table, bill);
            }
            bool findSumFeeItem = false;

            if (table.Children.Count > 0)
            {
                // The search runs from the end of the enumerated rows, so the last row named "合计"
                // wins when several exist.
                var children = table.GetEnumerator();
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    CollectFeeEntity feeItem = children[i];
                    if ("合计" == feeItem.Name)
                    {
                        table.Totalprice = feeItem.Totalprice;
                        findSumFeeItem = true;
                        break;
                    }
                }
                if (!findSumFeeItem)
                {
                    // Without a "合计" row, the last top-level row's total is the table total; an
                    // empty table leaves Totalprice unset here.
                    table.Totalprice = table.Children[table.Children.Count - 1].Totalprice;
                }
            }
            return table;
        }



        /// <summary>
        /// 根据bill获取进度表
        /// </summary>
        /// <param name="bill">配置好的清单项</param>
        /// <returns>取费表</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private CollectFeeEntity GetBillCollectFeeEntity(ResStandardDesignBillEntity bill)
        {
            // 取相应类型的取费表
            CollectFeeEntity collectFee;
            // The bill's speciality selects the fee table, so install and build bills are priced
            // with different tables.
            SpecialityType type = bill.GetSpecialityType();
            // First throws when no table has this type outside TenderType.TENDER_TYPE; the null
            // check below only covers a matching table with no FeeEntity.
            collectFee = m_project.CollectFeeTable.Values.First(p => p.Type == type && p.TenderType != TenderType.TENDER_TYPE).FeeEntity;
            if (collectFee != null)
            {
                // Evaluation writes prices and statuses onto the object returned by Clone.
                return collectFee.Clone() as CollectFeeEntity;
            }
            else
            {
                // Fallback one-row table: the ration fee, main material fee and independent fee
                // summed at a 100 percent rate.
                return new CollectFeeEntity()
                {
                    Name = "合计",
                    Formula = "定额费+主材费+独立费",
                    Rate = 100
                };
            }
        }

        /// <summary>
        /// 计算取费表中一项的价格
        /// </summary>
        /// <param name="bill">典型方案配置清单（配置修正系数后得到的）</param>
        /// <param name="feeEntity">取费表中一项</param>
        /// <param name="feeTable">取费表</param>
        /// <returns>该元素对应的价格</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal CalculateFeeItem(CollectFeeEntity feeEntity, CollectFeeEntity feeTable, ResStandardDesignBillEntity bill)
        {
            // DONE rows return their stored total, so a row referenced by several formulas is
            // computed once per evaluation.
            if (feeEntity.Status == CalculationStatusEnum.DONE)
                return feeEntity.Totalprice;
            // Reaching a RUNNING row means the formulas refer back to themselves; for example, row
            // A = B with B = A throws here instead of recursing forever.
            if (feeEntity.Status == CalculationStatusEnum.RUNNING)
                throw new CircularReferenceException("取费表中，出现计算公式循环引用，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);
            // Marked before any recursion so that the self-reference check above can detect
            // cycles.
            feeEntity.Status = CalculationStatusEnum.RUNNING;
            // Fee rows round to the cost-table precision, not to TotalPriceDigit.
            int tableDigital = m_project.GetCostTableDigit();
            decimal total;
            // Child rows are always evaluated first; their sum is only used when this row has no
            // formula.
            if (feeEntity.Children.Count > 0)
            {
                total = 0;
                foreach (CollectFeeEntity item in feeEntity.Children)
                {
                    total += CalculateFeeItem(item, feeTable, bill);
                }
                if (StringExtend.IsBlank(feeEntity.Formula))
                {
                    feeEntity.Unitprice = total;
                    // For example, children summing to 150 with a Rate of 20 give a Unitprice of
                    // 150 and a Totalprice of 30.
                    feeEntity.Totalprice = (total * feeEntity.Rate / 100).RoundAs(tableDigital);
                    feeEntity.Status = CalculationStatusEnum.DONE;
                    return feeEntity.Totalprice;
                }
            }
            // The formula is turned into postfix tokens so that it can be evaluated with a single
            // stack.
            IList<string> items = FormulaUtil.TranPostfix(feeEntity.Formula);
            // An empty or blank formula gives zero, even when child rows produced a sum.
            if (items.Count == 0)
            {
                feeEntity.Unitprice = 0;
                feeEntity.Totalprice = 0;
                feeEntity.Status = CalculationStatusEnum.DONE;
                return feeEntity.Totalprice;
            }
            // 用数据栈计算值的公式
            Stack<string> stack = new Stack<string>();
            foreach (string item in items)
            {
                // Operators pop two operands; the first pop is the right-hand one. For example,
                // "定额费 * 10" becomes [定额费, 10, *]: 10 is popped as operand2 and 定额费 as operand1.
                if (FormulaUtil.IsOperator(item))
                {
                    decimal operand2 = GetOperand(feeTable, stack, bill);
                    decimal operand1 = GetOperand(feeTable, stack, bill);
                    // Intermediate results are pushed back as strings and read back by GetOperand,
                    // which parses them as numbers when they do not match a row or parameter.
                    stack.Push(FormulaUtil.Operate(operand1, operand2, item).ToString());
                }
                else
                {
                    // Row codes, parameter names and literals stay unresolved on the stack until
                    // an operator or the final step pops them.
                    stack.Push(item);
                }
            }
            // Anything other than exactly one value left means a malformed formula, such as one
            // with two operands and no operator.
            if (stack.Count != 1)
                throw new InvalidFormulaException("取费表中，计算公式中无效，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);
            total = GetOperand(feeTable, stack, bill);
            feeEntity.Unitprice = total;
            // The rate is a percentage of the formula value. For example, 2000 at a Rate of 5
            // gives a Totalprice of 100.
            feeEntity.Totalprice = (feeEntity.Unitprice * feeEntity.Rate / 100).RoundAs(tableDigital);
            feeEntity.Status = CalculationStatusEnum.DONE;
            return feeEntity.Totalprice;
        }

        /// <summary>
        /// 计算进度表中已公式出现的表达式
        /// </summary>
        /// <param name="feeTable">取费表信息</param>
        /// <param name="operandStack">公式表达式的堆栈</param>
        /// <returns>公式表达式的值</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal GetOperand(CollectFeeEntity feeTable, Stack<string> operandStack, ResStandardDesignBillEntity bill)
        {
            // An empty stack here means an operator had too few operands.
            if (operandStack.Count == 0)
                throw new InvalidFormulaException("取费表中，计算公式中无效，公式：" + feeTable.Formula);
            string item = operandStack.Pop();
            // A token is first looked up as a row of the same fee table; a match is evaluated
            // recursively, which is how formulas reference other rows.
            CollectFeeEntity feeEntity = feeTable[item];
            if (feeEntity != null)
            {
                return CalculateFeeItem(feeEntity, feeTable, bill);
            }
            else
            {
                // Otherwise the token is tried as a named project parameter; GetPara returns null
                // for names it does not know.
                decimal? para2 = GetPara(item, bill);
                if (para2 == null)
                {
                    decimal value;
                    // As a last resort the token must parse as a decimal; anything else is
                    // rejected as an unknown symbol.
                    if (!decimal.TryParse(item, out value))
                        throw new InvalidParameterException("取费表中，计算公式中，代号" + item + "不是有效变量");
                    return value;
                }
                else
                {
                    return para2 ?? 0;
                }
            }
        }
        
        /// <summary>
        /// 查询指定分类的实际模块费（实际完成工程量 * 市场价格）,如果没有维护实际工程量，就用典型方案的造价
        /// </summary>
        /// <param name="combinationEntity">典型方案，因为通过该对象可能会遍历所有该典型方案下的结点，因此利用数据库查询，而不是临时计算，速度快</param>
        /// <returns>指定分类的模块费</returns>
        public decimal GetActualModuleCost(CombinationEntity combinationEntity)
        {
            decimal actualModuleCost = 0;

            // A combination with no library ID keeps its own stored actual module cost.
            if (combinationEntity.LibCombinationID == "")
            {
                return combinationEntity.ActualModuleCost;
            }
            // All combinations in the project that share this library ID are summed. For example,
            // two instances with 300 and 200 give 500.
            foreach (CombinationEntity child in m_project.GetAllModuleCombination(combinationEntity.LibCombinationID))
            {
                //同一个典型方案，但是id号不同，累加模块费
                actualModuleCost += child.ActualModuleCost;
            }
            //如果没有工程量，返回的是0，那么此时采用典型方案中的修正试算价格
            if (actualModuleCost == 0)
            {
                // A zero sum means no actual quantities were kept, so the combination's own stored
                // value is returned instead.
                return combinationEntity.ActualModuleCost;
            }
            return actualModuleCost;
        }
          /// <summary>
        /// 计算标准化模块偏差，实际工程量维护后采用
        /// </summary>
        /// <param name="combinationEntity">典型方案</param>
        /// <returns>标准化模块偏差</returns>
        public  decimal  GetTypicalDiff( CombinationEntity combinationEntity)
        {
            decimal actualModuleCost = 0;

            // Without a library ID the stored TypicalDiff is returned unchanged.
            if (combinationEntity.LibCombinationID == "")
            {
                return combinationEntity.TypicalDiff;
            }
            // This includes the fallback above, so a non-zero stored actual cost also produces a
            // difference.
            actualModuleCost = GetActualModuleCost(combinationEntity);
            //如果没有工程量，返回的是0，那么此时采用典型方案中的试算价格，那么标准化模块偏差就是0
            if (actualModuleCost == 0)
            {
                // Zero actual cost keeps the stored TypicalDiff instead of reporting a negative
                // difference.
                return combinationEntity.TypicalDiff;
            }
            // The difference is actual minus typical. For example, an actual of 500 against a
            // TypicalTotalCost of 450 gives 50.
            actualModuleCost -= combinationEntity.TypicalTotalCost;
            return actualModuleCost;
        }
        /// <summary>
        /// 通过工程对象和符号得到工程相应的参数，这个方法每次将是递归调用，不能用公式类型缓存，
        /// 但是不要以为是计算实时性的原因，因为实时信息已经写到project中对应的值，所以它的效率是低的
        /// </summary>
        /// <param name="symbol">参数名称</param>
        /// <param name="bill">典型方案</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public decimal? GetPara(string symbol, ResStandardDesignBillEntity bill)
        {
            // Dispatches each symbol to its fee family; the symbol is passed through, except that
            // aliases and combined names are mapped to the name the family handles.
            switch (symbol)
            {
                case "定额费":
                    return GetRationFee("定额费", bill);
                case "定额人工":
                    return GetRationFee("定额人工", bill);
                case "定额材料":
                    return GetRationFee("定额材料", bill);
                case "定额机械":
                    return GetRationFee("定额机械", bill);
                case "主材费":
                    return GetMaterialFee("主材费", bill);
                case "甲供主材":
                    return GetMaterialFee("甲供主材", bill);
                case "乙供主材":
                    return GetMaterialFee("乙供主材", bill);
                case "甲供主材损耗":
                    return GetMaterialFee("甲供主材损耗", bill);
                case "乙供主材损耗":
                    return GetMaterialFee("乙供主材损耗", bill);
                case "不计税主材":
                    return GetMaterialFee("不计税主材", bill);
                case "不计税主材损耗":
                    return GetMaterialFee("不计税主材损耗", bill);
                case "不计税乙供主材":
                    return GetMaterialFee("不计税乙供主材", bill);
                case "不计税乙供主材损耗":
                    return GetMaterialFee("不计税乙供主材损耗", bill);
                case "设备费":
                    return GetEquipmentFee("设备费", bill);
                case "甲供设备":
                    return GetEquipmentFee("甲供设备", bill);
                case "乙供设备":
                    return GetEquipmentFee("乙供设备", bill);
                case "甲供设备运杂费":
                    return GetEquipmentFee("甲供设备运杂费", bill);
                case "乙供设备运杂费":
                    return GetEquipmentFee("乙供设备运杂费", bill);
                case "定额价差":
                    return GetRationFee("定额价差", bill);
                case "定额人工价差":
                    return GetRationFee("定额人工价差", bill);
                case "定额材料价差":
                    return GetRationFee("定额材料价差", bill);
                case "定额机械价差":
                    return GetRationFee("定额机械价差", bill);
                case "定额含税价差":
                    return GetRationFee("定额含税价差", bill);
                case "定额人工含税价差":
                    return GetRationFee("定额人工含税价差", bill);
                case "定额材料含税价差":
                    return GetRationFee("定额材料含税价差", bill);
                case "定额机械含税价差":
                    return GetRationFee("定额机械含税价差", bill);
                case "独立费":
                    return GetCommonFee("独立费", bill);
                case "配送费":
                    return GetMaterialFee("配送费", bill);
                // Both the 材料 and 主材 spellings map to the same 甲供 transport fee.
                case "甲供材料配送费":
                case "甲供主材配送费":
                    return GetMaterialFee("甲供主材配送费", bill);
                case "乙供主材配送费":
                // Both spellings map to the same 乙供 transport fee, which covers every provider
                // other than 甲供.
                case "乙供材料配送费":
                    return GetMaterialFee("乙供主材配送费", bill);
                case "采保费":
                    return GetMaterialFee("采保费", bill);
                case "甲供主材采保费":
                case "甲供材料采保费":
                    return GetMaterialFee("甲供主材采保费", bill);
                case "乙供主材采保费":
                case "乙供材料采保费":
                    return GetMaterialFee("乙供主材采保费", bill);
                case "卸车保管费":
                    {
                        decimal? materialTransport = GetMaterialFee("主材卸车保管费", bill);
                        decimal? equipTransport = GetEquipmentFee("设备卸车保管费", bill);
                        // The combined unloading and safekeeping fee is the material part plus the
                        // equipment part, or null if either part is null.
                        return materialTransport == null || equipTransport == null ? null
                            : materialTransport + equipTransport;
                    }
                case "主材卸车保管费":
                    return GetMaterialFee("主材卸车保管费", bill);
                case "设备卸车保管费":
                    return GetEquipmentFee("设备卸车保管费", bill);
            }
            // Unknown symbols give null, which makes GetOperand try to parse the token as a
            // number.
            return null;
        }

        /// <summary>
        /// 根据配置好的清单类型和参数名称计算定额参数的值，这是最终的参数计算，欲知道具体的参数，
        /// 可以找到参数在需要计算的对应的属性或者方法，方法的变量或返回值见1.5.3的取费表中需要的计算参数
        /// </summary>
        /// <param name="code">参数名称</param>
        /// <param name="bill">配置好的清单</param>
        /// <returns>定额时该清单对应的参数值</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal? GetRationFee(string code, ResStandardDesignBillEntity bill)
        {
            // 过滤定额
            IEnumerable<ResRationQuantityEntity> rationList = from p in bill.GetEnumerator()
                                                              where p is ResRationQuantityEntity
                                                              select p as ResRationQuantityEntity;
            // A bill with no ration items gives 0 for every code, including codes this method does
            // not handle.
            if (rationList.Count() == 0) return 0;
            decimal mainBuildLabor = 0;
            decimal stuffCaterCost = 0;
            decimal machineCost = 0;
            string projectType = "";
            // Only price-difference codes need the adjustment coefficients; other codes leave them
            // at 0.
            if (code.Contains("价差"))
            {
                // Build bills use the build labor coefficient and install bills the install one;
                // any other speciality leaves the labor coefficient at 0 and matches no rate row.
                if (bill.GetSpecialityType() == SpecialityType.BUILD)
                {
                    mainBuildLabor = m_project.RateAdjustType.BuildLabor;
                    projectType = "建筑";
                }
                else if (bill.GetSpecialityType() == SpecialityType.INSTALL)
                {
                    mainBuildLabor = m_project.RateAdjustType.InstallLabor;
                    projectType = "安装";
                }
                // Material and machine rates come from the row whose speciality name and project
                // type match this bill's catalog; with no match both are 0.
                RateAdjustEntity rate = m_project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == projectType && p.ProjectType == bill.GetCatalogTypeName());
                if (rate != null)
                {
                    stuffCaterCost = rate.StuffRate;
                    machineCost = rate.MachineRate;
                }
                else
                {
                    stuffCaterCost = 0;
                    machineCost = 0;
                }
            }
            decimal? value = 0;
            switch (code)
            {
                case "定额费":
                    // The ration fee here is labour plus material plus machine cost.
                    return GetRationFee("定额人工", bill) + GetRationFee("定额材料", bill) + GetRationFee("定额机械", bill);
                case "定额人工":
                    // Ration labor is summed over every ration item the bill enumerates, not only
                    // direct children.
                    value = rationList.Sum(p => p.TotalLaborFee);
                    // 如果定额费中含架空设备安拆场地费的计算公式,安装工程定额人工费和机械费*地形系数部分计入
                    if (bill.GetCatalogTypeName() == "架空")
                    {
                        // For 架空 bills, the labor of items flagged IsAdd is added again times the
                        // terrain rate. For example, labor 1000 with 200 flagged and a rate of 0.1
                        // gives 1020.
                        value += rationList.Where(p => p.IsAdd).Sum(p => p.TotalLaborFee) * m_project.BaseInfo.TerrainFactor.TerrainRate;
                    }
                    // 如果定额费中含电缆盘的拆装和运输系数,安装工程定额人工费和机械费*地形系数部分计入
                    if (bill.GetCatalogTypeName() == "电缆")
                    {
                        // Cable bills use the cable terrain rate for the same surcharge on flagged
                        // items.
                        value += rationList.Where(p => p.IsAdd).Sum(p => p.TotalLaborFee) * m_project.BaseInfo.CableTerrainFactor.TerrainRate;
                    }
                    return value;
                case "定额材料":
                    // Material cost gets no terrain surcharge.
                    return rationList.Sum(p => p.TotalStuffFee);
                case "定额机械":
                    value = rationList.Sum(p => p.TotalMachineFee);
                    // 如果定额费中含架空设备安拆场地费的计算公式,安装工程定额人工费和机械费*地形系数部分计入
                    if (bill.GetCatalogTypeName() == "架空")
                    {
                        // Machine cost gets the same 架空 surcharge as labor, on the flagged items'
                        // machine fee.
                        value += rationList.Where(p => p.IsAdd).Sum(p => p.TotalMachineFee) * m_project.BaseInfo.TerrainFactor.TerrainRate;
                    }
                    // 如果定额费中含电缆盘的拆装和运输系数,安装工程定额人工费和机械费*地形系数部分计入
                    if (bill.GetCatalogTypeName() == "电缆")
                    {
                        // Cable bills add the flagged machine fee times the cable terrain rate.
                        value += rationList.Where(p => p.IsAdd).Sum(p => p.TotalMachineFee) * m_project.BaseInfo.CableTerrainFactor.TerrainRate;
                    }
                    return value;
                // 定额价差的计算公式为[（本地区的定额人工费+单独调整工日费） × 本地区人工价差系数] + 本地区材料价差 + 本地区机械价差系数 × 本地区机械费
                case "定额价差":
                    // Each part recomputes its own coefficients in a recursive call, so the sum
                    // follows the same speciality and catalog rules.
                    return GetRationFee("定额人工价差", bill) + GetRationFee("定额材料价差", bill) + GetRationFee("定额机械价差", bill);
                case "定额人工价差":
                    // The labor difference uses the coefficient directly, not as a percentage, and
                    // is not rounded here.
                    return GetRationFee("定额人工", bill) * mainBuildLabor;
                case "定额材料价差":
                    // Material rate is a percentage. For example, material 2000 with a StuffRate
                    // of 5 gives 100.
                    return (GetRationFee("定额材料", bill) * stuffCaterCost / 100).RoundAs(TotalPriceDigit);
                case "定额机械价差":
                    return (GetRationFee("定额机械", bill) * machineCost / 100).RoundAs(TotalPriceDigit);
                case "定额含税价差":
                    // Sum of the three tax-inclusive parts, each rounded separately.
                    return GetRationFee("定额人工含税价差", bill) + GetRationFee("定额材料含税价差", bill) + GetRationFee("定额机械含税价差", bill);
                case "定额人工含税价差":
                    // For example, a labor difference of 100 with a TaxRate of 9 gives 109.
                    return (GetRationFee("定额人工价差", bill) * (1 + this.TaxRate/100)).RoundAs(TotalPriceDigit);
                case "定额材料含税价差":
                    return (GetRationFee("定额材料价差", bill) * (1 + this.TaxRate / 100)).RoundAs(TotalPriceDigit);
                case "定额机械含税价差":
                    return (GetRationFee("定额机械价差", bill) * (1 + this.TaxRate / 100)).RoundAs(TotalPriceDigit);
                default:
                    // Unknown codes give null only when the bill has ration items; otherwise 0 was
                    // already returned above.
                    return null;
            }
        }

        /// <summary>
        /// 根据配置好的清单类型和参数名称计算材料参数的值，这是最终的参数计算，欲知道具体的参数，
        /// 可以找到参数在需要计算的对应的属性或者方法，方法的变量或返回值见1.5.3的取费表中需要的计算参数
        /// </summary>
        /// <param name="code">参数名称</param>
        /// <param name="bill">配置好的清单</param>
        /// <returns>材料参数值</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal? GetMaterialFee(string code, ResStandardDesignBillEntity bill)
        {
            // These delegates are locals, so they are assigned at most once per call and not kept
            // between calls.
            Func<ResMaterialQuantityEntity, decimal> MaterialCustodyMoney = null;
            Func<ResMaterialQuantityEntity, decimal> materialCustoryMoney = null;
            Func<ResMaterialQuantityEntity, decimal> materialTransportMoney = null;
            Func<ResMaterialQuantityEntity, decimal> materialTransportMoney2 = null;
            Func<ResMaterialQuantityEntity, decimal> materialCustodyMedium = null;
            Func<ResMaterialQuantityEntity, decimal> materialCustodyMedium2 = null;
            Func<ResMaterialQuantityEntity, decimal> materialSafekeepingFee = null;
            // 过滤材料
            IEnumerable<ResMaterialQuantityEntity> materialList = (from p in bill.GetEnumerator()
                                                                   where p is ResMaterialQuantityEntity
                                                                   select p as ResMaterialQuantityEntity);
            // A bill with no materials gives 0 for every code, including the aggregate ones.
            if (materialList.Count() == 0) return 0;
            decimal? value = 0;
            switch (code)
            {
                case "主材费":
                    return GetMaterialFee("甲供主材", bill) + GetMaterialFee("乙供主材", bill);
                case "甲供主材":
                    {
                        // 甲供 main material adds up market price, loss, transport fee and custody
                        // fee. For example, 1000 of market price with 20 loss, 10 transport and 5
                        // custody gives 1035.
                        value += materialList.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice);
                        value += GetMaterialFee("甲供主材损耗", bill);
                        value += GetMaterialFee("甲供主材配送费", bill);
                        IEnumerable<ResMaterialQuantityEntity> filterMaterialRange = materialList.Where(p => (p.Provider == "甲供") && p.IsCalculateCustodyFee);
                        if (MaterialCustodyMoney == null)
                            MaterialCustodyMoney = p => p.TotalMarketPrice * MaterialCustodyRate / 100;
                        // Custody is rounded once over the whole filtered set, not per item.
                        decimal t = filterMaterialRange.Sum(MaterialCustodyMoney).RoundAs(TotalPriceDigit);
                        value += t;
                        return value;
                    }
                case "乙供主材":
                    {
                        // Every provider other than 甲供 counts as 乙供 here.
                        value = materialList.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice);
                        value += GetMaterialFee("乙供主材损耗", bill);
                        value += GetMaterialFee("乙供主材配送费", bill);
                        IEnumerable<ResMaterialQuantityEntity> filterMaterialRange = materialList.Where(p => (p.Provider != "甲供") && p.IsCalculateCustodyFee);
                        if (materialCustoryMoney == null)
                            materialCustoryMoney = p => p.TotalMarketPrice * MaterialCustodyRate / 100;
                        decimal t = filterMaterialRange.Sum(materialCustoryMoney).RoundAs(TotalPriceDigit);
                        value += t;
                        return value;
                    }
                case "甲供主材损耗":
                    // Loss uses each item's own UllageRate as a percentage and is rounded after
                    // summing.
                    return (materialList.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100)).RoundAs(TotalPriceDigit);
                case "乙供主材损耗":
                    return (materialList.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100)).RoundAs(TotalPriceDigit);
                case "不计税主材":
                    {
                        // Only 甲供 materials marked 不计税 count toward 不计税主材.
                        value += materialList.Where(p => p.Tax == "不计税" && p.Provider == "甲供").Sum(p => p.TotalMarketPrice);
                        value += GetMaterialFee("不计税主材损耗", bill);
                        return value;
                    }
                case "不计税主材损耗":
                    return (materialList.Where(p => (p.Tax == "不计税" && p.Provider == "甲供")).Sum(p => (p.TotalMarketPrice * p.UllageRate / 100))).RoundAs(TotalPriceDigit);
                case "不计税乙供主材":
                    {
                        // Here only materials whose provider is exactly 乙供 count, unlike the other
                        // 乙供 codes, which take every non-甲供 provider.
                        value += materialList.Where(p => p.Tax == "不计税" && p.Provider == "乙供").Sum(p => p.TotalMarketPrice);
                        value += GetMaterialFee("不计税乙供主材损耗", bill);
                        return value;
                    }
                case "不计税乙供主材损耗":
                    return (materialList.Where(p => (p.Tax == "不计税" && p.Provider == "乙供")).Sum(p => (p.TotalMarketPrice * p.UllageRate / 100))).RoundAs(TotalPriceDigit);
                case "配送费":
                    {
                        decimal? pro = GetMaterialFee("甲供主材配送费", bill);
                        decimal? paro = GetMaterialFee("乙供主材配送费", bill);
                        // Both parts come from cases of this method that return a number.
                        return pro == null || paro == null ? null : pro + paro;
                    }
                case "甲供主材配送费":
                case "甲供材料配送费":                   
                    if (materialTransportMoney == null)
                        materialTransportMoney = p => p.TotalMarketPrice * MaterialTransportRate / 100;
                    // Only 甲供 items flagged IsTranPort pay the transport rate, and the sum is
                    // rounded once.
                    return materialList.Where(p => p.Provider == "甲供" && p.IsTranPort).Sum(materialTransportMoney).RoundAs(TotalPriceDigit);
                case "乙供主材配送费":
                case "乙供材料配送费":
                    if (materialTransportMoney2 == null)
                        materialTransportMoney2 = p => p.TotalMarketPrice * MaterialTransportRate / 100;
                    // Non-甲供 items flagged IsTranPort pay the same transport rate.
                    return materialList.Where(p => p.Provider != "甲供" && p.IsTranPort).Sum(materialTransportMoney2).RoundAs(TotalPriceDigit);
                case "采保费":
                    {
                        decimal? pro = GetMaterialFee("甲供主材采保费", bill);
                        decimal? paro = GetMaterialFee("乙供主材采保费", bill);
                        return pro == null || paro == null ? null : pro + paro;
                    }
                case "甲供主材采保费":
                case "甲供材料采保费":
                    if (materialCustodyMedium == null)
                        materialCustodyMedium = p => p.TotalMarketPrice * MaterialCustodyRate / 100;
                    // Custody fee applies only to items flagged IsCalculateCustodyFee.
                    return materialList.Where(p => p.Provider == "甲供" && p.IsCalculateCustodyFee).Sum(materialCustodyMedium).RoundAs(TotalPriceDigit);
                case "乙供主材采保费":
                case "乙供材料采保费":
                    if (materialCustodyMedium2 == null)
                        materialCustodyMedium2 = p => p.TotalMarketPrice * MaterialCustodyRate / 100;
                    return materialList.Where(p => p.Provider != "甲供" && p.IsCalculateCustodyFee).Sum(materialCustodyMedium2).RoundAs(TotalPriceDigit);
                case "主材卸车保管费":
                    if (materialSafekeepingFee == null)
                        materialSafekeepingFee = p => p.TotalMarketPrice * MaterialSafekeepingRate / 100;
                    // Unloading and safekeeping for materials applies only to 甲供 items flagged
                    // IsMaterialSafekeepingFee.
                    return materialList.Where(p => p.Provider == "甲供" && p.IsMaterialSafekeepingFee).Sum(materialSafekeepingFee).RoundAs(TotalPriceDigit);
                default:
                    // Unknown codes give null when the bill has materials.
                    return null;
            }
        }

        /// <summary>
        /// 根据配置好的清单类型和参数名称计算设备参数的值，这是最终的参数计算，欲知道具体的参数，
        /// 可以找到参数在需要计算的对应的属性或者方法，方法的变量或返回值见1.5.3的取费表中需要的计算参数
        /// </summary>
        /// <param name="code">参数名称</param>
        /// <param name="bill">配置好的清单</param>
        /// <returns>设备参数值</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal? GetEquipmentFee(string code, ResStandardDesignBillEntity bill)
        {
            Func<ResEquipmentQuantityEntity, decimal> equipmentSafekeepingFee = null;

            // 设备工程量列表
            IEnumerable<ResEquipmentQuantityEntity> equipmentList = (from p in bill.GetEnumerator()
                                                                     where p is ResEquipmentQuantityEntity
                                                                     select p as ResEquipmentQuantityEntity);
            // A bill with no equipment gives 0 for every code.
            if (equipmentList.Count() == 0) return 0;
            decimal? value = 0;
            switch (code)
            {
                case "设备费":
                    // Equipment fee is the 甲供 part plus everything else, each including its
                    // transport mix fee.
                    return GetEquipmentFee("甲供设备", bill) + GetEquipmentFee("乙供设备", bill);
                case "甲供设备":
                    // Market price plus the 甲供 transport mix fee computed by the recursive call.
                    value += equipmentList.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice);
                    value += GetEquipmentFee("甲供设备运杂费", bill);
                    return value;
                case "乙供设备":
                    value += equipmentList.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice);
                    value += GetEquipmentFee("乙供设备运杂费", bill);
                    return value;
                case "甲供设备运杂费":
                    // Each item's EquipmentTransportMixRate is a percentage of its market price,
                    // and the sum is rounded once.
                    return (equipmentList.Where(p => p.Provider == "甲供")).Sum(p => (p.TotalMarketPrice * p.EquipmentTransportMixRate / 100)).RoundAs(TotalPriceDigit);
                case "乙供设备运杂费":
                    return (equipmentList.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice * p.EquipmentTransportMixRate / 100)).RoundAs(TotalPriceDigit);
                case "设备卸车保管费":
                    if (equipmentSafekeepingFee == null)
                        equipmentSafekeepingFee = p => p.TotalMarketPrice * EquipmentSafekeepingRate / 100;
                    // Only 甲供 equipment flagged IsEquipmentSafeKeepingFee pays the safekeeping
                    // rate.
                    return (equipmentList.Where(p => p.Provider == "甲供" && p.IsEquipmentSafeKeepingFee).Sum(equipmentSafekeepingFee)).RoundAs(TotalPriceDigit);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 根据配置好的清单类型和参数名称计算独立费参数的值，这是最终的参数计算，欲知道具体的参数，
        /// 可以找到参数在需要计算的对应的属性或者方法，方法的变量或返回值见1.5.3的取费表中需要的计算参数
        /// </summary>
        /// <param name="code">参数名称</param>
        /// <param name="bill">配置好的清单</param>
        /// <returns>独立费参数值</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal? GetCommonFee(string code, ResStandardDesignBillEntity bill)
        {
            switch (code)
            {
                case "独立费":
                    {
                        IEnumerable<ResSingleFeeQuantityEntity> commonFeeList = from p in bill.GetEnumerator()
                                                                                where p is ResSingleFeeQuantityEntity
                                                                                select p as ResSingleFeeQuantityEntity;
                        // Independent fees are summed unrounded; a bill without any gives 0.
                        return commonFeeList.Sum(p => p.TotalMarketPrice);
                    }
            }
            // Only 独立费 is handled; any other code gives null.
            return null;
        }
        /// <summary>
        /// 返回指定目录下的资源，如果存在就返回，否则为null，主要用于工程窗口显示典型方案明细
        /// </summary>
        /// <param name="path">路径，如{Module/OpenStation/CowShed}</param>
        /// <returns>对应路径下的资源</returns>
        public object GetResourceByPath(string path)
        {
            // Without a TypicalManager no resource can be found, so null is returned.
            if (TypicalManager != null)
            {
                return this.TypicalManager.GetResourceByPath(path);
            }
            return null;
        }
        #endregion
    }
   


}
