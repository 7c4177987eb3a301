/*
 * Builds, checks and refreshes quantity formulas, and regenerates the automatic statistic items
 * (earthwork, transport and site levelling rations, plus the auto earthwork bills) in a project's
 * quantity tree. Formula editing runs CalcQuantityFormula: it strips the parent and unit suffixes,
 * validates with NetCalculator, re-appends the suffixes and recomputes the amount. Statistic
 * methods follow one pattern: delete the auto items of one StatisticsType under a catalog or bill,
 * compute code-to-amount results, look each code up in a ration library, convert it with
 * ChangeRationEntity and attach it as a non-editable child. Two static library handles are shared
 * by every call: ResourceManage, which callers must assign, and CalRationManager, opened lazily
 * from a template file. CalculateQuantity and StatProjectQuantity choose which statistics to rerun
 * from the project mode and software type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ResourceModel;
using System.Collections.Specialized;

namespace Business.CalculateQuantity
{
    /// <summary>
    /// 工程量编辑业务公共类
    /// </summary>
    public class QuantityEditCommon
    {
        /// <summary>
        /// Static and shared by every caller. Bill-library lookups in BatchStatEarthWork, IMPMAIN
        /// transport lookups in StatTransport and ConvertRation all return early or skip codes
        /// while this is null, so it must be assigned through ResourceManage first.
        /// </summary>
        private static IResourceManager m_resourceManage = null;
        /// <summary>
        /// Cache for CalRationManager. Null until the first successful open or an explicit
        /// assignment.
        /// </summary>
        private static RationLibManager m_calRationManager = null;

        public static IResourceManager ResourceManage
        {
            get { return m_resourceManage; }
            set { m_resourceManage = value; }
        }

        /// <summary>
        /// 取得计算工程量的定额管理器
        /// </summary>
        public static RationLibManager CalRationManager
        {
            // Opens the template library on first read, only if the file exists. When the file is
            // missing the getter returns null and tries again on every later read, so callers test
            // it for null before each lookup.
            get
            {
                if (null == m_calRationManager)
                {
                    if (File.Exists(SystemPath.CalRationTemplatePath))
                    {
                        m_calRationManager = RationLibManager.Open(SystemPath.CalRationTemplatePath);
                    }
                }

                return m_calRationManager;
            }
            // Replaces the cached library. Assigning null makes the next read try to reopen the
            // template file.
            set { m_calRationManager = value; }
        }
        #region 清单公式处理公共方法
        /// <summary>
        /// 单独编辑某个工程量时，清单公式编辑保存后，批量将后续的清单公式改变
        /// 先处理自身，再循环处理子项
        /// </summary>
        /// <param name="curQty">当前工程量</param>
        public static void BatchCalcQuantityFormula(QuantityBaseEntity curQty)
        {
            // Pre-order recursion: the item is processed before its children. The bool from
            // CalcQuantityFormula is ignored, so a failing item does not stop its children from
            // being processed.
            CalcQuantityFormula(curQty);
            foreach (QuantityBaseEntity p in curQty.Children)
            {
                BatchCalcQuantityFormula(p);
            }
        }

  /// <summary>
        /// 公式计算
        /// </summary>
        /// <param name="curQty">当前工程量</param>
        /// <returns>公式检测并计算是否正确  不正确则返回false</returns>
        public static bool CalcQuantityFormula(QuantityBaseEntity curQty)
        {
            // Strips every suffix that RefreshFormula may have appended, so that validating and
            // then refreshing again cannot stack duplicates. For example, "2*3/单位*定额量" becomes
            // "2*3" here and may get the suffixes back after the check.
            curQty.Formula = curQty.Formula.Replace("/单位", "");
            curQty.Formula = curQty.Formula.Replace("*定额量", "");

            curQty.Formula = curQty.Formula.Replace("*主材量", "");

            curQty.Formula = curQty.Formula.Replace("*清单数量", "");


            curQty.Formula = curQty.Formula.Replace("*组件量", "");

	     // The check runs on the stripped formula. Its only allowed variables are the parent
	     // amount name and, for a unit other than 0 or 1, "单位".
	     bool checkFlag = CheckFormula(curQty);
            if (checkFlag)
            {
                // The suffixes are re-added before CalcAmount, so the amount is computed from the
                // full formula, including the division by unit and the parent multiplier.
                RefreshFormula(curQty);
                curQty.CalcAmount();
                return true;
            }

            // On failure the formula keeps its stripped form and the amount is not recalculated.
            return false;
        }

        /// <summary>
        /// 刷新工程量当前公式，添加单位和父级公式
        /// </summary>
        /// <param name="curQty">当前工程量</param>
        private static void RefreshFormula(QuantityBaseEntity curQty)
        {
            // The unit string becomes a number through CommonFunctions.Val. Only values other than
            // 0 and 1 trigger the "/单位" suffix.
            double tempUnit = CommonFunctions.Val(curQty.Unit);
            // 取当前单位
            string tempFormula = curQty.Formula;
            // 保存当前公式
            string tempParentAmount = GetParentAmountName(curQty);
            // 父级别工程量赋值字符
            // 如果是除单位或者相关属性，自身公式不添加相关项
            if (tempUnit != 1.0 && tempUnit != 0.0 && tempFormula != "" && curQty.IsDivideUnit)
            {
                // Example: unit "2", IsDivideUnit true and formula "10" give "10/单位". With unit
                // "1", or an empty formula, nothing is added.
                tempFormula += "/单位";
            }
            // 当前定额为子目主材,公式中添加父项工程量项
            if (curQty.HasParentAmount && tempFormula != "" && tempParentAmount != "")
            {
                // Example: a material under a ration with HasParentAmount true turns "10/单位" into
                // "10/单位*定额量". An empty parent name, for instance under a "其他" combination, adds
                // nothing.
                tempFormula = tempFormula + "*" + tempParentAmount;
            }
            curQty.Formula = tempFormula;
        }

        /// <summary>
        /// 取父工程量赋值字符表达式
        /// </summary>
        /// <param name="curQty">当前工程量</param>
        /// <returns>表达式</returns>
        public static string GetParentAmountName(QuantityBaseEntity curQty)
        {
            // A combination parent takes precedence over the ordinary parent. Under a combination
            // the name is "组件量" unless the combination is named "其他". Otherwise the name depends
            // on the parent's type: RATION, MATERIAL or BILL. Any other parent type, or no parent,
            // gives "".
            string tempParentAmount = "";
            if (curQty.CombinationParent == null)
            {
                // 如果父级为空，则无表达式
                if (curQty.Parent == null) return "";

                switch (curQty.Parent.TypeID)
                {
                    case QuantityType.RATION:
                        tempParentAmount = "定额量";
                        break;
                    case QuantityType.MATERIAL:
                        tempParentAmount = "主材量";
                        break;
                    case QuantityType.BILL:
                        tempParentAmount = "清单数量";
                        break;
                }
            }
            else
            {
                // A combination named "其他" yields no parent amount symbol, so RefreshFormula adds
                // no multiplier for its children.
                if (curQty.CombinationParent.Name != "其他")
                {
                    tempParentAmount = "组件量";
                }
            }
            return tempParentAmount;
        }

        /// <summary>
        /// 检查是否能正常计算
        /// </summary>
        /// <param name="curQty">当前工程量</param>
        /// <returns>是否能正常计算</returns>
        public static bool CheckFormula(QuantityBaseEntity curQty)
        {
            try
            {
                
                // A new calculator is built for each check, so no variable state carries over
                // between items. The parent amount name is the variable the formula is allowed to
                // reference.
                NetCalculator calculator = new NetCalculator();
                string parentValue = GetParentAmountName(curQty); // 父级别工程量赋值字符
                // 新增单位特殊值
                double unitValue = CommonFunctions.Val(curQty.Unit);
                // Calculate is used here only to parse the formula and learn its variables. Any
                // failure is turned into an InvalidFormulaException naming the item code, so the
                // catch block reports it.
                bool isPass = calculator.Calculate(curQty.Formula);
                if (!isPass)
                {
                    throw new Base.BaseData.CymerioException.InvalidFormulaException("计算式错误，工程量编号：" + curQty.Code + "，公式：" + curQty.Formula);
                }
                // A formula with no variables, such as "3*4", passes without further checks.
                int variableCount = calculator.GetVariableCount();
                if (variableCount > 0)
                {
                    // 特殊单位校验方式
                    bool isNomalUnit = unitValue != 0 && unitValue != 1;
                    // Variable indexes run from 1 to the count, inclusive. The first variable
                    // outside the allowed set throws, so the check stops at the first bad name.
                    for (int i = 1; i <= variableCount; i++)
                    {
                        // Example: unit "2" under a ration allows "定额量" and "单位", so "5/单位*定额量"
                        // passes. With unit "1" only "定额量" is allowed, and "5/单位" fails.
                        if (isNomalUnit)
                        {
                            // 校验年，月，周，日，小时，台班，台日，容量(MW|MVA|Mvar) 可允许多输入
                            if (calculator.GetVariableName(i) != parentValue && calculator.GetVariableName(i) != "单位")
                            {
                                isPass = false;
                                throw new Base.BaseData.CymerioException.InvalidFormulaException("计算式错误，工程量编号：" + curQty.Code + "，公式：" + curQty.Formula);
                            }
                        }
                        else
                        {
                            if (calculator.GetVariableName(i) != parentValue)
                            {
                                isPass = false;
                                throw new Base.BaseData.CymerioException.InvalidFormulaException("计算式错误，工程量编号：" + curQty.Code + "，公式：" + curQty.Formula);
                            }
                        }
                    }
                }
                return isPass;
            }
            catch (Exception ex)
            {
                // Every failure, including the exceptions thrown above, is shown to the user,
                // written to the log and reported as false. Callers never see an exception from
                // this method.
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 校验公式是否正确
        /// </summary>
        /// <param name="formula">公式</param>
        /// <returns>返回是否正确</returns>
        public static bool CheckFormula(string formula)
        {
            try
            {
                //常规工程量无公式,返回正确
                if (formula.Trim() == "")
                {
                    // A blank or whitespace-only formula counts as valid, for ordinary quantities
                    // that have no formula.
                    return true;
                }

                NetCalculator calculator = new NetCalculator();

                double result = 0;
                bool isPass = calculator.Calculate(formula);
                // The second call performs a full calculation into result, and its outcome
                // replaces the first one in isPass. The computed value itself is not used.
                isPass = calculator.Calculate(formula, ref result, NetCalculator.KgCalcStyleEnum.eFullCalculate);

                // This overload allows no variables at all: any named variable makes the formula
                // invalid, unlike the entity overload, which accepts the parent amount symbol.
                int variableCount = calculator.GetVariableCount();

                if (variableCount > 0)
                {
                    isPass = false;
                    throw new Base.BaseData.CymerioException.InvalidFormulaException("计算式错误,当前计算式为：" + formula);
                }

                return isPass;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
                return false;
            }
        }
        #endregion

        #region 将其它类型对象转换为工程量对象，如Datastorage或ClipBoardItem

        /// <summary>
        /// Returns clones of the stored quantities, in storage order. Each clone gets its Parent
        /// set explicitly to the source's parent, so parent-dependent logic such as
        /// GetParentAmountName still works on the copy.
        /// </summary>
        public static List<QuantityBaseEntity> GetQuantityFromStorage(DataStorageItem storage)
        {
            List<QuantityBaseEntity> quantityList = new List<QuantityBaseEntity>();
            for (int i = 0; i < storage.Storages.GetCount(); i++)
            {
                QuantityBaseEntity curQty = storage.Storages.GetDataAt(i).ItemData as QuantityBaseEntity;
                QuantityBaseEntity copyQty = curQty.Clone() as QuantityBaseEntity;
                copyQty.Parent = curQty.Parent;
                quantityList.Add(copyQty);
            }
            return quantityList;
        }

        /// <summary>
        /// Returns clones of the stored bill characteristic items, in storage order. Parent links
        /// are not touched here.
        /// </summary>
        public static List<BillCharacterItemEntity> GetCharacterItemStorageData(DataStorageItem storage)
        {
            List<BillCharacterItemEntity> charItemList = new List<BillCharacterItemEntity>();
            for (int i = 0; i < storage.Storages.GetCount(); i++)
            {
                BillCharacterItemEntity curItem = storage.Storages.GetDataAt(i).ItemData as BillCharacterItemEntity;
                BillCharacterItemEntity copyItem = curItem.Clone() as BillCharacterItemEntity;
                charItemList.Add(copyItem);
            }
            return charItemList;
        }
        #endregion

        /// <summary>
        /// 根据工程专业取得汇总费用表列表
        /// </summary>
        /// <param name="project"></param>
        /// <param name="specialityType"></param>
        /// <returns></returns>
        public static ListDictionary GetCollectFeeList(ProjectEntity project, SpecialityType specialityType)
        {
            // Maps fee table id to fee table name for the summary fee tables whose Type matches
            // the speciality. The ListDictionary keeps the ids in the order the project's key
            // collection yields them.
            ListDictionary colFeeList = new ListDictionary();
            FeeTableTemplate<CollectFeeEntity> feeTable;
            foreach (string feeTableId in project.CollectFeeTable.Keys)
            {
                feeTable = project.CollectFeeTable[feeTableId];
                if (feeTable.Type == specialityType)
                {
                    colFeeList.Add(feeTableId, feeTable.Name);
                }
            }
            return colFeeList;
        }

        /// <summary>
        /// 设置清单编号
        /// </summary>
        /// <param name="project"></param>
        public static void SetBillCode(ProjectEntity project)
        {
            // Order numbers are refreshed first, even when code filling is manual and the method
            // then returns.
            ProjectEntity.SetOrderNumber(project);
            if (project.CodeFillType == BillCodeFillType.UnFill)
            {
                // 人工录入，直接退出
                return;
            }
            // Bills are grouped by the first BillSolidCodeLength characters of their code. Codes
            // shorter than that are left alone. Each group gets its own sequence counter.
            List<BillEntity> billList = project.GetAllBill(project.CodeFillType == BillCodeFillType.QuantityEdit);
            Dictionary<string, List<BillEntity>> billDic = new Dictionary<string, List<BillEntity>>();
            string solidCode;
            List<BillEntity> billListTemp;
            foreach (BillEntity bill in billList)
            {
                // 取固定部分编号
                if (bill.Code.Length < SystemPath.BillSolidCodeLength) continue;
                solidCode = bill.Code.Substring(0, SystemPath.BillSolidCodeLength);
                if (billDic.ContainsKey(solidCode))
                {
                    billDic[solidCode].Add(bill);
                }
                else
                {
                    billListTemp = new List<BillEntity>();
                    billListTemp.Add(bill);
                    billDic.Add(solidCode, billListTemp);
                }
            }
            List<string> constCodeList;
            int startOrder, i;
            BillEntity tempEntity;
            string orderString, billCode;
            foreach (string key in billDic.Keys)
            {
                solidCode = key;
                billListTemp = billDic[solidCode];
                // 取此类型的所有编号
                constCodeList = billListTemp.FindAll(p => p.IsSettlementLock).Select(p => p.Code).ToList();
                // constCodeList holds the codes of settlement-locked bills in the group. Those
                // codes are kept as they are and are skipped when new sequence numbers are handed
                // out.
                startOrder = 1;
                for (i = 0; i < billListTemp.Count; i++)
                {
                    tempEntity = billListTemp[i];
                    // Locked bills keep their code and do not advance the counter.
                    if (tempEntity.IsSettlementLock)
                        continue;

                    // In rebuild mode, standard bills keep their code, and generated suffixes use
                    // a leading 9 instead of zeros.
                    if (SystemPathConfig.IsReBuildBillCode)
                    {
                        if (tempEntity.IsStandard)
                            continue;
                        orderString = "";
                        if (startOrder >= 100)
                        {
                            orderString = "900";
                        }
                        else
                        {
                            // Pads the counter with the leading characters of "900" up to three
                            // digits. For example, 5 gives "90"+"5" = "905", and 12 gives "9"+"12"
                            // = "912". From 100 on, the suffix is fixed at "900".
                            orderString = "900".Substring(0, 3 - startOrder.ToString().Length) + startOrder.ToString();
                        }
                        // The new code is the first seven characters of the current code followed
                        // by the three-digit suffix, so the code must be at least seven characters
                        // long.
                        billCode = tempEntity.Code.Substring(0, 7) + orderString;
                        // Moves the counter forward while the candidate code belongs to a locked
                        // bill. The loop stops once the counter reaches 100.
                        while (constCodeList.Contains(billCode))
                        {
                            startOrder++;
                            if (startOrder >= 100)
                                break;
                            orderString = "900".Substring(0, 3 - startOrder.ToString().Length) + startOrder.ToString();
                            billCode = tempEntity.Code.Substring(0, 7) + orderString;
                        }
                        tempEntity.Code = billCode;
                    }
                    else
                    {
                        orderString = "";
                        if (startOrder >= 1000)
                        {
                            orderString = "000";
                        }
                        else
                        {
                            // Zero-padded three-digit suffix: 5 gives "005", 12 gives "012", 123
                            // gives "123". From 1000 on, the suffix is fixed at "000".
                            orderString = "000".Substring(0, 3 - startOrder.ToString().Length) + startOrder.ToString();
                        }
                        billCode = tempEntity.Code.Substring(0, 7) + orderString;
                        while (constCodeList.Contains(billCode))
                        {
                            startOrder++;
                            if (startOrder >= 1000)
                                break;
                            orderString = "000".Substring(0, 3 - startOrder.ToString().Length) + startOrder.ToString();
                            billCode = tempEntity.Code.Substring(0, 7) + orderString;
                        }
                        tempEntity.Code = billCode;
                    }
                    // Each renumbered bill uses up one number, so the next bill in the group
                    // starts at the following suffix.
                    startOrder++;
                }
            }
        }

        /// <summary>
        /// Combinations are only containers: the walk descends into them and labels their children.
        /// Parentless items are skipped. Unlike the single-item overload, this one does not descend
        /// into the children of non-combination items.
        /// </summary>
        public static void SetQuantityCatalogName(List<QuantityBaseEntity> qtyList)
        {
            foreach (QuantityBaseEntity qty in qtyList)
            {
                if (qty.TypeID == QuantityType.COMBINATION)//是工程总组件,继续遍历子目录
                {
                    SetQuantityCatalogName(qty.Children);
                }
                else
                {
                    if (qty.Parent == null)
                    {
                        continue;
                    }

                    // The catalog name is computed from the item's own position through
                    // GetCatalogName, which is why a parent is required.
                    qty.CatalogName = qty.GetCatalogName();
                }
            }
        }

        /// <summary>
        /// 勾选/取消结算锁定
        /// </summary>
        /// <param name="entity">需要操作的对象</param>
        /// <param name="isSettlementLock">是否结算锁定</param>
        public static void SetQuantitySettlementLock(QuantityBaseEntity entity, bool isSettlementLock)
        {
            // Applies the lock flag to the whole subtree and resets ListedAmount to 0 on every
            // node, for both locking and unlocking.
            entity.IsSettlementLock = isSettlementLock;
            entity.ListedAmount = 0;
            foreach (QuantityBaseEntity child in entity.Children)
            {
                SetQuantitySettlementLock(child, isSettlementLock);
            }
        }

        /// <summary>
        /// Unlike the list overload, this one also labels the children of a non-combination item
        /// recursively. A parentless non-combination item stops the walk for its whole subtree.
        /// </summary>
        public static void SetQuantityCatalogName(QuantityBaseEntity curQty)
        {
            if (curQty.TypeID == QuantityType.COMBINATION)//是工程总组件,继续遍历子目录
            {
                SetQuantityCatalogName(curQty.Children);
            }
            else
            {
                if (curQty.Parent == null)
                {
                    return;
                }

                curQty.CatalogName = curQty.GetCatalogName();
                SetQuantityCatalogName(curQty.Children);
            }
        }

        /// <summary>
        /// 设置定额是否调整,用于导出定额中是否添加调标志
        /// </summary>
        /// <param name="ration">定额实体</param>
        public static void SetRationTag(RationEntity ration)
        {
            // 发现是否需要改变调标志
            if (ration.LaborRate != 1 || ration.StuffRate != 1 || ration.MachineRate != 1)
            {
                // Any labour, material or machine rate other than 1 marks the ration as adjusted.
                // "调" is appended only once. Example: LaborRate 1.2 with the other rates at 1 adds
                // the mark.
                if (!ration.RationTag.Contains("调"))
                {
                    ration.RationTag += "调";
                }
            }
            else
            {
                // With all three rates back at 1, every occurrence of "调" is removed from the tag.
                if (ration.RationTag.Contains("调"))
                {
                    ration.RationTag = ration.RationTag.Replace("调", "");
                }
            }
        }

        /// <summary>
        /// 设置清单表费用引用
        /// </summary>
        public static void SetBillFeeTableID(QuantityBaseEntity curQty, CatalogEntity parentQty)
        {
            // Only BILL items take over the fee table reference of the parent catalog. Other types
            // are left unchanged.
            if (curQty.TypeID == QuantityType.BILL)
            {
                (curQty as CatalogEntity).FeeTableID = parentQty.FeeTableID;
            }
        }

        /// <summary>
        /// 清除混凝土定额，并得到现有混凝土编号
        /// </summary>
        public static void ClearMixture(ResRationQuantityEntity rationQuantityEntity, List<string> existMixCodeList)
        {
            if (rationQuantityEntity != null)
            {
                // Deletions are collected first and performed after the enumeration, so the tree
                // is not changed while it is being walked.
                List<ResQuantityBaseEntity> removeList = new List<ResQuantityBaseEntity>();
                foreach (ResQuantityBaseEntity quantityBase in rationQuantityEntity.GetEnumerator())
                {
                    // The root ration itself, recognised by its matching code, is never removed.
                    if (quantityBase.Code.Equals(rationQuantityEntity.Code))
                    {
                        continue;
                    }
                    else if (quantityBase.Children.Count == 0)
                    {
                        // First pass: leaf nodes whose codes are in existMixCodeList are kept, and
                        // every other leaf is scheduled for deletion. The list is only read, never
                        // modified.
                        if (existMixCodeList.Contains(quantityBase.Code))
                        {
                            continue;
                        }
                        removeList.Add(quantityBase);
                    }
                }

                for (int i = 0; i < removeList.Count; i++)
                {
                    removeList[i].Delete();
                }

                removeList.Clear();

                // Second pass over the tree as left by the first pass: every remaining leaf of
                // MATERIAL type is removed, including those the first pass spared because of
                // existMixCodeList.
                foreach (ResQuantityBaseEntity quantityBase in rationQuantityEntity.GetEnumerator())
                {
                    if (quantityBase.Code.Equals(rationQuantityEntity.Code))
                    {
                        continue;
                    }
                    else if (quantityBase.Children.Count == 0 && quantityBase.GetQuantityType() == QuantityType.MATERIAL)
                    {
                        removeList.Add(quantityBase);
                    }
                }

                for (int i = 0; i < removeList.Count; i++)
                {
                    removeList[i].Delete();
                }
            }
        }
        #region 状态统计
        /// <summary>
        /// 得到工程目录下的所有工程节点
        /// </summary>
        /// <param name="project">工程实体</param>
        /// <returns>编号与节点组成的字典</returns>
        public static Dictionary<string, QuantityBaseEntity> GetProjectCatalogDic(ProjectEntity project)
        {
            // Collects the last-level catalogs of the build, install and backout tables into one
            // dictionary, in that order. When two catalogs share a name, the first one found is
            // kept.
            Dictionary<string, QuantityBaseEntity> catalogDic = new Dictionary<string, QuantityBaseEntity>();
            TranQuanittyCatalogToDictionary(project.BuildQuantityTable, catalogDic);
            TranQuanittyCatalogToDictionary(project.InstallQuantityTable, catalogDic);
            TranQuanittyCatalogToDictionary(project.BackoutQuantityTable, catalogDic);
            return catalogDic;
        }

        private static void TranQuanittyCatalogToDictionary(QuantityBaseEntity quantity, Dictionary<string, QuantityBaseEntity> dic)
        {
            // A missing table is simply skipped.
            if (quantity == null) return;
            string cName = "";
            // A last-level catalog is recorded and the walk stops there. Catalogs with an empty
            // catalog name are not recorded.
            if (quantity.IsLastCatalog())
            {
                cName = quantity.GetCatalogName();
                if (cName != "")
                {
                    if (!dic.ContainsKey(cName))
                    {
                        dic.Add(cName, quantity);
                    }
                }
            }
            else
            {
                // Only TOP and CATALOG nodes are descended into, so catalogs under bills, rations
                // or combinations are never reached.
                if (quantity.TypeID == QuantityType.TOP || quantity.TypeID == QuantityType.CATALOG)
                {
                    foreach (QuantityBaseEntity child in quantity.Children)
                    {
                        TranQuanittyCatalogToDictionary(child, dic);
                    }
                }
            }
        }

        public static void StatProjectQuantity(ProjectEntity project)
        {
            // Runs only for PROJECT_EDE projects. Bill mode rebuilds the earthwork bills and then
            // transport and site levelling. Ration mode first handles the "架线工程" crossing rations,
            // then earthwork rations, transport and site levelling.
            if (project.BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                if (project.BaseInfo.ProjectMode == ProjectMode.BILL)
                {
                    IList<BillEntity> billList = project.GetAllBill(true);
                    BatchStatEarthWork(billList, project.EarthWorkEntityRoot.Children, project);
                    BatchStatTransport(project);
                    BatchStatAreaSet(project);
                }
                else if (project.BaseInfo.ProjectMode == ProjectMode.RATION)
                {
                    // In ration mode the crossing results are added under the "架线工程" catalog
                    // before the general earthwork rations are placed under "土石方工程".
                    AccrossCalculate(project);
                    BatchStatEarthWorkRation(project);
                    BatchStatTransport(project);
                    BatchStatAreaSet(project);
                }
            }
        }

        private static void AccrossCalculate(ProjectEntity project)
        {
            // The first CATALOG node named "架线工程" in the install table receives the crossing
            // statistic rations.
            QuantityBaseEntity quantity = project.InstallQuantityTable.GetEnumerator().Find(p => p.TypeID == QuantityType.CATALOG && p.Name == "架线工程");
            CatalogEntity installQty = quantity as CatalogEntity;

            #region 特殊处理"架线工程"子工程的土石方量和材料定额量
            // Nothing is done without that catalog, outside ration mode, or while the LineAccross
            // feature is off.
            if (installQty == null) return;

            if (project.BaseInfo.ProjectMode != ProjectMode.RATION) return;

            if (!GlobalVariables.GetFeatures(Features.LineAccross))
                return;

            // The crossing rations are tagged EARTHWORK, so earlier ones under this catalog are
            // removed before new ones are added.
            DeleteStatisticsRation(StatisticsType.EARTHWORK, installQty);

            // 计算
            IDictionary<string, decimal> result = LineAccrossCalculate.CalculateAccross(project.AccrossTypeRoot);
            // 处理
            foreach (string key in result.Keys)
            {
                // If the template library could not be opened, every key is skipped and only the
                // deletion above takes effect.
                if (null == CalRationManager)
                {
                    continue;
                }
                // Codes whose computed amount is zero produce no ration.
                if (result[key] == 0)
                {
                    continue;
                }
                ResRationEntity resRation = CalRationManager.GetRationEntity(key);
                if (resRation == null)
                {
                    PopMessage.PopupMessage("未能从定额库中找到编号为：" + key + "的编号。");
                    continue;
                }

                RationEntity addedRation = ChangeRationEntity(resRation, installQty.Project);
                // The amount becomes a fixed formula, rounded to four decimals with RoundAs.
                // HasParentAmount is turned off, so RefreshFormula adds no parent multiplier.
                addedRation.Formula = result[key].RoundAs(4).ToString();
                addedRation.IsAuto = true;
                addedRation.Editable = false;
                addedRation.HasParentAmount = false;
                addedRation.StatType = StatisticsType.EARTHWORK;
                installQty.Children.Add(addedRation);
                addedRation.Parent = installQty;
                addedRation.CatalogName = installQty.GetCatalogName();
                addedRation.CalcAmount();
                addedRation.Calculate(addedRation.Project);
            }
            #endregion
        }

        /// <summary>
        /// 土石方统计到工程量定额明细上
        /// </summary>
        /// <param name="project">工程实体</param>
        public static void BatchStatEarthWorkRation(ProjectEntity project)
        {
            // This needs a build table node named "土石方工程". Without it, earthQty is null and
            // nothing is changed.
            QuantityBaseEntity earthQty = GetEarthworkCatalog(project);
            // Without the earthwork catalog the method returns before deleting anything.
            if (earthQty == null) return;

            // Old automatic earthwork rations are removed from the catalog's direct children
            // before the totals are rebuilt.
            DeleteStatisticsRation(StatisticsType.EARTHWORK, earthQty as CatalogEntity);
            //统计土石方部分
            List<EarthWorkEntity> earthWorkList = new List<EarthWorkEntity>();
            // Sources: the project's earthwork root entries plus the earthwork list of every
            // combination.
            earthWorkList.AddRange(project.EarthWorkEntityRoot.Children);
            List<CombinationEntity> combineList = project.GetAllCombination();
            foreach (CombinationEntity combine in combineList)
            {
                earthWorkList.AddRange(combine.EarthWorkList);
            }

            #region 统计挖方另计加工、加工修正
            // With the EarthSelfProcess feature on, the earthwork lists of materials and equipment
            // in the build and install tables are added as well.
            if (GlobalVariables.GetFeatures(Features.EarthSelfProcess))
            {
                List<QuantityBaseEntity> listMaterial = new List<QuantityBaseEntity>();
                listMaterial.AddRange((project.BuildQuantityTable.GetChildrenByType(QuantityType.MATERIAL)));
                listMaterial.AddRange(project.InstallQuantityTable.GetChildrenByType(QuantityType.MATERIAL));
                foreach (MaterialEntity material in listMaterial)
                {
                    if (material != null)
                    {
                        earthWorkList.AddRange(material.EarthWorkList);
                    }
                }
                List<QuantityBaseEntity> listEquipment = new List<QuantityBaseEntity>();
                listEquipment.AddRange((project.BuildQuantityTable.GetChildrenByType(QuantityType.EQUIPMENT)));
                listEquipment.AddRange(project.InstallQuantityTable.GetChildrenByType(QuantityType.EQUIPMENT));
                foreach (QuantityBaseEntity quantity in listEquipment)
                {
                    EquipmentEntity equipment = (EquipmentEntity)quantity;
                    if (equipment != null)
                    {
                        earthWorkList.AddRange(equipment.EarthWorkList);
                    }
                }
            }
            #endregion

            // Results from all sources are summed per ration code. The += on a code that is not
            // present yet relies on DictionaryExtend's indexer. Example: two entries giving 10 and
            // 5.5 for the same code produce a single ration with formula "15.5".
            IDictionary<string, decimal> sumResult = new DictionaryExtend<string, decimal>();
            foreach (EarthWorkEntity earthWorkEntity in earthWorkList)
            {
                // 单工程土石方算量
                foreach (KeyValuePair<string, decimal> keyValue in EarthWorkCalulate.CalculateEarthWork(earthWorkEntity))
                {
                    //如果重复则直接添加工程量
                    sumResult[keyValue.Key] += keyValue.Value;
                }
            }
            // Exactly one ration is created per distinct code, and it goes under the earthwork
            // catalog.
            foreach (string key in sumResult.Keys)
            {
                if (null == CalRationManager)
                {
                    continue;
                }
                // A code that is missing from the library is reported to the user and skipped. The
                // other codes are still added.
                ResRationEntity resRation = CalRationManager.GetRationEntity(key);
                if (resRation == null)
                {
                    PopMessage.PopupMessage("未能从定额库中找到编号为：" + key + "的编号。");
                    continue;
                }

                // 转换规则
                RationEntity addedRation = ChangeRationEntity(resRation, project);
                // Unlike the crossing and per-bill statistics, HasParentAmount is not set here and
                // keeps the default of true from ChangeRationEntity.
                addedRation.Formula = sumResult[key].RoundAs(4).ToString();
                addedRation.IsAuto = true;
                addedRation.Editable = false;
                addedRation.StatType = StatisticsType.EARTHWORK;
                earthQty.Children.Add(addedRation);
                addedRation.Parent = earthQty;
                addedRation.CatalogName = earthQty.GetCatalogName();
                addedRation.CalcAmount();
                addedRation.Calculate(project);
            }
        }

        /// <summary>
        /// 获取土石方目录
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public static QuantityBaseEntity GetEarthworkCatalog(ProjectEntity project)
        {
            // Returns the first node named "土石方工程" in the build table's enumeration, whatever its
            // type, or null.
            List<QuantityBaseEntity> buildChildQuatitys = project.BuildQuantityTable.GetEnumerator();
            foreach (QuantityBaseEntity child in buildChildQuatitys)
            {
                if (child.Name == "土石方工程")
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// 批量统计项目土石方
        /// </summary>
        /// <param name="billList">清单列表</param>
        /// <param name="earthWorkList">土石方列表</param>
        /// <param name="project">工程实体</param>
        public static void BatchStatEarthWork(IList<BillEntity> billList, List<EarthWorkEntity> earthWorkList, ProjectEntity project)
        {
            // Skipped for settlement projects that are not new settlement projects, and while no
            // resource manager has been assigned.
            if ((project.BaseInfo.IsSettlement && !project.BaseInfo.IsNewSettlementProject) || null == m_resourceManage)
                return;
            // 清理自动统计的清单，然后在批量土石方统计创建定额工程量
            DeleteStatisticBill(billList);

            // Existing auto bills in billList are deleted first. Each earthwork entry then
            // produces one new auto bill under the earthwork catalog, with its rations as
            // children.
            if (earthWorkList.Count > 0)
            {
                QuantityBaseEntity earthQty = GetEarthworkCatalog(project);

                IDictionary<string, decimal> result;

                foreach (EarthWorkEntity earthWorkEntity in earthWorkList)
                {
                    // When the build table has no earthwork catalog, the loop ends at once and no
                    // bills are generated. SetBillCode still runs afterwards.
                    if (earthQty == null) break;
                    result = EarthWorkCalulate.CalculateEarthWork(earthWorkEntity);

                    // 生成清单
                    BillEntity calBill = Model.ProjectModel.QuantityFactory.GetInstance(Base.BaseData.DefineEnum.QuantityType.BILL, project) as BillEntity;
                    // The bill takes its code and amount from the earthwork entry. Its name is the
                    // hole type and the entry name joined by a space. The unit is fixed as "项",
                    // and the fee table comes from the earthwork catalog.
                    calBill.Code = earthWorkEntity.BillCode;
                    calBill.Name = earthWorkEntity.Holetype + " " + earthWorkEntity.Name;
                    calBill.IsAuto = true;
                    calBill.Editable = false;
                    calBill.Formula = earthWorkEntity.Amount.ToString();
                    calBill.Amount = earthWorkEntity.Amount;
                    calBill.HasParentAmount = false;
                    calBill.FeeTableID = (earthQty as CatalogEntity).FeeTableID;
                    calBill.Unit = "项";
                    if (null != calBill)
                    {
                        // 如果是标准规范，则设置规范状态为非适用状态。
                        if (SystemPathConfig.IsReBuildBillCode)
                        {
                            calBill.IsStandard = false;
                        }
                    }
                    // 生成工作内容，通过清单编号从资源库中取出数据
                    ResBillEntity resBill = null;
                    // Guide rules, work contents and characteristics are copied from the bill
                    // library only when the entry has a non-blank bill code that the library
                    // finds.
                    if (earthWorkEntity.BillCode.Trim() != "")
                    {
                        resBill = m_resourceManage.GetBillFromBillLib(earthWorkEntity.BillCode) as ResBillEntity;
                    }
                    if (resBill != null)
                    {
                        calBill.GuideRule = resBill.BillGuideRule;
                        foreach (ResBillWorkContentEntity temp in resBill.BillWorkContentList)
                        {
                            calBill.WorkContentList.Add(ChangeWorkContent(temp));
                        }
                        foreach (ResBillCharacterItemEntity temp in resBill.BillCharacterItemList)
                        {
                            calBill.CharacterItemList.Add(ChangeCharacterItem(temp));
                        }
                    }
                    // Rations with codes missing from the library are skipped silently here,
                    // unlike the other statistic methods, which report them.
                    foreach (string key in result.Keys)
                    {
                        if (null == CalRationManager)
                        {
                            continue;
                        }
                        ResRationEntity resRation = CalRationManager.GetRationEntity(key);
                        if (resRation == null)
                        {
                            continue;
                        }

                        RationEntity addedRation = ChangeRationEntity(resRation, project);
                        addedRation.Formula = result[key].RoundAs(4).ToString();
                        addedRation.IsAuto = true;
                        addedRation.Editable = false;
                        addedRation.StatType = StatisticsType.EARTHWORK;
                        addedRation.HasParentAmount = false;
                        calBill.Children.Add(addedRation);
                        addedRation.Parent = calBill;
                        addedRation.CalcAmount();
                        addedRation.Calculate(project);
                    }

                    // 计算清单
                    calBill.Calculate(project);

                    // 添加至工程量
                    earthQty.Children.Add(calBill);
                    // The bill is calculated after all its rations have been attached and
                    // calculated, and only then added to the earthwork catalog.
                    calBill.Parent = earthQty;
                }
                // The generated bills keep the entry's bill code until SetBillCode renumbers the
                // suffixes.
                SetBillCode(project);
            }

            // Afterwards every bill in the list rebuilds its own earthwork rations from its
            // EarthWorkList.
            foreach (BillEntity bill in billList)
            {
                StatEarthWork(bill);
            }
        }

        public static void BatchStatTransport(ProjectEntity project)
        {
            IEnumerable<CatalogEntity> catalogs = null;
            // Bill mode works on all bills. Ration mode works on the last-level catalogs.
            if (project.BaseInfo.ProjectMode == ProjectMode.BILL)
            {
                catalogs = project.GetAllBill(true);
            }
            else if (project.BaseInfo.ProjectMode == ProjectMode.RATION)
            {
                catalogs = project.GetAllLastCatalog();
            }
            // Each target is recalculated immediately after its transport rations have been
            // regenerated.
            foreach (CatalogEntity bill in catalogs)
            {
                StatTransport(bill);
                CalcQuantity(bill);
            }
        }

        /// <summary>
        /// 批量统计场地平整工程量
        /// </summary>
        /// <param name="project">工程实体</param>
        public static void BatchStatAreaSet(ProjectEntity project)
        {
            IEnumerable<CatalogEntity> catalogs = null;
            if (project.BaseInfo.ProjectMode == ProjectMode.BILL)
            {
                catalogs = project.GetAllBill(true);
            }
            else if (project.BaseInfo.ProjectMode == ProjectMode.RATION)
            {
                catalogs = project.GetAllLastCatalog();
            }
            // Each target is recalculated immediately after its site levelling ration has been
            // regenerated.
            foreach (CatalogEntity bill in catalogs)
            {
                StatAreaSet(bill);
                CalcQuantity(bill);
            }
        }

        /// <summary>
        /// 根据当前工程量确定目录类型工程量的计算
        /// </summary>
        /// <param name="curQty">当前工程量</param>
        public static void CalculateQuantity(QuantityBaseEntity curQty)
        {
            // The item is calculated before the statistics and again at the end, so the statistics
            // work from current amounts and the totals then include the regenerated rations.
            CalcQuantity(curQty);
            if (curQty.Project.BaseInfo.ProjectMode == ProjectMode.BILL)
            {
                // 土石方统计、运输统计、场地平整面积统计
                if (curQty.TypeID == QuantityType.COMBINATION)
                {
                    // For a combination in bill mode, only its direct BILL children are restated.
                    // Other child types are skipped.
                    foreach (QuantityBaseEntity qty in curQty.Children)
                    {
                        QuantityBaseEntity billQty = qty;
                        if (billQty.TypeID != QuantityType.BILL)
                        {
                            continue;
                        }
                        StatEarthWork(billQty as BillEntity);
                        StatTransport(billQty);
                        StatAreaSet(billQty as CatalogEntity);
                    }
                }
                else
                {
                    // Any other item restates the bill it belongs to. If it belongs to none, the
                    // method returns, and the final recalculation does not run.
                    BillEntity bill = curQty.GetBelongBillQuantity();
                    if (null == bill) return;
                    StatEarthWork(bill);
                    StatTransport(bill);
                    StatAreaSet(bill);
                }
            }
            else if (curQty.Project.BaseInfo.ProjectMode == ProjectMode.RATION && curQty.Project.BaseInfo.SoftType == Base.BaseData.DefineEnum.SoftType.PROJECT_EDE)
            {
                // 如果是组件以及开关这样会影响到土石方统计的进行特殊处理
                if (curQty.TypeID == QuantityType.COMBINATION || (GlobalVariables.GetFeatures(Features.EarthSelfProcess) && (curQty.TypeID == QuantityType.MATERIAL || curQty.TypeID == QuantityType.EQUIPMENT)))
                {
                    // Combinations, and materials or equipment while EarthSelfProcess is on, can
                    // feed earthwork totals, so the whole project's earthwork rations are rebuilt
                    // before the catalogs are restated.
                    BatchStatEarthWorkRation(curQty.Project);
                    QuantityBaseEntity earthQty = GetEarthworkCatalog(curQty.Project);
                    StatAreaSet(earthQty as CatalogEntity);
                    foreach (QuantityBaseEntity quantityItem in curQty.Children)
                    {
                        QuantityBaseEntity qty = quantityItem;
                        CatalogEntity batchQty = qty.GetLastCatalogParent() as CatalogEntity;
                        // A child with no last-level catalog parent returns at once, which skips
                        // the remaining children and the final CalcQuantity.
                        if (batchQty == null) return;
                        StatTransport(batchQty);
                        StatAreaSet(batchQty);
                    }
                }
                else
                {
                    // Other items restate only their nearest last-level catalog: transport and
                    // site levelling, not earthwork.
                    CatalogEntity catalog = curQty.GetLastCatalogParent() as CatalogEntity;
                    if (catalog == null) return;
                    StatTransport(catalog);
                    StatAreaSet(catalog);
                }
            }

            // 然后再计算一遍
            CalcQuantity(curQty);
        }

        /// <summary>
        /// 计算当前工程量，以分列形式算量排除
        /// </summary>
        /// <param name="curQty"></param>
        private static void CalcQuantity(QuantityBaseEntity curQty)
        {
            // Container types, meaning bills, catalogs, combinations and the top node, are
            // calculated directly.
            if (curQty.TypeID == QuantityType.BILL || curQty.TypeID == QuantityType.CATALOG
                || curQty.TypeID == QuantityType.COMBINATION || curQty.TypeID == QuantityType.TOP)
            {
                curQty.Calculate(curQty.Project);
            }
            else
            {
                QuantityBaseEntity quantity = curQty;
                quantity.Calculate(quantity.Project);
                // Leaf types calculate themselves and then each ancestor, using the false flag, up
                // to and including the first CatalogEntity. Example: a material under a ration
                // under a bill calculates the material, then the ration, then the bill.
                while (!(quantity is CatalogEntity))
                {
                    if (quantity.Parent != null)
                    {
                        quantity = quantity.Parent;
                        quantity.Calculate(quantity.Project, false);
                    }
                    else
                    {
                        // If the parent chain ends before a catalog is reached, the topmost item
                        // gets a plain Calculate and the walk stops.
                        quantity.Calculate(quantity.Project);
                        break;
                    }
                }
            }
        }

        public static void StatEarthWork(BillEntity bill)
        {
            // Settlement-locked bills keep their existing earthwork rations.
            if (bill.IsSettlementLock)
                return;
            // Only automatic EARTHWORK rations among the direct children are removed. Manual
            // rations and other statistic types stay.
            DeleteStatisticsRation(StatisticsType.EARTHWORK, bill);
            if (bill.EarthWorkList.Count > 0)
            {
                // The bill's earthwork list is computed as a whole, giving one amount per ration
                // code, and each code becomes one child ration.
                IDictionary<string, decimal> result = EarthWorkCalulate.CalculateEarthWork(bill.EarthWorkList);
                foreach (string key in result.Keys)
                {
                    if (null == CalRationManager)
                    {
                        continue;
                    }
                    ResRationEntity resRation = CalRationManager.GetRationEntity(key);
                    if (resRation == null)
                    {
                        PopMessage.PopupMessage("未能从定额库中找到编号为：" + key + "的编号。");
                        continue;
                    }

                    RationEntity addedRation = ChangeRationEntity(resRation, bill.Project);
                    addedRation.Formula = result[key].RoundAs(4).ToString();
                    addedRation.IsAuto = true;
                    addedRation.Editable = false;
                    addedRation.HasParentAmount = false;
                    addedRation.StatType = StatisticsType.EARTHWORK;
                    bill.Children.Add(addedRation);
                    addedRation.Parent = bill;
                    addedRation.CalcAmount();
                    addedRation.Calculate(addedRation.Project);
                }
            }
        }

        public static void StatAreaSet(CatalogEntity bill)
        {

            // The old automatic site levelling ration is always removed first, even when no new
            // one is created. This runs whether or not the catalog is settlement-locked.
            DeleteStatisticsRation(StatisticsType.AREASET, bill);
            // Only "架空" and "电缆" catalogs get a site levelling ration. For any other type the
            // method only deletes.
            if (bill.GetCatalogTypeName() == "架空" || bill.GetCatalogTypeName() == "电缆")
            {
                TerrainRateCalculate areaSet = new TerrainRateCalculate(bill.Project);
                RationEntity ration = areaSet.CalculateCatalog(bill);
                // The ration is calculated before it is given a parent and a catalog name, and
                // before it is added to the catalog.
                if (ration == null) return;
                ration.Calculate(bill.Project);
                ration.Parent = bill;
                ration.CatalogName = ration.GetCatalogName();
                bill.Children.Add(ration);
            }
        }

        private static void StatTransport(QuantityBaseEntity curQty)
        {
            // Settlement-locked items keep their transport rations.
            if (curQty.IsSettlementLock)
                return;
            DeleteStatisticsRation(StatisticsType.TRANSPORT, curQty as CatalogEntity);
            IDictionary<string, decimal> result = null;
            // The "架空" and "电缆" check comes before the software-type check, so such catalogs use
            // TransportCalculate even in IMPMAIN projects. Items that match neither branch only
            // have their transport rations deleted.
            if (curQty.GetCatalogTypeName() == "架空" || curQty.GetCatalogTypeName() == "电缆")
            {
                TransportCalculate calc = new TransportCalculate(curQty.Project);
                result = calc.CalculateTransport(curQty as CatalogEntity);

            }
            else if (curQty.Project.BaseInfo.SoftType == SoftType.PROJECT_IMPMAIN)
            {
                ImpTransportCalculate calc = new ImpTransportCalculate(curQty.Project);
                result = calc.CalculateTransport(curQty as CatalogEntity);
            }

            // A null result means no calculator applied, and nothing is added.
            if (result == null) return;
            foreach (string key in result.Keys)
            {
                //新非结算需要从资源库取运输定额
                ResRationEntity resRation = null;
                // IMPMAIN projects look the codes up in the shared resource manager. All others
                // use the calculation template library.
                if (curQty.Project.BaseInfo.SoftType == SoftType.PROJECT_IMPMAIN)
                {
                    if (null == m_resourceManage)
                    {
                        continue;
                    }
                    resRation = m_resourceManage.GetRationByCode(key) as ResRationEntity;
                }
                else
                {
                    if (null == CalRationManager)
                    {
                        continue;
                    }
                    resRation = CalRationManager.GetRationEntity(key);
                }
                if (resRation == null)
                {
                    PopMessage.PopupMessage("未能从定额库中找到编号为：" + key + "的编号。");
                    continue;
                }

                RationEntity addedRation = ChangeRationEntity(resRation, curQty.Project);
                addedRation.Formula = result[key].RoundAs(4).ToString();
                addedRation.IsAuto = true;
                addedRation.Editable = false;
                addedRation.HasParentAmount = false;
                addedRation.StatType = StatisticsType.TRANSPORT;
                curQty.Children.Add(addedRation);
                addedRation.Parent = curQty;
                addedRation.CatalogName = curQty.GetCatalogName();
                addedRation.CalcAmount();
                addedRation.Calculate(addedRation.Project);

            }
        }

        /// <summary>
        /// 删除统计定额
        /// </summary>
        /// <param name="statType">统计类型</param>
        /// <param name="bill">清单</param>
        private static void DeleteStatisticsRation(StatisticsType statType, CatalogEntity bill)
        {
            // 如果需要重新统计，则清除所有的自动统计定额
            var rations = from ration in bill.Children
                          where ration.TypeID == QuantityType.RATION && ration.IsAuto == true && (ration as RationEntity).StatType == statType
                          select ration as RationEntity;
            // The matches are copied into a list before deleting, so Delete does not run while the
            // LINQ query is still enumerating Children. Only direct children are examined.
            List<RationEntity> delRations = new List<RationEntity>(rations);
            foreach (RationEntity f in delRations)
            {
                f.Delete();
            }
        }

        /// <summary>
        /// 删除统计清单
        /// </summary>
        /// <param name="billList"></param>
        private static void DeleteStatisticBill(IList<BillEntity> billList)
        {
            // Every bill flagged IsAuto in the given list is deleted. Manual bills are untouched.
            foreach (BillEntity bill in billList)
            {
                if (bill.IsAuto)
                {
                    bill.Delete();
                }
            }
        }

        /// <summary>
        /// 根据定额库的定额实体，转化为工程用的实体
        /// </summary>
        /// <param name="resRation">定额库的定额实体</param>
        /// <returns>工程用的实体</returns>
        public static RationEntity ChangeRationEntity(ResRationEntity resRation, ProjectEntity project)
        {
            // Creates a project ration from a library ration. Rates start at 1, HasParentAmount is
            // true and the formula is "1". The statistic callers then overwrite Formula and
            // usually turn HasParentAmount off.
            RationEntity ration = QuantityFactory.GetInstance(QuantityType.RATION, project) as RationEntity;
            // 设置常规属性
            ration.Name = resRation.Name;
            ration.Code = resRation.Code;
            ration.RationCode = resRation.Code;
            ration.Unit = resRation.Unit;
            ration.LaborFee = resRation.LaborFee;
            ration.StuffFee = resRation.StuffFee;
            ration.MachineFee = resRation.MachineFee;
            ration.IsAdd = resRation.IsAdd;
            ration.LaborRate = 1;// 默认为1
            ration.StuffRate = 1;// 默认为1
            ration.MachineRate = 1;// 默认为1
            ration.HasParentAmount = true; // 子目主材生成自动有父级赋值的符号
            ration.Formula = "1";

            // 设置LSM
            LSMEntity lsmEntity;
            // Each labour, material and machine entry is converted and linked back to the new
            // ration through RationParent.
            foreach (ResRationLsm resLsm in resRation.RcjList)
            {
                lsmEntity = ChangeLSM(resLsm);
                lsmEntity.RationParent = ration;
                ration.LsmList.Add(lsmEntity);
            }

            RationAppendRateEntity appendRateEntity;
            // Each library append rate is converted, and its display formula is built by
            // GetAppendRateFourmal.
            foreach (ResRationAppendRate resAppenRate in resRation.RationAppendRate)
            {
                appendRateEntity = ChangeRationAppenRate(resAppenRate);
                ration.AppendRate.Add(appendRateEntity);
            }
            return ration;
        }

        /// <summary>
        /// 根据定额库的LSM实体，转化为工程用的实体
        /// </summary>
        /// <param name="resLSM">定额库的LSM实体</param>
        /// <returns>工程用的实体</returns>
        public static LSMEntity ChangeLSM(ResRationLsm resLSM)
        {
            // Amount is copied from the library's WasteCount, and MarketPrice from its
            // Singleprice.
            LSMEntity lsmEntity = new LSMEntity();
            lsmEntity.Name = resLSM.Name;
            lsmEntity.Code = resLSM.Code;
            lsmEntity.LsmType = resLSM.LsmType;
            lsmEntity.Amount = resLSM.WasteCount;
            lsmEntity.IsCalculated = resLSM.IsCompute;
            lsmEntity.Editable = resLSM.Editable;
            lsmEntity.MarketPrice = resLSM.Singleprice;
            lsmEntity.Unit = resLSM.Unit;
            return lsmEntity;
        }

        public static LSMEntity ChangeLSM(ResRationLsmQuantityEntity resLSM)
        {
            LSMEntity lsmEntity = new LSMEntity();
            lsmEntity.Name = resLSM.Name;
            lsmEntity.Code = resLSM.Code;
            lsmEntity.LsmType = resLSM.LsmType;
            lsmEntity.Amount = resLSM.WasteCount;
            lsmEntity.IsCalculated = resLSM.IsCompute;
            lsmEntity.Editable = resLSM.Editable;
            // Prefers the budget price of the same code from the calculation template library, and
            // falls back to the entry's own Singleprice when that code is not found.
            // CalRationManager must be available here, since it is called without a null test.
            ResLSMEntity tempEntity = CalRationManager.GetLsmEntity(lsmEntity.Code); // 新结算或非结算算量取自带的材料费预算单价
            if (tempEntity != null)
            {
                lsmEntity.MarketPrice = tempEntity.Singleprice;
            }
            else
            {
                lsmEntity.MarketPrice = resLSM.Singleprice;
            }
            lsmEntity.Unit = resLSM.Unit;
            return lsmEntity;
        }

        private static RationAppendRateEntity ChangeRationAppenRate(ResRationAppendRate resAppenRate)
        {
            RationAppendRateEntity appenRate = new RationAppendRateEntity();
            appenRate.Name = resAppenRate.Name;
            appenRate.LabourModulus = resAppenRate.LabourModulus;
            appenRate.StuffModulus = resAppenRate.MaterialModulus;
            appenRate.MachineModulus = resAppenRate.MachineModulus;
            // The display formula is the rate's name followed by the bracketed modulus text.
            // Example: name "X" with all moduli 1.1 gives "X(定额*1.1)".
            appenRate.Fourmal = resAppenRate.Name + GetAppendRateFourmal(appenRate);
            return appenRate;
        }

        public static string GetAppendRateFourmal(RationAppendRateEntity appendEntity)
        {

            string fourmal = "";

            // When all three moduli are equal, they are shown once as a whole-ration factor. This
            // includes the case where all three are 0, which gives "(定额*0)".
            if (appendEntity.LabourModulus == appendEntity.StuffModulus && appendEntity.StuffModulus == appendEntity.MachineModulus)
            {
                fourmal = "(定额*" + appendEntity.LabourModulus;
            }
            else
            {
                // Otherwise each non-zero modulus is listed in the order labour, material,
                // machine, separated by a full-width comma. Example: 1.2, 0 and 1.5 give
                // "(人*1.2，机*1.5)".
                if (appendEntity.LabourModulus != 0)
                {
                    fourmal += "(人*" + appendEntity.LabourModulus;
                }
                if (appendEntity.StuffModulus != 0)
                {
                    if (fourmal == "")
                    {
                        fourmal += "(材*" + appendEntity.StuffModulus;
                    }
                    else
                    {
                        fourmal += "，材*" + appendEntity.StuffModulus;
                    }
                }

                if (appendEntity.MachineModulus != 0)
                {
                    if (fourmal == "")
                    {
                        fourmal += "(机*" + appendEntity.MachineModulus;
                    }
                    else
                    {
                        fourmal += "，机*" + appendEntity.MachineModulus;
                    }
                }
            }
            // The closing bracket is added only when something was written. With unequal moduli
            // that are otherwise all zero, the result is "".
            if (fourmal != "")
            {
                fourmal += ")";
            }
            return fourmal;
        }

        /// <summary>
        /// 根据定额库的工作内容实体，转化为工程用的实体
        /// </summary>
        /// <param name="resBillWorkContentEntity">定额库的工作内容实体</param>
        /// <returns>工程用的实体</returns>
        public static BillWorkContentEntity ChangeWorkContent(ResBillWorkContentEntity resBillWorkContentEntity)
        {

            // Only the name is carried over from the library work content.
            BillWorkContentEntity entity = new BillWorkContentEntity();
            entity.Name = resBillWorkContentEntity.Name;
            return entity;

        }

        /// <summary>
        /// 根据定额库的项目特征实体，转化为工程用的实体
        /// </summary>
        /// <param name="resBillCharacterItemEntity">定额库的项目特征实体</param>
        /// <returns>工程用的实体</returns>
        public static BillCharacterItemEntity ChangeCharacterItem(ResBillCharacterItemEntity resBillCharacterItemEntity)
        {
            // Copies the characteristic's name and value.
            BillCharacterItemEntity entity = new BillCharacterItemEntity();
            entity.CharacterName = resBillCharacterItemEntity.CharacterName;
            entity.CharacterValue = resBillCharacterItemEntity.CharacterValue;
            return entity;
        }

        public static RationEntity ConvertRation(RelationRationEntity relationEntity, ProjectEntity project)
        {
            // Returns null while no resource manager is assigned or when the code is not in the
            // library. Otherwise the ration's formula is the relation amount rounded to four
            // decimals, and HasParentAmount keeps its default of true.
            if (null == m_resourceManage) return null;
            ResRationEntity ration = m_resourceManage.GetRationByCode(relationEntity.Code) as ResRationEntity;
            if (ration == null)
            {
                return null;
            }
            RationEntity addRation = ChangeRationEntity(ration, project);
            addRation.Formula = relationEntity.Amount.RoundAs(4).ToString();

            return addRation;
        }
        #endregion
    }
}
