/*
 * Writes a project's material inventory and total budget rows into tables and workbooks, then
 * reads them back. MaterialProject builds a small quantity tree, and MaterialInventory turns it
 * into a DataTable. ExcelUtil then writes or reads a workbook according to string settings held in
 * a DictionaryExtend keyed by ExcelUtil's constants. One test opens the written workbook with NPOI
 * directly. Each test instance works in its own temporary folder, which Dispose deletes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Base.BaseSetting;
using ExportTool;
using Model.FeeTableModel;
using Model.ProjectModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The material inventory and total budget exports (ExportTool): a project's materials and equipment written through the
    /// shipped template as the material analysis screen writes them, and read back; the budget rows and their codes.
    /// ExcelUtil logs through PopMessage, so these run with the other tests of the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ExportToolTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ExportToolTests_" + Guid.NewGuid().ToString("N"));

        public ExportToolTests() { Directory.CreateDirectory(m_dir); }

        public void Dispose() { Directory.Delete(m_dir, true); }

        /// <summary>
        /// Creates the entity for the given QuantityType through QuantityFactory and casts it to T,
        /// so a T that does not match the type yields null and fails at the first assignment. Code,
        /// a name made of the code plus 名称, unit and amount are always set; price and provider are
        /// set only for materials and equipment. Returning the child lets calls nest, as the bill
        /// below does.
        /// </summary>
        private static T Add<T>(QuantityBaseEntity parent, QuantityType type, string code, decimal amount, decimal price, string provider = "乙供") where T : QuantityBaseEntity
        {
            T qty = QuantityFactory.GetInstance(type, parent.Project) as T;
            qty.Code = code;
            qty.Name = code + "名称";
            qty.Unit = "个";
            qty.Amount = amount;
            if (qty is MaterialEntity) { (qty as MaterialEntity).MatMarketPrice = price; (qty as MaterialEntity).Provider = provider; }
            if (qty is EquipmentEntity) { (qty as EquipmentEntity).EquMarketPrice = price; (qty as EquipmentEntity).Provider = provider; }
            parent.AddChild(qty);
            return qty;
        }

        /// <summary>The same material in the building and the installation table, a material of quantity 0 and an equipment.</summary>
        private static ProjectEntity MaterialProject()
        {
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.ProjectPropertyInfo.ProjectName = "10kV线路";
            CatalogEntity build = Add<CatalogEntity>(project.BuildQuantityTable, QuantityType.CATALOG, "1", 0, 0);
            // CL001 appears twice as 甲供 at 100: amount 15 under a bill in the building table, and
            // amount 5 directly in the installation table. The inventory merges the two into one
            // row of 20.
            Add<MaterialEntity>(Add<BillEntity>(build, QuantityType.BILL, "B1", 1, 0), QuantityType.MATERIAL, "CL001", 15, 100, "甲供");
            Add<MaterialEntity>(build, QuantityType.MATERIAL, "CL002", 0, 50);
            Add<MaterialEntity>(project.InstallQuantityTable, QuantityType.MATERIAL, "CL001", 5, 100, "甲供");
            Add<EquipmentEntity>(project.InstallQuantityTable, QuantityType.EQUIPMENT, "SB001", 2, 300);
            return project;
        }

        [Fact]
        public void MaterialInventoryWrittenThroughTheShippedTemplateReadsBack()
        {
            string output = Path.Combine(m_dir, "材料清册.xls");
            // With QuantityType.ALL and 全部, the table keeps the rows of both suppliers, as the
            // read-back shows.
            DataTable table = new MaterialInventory(MaterialProject()).GetMaterialInventory(QuantityType.ALL, "全部");

            // As UserControlMaterialAnalysis exports a distribution project's inventory.
            DictionaryExtend<string, string> write = new DictionaryExtend<string, string>();
            write[ExcelUtil.SHEET_NAME_KEY] = "材料清册导入模板";
            // Data is written from row 3, while the read below starts one row higher, so the
            // template's header row at row 2 comes back as the column names.
            write[ExcelUtil.BEGIN_ROW_KEY] = "3";
            write[ExcelUtil.SOURCE_FILE_KEY] = UiDriver.Shipped("模板库", "Excel导出模板", "配网", "材料清册导出模板.xls");
            write[ExcelUtil.TITLE_NAME_KEY] = "10kV线路_材料清册";
            write[ExcelUtil.DESTINATION_FILE_KEY] = output;
            write[ExcelUtil.BEGIN_COL_KEY] = "0";
            // The dictionary holds strings, so the flag goes in as the text of a bool.
            write[ExcelUtil.SET_STYLE_KEY] = true.ToString();
            Assert.True(ExcelUtil.FillDataTableToExcel(table, write));

            DictionaryExtend<string, string> read = new DictionaryExtend<string, string>();
            read[ExcelUtil.SOURCE_FILE_KEY] = output;
            read[ExcelUtil.SHEET_NAME_KEY] = "材料清册导入模板";
            read[ExcelUtil.BEGIN_ROW_KEY] = "2";
            // Rows 2 to 4 inclusive: the header row and the two data rows.
            read[ExcelUtil.END_ROW_KEY] = "4";
            read[ExcelUtil.BEGIN_COL_KEY] = "0";
            read[ExcelUtil.END_COL_KEY] = "-1";
            DataTable back = ExcelUtil.GetDataTableFromExcel(read);

            // Equipment first, then the two CL001 lines as one row of 20; the material of quantity 0 is left out.
            Assert.Equal(new[] { "序号", "编制依据", "物资编码", "物资名称", "规格型号", "规范", "概算单价", "单位", "需求数量", "备注" },
                back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // 序号 numbers the rows from 1, and 设备 or 材料 in the 规范 column tells the two kinds apart.
            Assert.Equal(new[] { "1||SB001|SB001名称||设备|300|个|2|", "2||CL001|CL001名称||材料|100|个|20|" },
                back.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        [Fact]
        public void TheInventoryOfTheExportButtonIsTheSheetTheWorkbookOpensOn()
        {
            string output = Path.Combine(m_dir, "材料清册.xls");
            MaterialInventory inventory = new MaterialInventory(MaterialProject());
            // As UserControlMaterialAnalysis.exportMaterialInventory (主辅分析 ▸ 导出) writes it.
            DictionaryExtend<string, string> write = new DictionaryExtend<string, string>();
            // The same template is written here under its 材料清册 sheet instead of the import
            // template sheet. The check below expects that sheet to be at index 0 and selected.
            write[ExcelUtil.SHEET_NAME_KEY] = "材料清册";
            write[ExcelUtil.BEGIN_ROW_KEY] = "3";
            write[ExcelUtil.SOURCE_FILE_KEY] = UiDriver.Shipped("模板库", "Excel导出模板", "配网", "材料清册导出模板.xls");
            write[ExcelUtil.TITLE_NAME_KEY] = "10kV线路_材料清册";
            write[ExcelUtil.DESTINATION_FILE_KEY] = output;
            write[ExcelUtil.BEGIN_COL_KEY] = "0";
            write[ExcelUtil.SET_STYLE_KEY] = true.ToString();
            // Only materials are requested this time, so no equipment row comes before CL001.
            Assert.True(ExcelUtil.FillDataTableToExcel(inventory.DecorateMaterialInventory(inventory.GetMaterialInventory(QuantityType.MATERIAL, "全部")), write));

            using (FileStream file = File.OpenRead(output))
            {
                // NPOI reads the .xls directly, without ExcelUtil, to see which sheet the workbook
                // is saved on.
                NPOI.SS.UserModel.ISheet shown = new NPOI.HSSF.UserModel.HSSFWorkbook(file).GetSheetAt(0);
                Assert.True(shown.IsSelected);
                // Row 3 is the first data row written and column 2 is 物资编码, so finding CL001 there
                // shows the first material landed where the export put it.
                Assert.Equal(new[] { "材料清册", "CL001" }, new[] { shown.SheetName, shown.GetRow(3).GetCell(2).StringCellValue });
            }
        }

        [Fact]
        public void ANumericHeaderCellNamesItsColumnOnImport()
        {
            string input = Path.Combine(m_dir, "Book2.xls");
            // The workbook is built in code so that one header cell can hold a number, 2023, next
            // to a text header.
            NPOI.HSSF.UserModel.HSSFWorkbook book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = book.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("章节");
            sheet.GetRow(0).CreateCell(1).SetCellValue(2023);
            sheet.CreateRow(1).CreateCell(0).SetCellValue("1.1");
            sheet.GetRow(1).CreateCell(1).SetCellValue("说明");
            using (FileStream file = File.Create(input)) book.Write(file);

            // As UserControlRationLib reads its chapter remarks: the first row names the columns.
            DictionaryExtend<string, string> read = new DictionaryExtend<string, string>();
            read[ExcelUtil.SOURCE_FILE_KEY] = input;
            read[ExcelUtil.SHEET_NAME_KEY] = "Sheet1";
            // Rows 0 to 1 inclusive: the header row and the single data row.
            read[ExcelUtil.BEGIN_ROW_KEY] = "0";
            read[ExcelUtil.END_ROW_KEY] = "1";
            read[ExcelUtil.BEGIN_COL_KEY] = "0";
            read[ExcelUtil.END_COL_KEY] = "-1";
            DataTable back = ExcelUtil.GetDataTableFromExcel(read);

            // The numeric header cell comes back as the column name 2023, in text form.
            Assert.Equal(new[] { "章节", "2023" }, back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("1.1|说明", string.Join("|", back.Rows[0].ItemArray));
        }

        [Fact]
        public void InventoryFiltersBySupplierAndMarksSupplyAInTheProviderField()
        {
            MaterialInventory inventory = new MaterialInventory(MaterialProject());
            // Filtering by 甲供 keeps only CL001, because SB001 and CL002 carry the default 乙供.
            Assert.Equal(new[] { "CL001" }, inventory.GetMaterialInventory(QuantityType.ALL, "甲供").Rows.Cast<DataRow>().Select(r => r["物资编码"]));
            // An empty supplier keeps both suppliers' rows. In the named column, the 甲供 material's
            // name gets (甲) appended. CL002, with quantity 0, is still left out, and the 供应方
            // column is dropped.
            DataTable marked = inventory.GetMaterialInventory(QuantityType.ALL, "", false, "物资名称");
            Assert.Equal(new[] { "SB001名称", "CL001名称(甲)" }, marked.Rows.Cast<DataRow>().Select(r => r["物资名称"]));
            Assert.False(marked.Columns.Contains("供应方"));
        }

        [Fact]
        public void TotalBudgetRowsAreCodedByLevelUnderTheirTotal()
        {
            ProjectEntity project = new ProjectEntity(null);
            // The installation table of 100 holds A of 60 (which holds A1 of 60), B with no price
            // set, and C of 40.
            CatalogEntity install = project.InstallQuantityTable;
            install.Name = "整个工程";
            install.TypeName = "安装";
            install.TotalPrice = 100;
            CatalogEntity a = Add<CatalogEntity>(install, QuantityType.CATALOG, "A", 0, 0);
            a.Name = "A"; a.TotalPrice = 60;
            CatalogEntity a1 = Add<CatalogEntity>(a, QuantityType.CATALOG, "A1", 0, 0);
            a1.Name = "A1"; a1.TotalPrice = 60;
            Add<CatalogEntity>(install, QuantityType.CATALOG, "B", 0, 0).Name = "B";
            CatalogEntity c = Add<CatalogEntity>(install, QuantityType.CATALOG, "C", 0, 0);
            c.Name = "C"; c.TotalPrice = 40;

            DataTable budget = ImpMainTotalBudget.CreateDataTable();
            // The first two rows are the 建安综合费 total and 安装工程, both 100. Each level below adds a
            // hyphen and a number to its parent's code.
            new ImpMainTotalBudget(project).FillRecord(budget, ImpMainTotalBudget.ExportType.SUBSE_FEE);
            // B has no price: it and its branch are left out.
            Assert.Equal(new[] { "1|建安综合费|100", "1-1|安装工程|100", "1-1-1|A|60", "1-1-1-1|A1|60", "1-1-2|C|40" },
                budget.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1] + "|" + r[2]));
            Assert.False(budget.Columns.Contains("分部序号"));

            // The other fees: the children of the first fee named 其他费用, numbered from 1 without a total row.
            OtherFeeEntity root = new OtherFeeEntity();
            // The row of 15 holds 建设场地征用费 of 10, which holds 土地征用费 of 4, plus 项目管理费 of 5. The
            // row's name carries a prefix before 其他费用, so the match is not on the whole name.
            OtherFeeEntity other = Fee(root, "一、其他费用", 15);
            Fee(Fee(other, "建设场地征用费", 10), "土地征用费", 4);
            Fee(other, "项目管理费", 5);
            project.OtherFeeTable = new FeeTableTemplate<OtherFeeEntity> { FeeEntity = root };
            DataTable fees = ImpMainTotalBudget.CreateDataTable();
            new ImpMainTotalBudget(project).FillRecord(fees, ImpMainTotalBudget.ExportType.OTHER_FEE);
            // Each row shows its own Totalprice as it was set: 建设场地征用费 stays 10 beside its child
            // of 4, and the parent's 15 is not written.
            Assert.Equal(new[] { "1|建设场地征用费|10", "1-1|土地征用费|4", "2|项目管理费|5" },
                fees.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1] + "|" + r[2]));
        }

        /// <summary>
        /// Sets Totalprice directly, since no calculator runs on these fees.
        /// </summary>
        private static OtherFeeEntity Fee(OtherFeeEntity parent, string name, decimal total)
        {
            OtherFeeEntity fee = new OtherFeeEntity { Name = name, Totalprice = total };
            parent.AddChild(fee);
            return fee;
        }
    }
}
