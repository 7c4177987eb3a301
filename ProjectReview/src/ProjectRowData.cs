/*
 * Represents one project file in the review tree and turns it into a row of column values.
 * CalculateProject opens the project on first use, recalculates its quantities and fees, and
 * caches its build, install and other-fee summary tables. It then evaluates each column name of
 * the given DataTable as an expression through GetProjectParaValue. Expression variables written
 * as a prefix and a fee name are looked up in the cached tables, while plain names are read from
 * the project itself. CloseProject releases the project once the project manager no longer holds
 * it.
 */
#region 命名空间

using System;
using System.Data;
using System.IO;
using System.Linq;

using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;

using Model.ProjectModel;
using Model.FeeTableModel;
using Model.ProjectReportModel;

using Business.Command;
using Business.CalculateFeeTable;
using Business.CalculateQuantity;

using UI.ProjectManager;

#endregion

namespace ProjectReview
{
    /// <summary>
    /// 工程行数据
    /// </summary>
    public class ProjectRowData : BaseRowData
    {
        /// <summary>
        /// 工程对象
        /// </summary>
        private ProjectEntity m_project = null;

        /// <summary>
        /// 建筑工程费用汇总表
        /// </summary>
        private CollectFeeEntity m_buildCollectFee = null;

        /// <summary>
        /// 安装工程费用汇总表
        /// </summary>
        private CollectFeeEntity m_installCollectFee = null;

        /// <summary>
        /// 其他费用汇总表
        /// </summary>
        private OtherFeeEntity m_otherFee = null;

        /// <summary>
        /// 文件打开
        /// </summary>
        public bool FileOpen = false;

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool Visible = true;

        /// <summary>
        /// 是否勾选
        /// </summary>
        public bool IsCheck = true;

        /// <summary>
        /// 构造
        /// </summary>
        public ProjectRowData()
        {
            TypeId = RowDataType.PROJECT;
        }

        /// <summary>
        /// 工程性质
        /// </summary>
        public string ProjectType
        {
            get
            {
                // ProjectType and BudgetType return empty text until CalculateProject has opened
                // the project.
                if (null != Project)
                {
                    return Project.BaseInfo.ProjectPropertyInfo.ProjectCategory;
                }

                return "";
            }
        }

