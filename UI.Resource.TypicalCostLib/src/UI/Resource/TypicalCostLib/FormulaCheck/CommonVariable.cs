/*
 * Builds the variable names a formula editor can offer. One source is the fee-collection tree,
 * flattened into one entry per node below the root. The other is the system parameters chosen by
 * the table information. Both the two-group menu and the set of all codes come from these same two
 * sources. Subclasses supply the tree root and the table information through two virtual methods,
 * which return null in the base class.
 */
using System;
using System.Collections.Generic;
using Model.ResourceModel;
using Model.CommonModel;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;

namespace UI.Resource.TypicalCostLib.FormulaCheck
{
    /// <summary>
    /// 公共变量类
    /// </summary>
    public class CommonVariable
    {
        /// <summary>
        /// 工程信息
        /// </summary>
        public TableInfomation VersionInformation
        {
            get
            {
                // The value is fetched through the virtual method on every access and is never
                // cached.
                return GetTableInfomation();
            }
        }

        /// <summary>
        /// 编辑中的公式
        /// </summary>
        protected FormulaInfo EditFormulaInfo = null;

        /// <summary>
        /// 取费设定界面的变量名称菜单
        /// </summary>
        /// <returns></returns>
        public List<MenuInfo> GetCollectFeeMenuInfo(string tableName = "")
        {
            // The two groups always appear in this order: first the table's own fee items, then
            // the system parameters.
            List<MenuInfo> moveMenu = new List<MenuInfo>();

            MenuInfo menuInfo = new MenuInfo();
            menuInfo.MenuName = "本表变量";
            menuInfo.MenuBaseData = GetFeeCollectFormulaList(tableName);
            moveMenu.Add(menuInfo);

            menuInfo = new MenuInfo();
            menuInfo.MenuName = "取费变量";
            menuInfo.MenuBaseData = GetSubssectionProjectVariableCodeList();
            moveMenu.Add(menuInfo);

            return moveMenu;
        }

        /// <summary>
        /// 所有变量的代号列表
        /// </summary>
        /// <returns></returns>
        public HashSet<string> GetCollectFeeAllCodeList(string tableName = "")
        {
            // A HashSet keeps each code once, even if it appears in both sources or more than once
            // in the tree.
            HashSet<string> codeList = new HashSet<string>();

            List<FormulaInfo> fomulaList = GetFeeCollectFormulaList(tableName);
            foreach (FormulaInfo info in fomulaList)
            {
                codeList.Add(info.FormulaName);
            }
            List<FormulaInfo> systemFormulaList = GetSubssectionProjectVariableCodeList();
            foreach (FormulaInfo info in systemFormulaList)
            {
                codeList.Add(info.FormulaName);
            }

            return codeList;
        }

        /// <summary>
        /// 分项工程表格的公式编辑界面的变量表信息
        /// </summary>
        /// <param name="editFormulaInfo">编辑中公式</param> 
        /// <returns></returns>
        public List<FormulaInfo> GetFeeCollectFormulaList(string tableName = "", FormulaInfo editFormulaInfo = null)
        {
            List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();

            // The tree's root comes from the subclass override and is keyed by tableName.
            LibCollectFeeEntity collectFeeEntity = GetCollectFeeEntity(tableName);

            // The flattening is depth-first and visits a node before its children; the root itself
            // is not listed. For example, a root with children A (which has children A1 and A2)
            // and B yields A, A1, A2, B.
            GetFeeCollectFormulaList(collectFeeEntity, ref formulaInfoList);

            // When a formula is being edited, the list shows its unsaved text instead of the
            // stored one.
            ReplaceResult(ref formulaInfoList, editFormulaInfo);

            return formulaInfoList;
        }

