/*
 * Builds a report table that compares the typical and actual index values of each line module. It
 * first collects the distinct library module IDs of combinations whose relation type is
 * COMBINATION. For each ID it finds the module's node in the project's material index tree and
 * writes one row per child index, holding the typical value, the actual value, the difference and
 * the remark. AdjustReport then groups the rows by ModuleGuid under a title made from the module
 * name and the terrain text. BuildReportDataTable must run first, because that title reuses the
 * terrain text stored during the build.
 */
using System;
using System.Collections.Generic;
using Model;
using Model.ProjectModel;
using System.Data;
using Base.BaseSetting;
using Base.BaseData;
using Plugin.TypicalCostPlugin;

namespace Model.ProjectReportModel.ModularDesignReport
{
    /// <summary>
    /// 典型造价表
    /// </summary>
    internal class LineTypicalCostDifferenceDynamicReport : ProjectReportBaseEntity
    {
        public LineTypicalCostDifferenceDynamicReport()
        {
        }
        /// <summary>
        /// Filled from the project's total price digit setting during BuildReportDataTable; it
        /// stays 0 when no project is given.
        /// </summary>
        protected int m_totalPriceScale = 0;

        private ProjectEntity m_project = null;
        private string m_terrainFactorInfo = "";
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            if (projectEntity != null)
            {
                m_totalPriceScale = projectEntity.GetTotalPriceDigit();
            }

            // The terrain text is wrapped in parentheses for display, so "X" becomes "(X)" and a
            // blank value stays "". It is kept in a field because AdjustReport appends it to every
            // group title.
            m_terrainFactorInfo = GetTerrainFactorInfo(projectEntity);
            m_terrainFactorInfo = m_terrainFactorInfo.IsBlank() ? "" : "(" + m_terrainFactorInfo + ")";

            SetDataTableColumns();
            // Only combinations that are linked to a library module and have the COMBINATION
            // relation type feed this report.
            List<CombinationEntity> entities = projectEntity.GetAllCombination().FindAll(p => p.LibCombinationID.IsNotBlank() && p.RelationType == DefineEnum.RelationType.COMBINATION);

            // Deduplicates by library module ID, so a module used by several combinations yields
            // one group. When the same ID appears more than once, the name of the first
            // combination seen is the one kept.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (CombinationEntity entity1 in entities)
            {
                if (!dict.ContainsKey(entity1.LibCombinationID))
                {
                    dict.Add(entity1.LibCombinationID, entity1.LibCombinaName);
                }
            }
            foreach (var item in dict)
            {
                // A module with no node in the material index tree produces no rows at all.
                MaterialIndexTypeEntity parent = projectEntity.MaterialIndexType.FindDataByModuleId(item.Key);
                if (parent == null)
                {
                    continue;
                }
                List<MaterialIndexTypeEntity> entities1 = parent.GetChildrenEnumerator();
                // The row counter restarts for each module, so Number runs 1, 2, 3… inside each
                // group instead of across the whole table.
                int j = 0;
                foreach (MaterialIndexTypeEntity iEntity in entities1)
                {
                    DataRow row = ReportDataTable.NewRow();
                    row.SetField("Number", (j + 1).ToString());
                    row.SetField("MaterialName", iEntity.Name);
                    row.SetField("Unit", iEntity.Unit);
                    // These two named indices never show a difference value; their difference cell
                    // is always blank.
                    if (iEntity.Name == "基本风速" || iEntity.Name == "覆冰")
                    {
                        row.SetField("TypicalDiff", "");
                    }
                    else
                    {
                        // A zero difference is written as an empty cell rather than "0"; the same
                        // rule applies to the cost columns below.
                        row.SetField("TypicalDiff", iEntity.TypicalDiff == 0 ? "" : iEntity.TypicalDiff.ToString());
                    }
                    // The conductor and ground wire model rows hold text descriptions, so their
                    // typical and actual cells take the string values instead of the numeric
                    // costs.
                    if (iEntity.Name == "导线型号" || iEntity.Name == "地线型号")
                    {
                        row.SetField("TypicalCost", iEntity.TypicalString);
                        row.SetField("ActualCost", iEntity.RealString);
                    }
                    else
                    {
                        row.SetField("TypicalCost", iEntity.TypicalCost == 0 ? "" : iEntity.TypicalCost.ToString());
                        row.SetField("ActualCost", iEntity.RealCost == 0 ? "" : iEntity.RealCost.ToString());
                    }
                    // ModuleGuid is the field that AdjustReport groups on, and ModuleName feeds
                    // each group's title.
                    row.SetField("ModuleGuid", item.Key);
                    row.SetField("Reason", iEntity.Remark);
                    row.SetField("ModuleName", item.Value);
                    ReportDataTable.Rows.Add(row);
                    j += 1;
                }

            }


        }
        #region 设置Datatable的Column
        /// <summary>
        /// All nine columns are created as strings, which is why every value above is written as
        /// text.
        /// </summary>
        protected void SetDataTableColumns()
        {
            Type type = string.Empty.GetType();

            decimal tempValue = 0;
            Type decimalType = tempValue.GetType();

            AddColumn("Number", type);
            AddColumn("MaterialName", type);
            AddColumn("Unit", type);
            AddColumn("TypicalCost", type);
            AddColumn("ActualCost", type);
            AddColumn("TypicalDiff", type);
            AddColumn("Reason", type);
            AddColumn("ModuleGuid", type);
            AddColumn("ModuleName", type);
        }
        #endregion

        /// <summary>
        /// 写模板上的Memo控件,只要存在MemoField标记的都会在初始的时候被执行,初始化的时候不能动态改变里面的内容
        /// </summary>
        /// <param name="report"></param>
        public override void AdjustReport(grproLib.GridppReport report)
        {
            //添加公共字段    
            AddReportField(report, "ModuleGuid", grproLib.GRFieldType.grftString);
            AddReportField(report, "ModuleName", grproLib.GRFieldType.grftString);

            // Each group header shows the module name from the row plus the parenthesised terrain
            // text captured in BuildReportDataTable.
            AddGroupTitle(report, "[#ModuleName#] " + m_terrainFactorInfo, "ModuleGuid");

            Declaration = "备注：1、10kV架空线路实际工程造价（C）与典型造价（A）的差异超过20%的需填此表。\r\n2、混合线路6至8项指标值的填写原则为：分类统计、大档距归入角钢塔、小档距归入杆。（砼杆=砼杆数量/砼杆对应线路长度、钢管杆=钢管杆重量/钢管杆对应线路长度、角钢塔=角钢塔重量/角钢塔对应线路长度）。\t\t\t\t\t\r\n3、基础钢材含基础钢筋和地脚螺栓钢材。";
            AddDeclaration(report, 1, 0.6);

        }
    }
}
