using System.Data;
using System.Linq;
using Base.BaseInterface;
using Business.CalculateFeeTable;
using Business.StatisticProject;
using Model.FeeTableModel;
using Model.ProjectModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The statistics gathered from a calculated project for the project reports: per speciality fee rows, the summed
    /// fee table columns, the materials and the catalog parameters. Project parameters are read from the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class StatisticProjectTests
    {
        [Fact]
        public void TwoCatalogProjectStatisticsCollected()
        {
            ProjectEntity project = FeeCalculateTests.NewProject();
            FeeCalculateTests.BuildFeeTemplate(project, "JZ");
            CatalogEntity station = FeeCalculateTests.Chapter(project.BuildQuantityTable, "配电站（开关站）工程", SpecialityType.BUILD, "JZ", 1000, 500);
            CatalogEntity line = FeeCalculateTests.Chapter(project.InstallQuantityTable, "架空线路工程", SpecialityType.INSTALL, "JZ", 500, 0);
            project.OtherFeeTable.FeeEntity = new OtherFeeEntity();
            project.OtherFeeTable.FeeEntity.AddChild(new OtherFeeEntity { Code = "1", Name = "工程设计费", Formula = "100", Rate = 100 });
            project.TotalFeeTrenderTable.FeeEntity = new OtherFeeEntity();
            project.CalcList.AddRange(new ICalculate[] { new CollectFeeCalculate(project), new OtherFeeCalculate(project) });
            project.CalculateProject();

            CollectBaseData data = new CollectBaseData();
            Assert.True(data.CollectData(project));

            // One row a speciality, install first: 临时设施费 and 税金 from each table's own fee rows.
            DataTable specialities = data.SumSubProjectTotalPrice;
            Assert.Equal(new[] { 44.15m, 88.30m }, specialities.Rows.Cast<DataRow>().Select(r => (decimal)r["TEMPORARY_MEASURE"]));
            Assert.Equal(new[] { 48.97m, 187.95m }, specialities.Rows.Cast<DataRow>().Select(r => (decimal)r["TAX"]));
            // The fee table's rows become columns holding the sum over every last catalog.
            DataRow fund = data.ProjectFund.Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { 2500m, 132.45m, 236.92m, 2869.37m }, new[] { "直接费", "临时设施费", "税金", "合计" }.Select(c => (decimal)fund[c]));
            Assert.Equal("取费表.合计", data.ProjectFund.Columns["合计"].Caption);

            DataRow cost = data.SumSingleProjectCost.Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { station.TotalPrice, line.TotalPrice }, new[] { (decimal)cost["BUILD_FUND"], (decimal)cost["INSTALL_FUND"] });
            Assert.Equal(100m, (decimal)data.SumOtherPrice.Rows[0]["PROJECT_DESIGN"]);
            // The same material at another price stays a row of its own, cheapest first.
            Assert.Equal(new object[] { "CL001", 2m, 0m, "CL001", 2m, 500m }, data.SumMaterial.Rows.Cast<DataRow>().SelectMany(r => new[] { r["ITEM_CODE"], r["AMOUNT"], r["MATERIAL"] }));

            // Each speciality's catalog is found by its name under the building and install tables.
            DataRow catalogs = data.CatalogParameter.Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { 2276.25m, 593.12m, 1000m, 0m }, new[] { "配电.建筑工程费", "架空.安装工程费", "配电.乙供主材费", "电缆.安装工程费" }.Select(c => (decimal)catalogs[c]));
            Assert.Equal(1, (int)catalogs["PROJECT_ID"]);
        }
    }
}
