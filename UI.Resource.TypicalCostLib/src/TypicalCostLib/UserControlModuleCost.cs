/*
 * Shows a per-kilometre cost summary for one module in a grid. It has two fixed header rows with
 * terrain columns, then a body-cost row and a material-cost row. LoadData stores the module and
 * calls Reload, and RefreshData also goes through Reload. Reload rebuilds the headers and then
 * calls LoadFee, which asks CalcFee once per terrain type. CalcFee scans the module's children for
 * the sub-module of that terrain. With no module loaded, the headers use a placeholder title and
 * every cost shows 0.
 */
using Base.BaseSetting;
using Model.ResourceModel;
using Base.BaseData;
using System.ComponentModel;
using C1.Win.C1FlexGrid;
namespace TypicalCostLib
{
    /// <summary>
    /// 回路典型造价
    /// </summary>
    public partial class UserControlModuleCost : NoteBaseUserControl
    {
        /// <summary>
        /// Module whose costs are shown; it may be null, and Reload, LoadFee and CalcFee all handle
        /// that case.
        /// </summary>
        private ResModuleEntity m_moduleEntity;
  
        public UserControlModuleCost()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="moduleEntity"></param>
        public void LoadData(ResModuleEntity moduleEntity)
        {
            // Must be stored before Reload runs, because Reload and CalcFee read the module only
            // from this field.
            m_moduleEntity = moduleEntity;

            Reload();
        }

        /// <summary>
        ///  刷新数据
        /// </summary>
        public override void RefreshData()
        {
            Reload();
        }

        /// <summary>
        ///  刷新
        /// </summary>
        public void Reload()
        {
            if (m_moduleEntity == null || (m_moduleEntity as ResStandardDesignCatalogEntity).LibManager.ReadOnly)
            {
                c0FlexGridExtendTypicalTotalFee.AllowEditing = false;
            }
            else
            {
                c0FlexGridExtendTypicalTotalFee.AllowEditing = false;
            }




            c0FlexGridExtendTypicalTotalFee.BeginUpdate();

            // Column 0 stays empty, and columns 1 to 6 hold the row label and five terrain values.
            // Rows 0 and 1 are fixed headers, and rows 2 and 3 hold the two cost lines.
            c0FlexGridExtendTypicalTotalFee.Cols.Count = 7;
            c0FlexGridExtendTypicalTotalFee.Rows.Count = 4;
            c0FlexGridExtendTypicalTotalFee.Rows.Fixed = 2;
            c0FlexGridExtendTypicalTotalFee.AllowMerging = AllowMergingEnum.Free;

            for (int i = 0; i < c0FlexGridExtendTypicalTotalFee.Cols.Count; i++)
            {
                c0FlexGridExtendTypicalTotalFee.Cols[i].AllowSorting = false;
            }

            // Free merging on the header rows and column 1 joins equal neighbouring texts. The
            // title repeated in columns 2 to 6 of row 0 shows as one cell, and the label in rows 0
            // and 1 of column 1 also shows as one cell.
            c0FlexGridExtendTypicalTotalFee.Rows[0].AllowMerging = true;
            c0FlexGridExtendTypicalTotalFee.Rows[1].AllowMerging = true;
            c0FlexGridExtendTypicalTotalFee.Cols[1].AllowMerging = true;


            int r = 0;

            int c = 0;


            // Placeholder title used when no module is loaded.
            string title = "(回路数)导线规格 (风速 0m/s,覆冰 0mm)";
            if (m_moduleEntity != null)
            {
                title = "（" + m_moduleEntity.ModuleParameter.WireCircuit + "）导线规格 " + m_moduleEntity.ModuleParameter.WireSpec + "(风速 " + m_moduleEntity.ModuleParameter.ClimateWind + "m/s,覆冰 " + m_moduleEntity.ModuleParameter.ClimateIce + "mm)";
            }

            //标题
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] = "项目名称";

