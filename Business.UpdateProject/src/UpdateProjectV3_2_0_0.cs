using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Model.ProjectModel;
using Model.ResourceModel;
using Model.CommonModel;
using Base.BaseData;
using Data.DataAccess;
using Model.ProjectReportModel;
using Base.BaseSetting;
using Base.BaseInterface;
using Model.FeeTableModel;
using Business.CalculateQuantity;


namespace Business.UpdateProject
{
    public class UpdateProjectV3_2_0_0 : UpdateManager
    {

        #region 成员变量

        /// <summary>
        /// Version string exposed through the Version override.
        /// </summary>
        private string m_version = "3.2.0.0";

        #endregion

        /// <summary>
        /// 通用部分升级
        /// </summary>
        /// <param name="project">升级工程</param>
        /// <returns>true:成功;false:失败</returns>
        protected override bool ExecuteCommonUpdate(Model.ProjectModel.ProjectEntity project)
        {
            // The false that UpdateReportData returns for a project without a report manager or
            // root report is ignored, so the common step still reports success.
            UpdateReportData(project);

            return true;
        }

        /// <summary>
        /// 清单版本升级
        /// </summary>
        /// <param name="project">升级工程</param>
        /// <returns>true:成功;false:失败</returns>
        protected override bool ExecuteBillVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            // Steps run in this order and their results are discarded; only the bill path calls
            // UpdateColumnData.
            BillVersionUpdateReport(project);
            UpdateVersionTransportType(project);
            UpdateColumnData(project);
            UpdateQuantitySort(project);
            return true;
        }

