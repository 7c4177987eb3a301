/*
 * Builds the design fee report from one DesignFeeEntity. It writes six fixed rows whose labels and
 * descriptions are literal and whose prices come from the entity. It then overwrites the fourth
 * row with a computed base price and its formula text, adds a blank separator row, and writes five
 * rows explaining how the rate was set. The rate rows include an interpolation formula string from
 * GetDesignRatioFormula. Prices pass through strings and are parsed back with ToDecimal when each
 * row is written.
 */
using System;
using System.Data;
using Model.FeeTableModel;
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using Business.CalculateFeeTable;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 设计费报表
    /// </summary>
    class DesignDetailReportEntity : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable();
            SetDataTableColumns();
            SetDataTableDataRows(projectEntity.DesignFee);
        }

        protected void SetDataTableColumns()
        {
            Type stringType = "".GetType();
            Type decimalType = ((decimal)0).GetType();

            AddColumn("Code", stringType);
            AddColumn("Name", stringType);
            AddColumn("Depict", stringType);
            AddColumn("Formula", stringType);
            AddColumn("Price", decimalType);

            AddColumn("Comment", stringType);//备注
        }

        protected void SetDataTableDataRows(DesignFeeEntity designFee)
        {
            // Each inner array holds Code, Name, Depict, Formula, price text and Comment, in that
            // order. Index 3 (收费基价) gets no price here because it is filled after the loop.
            string[][] rowvalues = new string[6][];
            rowvalues[0] = new string[6] { "1", "建安工程费", "建筑安装费+编制年价差", "", "", "" };
            rowvalues[1] = new string[6] { "2", "扣减计费额", "扣减建安工程费+扣减编制年价差", "", "", "箱变按照8000元一台计算设计费,需扣减箱变建筑和安装费用" };
            rowvalues[2] = new string[6] { "3", "计费额", "(建安工程费+编制年价差)-(扣减建安工程费+扣减编制年价差)", "", "", "" };
            rowvalues[3] = new string[6] { "4", "收费基价", "(计费额*设计费费率/100)*设计费系数", "", "", "采用标准设计或典型设计,设计费系数为:0.6" };
            rowvalues[4] = new string[6] { "5", "箱变设计费", "箱变设计费", "", "", "" };
            rowvalues[5] = new string[6] { "6", "设计费合计", "(计费额*设计费费率/100)*设计费系数+箱变设计费", "", "", "" };

            // Index 4 is the price slot of each inner array.
            var i = 4;
            rowvalues[0][i] = designFee.NoumenoDesignFee.ToString();
            rowvalues[1][i] = designFee.UserDefinedDesignFee.ToString();
            rowvalues[2][i] = designFee.TotalDesignFee.ToString();
            rowvalues[4][i] = designFee.DesignAdjustFee.ToString();
            rowvalues[5][i] = designFee.DesignTotalFee.ToString();

            foreach (string[] rowvalue in rowvalues)
            {
                System.Data.DataRow row = ReportDataTable.NewRow();
                row["Code"] = rowvalue[0];
                row["Name"] = rowvalue[1];
                row["Depict"] = rowvalue[2];
                row["Formula"] = rowvalue[3];
                row["Price"] = rowvalue[4].ToDecimal();
                row["Comment"] = rowvalue[5];
                ReportDataTable.Rows.Add(row);
            }
            //设计费公式
            ReportDataTable.Rows[3]["Price"] = designFee.TotalDesignFee * designFee.DesignRatio / 100 * designFee.DesignRatioModulus;
            ReportDataTable.Rows[3]["Formula"] = "(" + designFee.TotalDesignFee + "*" + designFee.DesignRatio + "/100)*" + designFee.DesignRatioModulus;
            //-----------------------------设计费费率计算
            DataRow blankRow = ReportDataTable.NewRow();
            // An empty separator row between the fee block and the rate-calculation block.
            ReportDataTable.Rows.Add(blankRow);

            rowvalues = new string[5][];
            rowvalues[0] = new string[6] { "", "其中设计费费率计算", "", "", "", "" };
            rowvalues[1] = new string[6] { "1", "建安工程费和设备购置费", "建安工程费+设备购置费+编制年价差", "", "", "" };
            rowvalues[2] = new string[6] { "2", "扣减设计费费率计费额", "扣减建安工程费+扣减设备购置费+扣减编制年价差", "", "", "箱变按照8000元一台计算设计费,需扣减箱变建筑、安装和设备费用" };
            rowvalues[3] = new string[6] { "3", "设计费费率取定基价", "(建安工程费+设备购置费+编制年价差)-(扣减建安工程费+扣减设备购置费+扣减编制年价差)", "", "", "" };
            rowvalues[4] = new string[6] { "4", "设计费费率8.00%", "内插法计算工程设计费费率", "", "", "" };

            rowvalues[1][i] = designFee.NoumenoRatioFee.ToString();
            rowvalues[2][i] = designFee.UserDefinedRatioFee.ToString();
            rowvalues[3][i] = designFee.TotalRatioFee.ToString();
            rowvalues[4][3] = GetDesignRatioFormula(designFee.TotalRatioFee, designFee.DesignRatio);
            // The label keeps the literal 8.00% unless the ratio is below 8, in which case it
            // shows the actual ratio; for example, 6.5 gives "设计费费率6.5%".
            if (designFee.DesignRatio < 8)
            {
                rowvalues[4][1] = "设计费费率" + designFee.DesignRatio + "%";
            }
            foreach (string[] rowvalue in rowvalues)
            {
                System.Data.DataRow row = ReportDataTable.NewRow();
                row["Code"] = rowvalue[0];
                row["Name"] = rowvalue[1];
                row["Depict"] = rowvalue[2];
                row["Formula"] = rowvalue[3];
                row["Price"] = rowvalue[4].ToDecimal();
                row["Comment"] = rowvalue[5];
                ReportDataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Returns only a text formula and computes nothing. Fees up to 200000 and above 10000000
        /// get fixed-rate labels, and each range between uses linear interpolation between its end
        /// rates. For example, 350000 gives "(6.5-8.0)*(350000-200000)/(500000-200000)+8.0", which
        /// evaluates to 7.25.
        /// </summary>
        private string GetDesignRatioFormula(decimal price,decimal ratio)
        {
            string rowvalues = "";
            if (price <= 200000)
            {
                rowvalues = "20万元及以下 设计费率 8.0%";
            }
            else if (price <= 500000)
            {
                rowvalues = "(6.5-8.0)*(" + price + "-200000)/(500000-200000)+8.0";
            }
            else if (price <= 1000000)
            {
                rowvalues = "(5.5-6.5)*(" + price + "-500000)/(1000000-500000)+6.5";
            }
            else if (price <= 3000000)
            {
                rowvalues = "(4.0-5.5)*(" + price + "-1000000)/(3000000-1000000)+5.5";
            }
            else if (price <= 10000000)
            {
                rowvalues = "(3.2-4.0)*(" + price + "-3000000)/(10000000-3000000)+4.0";
            }
            else
            {
                rowvalues = "1000万元及以上 设计费率 3.2%";
            }
            return rowvalues;
        }
    }
}