            // The index expressions are evaluated left to right before any assignment, so c steps
            // from 2 to 6 and each of those cells receives the same title.
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] =
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] =
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] =
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] =
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] = title;

            //表头
            r++;
            c = 0;
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] = "项目名称";
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] = "平地";
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] = "丘陵";
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] = "泥沼";
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] = "山地";
            c0FlexGridExtendTypicalTotalFee.Rows[r][++c] = "高山";



            c0FlexGridExtendTypicalTotalFee.EndUpdate();



            LoadFee();
        }

        private void LoadFee()
        {
            int titleRow = 2;

            int contentRow = 3;

            c0FlexGridExtendTypicalTotalFee.BeginUpdate();


            c0FlexGridExtendTypicalTotalFee.Rows[titleRow][1] = "本体工程（万元/km）";
            c0FlexGridExtendTypicalTotalFee.Rows[contentRow][1] = "其中：材料（万元/km）";

            decimal fee = 0;
            decimal materialFee = 0;

            // fee and materialFee are reused for every terrain. CalcFee overwrites both on each
            // call and sets them to 0 when nothing matches, so the previous terrain's values never
            // carry over.
            CalcFee(DefineEnum.TerrainType.PLAIN, ref fee, ref materialFee);

            // Cells are addressed by column name key rather than by index.
            c0FlexGridExtendTypicalTotalFee.Rows[titleRow]["P"] = fee;
            c0FlexGridExtendTypicalTotalFee.Rows[contentRow]["P"] = materialFee;

            CalcFee(DefineEnum.TerrainType.HILL, ref fee, ref materialFee);

            c0FlexGridExtendTypicalTotalFee.Rows[titleRow]["Q"] = fee;
            c0FlexGridExtendTypicalTotalFee.Rows[contentRow]["Q"] = materialFee;

            CalcFee(DefineEnum.TerrainType.MARSH, ref fee, ref materialFee);
            
            c0FlexGridExtendTypicalTotalFee.Rows[titleRow]["N"] = fee;
            c0FlexGridExtendTypicalTotalFee.Rows[contentRow]["N"] = materialFee;

            CalcFee(DefineEnum.TerrainType.HILLYAREA, ref fee, ref materialFee);
            
            c0FlexGridExtendTypicalTotalFee.Rows[titleRow]["S"] = fee;
            c0FlexGridExtendTypicalTotalFee.Rows[contentRow]["S"] = materialFee;

            CalcFee(DefineEnum.TerrainType.MOUNTAIN, ref fee, ref materialFee);
            
            c0FlexGridExtendTypicalTotalFee.Rows[titleRow]["G"] = fee;
            c0FlexGridExtendTypicalTotalFee.Rows[contentRow]["G"] = materialFee;

            c0FlexGridExtendTypicalTotalFee.EndUpdate();
        }

        private void CalcFee(DefineEnum.TerrainType subModuleType, ref decimal cost, ref decimal materialFee)
        {
            if (m_moduleEntity != null)
            {

                // Only children of catalog type SUBMOUDLE are considered. The first sub-module
                // whose type matches is used, and any later matches are ignored.
                foreach (ResStandardDesignCatalogEntity catalog in m_moduleEntity.Children)
                {
                    if (catalog.TypeID != DefineEnum.ResCatalogType.SUBMOUDLE)
                    {
                        continue;
                    }


                    ResSubModuleEntity subModule = catalog as ResSubModuleEntity;

                    if (subModule.SubModuleType == subModuleType)
                    {
                        // Example: a TotalFee of 1,500,000 gives 1,500,000 / 3 = 500,000, then /
                        // 10000 = 50, which is rounded to 2 decimals as 50.00.
                        cost = subModule.TotalFee / 3 / 10000;
                        materialFee = subModule.MaterialFee / 3 / 10000;

                        cost = cost.RoundAs(2);
                        materialFee = materialFee.RoundAs(2);
                        return;

                    }
                }
            }




            // Reached when there is no module or no matching sub-module; both outputs become 0.
            cost = 0;
            materialFee = 0;
        }

    }
}
