/*
 * Shows and edits the per-terrain soil proportions from the library manager's TerrainSoilList in a
 * flex grid, with one row per TerrainSoilEntity and the entity kept in that row's UserData. The
 * constructor makes decimal columns nullable and turns off editing for a read-only manager, and
 * Load fills the grid. Each edit runs through BeforeEdit, which stores the cell's value in
 * m_oldValue, and then AfterEdit, which moves the difference into or out of the common-soil
 * amount. AfterEdit writes both the grid and the entity and marks the manager as edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Model.CommonModel;
using Model.ResourceModel;
using Base.CustomControls;
using Base.BaseData;
using Base.BaseSetting;
using TerrainType = Base.BaseData.DefineEnum.TerrainType;
using SoilPropertyType = Base.BaseData.DefineEnum.SoilPropertyType;


namespace TypicalCostLib
{
    /// <summary>
    /// 典型工程-土质比例
    /// </summary>
    public partial class UserControlTypicalSoilPropertyRatio : BaseUserControl
    {
        /// <summary>
        /// 编辑前的值
        /// </summary>
        decimal m_oldValue;
        /// <summary>
        /// Supplies the terrain list, the ReadOnly switch and the IsEdit flag that AfterEdit sets.
        /// </summary>
        StandardDesignLibManager m_libManager;
        public UserControlTypicalSoilPropertyRatio(StandardDesignLibManager libManager)
        {
            InitializeComponent();

            #region 强制可空
            // Every non-fixed column typed decimal becomes decimal?, so a cell can hold null
            // instead of a number.
            for (int j = this.c0FlexGridExtendSoilPropertyRatio.Cols.Fixed; j < this.c0FlexGridExtendSoilPropertyRatio.Cols.Count; j++)
			{
                if (this.c0FlexGridExtendSoilPropertyRatio.Cols[j].DataType == typeof(decimal))
                {
                    this.c0FlexGridExtendSoilPropertyRatio.Cols[j].DataType = typeof(decimal?);
                }
			}
            #endregion
            m_libManager = libManager;
            // A read-only manager disables grid editing, so BeforeEdit and AfterEdit never run for
            // user input.
            if (m_libManager.ReadOnly)
            {
                this.c0FlexGridExtendSoilPropertyRatio.AllowEditing = false;
            }

        }
        private void UserControlTypicalSoilPropertyRatio_Load(object sender, EventArgs e)
        {
            // The grid is filled on Load rather than in the constructor.
            LoadData();
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            List<TerrainSoilEntity> terrain = m_libManager.BaseInfo.TerrainSoilList;
            // With no list the grid keeps whatever rows the designer gave it.
            if (terrain == null) return;
            this.c0FlexGridExtendSoilPropertyRatio.BeginUpdate();
            // Keeps only the header row, so reloading never duplicates data rows.
            this.c0FlexGridExtendSoilPropertyRatio.Rows.Count = 1;
            this.c0FlexGridExtendSoilPropertyRatio.Cols.Fixed = 2;

            C0FlexGridExtend.SetDisableStyle(this.c0FlexGridExtendSoilPropertyRatio);
            C1.Win.C1FlexGrid.CellStyle st = this.c0FlexGridExtendSoilPropertyRatio.Styles.Add("grayColorStyle");
            st.BackColor = Color.LightGray;
            // Column 2 is the first column after the two fixed ones and is painted light gray.
            this.c0FlexGridExtendSoilPropertyRatio.Cols[2].Style = st;
            foreach (TerrainSoilEntity terrainProperty in terrain)
            {
                // Appending at Rows.Count adds each entity in list order below the header.
                C1.Win.C1FlexGrid.Row currRow = this.c0FlexGridExtendSoilPropertyRatio.Rows.Insert(this.c0FlexGridExtendSoilPropertyRatio.Rows.Count);
                // AfterEdit reads the entity back from here to update it in place.
                currRow.UserData = terrainProperty;
                // A terrain value not matched here leaves the Terrain cell empty.
                switch (terrainProperty.Terrain)
                {
                    case TerrainType.PLAIN:
                        currRow["Terrain"] = "平地";
                        break;
                    case TerrainType.HILL:
                        currRow["Terrain"] = "丘陵";
                        break;
                    case TerrainType.HILLYAREA:
                        currRow["Terrain"] = "山地";
                        break;
                    case TerrainType.MARSH:
                        currRow["Terrain"] = "泥沼";
                        break;
                    case TerrainType.MOUNTAIN:
                        currRow["Terrain"] = "高山";
                        break;
                    case TerrainType.DESERT:
                        currRow["Terrain"] = "沙漠";
                        break;
                }

                // Amount columns are looked up by the SoilPropertyType member names, which must
                // match the column names that AfterEdit switches on.
                currRow[SoilPropertyType.COMMON_SOIL.ToString()] = terrainProperty.CommonAmount;
                currRow[SoilPropertyType.HARD_SOIL.ToString()] = terrainProperty.HardAmount;
                currRow[SoilPropertyType.LOOSE_GRAVEL.ToString()] = terrainProperty.LooseAmount;
                currRow[SoilPropertyType.ROCK_BLAST.ToString()] = terrainProperty.RockAmount;
                currRow[SoilPropertyType.PUDDLE.ToString()] = terrainProperty.MudPuddleAmount;
                currRow[SoilPropertyType.DRIFT_SAND.ToString()] = terrainProperty.DriftSandAmount;
                currRow[SoilPropertyType.DRY_SAND.ToString()] = terrainProperty.DrySandAmount;
            }
            this.c0FlexGridExtendSoilPropertyRatio.EndUpdate();
        }

        private void c0FlexGridExtendSoilPropertyRatio_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {//直接按照编辑后的值为依据，与COMMON_SOIL加减。
            C1.Win.C1FlexGrid.Row currRow = this.c0FlexGridExtendSoilPropertyRatio.Rows[e.Row];
            // Rows without an entity, such as the header, are ignored.
            if (currRow.UserData == null) return;
            if (this.c0FlexGridExtendSoilPropertyRatio.GetData(e.Row, e.Col) == null)
            {
                // A cleared cell gets back the value saved by BeforeEdit.
                this.c0FlexGridExtendSoilPropertyRatio.Rows[e.Row][e.Col] = m_oldValue;
                return;
            }
            // The new value is passed through RoundAs(2) before it is used or stored.
            decimal currValue = ((decimal)this.c0FlexGridExtendSoilPropertyRatio.GetData(e.Row, e.Col)).RoundAs(2);
            TerrainSoilEntity terrainProperty = (TerrainSoilEntity)currRow.UserData;
            // m_oldValue must come from the BeforeEdit of this same edit, or the difference is
            // taken from the wrong base.
            decimal adjust = (terrainProperty.CommonAmount + m_oldValue - currValue).RoundAs(2);
                // Example: CommonAmount 60, old 10, new 80 gives -10, so the message is shown and
                // the cell is reset to 10.
                if (adjust < 0)
                {
                    PopMessage.PopupMessage("输入比例过大！");
                    this.c0FlexGridExtendSoilPropertyRatio.Rows[e.Row][e.Col] = m_oldValue;
                    return;
                }
                else
                {
                    terrainProperty.CommonAmount = adjust;
                    // The grid's COMMON_SOIL cell and the entity are both updated, keeping the two
                    // in step.
                    this.c0FlexGridExtendSoilPropertyRatio.Rows[e.Row]["COMMON_SOIL"] = adjust;
                    this.c0FlexGridExtendSoilPropertyRatio.Rows[e.Row][e.Col] = currValue;
                    // A column name not listed here updates the grid but leaves the entity's
                    // matching field unchanged.
                    switch (this.c0FlexGridExtendSoilPropertyRatio.Cols[e.Col].Name)
                    {
                        case "DRY_SAND":
                            terrainProperty.DrySandAmount = currValue;
                            break;
                        case "HARD_SOIL":
                            terrainProperty.HardAmount = currValue;
                            break;
                        case "LOOSE_GRAVEL":
                            terrainProperty.LooseAmount = currValue;
                            break;
                        case "PUDDLE":
                            terrainProperty.MudPuddleAmount = currValue;
                            break;
                        case "DRIFT_SAND":
                            terrainProperty.DriftSandAmount = currValue;
                            break;
                        case "ROCK_BLAST":
                            terrainProperty.RockAmount = currValue;
                            break;
                    }
                    // Tells the manager there are unsaved changes.
                    m_libManager.IsEdit = true;
                }
        }

        #region UnDisposed
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The designer-attached handlers are removed once the window handle is gone, and any
            // exception from this is swallowed.
            base.OnHandleDestroyed(e);
            try
            {
                this.c0FlexGridExtendSoilPropertyRatio.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendSoilPropertyRatio_BeforeEdit);
                this.c0FlexGridExtendSoilPropertyRatio.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendSoilPropertyRatio_AfterEdit);
                this.Load -= new System.EventHandler(this.UserControlTypicalSoilPropertyRatio_Load);

            }
            catch (Exception)
            {
            }
        }
        #endregion

        private void c0FlexGridExtendSoilPropertyRatio_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The header row needs no saved value.
            if (e.Row == 0) return;
            // 如果单元格中没有内容则自动取消编辑
            if (this.c0FlexGridExtendSoilPropertyRatio.GetData(e.Row, e.Col) == null)
            {
                // Empty cells cannot be edited, which also keeps the decimal cast below from
                // seeing null.
                e.Cancel = true;
            }
            else
                m_oldValue = (decimal)this.c0FlexGridExtendSoilPropertyRatio.GetData(e.Row, e.Col);
        }

    }
}
