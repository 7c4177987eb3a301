/*
 * Gathers the variable names usable in the expression editors of the total-fee, other-fee, tender,
 * project-fee and collect-fee tables, plus a fixed set for dynamic reports. Each Get...MenuInfo
 * method groups lists of FormulaInfo entries into named menus. Each ...AllCodeList method flattens
 * the same kinds of sources into a HashSet of names used for checking. The data comes from the
 * protected virtual hooks at the end, which all return null here, so a subclass must override
 * every hook that a given list reads. Most lists also read VersionInformation to pick parameter
 * sets by soft and project type.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Business.CalculateQuantity;
using Model.ProjectModel;

namespace UI.Project.ProjectFee.FormulaCheck {
    /// <summary>
    /// 所有公式检测所需要的一些公共方法
    /// </summary>
    public class CommonVariable {

        /// <summary>
        /// 得到用于展示的该版本的相关信息
        /// </summary>
        public TableInfomation VersionInformation
        {
            // Calls GetTableInfomation on every read with no caching, so the list methods below
            // call that hook several times each; with the base hook, the property reads in those
            // methods throw.
            get { return GetTableInfomation(); }
        }
        /// <summary>
        /// 得到总费用表达式中的变量
        /// </summary>
        /// <returns></returns>
        public List<MenuInfo> GetTotalFeeMenuInfo() {
            // The four menus draw on the same sources as GetTotalFeeAllCodeList, so what is
            // offered matches what is accepted.
            List<MenuInfo> menuInfoList = new List<MenuInfo>();
            MenuInfo menuInfo = new MenuInfo();
            menuInfo.MenuName = "本表变量";
            menuInfo.MenuBaseData = GetTotalFeeFormulaList();
            menuInfoList.Add(menuInfo);
            // A new MenuInfo is needed for each menu; reusing one instance would add the same
            // object several times, all showing the last name and data.
            menuInfo = new MenuInfo();
            menuInfo.MenuName = "工程变量";
            menuInfo.MenuBaseData = GetProjectVariableCodeList();
            menuInfoList.Add(menuInfo);
            menuInfo = new MenuInfo();
            menuInfo.MenuName = "项目划分变量";
            menuInfo.MenuBaseData = GetCatalogCodeList();
            menuInfoList.Add(menuInfo);
            menuInfo = new MenuInfo();
            menuInfo.MenuName = "其他费用";
            // GetOtherFeeCodeListExternal reads the other-fee root directly, so this menu needs
            // that hook overridden.
            menuInfo.MenuBaseData = GetOtherFeeCodeListExternal();
            menuInfoList.Add(menuInfo);
            return menuInfoList;
        }
        /// <summary>
        /// 得到其他费用表达式中的变量
        /// </summary>
        /// <returns></returns>
        public List<MenuInfo> GetOtherFeeMenuInfo() {
            List<MenuInfo> menuInfoList = new List<MenuInfo>();
            // Three menus; the 其他费用 group of the total-fee menu is left out.
            MenuInfo menuInfo = new MenuInfo();
            menuInfo.MenuName = "本表变量";
            menuInfo.MenuBaseData = GetOtherFeeFormulaList();
            menuInfoList.Add(menuInfo);
            menuInfo = new MenuInfo();
            menuInfo.MenuName = "工程变量";
            menuInfo.MenuBaseData = GetProjectVariableCodeList();
            menuInfoList.Add(menuInfo);
            menuInfo = new MenuInfo();
            menuInfo.MenuName = "项目划分变量";
            menuInfo.MenuBaseData = GetCatalogCodeList();
            menuInfoList.Add(menuInfo);
            return menuInfoList;
        }
        /// <summary>
        /// 得到项目总价表达式中的变量
        /// </summary>
        /// <returns></returns>
        public List<MenuInfo> GetProjectFeeMenuInfo() {
            List<MenuInfo> menuInfoList = new List<MenuInfo>();
            MenuInfo menuInfo = new MenuInfo();
            // This table's own variables come from the other-fee tree, and the collect-tender
            // names are offered as an extra group; these are the four sources
            // GetOhterFeeAllCodeList accepts.
            menuInfo.MenuName = "本表变量";
            menuInfo.MenuBaseData = GetOtherFeeFormulaList();
            menuInfoList.Add(menuInfo);
			menuInfo = new MenuInfo();
			menuInfo.MenuName = "工程变量";
			menuInfo.MenuBaseData = GetProjectVariableCodeList();
			menuInfoList.Add(menuInfo);
            menuInfo = new MenuInfo();
            menuInfo.MenuName = "综合单价取费";
            menuInfo.MenuBaseData = GetCollectTrenderCodeList();
            menuInfoList.Add(menuInfo);
            menuInfo = new MenuInfo();
            menuInfo.MenuName = "项目划分变量";
            menuInfo.MenuBaseData = GetCatalogCodeList();
            menuInfoList.Add(menuInfo);
            return menuInfoList;
        }
        /// <summary>
        /// 得到取费费用表达式中的变量
        /// </summary> 
        /// <returns></returns>
        public List<MenuInfo> GetCollectFeeMenuInfo(string tableName="")
        {
            List<MenuInfo> menuInfoList = new List<MenuInfo>();
            MenuInfo menuInfo = new MenuInfo();
            menuInfo.MenuName = "本表变量";
            // tableName is only forwarded to GetCollectFeeEntity, which chooses the root; 取费变量
            // lists the subsection parameters for the current version.
            menuInfo.MenuBaseData = GetFeeCollectFormulaList(tableName);
            menuInfoList.Add(menuInfo);
            menuInfo = new MenuInfo();
            menuInfo.MenuName = "取费变量";
            menuInfo.MenuBaseData = GetSubssectionProjectVariableCodeList();
            menuInfoList.Add(menuInfo);
            return menuInfoList;
        }

        public List<MenuInfo> GetProjectMenuInfo()
        {
            // Reads only the fixed first-level names, so unlike the other menus it works without a
            // GetTableInfomation override.
            List<MenuInfo> menuInfoList = new List<MenuInfo>();
            MenuInfo menuInfo = new MenuInfo();
            menuInfo.MenuName = "工程变量";
            menuInfo.MenuBaseData = GetProjectVariableCodeListForDynamicReport();
            menuInfoList.Add(menuInfo);
            return menuInfoList;
        }
        
        /// <summary>
        /// 得到总费用所有的变量集合
        /// </summary>
        /// <returns></returns>
        public HashSet<string> GetTotalFeeAllCodeList() {
            // Duplicates collapse, so a name found in two sources counts once; only membership
            // matters here, since order and grouping are lost.
            HashSet<string> hashSet = new HashSet<string>();
            List<FormulaInfo> totalFeeList = GetTotalFeeFormulaList();
            foreach (FormulaInfo formulaInfo in totalFeeList) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            var catalog = GetCatalogCodeList();
            foreach (FormulaInfo formulaInfo in catalog) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            var outer = GetOtherFeeCodeListExternal();
            foreach (FormulaInfo formulaInfo in outer) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            var projectVariable = GetProjectVariableCodeList();
            foreach (var formulaInfo in projectVariable) {
                hashSet.Add(formulaInfo.FormulaName);
            }  
            return hashSet;
        }
        /// <summary>
        /// 得到其他费用中所有的变量集合
        /// </summary>
        /// <returns></returns>
        public HashSet<string> GetOhterFeeAllCodeList() {
            // Covers the other-fee tree and the catalog, project and collect-tender names, the
            // same four sources as the GetProjectFeeMenuInfo menus.
            HashSet<string> hashSet = new HashSet<string>();
            List<FormulaInfo> otherFeeList = GetOtherFeeFormulaList();
            foreach (FormulaInfo formulaInfo in otherFeeList) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            var catalog = GetCatalogCodeList();
            foreach (FormulaInfo formulaInfo in catalog) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            var projectVariable = GetProjectVariableCodeList();
            foreach (FormulaInfo formulaInfo in projectVariable) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            var collectVariable = GetCollectTrenderCodeList();
            foreach (FormulaInfo formulaInfo in collectVariable) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            return hashSet;
        }
        /// <summary>
        /// 得到招标综合汇总表所有的变量集合
        /// </summary>
        /// <returns></returns>
        public HashSet<string> GetTotalFeeTenderAllCodeList() {
            // Tender entries plus catalog and project names; when there is no tender root the
            // entries come from the other-fee tree, as GetTotalFeeTenderFormulaList decides.
            HashSet<string> hashSet = new HashSet<string>();
            List<FormulaInfo> totalTenderList = GetTotalFeeTenderFormulaList();
            foreach (FormulaInfo formulaInfo in totalTenderList) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            var catalog = GetCatalogCodeList();
            foreach (FormulaInfo formulaInfo in catalog) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            var projectVariable = GetProjectVariableCodeList();
            foreach (FormulaInfo formulaInfo in projectVariable) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            return hashSet;
        }
        /// <summary>
        /// 得到取费费用所有的变量集合
        /// </summary> 
        /// <returns></returns>
        public HashSet<string> GetCollectFeeAllCodeList(string tableName="") {
            // The same tableName as the menu should be passed, since it picks which collect-fee
            // root supplies this table's own names.
            HashSet<string> hashSet = new HashSet<string>();
            List<FormulaInfo> collectfeeFormulaInfoList = GetFeeCollectFormulaList(tableName);
            foreach (FormulaInfo formulaInfo in collectfeeFormulaInfoList)
            {
                hashSet.Add(formulaInfo.FormulaName);
            }
            var variables = GetSubssectionProjectVariableCodeList();
            foreach (FormulaInfo formulaInfo in variables) {
                hashSet.Add(formulaInfo.FormulaName);
            }
            return hashSet;
        }

        public HashSet<string> GetProjectCodeAllListForDynamicReport()
        {
            // Holds only the 19 fixed names, without touching the version or any fee table.
            HashSet<string> hashSet = new HashSet<string>();
            var projectVariable = GetProjectVariableCodeListForDynamicReport();
            foreach (var formulaInfo in projectVariable)
            {
                hashSet.Add(formulaInfo.FormulaName);
            }
            return hashSet;
        }
        /// <summary>
        /// 得到取费表达式的列表
        /// </summary>
        /// <returns></returns>
        public List<FormulaInfo> GetFeeCollectFormulaList(string tableName="", FormulaInfo editFormulaInfo = null) {
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            // The root returned for tableName is walked without a null check, so the hook must
            // return a root here; editFormulaInfo then overlays an unsaved edit onto the matching
            // entry.
            Model.FeeTableModel.CollectFeeEntity collectFeeEntity = GetCollectFeeEntity(tableName);
            GetFeeCollectFormulaList(collectFeeEntity, ref formulaInfoList);
            ReplaceResult(ref formulaInfoList, editFormulaInfo);
            return formulaInfoList;
        }
        /// <summary>
        /// 得到其他费用表达式的列表
        /// </summary>
        /// <returns></returns>
        public List<FormulaInfo> GetOtherFeeFormulaList(FormulaInfo editFormulaInfo = null) {
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            // GetOtherFeeEntity must return a root, because its Children are read straight away.
            Model.FeeTableModel.OtherFeeEntity otherFeeEntity = GetOtherFeeEntity();
            GetOtherFeeFormulaList(otherFeeEntity, ref formulaInfoList);
            ReplaceResult(ref formulaInfoList, editFormulaInfo);
            return formulaInfoList;
        }
        /// <summary>
        /// 得到招标取费表达式的列表
        /// </summary>
        /// <returns></returns>
        public List<FormulaInfo> GetTotalFeeTenderFormulaList(FormulaInfo editFormulaInfo = null) {
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            Model.FeeTableModel.ProjectFeeEntity totalTenderEntity = GetTotalFeeTenderEntity();
            // Both branches use the same pre-order walk and the same blank-formula rule and differ
            // only in entity type; the fallback is taken only when the tender hook returns null.
            if (totalTenderEntity != null) {
                GetTotalTenderFeeFormulaList(totalTenderEntity, ref formulaInfoList);
            } else {
                // A project keeps its tender table as an OtherFeeEntity and hands it out through
                // GetOtherFeeEntity (ProjectVariable with CheckerType.TotalFeeTender).
                GetOtherFeeFormulaList(GetOtherFeeEntity(), ref formulaInfoList);
            }
            // The edit overlay applies to whichever branch built the list.
            ReplaceResult(ref formulaInfoList, editFormulaInfo);
            return formulaInfoList;
        }
        /// <summary>
        /// 得到总费用表达式的列表
        /// </summary>
        /// <returns></returns>
        public List<FormulaInfo> GetTotalFeeFormulaList(FormulaInfo editFormulaInfo = null) {
            // GetEnumerator fills totalInfoList from the root's children, and each of those rows
            // then contributes every total-fee variable.
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            List<Model.FeeTableModel.TotalFeeEntity> totalInfoList = new List<Model.FeeTableModel.TotalFeeEntity>();
            // The root must be non-null, since its Children are read on the next line.
            Model.FeeTableModel.TotalFeeEntity totalFeeRoot = GetTotalFeeEntity();
            totalFeeRoot.GetEnumerator(ref totalInfoList, totalFeeRoot.Children);
            // Entries come out in the order GetEnumerator filled totalInfoList.
            foreach (Model.FeeTableModel.TotalFeeEntity totalFeeEntity in totalInfoList) {
                GetTotalFeeFormulaList(totalFeeEntity, ref formulaInfoList);
            }
            ReplaceResult(ref formulaInfoList, editFormulaInfo);
            return formulaInfoList;
        }
        /// <summary>
        /// 得到工程变量的列表
        /// </summary>
        /// <returns></returns>
        public  List<FormulaInfo> GetProjectVariableCodeList() {
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            // Parameters are looked up by soft type and project type. A parameter without children
            // becomes one variable under its own name. A parameter with children is not a variable
            // itself: each child becomes one, named by the child alone and grouped under the
            // parent. Example: P with children C1 and C2 gives C1 and C2, both with FristName P.
            var parameterInfoList = SystemParameters.GetProjectParameters(VersionInformation.TableSoftType, VersionInformation.TableProjectType);
            foreach (var parameterInfo in parameterInfoList) {
                if (parameterInfo.Child.Count == 0) {
                    FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
                    formulaInfoForShow.FormulaName = parameterInfo.Name;
                    formulaInfoForShow.FristName = parameterInfo.Name;
                    formulaInfoForShow.Remark = parameterInfo.Remark;
                    formulaInfoList.Add(formulaInfoForShow);
                } else {
                    foreach (var child in parameterInfo.Child) {
                        FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
                        formulaInfoForShow.FormulaName = child.Name;
                        formulaInfoForShow.FristName = parameterInfo.Name;
                        formulaInfoForShow.SecondName = child.Name;
                        formulaInfoForShow.Remark = child.Remark;
                        formulaInfoList.Add(formulaInfoForShow);
                    }
                }
            }
            return formulaInfoList;
        }
        //得到工程变量第一层
        public List<string> GetProjectFirstLevelCodeForDynamicReport()
        {
            // A new list is built on each call, so a caller may change it freely; its order
            // becomes the menu order.
            return new List<string>() {"建筑甲供材料费", "建筑甲供设备费", "安装甲供材料费", "安装甲供设备费", "设备购置费", "甲供设备购置费", "乙供设备购置费", "甲供设备运杂费", "乙供设备运杂费", "主材费",
                "甲供主材费", "乙供主材费","甲供主材损耗费","乙供主材损耗费","甲供材料配送费","甲供材料采保费","甲供材料税金","工程量清单合价","工程总税金"};
        }
        /// <summary>
        /// Only the fixed first-level names are offered, each used both as the variable name and as
        /// its display group.
        /// </summary>
        public List<FormulaInfo> GetProjectVariableCodeListForDynamicReport()
        {
            var projectFirstLevelCodeType = GetProjectFirstLevelCodeForDynamicReport();
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            foreach (var projectFirstLevelCode in projectFirstLevelCodeType)
            {
                FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
                formulaInfoForShow.FormulaName = projectFirstLevelCode;
                formulaInfoForShow.FristName = projectFirstLevelCode;
                formulaInfoList.Add(formulaInfoForShow);
            }
            return formulaInfoList;
        }
        /// <summary>
        /// 得到分段取费的工程变量的列表
        /// </summary>
        /// <returns></returns>
        public List<FormulaInfo> GetSubssectionProjectVariableCodeList() { 
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            // Unlike GetProjectVariableCodeList, child parameters are not expanded: each top-level
            // parameter becomes one variable under its own name.
            var parameterInfoList = SystemParameters.GetSubsectionParameters(VersionInformation.TableSoftType, VersionInformation.TableProjectType);
            foreach (var parameterInfo in parameterInfoList) {
                FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
                formulaInfoForShow.FormulaName = parameterInfo.Name;
                formulaInfoForShow.FristName = parameterInfo.Name;
                formulaInfoForShow.Remark = parameterInfo.Remark;
                formulaInfoList.Add(formulaInfoForShow);
            }
            return formulaInfoList;
        }
        
        /// <summary>
        /// 得到项目划分算量中变量的列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetCatalogVariableCodeList() {
            // The soft-type check comes first, so an EDE version uses the EDE list whatever its
            // project type; MAIN is checked next, then IMP with its sub-project type. Any other
            // version gets null.
            if(VersionInformation.TableSoftType == DefineEnum.SoftType.PROJECT_EDE) {
                return EDEConstantVariable.GetCatalogVariableCodeList();
            }
            if(VersionInformation.TableProjectType == DefineEnum.ProjectType.MAIN) {
                return MAINConstantVariable.GetCatalogVariableCodeList();
            }
            if(VersionInformation.TableProjectType == DefineEnum.ProjectType.IMP) {
                return IMPConstantVariable.GetCatalogVariableCodeList(VersionInformation.TableSubProjectType);
            }
            return null;
        }
        /// <summary>
        /// 得到取费表达式中的变量列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetTotalFeeVariableList() {
            // Same selection order as GetCatalogVariableCodeList, with the same null result for
            // other versions.
            if(VersionInformation.TableSoftType == DefineEnum.SoftType.PROJECT_EDE) {
                return EDEConstantVariable.GetTotalFeeVariableList();
            } 
            if(VersionInformation.TableProjectType == DefineEnum.ProjectType.MAIN) {
                return MAINConstantVariable.GetTotalFeeVariableList();
            }
            if(VersionInformation.TableProjectType == DefineEnum.ProjectType.IMP) {
                return IMPConstantVariable.GetTotalFeeVariableList(VersionInformation.TableSubProjectType);
            }
            return null;
        }    
        
        #region 整合不同表费用为公式列表
        /// <summary>
        /// Adds one entry per total-fee variable for this row, so a table of 3 rows and 14
        /// variables gives 42 entries. Throws if GetTotalFeeVariableList returned null.
        /// </summary>
        private void GetTotalFeeFormulaList(Model.FeeTableModel.TotalFeeEntity totalFeeentity, ref List<FormulaInfo> formulaInfoList) {
            List<string> variableList = GetTotalFeeVariableList();
            // Entries are grouped by row and, within a row, follow the variable list's order.
            foreach (string variable in variableList) {
                FormulaInfo formulaInfo = GetTotalFeeFormula(totalFeeentity, variable);
                formulaInfoList.Add(formulaInfo);
            }
        }

        /// <summary>
        /// A key that matches none of the branches leaves Formula unset but still yields an entry,
        /// so every key from GetTotalFeeVariableList produces a variable named Code.key, e.g.
        /// "A1.合计".
        /// </summary>
        private FormulaInfo GetTotalFeeFormula(Model.FeeTableModel.TotalFeeEntity totalFeeentity, string key) {
            FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
            if("其他费用" == key) {
                // Keys are compared by exact string equality, so a key with extra spaces falls
                // through with no formula.
                formulaInfoForShow.Formula = totalFeeentity.OtherFeeFormula;
            } else if("各项占静态投资" == key) {
                formulaInfoForShow.Formula = totalFeeentity.StaticPercentFormula;
            } else if("合计" == key) {
                formulaInfoForShow.Formula = totalFeeentity.TotalPriceFormula;
            } else if("单位投资" == key) {
                formulaInfoForShow.Formula = totalFeeentity.UnitInvestFormula;
            } else if("工程量" == key) {
                formulaInfoForShow.Formula = totalFeeentity.AmountFormula;
            } else if("拆除工程费" == key) {
                formulaInfoForShow.Formula = totalFeeentity.BackOutFeeFormula;
            } else if("建筑工程费" == key) {
                formulaInfoForShow.Formula = totalFeeentity.BuildProjectFeeFormula;
            } else if("施工费" == key) {
                formulaInfoForShow.Formula = totalFeeentity.ConstructFeeFormula;
            } else if("设备购置费" == key) {
                formulaInfoForShow.Formula = totalFeeentity.EquipmentBuyFeeFormula;
            } else if("特殊项目" == key) {
                formulaInfoForShow.Formula = totalFeeentity.EspecialFeeFormula;
            } else if("配件购置费" == key) {
                formulaInfoForShow.Formula = totalFeeentity.FittingsFeeFormula;
            } else if("安装工程费" == key) {
                formulaInfoForShow.Formula = totalFeeentity.InstallProjectFeeFormula;
            } else if("检修工程费" == key) {
                formulaInfoForShow.Formula = totalFeeentity.MainProjectFeeFormula;
            } else if("甲供材料设备费" == key) {
                formulaInfoForShow.Formula = totalFeeentity.MaterialEquipmentFeeFormula;
            }
            // FormulaName is the code-based key that is checked in expressions, while FristName
            // combines name and code for grouping; a row named X with code A1 gets FristName X(A1)
            // and, for this key, SecondName 合计.
            formulaInfoForShow.FormulaName = totalFeeentity.Code + "." + key; 
            formulaInfoForShow.FristName = totalFeeentity.Name + "(" + totalFeeentity.Code + ")";
            formulaInfoForShow.SecondName = key; 
            return formulaInfoForShow;
        }
        /// <summary>
        /// Depth-first pre-order walk: each child is added before its own descendants, and the root
        /// passed in is never added itself.
        /// </summary>
        private void GetOtherFeeFormulaList(Model.FeeTableModel.OtherFeeEntity otherFeeEntity, ref List<FormulaInfo> formulaInfoList) {
            foreach (Model.FeeTableModel.OtherFeeEntity childEntity in otherFeeEntity.Children) {
                formulaInfoList.Add(GetFomulaInfo(childEntity));
                // Recursion runs right after each child is added, so a child's descendants come
                // before its next sibling; tree depth is limited only by the call stack.
                GetOtherFeeFormulaList(childEntity, ref formulaInfoList);
            }
        }
        //得到表4-2
        private void GetTotalTenderFeeFormulaList(Model.FeeTableModel.ProjectFeeEntity otherFeeEntity, ref List<FormulaInfo> formulaInfoList) {
            // Mirrors the other-fee walk over ProjectFeeEntity children; the static type selects
            // the project-fee overload of GetFomulaInfo.
            foreach (Model.FeeTableModel.ProjectFeeEntity childEntity in otherFeeEntity.Children) {
                formulaInfoList.Add(GetFomulaInfo(childEntity));
                GetTotalTenderFeeFormulaList(childEntity, ref formulaInfoList);
            }
        }

        /// <summary>
        /// Same pre-order walk over collect-fee entities; the root is not added.
        /// </summary>
        private void GetFeeCollectFormulaList(Model.FeeTableModel.CollectFeeEntity collectFeeEntity, ref List<FormulaInfo> formulaInfoList)
        {
            foreach (Model.FeeTableModel.CollectFeeEntity childEntity in collectFeeEntity.Children)
            {
                // The CollectFeeEntity overload of GetFomulaInfo is chosen here, so collect-fee
                // items get the same naming and blank-formula rule.
                formulaInfoList.Add(GetFomulaInfo(childEntity));
                GetFeeCollectFormulaList(childEntity, ref formulaInfoList);
            }
        }

        /// <summary>
        /// A blank or whitespace-only formula is rebuilt as the sum of the direct children's codes,
        /// e.g. children A1 and A2 give "A1+A2"; a leaf with no formula gets "". A null Formula
        /// throws on Trim.
        /// </summary>
        private FormulaInfo GetFomulaInfo(Model.FeeTableModel.OtherFeeEntity otherFeeEntity) {
            FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
            formulaInfoForShow.FormulaName = otherFeeEntity.Code;
            formulaInfoForShow.Formula = otherFeeEntity.Formula;
            // FormulaName is the bare code, which is the key used by ReplaceResult and the
            // AllCodeList sets; the display group is Name(Code).
            formulaInfoForShow.FristName = otherFeeEntity.Name + "(" + otherFeeEntity.Code + ")";
            if(formulaInfoForShow.Formula.Trim() == "") {
                // Clearing first matters: for a formula of spaces, the test below would otherwise
                // see a non-empty string and produce something like "  +A1".
                formulaInfoForShow.Formula = "";
                foreach (Model.FeeTableModel.OtherFeeEntity childEntity in otherFeeEntity.Children) {
                    // The plus sign goes only between codes and never first; only the codes are
                    // joined, and the children's own formulas are not expanded.
                    if(formulaInfoForShow.Formula != "") {
                        formulaInfoForShow.Formula += "+";
                    }
                    formulaInfoForShow.Formula += childEntity.Code;
                }
            }
            return formulaInfoForShow;
        }

        /// <summary>
        /// Same rule as the other-fee overload: a blank formula becomes the children's codes joined
        /// with "+".
        /// </summary>
        private FormulaInfo GetFomulaInfo(Model.FeeTableModel.ProjectFeeEntity otherFeeEntity) {
            FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
            formulaInfoForShow.FormulaName = otherFeeEntity.Code;
            formulaInfoForShow.Formula = otherFeeEntity.Formula;
            formulaInfoForShow.FristName = otherFeeEntity.Name + "(" + otherFeeEntity.Code + ")";
            if (formulaInfoForShow.Formula.Trim() == "")
            {
                // As in the other-fee overload, the spaces are cleared so the join starts from an
                // empty string.
                formulaInfoForShow.Formula = "";
                foreach (Model.FeeTableModel.ProjectFeeEntity childEntity in otherFeeEntity.Children)
                {
                    if (formulaInfoForShow.Formula != "")
                    {
                        formulaInfoForShow.Formula += "+";
                    }
                    formulaInfoForShow.Formula += childEntity.Code;
                }
            }
            return formulaInfoForShow;
        }

        /// <summary>
        /// Same rule for collect-fee items: a blank formula becomes the children's codes joined
        /// with "+", or "" when there are none.
        /// </summary>
        private FormulaInfo GetFomulaInfo(Model.FeeTableModel.CollectFeeEntity collectFeeEntity)
        {
            FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
            formulaInfoForShow.FormulaName = collectFeeEntity.Code;
            formulaInfoForShow.Formula = collectFeeEntity.Formula;
            formulaInfoForShow.FristName = collectFeeEntity.Name + "(" + collectFeeEntity.Code + ")";
            if (formulaInfoForShow.Formula.Trim() == "")
            {
                // Cleared for the same reason, so a whitespace formula with children B1 and B2
                // becomes "B1+B2".
                formulaInfoForShow.Formula = "";
                foreach (Model.FeeTableModel.CollectFeeEntity childEntity in collectFeeEntity.Children)
                {
                    if (formulaInfoForShow.Formula != "")
                    {
                        formulaInfoForShow.Formula += "+";
                    }
                    formulaInfoForShow.Formula += childEntity.Code;
                }
            }
            return formulaInfoForShow;
        }
        /// <summary>
        /// 得到项目划分算量的变量列表
        /// </summary>
        /// <returns></returns>
        public List<FormulaInfo> GetCatalogCodeList() {
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            CatalogEntity catalogRoot = GetCatalogRoot();
            // The variable list is read before the null check, so VersionInformation is consulted
            // even when there is no root; a null list throws only once a root child is looped
            // over.
            var catalogChildList = GetCatalogVariableCodeList();
            if(catalogRoot == null) {
                return formulaInfoList;
            }
            // Only the root's direct children are used, each crossed with every catalog variable:
            // child S with variables V1 and V2 gives S[V1] and S[V2]. A root with 3 children and 4
            // variables gives 12 entries.
            foreach (QuantityBaseEntity catalogEntity in catalogRoot.Children) {
                foreach (var catalogItem in catalogChildList) {
                    FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
                    formulaInfoForShow.FormulaName = catalogEntity.Name + "[" + catalogItem + "]";
                    formulaInfoForShow.FristName = catalogEntity.Name;
                    formulaInfoForShow.SecondName = catalogItem;
                    formulaInfoList.Add(formulaInfoForShow);
                }
            }
            return formulaInfoList;
        }
        /// <summary>
        /// 得到取费文件名称和专业的列表
        /// </summary>
        /// <returns></returns>
        public List<FormulaInfo> GetCollectTrenderCodeList() {
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            // Each null root is skipped, so a missing table contributes nothing rather than
            // failing.
            Model.FeeTableModel.CollectFeeEntity collectFeeIMPEntity = GetCollectFeeTenderEntity(DefineEnum.SpecialityType.BUILD);
            Model.FeeTableModel.CollectFeeEntity collectFeeMAINEntity = GetCollectFeeTenderEntity(DefineEnum.SpecialityType.INSTALL);
            if(collectFeeIMPEntity != null) {
                foreach (Model.FeeTableModel.CollectFeeEntity childEntity in collectFeeIMPEntity.GetChildrenEnumerator()) {
                    // Children with a blank name are skipped, since they would give a bare name
                    // like 建筑[].
                    if(childEntity.Name.IsBlank()) {
                        continue;
                    }
                    FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
                    // Example: a child named Y gives 建筑[Y], grouped under 建筑.
                    formulaInfoForShow.FormulaName = "建筑[" + childEntity.Name + "]";
                    formulaInfoForShow.FristName = "建筑";
                    formulaInfoForShow.SecondName = childEntity.Name;
                    formulaInfoList.Add(formulaInfoForShow);
                }
            }
            if(collectFeeMAINEntity != null) {
                foreach(Model.FeeTableModel.CollectFeeEntity childEntity in collectFeeMAINEntity.GetChildrenEnumerator()) {
                    if(childEntity.Name.IsBlank()) {
                        continue;
                    }
                    FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
                    // The install root follows the same rules with the 安装 prefix.
                    formulaInfoForShow.FormulaName = "安装[" + childEntity.Name + "]";
                    formulaInfoForShow.FristName = "安装";
                    formulaInfoForShow.SecondName = childEntity.Name;
                    formulaInfoList.Add(formulaInfoForShow);
                }
            }
            return formulaInfoList;
        }
        /// <summary>
        /// 得到其他费用计算表所有变量列表
        /// </summary>
        /// <returns></returns>
        private List<FormulaInfo> GetOtherFeeCodeListExternal() {
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
            // The root must be non-null. Only two levels are read: the root's children that have
            // children of their own, and those children's non-blank children. For example, group G
            // with child H gives G[H]; deeper rows are not listed.
            Model.FeeTableModel.OtherFeeEntity otherFeeEntityRoot = GetOtherFeeEntity();
            foreach (Model.FeeTableModel.OtherFeeEntity otherFeeEntity in otherFeeEntityRoot.Children) {
                if(otherFeeEntity.Children.Count == 0) {
                    continue;
                }
                foreach (Model.FeeTableModel.OtherFeeEntity childOtherFeeEntity in otherFeeEntity.Children) {
                    if(childOtherFeeEntity.Name.IsBlank()) {
                        continue;
                    }
                    FormulaInfoForShow formulaInfoForShow = new FormulaInfoForShow();
                    formulaInfoForShow.FormulaName = otherFeeEntity.Name + "[" + childOtherFeeEntity.Name + "]";
                    formulaInfoForShow.FristName = otherFeeEntity.Name;
                    formulaInfoForShow.SecondName = childOtherFeeEntity.Name;
                    formulaInfoList.Add(formulaInfoForShow);
                }
            }
            return formulaInfoList;
        }
        /// <summary>
        /// 若表达式没有被保存，则要替换里面的表达式列表
        /// </summary>
        /// <param name="formulaInfoList"></param>
        /// <param name="editFormulaInfo"></param>
        private void ReplaceResult(ref List<FormulaInfo> formulaInfoList, FormulaInfo editFormulaInfo) {
            // A null edit leaves the list as built; a null list is also tolerated.
            if(editFormulaInfo == null || formulaInfoList == null) {
                return;
            }
            foreach (var formulaInfo in formulaInfoList) {
                // Every entry with the same FormulaName gets the edited formula, not just the
                // first; the objects changed are the ones just built for this call, so no stored
                // entity is touched.
                if(formulaInfo.FormulaName == editFormulaInfo.FormulaName) {
                    formulaInfo.Formula = editFormulaInfo.Formula;
                }
            }
        }
        #endregion;
        #region 父类的方法
        /// <summary>
        /// 获取工程的算量结构的根节点
        /// </summary>
        /// <returns></returns>
        protected virtual CatalogEntity GetCatalogRoot() {
            // Returning null here makes GetCatalogCodeList give an empty list.
            return null;
        }
        /// <summary>
        /// 得到取费表中的根节点
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected virtual Model.FeeTableModel.CollectFeeEntity GetCollectFeeEntity(string tableName) {
            // A subclass must override this before collect-fee lists are built, because
            // GetFeeCollectFormulaList reads the returned root's Children.
            return null;
        }
        /// <summary>
        /// 得到其他费用计算表的根节点
        /// </summary>
        /// <returns></returns>
        protected virtual Model.FeeTableModel.OtherFeeEntity GetOtherFeeEntity() {
            // Read by the other-fee list, the tender fallback and GetOtherFeeCodeListExternal, all
            // of which use the root's Children directly.
            return null;
        }
        /// <summary>
        /// 得到取费表中根节点
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected virtual Model.FeeTableModel.CollectFeeEntity GetCollectFeeTenderEntity(DefineEnum.SpecialityType type) {
            // A null return is handled: that specialty then adds no names to
            // GetCollectTrenderCodeList.
            return null;
        }
        /// <summary>
        /// 得到总费用计算表的根节点
        /// </summary>
        /// <returns></returns>
        protected virtual Model.FeeTableModel.TotalFeeEntity GetTotalFeeEntity() {
            // GetTotalFeeFormulaList needs a non-null root from this hook.
            return null;
        }
        /// <summary>
        /// 得到获取当前编辑工程版本的相关信息
        /// </summary>
        /// <returns></returns>
        protected virtual TableInfomation GetTableInfomation() {
            // Every version-dependent list reads this through VersionInformation, and null makes
            // those reads throw; GetProjectMenuInfo does not depend on it.
            return null;
        }
        /// <summary>
        /// 得到招标下总费用计算表的根节点
        /// </summary>
        /// <returns></returns>
        protected virtual Model.FeeTableModel.ProjectFeeEntity GetTotalFeeTenderEntity() {
            // Null selects the other-fee fallback in GetTotalFeeTenderFormulaList instead of
            // failing.
            return null;
        }
        #endregion;
    }
}