        /// <summary>
        /// 定额版本升级
        /// </summary>
        /// <param name="project">升级工程</param>
        /// <returns>true:成功;false:失败</returns>
        protected override bool ExecuteRationVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            // Same as the bill path minus the column layout change, with reports added from the
            // ration template root instead of a 清单预算 subfolder.
            RationVersionUpdateReport(project); 
            UpdateVersionTransportType(project);
            UpdateQuantitySort(project);
            return true;
        }

        /// <summary>
        /// 其他版本升级
        /// </summary>
        /// <param name="project">升级工程</param>
        /// <returns>true:成功;false:失败</returns>
        protected override bool ExecuteImpMainVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            // No changes are needed for this project kind in this version.
            return true;
        }

        /// <summary>
        /// Copies one transport item's rates and distances from the project's existing transport
        /// type into a template-loaded extension, so the newly appended extension keeps the
        /// project's values. The item is matched by the extension's own Name in both lists, and any
        /// missing side leaves dstEntity unchanged.
        /// </summary>
        private void RefreshTransportType(TransportTypeEntity srcEntity, TransportItemExtendEntity dstEntity)
        {

            if (null == srcEntity)
                return;
            if (null == dstEntity)
                return;

            string itemName = dstEntity.Name;
            TransportItemEntity srcItem = srcEntity.TransportItemList.Find(p => p.Name.Equals(itemName));
            if (null == srcItem)
                return;
            TransportItemEntity dstItem = dstEntity.TransportItemList.Find(p => p.Name.Equals(itemName));
            if (null == dstItem)
                return;
            dstItem.UllageRate = srcItem.UllageRate;
            // The packing rate is not carried over; it is reset to zero for every refreshed item.
            dstItem.PackRate = 0m;
            dstItem.LaborRate = srcItem.LaborRate;
            dstItem.LaborDistance = srcItem.LaborDistance;
            dstItem.CarRate = srcItem.CarRate;
            dstItem.CarDistance = srcItem.CarDistance;
            dstItem.ShipRate = srcItem.ShipRate;
            dstItem.ShipDistance = srcItem.ShipDistance;
            dstItem.TractorRate = srcItem.TractorRate;
            dstItem.TractorDistance = srcItem.TractorDistance;
            dstItem.CablewayRate = srcItem.CablewayRate;
            dstItem.CablewayDistance = srcItem.CablewayDistance;
        }

        /// <summary>
        /// Adds the report with pure code TypicalCostApplicaltionStatisticsReport from the bill
        /// templates' 清单预算 folder and returns AddReport's result, which the caller ignores.
        /// </summary>
        private bool BillVersionUpdateReport(ProjectEntity project)
        {
            ReportDataManager reportManager = project.ReportRoot as ReportDataManager;
            string[] replaceName = new string[] { "TypicalCostApplicaltionStatisticsReport" };
            List<string> pureCodeList = replaceName.ToList<string>();

            bool bSucceed = true;

            bSucceed &= reportManager.AddReport(SystemPath.BillReportTemplatePath + "\\清单预算", pureCodeList);

            return bSucceed;
        }

        /// <summary>
        /// Ration counterpart, reading from the root of the ration report template path.
        /// </summary>
        private bool RationVersionUpdateReport(ProjectEntity project)
        {
            ReportDataManager reportManager = project.ReportRoot as ReportDataManager;
            string[] replaceName = new string[] { "TypicalCostApplicaltionStatisticsReport" };
            List<string> pureCodeList = replaceName.ToList<string>();

            bool bSucceed = true;
            bSucceed &= reportManager.AddReport(SystemPath.RationReportTemplatePath, pureCodeList);

            return bSucceed;
        }

        /// <summary>
        /// Reads TRANSPORT_CONFIG from the template project matching the project's mode and appends
        /// its item extensions to the matching transport types, keeping project rates via
        /// RefreshTransportType. A mode other than RATION or BILL leaves projectPath empty, so
        /// File.Exists fails and only a log entry is written.
        /// </summary>
        private void UpdateVersionTransportType(ProjectEntity project)
        {
            if (project.BaseInfo.SoftType == DefineEnum.SoftType.UNKNOW_TYPE)
                return;
            string projectPath = "";
            if (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
            {
                projectPath = SystemPath.ProjectTemplatePath + "\\配网\\定额计价\\定额计价" + SystemPath.PROJECT_INNER_FILE_TYPE;
            }
            else if (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
            {
                projectPath = SystemPath.ProjectTemplatePath + "\\配网\\清单计价\\清单计价" + SystemPath.PROJECT_INNER_FILE_TYPE;
            }
            if (false == System.IO.File.Exists(projectPath))
            {
                PopMessage.WriteLog("升级运输类型时，找不到模板工程文件！");
                return;
            }
            XmlDocumentExtend tempFile = new XmlDocumentExtend();
            // Loads only the 工程基本信息 resource entry from inside the template project file.
            if (false == tempFile.Load(projectPath, "工程基本信息" + SystemPath.RESOURCE_FILE_TYPE, 2048, "", false))
            {
                PopMessage.WriteLog("升级运输类型时，加载模板工程基本信息失败！");
                return;
            }
            XmlNodeExtend rootInfoNode = tempFile.GetRootNode();
            if (null == rootInfoNode)
            {
                PopMessage.WriteLog("升级运输类型时，模板工程基本信息文件格式错误！");
                return;
            }
            XmlNodeExtend nodeTransportRoot = rootInfoNode.GetFirstChildByName("TRANSPORT_CONFIG");
            if (null == nodeTransportRoot)
            {
                PopMessage.WriteLog("升级运输类型时，模板工程基本信息文件格式错误(找不到运输类型根节点)！");
                return;
            }
            List<XmlNodeExtend> transportTypeList = nodeTransportRoot.GetChildren();
            if (0 == transportTypeList.Count)
            {
                PopMessage.WriteLog("升级运输类型时，模板工程基本信息文件格式错误(找不到运输类型子节点)！");
                return;
            }
            foreach (XmlNodeExtend nodeType in transportTypeList)
            {
                // Template type names carry a 运输设置 suffix; stripping it gives the key into
                // TransportTypeList, e.g. "X运输设置" becomes "X". Types the project lacks are
                // skipped.
                TransportTypeEntity dstType = project.TransportTypeList[nodeType.GetAttribute("名称").Replace("运输设置", "")];
                if (null == dstType)
                    continue;
                List<XmlNodeExtend> dstList = nodeType.GetChildren();
                foreach (XmlNodeExtend nodeItem in dstList)
                {
                    XmlNodeExtend nodeExtend = nodeItem.GetFirstChildByName("ITEM_EXTEND");
                    if (null == nodeExtend)
                        continue;
                    // Only nodes that have ITEM_EXTEND and load successfully are refreshed and
                    // appended; all others are skipped.
                    TransportItemExtendEntity itemExtend = new TransportItemExtendEntity();
                    if (itemExtend.LoadXmlStorage(nodeExtend))
                    {
                        RefreshTransportType(dstType, itemExtend);
                        dstType.TransportItemExtendList.Add(itemExtend);
                    }
                }
            }
            // Releases the template document after every extension has been built from it.
            tempFile.Unload();
            tempFile = null;
        }

        //报表升级，以后所有报表升级可以增加到该方法中
        //false: 升级异常
        //true : 正常结束
        private bool UpdateReportData(ProjectEntity project)
        {
            // Fails only when the project has no ReportDataManager or that manager has no root
            // report; otherwise every report reachable from the root is restyled.
            if (null == project.ReportRoot as ReportDataManager)
            {
                return false;
            }
            ReportData data = (project.ReportRoot as ReportDataManager).rootReport;
            if (null == data)
            {
                return false;
            }
            foreach (ReportData rptdata in data.GetEnumerator())
            {
                // Hidden leaf reports are left untouched, while hidden non-leaf nodes still
                // receive the footer and font values below.
                if (rptdata.IsLeaf && !rptdata.ShowPage)
                {
                    continue;
                }
                rptdata.LeftPageFooter = "&[工程名称]";
                rptdata.RightPageFooter = "第&[页码]页 共&[总页数]页";
                rptdata.TitleFont = "宋体, 15.75pt, style=Bold";
                rptdata.HeaderFont = "宋体, 9pt";
                rptdata.SubTitleFont = "宋体, 9pt";
                rptdata.FooterFont = "宋体, 9pt";
                if (rptdata.IsAutoReport)
                {
                    // Default for every auto report; the switch clears it only for
                    // LineTypicalCostDifferenceDynamicReport and otherwise sets LeftSubTitle by
                    // pure code, so unlisted codes keep just this default.
                    rptdata.RightSubTitle = "金额单位:元";
                    switch (rptdata.PureCode)
                    {
                        case "BillEarthworkReport":
                            rptdata.RightSubTitle = "金额单位:元";
                            break;
                        case "LineTypicalCostDifferenceDynamicReport":
                            rptdata.RightSubTitle = "";
                            break;
                        case "TypicalCostApplicaltionReport":
                        case "TypicalCostApplicaltionStatisticsReport":
                            rptdata.LeftSubTitle = "工程名称：&[工程名称]";
                            break;
                        case "ImpReconnaissanceComplexReportEntity":
                        case "MainReconnaissanceComplexReport":
                            rptdata.LeftSubTitle = "编制依据：国家2002年《工程勘察设计收费标准》";
                            break;
                        case "BillTotalBudgetReport":
                            rptdata.LeftSubTitle = "表一";
                            break;
                        case "BillInstallSubseGatherReport":
                            rptdata.LeftSubTitle = "表二甲";
                            break;
                        case "BillBuildSubseGatherReport":
                            rptdata.LeftSubTitle = "表二乙";
                            break;
                        case "BillFetchFeeOfFix":
                            rptdata.LeftSubTitle = "表二甲取费";
                            break;
                        case "BillFetchFeeOfBuild":
                            rptdata.LeftSubTitle = "表二乙取费";
                            break;
                        case "BillInstallAmountGatherReport":
                            rptdata.LeftSubTitle = "表三甲";
                            break;
                        case "BillBuildAmountGatherReport":
                            rptdata.LeftSubTitle = "表三乙";
                            break;
                        case "BillOtherFundReport":
                            rptdata.LeftSubTitle = "表四";
                            break;
                    }
                }
                else if (rptdata.ShowPage)
                {
                    // Non-auto reports get no subtitle changes, only the same footer and font
                    // values.
                    rptdata.LeftPageFooter = "&[工程名称]";
                    rptdata.RightPageFooter = "第&[页码]页 共&[总页数]页";
                    rptdata.TitleFont = "宋体, 15.75pt, style=Bold";
                    rptdata.HeaderFont = "宋体, 9pt";
                    rptdata.SubTitleFont = "宋体, 9pt";
                    rptdata.FooterFont = "宋体, 9pt";
                }
            }
            return true;
        }

        /// <summary>
        /// Moves 项目划分 right after 数量, moves 规格及型号 before the first column under 设备, appends 备注, and
        /// inserts 卸车保管费 before 规格及型号. An empty layout is left alone; an exception is logged with
        /// the version prefix, and changes made before it remain.
        /// </summary>
        private void UpdateColumnData(ProjectEntity project)
        {
            try
            {
                if (project.CombinationColumnFoumatList.Count == 0)
                    return;
                #region 项目划分列移动到数量列的右侧的操作
                DefineColumn colType = project.CombinationColumnFoumatList.Find(p => p.Caption == "项目划分");
                project.CombinationColumnFoumatList.Remove(colType);
                // The index is taken after the removal, so index + 1 lands directly after 数量:
                // [项目划分, 名称, 数量] becomes [名称, 数量] with index 1, and insertion at 2 gives [名称, 数量,
                // 项目划分].
                int index = project.CombinationColumnFoumatList.IndexOf(project.CombinationColumnFoumatList.Find(p => p.Caption == "数量"));
                project.CombinationColumnFoumatList.InsertAt(index + 1, colType);
                #endregion
                #region 规格及型号列移动到设备后的操作
                DefineColumn colModel = project.CombinationColumnFoumatList.Find(p => p.Caption == "规格及型号");
                project.CombinationColumnFoumatList.Remove(colModel);
                // Finds the first column whose ParentName is 设备 after the removal; inserting at
                // its index puts 规格及型号 just ahead of it.
                int colModelIndex = project.CombinationColumnFoumatList.IndexOf(project.CombinationColumnFoumatList.Find(p => p.ParentName == "设备"));
                project.CombinationColumnFoumatList.InsertAt(colModelIndex, colModel);
                #endregion
                #region 增加备注和卸车保管费列
                DefineColumn colRemark = new DefineColumn();
                colRemark.Caption = "备注";
                colRemark.Name = "Remark";
                colRemark.DataType = typeof(string);
                colRemark.Visable = true;
                colRemark.Editable = true;
                colRemark.Width = 150;
                project.CombinationColumnFoumatList.Add(colRemark);

                DefineColumn colSafeFee = new DefineColumn();
                colSafeFee.Caption = "卸车保管费";
                colSafeFee.Name = "IsSafeKeepingFee";
                colSafeFee.DataType = typeof(bool);
                colSafeFee.Visable = true;
                colSafeFee.Editable = false;
                colSafeFee.Width = 80;
                // colModelIndex now holds 规格及型号, so the new flag column goes immediately before it
                // and shifts 规格及型号 one place right.
                project.CombinationColumnFoumatList.InsertAt(colModelIndex, colSafeFee);
                #endregion
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog("工程升级3.2.0.0" + ex.ToString());
            }
        }

        /// <summary>
        /// Loads the combination quantity table, then resets sort values beneath its second
        /// top-level child and beneath each child of the first. Any exception, including a missing
        /// child, is only logged.
        /// </summary>
        private void UpdateQuantitySort(ProjectEntity project)
        {
            try
            {
                project.LoadCombinationQuantity(false);

                project.CombinationQuantityTable.Children[1].SetChildrenSortValue();
                foreach (QuantityBaseEntity entity in project.CombinationQuantityTable.Children[0].Children)
                {
                    entity.SetChildrenSortValue();
                }
            }
            catch (Exception excp)
            {
                PopMessage.WriteLog(excp);
            }
        }

        /// <summary>
        /// For each COMBINATION entry with a non-empty library ID, sets LibAmount to the summed
        /// Amount of all combinations sharing that ID, and copies the library module's Unit when
        /// that module is found.
        /// </summary>
        private bool UpdateLibCombinationData(ProjectEntity project)
        {
            List<CombinationEntity> entityList = project.GetAllCombination();
            foreach (CombinationEntity entity in entityList)
            {
                if ("" == entity.LibCombinationID)
                    continue;
                if (entity.RelationType != DefineEnum.RelationType.COMBINATION)
                    continue;

                // For example, if three combinations share an ID with amounts 2, 3 and 5, each
                // gets LibAmount 10.
                entity.LibAmount = SumAllCombinationCount(project, entity);
                ModuleCommonEntity libEntity = project.GetLibModuleCommonEntity(entity.LibCombinationID);
                if (null != libEntity)
                {
                    entity.LibUnit = libEntity.Unit;
                }
            }
            return true;
        }

        /// <summary>
        /// Sums Amount over every combination whose LibCombinationID matches, the given one
        /// included; the relation type is not checked here, and the list is fetched again on each
        /// call.
        /// </summary>
        private decimal SumAllCombinationCount(ProjectEntity project, CombinationEntity combination)
        {
            decimal ret = 0;
            List<CombinationEntity> list = project.GetAllCombination();
            foreach (CombinationEntity entity in list)
            {
                if (entity.LibCombinationID == combination.LibCombinationID)
                    ret += entity.Amount;
            }
            return ret;
        }

        /// <summary>
        /// Removes TypicalCostApplicaltionReport from the report tree by pure code and always
        /// returns true.
        /// </summary>
        private bool RemoveTypicalReport(ProjectEntity project)
        {
            ReportDataManager reportManager = project.ReportRoot as ReportDataManager;
            
            List<string> pureCodeList = new List<string>();
            pureCodeList.Add("TypicalCostApplicaltionReport");
            reportManager.RemoveReport(pureCodeList);


            return true;
        }

        public override string Version
        {
            get
            {
                return m_version;
            }
        }
    }
}