        /// <summary>
        /// 系统参数列表
        /// </summary>
        /// <returns></returns>
        public List<FormulaInfo> GetSubssectionProjectVariableCodeList()
        {
            List<FormulaInfo> systemFormulaInfoList = new List<FormulaInfo>();
            // The parameters are filtered by the soft type and project type of VersionInformation.
            List<SystemParameteInfo> systemParameteList = SystemParameters.GetSubsectionParameters(
                VersionInformation.TableSoftType, VersionInformation.TableProjectType);
            foreach (SystemParameteInfo item in systemParameteList)
            {
                FormulaInfoForShow newInfo = new FormulaInfoForShow();
                newInfo.FormulaName = item.Name;
                // A system parameter's name is used as both the code and the display name. Its
                // formula is left unset.
                newInfo.FristName = item.Name;
                newInfo.Remark = item.Remark;
                systemFormulaInfoList.Add(newInfo);
            }
            return systemFormulaInfoList;
        }

        /// <summary>
        /// 递归计算取费名称以及公式
        /// </summary>
        /// <param name="collectFeeEntity"></param>
        /// <param name="formulaInfoList"></param>
        private void GetFeeCollectFormulaList(LibCollectFeeEntity collectFeeEntity,
            ref List<FormulaInfo> formulaInfoList)
        {
            // Recursion stops at nodes with no Children.
            foreach (var record in collectFeeEntity.Children)
            {
                formulaInfoList.Add(GetFomulaInfo(record));
                GetFeeCollectFormulaList(record, ref formulaInfoList);
            }
        }

        /// <summary>
        /// 得到实体
        /// </summary>
        /// <param name="collectFeeEntity"></param>
        /// <returns></returns>
        private FormulaInfo GetFomulaInfo(LibCollectFeeEntity collectFeeEntity)
        {
            FormulaInfoForShow formulaInfo = new FormulaInfoForShow();

            formulaInfo.FormulaName = collectFeeEntity.Code;
            formulaInfo.Formula = collectFeeEntity.Formula;
            // The display name joins name and code, so name "X" with code "A" shows as "X(A)".
            formulaInfo.FristName = collectFeeEntity.Name + "(" + collectFeeEntity.Code + ")";

            // A blank or whitespace-only formula becomes the sum of the node's direct children's
            // codes, for example "A1+A2". A leaf with a blank formula ends up as an empty string.
            if (formulaInfo.Formula.Trim() == "")
            {
                formulaInfo.Formula = "";
                foreach (var childRecord in collectFeeEntity.Children)
                {
                    // The plus sign goes only between codes, never before the first one.
                    if (formulaInfo.Formula != "")
                    {
                        formulaInfo.Formula += "+";
                    }
                    formulaInfo.Formula += childRecord.Code;
                }
            }
            return formulaInfo;
        }

        /// <summary>
        /// 将要编辑的替换掉
        /// </summary>
        /// <param name="formulaInfoList"></param>
        /// <param name="editFormulaInfo"></param>
        private void ReplaceResult(ref List<FormulaInfo> formulaInfoList, FormulaInfo editFormulaInfo)
        {
            // Nothing is being edited, so the stored formulas stand.
            if (editFormulaInfo == null
                || formulaInfoList == null)
            {
                return;
            }

            foreach (FormulaInfo formulaInfo in formulaInfoList)
            {
                // Codes are compared with ordinal, case-sensitive string equality. Every matching
                // entry is replaced, not just the first.
                if (formulaInfo.FormulaName == editFormulaInfo.FormulaName)
                {
                    formulaInfo.Formula = editFormulaInfo.Formula;
                }
            }
        }

        #region 需执行重载的函数
        /// <summary>
        /// 取费数据结构
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected virtual LibCollectFeeEntity GetCollectFeeEntity(string tableName)
        {
            // The list builders read the returned root's Children, so an override must return a
            // non-null root.
            return null;
        }

        /// <summary>
        /// 获得工程信息
        /// </summary>
        /// <returns></returns>
        protected virtual TableInfomation GetTableInfomation()
        {
            // VersionInformation and the system-parameter lookup read this value, so an override
            // must supply it.
            return null;
        }
        #endregion
    }
}
