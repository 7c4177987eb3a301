/*
 * Computes fee tables for a project's quantity tables. It walks the catalog tree, evaluates each
 * bill's fee items on a clone of a fee-table template, and writes totals and unit prices back onto
 * the catalog entities. Calculate() is the entry point: it zeroes every project template,
 * recomputes their rates, then recurses through the quantity tables. CalculateFeeTable and
 * CalculateTenderFeeTable evaluate items through CalculateFeeItem and GetOperand, which form a
 * postfix formula evaluator. While m_isAddUp is set, each bill's amounts are also added into its
 * project template, so templates end up holding project-wide sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseData.CymerioException;
using Base.BaseInterface;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace Business.CalculateFeeTable
{
    /// <summary>
    /// 这是项目取费计算类。
    /// </summary>
    public class CollectFeeCalculate : ICalculate
    {
        #region 字段
        /// <summary>
        /// 项目实体
        /// </summary>
        private ProjectEntity m_project;

        /// <summary>
        /// 是否汇总计算
        /// </summary>
        private bool m_isAddUp;
        #endregion

        #region 方法
        #region 构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="project">项目</param>
        public CollectFeeCalculate(ProjectEntity project)
        {
            // All results are written into this project's catalog entities and into its
            // CollectFeeTable templates.
            m_project = project;
        }
        #endregion

        #region 计算方法
        /// <summary>
        /// 计算方法
        /// 首先，初始化取费表项。
        /// 然后，依次计算项目中各工程量表的取费。
        /// </summary>
        /// <remarks>
        /// 应当保证该方法是单线程运行的，因此采用MethodImplOptions.Synchronized来进行多线程锁定
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
        public void Calculate()
        {
            // m_isAddUp turns on accumulation into the project templates for this run. After a
            // normal return it is false again, so direct calls to the public fee-table methods
            // compute results without adding them into the templates.
            m_isAddUp = true;
            // Holds an exception from the build or install table so the remaining tables are still
            // calculated before it is rethrown. If both fail, only the install table's exception
            // is kept.
            Exception holdException = null;
            // Must run before any table is calculated: it zeroes the templates that bill results
            // are added into and recomputes each template item's Rate from its rate formula.
            InitCollectFeeTable();
            // PROJECT_EDE projects calculate only the build, install and backout tables. Other
            // project types also calculate the main, overhead lines and cables tables, and none of
            // their failures are caught.
            if (m_project.BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                try
                {
                    Calculate(m_project.BuildQuantityTable);
                }
                catch (Exception ex)
                {
                    holdException = ex;
                }
                try
                {
                    Calculate(m_project.InstallQuantityTable);
                }
                catch (Exception ex)
                {
                    holdException = ex;
                }
                // A failure here is not caught, so it propagates directly instead of any exception
                // held above.
                Calculate(m_project.BackoutQuantityTable);
            }
            else//如果是装饰工程
            {
                Calculate(m_project.BuildQuantityTable);
                Calculate(m_project.InstallQuantityTable);
                Calculate(m_project.BackoutQuantityTable);
                Calculate(m_project.MainQuantityTable);
                Calculate(m_project.OverheadLinesQuantityTable);
                Calculate(m_project.CablesQuantityTable);
            }
            //抛出异常
            if (holdException != null)
            {
                throw holdException;
            }
            m_isAddUp = false;
        }

        /// <summary>
        /// 递归计算项目分类的取费
        /// 对于最末级项目分类，计算相应取费；
        /// 对于其他项目分类，先计算子分类，再汇总。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void Calculate(CatalogEntity catalogEntity)
        {
            // Absent tables, and children that fail the CatalogEntity cast in the recursion below,
            // arrive here as null and end the branch without effect.
            if (catalogEntity == null)
            {
                return;
            }

            // Leaves are priced directly. Inner catalogs first recurse into all their children and
            // only then call Calculate(m_project, false) on themselves, so every child is finished
            // before its parent.
            if (catalogEntity.IsLastCatalog())
            {
                //招投标报价计算方式下
                if (m_project.BaseInfo.ProjectMode == ProjectMode.BILL && 
                     catalogEntity.TypeID == QuantityType.CATALOG)
                {
                    // In BILL mode a leaf CATALOG entry resets its own totals, prices each
                    // CatalogEntity child, and then runs its own Calculate(m_project, false) once
                    // every child has its prices.
                    catalogEntity.TotalPrice = 0;
                    catalogEntity.ComprehensivePrice = 0;
                    // Children that are not CatalogEntity are skipped by the as-cast below.
                    foreach (QuantityBaseEntity feeItem in catalogEntity.Children)
                    {
                        var catalogItem = feeItem as CatalogEntity;
                        if (catalogItem != null)
                        {
                            //如果是锁定总价费
                            if (catalogItem.IsSettlementLock) 
                            {
                                // A settlement-locked child must be a BillEntity, and its prices
                                // are rebuilt from stored values instead of the fee table.
                                // Example: UnitPrice 12.5 × Amount 4 gives TotalPrice 50;
                                // ComprehensiveUnitPriceOrg 20 × BillFloatRate 1.1 gives 22, and
                                // 22 × 4 gives ComprehensivePrice 88. Each value is rounded to the
                                // project's digits.
                                BillEntity bill = catalogItem as BillEntity;
                                bill.TotalPrice = NumberExtend.RoundAs(bill.UnitPrice * bill.Amount,
                                                      ProjectExtend.GetTotalPriceDigit(bill.Project));
                                bill.ComprehensiveUnitPrice = NumberExtend.RoundAs(bill.ComprehensiveUnitPriceOrg *
                                                                                   bill.BillFloatRate, ProjectExtend.GetUnitDigit(catalogItem.Project));
                                bill.ComprehensivePrice = NumberExtend.RoundAs(bill.ComprehensiveUnitPrice * bill.Amount,
                                                      ProjectExtend.GetTotalPriceDigit(bill.Project));
                            }
                            else
                            {
                                // TotalPrice comes from the bill's own fee table, chosen by
                                // FeeTableID. ComprehensivePrice below comes from the tender
                                // analysis table, which is matched by speciality.
                                catalogItem.TotalPrice = CalculateFeeTable(catalogItem).Totalprice;
                                //计算取费表之 《招标报价分析计算》
                                CollectFeeEntity collectFeeEntity = CalculateTenderFeeTable(catalogItem);
                                // CalculateTenderFeeTable returns null for backout specialities or
                                // when there is no speciality parent. In that case the
                                // comprehensive price equals the fee-table total.
                                if (collectFeeEntity != null)
                                {
                                    catalogItem.ComprehensivePrice = collectFeeEntity.Totalprice;
                                }
                                else
                                {
                                    catalogItem.ComprehensivePrice = catalogItem.TotalPrice;
                                }
                                // In lock-settlement projects both totals are scaled by the bill's
                                // float rate, which requires the child to be a BillEntity.
                                // Example: 1000 × 0.95 gives 950, rounded to cost-table digits.
                                if (m_project.BaseInfo.IsLockSettlementProject())//如果是锁定结算项目，则费用乘以浮动率
                                {
                                    var bill = catalogItem as BillEntity;
                                    bill.TotalPrice = NumberExtend.RoundAs(
                                        bill.TotalPrice * bill.BillFloatRate,
                                        ProjectExtend.GetCostTableDigit(m_project));
                                    bill.ComprehensivePrice = NumberExtend.RoundAs(
                                        bill.ComprehensivePrice * bill.BillFloatRate,
                                        ProjectExtend.GetCostTableDigit(m_project));
                                }
                                // Unit prices are derived back from the totals, so they include
                                // any float-rate scaling. A zero Amount gives zero unit prices
                                // instead of a division. Example: TotalPrice 950 and Amount 4 give
                                // UnitPrice 237.5, rounded to unit digits.
                                if (catalogItem.Amount != 0)
                                {
                                    catalogItem.UnitPrice = NumberExtend.RoundAs(
                                        catalogItem.TotalPrice / catalogItem.Amount,
                                        ProjectExtend.GetUnitDigit(catalogItem.Project));
                                    catalogItem.ComprehensiveUnitPrice = NumberExtend.RoundAs(
                                        catalogItem.ComprehensivePrice / catalogItem.Amount,
                                        ProjectExtend.GetUnitDigit(catalogItem.Project));
                                }
                                else
                                {
                                    catalogItem.UnitPrice = 0;
                                    catalogItem.ComprehensiveUnitPrice = 0;
                                }
                            }
                        }
                    }
                    catalogEntity.Calculate(m_project, false);
                   

                }
                else//其他模式下的计算方式
                {
                    // Outside BILL mode, and for leaves whose TypeID is not CATALOG, only
                    // TotalPrice is set, from the fee-table total. No unit or comprehensive price
                    // is set here.
                    catalogEntity.TotalPrice = CalculateFeeTable(catalogEntity).Totalprice;
                }
            }
            else
            {
                foreach (QuantityBaseEntity quantityItem in catalogEntity.Children)
                {
                    Calculate(quantityItem as CatalogEntity);
                }

                //状态设为已计算
                catalogEntity.Calculate(m_project, false);
            }
        }

        #endregion


        #region 计算取费明细表
        /// <summary>
        /// 计算取费明细表
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public CollectFeeEntity CalculateFeeTable(CatalogEntity catalogEntity)
        {
            // Returns the evaluated fee tree for one catalog entry, or null when the entry is null
            // or has no speciality parent. Bills, and leaf catalogs in RATION mode, are evaluated
            // item by item. Any other entry gets the item-wise sum of its children's results.
            if (catalogEntity == null)
            {
                return null;
            }

            CollectFeeEntity feeEntity = null;       
            // feeTemplete stays null unless a project template is used, and that alone decides
            // whether the result is added into a template below.
            CollectFeeEntity feeTemplete = null;

            //计算原始数据
            //子目或非定额子目计算
            CatalogEntity catalogSpeciality = (catalogEntity.GetLastCatalogParent() as CatalogEntity);//对应专业的项目分类,以便获取相应的取费模板,计算取费

            //找不到相应的项目分类，退出计算
            if (catalogSpeciality == null)
            {
                // Without a speciality parent no template can be chosen, so nothing is calculated,
                // not even the entry's own data.
                return null;
            }

            //计算项目分类自身数据
            catalogEntity.Calculate(m_project, true);

            //建筑安装工程中该专业按基数费用和费率直接计算
            if (m_project.BaseInfo.SoftType == SoftType.PROJECT_EDE && catalogSpeciality.SpecialityType == SpecialityType.BACKOUT)
            {
                // In PROJECT_EDE projects a backout speciality uses no template. The result is a
                // single finished total of base fee × BackoutRate / 100. Example: labour 2000 plus
                // labour price difference 300 at rate 5 gives 115.
                feeEntity = new CollectFeeEntity();
                feeEntity.Name = "合计";

                feeEntity.Formula = catalogSpeciality.BackoutBaseFee;

                // Only this exact BackoutBaseFee text adds the labour price difference; any other
                // text uses quota labour alone. Missing values count as 0.
                if (feeEntity.Formula == "定额人工费(含价差)")//含价差时，用定额人工价差和定额人工汇总
                {
                    feeEntity.Unitprice = (catalogEntity["定额人工价差"] ?? 0) + (catalogEntity["定额人工"] ?? 0);
                }
                else
                {
                    feeEntity.Unitprice = catalogEntity["定额人工"] ?? 0;
                }

                feeEntity.Rate = catalogSpeciality.BackoutRate;
                feeEntity.Totalprice = NumberExtend.RoundAs(feeEntity.Unitprice * feeEntity.Rate / 100, ProjectExtend.GetCostTableDigit(m_project));
                // It is marked DONE and has no children, so the evaluation loop below leaves it
                // untouched.
                feeEntity.Status = CalculationStatusEnum.DONE;
            }
            //确定取费所使用的模板
            else if (StringExtend.IsBlank(catalogEntity.FeeTableID) || !m_project.CollectFeeTable.Keys.Contains(catalogEntity.FeeTableID))
            {
                // When FeeTableID is blank or names no template held by the project, a default
                // single-row entity is built. It has no child items, so the loops below evaluate
                // nothing for it.
                feeEntity = new CollectFeeEntity();
                feeEntity.Name = "合计";
                feeEntity.Formula = "定额费+主材费+独立费";
                feeEntity.Rate = 100;
            }
            else
            {
                // The project template itself is kept in feeTemplete so it can receive this bill's
                // sums; only the clone is evaluated.
                feeTemplete = m_project.CollectFeeTable[catalogEntity.FeeTableID].FeeEntity;

                //取费最终结果
                feeEntity = feeTemplete.Clone() as CollectFeeEntity;

                //初始化取费最终结果
                foreach (CollectFeeEntity feeItem in feeEntity.GetEnumerator())
                {
                    // Zeroes any amounts the clone carries over, so the evaluation starts from
                    // nothing.
                    feeItem.Unitprice = 0;
                    feeItem.Totalprice = 0;
                }
            }

            // Bills, and leaf catalogs in RATION mode, are evaluated from their formulas. Every
            // other entry is summed from its children.
            if (catalogEntity.TypeID == QuantityType.BILL
                || (m_project.BaseInfo.ProjectMode == ProjectMode.RATION && catalogEntity.IsLastCatalog()))//费用计提基数或取费文件模式
            {
                //计算各子项的取费
                foreach (CollectFeeEntity feeItem in feeEntity.Children)
                {
                    // Items already DONE keep their value. CalculateFeeItem also marks DONE any
                    // item it reaches as an operand of an earlier formula.
                    if (feeItem.Status == CalculationStatusEnum.DONE)
                    {
                        continue;
                    }
                    // Only direct children are started here. Nested items are reached through
                    // CalculateFeeItem's recursion into children and formula references.
                    CalculateFeeItem(feeItem, catalogEntity, feeEntity);
                }

                //特殊处理，如果没有取费项目“合计”则把最后一行的值作为合计
                bool isExist = false;
                if (feeEntity.Children.Count > 0)
                {
                    // Scans the flattened items from the end for the last one named "合计". If there
                    // is none, the last direct child's total is used. Example: items [A=100,
                    // 合计=130, B=20] give 130.
                    for (int i = feeEntity.GetEnumerator().Count - 1; i >= 0; i--)
                    {
                        CollectFeeEntity lastItem = feeEntity.GetEnumerator()[i];
                        if ("合计" == lastItem.Name)
                        {
                            feeEntity.Totalprice = lastItem.Totalprice;
                            isExist = true;
                            break;
                        }
                    }
                    if (!isExist)
                    {
                        feeEntity.Totalprice = feeEntity.Children[feeEntity.Children.Count - 1].Totalprice;
                    }
                }
                // During a run, this bill's item amounts are added into the project template by
                // code. With no template (feeTemplete null) nothing is added.
                if(m_isAddUp)AddUpCollectFeeTable(feeTemplete, feeEntity);
            }
            else
            {
                // Non-bill entries sum their children's fee trees into feeEntity item by item.
                // SingleFeeEntity children are not included.
                foreach (QuantityBaseEntity quantityItem in catalogEntity.Children)
                {
                    if (quantityItem is SingleFeeEntity)
                    {
                        continue;
                    }
                    CollectFeeEntity subCollectFee = CalculateFeeTable(quantityItem as CatalogEntity);
                    // A null child result, such as one from a child with no speciality parent,
                    // adds nothing. Otherwise every code in the child result must exist in
                    // feeEntity.
                    AddUpCollectFeeTable(feeEntity, subCollectFee);
                }
            }

            return feeEntity;
        }
        #endregion


        #region 招投标计算

        /// <summary>
        /// 招投标分析计算取费
        /// </summary>
        /// <param name="catalogEntity">清单实体</param>
        /// <returns>清单实体</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public CollectFeeEntity CalculateTenderFeeTable(CatalogEntity catalogEntity)
        {
            // Follows CalculateFeeTable for the tender analysis table, with three differences: the
            // template is chosen by speciality type instead of FeeTableID, backout specialities
            // return null, and the entry's own Calculate is not called.
            if (catalogEntity == null)
            {
                return null;
            }

            CollectFeeEntity feeEntity = null;
            //计算原始数据
            //租单目或非定额子目计算
            QuantityBaseEntity catalogSpeciality = catalogEntity.GetLastCatalogParent();//对应专业的项目分类,以便获取相应的取费模板,计算取费

            if (catalogSpeciality == null || catalogSpeciality.SpecialityType == SpecialityType.BACKOUT)
            {
                return null;
            }

            // Takes the first project template whose TenderType is TENDER_TYPE and whose Type
            // matches the speciality, in the order of the dictionary's Values.
            FeeTableTemplate<CollectFeeEntity> feeTableTemplate = m_project.CollectFeeTable.Values.ToList().Find(p =>
                p.TenderType == TenderType.TENDER_TYPE
                && p.Type == catalogSpeciality.SpecialityType);

            if (feeTableTemplate != null)
            {
                //序列化拷贝
                feeEntity = feeTableTemplate.FeeEntity.Clone() as CollectFeeEntity;

                //初始化招标报价费用K列
                foreach (CollectFeeEntity feeItem in feeEntity.GetEnumerator())
                {
                    feeItem.Unitprice = 0;
                    feeItem.Totalprice = 0;
                }
            }
            else
            {
                // Without a matching template a single-row default is used. Its formula lacks the
                // third term found in CalculateFeeTable's default.
                feeEntity = new CollectFeeEntity();
                feeEntity.Name = "合计";
                //如果没有找到对应的的取费模板 则使用通用方法计算综合费
                feeEntity.Formula = "定额费+主材费";
                feeEntity.Rate = 100;
            }

            // Only BILL entries are evaluated here, even in RATION mode; all others are summed
            // from their children.
            if (catalogEntity.TypeID == QuantityType.BILL)//费用计提基数
            {
                //计算取费
                foreach (CollectFeeEntity feeItem in feeEntity.Children)
                {
                    if (feeItem.Status == CalculationStatusEnum.DONE)
                    {
                        continue;
                    }
                    CalculateFeeItem(feeItem, catalogEntity, feeEntity);
                }

                //特殊处理，如果没有取费项目“合计”则把最后一行的值作为合计
                bool isExist = false;
                if (feeEntity.Children.Count > 0)
                {
                    for (int i = feeEntity.GetEnumerator().Count - 1; i >= 0; i--)
                    {
                        CollectFeeEntity lastItem = feeEntity.GetEnumerator()[i];
                        if ("合计" == lastItem.Name )
                        {
                            feeEntity.Totalprice = lastItem.Totalprice;
                            isExist = true;
                            break;
                        }
                    }
                    if (!isExist)
                    {
                        feeEntity.Totalprice = feeEntity.Children[feeEntity.Children.Count - 1].Totalprice;
                    }
                }
                // The result is added into a project template only when one was found.
                if(m_isAddUp && feeTableTemplate != null) AddUpCollectFeeTable(feeTableTemplate.FeeEntity, feeEntity);
            }
            else
            {
                foreach (QuantityBaseEntity quantityItem in catalogEntity.Children)
                {
                    if (quantityItem is SingleFeeEntity)
                    {
                        // A SingleFeeEntity's TotalSingleFee goes straight onto the last direct
                        // item of the result. Example: last item 500 plus single fee 40 gives 540.
                        // With a childless default result the fee is not added.
                        if (feeEntity.Children.Count > 0)
                        {
                            //通用计算方法不需要进行步长切割。
                            feeEntity.Children[feeEntity.Children.Count - 1].Totalprice += (quantityItem as SingleFeeEntity).TotalSingleFee;
                        }
                        continue;
                    }
                    CollectFeeEntity subCollectFee = CalculateTenderFeeTable(quantityItem as CatalogEntity);
                    AddUpCollectFeeTable(feeEntity, subCollectFee);
                }
            }
            return feeEntity;
        }

        #endregion


        #region 取在取费表模板中某一取费项的费用
        
        /// <summary>
        /// 取在取费表模板中某一取费项的费用
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private decimal CalculateFeeItem(CollectFeeEntity feeEntity, CatalogEntity catalogEntity, CollectFeeEntity feeTable)
        {
            // Evaluates one fee item and returns its rounded Totalprice. Status serves as both
            // memo and cycle guard: DONE returns the cached total, and RUNNING means the item was
            // reached again while its own children or formula were still being evaluated, e.g.
            // item 1 = item 2 + X while item 2 = item 1 × 0.1.
            if (feeEntity.Status == CalculationStatusEnum.DONE)
            {
                return feeEntity.Totalprice;
            }
            else if (feeEntity.Status == CalculationStatusEnum.RUNNING)
            {
                throw new CircularReferenceException("取费表中，出现计算公式循环引用，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);
            }
            else
            {
                // Set before any child or operand is evaluated, so any path leading back to this
                // item hits the RUNNING check.
                feeEntity.Status = CalculationStatusEnum.RUNNING;
            }
            int digit=ProjectExtend.GetCostTableDigit(m_project);
            // Children are evaluated first, each one rounded. An item without a formula takes
            // their sum as Unitprice; for example, children 300 and 200 at Rate 100 give 500. An
            // item with a formula still evaluates its children but then uses only the formula.
            if (feeEntity.Children.Count > 0)
            {
                decimal itemValue = 0;
                foreach (CollectFeeEntity item in feeEntity.Children)
                {
                    itemValue += CalculateFeeItem(item, catalogEntity, feeTable);
                }
                //解决取费表中预留子目，无计算公式的情况
                if (StringExtend.IsBlank(feeEntity.Formula))
                {
                    feeEntity.Unitprice = itemValue;
                    feeEntity.Totalprice = NumberExtend.RoundAs(itemValue * feeEntity.Rate / 100, digit);
                    feeEntity.Status = CalculationStatusEnum.DONE;
                    return feeEntity.Totalprice;
                }
            }

            // An empty postfix token list finishes the item at zero.
            IList<string> postfixStack = FormulaUtil.TranPostfix(feeEntity.Formula);
            if (postfixStack.Count == 0)
            {
                feeEntity.Unitprice = 0;
                feeEntity.Totalprice = 0;
                feeEntity.Status = CalculationStatusEnum.DONE;
                return feeEntity.Totalprice;
            }

            Stack<string> operandStack = new Stack<string>();

            foreach (string code in postfixStack)
            {
                // Operands are popped right-hand first. For A-B (postfix A B -), operand1 is B and
                // Operate receives (A, B). Each intermediate result is pushed back as text and
                // resolved again by GetOperand.
                if (FormulaUtil.IsOperator(code))
                {
                    decimal operand1 = GetOperand(feeTable, catalogEntity, operandStack);
                    decimal operand2 = GetOperand(feeTable, catalogEntity, operandStack);
                    operandStack.Push(FormulaUtil.Operate(operand2, operand1, code).ToString());
                }
                else
                {
                    operandStack.Push(code);
                }
            }

            // A well-formed formula leaves exactly one token. More than one means operators are
            // missing; too few operands already threw in GetOperand.
            if (operandStack.Count != 1)
            {
                throw new InvalidFormulaException("取费表中，计算公式中无效，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);
            }

            // The last token is resolved like any other operand, so a formula that is a single
            // code or number also works. Rate is applied as a percentage: Unitprice 1000 at Rate
            // 3.5 gives Totalprice 35.
            decimal unitPrice = GetOperand(feeTable, catalogEntity, operandStack);
            feeEntity.Unitprice = unitPrice;
            feeEntity.Totalprice = NumberExtend.RoundAs(feeEntity.Unitprice * feeEntity.Rate / 100, digit);
            feeEntity.Status = CalculationStatusEnum.DONE;
            return feeEntity.Totalprice;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private decimal GetOperand(CollectFeeEntity feeTable, CatalogEntity catalogEntity, Stack<string> operandStack)
        {
            // An empty stack means an operator lacked an operand. The message quotes feeTable's
            // root formula, not the formula of the item being evaluated.
            if (operandStack.Count == 0)
            {
                throw new InvalidFormulaException("取费表中，计算公式中无效，公式：" + feeTable.Formula);
            }
            decimal value;
            // A token resolves in this order: a fee item code in the same table (evaluated on
            // demand), then a catalog value of that name (null counts as 0), then a numeric
            // literal. A code shared by a fee item and a catalog value resolves to the fee item.
            string code = operandStack.Pop();
            if (feeTable[code] != null)
            {
                CollectFeeEntity item = feeTable[code];
                value = CalculateFeeItem(item, catalogEntity, feeTable);
            }
            else if (catalogEntity[code] != null)
            {
                value = catalogEntity[code] ?? 0;
            }
            else
            {
                if (!decimal.TryParse(code, out value))
                {
                    throw new InvalidParameterException("取费表中，计算公式中，代号" + code + "不是有效变量");
                }
            }
            return value;
        }
        #endregion

        #region 初始化取费表
        /// <summary>
        /// 初始化项目中的取费表模板，将取费表模板的各金额置为0，并计算费率.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void InitCollectFeeTable()
        {
            // Unitprice and Totalprice are both cleared, so each run adds up from zero.
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> keyValue in m_project.CollectFeeTable)
            {
                //初始化费用表各项的各金额
                ClearCollectFeeTable(keyValue.Value.FeeEntity);
            }

            // Rates are computed only after every template has been cleared. Every item's Rate is
            // overwritten on each run.
            foreach (FeeTableTemplate<CollectFeeEntity> item in m_project.CollectFeeTable.Values)
            {
                //计算费率表达式中的变量的值
                CalcFeeTableRateFormula(item);
            }
        }

        /// <summary>
        /// 计算费率表达式中的变量的值
        /// </summary>
        /// <param name="feeTableTemplate">取费表模板</param>
        private void CalcFeeTableRateFormula(FeeTableTemplate<CollectFeeEntity> feeTableTemplate)
        {
            // Items without a RateFormula get Rate 0, which makes their Totalprice 0 whatever
            // their Unitprice, since Totalprice is Unitprice × Rate / 100. Formulas are evaluated
            // with the variables for the template's speciality.
            foreach (CollectFeeEntity feeEntity in feeTableTemplate.FeeEntity.GetEnumerator())
            {
                if (StringExtend.IsNotBlank(feeEntity.RateFormula))
                {
                    feeEntity.Rate = FormulaUtil.ComputeFormula(feeEntity.RateFormula,
                        GetRatioVariable(feeTableTemplate.Type));
                }
                else
                {
                    feeEntity.Rate = 0;
                }
            }
        }
        #endregion

        #region 汇总取费模板
        /// <summary>
        /// 汇总取费模板
        /// </summary>
        /// <param name="feeTableTemplate">取费模板</param>
        /// <param name="feeTable">项目费用</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void AddUpCollectFeeTable(CollectFeeEntity feeTableTemplate, CollectFeeEntity feeTable)
        {
            // Adds each item of feeTable's flattened list into the template item with the same
            // code. Unitprice and Totalprice both accumulate, so the template must have been
            // cleared first and must contain every code in feeTable.
            if (feeTable == null || feeTableTemplate == null)
            {
                return;
            }

            foreach (CollectFeeEntity feeItem in feeTable.GetEnumerator())
            {
                feeTableTemplate[feeItem.Code].Unitprice += feeItem.Unitprice;
                feeTableTemplate[feeItem.Code].Totalprice += feeItem.Totalprice;
            }
        }
        #endregion

        #region 清理取费表---将明细表合价变为0
        /// <summary>
        /// Zeroes the amounts on every item of the flattened list; rates, formulas and status are
        /// left as they are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void ClearCollectFeeTable(CollectFeeEntity feeTableTemplate)
        {
            foreach (CollectFeeEntity feeItem in feeTableTemplate.GetEnumerator())
            {
                feeItem.Unitprice = 0;
                feeItem.Totalprice = 0;
            }
        }
        #endregion

        #region 获取税率费率相关变量
        /// <summary>
        /// 根据专业类型, 获取税率费率相关变量
        /// </summary>
        /// <param name="speciality">专业类型</param>
        /// <returns>税率费率相关变量</returns>
        private IList<Variable> GetRatioVariable(SpecialityType speciality)
        {
            //工程税率
            decimal taxRate = m_project.BaseInfo.TaxRate;
            //临时设施费费率
            decimal temporaryFacilityRate = 0;
            //临时设施营改增费率
            decimal temporaryFacilityNoTaxRate = 0;
            //专业类型 索引
            int index = 0;
            // The global rate tables are indexed 0 for BUILD and 1 for any other speciality.
            if (speciality == SpecialityType.BUILD)
            {
                index = 0;
            }
            else
            {
                index = 1;
            }
            //工程类别名称 
            string projectCategoryName = m_project.BaseInfo.ProjectPropertyInfo.ProjectCategory;
            // A null or unknown project category leaves the corresponding rate at 0.
            if (projectCategoryName != null && GlobalVariables.TemporaryFacilityRate.ContainsKey(projectCategoryName))
            {
                //临时设施费费率
                temporaryFacilityRate = GlobalVariables.TemporaryFacilityRate[projectCategoryName][index];
            }
            if (projectCategoryName != null && GlobalVariables.TemporaryFacilityNoTaxRate.ContainsKey(projectCategoryName))
            {
                //临时设施费费率2013-07新增的
                temporaryFacilityNoTaxRate = GlobalVariables.TemporaryFacilityNoTaxRate[projectCategoryName][index];
            }
            //取得变量集合
            IList<Variable> variables = new List<Variable>()
            {
                new Variable(){Code="工程税率",Value=m_project.BaseInfo.TaxRate},
                new Variable(){Code="临时设施费率",Value=temporaryFacilityRate},
                new Variable(){Code="临时设施营改增费率",Value=temporaryFacilityNoTaxRate}//临时设施费费率2013-07新增的
            };
            // The variable codes are the names a RateFormula can refer to. The tax rate is the
            // project's, whatever the speciality.
            return variables;
        }
        #endregion


        #endregion


    }

}
