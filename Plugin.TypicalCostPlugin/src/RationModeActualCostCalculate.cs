/*
 * Works out the building and installation cost of a unit project in ration mode. It splits the
 * project's children into installation and building parts for each catalog type, evaluates a fee
 * table on each part, and adds up the results. For each fee table, CalculateFeeTable clears the
 * items and calls CalculateFeeItem on them. CalculateFeeItem evaluates each formula in postfix
 * form on a string stack and uses CalculationStatusEnum marks to catch circular references.
 * GetOperand turns each token into another fee item, a project parameter from GetPara, or a
 * number. GetPara sends each parameter name to the ration, material, equipment or standalone-fee
 * sums, which walk the part's descendants and round to the project's digits. All state comes from
 * m_project, and the Synchronized methods lock on this instance; recursive calls on the same
 * thread re-enter that lock.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Model.ProjectModel;
using Model.FeeTableModel;
using Base.BaseData.CymerioException;

using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;


#endregion

namespace Plugin.TypicalCostPlugin
{
    /// <summary>
    /// 定额机械预算模式的单位工程计算功能类
    /// </summary>
    public class RationModeActualCostCalculate
    {
        #region 构造函数
        /// <summary>
        /// The project that supplies the mode, rounding digits, rates and fee tables for every
        /// calculation here; it is set once, in the constructor.
        /// </summary>
        private ProjectEntity m_project;
        /// <summary>
        /// The rounding digits for parameter sums, read again from the project on each access, so a
        /// change in the project's setting takes effect on the next calculation.
        /// </summary>
        public int TotalPriceDigit
        {
            get
            {
                return m_project.GetTotalPriceDigit();
            }
        }
        /// <summary>
        /// 设置工程，并获取对应工程的参数相关信息
        /// </summary>
        /// <param name="project">工程</param>
        public RationModeActualCostCalculate(ProjectEntity project)
        {
            // The project is not checked for null; a null project fails with the first member
            // access in any calculation.
            m_project = project;
        }
        #endregion

        #region 计算单位工程下各专业对应的建安造价功能，并返回计算后的单位工程
        /// <summary>
        /// 计算单位工程下各专业对应的建安造价功能
        /// </summary>
        /// <param name="combination">单位工程</param>
        /// <returns>建安费用，用于树节点显示，无实际意义</returns>
        public decimal CalculateActualCostRationMode(CatalogEntity combination)
        {
            // Any mode other than RATION returns 0 at once and leaves combination's fields
            // untouched.
            if (m_project.BaseInfo.ProjectMode != ProjectMode.RATION)
                return 0;

            // Both fields are reset because the loop below only adds into them; without the reset,
            // calling this twice would double the totals.
            combination.TotalPrice = 0;
            combination.RationDiffTaxFee = 0;

            //计算单位工程费，这个操作可以确保所有子目的合价都是正确的
            combination.CalculateSum(m_project);
            //获取专业分部部分
            foreach (var type in GlobalVariables.CatalogType.Keys)
            {
                // Each catalog type gets two new temporary catalogs that hold the matching
                // children of combination, one for installation and one for building;
                // combination's own child list is not changed.
                var azBuilding = GetSpecialityPart(combination, SpecialityType.INSTALL, type);
                var jzBuilding = GetSpecialityPart(combination, SpecialityType.BUILD, type);

                //计算安装取费表
                azBuilding.TotalPrice = CalculateFeeTable(azBuilding).Totalprice;
                //计算建筑取费表
                jzBuilding.TotalPrice = CalculateFeeTable(jzBuilding).Totalprice;

                //汇总建筑和安装造价
                combination.TotalPrice += azBuilding.TotalPrice + jzBuilding.TotalPrice;

                // The tax-inclusive ration price difference is summed here straight from the
                // rations, apart from the fee tables, so it is accumulated whether or not a fee
                // table formula uses it.
                combination.RationDiffTaxFee = combination.RationDiffTaxFee
                    + (GetRationFee("定额含税价差", azBuilding).GetValueOrDefault()
                    + GetRationFee("定额含税价差", jzBuilding).GetValueOrDefault());
            }

            // The value returned is ActualModuleCost, not the TotalPrice accumulated in the loop
            // above.
            return combination.ActualModuleCost;
        }


        /// <summary>
        /// Prices one catalog type of a catalog: both fee table totals, plus the equipment fee,
        /// plus the tax-inclusive price difference only when IsCollectFeeContainsDiff is false.
        /// Example: table totals 1000 and 500, equipment 200, difference 30 gives 1730 when the
        /// flag is false and 1700 when it is true.
        /// </summary>
        public decimal CalculateActualCost4OtherQuantity(CatalogEntity catalog, string type)
        {
            if (m_project.BaseInfo.ProjectMode != ProjectMode.RATION)
                return 0;
            decimal result = 0;//工程量清单模式下的最后总价
            // Holds only the equipment fee of both parts, which is added on top of the fee table
            // results.
            decimal tmpTotalPrice = 0;//只计算设备取费第一笔需要的总价
            decimal guiFeiDiffTax = 0;
            var azBuilding = GetSpecialityPart(catalog, SpecialityType.INSTALL, type);
            var jzBuilding = GetSpecialityPart(catalog, SpecialityType.BUILD, type);

            // CalculateFeeTable works on the object returned by Clone, so these calls leave the
            // project's stored fee table values unchanged.
            result += CalculateFeeTable(azBuilding).Totalprice + CalculateFeeTable(jzBuilding).Totalprice;

            //自动计算设备
            tmpTotalPrice = tmpTotalPrice
                + (GetEquipmentFee("设备费", azBuilding).GetValueOrDefault()
                + GetEquipmentFee("设备费", jzBuilding).GetValueOrDefault());
            //自动计算含税定额价差
            guiFeiDiffTax = GetRationFee("定额含税价差", azBuilding).GetValueOrDefault()
                + GetRationFee("定额含税价差", jzBuilding).GetValueOrDefault();

            //将需要加上的施工图差价添加到合价中
            if (m_project.BaseInfo.IsCollectFeeContainsDiff == false)
            {
                // The flag is false, so the tax-inclusive difference is added to the fee table
                // totals and the equipment fee.
                return result + tmpTotalPrice + guiFeiDiffTax;
            }
            else
            {
                // The flag is true, so the tax-inclusive difference is left out.
                return result + tmpTotalPrice;
            }

        }

        //获取专业分部中的项
        private CatalogEntity GetSpecialityPart(CatalogEntity combination, SpecialityType speciality, string typeName)
        {
            // The factory result is cast with as, so anything other than a CatalogEntity becomes
            // null and fails on the next line.
            var catalog = QuantityFactory.GetInstance(QuantityType.CATALOG, m_project) as CatalogEntity;
            // A child is kept when its topmost catalog ancestor has the requested speciality and
            // its catalog type name matches. A child is dropped only when it is both a ration and
            // named 地形增加费; a non-ration item with that name is still kept.
            catalog.Children.AddRange(combination.Children.Where(p => p.GetLastCatalogParent().SpecialityType == speciality
                && p.GetCatalogTypeName() == typeName && (p.Name != "地形增加费" || p.TypeID != QuantityType.RATION)));
            catalog.SpecialityType = speciality;
            // In CalculateActualCostRationMode, typeName always comes from the keys of this same
            // CatalogType collection.
            catalog.Name = GlobalVariables.CatalogType[typeName];
            // Setting Parent gives the temporary catalog a place under combination, although
            // combination's child list does not include it.
            catalog.Parent = combination;
            return catalog;
        }

        #endregion

        #region 建筑、安装取费表

        /// <summary>
        /// 根据建安费用表和取费表，计算取费表中所有取费项，并返回计算后的建安费用表
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public CollectFeeEntity CalculateFeeTable(CatalogEntity catalog)
        {
            //获取取费表项
            var feeTable = GetBillCollectFeeEntity(catalog);
            // Every item in the flattened table is zeroed first, so an item that evaluation never
            // reaches reports 0 rather than a value left over from earlier.
            foreach (CollectFeeEntity feeEntity in feeTable.GetEnumerator())
            {
                feeEntity.Unitprice = 0;
                feeEntity.Totalprice = 0;
            }

            // Only top-level items start an evaluation; nested items are reached through
            // CalculateFeeItem's recursion. An item already resolved as another item's operand is
            // marked DONE and skipped.
            foreach (var item in feeTable.Children)
            {
                var feeEntity = item;
                if (feeEntity.Status != CalculationStatusEnum.DONE)
                    CalculateFeeItem(feeEntity, feeTable, catalog);
            }
            // The table total is the last item named 合计 in flattened order; if no such item
            // exists, it is the last top-level item. When the table has no children, Totalprice is
            // not assigned here.
            bool flag = false;
            if (feeTable.Children.Count > 0)
            {
                // Despite its name, childCount holds the flattened list of items, not a number.
                var childCount = feeTable.GetEnumerator();
                for (int index = childCount.Count - 1; index >= 0; index--)
                {
                    CollectFeeEntity tempEntity = childCount[index];
                    // The search runs from the end, so with the order A, 合计, B the total comes
                    // from 合计, even though B comes later.
                    if ("合计" == tempEntity.Name)
                    {
                        feeTable.Totalprice = tempEntity.Totalprice;
                        flag = true;
                        break;
                    }
                }
                if (flag == false)
                {
                    // Fallback: the last top-level item is taken as the grand total.
                    feeTable.Totalprice = feeTable.Children[feeTable.Children.Count - 1].Totalprice;
                }
            }
            return feeTable;

        }

        /// <summary>
        /// 计算取费项，主要是取费项中计算公式中的代号的解析
        /// </summary>
        /// <param name="feeEntity">要计算的取费项</param>
        /// <param name="feeTable">该取费项所在取费表</param>
        /// <param name="catalog">该取费项对应的单位工程下的具体专业项</param>
        /// <returns>计算的合价</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal CalculateFeeItem(CollectFeeEntity feeEntity, CollectFeeEntity feeTable, CatalogEntity catalog)
        {

            // DONE returns the cached total. RUNNING means the item was reached again while still
            // being evaluated, which is a cycle. Example: with A = B and B = A, evaluating A marks
            // it RUNNING, B's operand comes back to A, and this exception is thrown.
            if (feeEntity.Status == CalculationStatusEnum.DONE)
                return feeEntity.Totalprice;
            else if (feeEntity.Status == CalculationStatusEnum.RUNNING)
                //出现闭环引用
                throw new CircularReferenceException("取费表中，出现计算公式循环引用，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);
            else
            {

                // The item is marked before any recursion starts; otherwise a self-reference would
                // recurse until the stack overflows.
                feeEntity.Status = CalculationStatusEnum.RUNNING;
                // The rounding digits for fee table items, separate from TotalPriceDigit, which is
                // used for parameter sums.
                int costTableDigit = catalog.Project.GetCostTableDigit();
                //如果是汇总项
                if (feeEntity.Children.Count > 0)
                {
                    // Holds the sum of the children's Totalprice values, each already multiplied
                    // by its own rate and rounded.
                    decimal totalVale_2 = 0;

                    foreach (CollectFeeEntity tmp in feeEntity.Children)
                    {
                        totalVale_2 += CalculateFeeItem(tmp, feeTable, catalog);
                    }
                    // A summary item with no formula takes the children's sum as its base.
                    // Example: children 300 and 200 with Rate 10 and 2 digits give Unitprice 500
                    // and Totalprice 50.00. With a formula, the children are still evaluated, but
                    // the formula alone sets the value.
                    if (StringExtend.IsBlank(feeEntity.Formula))
                    {
                        feeEntity.Unitprice = totalVale_2;
                        feeEntity.Totalprice = NumberExtend.RoundAs(totalVale_2 * feeEntity.Rate / 100, costTableDigit);
                        feeEntity.Status = CalculationStatusEnum.DONE;
                        return feeEntity.Totalprice;
                    }
                }

                //公式后序表达式
                IList<string> postfixOfFormula = FormulaUtil.TranPostfix(feeEntity.Formula);
                // A blank or empty formula gives no tokens, and the item resolves to zero.
                if (postfixOfFormula.Count == 0)
                {
                    feeEntity.Unitprice = 0;
                    feeEntity.Totalprice = 0;
                    feeEntity.Status = CalculationStatusEnum.DONE;
                    return feeEntity.Totalprice;
                }
                decimal operand1, operand2;
                // The stack holds strings, both raw tokens and intermediate results. An
                // intermediate result passes through GetOperand again when popped, and decimal
                // parsing turns it back into a number.
                Stack<string> operandStack = new Stack<string>();
                foreach (string item in postfixOfFormula)
                {
                    if (FormulaUtil.IsOperator(item))
                    {
                        // The right operand is popped first. Example: for "定额费 主材费 -", operand2 is
                        // 主材费 and operand1 is 定额费, so the result is 定额费 − 主材费.
                        operand2 = GetOperand(feeTable, operandStack, catalog);
                        operand1 = GetOperand(feeTable, operandStack, catalog);
                        // The result goes back onto the stack as text so later operators and the
                        // final resolve handle it like any token; ToString and TryParse both use
                        // the current culture.
                        operandStack.Push(FormulaUtil.Operate(operand1, operand2, item).ToString());
                    }
                    else
                    {
                        operandStack.Push(item);
                    }
                }

                // Exactly one value must be left. Two tokens with no operator leave two entries
                // and throw.
                if (operandStack.Count != 1)
                {
                    throw new InvalidFormulaException("取费表中，计算公式中无效，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);
                }
                else
                {
                    // The last entry is resolved here, so a formula that is just one code or
                    // number is evaluated only at this point.
                    decimal feeResult = GetOperand(feeTable, operandStack, catalog);
                    feeEntity.Unitprice = feeResult;
                    // Rate is a percentage of the formula value. Example: Unitprice 1000 with Rate
                    // 8 gives Totalprice 80.
                    feeEntity.Totalprice = NumberExtend.RoundAs(feeEntity.Unitprice * feeEntity.Rate / 100, costTableDigit);
                    feeEntity.Status = CalculationStatusEnum.DONE;
                    return feeEntity.Totalprice;
                }
            }
        }

        /// <summary>
        /// 获取建安费用表中对应代号的取费项，也可获取工程下基本参数相关费用如：
        /// 人工费、材料费、机械费、设备费、配送费、采保费等的计算结果
        /// </summary>
        /// <param name="feeTable">建安费用表</param>
        /// <param name="operandStack">操作数，在获取取费项过程中用到的中间结果集</param>
        /// <param name="catalog">单位工程下的具体专业</param>
        /// <returns>计算的费用结果</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private decimal GetOperand(CollectFeeEntity feeTable, Stack<string> operandStack, CatalogEntity catalog)
        {
            // An empty stack means an operator lacks an operand. The message quotes the table
            // root's formula, not the formula of the item being evaluated.
            if (operandStack.Count == 0)
            {
                throw new InvalidFormulaException("取费表中，计算公式中无效，公式：" + feeTable.Formula);
            }
            decimal feeResult;
            string symbol = operandStack.Pop();
            //判断取费项是否是取费表中的项
            if (feeTable[symbol] != null)
            {
                CollectFeeEntity feeItem = feeTable[symbol];
                feeResult = CalculateFeeItem(feeItem, feeTable, catalog);
            }
            else
            {
                // Null from GetPara means the symbol is not a known parameter name, so it is tried
                // as a number next.
                decimal? result = GetPara(symbol, catalog);
                if (result.HasValue)
                {
                    result = GetPara(symbol, catalog);
                    feeResult = result.HasValue ? result.GetValueOrDefault() : 0;
                }
                else
                {
                    //如果是数字，则代表普通的数字，否则抛出错误
                    if (!Decimal.TryParse(symbol, out feeResult))
                    {
                        // A symbol that is not a fee item, not a parameter and not a decimal stops
                        // the whole table calculation.
                        throw new InvalidParameterException("取费表中，计算公式中，代号" + symbol + "不是有效变量");
                    }
                }
            }
            return feeResult;
        }

        /// <summary>
        /// 获取建安取费表
        /// </summary>
        /// <param name="catalog">当前的单位工程</param>
        /// <returns>专业的取费表</returns>
        private CollectFeeEntity GetBillCollectFeeEntity(CatalogEntity catalog)
        {
            // With no fee tables in the project, a single 合计 item at 100% is used, whose formula
            // adds ration, main material and standalone fees.
            if (catalog.Project.CollectFeeTable.Count == 0)
            {
                //如果没有取费表，则提供默认的计算公式
                return new CollectFeeEntity
                {
                    Name = "合计",
                    Formula = "定额费+主材费+独立费",
                    Rate = 100
                };
            }
            // The first table in Values order wins when its Type matches the speciality set on the
            // temporary catalog and its TenderType is not TENDER_TYPE.
            var billFee = catalog.Project.CollectFeeTable.Values
                    .ToList().Find(p => p.Type == catalog.SpecialityType
                        && p.TenderType
                            != TenderType.TENDER_TYPE);
            if (billFee != null && billFee.FeeEntity != null)
            {
                // Evaluation resets and marks items, so it works on the object returned by Clone
                // rather than on the stored FeeEntity.
                return billFee.FeeEntity.Clone() as CollectFeeEntity;
            }
            else
            {
                // A matching table with no FeeEntity falls back to the same default 合计 formula.
                return new CollectFeeEntity
                {
                    Name = "合计",
                    Formula = "定额费+主材费+独立费",
                    Rate = 100
                };
            }
        }

        /// <summary>
        /// 获取费用代号对应的数据项
        /// </summary>
        /// <param name="symbol">费用代号</param>
        /// <param name="catalog">单位工程</param>
        /// <returns>数据项</returns>
        public decimal? GetPara(string symbol, CatalogEntity catalog)
        {
            // Maps formula parameter names to the fee functions. Unrecognised names return null,
            // which GetOperand takes to mean a possible number.
            switch (symbol)
            {
                case "定额费":
                    return GetRationFee("定额费", catalog);
                case "定额人工":
                    return GetRationFee("定额人工", catalog);
                case "定额材料":
                    return GetRationFee("定额材料", catalog);
                case "定额机械":
                    return GetRationFee("定额机械", catalog);
                //主材，设备参考定额模式
                case "主材费":
                    return GetMaterialFee("主材费", catalog);
                case "甲供主材":
                    return GetMaterialFee("甲供主材", catalog);
                case "乙供主材":
                    return GetMaterialFee("乙供主材", catalog);
                case "甲供主材损耗":
                    return GetMaterialFee("甲供主材损耗", catalog);
                case "乙供主材损耗":
                    return GetMaterialFee("乙供主材损耗", catalog);
                case "不计税主材":
                    return GetMaterialFee("不计税主材", catalog);
                case "不计税主材损耗":
                    return GetMaterialFee("不计税主材损耗", catalog);
                case "不计税甲供主材":
                    // 不计税甲供主材 resolves to the 不计税主材 calculation, which counts only 甲供 materials;
                    // the loss case below is handled the same way.
                    return GetMaterialFee("不计税主材", catalog);
                case "不计税甲供主材损耗":
                    return GetMaterialFee("不计税主材损耗", catalog);
                case "不计税乙供主材":
                    return GetMaterialFee("不计税乙供主材", catalog);
                case "不计税乙供主材损耗":
                    return GetMaterialFee("不计税乙供主材损耗", catalog);
                case "设备费":
                    return GetEquipmentFee("设备费", catalog);
                case "甲供设备":
                    return GetEquipmentFee("甲供设备", catalog);
                case "乙供设备":
                    return GetEquipmentFee("乙供设备", catalog);
                case "甲供设备运杂费":
                    return GetEquipmentFee("甲供设备运杂费", catalog);
                case "乙供设备运杂费":
                    return GetEquipmentFee("乙供设备运杂费", catalog);
                case "定额价差":
                    return GetRationFee("定额价差", catalog);
                case "定额人工价差":
                    return GetRationFee("定额人工价差", catalog);
                case "定额材料价差":
                    return GetRationFee("定额材料价差", catalog);
                case "定额机械价差":
                    return GetRationFee("定额机械价差", catalog);
                case "定额含税价差":
                    return GetRationFee("定额含税价差", catalog);
                case "定额人工含税价差":
                    return GetRationFee("定额人工含税价差", catalog);
                case "定额材料含税价差":
                    return GetRationFee("定额材料含税价差", catalog);
                case "定额机械含税价差":
                    return GetRationFee("定额机械含税价差", catalog);
                case "独立费":
                    return GetCommonFee("独立费", catalog);

                case "配送费":
                    return GetMaterialFee("配送费", catalog);
                case "甲供主材配送费":
                // The 材料 names are aliases of the 主材 names and give the same value.
                case "甲供材料配送费":
                    return GetMaterialFee("甲供主材配送费", catalog);
                case "乙供主材配送费":
                case "乙供材料配送费":
                    return GetMaterialFee("乙供主材配送费", catalog);
                case "采保费":
                    return GetMaterialFee("采保费", catalog);
                case "甲供主材采保费":
                case "甲供材料采保费":
                    return GetMaterialFee("甲供主材采保费", catalog);
                case "乙供主材采保费":
                case "乙供材料采保费":
                    return GetMaterialFee("乙供主材采保费", catalog);
                case "卸车保管费":
                    // Combines main material (甲供 items only) and equipment safekeeping fees, and
                    // returns null if either part is null.
                    var material = GetMaterialFee("主材卸车保管费", catalog);
                    var equipment = GetEquipmentFee("设备卸车保管费", catalog);
                    if (!(material.HasValue && equipment.HasValue))
                        return null;
                    else
                        return material.GetValueOrDefault() + equipment.GetValueOrDefault();
                case "主材卸车保管费":
                    return GetMaterialFee("主材卸车保管费", catalog);
                case "设备卸车保管费":
                    return GetEquipmentFee("设备卸车保管费", catalog);
                default:
                    return null;
            }
        }

        #endregion


        #region --取定额、主材、设备、取费分出的项
        /// <summary>
        /// 提取定额相关信息
        /// </summary>
        /// <param name="code">费用名称</param>
        /// <param name="catalog">专业分部</param>
        /// <returns></returns>
        private decimal? GetRationFee(string code, CatalogEntity catalog)
        {
            // Rations are taken from every descendant of the part. This is a lazy sequence that
            // each Sum below walks again.
            IEnumerable<RationEntity> rations = catalog.GetEnumerator().Where(p => p is RationEntity).Select(p => p as RationEntity);
            // With no rations, every code returns 0, including codes the switch would otherwise
            // reject with null.
            if (rations.Count() == 0)
                return 0;

            decimal buildLabor = 0, stuffLabor = 0, makeLabor = 0;
            string projectType = "";
            // Adjustment rates are looked up only for codes that contain 价差; for every other code
            // they stay 0, which the difference cases never use.
            if (code.Contains("价差"))
            {
                //配置了进行工料机价差的调整费用
                if (catalog.GetLastCatalogParent().SpecialityType == SpecialityType.BUILD)
                {
                    // The labour adjustment rate depends on the speciality of the topmost catalog
                    // ancestor. Any other speciality leaves the rate 0 and the speciality text
                    // empty.
                    buildLabor = catalog.Project.RateAdjustType.BuildLabor;
                    projectType = "建筑";
                }
                else if (catalog.GetLastCatalogParent().SpecialityType == SpecialityType.INSTALL)
                {
                    buildLabor = catalog.Project.RateAdjustType.InstallLabor;
                    projectType = "安装";
                }


                // Material and machine rates come from the item that matches both the speciality
                // text and the catalog type name; with no match, both rates are 0.
                var rationAdjustBean = catalog.Project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == projectType
                    && p.ProjectType == catalog.GetCatalogTypeName());
                if (rationAdjustBean != null)
                {
                    stuffLabor = rationAdjustBean.StuffRate;
                    makeLabor = rationAdjustBean.MachineRate;
                }
                else
                {
                    stuffLabor = 0;
                    makeLabor = 0;
                }
            }

            decimal? temp = 0, hadd = 0;
            decimal height = 0;
            switch (code)
            {
                //综合计算成通用的公式定额费=定额人工费+定额材料费+定额机械费
                case "定额费":
                    {
                        // The components are combined, and the result is null if any of them
                        // returns null.
                        var retation1 = GetRationFee("定额人工", catalog);
                        var ration2 = GetRationFee("定额材料", catalog);
                        var ration3 = GetRationFee("定额机械", catalog);
                        if (!(retation1.HasValue && ration2.HasValue && ration3.HasValue))
                            return null;
                        else
                            return retation1.GetValueOrDefault() + ration2.GetValueOrDefault() + ration3.GetValueOrDefault();
                    }
                case "定额人工"://定额人工费
                    // Labour is the ration total plus a terrain uplift on rations flagged IsAdd,
                    // in 架空 or 电缆 catalogs only. TerrainRate is used as a plain multiplier.
                    // Example: total 1000, flagged rations 400, rate 0.2 gives 1080.
                    temp = rations.Sum(p => p.TotalLaborFee);
                    if (catalog.GetCatalogTypeName() == "架空")
                    {
                        height = catalog.Project.BaseInfo.TerrainFactor.TerrainRate;
                        temp += rations.Where(p => p.IsAdd == true).Sum(p => p.TotalLaborFee) * height;
                    }
                    if (catalog.GetCatalogTypeName() == "电缆")
                    {
                        height = catalog.Project.BaseInfo.CableTerrainFactor.TerrainRate;
                        temp += rations.Where(p => p.IsAdd == true).Sum(p => p.TotalLaborFee) * height;
                    }
                    return NumberExtend.RoundAs(temp, TotalPriceDigit);
                case "定额材料"://定额材料费
                    // Material fees get no terrain uplift and are not rounded here.
                    return rations.Sum(p => p.TotalStuffFee);
                case "定额机械"://定额机械费

                    // Machine fees get the same terrain uplift as labour.
                    temp = rations.Sum(p => p.TotalMachineFee);
                    if (catalog.GetCatalogTypeName() == "架空")
                    {
                        height = catalog.Project.BaseInfo.TerrainFactor.TerrainRate;
                        temp += rations.Where(p => p.IsAdd == true).Sum(p => p.TotalMachineFee) * height;
                    }
                    if (catalog.GetCatalogTypeName() == "电缆")
                    {
                        height = catalog.Project.BaseInfo.CableTerrainFactor.TerrainRate;
                        temp += rations.Where(p => p.IsAdd == true).Sum(p => p.TotalMachineFee) * height;
                    }
                    return NumberExtend.RoundAs(temp, TotalPriceDigit);
                //定额价差也类似定额费，通过综合计算成比较通用的公式
                case "定额价差"://定额价差=定额人工价差+定额材料价差+定额机械价差,价差单位是元
                    {
                        var retation1 = GetRationFee("定额人工价差", catalog);
                        var ration2 = GetRationFee("定额材料价差", catalog);
                        var ration3 = GetRationFee("定额机械价差", catalog);
                        if (!(retation1.HasValue && ration2.HasValue && ration3.HasValue))
                            return null;
                        else
                            return retation1.GetValueOrDefault() + ration2.GetValueOrDefault() + ration3.GetValueOrDefault();
                    }
                case "定额人工价差"://定额人工价差
                    // The difference is based on the uplifted labour figure. That recursive call
                    // contains no 价差, so it skips the rate lookup. Example: 1080 at a rate of 5
                    // gives 54.
                    hadd = GetRationFee("定额人工", catalog);
                    decimal? hadd1 = hadd * buildLabor;
                    return NumberExtend.RoundAs(hadd1 / 100, TotalPriceDigit);//价差是元，以下代码以此类推        
                case "定额材料价差"://定额材料价差
                    hadd = GetRationFee("定额材料", catalog);
                    decimal? hadd2 = hadd * stuffLabor;
                    return NumberExtend.RoundAs(hadd2 / 100, TotalPriceDigit);

                case "定额机械价差"://定额机械价差
                    hadd = GetRationFee("定额机械", catalog);
                    decimal? hadd3 = hadd * makeLabor;
                    return NumberExtend.RoundAs(hadd3 / 100, TotalPriceDigit);
                //含税价差
                case "定额含税价差"://定额含税价差=定额人工含税价差+定额材料含税价差+定额机械含税价差,价差单位是元
                    {
                        var retation1 = GetRationFee("定额人工含税价差", catalog);
                        var ration2 = GetRationFee("定额材料含税价差", catalog);
                        var ration3 = GetRationFee("定额机械含税价差", catalog);
                        if (!(retation1.HasValue && ration2.HasValue && ration3.HasValue))
                            return null;
                        else
                            return retation1.GetValueOrDefault() + ration2.GetValueOrDefault() + ration3.GetValueOrDefault();
                    }
                case "定额人工含税价差"://定额人工含税价差
                    hadd = GetRationFee("定额人工价差", catalog);
                    // The tax factor is 1 + TaxRate/100. Example: a difference of 54 at a 9% tax
                    // rate gives 58.86. A null difference makes the product null.
                    decimal? tempTax = 1 + catalog.Project.BaseInfo.TaxRate / 100;
                    decimal? hadd4 = hadd * tempTax;
                    return NumberExtend.RoundAs(hadd4, TotalPriceDigit);//价差是元，以下代码以此类推        
                case "定额材料含税价差"://定额材料含税价差
                    hadd = GetRationFee("定额材料价差", catalog);
                    tempTax = 1 + catalog.Project.BaseInfo.TaxRate / 100;
                    decimal? hadd5 = hadd * tempTax;
                    return NumberExtend.RoundAs(hadd5, TotalPriceDigit);

                case "定额机械含税价差"://定额机械含税价差
                    hadd = GetRationFee("定额机械价差", catalog);
                    tempTax = 1 + catalog.Project.BaseInfo.TaxRate / 100;
                    decimal? hadd6 = hadd * tempTax;
                    return NumberExtend.RoundAs(hadd6, TotalPriceDigit);
                default:
                    return null;
            }
        }
        /// <summary>
        /// 计算对应专业分部中的主材的相关费用，
        /// </summary>
        /// <param name="code">主材费项</param>
        /// <param name="catalog">专业分部</param>
        /// <returns></returns>
        private decimal? GetMaterialFee(string code, CatalogEntity catalog)
        {
            decimal? temp = 0;
            // Materials are taken from every descendant, with MixtureRatioEntity items excluded.
            IEnumerable<MaterialEntity> materials = catalog.GetEnumerator().Where(p => p is MaterialEntity && !(p is MixtureRatioEntity)).Select(p => p as MaterialEntity);
            switch (code)
            {
                //综合成通用的类似定额费的公式
                case "主材费":
                    // Main material is the 甲供 portion plus the other-provider portion, and is null
                    // if either is null.
                    var ownerSupplied = GetMaterialFee("甲供主材", catalog);
                    var contractorSupplied = GetMaterialFee("乙供主材", catalog);
                    if (!(ownerSupplied.HasValue && contractorSupplied.HasValue))
                        return null;
                    else
                        return ownerSupplied.GetValueOrDefault() + contractorSupplied.GetValueOrDefault();
                case "甲供主材": //甲供主材
                    // Adds the market price, the loss and the distribution fee, then a custody fee
                    // that is the same formula as the 甲供主材采保费 case. Loss uses TotalMarketPrice,
                    // while distribution and custody use WithTaxTotalMarketPrice. Example: 10000
                    // market, 2% loss, 1% transport, 1.5% custody, with equal prices, gives 10450.
                    temp = temp + materials.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice);
                    temp = temp
                        + GetMaterialFee("甲供主材损耗", catalog)
                        + GetMaterialFee("甲供主材配送费", catalog);

                    temp = temp + NumberExtend.RoundAs(materials.Where(p => p.Provider == "甲供" && p.IsCalculateCustodyFee == true).Sum(p1 => p1.WithTaxTotalMarketPrice * catalog.Project.BaseInfo.MaterialCustodyRate / 100), TotalPriceDigit);
                    return temp;
                case "乙供主材": //乙供主材
                    // Every provider other than 甲供 is counted here, including blank values. The
                    // 不计税乙供 cases, by contrast, require exactly 乙供.
                    temp = temp + materials.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice);
                    temp = temp
                        + GetMaterialFee("乙供主材损耗", catalog)
                        + GetMaterialFee("乙供主材配送费", catalog);
                    //CustodyFee:参与采保费的材料费
                    temp = temp + NumberExtend.RoundAs(materials.Where(p => p.Provider != "甲供" && p.IsCalculateCustodyFee == true).Sum(p => p.WithTaxTotalMarketPrice * catalog.Project.BaseInfo.MaterialCustodyRate / 100), TotalPriceDigit);
                    return temp;
                //不含损耗的材料费
                case "甲供主材损耗": //甲供主材损耗
                    // Loss is each item's market price times its own UllageRate percentage.
                    return NumberExtend.RoundAs(materials.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100), TotalPriceDigit);
                case "乙供主材损耗": //乙供主材损耗
                    return NumberExtend.RoundAs(materials.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100), TotalPriceDigit);

                //不计税材料 和计税材料区分，那是因为配合记取安装费要单独将主材提取出来而做的变更，另外还新增单代号变量，如果是定额模式作为即时材料费的计算项，如果是清单模式则不影响计算。
                case "不计税主材":
                    // Untaxed main material covers only 甲供 items whose IsTax is 不计税, plus their
                    // loss; there is no distribution or custody fee.
                    temp = temp + materials.Where(p => p.IsTax == "不计税" && p.Provider == "甲供").Sum(p => p.TotalMarketPrice);
                    temp = temp
                        + GetMaterialFee("不计税主材损耗", catalog);
                    return temp;
                //不计税材料损耗
                case "不计税主材损耗":
                    return NumberExtend.RoundAs(materials.Where(p => p.IsTax == "不计税" && p.Provider == "甲供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100), TotalPriceDigit);
                case "不计税乙供主材": //不计税乙供主材
                    temp = temp + materials.Where(p => p.IsTax == "不计税" && p.Provider == "乙供").Sum(p => p.TotalMarketPrice);
                    temp = temp
                        + GetMaterialFee("不计税乙供主材损耗", catalog);
                    return temp;
                case "不计税乙供主材损耗": //不计税乙供主材损耗
                    return NumberExtend.RoundAs(materials.Where(p => p.IsTax == "不计税" && p.Provider == "乙供").Sum(p => p.TotalMarketPrice * p.UllageRate / 100), TotalPriceDigit);
                //配送费
                case "配送费":
                    ownerSupplied = GetMaterialFee("甲供主材配送费", catalog);
                    contractorSupplied = GetMaterialFee("乙供主材配送费", catalog);
                    if (!(ownerSupplied.HasValue && contractorSupplied.HasValue))
                        return null;
                    else
                        return ownerSupplied.GetValueOrDefault() + contractorSupplied.GetValueOrDefault();
                case "甲供主材配送费": //甲供主材配送费
                case "甲供材料配送费": //甲供材料配送费
                    // TransportIncludeUllage is read from m_project, while the rate is read from
                    // catalog.Project. Example: 1000 with tax at 2% loss and a 3% rate gives 30.6
                    // including loss and 30 without it.
                    if (m_project.BaseInfo.TransportIncludeUllage)
                    {
                        return NumberExtend.RoundAs(materials.Where(p => p.Provider == "甲供" && p.IsTranPort == true).Sum(p => p.WithTaxTotalMarketPrice * (100 + p.UllageRate) / 100 * catalog.Project.BaseInfo.MaterialTransportRate / 100), TotalPriceDigit);
                    }
                    else
                    {
                        return NumberExtend.RoundAs(materials.Where(p => p.Provider == "甲供" && p.IsTranPort == true).Sum(p => p.WithTaxTotalMarketPrice * catalog.Project.BaseInfo.MaterialTransportRate / 100), TotalPriceDigit);
                    }

                case "乙供主材配送费": //乙供主材配送费
                case "乙供材料配送费": //乙供材料配送费
                    if (m_project.BaseInfo.TransportIncludeUllage)
                    {
                        return NumberExtend.RoundAs(materials.Where(p => p.Provider != "甲供" && p.IsTranPort == true).Sum(p => p.WithTaxTotalMarketPrice * (100 + p.UllageRate) / 100 * catalog.Project.BaseInfo.MaterialTransportRate / 100), TotalPriceDigit);
                    }
                    else
                    {
                        return NumberExtend.RoundAs(materials.Where(p => p.Provider != "甲供" && p.IsTranPort == true).Sum(p => p.WithTaxTotalMarketPrice * catalog.Project.BaseInfo.MaterialTransportRate / 100), TotalPriceDigit);
                    }
                //采保费
                case "采保费":
                    ownerSupplied = GetMaterialFee("甲供主材采保费", catalog);
                    contractorSupplied = GetMaterialFee("乙供主材采保费", catalog);
                    if (!(ownerSupplied.HasValue && contractorSupplied.HasValue))
                        return null;
                    else
                        return ownerSupplied.GetValueOrDefault() + contractorSupplied.GetValueOrDefault();
                case "甲供主材采保费": //甲供主材采保费
                case "甲供材料采保费": //甲供材料采保费
                    // Custody fee is the tax-inclusive price times MaterialCustodyRate percent,
                    // for items flagged IsCalculateCustodyFee.
                    return NumberExtend.RoundAs(materials.Where(p => p.Provider == "甲供" && p.IsCalculateCustodyFee == true).Sum(p1 => p1.WithTaxTotalMarketPrice * catalog.Project.BaseInfo.MaterialCustodyRate / 100), TotalPriceDigit);
                case "乙供主材采保费": //乙供主材采保费
                case "乙供材料采保费": //乙供材料采保费
                    return NumberExtend.RoundAs(materials.Where(p => p.Provider != "甲供" && p.IsCalculateCustodyFee == true).Sum(p1 => p1.WithTaxTotalMarketPrice * catalog.Project.BaseInfo.MaterialCustodyRate / 100), TotalPriceDigit);

                case "主材卸车保管费"://主材卸车保管费
                    // Only 甲供 materials flagged IsSafeKeepingFee are counted, at
                    // MaterialSafekeepingRate percent of the tax-inclusive price.
                    return NumberExtend.RoundAs(materials.Where(p => p.Provider == "甲供" && p.IsSafeKeepingFee == true).Sum(p1 => p1.WithTaxTotalMarketPrice * catalog.Project.BaseInfo.MaterialSafekeepingRate / 100), TotalPriceDigit);
                default:
                    return null;
            }
        }
        /// <summary>
        /// 计算甲供、乙供设备相关费用
        /// </summary>
        /// <param name="code">设备费代号</param>
        /// <param name="catalog">专业分部</param>
        /// <returns></returns>
        private decimal? GetEquipmentFee(string code, CatalogEntity catalog)
        {
            decimal? temp = 0;
            // Equipment is taken from every descendant of the part.
            IEnumerable<EquipmentEntity> equipments = catalog.GetEnumerator().Where(p => p is EquipmentEntity).Select(p => p as EquipmentEntity);
            switch (code)
            {
                //综合得出更通用的公式
                case "设备费": //设备费
                    decimal? ownerSupplied = GetEquipmentFee("甲供设备", catalog);
                    decimal? contractorSupplied = GetEquipmentFee("乙供设备", catalog);
                    if (!(contractorSupplied.HasValue && ownerSupplied.HasValue))
                        return null;
                    else
                        return ownerSupplied.GetValueOrDefault() + contractorSupplied.GetValueOrDefault();
                case "甲供设备": //甲供设备费
                    // Equipment cost is the market price plus transport and miscellaneous charges
                    // from the case below.
                    temp = temp + equipments.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice);
                    temp = temp + GetEquipmentFee("甲供设备运杂费", catalog);
                    return temp;
                case "乙供设备": //乙供设备
                    temp = temp + equipments.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice);
                    temp = temp + GetEquipmentFee("乙供设备运杂费", catalog);
                    return temp;
                case "甲供设备运杂费": //甲供设备运杂费
                    // Each item uses its own EquipmentTransportMixRate. Example: 50000 at 2 gives
                    // 1000.
                    return NumberExtend.RoundAs(equipments.Where(p => p.Provider == "甲供").Sum(p => p.TotalMarketPrice * p.EquipmentTransportMixRate / 100), TotalPriceDigit);
                case "乙供设备运杂费": //乙供设备运杂费
                    return NumberExtend.RoundAs(equipments.Where(p => p.Provider != "甲供").Sum(p => p.TotalMarketPrice * p.EquipmentTransportMixRate / 100), TotalPriceDigit);
                //卸车保管费
                case "设备卸车保管费":
                    // Unlike materials, equipment safekeeping is based on TotalMarketPrice, not
                    // the tax-inclusive price, and counts 甲供 items only.
                    return NumberExtend.RoundAs(equipments.Where(p => p.Provider == "甲供" && p.IsSafeKeepingFee == true).Sum(p1 => p1.TotalMarketPrice * catalog.Project.BaseInfo.EquipmentSafekeepingRate / 100), TotalPriceDigit);
                default:
                    return null;

            }
        }
        /// <summary>
        /// 计算独立费的合价
        /// </summary>
        /// <param name="code">独立费</param>
        /// <param name="catalog">专业分部</param>
        /// <returns></returns>
        private decimal? GetCommonFee(string code, CatalogEntity catalog)
        {
            switch (code)
            {
                case "独立费":
                    // Standalone fees are summed from every descendant without rounding; with none
                    // present, the sum is 0.
                    IEnumerable<SingleFeeEntity> fees = catalog.GetEnumerator().Where(p => p is SingleFeeEntity).Select(p => p as SingleFeeEntity);
                    return fees.Sum(p => p.TotalSingleFee);
                default:
                    return null;
            }
        }
        #endregion
    }
}
