/*
 * Builds the "主要材料价格明细表" sheet as a SheetInfo that pairs the sheet name with a DataTable of nine
 * string columns. The table is made in three fixed steps: create the columns, add a header row
 * that repeats the column labels as ordinary data, then append rows. Rows come from a temporary
 * catalog that holds the project's build and install quantity tables, so one material query and
 * one equipment query cover both. Material rows are written first and equipment rows after them,
 * both through the same column layout.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;
using Base.BaseSetting;
using UI.Project.CommonForm;

namespace UI.Project.ExportExcelForGZ
{
    public class ExportMaterialToExcel
    {
        /// <summary>
        /// The column name constants serve as DataTable column keys. Every cell assignment looks up
        /// its column by these same fields.
        /// </summary>
        public static string ITEM_CODE_COLUMN = "材料编码";
        public static string ITEM_NAME_COLUMN = "材料名称";
        public static string UINT_COLUMN = "计量单位";
        public static string AMOUNT_COLUMN = "工程量";
        public static string MATERIAL_FEE_COLUMN = "材料费";
        public static string COST_TYPE_COLUMN = "供给方";
        public static string TOTAL_PRICE_COLUMN = "总价";
        public static string WASTAGE_RATE_COLUMN = "损耗率(%)";
        public static string WEIGHT_COLUMN = "单重";



        /// <summary>
        /// Builds a fresh table on each call. Nothing is cached between calls.
        /// </summary>
        public static SheetInfo GetSheetInfo(ProjectEntity project)
        {
            SheetInfo sheetInfo = new SheetInfo
            {
                sheelName = "主要材料价格明细表",
                source = GetMaterialDataTable(project),
            };

            return sheetInfo;
        }

        private static DataTable GetMaterialDataTable(ProjectEntity project)
        {
            DataTable dataTable = CreateDataTable();

            // The header row must come after column creation, because NewRow needs the columns,
            // and before filling, so that it sits at row index 0 ahead of all data.
            AddMaterialDataTableHeadRow(dataTable);

            FillDataTable(ref dataTable, project);

            return dataTable;
        }

        /// <summary>
        /// The header cells are literal copies of the constants. Renaming a constant renames the
        /// column, but the label shown in this row stays the same until it is edited here too.
        /// </summary>
        private static void AddMaterialDataTableHeadRow(DataTable dataTable)
        {
            DataRow dataRow = dataTable.NewRow();
            dataRow[ITEM_CODE_COLUMN] = "材料编码";
            dataRow[ITEM_NAME_COLUMN] = "材料名称";
            dataRow[UINT_COLUMN] = "计量单位";
            dataRow[AMOUNT_COLUMN] = "工程量";
            dataRow[MATERIAL_FEE_COLUMN] = "材料费";
            dataRow[COST_TYPE_COLUMN] = "供给方";
            dataRow[TOTAL_PRICE_COLUMN] = "总价";
            dataRow[WASTAGE_RATE_COLUMN] = "损耗率(%)";
            dataRow[WEIGHT_COLUMN] = "单重";
            dataTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// Every column is typed string, so numeric entity values are stored as their ToString
        /// text.
        /// </summary>
        private static DataTable CreateDataTable()
        {
            DataTable table = new DataTable()
            {
                Columns = { 
                    { ITEM_CODE_COLUMN, typeof (string) },
                    { ITEM_NAME_COLUMN, typeof(string)},
                    { UINT_COLUMN, typeof (string) },
                    { AMOUNT_COLUMN, typeof(string)},
                    { MATERIAL_FEE_COLUMN, typeof (string) },
                    { COST_TYPE_COLUMN, typeof (string) },
                    { TOTAL_PRICE_COLUMN, typeof(string)},
                    { WASTAGE_RATE_COLUMN, typeof(string)},
                    { WEIGHT_COLUMN, typeof(string)},
                },
            };

            

            return table;
        }

        /// <summary>
        /// Adds one row per material in list order. The provider cell becomes "甲供材料" only when
        /// Provider equals exactly "甲供". Any other value, including null or a variant spelling,
        /// becomes "乙供材料".
        /// </summary>
        private static void FillMaterialDataTable(ref DataTable table, List<MaterialEntityLst> materialLst)
        {
            DataRow dataRow;
            string temp;

            foreach (MaterialEntityLst materialEntity in materialLst)
            {
                dataRow = table.NewRow();
                dataRow[ITEM_CODE_COLUMN] = materialEntity.Code;
                dataRow[ITEM_NAME_COLUMN] = materialEntity.Name;
                dataRow[UINT_COLUMN] = materialEntity.Unit;
                dataRow[AMOUNT_COLUMN] = materialEntity.Amount.ToString();
                dataRow[MATERIAL_FEE_COLUMN] = materialEntity.MatMarketPrice.ToString();
                temp = materialEntity.Provider == "甲供" ? "甲供材料" : "乙供材料";
                dataRow[COST_TYPE_COLUMN] = temp;
                dataRow[TOTAL_PRICE_COLUMN] = materialEntity.TotalMarketPrice.ToString();
                dataRow[WASTAGE_RATE_COLUMN] = materialEntity.UllageRate.ToString();
                dataRow[WEIGHT_COLUMN] = materialEntity.Weight.ToString();

                table.Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// This equipment overload fills the same columns. The fee cell takes EquMarketPrice.
        /// Wastage rate and weight are left as empty strings because equipment supplies no such
        /// values here.
        /// </summary>
        private static void FillMaterialDataTable(ref DataTable table, List<EquipmentEntityLst> equipmentLst)
        {
            DataRow dataRow;
            string temp;

            foreach (EquipmentEntityLst equipmentEntity in equipmentLst)
            {
                dataRow = table.NewRow();
                dataRow[ITEM_CODE_COLUMN] = equipmentEntity.Code;
                dataRow[ITEM_NAME_COLUMN] = equipmentEntity.Name;
                dataRow[UINT_COLUMN] = equipmentEntity.Unit;
                dataRow[AMOUNT_COLUMN] = equipmentEntity.Amount.ToString();
                dataRow[MATERIAL_FEE_COLUMN] = equipmentEntity.EquMarketPrice.ToString();
                // Uses the same exact-match rule as materials, but with the equipment labels.
                temp = equipmentEntity.Provider == "甲供" ? "甲供设备" : "乙供设备";
                dataRow[COST_TYPE_COLUMN] = temp;
                dataRow[TOTAL_PRICE_COLUMN] = equipmentEntity.TotalMarketPrice.ToString();
                dataRow[WASTAGE_RATE_COLUMN] = "";
                dataRow[WEIGHT_COLUMN] = "";

                table.Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// The new CatalogEntity only groups the two quantity tables as children, so each Common
        /// query can walk both in a single call.
        /// </summary>
        private static void FillDataTable(ref DataTable table, ProjectEntity projectEntity)
        {
            CatalogEntity catalogEntity = new CatalogEntity();
            catalogEntity.AddChild(projectEntity.BuildQuantityTable);
            catalogEntity.AddChild(projectEntity.InstallQuantityTable);


            List<MaterialEntityLst> materialLst = CommonEditFunction.GetMaterial(catalogEntity, false);
            FillMaterialDataTable(ref table, materialLst);

            // Equipment is queried and appended after materials, so every equipment row follows
            // the last material row.
            List<EquipmentEntityLst> equipmentLst = CommonEditFunction.GetEquipment(catalogEntity, false);
            FillMaterialDataTable(ref table, equipmentLst);

        }
    }
}