        /// <summary>
        /// 工程编制类型
        /// </summary>
        public string BudgetType
        {
            get
            {
                if (null != Project)
                {
                    return Project.BaseInfo.BudgetType;
                }

                return "";
            }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreatTime
        {
            get
            {
                // The dates come from the file system and are empty when the path no longer
                // exists.
                if (File.Exists(FilePath))
                {
                    var info = new FileInfo(FilePath);
                    return info.CreationTime.ToString("yyyy-MM-dd HH:mm:sss");
                }
                return "";
            }
        }

        /// <summary>
        /// 修改时间
        /// </summary>
        public string ModifyTime
        {
            get
            {
                if (File.Exists(FilePath))
                {
                    var info = new FileInfo(FilePath);
                    return info.LastWriteTime.ToString("yyyy-MM-dd HH:mm:sss");
                }
                return "";
            }
        }

        /// <summary>
        /// 工程
        /// </summary>
        public ProjectEntity Project { get => m_project; set => m_project = value; }

        #region Public Method
        
        /// <summary>
        /// 获取节点建筑安装费
        /// </summary>
        /// <returns>费用</returns>
        private decimal GetCollectCodeFee(DefineEnum.SpecialityType type,string code)
        {
            CollectFeeEntity collectFee = null;
            
            // Only INSTALL and BUILD are looked up. Any other type, a table not yet cached, or a
            // fee name that is not found yields 0.
            if (type == DefineEnum.SpecialityType.INSTALL)
            {
                if (null == m_installCollectFee) return 0;
                
                collectFee = GetCollectFeeEntity(m_installCollectFee, code);
                if (null != collectFee)
                {
                    return collectFee.Totalprice;
                }
            }
            else if (type == DefineEnum.SpecialityType.BUILD)
            {
                if (null == m_buildCollectFee) return 0;

                collectFee = GetCollectFeeEntity(m_buildCollectFee, code);
                if (null != collectFee)
                {
                    return collectFee.Totalprice;
                }
            }

            return 0;
        }

        /// <summary>
        /// 寻找表达式中的费用
        /// </summary>
        /// <param name="collectfee"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public CollectFeeEntity GetCollectFeeEntity(CollectFeeEntity collectfee, string name)
        {
            // Matches by exact Name among the table's enumerated entries and returns null when
            // none matches. The table argument must not be null, so callers here check it first.
            return collectfee.GetEnumerator().Find(p => p.Name == name);
        }

        /// <summary>
        /// 获取工程指定的费用汇总表
        /// </summary>
        /// <param name="type">类型</param>
        private CollectFeeEntity GetCollectFee(DefineEnum.SpecialityType type)
        {
            if (null == Project) return null;

            // Takes the first summary table of the requested type whose TenderType is UNKNOW_TYPE,
            // so tables tied to a tender type are ignored. With no match, or with no project, the
            // result is null.
            foreach (var item in Project.CollectFeeTable)
            {
                var table = item.Value;
                if (table.Type != type || table.TenderType != DefineEnum.TenderType.UNKNOW_TYPE) continue;

                var feeEntity = table.FeeEntity;
                return feeEntity;
            }
            return null;
        }

        /// <summary>
        /// 获取节点其他费
        /// </summary>
        /// <returns>费用</returns>
        private decimal GetOtherCodeFee(string code)
        {
            if (null == m_otherFee) return 0;

            var otherFeeEntity = GetOtherFeeEntity(m_otherFee, code);
            if (null != otherFeeEntity)
            {
                return otherFeeEntity.Totalprice;
            }
            return 0;
        }

        /// <summary>
        /// 寻找表达式中的费用
        /// </summary>
        /// <param name="otherFee"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public OtherFeeEntity GetOtherFeeEntity(OtherFeeEntity otherFee, string name)
        {
            return otherFee.GetEnumerator().Find(p => p.Name == name);
        }

        /// <summary>
        /// 获取工程变量值
        /// </summary>
        /// <param name="code">变量编号</param>
        /// <param name="value">变量值</param>
        public override void GetProjectParaValue(string code, ref Object value)
        {
            // Columns listed in UnCaculateList are not evaluated and only return a value already
            // stored. Every other column name is treated as an expression over project variables.
            if (ExportDataToExcel.UnCaculateList.Contains(code))
            {
                if (ProjectValueDic.ContainsKey(code))
                {
                    value = ProjectValueDic[code];
                }
            }
            else
            {
                if (null == Project)
                {
                    return;
                }
                
                //解析变量
                var calc = new NetCalculator();
                calc.Calculate(code);
                var isCaculate = calc.Calculate(code);
                if (!isCaculate)
                {
                    // A formula that fails to parse only shows a message and leaves the value
                    // unchanged.
                    PopMessage.PopupMessage("计算式错误！");
                }
                else
                {
                    if (calc.GetVariableCount() == 0)
                    {
                        // A formula without variables also returns without setting value, so
                        // CalculateProject stores its default of 0.
                        return;
                    }

                    // Variables are indexed from 1 to GetVariableCount inclusive, and each one
                    // gets a value before the final evaluation.
                    for (var variableIndex = 1; variableIndex <= calc.GetVariableCount(); variableIndex++)
                    {
                        decimal val = new decimal(0);
                        var variableName = calc.GetVariableName(variableIndex);

                        //解析费率
                        var feePropertyInfos = variableName.Split('.');
                        // A dotted name uses its first part to pick a fee table and its second
                        // part to pick a fee. 建筑.X reads fee X from the build summary, 安装.X from
                        // the install summary, and 其他费用.X from the other-fee table. A dotted name
                        // with any other prefix stays 0, and a name without a dot is read through
                        // Project.GetVariable.
                        if (feePropertyInfos.Count() >= 2)
                        {
                            if (feePropertyInfos[0].Equals("建筑"))
                            {
                                val = GetCollectCodeFee(DefineEnum.SpecialityType.BUILD, feePropertyInfos[1]).RoundAs(Point);
                            }
                            else if (feePropertyInfos[0].Equals("安装"))
                            {
                                val = GetCollectCodeFee(DefineEnum.SpecialityType.INSTALL, feePropertyInfos[1]).RoundAs(Point);
                            }
                            else if (feePropertyInfos[0].Equals("其他费用"))
                            {
                                val = GetOtherCodeFee(feePropertyInfos[1]).RoundAs(Point);
                            }
                        }
                        else
                        {
                            val = Project.GetVariable(variableName).RoundAs(Point);
                        }

                        //将编号替换为值
                        calc.SetVariableValue(variableName, Convert.ToDouble(val));
                    }

                    //计算结果
                    double result = 0;
                    // The expression is evaluated again once every variable has a value. On
                    // success the rounded result replaces the caller's value; on failure the value
                    // stays as passed in and the error is shown and logged.
                    var isCaculateTrue = calc.Calculate(code, ref result, NetCalculator.KgCalcStyleEnum.eCalculateAnalyse);
                    if (isCaculateTrue)
                    {
                        value = result.RoundAs(Point);
                    }
                    else
                    {
                        var msg = "EXCEL表对应导出工程" + CatalogName + "变量计算式错误！";
                        PopMessage.PopupMessage(msg);
                        PopMessage.WriteLog(msg);
                    }
                }
            }
        }


        /// <summary>
        /// 工程统计
        /// </summary>
        /// <param name="dataTable"></param>
        public override void CalculateProject(DataTable dataTable)
        {
            //关联工程
            IReportHandle reportHdl = new ReportDataManager();
            if (null == Project)
            {
                // The project is opened only once and reused on later runs until CloseProject
                // clears it.
                // Opened off the project list: the user's active project stays active.
                ProjectEntity activeProject = ProjectEntityManager.ActiveProject;
                // If OpenProject returns no project, Project stays null, and every computed column
                // below stays 0 because GetProjectParaValue returns early.
                Project = ProjectEntityManager.OpenProject(FilePath, reportHdl, false, false, true);
                ProjectEntityManager.ActiveProject = activeProject;
            }

            //工程数据统计
            if (null != Project)
            {
                //按图纸统计工程量
                QuantityEditCommon.StatProjectQuantity(Project);

                //工程数据统计
                Project.CalculateProject();

                //获取汇总表
                m_buildCollectFee = GetCollectFee(DefineEnum.SpecialityType.BUILD);
                // The fee tables are fetched again on every run after Project.CalculateProject, so
                // GetProjectParaValue reads the totals of the current calculation.
                m_installCollectFee = GetCollectFee(DefineEnum.SpecialityType.INSTALL);
                m_otherFee = null != Project ? Project.OtherFeeTable.FeeEntity : null;
            }

            // Clearing happens before the export check, so an unchecked or hidden row ends with an
            // empty dictionary and adds 0 to its catalog's sums.
            ProjectValueDic.Clear();

            //不可导出不统计
            if (!IsCheck || Visible == false) return;

            //先统计变量信息
            for (var i = 0; i < dataTable.Columns.Count; i++)
            {
                // Each computed column starts at 0, which is stored as is when evaluation fails or
                // sets nothing. Columns in UnCaculateList get no entry here; they get a value only
                // if they are among the fixed keys set below.
                Object value = 0;
                var code = dataTable.Columns[i].ColumnName;
                if (ExportDataToExcel.UnCaculateList.Contains(code))
                {
                }
                else
                {
                    GetProjectParaValue(code, ref value);
                    ProjectValueDic[code] = value;
                }
            }

            //设置常规固定变量值
            ProjectValueDic["序号"] = Code;
            // The fixed text columns are written last and replace any value computed for the same
            // names. The construction type comes from the project and is empty when none is open.
            ProjectValueDic["项目名称"] = ExcelCatalogName;
            ProjectValueDic["子项"] = CatalogName;
            ProjectValueDic["建设性质"] = null != Project ? Project.BaseInfo.ConstructionType : "";
            ProjectValueDic["备注"] = "";
        }

        /// <summary>
        /// 关闭工程
        /// </summary>
        public void CloseProject()
        {
            // A project is closed only when ExistProject no longer finds it in the manager;
            // otherwise it stays open and cached here for the next CalculateProject.
            if (null == m_project)return;

            //如果不被应用，则关闭
            if (!ProjectEntityManager.ExistProject(m_project))
            {
                (m_project.ReportRoot as ReportDataManager).Close();
                GC.Collect();

                // The reference is cleared only after a close, so the next CalculateProject opens
                // the file again.
                m_project = null;
            }
        }

        #endregion
    }
}
