/*
 * Supplies project values to report templates and to custom text. InitParameters walks every
 * parameter of a grproLib report and maps its display name through ParameterDictionary to a public
 * property of this class. It reads that property by reflection, and otherwise falls back to a
 * project parameter and then to a cover entry. Most properties are lookups into the project's
 * cover list, make-description list or variables, done through FindCoverValue,
 * FindMakeDescriptionValue and GetAllBillValue. GetWeaveDepict builds the compilation-notes text
 * from a fixed outline or from a custom template with [#name#] placeholders, then wraps it by byte
 * width into a one-column DataTable. The Fill and Get-list methods copy audit, settlement and
 * technical-economic data into report parameters, recordsets or DataTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using Base.BaseData;
using Model.CommonModel;
using Model.FeeTableModel;
using Model.ProjectModel;
using Base.BaseSetting;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 报表中通用参数类
    /// </summary>
    public class CommonParameters
    {
        /// <summary>
        /// 参数对照字典
        /// </summary>
        private Dictionary<string, string> ParameterDictionary = new Dictionary<string, string>();
        /// <summary>
        /// 报表数据管理者
        /// </summary>
        private ReportDataManager m_reportDataManager;

        /// <summary>
        /// Holds TechEcnomicNameDictionary, which FillEcnomic uses to turn a report field name into
        /// the indicator subject searched for in the project's technical-economic indexes.
        /// </summary>
        private TechEcnomicParameters techEcnomicParameter = new TechEcnomicParameters();

        /// <summary>
        /// Stores the manager and builds the name table. Nothing is read from the project here, so
        /// every getter reads the project only when it is called.
        /// </summary>
        public CommonParameters(ReportDataManager reportDataManager)
        {
            // Every getter and Fill method dereferences this manager's Project, so a report must
            // not be filled before the manager holds a project.
            m_reportDataManager = reportDataManager;

            // Keys are the names used by report parameters and by [#name#] placeholders in custom
            // notes. Values are property names of this class, resolved with GetType().GetProperty
            // in InitParameters and GetParameterValueByName. The indexer assigns rather than adds,
            // so a repeated key would overwrite its earlier value instead of throwing.
            ParameterDictionary["预算类型"] = "ProjectMode";
            ParameterDictionary["工程编号"] = "ProjectCode";
            ParameterDictionary["工程名称"] = "ProjectName";
            // The two investment entries come from the make-description list, not from cover
            // entries, so their values change when the notes are edited.
            ParameterDictionary["工程静态投资"] = "StaticInvest";
            ParameterDictionary["工程动态投资"] = "DynamicInvest";
            // 工程总投资 reads the project variable 工程总造价. GetWeaveDepict swaps this placeholder for
            // 结算总造价 when isTender is set.
            ParameterDictionary["工程总投资"] = "ProjectTotalFund";
            ParameterDictionary["建设单位"] = "ConstructionCompany";
            // 预算造价 and 总费用 both resolve to CostDigit. Either name in a template therefore shows
            // the cover entry labelled 总费用(元).
            ParameterDictionary["预算造价"] = "CostDigit";
            ParameterDictionary["结算总造价"] = "BalanceCostDigit";
            ParameterDictionary["编制单位"] = "MakeCompany";
            ParameterDictionary["施工单位"] = "WorkCompany";
            ParameterDictionary["监理单位"] = "SupervisionCompany";

            ParameterDictionary["审核"] = "Censor";
            ParameterDictionary["校核"] = "Checker";
            ParameterDictionary["编制人"] = "Maker";
            ParameterDictionary["审核日期"] = "CensorDate";
            ParameterDictionary["校核日期"] = "CheckDate";
            ParameterDictionary["编制日期"] = "MakeDate";
            ParameterDictionary["图号"] = "ImageNo";
            ParameterDictionary["地区"] = "District";
            // The key here is 证书编号, but the Credentials property looks up the cover label 设计证书编号.
            ParameterDictionary["证书编号"] ="Credentials";
            ParameterDictionary["单位名称"] = "Department";
            ParameterDictionary["项目类型"] = "ProjectType";

            ParameterDictionary["图纸类型"] = "ImageType";
            ParameterDictionary["主管"] = "Manager";
            ParameterDictionary["主管审核日期"] = "ManagerCheckDate";
            ParameterDictionary["联系人"] = "LinkMan";
            ParameterDictionary["联系人审核日期"] = "LinkManCheckDate";

            // Shares its target with 预算造价 above, so both names yield the same value.
            ParameterDictionary["总费用"] = "CostDigit";
            ParameterDictionary["施工费"] = "ConstructionFee";
            ParameterDictionary["其它费用"] = "OtherFee";
            ParameterDictionary["设计费"] = "DesignFee";
            ParameterDictionary["工程地点"] = "ProjectLocation";
            // 其它概况 and 工程概况 both resolve to ProjectSummary, which reads the 工程概况 make-description
            // entry.
            ParameterDictionary["其它概况"] = "ProjectSummary";
            ParameterDictionary["工程概况"] = "ProjectSummary";
            
            // 设计规范 and 编制依据 both resolve to MakeFoundation. 设计依据 goes to DesignFoundation, a
            // separate make-description entry.
            ParameterDictionary["设计规范"]="MakeFoundation";
            ParameterDictionary["设计依据"]="DesignFoundation";
            ParameterDictionary["编制依据"]="MakeFoundation";
            ParameterDictionary["编制方法"] = "MakeMethod";

            ParameterDictionary["图纸名称"] = "DrawingName";
            ParameterDictionary["设计日期"] = "DesignTime";
            ParameterDictionary["计价文件"] = "PricingDocument";
            ParameterDictionary["招标人"] = "Tenderee";
            ParameterDictionary["招标法定(授权)代表人"] = "TenderStatutory";
            ParameterDictionary["招标代理机构"] = "TenderAgent";
            ParameterDictionary["投标人"] = "Bidder";
            ParameterDictionary["投标法定(授权)代表人"] = "BidderStatutory";
            ParameterDictionary["计价程序表"] = "PricingTable";
            ParameterDictionary["人、材、机单价"] = "LSMUnitPrice";

            ParameterDictionary["材料价格取定时间"] = "MaterialPriceTakeTime";
            // IpdTotalFund reads the tender total-fee table, not the cover list, and returns "0"
            // when that table is empty or absent.
            ParameterDictionary["招投标总造价"] = "IpdTotalFund";
            // 内蒙古新增
            ParameterDictionary["电压等级"] = "VoltageLevel";
            // These names resolve to formatted strings built from earthwork, terrain, transport
            // and combination data rather than from single stored values.
            ParameterDictionary["土质比例"] = "SoilPercent";
            ParameterDictionary["架空地形比例"] = "TerrainFactor";
            ParameterDictionary["电缆地形比例"] = "CableTerrainFactor";
            ParameterDictionary["组合件内容"] = "CombinaContent";
            ParameterDictionary["架空人力运输"] = "OverheadLaborDistance";
            ParameterDictionary["架空汽车运输"] = "OverheadCarDistance";
            ParameterDictionary["电缆人力运输"] = "CableLaborDistance";
            ParameterDictionary["电缆汽车运输"] = "CableCarDistance";
            ParameterDictionary["招标清单部分费用"] = "TenderBillPartFee";
        }

        #region 内蒙古新增 2014.06.01

         
       

        /// <summary>
        /// 架空人力运输
        /// </summary>
        public string OverheadLaborDistance
        {
            get
            {
                // Returns the labour distance of the first transport item under the first extended
                // group of a type named 架空. A matching type whose lists are empty does not stop
                // the loop, so a later type with the same name can still supply the value.
                foreach (TransportTypeEntity item in m_reportDataManager.Project.TransportTypeList)
                {
                    if (item.Name.Equals("架空"))
                    {
                        if (item.TransportItemExtendList.Count > 0 && item.TransportItemExtendList[0].TransportItemList.Count > 0)
                        {
                            return item.TransportItemExtendList[0].TransportItemList[0].LaborDistance.ToString();
                        }
                    }
                }
                // A string "0" is returned when no type matches, so the report shows 0 instead of
                // a blank.
                return "0";
            }
        }


        /// <summary>
        /// 架空汽车运输
        /// </summary>
        public string OverheadCarDistance
        {
            get
            {
                // Same walk as OverheadLaborDistance, reading CarDistance instead of
                // LaborDistance.
                foreach (TransportTypeEntity item in m_reportDataManager.Project.TransportTypeList)
                {
                    if (item.Name.Equals("架空"))
                    {
                        if (item.TransportItemExtendList.Count > 0 && item.TransportItemExtendList[0].TransportItemList.Count > 0)
                        {
                            return item.TransportItemExtendList[0].TransportItemList[0].CarDistance.ToString();
                        }
                    }
                }
                // Fallback when no 架空 type has a first item.
                return "0";
            }
        }
        /// <summary>
        /// 电缆人力运输
        /// </summary>
        public string CableLaborDistance
        {
            get
            {
                // Same walk for the type named 电缆, reading the labour distance.
                foreach (TransportTypeEntity item in m_reportDataManager.Project.TransportTypeList)
                {
                    if (item.Name.Equals("电缆"))
                    {
                        if (item.TransportItemExtendList.Count > 0 && item.TransportItemExtendList[0].TransportItemList.Count > 0)
                        {
                            return item.TransportItemExtendList[0].TransportItemList[0].LaborDistance.ToString();
                        }
                    }
                }
                // Fallback when no 电缆 type has a first item.
                return "0";
            }
        }


        /// <summary>
        /// 电缆汽车运输
        /// </summary>
        public string CableCarDistance
        {
            get
            {
                // Same walk for the type named 电缆, reading the car distance.
                foreach (TransportTypeEntity item in m_reportDataManager.Project.TransportTypeList)
                {
                    if (item.Name.Equals("电缆"))
                    {
                        if (item.TransportItemExtendList.Count > 0 && item.TransportItemExtendList[0].TransportItemList.Count > 0)
                        {
                            return item.TransportItemExtendList[0].TransportItemList[0].CarDistance.ToString();
                        }
                    }
                }
                // Fallback when no 电缆 type has a first item.
                return "0";
            }
        }

        public string SoilPercent
        {
            get
            {
                // Builds a list of soil names with their percentages. For example, entries (普通土,
                // 60), (坚土, 0) and (松砂石, 40) give "普通土60%  松砂石40%". Entries at zero or below are
                // skipped, and an empty list yields "".
                string soilPercent = string.Empty;
                foreach (SoilPercent item in m_reportDataManager.Project.EarthWorkEntityRoot.SoilPercentList)
                {
                    if (item.Percent > 0)
                    {
                        // Each part ends with two spaces as a separator, so consecutive entries
                        // stay apart without a trailing join step.
                        soilPercent = soilPercent + item.Name + item.Percent.ToString() + "%  ";
                    }
                }
                // Trim removes the separator left after the last entry.
                return soilPercent.Trim();
            }
        }

        public string TerrainFactor
        {
            get
            {
                string terrainFactor = string.Empty;
                // Reads the overhead terrain split. Each positive rate is added in a fixed order:
                // plain, hill, country, mountain, marsh, desert. For example, PlainRate 70 and
                // HillRate 30 give "平地70%  丘陵30%".
                Model.ProjectModel.TerrainFactorEntity item = m_reportDataManager.Project.BaseInfo.TerrainFactor;

                if (item.PlainRate > 0)
                {
                    terrainFactor = terrainFactor + "平地" + item.PlainRate.ToString() + "%  ";
                }
                if (item.HillRate > 0)
                {
                    terrainFactor = terrainFactor + "丘陵" + item.HillRate.ToString() + "%  ";
                }
                if (item.CountryRate > 0)
                {
                    terrainFactor = terrainFactor + "山地" + item.CountryRate.ToString() + "%  ";
                }
                if (item.MountainRate > 0)
                {
                    terrainFactor = terrainFactor + "高山" + item.MountainRate.ToString() + "%  ";
                }
                if (item.MarshRate > 0)
                {
                    terrainFactor = terrainFactor + "沼泽" + item.MarshRate.ToString() + "%  ";
                }
                if (item.DesertRate > 0)
                {
                    terrainFactor = terrainFactor + "沙漠" + item.DesertRate.ToString() + "%  ";
                }
                // Trim drops the two trailing spaces. The result is "" when every rate is zero or
                // below.
                return terrainFactor.Trim();
            }
        }
        public string CableTerrainFactor
        {
            get
            {
                string terrainFactor = string.Empty;
                // Same formatting as TerrainFactor, applied to the cable terrain split.
                Model.ProjectModel.TerrainFactorEntity item = m_reportDataManager.Project.BaseInfo.CableTerrainFactor;

                if (item.PlainRate > 0)
                {
                    terrainFactor = terrainFactor + "平地" + item.PlainRate.ToString() + "%  ";
                }
                if (item.HillRate > 0)
                {
                    terrainFactor = terrainFactor + "丘陵" + item.HillRate.ToString() + "%  ";
                }
                if (item.CountryRate > 0)
                {
                    terrainFactor = terrainFactor + "山地" + item.CountryRate.ToString() + "%  ";
                }
                if (item.MountainRate > 0)
                {
                    terrainFactor = terrainFactor + "高山" + item.MountainRate.ToString() + "%  ";
                }
                if (item.MarshRate > 0)
                {
                    terrainFactor = terrainFactor + "沼泽" + item.MarshRate.ToString() + "%  ";
                }
                if (item.DesertRate > 0)
                {
                    terrainFactor = terrainFactor + "沙漠" + item.DesertRate.ToString() + "%  ";
                }
                // Trim drops the trailing separator, as in TerrainFactor.
                return terrainFactor.Trim();
            }
        }
        /// <summary>
        /// 组合件内容：项目 单位 数量
        /// </summary>
        public string CombinaContent
        {
            get
            {
                string content = string.Empty;
                // Lists every combination with a non-zero amount as name, amount and unit, one per
                // line. The format "#.######" keeps up to six decimals and drops trailing zeros,
                // so an amount of 2.500 prints as 2.5.
                List<CombinationEntity> list = m_reportDataManager.Project.GetAllCombination();
                foreach (CombinationEntity item in list)
                {
                    if (item.Amount != 0)
                    {
                        // Each line ends with a full-width semicolon followed by CRLF, which the
                        // check below relies on.
                        content += item.Name + "：" + item.Amount.ToString("#.######") + item.Unit + "；\r\n";
                    }
                }
                // Replaces the final "；\r\n" (three characters) with a full-width full stop. For
                // example, "A：2米；\r\nB：3个；\r\n" becomes "A：2米；\r\nB：3个。". When no combination
                // qualifies, the content stays "".
                if (content.EndsWith("；\r\n"))
                {
                    content = content.Remove(content.Length - 3);
                    content += "。";
                }
                return content;
            }
        }


        #endregion

        #region 内蒙古新增 2014.07.10
        /// <summary>
        /// 电压等级
        /// </summary>
        public string VoltageLevel
        {
            get
            {
                // Read directly from the project properties rather than from a cover entry.
                return m_reportDataManager.Project.BaseInfo.ProjectPropertyInfo.VoltageLevel;
            }
        }
        /// <summary>
        /// 建筑安装工程施工费
        /// </summary>
        public string ConstructionFee
        {
            get
            {
                // Cover labels for the fee entries include the "(元)" suffix and must match
                // exactly.
                return FindCoverValue("施工费(元)");
            }
        }
        /// <summary>
        /// 其它费用
        /// </summary>
        public string OtherFee
        {
            get
            {
                // Reads the cover entry labelled 其它费用(元).
                return FindCoverValue("其它费用(元)");
            }
        }
        /// <summary>
        /// 设计费
        /// </summary>
        public string DesignFee
        {
            get
            {
                // Reads the cover entry labelled 设计费(元).
                return FindCoverValue("设计费(元)");
            }
        }
        /// <summary>
        /// 招标清单部分费用
        /// </summary>
        public string TenderBillPartFee
        {
            get
            {
                // Takes the project variable by name and converts it with ToString, without any
                // number formatting.
                return m_reportDataManager.Project.GetVariable("招标清单部分费用").ToString();
            }
        }

        #endregion


        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjectName
        {
            get
            {
                // Read from the project property record, not from the cover list.
                return m_reportDataManager.Project.BaseInfo.ProjectPropertyInfo.ProjectName;
            }
        }

        /// <summary>
        /// 工程编码
        /// </summary>
        public string ProjectCode
        {
            get
            {
                // Read from the project property record.
                return m_reportDataManager.Project.BaseInfo.ProjectPropertyInfo.ProjectCode;
            }
        }

        /// <summary>
        /// 预算类型
        /// </summary>
        public string ProjectMode
        {
            get
            {
                // This raw budget type is later shortened by InitParameters, which reports 施工图预算
                // and 无图纸预算 as 预算.
                return m_reportDataManager.Project.BaseInfo.BudgetType;
            }
        }

        /// <summary>
        /// 建设单位
        /// </summary>
        public string ConstructionCompany
        {
            get
            {
                // Returns "" when the cover list has no entry of this name.
                return FindCoverValue("建设单位");
            }
        }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string Department
        {
            get
            {
                // MakeCompany below reads this same cover entry, so both names show one value.
                return FindCoverValue("单位名称");
            }
        }

        /// <summary>
        /// 项目类型
        /// </summary>
        public string ProjectType
        {
            get
            {
                // This is a cover entry, distinct from ProjectPropertyInfo.ProjectType used in
                // GetParameterValueByName.
                return FindCoverValue("项目类型");
            }
        }

        /// <summary>
        /// 造价
        /// </summary>
        public string CostDigit
        {
            get
            {
                // The cover value 总费用(元). FillProjectCostAudit instead reads a project variable of
                // the same name.
                return FindCoverValue("总费用(元)");
            }
        }

        /// <summary>
        /// 结算造价
        /// </summary>
        public string BalanceCostDigit
        {
            get
            {
                // Goes through GetAllBillValue, so the value is the project variable's ToString,
                // not a cover entry.
                return GetAllBillValue("结算总造价");
            }
        }


        /// <summary>
        /// 编制单位
        /// </summary>
        public string MakeCompany
        {
            get
            {
                // Shares the 单位名称 cover entry with Department.
                return FindCoverValue("单位名称");
            }
        }

        /// <summary>
        /// 主管
        /// </summary>
        public string Manager
        {
            get
            {
                // Reads the cover entry labelled 主管.
                return FindCoverValue("主管");
            }
        }
        /// <summary>
        /// 主管审核日期
        /// </summary>
        public string ManagerCheckDate
        {
            get
            {
                // Returned as stored in the cover entry, with no date formatting.
                return FindCoverValue("主管审核日期");
            }
        }
        /// <summary>
        /// 审核
        /// </summary>
        public string Censor
        {
            get
            {
                // Reads the cover entry labelled 审核.
                return FindCoverValue("审核");
            }
        }

        /// <summary>
        /// 校核
        /// </summary>
        public string Checker
        {
            get
            {
                // Reads the cover entry labelled 校核.
                return FindCoverValue("校核");
            }
        }

        /// <summary>
        /// 编制人
        /// </summary>
        public string Maker
        {
            get
            {
                // Reads the cover entry labelled 编制人.
                return FindCoverValue("编制人");
            }
        }

        /// <summary>
        /// 审核日期
        /// </summary>
        public string CensorDate
        {
            get
            {
                // Returned as stored, with no date formatting.
                return FindCoverValue("审核日期");
            }
        }

        /// <summary>
        /// 校核日期
        /// </summary>
        public string CheckDate
        {
            get
            {
                // Returned as stored, with no date formatting.
                return FindCoverValue("校核日期");
            }
        }

        /// <summary>
        /// 格式化编制时间为XXXX年XX月XX日 2014-08-29
        /// </summary>
        public string FormatMakeDate
        {
            get
            {
                string time = string.Empty;
                // Splits MakeDate on '-'. A value with exactly three parts becomes year, month and
                // day joined with 年, 月 and 日. Any other shape, such as an empty value or one using
                // slashes, yields "". This property has no dictionary key, so a report reaches it
                // only through a parameter named FormatMakeDate.
                string[] temp=MakeDate.Split('-');
                if (temp.Length == 3)
                {
                    time = temp[0] + "年";
                    time += temp[1] + "月";
                    time += temp[2] + "日";
                }
                return time;
            }
        }
        /// <summary>
        /// 编制日期
        /// </summary>
        public string MakeDate
        {
            get
            {
                // FormatMakeDate depends on this raw value.
                return FindCoverValue("编制日期");
            }
        }

        /// <summary>
        /// 证书编号
        /// </summary>
        public string Credentials
        {
            get
            {
                // The cover label here is 设计证书编号, not the dictionary key 证书编号.
                return FindCoverValue("设计证书编号");
            }
        }

        /// <summary>
        /// 地区
        /// </summary>
        public string District
        {
            get
            {
                // Reads the cover entry labelled 地区.
                return FindCoverValue("地区");
            }
        }

        /// <summary>
        /// 图号
        /// </summary>
        public string ImageNo
        {
            get
            {
                // The cover label holds two spaces between its characters and is matched exactly,
                // so a one-space label returns "".
                return FindCoverValue("图  号");
            }
        }

        /// <summary>
        /// 图纸类型
        /// </summary>
        public string ImageType
        {
            get
            {
                // Reads the cover entry labelled 图纸类型.
                return FindCoverValue("图纸类型");
            }
        }

        /// <summary>
        /// 联系人
        /// </summary>
        public string LinkMan
        {
            get
            {
                // Reads the cover entry labelled 联系人.
                return FindCoverValue("联系人");
            }
        }
        /// <summary>
        /// 联系人审核日期
        /// </summary>
        public string LinkManCheckDate
        {
            get
            {
                // Returned as stored, with no date formatting.
                return FindCoverValue("联系人审核日期");
            }
        }

        /// <summary>
        /// 施工单位
        /// </summary>
        public string WorkCompany
        {
            get
            {
                // Reads the cover entry labelled 施工单位.
                return FindCoverValue("施工单位");
            }
        }

        /// <summary>
        /// 监理单位
        /// </summary>
        public string SupervisionCompany
        {
            get
            {
                // Reads the cover entry labelled 监理单位.
                return FindCoverValue("监理单位");
            }
        }

        /// <summary>
        /// 标识logo图片的路径
        /// </summary>
        public string Logo
        {
           get {
               // Returns the text stored under 公司LOGO. No dictionary key maps here, so a report
               // gets it only through a parameter literally named Logo.
               return FindCoverValue("公司LOGO");
          }
        }

        /// <summary>
        /// 工程地点
        /// </summary>
        public string ProjectLocation
        {
            get
            {
                // Reads the cover entry labelled 工程地点.
                return FindCoverValue("工程地点");
            }
        }

        /// <summary>
        /// 图纸名称
        /// </summary>
        public string DrawingName
        {
            get
            {
                // Reads the cover entry labelled 图纸名称.
                return FindCoverValue("图纸名称");
            }
        }

        /// <summary>
        /// 设计日期
        /// </summary>
        public string DesignTime
        {
            get
            {
                // Returned as stored, with no date formatting.
                return FindCoverValue("设计日期");
            }
        }

        /// <summary>
        /// 计价文件
        /// </summary>
        public string PricingDocument
        {
            get
            {
                // Reads the cover entry labelled 计价文件.
                return FindCoverValue("计价文件");
            }
        }
        /// <summary>
        /// 招标人
        /// </summary>
        public string Tenderee
        {
            get
            {
                // Reads the cover entry labelled 招标人.
                return FindCoverValue("招标人");
            }
        }

        /// <summary>
        /// 招标人法人
        /// </summary>
        public string TenderStatutory
        {
            get
            {
                // The cover label holds ASCII parentheses and must match exactly.
                return FindCoverValue("招标法定(授权)代表人");
            }
        }

        /// <summary>
        /// 招标代理机构
        /// </summary>
        public string TenderAgent
        {
            get
            {
                // Reads the cover entry labelled 招标代理机构.
                return FindCoverValue("招标代理机构");
            }
        }
        /// <summary>
        /// 投标人
        /// </summary>
        public string Bidder
        {
            get
            {
                // Reads the cover entry labelled 投标人.
                return FindCoverValue("投标人");
            }
        }
        /// <summary>
        /// 投标人法人
        /// </summary>
        public string BidderStatutory
        {
            get
            {
                // The cover label holds ASCII parentheses and must match exactly.
                return FindCoverValue("投标法定(授权)代表人");
            }
        }

        /// <summary>
        /// 计件程序表
        /// </summary>
        public string PricingTable
        {
            get
            {
                // Reads the cover entry labelled 计价程序表.
                return FindCoverValue("计价程序表");
            }
        }

        /// <summary>
        /// 文件内人、机、材价格
        /// </summary>
        public string LSMUnitPrice
        {
            get
            {
                // The cover label uses the enumeration comma and must match exactly.
                return FindCoverValue("人、材、机单价");
            }
        }

        /// <summary>
        /// 人、机材价格取定日期
        /// </summary>
        public string MaterialPriceTakeTime
        {
            get
            {
                // Reads the cover entry labelled 材料价格取定时间.
                return FindCoverValue("材料价格取定时间");
            }
        }

        /// <summary>
        /// 招投标总价
        /// </summary>
        public string IpdTotalFund
        {
            get
            {
                //工程类型名为“合计”的投资总值
                if (m_reportDataManager.Project == null || m_reportDataManager.Project.TotalFeeTrenderTable == null || m_reportDataManager.Project.TotalFeeTrenderTable.FeeEntity == null ||
                    m_reportDataManager.Project.TotalFeeTrenderTable.FeeEntity.Children == null || m_reportDataManager.Project.TotalFeeTrenderTable.FeeEntity.Children.Count == 0)
                {
                    // Each missing link in the chain from project to fee children gives "0" rather
                    // than an exception.
                    return "0";
                }
                else
                {
                    // Prefers the child named 合计. If none exists, it falls back to the last child,
                    // which the earlier Count check guarantees is there.
                    OtherFeeEntity totalItem = m_reportDataManager.Project.TotalFeeTrenderTable.FeeEntity.Children.Find(p => p.Name == "合计");
                    if (totalItem == null)
                    {
                        totalItem = m_reportDataManager.Project.TotalFeeTrenderTable.FeeEntity.Children.Last();
                        // Last() on a non-empty list returns an element, so this branch only
                        // triggers when that stored element is null.
                        if (totalItem == null)
                        {
                            return "0";
                        }
                    }
                    return totalItem.Totalprice.ToString();
                }
            }
        }

        /// <summary>
        /// 获取工程总价
        /// </summary>
        public string ProjectTotalFund
        {
            // Not guarded against a null project, unlike IpdTotalFund.
            get { return m_reportDataManager.Project.GetVariable("工程总造价").ToString(); }
        }

        /// <summary>
        /// 获取动态投资
        /// </summary>
        public string DynamicInvest
        {
            get
            {
                // Reads the make-description entry, not a cover entry. Returns "" when the entry
                // is missing.
                return FindMakeDescriptionValue("工程动态投资");              
            }
        }

        /// <summary>
        /// 获取静态投资
        /// </summary>
        public string StaticInvest
        {
            get
            {
                // Reads the make-description entry 工程静态投资.
                return FindMakeDescriptionValue("工程静态投资");
            }
        }

        /// <summary>
        /// 编制依据
        /// </summary>
        public string MakeFoundation
        {
            get
            {
                // Both 编制依据 and 设计规范 in templates land here.
                return FindMakeDescriptionValue("编制依据");
            }
        }



        /// <summary>
        /// 编制方法
        /// </summary>
        public string MakeMethod
        {
            get
            {
                // Reads the make-description entry 编制方法.
                return FindMakeDescriptionValue("编制方法");
            }
        }


      

        /// <summary>
        /// 设计依据
        /// </summary>
        public string DesignFoundation
        {
            get
            {
                // Reads the make-description entry 设计依据.
                return FindMakeDescriptionValue("设计依据");
            }
        }

        /// <summary>
        /// 工程概况
        /// </summary>
        public string ProjectSummary
        {
            get
            {
                // Both 工程概况 and 其它概况 in templates land here.
                return FindMakeDescriptionValue("工程概况");
            }
        }

        /// <summary>
        /// 得到编制说明
        /// </summary>
        /// <param name="oneRowCount">每行允许最大字节数（一个中文字符算2个字节）</param>
        /// <returns></returns>
        public DataTable GetWeaveDepict(int oneRowCount, bool isTender = false)
        {
            // The result always has the single column Content, one row per printed line, even when
            // the text is empty.
            DataTable dtTemp = new DataTable();
            dtTemp.Columns.Add("Content", typeof(string));

            StringBuilder sbContent = new StringBuilder();
            // In custom mode the text comes from the make-description entry named 自定义. Otherwise a
            // fixed five-section outline is assembled from the separate properties.
            if (m_reportDataManager.Project.CustomMakeDescription)
            {
                MakeDescriptionEntity item = m_reportDataManager.Project.MakeDescriptionList.Find(p => p.Name.Equals("自定义"));
                string customDescription = "";
                if (item != null)
                {
                    // The custom template is stored in the entry's Rate field. A missing entry
                    // leaves the template as "" and produces a single blank row.
                    customDescription = item.Rate;
                    if (isTender)
                    {
                        // For tender output, the total-investment placeholder is rewritten to
                        // 结算总造价. It then resolves through BalanceCostDigit instead of
                        // ProjectTotalFund.
                        customDescription = customDescription.Replace("[#工程总投资#]", "[#结算总造价#]");
                    }
                }
                // Placeholder substitution runs only when both markers appear. Otherwise the
                // template is copied unchanged.
                if (customDescription.Contains("[#") && customDescription.Contains("#]"))
                {
                    ExtractCustomWeave(customDescription, ref sbContent);
                }
                else
                {
                    sbContent.Append(customDescription);
                }
            }
            else
            {
                // The outline reports both dynamic and static investment, each followed by 元.
                sbContent.Append("本卷为：");
                sbContent.Append(m_reportDataManager.Project.BaseInfo.ProjectPropertyInfo.ProjectName);
                sbContent.Append(m_reportDataManager.Project.BaseInfo.BudgetType);
                sbContent.Append(Environment.NewLine + "1、设计依据" + Environment.NewLine);
                sbContent.Append(DesignFoundation);
                sbContent.Append(Environment.NewLine + Environment.NewLine + "2、工程投资" + Environment.NewLine + "工程动态投资：");
                sbContent.Append(DynamicInvest + "元");
                sbContent.Append(Environment.NewLine + "工程静态投资：");
                sbContent.Append(StaticInvest + "元" + Environment.NewLine);
                sbContent.Append(Environment.NewLine + "3、工程概况" + Environment.NewLine + ProjectSummary + Environment.NewLine);
                sbContent.Append(Environment.NewLine + "4、编制依据" + Environment.NewLine + MakeFoundation + Environment.NewLine);
                sbContent.Append(Environment.NewLine + "5、编制方法" + Environment.NewLine + MakeMethod);
            }
            // NewLine is normalised to \n before splitting. Consecutive line breaks then give
            // empty entries, which become blank rows and keep paragraph gaps in the printed notes.
            string[] weaveArray = sbContent.ToString().Replace(Environment.NewLine, "\n").Split("\n".ToCharArray());
            foreach (var item in weaveArray)
            {
                if (item == "")
                {
                    // A blank row is added directly, because SplitStringToLine would measure an
                    // empty string and add its own row anyway.
                    AddWeaveDepictRow(dtTemp, "");
                    continue;
                }
                else
                {
                    // Each non-empty paragraph may produce several rows, depending on oneRowCount.
                    SplitStringToLine(dtTemp, item, oneRowCount);
                }
            }
            return dtTemp;
        }

        public DataTable GetWeaveDepict4ImpMain(int oneRowCount)
        {
            // Same layout as GetWeaveDepict, without the tender substitution. Its outline prints a
            // single total-investment line.
            DataTable dtTemp = new DataTable();
            dtTemp.Columns.Add("Content", typeof(string));

            StringBuilder sbContent = new StringBuilder();
            if (m_reportDataManager.Project.CustomMakeDescription)
            {
                MakeDescriptionEntity item = m_reportDataManager.Project.MakeDescriptionList.Find(p => p.Name.Equals("自定义"));
                // The template defaults to "" when there is no 自定义 entry, so the checks below
                // never see null.
                string customDescription = item == null ? "" : item.Rate;
                if (customDescription.Contains("[#") && customDescription.Contains("#]"))
                {
                    // Placeholders are resolved exactly as in GetWeaveDepict.
                    ExtractCustomWeave(customDescription, ref sbContent);
                }
                else
                {
                    sbContent.Append(customDescription);
                }
            }
            else
            {
                sbContent.Append("本卷为：");
                sbContent.Append(m_reportDataManager.Project.BaseInfo.ProjectPropertyInfo.ProjectName);
                sbContent.Append(m_reportDataManager.Project.BaseInfo.BudgetType);
                sbContent.Append(Environment.NewLine + "1、设计依据" + Environment.NewLine);
                sbContent.Append(DesignFoundation);
                // The one investment line is labelled 工程总投资 but is filled from DynamicInvest.
                sbContent.Append(Environment.NewLine + Environment.NewLine + "2、工程投资" + Environment.NewLine + "工程总投资：");
                sbContent.Append(DynamicInvest + "元" + Environment.NewLine);
                sbContent.Append(Environment.NewLine + "3、工程概况" + Environment.NewLine + ProjectSummary + Environment.NewLine);
                sbContent.Append(Environment.NewLine + "4、编制依据" + Environment.NewLine + MakeFoundation + Environment.NewLine);
                sbContent.Append(Environment.NewLine + "5、编制方法" + Environment.NewLine + MakeMethod);
            }
            // Same line splitting as GetWeaveDepict.
            string[] weaveArray = sbContent.ToString().Replace(Environment.NewLine, "\n").Split("\n".ToCharArray());
            foreach (var item in weaveArray)
            {
                if (item == "")
                {
                    // Empty entries become blank rows.
                    AddWeaveDepictRow(dtTemp, "");
                    continue;
                }
                else
                {
                    // Non-empty paragraphs are wrapped to oneRowCount bytes.
                    SplitStringToLine(dtTemp, item, oneRowCount);
                }
            }
            return dtTemp;
        }

        /// <summary>
        /// Resolves [#name#] placeholders. The text is split on "#]", and in each piece the last
        /// "[#" marks the name's start. For example, "总投资[#工程总投资#]元，[#x#]" splits into
        /// "总投资[#工程总投资", "元，[#x" and "", which yields the names 工程总投资 and x. Pieces without "[#"
        /// are skipped.
        /// </summary>
        private void ExtractCustomWeave(string customWeave, ref StringBuilder extractBuilder)
        {
            string[] strArray = { "#]" };
            string[] customArray = customWeave.Split(strArray, StringSplitOptions.None);
            bool existWeaveName = false;
            string tempCustumWeave = customWeave;
            string tempStart = "[#";
            int startIndex = -1;
            string parameterName = "";
            string parameterValue = "";
            foreach (string item in customArray)
            {
                startIndex = item.LastIndexOf(tempStart);
                if (startIndex < 0)
                {
                    continue;
                }
                // Takes everything after the last "[#". A stray "[#" earlier in the same piece is
                // ignored.
                parameterName = item.Substring(startIndex + tempStart.Length, item.Length - startIndex - tempStart.Length);
                parameterName = parameterName.Replace("\r\n", "");//WORD右回车符不会跟着自定义的向导去掉 
                // GetParameterValueByName sets existWeaveName in every branch, so the flag never
                // carries over from the previous placeholder.
                parameterValue = GetParameterValueByName(parameterName, ref existWeaveName);
                if (existWeaveName)
                {
                    // Replace works on the whole template, so every occurrence of a recognised
                    // placeholder is filled at once. Unrecognised placeholders stay as literal
                    // text.
                    tempCustumWeave = tempCustumWeave.Replace("[#" + parameterName + "#]", parameterValue);
                }
            }
            // The builder receives the whole substituted template in one append.
            extractBuilder.Append(tempCustumWeave);
        }

        private void AddWeaveDepictRow(DataTable dtTemp, string strContent)
        {
            // Rows are added in call order, which is the order lines print.
            DataRow row = dtTemp.NewRow();
            row["Content"] = strContent;
            dtTemp.Rows.Add(row);
        }

        /// <summary>
        /// 拆分字符串
        /// </summary>
        /// <param name="dtTemp"></param>
        /// <param name="oldStr"></param>
        /// <param name="oneRowCount"></param>
        public void SplitStringToLine(DataTable dtTemp, string oldStr, int oneRowCount)
        {
            // Width is counted in Encoding.Default bytes, so the width of one character depends on
            // that encoding. Strings under oneRowCount bytes become a single row.
            string tempStr = oldStr;
            if (Encoding.Default.GetBytes(tempStr).Length < oneRowCount)
            {
                AddWeaveDepictRow(dtTemp, tempStr);
            }
            else
            {
                string newStr = "";
                int length = 0;
                // Adds characters until the byte count reaches oneRowCount, then emits a row. The
                // character that crosses the limit stays in that row, so a row can overrun the
                // limit by up to one character. For example, with a limit of 10 and eight two-byte
                // characters, the first row takes five characters (10 bytes). The remaining three
                // (6 bytes) fit, so they become the second row.
                for (int i = 0; i < oldStr.Length; i++)
                {
                    string noticeStr = oldStr.Substring(i, 1);
                    newStr += noticeStr;
                    length += Encoding.Default.GetBytes(noticeStr).Length;
                    if (length >= oneRowCount)
                    {
                        AddWeaveDepictRow(dtTemp, newStr);
                        // If the limit is reached exactly at the last character, everything has
                        // been emitted and no empty row follows.
                        if (i + 1 == oldStr.Length)
                        {
                            return;
                        }
                        tempStr = oldStr.Substring(i + 1);
                        // A remainder that fits is emitted whole, ending the split early.
                        // Otherwise the counters reset and accumulation continues from the next
                        // character.
                        if (Encoding.Default.GetBytes(tempStr).Length <= oneRowCount)
                        {
                            AddWeaveDepictRow(dtTemp, tempStr);
                            return;
                        }
                        newStr = "";
                        length = 0;
                    }
                }
            }
        }


        /// <summary>
        /// 由Cover视图中查找对应的Value值
        /// </summary>
        /// <param name="key">键</param>
        /// <returns>对应的值，没有时返回空</returns>
        private string FindCoverValue(string key)
        {
            // Takes the first cover entry whose name matches exactly. A missing entry gives "", so
            // the report shows a blank.
            CoverEntity coverEntity = m_reportDataManager.Project.CoverList.Find(p => p.Name == key);
            if (coverEntity == null)
            {
                return "";
            }
            // Rate holds the cover entry's value text.
            return coverEntity.Rate;
        }

        /// <summary>
        /// 由总预算视图中查找对应的Value值
        /// </summary>
        /// <param name="key">键</param>
        /// <returns>对应的值</returns>
        private string GetAllBillValue(string key)
        {
            string billValue;
            // The variable's own ToString decides the text, so numbers appear unformatted.
            billValue = m_reportDataManager.Project.GetVariable(key).ToString();
            return billValue;
        }

        /// <summary>
        /// 由编制说明视图中查找对应的Value值
        /// </summary>
        /// <param name="key">键</param>
        /// <returns>对应的值，没有时返回空</returns>
        private string FindMakeDescriptionValue(string key)
        {
            // Takes the first make-description entry whose name matches exactly, or "" when none
            // exists.
            MakeDescriptionEntity makeDescriptionEntity = m_reportDataManager.Project.MakeDescriptionList.Find(p => p.Name == key);
            if (makeDescriptionEntity == null)
            {
                return "";
            }
            return makeDescriptionEntity.Rate;
        }

        /// <summary>
        /// 填充经济技术指标
        /// </summary>
        /// <param name="report">预算报表</param>
        public void FillEcnomic(grproLib.GridppReport report)
        {
            // The recordset is cleared and one record appended, so the detail grid always ends up
            // with exactly one row of indicators.
            report.DetailGrid.Recordset.Empty();//清空数据集    
            report.DetailGrid.Recordset.Append();

            // Only fields whose names are keys in TechEcnomicNameDictionary are written. Other
            // fields keep whatever the new record starts with.
            foreach (grproLib.IGRField item in report.DetailGrid.Recordset.Fields)//遍历当前report的字段
            {
                if (!this.techEcnomicParameter.TechEcnomicNameDictionary.ContainsKey(item.Name))
                {
                    continue;
                }

                string techEcnomicSubject = this.techEcnomicParameter.TechEcnomicNameDictionary[item.Name];

                // FindTechFinancialTargetValue returns "" when nothing matches. The null branch
                // below therefore only catches a null stored in an index's dictionary.
                string value = this.FindTechFinancialTargetValue(techEcnomicSubject); //返回技术指标的值

                if (value == null)
                {
                   item.Value = "";
                   continue;
                }

                item.Value = value;//给当前字段赋值
            }
            // Post commits the appended record. Without it the values set above would not be saved
            // to the recordset.
            report.DetailGrid.Recordset.Post();
        }

        ///  <summary>
        ///  由技术经济指标视图中查找对应的Value值
        ///  </summary>
        ///  <param name="key">键</param>
        ///  <returns>对应的值，没有时返回空</returns>
        private string FindTechFinancialTargetValue(string key)
        {
            // Searches every index entity and returns the first value found under the key. If
            // several entities hold the key, the one seen first in dictionary enumeration wins.
            Dictionary<string, TechEcnomicIndexEntity> techDictionary = m_reportDataManager.Project.TechEcnomicIndexs;

            foreach (var item in techDictionary)
            {
                if (item.Value.TechDictionary.ContainsKey(key))
                {
                    return item.Value.TechDictionary[key];
                }
            }

            // An empty string rather than null marks a missing indicator.
            return "";     
        }


        /// <summary>
        /// 工程造价审核部分填充
        /// </summary>
        public void FillProjectCostAudit(grproLib.GridppReport report)
        {
            // The title is set only when the template defines a Title parameter.
            if (report.Parameters.IndexByName("Title") >= 0)
            {
                report.ParameterByName("Title").AsString = "工程造价" + m_reportDataManager.Project.BaseInfo.BudgetType + "审核表";
            }
            // The next steps write computed figures back into the project's audit info, so calling
            // this method changes project state.
            ProjectEntity project = m_reportDataManager.Project;
            //增减工程量部分
            project.ProjectCostAuditInfo.ProjectCost =project.GetVariable("总费用(元)");
            // Only one of Growth and Subtract is non-zero. A cost of 120 against 100 submitted
            // gives Growth 20 and Subtract 0. A cost of 90 gives Growth 0 and Subtract 10. Equal
            // values fall to the else branch, and both become 0.
            if (project.ProjectCostAuditInfo.ProjectCost > project.ProjectCostAuditInfo.SubmittedProjectCost)
            {
                project.ProjectCostAuditInfo.Growth = project.ProjectCostAuditInfo.ProjectCost - project.ProjectCostAuditInfo.SubmittedProjectCost;
                project.ProjectCostAuditInfo.Subtract = 0;
            }
            else
            {
                project.ProjectCostAuditInfo.Growth = 0;
                project.ProjectCostAuditInfo.Subtract = project.ProjectCostAuditInfo.SubmittedProjectCost - project.ProjectCostAuditInfo.ProjectCost;
            }
            ProjectCostAuditEntity projectCostAudit = m_reportDataManager.Project.ProjectCostAuditInfo;
            ProjectCostAuditParameters paras = m_reportDataManager.Project.ProjectCostAuditInfo.CostAuditParas;
            PropertyInfo pi = null;

            // Each dictionary value names both a property of ProjectCostAuditEntity and the report
            // parameter it fills. The property is read by reflection, and a null value becomes "".
            foreach (KeyValuePair<string, string> item in paras.CostAuditNameDictionary)
            {
                pi = projectCostAudit.GetType().GetProperty(item.Value);
                string tagname = item.Value;
                string strValue = "";
                var value = pi.GetValue(projectCostAudit, null);
                if (null != value)
                {
                    strValue = pi.GetValue(projectCostAudit, null).ToString();
                }
                // Budget type is shown as three tick boxes. All three are cleared first, so
                // exactly one ends up ticked.
                if (tagname == "BudgetType")//预算类型
                {
                    report.ParameterByName("ProposedBudget").AsString = "";
                    report.ParameterByName("Budget").AsString = "";
                    report.ParameterByName("Settlement").AsString = "";
                    // 预算, 施工图预算 and 无图纸预算 tick Budget, and 结算 ticks Settlement. Any other value,
                    // including "", ticks ProposedBudget.
                    switch (strValue)
                    {
                        case "预算":
                        case "施工图预算":
                        case "无图纸预算":
                            report.ParameterByName("Budget").AsString = "√";
                            break;
                        case "结算":
                            report.ParameterByName("Settlement").AsString = "√";
                            break;
                        default:
                            report.ParameterByName("ProposedBudget").AsString = "√";
                            break;
                    }
                }
                else
                {
                    // Other values are written only to parameters the template actually defines.
                    if (report.Parameters.IndexByName(tagname) >= 0)
                    {
                        report.ParameterByName(tagname).AsString = strValue;
                    }
                }
            }
        }
        /// <summary>
        /// 工程量审核表数据的填充
        /// </summary>
        /// <param name="report"></param>
        public void FillMainProjectAmountAudit(grproLib.GridppReport report)
        {
            // Each dictionary pair maps a key in MainAuditDictionary to a report parameter name. A
            // key missing from the value dictionary yields "".
            MainProjectAmountAuditEntity mpProject = m_reportDataManager.Project.MainProjectAmountAuditInfo;
            MainProjectAmountAuditParameters paras = mpProject.AmountAuditParas;
            Dictionary<string, string> valueDictionary = mpProject.MainAuditDictionary;
            string tagName;
            string tagValue;
            foreach (KeyValuePair<string, string> item in paras.AmountAuditNameDictionary)
            {
                tagName = item.Value;
                tagValue = valueDictionary.ContainsKey(item.Key) ? valueDictionary[item.Key] : "";
                if (report.Parameters.IndexByName(tagName) >= 0)
                {
                    // IndexOf > 0 matches a suffix or inner substring but not a name that starts
                    // with it. For example, StartYear is padded, while a parameter named just Year
                    // is not. Checks run in order, so the first match sets the width: Year to 10,
                    // Month or Day to 5, terrain and soil names to 4, Transport to 10.
                    if (tagName.IndexOf("Year") > 0)
                    {
                        // PadLeft only pads, so longer values pass through unchanged.
                        report.ParameterByName(tagName).AsString = tagValue.PadLeft(10, ' ');
                    }
                    else if (tagName.IndexOf("Month") > 0 || tagName.IndexOf("Day") > 0)
                    {
                        report.ParameterByName(tagName).AsString = tagValue.PadLeft(5, ' ');
                    }
                    else if (tagName.IndexOf("Plain") > 0 || tagName.IndexOf("Hill") > 0 || tagName.IndexOf("SoilGravel") > 0 || tagName.IndexOf("Hard") > 0)
                    {
                        report.ParameterByName(tagName).AsString = tagValue.PadLeft(4, ' ');
                    }
                    else if (tagName.IndexOf("Transport") > 0)
                    {
                        report.ParameterByName(tagName).AsString = tagValue.PadLeft(10, ' ');
                    }
                    else
                    {
                        report.ParameterByName(tagName).AsString = tagValue;
                    }
                }
            }
            
        }
        /// <summary>
        /// 工程量审核表工程量填充
        /// </summary>
        /// <returns></returns>
        public DataTable GetMainProjectContentItemList(string filter="")
        {
            // With no audit info, the table returned has no columns at all.
            DataTable dt = new DataTable();
            if (m_reportDataManager.Project.MainProjectAmountAuditInfo == null)
            {
                return dt;
            }
            List<MainProjectContentEntity> lstContentItem = m_reportDataManager.Project.MainProjectAmountAuditInfo.MainProjectContentItemList;
            // With filter "A", the main content items are dropped and only combinations with an
            // OrderID are listed. Filter "B" keeps the content items and adds combinations with a
            // blank OrderID. Any other filter keeps both in full.
            if (filter == "A")
            {
                lstContentItem = new List<MainProjectContentEntity>();
            }
            // This instance serves only to read the property list. Only string and decimal
            // properties become columns.
            MainProjectContentEntity projectContent = new MainProjectContentEntity(false);
            foreach (PropertyInfo item in projectContent.GetType().GetProperties())
            {
                PropertyInfo pInfo=item;
                if (pInfo.PropertyType == typeof(string) || pInfo.PropertyType == typeof(decimal))
                {
                    dt.Columns.Add(pInfo.Name, pInfo.PropertyType);
                }
            }
            // A single counter numbers content rows and combination rows continuously, starting at
            // 1.
            int num = 1;
            for (int i = 0; i < lstContentItem.Count; i++)
            {
                projectContent = lstContentItem[i];
                if (projectContent == null)
                {
                    continue;
                }
                // Entries whose IsVisible returns false get no row and no number.
                if (!projectContent.IsVisible())
                {
                    continue;
                }
                DataRow row = dt.NewRow();
                foreach (PropertyInfo item in projectContent.GetType().GetProperties())
                {
                    if (dt.Columns.IndexOf(item.Name) < 0)
                    {
                        continue;
                    }
                    // The Number column gets the running counter instead of the entity's stored
                    // value.
                    if (item.Name == "Number")
                    {
                        row[item.Name] = num;
                        num++;
                        continue;
                    }
                    else if (item.PropertyType == typeof(string) || item.PropertyType == typeof(decimal))
                    {
                        // Null property values are written as "".
                        row[item.Name] = item.GetValue(projectContent, null) == null ? "" : item.GetValue(projectContent, null);
                    }
                }
                dt.Rows.Add(row);
            }
            //附表三的内容
            List<CombinationEntity> lstCombination = m_reportDataManager.Project.GetAllCombination();
            if (filter == "A")
            {
                lstCombination = lstCombination.FindAll(p => p.OrderID.IsNotBlank());
            }
            else if (filter == "B")
            {
                lstCombination = lstCombination.FindAll(p => p.OrderID.IsBlank());
            }

            foreach (CombinationEntity item in lstCombination)
            {
                // Combinations use their own MainProjectContent for visibility and amounts.
                if (!item.MainProjectContent.IsVisible())
                {
                    continue;
                }
                DataRow row = dt.NewRow();
                // These assignments assume the content entity exposes matching string or decimal
                // properties, because the columns come only from them. Columns not named here stay
                // DBNull.
                row["Number"] = num;
                row["ProjectContent"] =item.Name;
                row["Unit"] =item.Unit;
                row["ConstructionInstallAmount"] = item.MainProjectContent.ConstructionInstallAmount;
                row["ConstructionBackoutAmount"] = item.MainProjectContent.ConstructionBackoutAmount;
                row["SupervisionInstallAmount"] = item.MainProjectContent.SupervisionInstallAmount;
                row["SupervisionBackoutAmount"] = item.MainProjectContent.SupervisionBackoutAmount;
                row["ImplementationInstallAmount"] = item.MainProjectContent.ImplementationInstallAmount;
                row["ImplementationBackoutAmount"] = item.MainProjectContent.ImplementationBackoutAmount;
                num++;
                dt.Rows.Add(row);
            }
            return dt;
        }
        /// <summary>
        /// 工程项目竣工结算审核意见书数据填充
        /// </summary>
        /// <param name="report"></param>
        public void FillProjectCompletionSettlemen(grproLib.GridppReport report)
        {
            // Each dictionary value names a property of the settlement entity and the report
            // parameter it fills.
            ProjectCompletionSettlementEntity cSettlemen = m_reportDataManager.Project.ProjectCompletionSettlementEntityInfo;
            CompletionSettlementParameters paras = cSettlemen.SettlementParam;
            PropertyInfo pi = null;
            foreach (KeyValuePair<string, string> item in paras.SettlementNameDictionary)
            {
                pi = cSettlemen.GetType().GetProperty(item.Value);
                string tagname = item.Value;
                pi = cSettlemen.GetType().GetProperty(item.Value);
                // The value is converted with ToString. It is written only when the template
                // defines the parameter.
                string strValue = pi.GetValue(cSettlemen, null).ToString();
                if (report.Parameters.IndexByName(tagname) >= 0)
                {
                    report.ParameterByName(tagname).AsString = strValue;
                }
            }
        }
        /// <summary>
        /// 竣工结算说明的填充
        /// </summary>
        public DataTable GetSettlementDatumItemList()
        {
            // Returns an empty, column-less table when MainProjectAmountAuditInfo is null.
            DataTable dt = new DataTable();
            if (m_reportDataManager.Project.MainProjectAmountAuditInfo == null)
            {
                return dt;
            }
            List<ProjectCompletionSettlementDatum> lstContentItem = m_reportDataManager.Project.ProjectCompletionSettlementEntityInfo.SettlementDatumItemList;
            ProjectCompletionSettlementDatum projectSettlementDatum = new ProjectCompletionSettlementDatum();
            // Columns come from the string and decimal properties of
            // ProjectCompletionSettlementDatum.
            foreach (PropertyInfo item in projectSettlementDatum.GetType().GetProperties())
            {
                if (item.PropertyType == typeof(string) || item.PropertyType == typeof(decimal))
                {
                    dt.Columns.Add(item.Name, item.PropertyType);
                }
            }
            // Null list entries are skipped. Unlike the content list, these rows get no running
            // number.
            for (int i = 0; i < lstContentItem.Count; i++)
            {
                projectSettlementDatum = lstContentItem[i];
                if (projectSettlementDatum == null)
                {
                    continue;
                }
                DataRow row = dt.NewRow();
                foreach (PropertyInfo item in projectSettlementDatum.GetType().GetProperties())
                {
                    if (dt.Columns.IndexOf(item.Name) < 0)
                    {
                        continue;
                    }
                    if (item.PropertyType == typeof(string) || item.PropertyType == typeof(decimal))
                    {
                        // Null property values are written as "".
                        row[item.Name] = item.GetValue(projectSettlementDatum, null) == null ? "" : item.GetValue(projectSettlementDatum, null);
                    }
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="report"></param>
        public void InitParameters(grproLib.GridppReport report)
        {
            string parameterName;
            PropertyInfo propertyInfo;
            string parameterValue;
            // Every report parameter is visited. Paging parameters are skipped, so the values the
            // report manages itself are left alone.
            foreach (grproLib.IGRParameter item in report.Parameters)
            {
                parameterName = item.Name;
                switch (parameterName)
                {
                    case "BeginPage":
                    case "PageID":
                    case "StartPageNum":
                    case "BeginPageNo":
                    case "PageCount":
                        continue;
                }
                // Display names are translated to property names. A name with no dictionary entry
                // is tried as a property name directly, which is how FormatMakeDate or Logo can be
                // reached.
                if (ParameterDictionary.Keys.Contains(parameterName))
                {
                    parameterName = ParameterDictionary[parameterName];
                }
                propertyInfo = GetType().GetProperty(parameterName);
                if (propertyInfo != null)
                {
                    // Property values are converted with ToString before any remapping.
                    parameterValue = propertyInfo.GetValue(this, null).ToString();
                    //返回给报表的值进行转化
                    if (parameterName == "ProjectMode")
                    {
                        // Reports show 施工图预算 and 无图纸预算 as 预算. Other budget types pass through
                        // unchanged.
                        switch (parameterValue)
                        {
                            case "施工图预算":
                            case "无图纸预算":
                                parameterValue = "预算";
                                break;
                        }
                    }
                    item.Value = parameterValue;
                }
                else//再在工程属性表中取值
                {
                    // Every dictionary value names a property of this class, so this branch only
                    // runs for names that are neither dictionary keys nor property names. A
                    // project parameter is used first, then a cover entry with the same name.
                    if (m_reportDataManager.Project != null && m_reportDataManager.Project.GetProjectPara(parameterName) != null)
                    {
                        item.Value = m_reportDataManager.Project.GetProjectPara(parameterName) ?? 0;
                    }
                    else
                    {
                        item.Value = FindCoverValue(parameterName);
                    }
                }
            }
        }

        /// <summary>
        /// 根据参数名称取参数值
        /// </summary>
        /// <param name="parameterName">参数名称</param>
        /// <param name="existParameterName">参数名称是否存在</param>
        /// <returns>参数值</returns>
        public string GetParameterValueByName(string parameterName, ref bool existParameterName)
        {
            // Returns "" and sets existParameterName to false for unknown names.
            // ExtractCustomWeave relies on that flag to leave such placeholders untouched.
            string strReturn = "";
            List<SystemParameteInfo> list = new List<SystemParameteInfo>();
            if (m_reportDataManager != null && m_reportDataManager.Project != null)
            {
                // Leaf parameters depend on the project's soft type and project type. Without a
                // project the list stays empty, and only dictionary names resolve.
                list = SystemParameters.GetProjectParametersLeaf(m_reportDataManager.Project.BaseInfo.SoftType, m_reportDataManager.Project.BaseInfo.ProjectPropertyInfo.ProjectType);
            }
            //从当前预算对象中取名称对应的属性
            if (ParameterDictionary.Keys.Contains(parameterName))
            {
                existParameterName = true;
                PropertyInfo propertyInfo = GetType().GetProperty(ParameterDictionary[parameterName]);
                if (propertyInfo != null)
                {
                    // Same reflection read as InitParameters, without the budget-type remapping.
                    strReturn = propertyInfo.GetValue(this, null).ToString();
                }
            }
            //再从工程属性表中取参数
            else if (list.Find(p => p.Name.Equals(parameterName)) != null)
            {
                existParameterName = true;
                // Reached only when the name appears among the leaf parameters. The value comes
                // from GetProjectPara.
                strReturn = m_reportDataManager.Project.GetProjectPara(parameterName).ToString();
            }
            else
            {
                // Unknown names leave strReturn as "".
                existParameterName = false;
            }
            return strReturn;
        }
    }
}
