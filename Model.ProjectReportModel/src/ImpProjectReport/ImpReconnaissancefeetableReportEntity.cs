/*
 * Builds a survey fee detail report from the project's SurveyFee4ImpMain. Each DetailData is one
 * row, with rate, base price and total cells for the primary-design and work-design parts plus an
 * overall fee. The report entity sets up its table once from the DetailData type. Each build then
 * clears the old rows and appends a fixed sequence: a base price row, one row per survey
 * coefficient, then four summary rows, numbered consecutively from 1.
 */
using Base.BaseData;
using Model.FeeTableModel;
using Model.ProjectModel;
using System.Data;
using System.Data.Common;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// One report row. Any field a builder doesn't set keeps the zero or empty default from the
    /// constructor, so unused cells show 0 or blank.
    /// </summary>
    class DetailData
    {
        string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        decimal primaryRate;
        public decimal PrimaryRate
        {
            get { return primaryRate; }
            set { primaryRate = value; }
        }

        decimal primaryDesign;
        public decimal PrimaryDesign
        {
            get { return primaryDesign; }
            set { primaryDesign = value; }
        }

        decimal primaryTotal;
        public decimal PrimaryTotal
        {
            get { return primaryTotal; }
            set { primaryTotal = value; }
        }

        decimal workRate;
        public decimal WorkRate
        {
            get { return workRate; }
            set { workRate = value; }
        }

        decimal workDesign;
        public decimal WorkDesign
        {
            get { return workDesign; }
            set { workDesign = value; }
        }

        decimal workTotal;
        public decimal WorkTotal
        {
            get { return workTotal; }
            set { workTotal = value; }
        }

        decimal totalFee;
        public decimal TotalFee
        {
            get { return totalFee; }
            set { totalFee = value; }
        }

        public DetailData()
        {
            this.WorkDesign = 0;
            this.PrimaryDesign = 0;
            this.PrimaryRate = 0;
            this.PrimaryTotal = 0;
            this.WorkRate = 0;
            this.WorkDesign = 0;
            this.WorkTotal = 0;
            this.TotalFee = 0;
            Name = "";
            Code = "";
        }
    }

    class ImpReconnaissanceDetailReportEntity:ProjectReportBaseEntity
    {
        /// <summary>
        /// The table's layout comes from DetailData through AddDataTableName, done once here, so
        /// BuildReportDataTable only replaces rows and never redefines columns.
        /// </summary>
        public ImpReconnaissanceDetailReportEntity()
        {
            ReportDataTable = new DataTable(Code);
             AddDataTableName(typeof(DetailData));
        }

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // Clear drops the rows from any earlier build but keeps the columns, so repeated
            // builds don't pile up rows.
            ReportDataTable.Clear();
            SetDataTableDataRows(projectEntity);
        }
        private void SetDataTableDataRows(ProjectEntity projectEntity)
        {
            // num is the running row code. With three coefficients the codes are 1 for the base
            // price, 2–4 for the coefficients, and 5 to 8 for the four summary rows.
            int num = 1;
            this.AddBaseFee(projectEntity, num);
            num++;
            foreach (SurveyCoefficientEntity entity in projectEntity.SurveyFee4ImpMain.CoefficientEntityList)
            {
                DetailData data = new DetailData();
                data.Code = num.ToString();
                num++;
                data.Name = entity.Name;
                // A coefficient's rate goes in the primary column, the work column, both or
                // neither, according to its two flags. Its base price and total cells stay zero.
                data.PrimaryRate = entity.IsPrimaryDesign ? entity.Rate : 0M;
                data.WorkRate = entity.IsWorkDesign ? entity.Rate : 0M;
                this.AddValue(data);
            }
            this.AddProjectTotalFee(projectEntity, num);
            num++;
            this.AddSubtotal(projectEntity, num);
            num++;
            this.AddPrepareFee(projectEntity, num);
            num++;
            this.AddTotalFee(projectEntity, num);
            
        }
        /// <summary>
        /// Only TotalFee is filled, taken directly from SurveyFee4ImpMain rather than summed from
        /// earlier rows.
        /// </summary>
        private void AddTotalFee(ProjectEntity projectEntity, int index)
        {
            DetailData data = new DetailData();
            data.Code = index.ToString();
            data.Name = "勘察费合计";
            data.TotalFee = projectEntity.SurveyFee4ImpMain.TotalFee;
            AddValue(data);
        }
        /// <summary>
        /// Fills only the work columns: the ready rate, the work design fee as its base, and the
        /// resulting ready fee.
        /// </summary>
        private void AddPrepareFee(ProjectEntity projectEntity, int index)
        {
            DetailData data = new DetailData();
            data.Code = index.ToString();
            data.Name = "电力工程勘察作业准备费";
            data.WorkRate = projectEntity.SurveyFee4ImpMain.ReadyRate;
            data.WorkDesign = projectEntity.SurveyFee4ImpMain.WorkDesignFee;
            data.WorkTotal = projectEntity.SurveyFee4ImpMain.ReadyFee;
            AddValue(data);
        }
        /// <summary>
        /// Carries the two design fees into their total columns and PartFee as the overall figure;
        /// no rates are set.
        /// </summary>
        private void AddSubtotal(ProjectEntity projectEntity, int index)
        {
            DetailData data = new DetailData();
            data.Code = index.ToString();
            data.Name = "勘察费小计";
            data.PrimaryTotal = projectEntity.SurveyFee4ImpMain.PrimaryDesignFee;
            data.WorkTotal = projectEntity.SurveyFee4ImpMain.WorkDesignFee;
            data.TotalFee = projectEntity.SurveyFee4ImpMain.PartFee;
            AddValue(data);
        }
        /// <summary>
        /// Fills rate, base price and fee for both design parts; TotalFee stays zero on this row.
        /// </summary>
        private void AddProjectTotalFee(ProjectEntity projectEntity, int index)
        {
            DetailData data = new DetailData();
            data.Code = index.ToString();
            data.Name = "工程勘察收费基准价";
            data.PrimaryRate = projectEntity.SurveyFee4ImpMain.PrimaryDesignRate;
            data.PrimaryDesign = projectEntity.SurveyFee4ImpMain.PrimaryDesignBasePrice;
            data.PrimaryTotal = projectEntity.SurveyFee4ImpMain.PrimaryDesignFee;

            data.WorkRate = projectEntity.SurveyFee4ImpMain.WorkDesignRate;
            data.WorkTotal = projectEntity.SurveyFee4ImpMain.WorkDesignFee;
            data.WorkDesign  = projectEntity.SurveyFee4ImpMain.WorkDesignBasePrice;
           
            
            AddValue(data);
        }
        /// <summary>
        /// Only the two base prices are filled; rates and totals stay zero.
        /// </summary>
        private void AddBaseFee(ProjectEntity projectEntity, int index)
        {
            DetailData data = new DetailData();
            data.Code = index.ToString();
            data.Name = "工程勘察收费基价";
            data.PrimaryDesign = projectEntity.SurveyFee4ImpMain.PrimaryDesignBasePrice;
            data.WorkDesign = projectEntity.SurveyFee4ImpMain.WorkDesignBasePrice;
            AddValue(data);
        }
    }
}
