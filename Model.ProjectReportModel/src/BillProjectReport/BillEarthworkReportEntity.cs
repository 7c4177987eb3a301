/*
 * Builds the earthwork volume report. It gathers earthwork items from the project root and from
 * every bill, then writes one row per soil-percent entry of each item and a final totals row. The
 * base amount and its total go into one of three depth bands. BuildReportDataTable creates the
 * table, adds the columns, then fills the rows in that order, because rows are written by column
 * name. m_totalPriceAll is reset and summed only during the row build. AdjustReport then groups
 * the Grid++ detail grid by EARTHWORK_ID, so each item's amount is shown once beside its soil
 * rows.
 */
using System;
using System.Data;
using Base.BaseData;
using Model.ProjectModel;
using System.Collections.Generic;
using UI.Project.CommonForm;
using grproLib;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 运-方量计算书报表
    /// </summary>
    class BillEarthworkReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Running sum of the TOTAL cell of every detail row. It is reset at the start of
        /// SetDataTableDataRows and written into the totals row.
        /// </summary>
        private decimal m_totalPriceAll = 0;

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            List<EarthWorkEntity> earthworkListAll = GetProjectEarthWorkList(projectEntity);
            // Columns must exist before SetDataTableDataRows runs, because every cell is assigned
            // by column name on rows created from this schema.
            SetDataTableColumns();
            SetDataTableDataRows(earthworkListAll);
        }

        protected void SetDataTableColumns()
        {
            Type stringType = "".GetType();
            Type decimalType = ((decimal)0).GetType();

            AddColumn("EARTHWORK_ID", stringType);
            AddColumn("FOUNDATION_TYPE", stringType);
            AddColumn("TERRENE", stringType);
            AddColumn("FORMULAE_NAME", stringType);
            AddColumn("LENGTH", decimalType);
            AddColumn("WIDTH", decimalType);
            AddColumn("DEPTH", decimalType);
            AddColumn("EARTHWORK_AMOUNT", stringType);
            AddColumn("AMOUNT", decimalType);
            AddColumn("SOIL_PERCENT", decimalType);
            AddColumn("DEPTH2_AMOUNT", decimalType);
            AddColumn("DEPTH2_TOTAL", decimalType);
            AddColumn("DEPTH3_AMOUNT", decimalType);
            AddColumn("DEPTH3_TOTAL", decimalType);
            AddColumn("DEPTH3UP_AMOUNT", decimalType);
            AddColumn("DEPTH3UP_TOTAL", decimalType);
            AddColumn("TOTAL", decimalType);
            AddColumn("Remark", stringType, "备注");

        }

        /// <summary>
        /// Root children come first, then each bill's earthwork list in the order GetAllBill(true)
        /// returns the bills. Derived reports override this to change the sources.
        /// </summary>
        public virtual List<EarthWorkEntity> GetProjectEarthWorkList(ProjectEntity projectEntity)
        {
            List<EarthWorkEntity> allEarthWork = new List<EarthWorkEntity>();
            allEarthWork.AddRange(projectEntity.EarthWorkEntityRoot.Children);
            foreach (BillEntity curItem in projectEntity.GetAllBill(true))
            {
                allEarthWork.AddRange(curItem.EarthWorkList);
            }
            return allEarthWork;
        }
        /// <summary>
        /// Looks at the project root children and at bill earthwork, as the row build does.
        /// </summary>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Returns false as soon as one source has an entry. It returns true only when the root
            // children and every bill's earthwork list are empty. These are the same sources the
            // base GetProjectEarthWorkList reads.
            if (projectEntity.EarthWorkEntityRoot.Children.Count != 0)
            {
                return false;
            }
            foreach (BillEntity curItem in projectEntity.GetAllBill(true))
            {
                if (curItem.EarthWorkList.Count != 0)
                {
                    return false;
                }
            }
            return true;
        }

        protected void SetDataTableDataRows(List<EarthWorkEntity> earthWorkList)
        {
            if (null == earthWorkList)
            {
                return;
            }

            // The reset keeps a second build on the same instance from adding to the previous
            // grand total.
            m_totalPriceAll = 0;
         
            DataRow row = null;
            HoleVariable hv;
           
            foreach (EarthWorkEntity item in earthWorkList)
            { 
                // Each soil-percent entry becomes its own row, so an item with an empty
                // SoilPercentList contributes no rows.
                foreach (SoilPercent sp in item.SoilPercentList)
                {
                    row = ReportDataTable.NewRow();
                    row["EARTHWORK_ID"] = item.StorageGuid;
                    row["FOUNDATION_TYPE"] = item.Holetype;
                    row["TERRENE"] = sp.Name;
                    row["FORMULAE_NAME"] = item.Name;
                    row["Remark"] = item.Remark;
                    // Length and width are looked up by hole-variable name, and Find takes the
                    // first match. When no variable has that name, the cell stays DBNull.
                    hv = item.HoleVariableList.Find(delegate(HoleVariable p) { return p.Name == "长(m)"; });
                    if (null != hv)
                    {
                        row["LENGTH"] = hv.Value;
                    }
                    hv = item.HoleVariableList.Find(delegate(HoleVariable p) { return p.Name == "宽(m)"; });
                    if (null != hv)
                    {
                        row["WIDTH"] = hv.Value;
                    }
                    
                    row["DEPTH"] = item.HoleDepth;
                    row["EARTHWORK_AMOUNT"] = sp.SingleEarthDepth;
                    row["AMOUNT"] = item.Amount;
                    row["SOIL_PERCENT"] = sp.Percent;

                    // The item amount is scaled by the soil share and then multiplied by the
                    // per-soil depth. For example, Amount 10 with Percent 40 gives 4, and
                    // SingleEarthDepth 2.5 then gives a row total of 10.
                    decimal singleThickness = item.Amount * sp.Percent / 100;
                    decimal singleTotoal = sp.SingleEarthDepth * singleThickness;
                    // Depth bands: 2 or less fills the DEPTH2 pair, above 2 up to 3 fills the
                    // DEPTH3 pair, and above 3 fills the DEPTH3UP pair. A hole depth of 2.5
                    // therefore lands in DEPTH3; the other band cells stay DBNull.
                    if (item.HoleDepth <= 2)
                    {
                        row["DEPTH2_AMOUNT"] = singleThickness;
                        row["DEPTH2_TOTAL"] = singleTotoal;
                    }
                    else if (item.HoleDepth <= 3)
                    {
                        row["DEPTH3_AMOUNT"] = singleThickness;
                        row["DEPTH3_TOTAL"] = singleTotoal;
                    }
                    else if (item.HoleDepth > 3)
                    {
                        row["DEPTH3UP_AMOUNT"] = singleThickness;
                        row["DEPTH3UP_TOTAL"] = singleTotoal;
                    }
                    // TOTAL is set for every row whatever its band, so the grand total covers all
                    // bands.
                    row["TOTAL"] = singleTotoal;
                    m_totalPriceAll += singleTotoal;
                    ReportDataTable.Rows.Add(row);
                }
            }
            //最后添加合计行
            DataRow totalRow = ReportDataTable.NewRow();
            // The totals row is added even when the list is empty (but not when it is null), and
            // only its name and TOTAL cells are filled.
            totalRow["FORMULAE_NAME"] = "合计";
            totalRow["TOTAL"] = m_totalPriceAll;
            ReportDataTable.Rows.Add(totalRow);
        }
        /// <summary>
        /// Grid++ columns are indexed from 1. Titles map to column names, and a repeated title is
        /// stored under the title plus its column index, so "数量" seen at columns 2 and 5 yields
        /// keys "数量" and "数量5".
        /// </summary>
        public override void AdjustReport(GridppReport report)
        {
            //先处理字段名
            Dictionary<string, string> fieldsName = new Dictionary<string, string>();
            for (int i = 1; i <= report.DetailGrid.Columns.Count; i++)
            {
                if (fieldsName.ContainsKey(report.DetailGrid.Columns[i].TitleCell.Text))
                {
                    fieldsName[report.DetailGrid.Columns[i].TitleCell.Text + i.ToString()] = report.DetailGrid.Columns[i].Name;
                }
                else
                {
                    fieldsName[report.DetailGrid.Columns[i].TitleCell.Text] = report.DetailGrid.Columns[i].Name;
                }  
                
            }
            //添加字段
            if (fieldsName.ContainsKey("数量"))
            {
                int id;
                // An index of 0 or below is treated as field not present. If the field already
                // exists the method returns early, so repeated calls do not add a second group.
                if (report.DetailGrid.Recordset.Fields.IndexByName("EARTHWORK_ID") <= 0)
                {
                    report.DetailGrid.Recordset.AddField("EARTHWORK_ID", grproLib.GRFieldType.grftString);
                    id = report.DetailGrid.Recordset.Fields.IndexByName("EARTHWORK_ID");
                    report.DetailGrid.Recordset.Fields[id].DBFieldName = "EARTHWORK_ID";
                }
                else
                {
                    return;
                }
                
                // Grouping on EARTHWORK_ID merges the consecutive soil rows of one item. The
                // header occupies the "数量" column and prints AMOUNT once, vertically centred, and
                // the footer height of 0 hides the group footer.
                IGRGroup group = (IGRGroup)report.DetailGrid.Groups.Add();
                IGRGroupHeader groupHeader = (IGRGroupHeader)group.Header;
                groupHeader.OccupyColumn = true;
                groupHeader.OccupiedColumns = fieldsName["数量"];

                group.ByFields = "EARTHWORK_ID";
                IGRStaticBox group_header_box = groupHeader.Controls.Add(GRControlType.grctStaticBox).AsStaticBox;
                group_header_box.Text = "[#AMOUNT#]";
                group_header_box.AlignColumn = fieldsName["数量"];
                group_header_box.TextAlign = GRTextAlign.grtaMiddleCenter;
                group_header_box.Height = groupHeader.Height;
                groupHeader.VAlign = GROCGroupHeaderVAlign.grbaMiddle;

                group.Footer.Height = 0;              
            }   
        }
    }
}
