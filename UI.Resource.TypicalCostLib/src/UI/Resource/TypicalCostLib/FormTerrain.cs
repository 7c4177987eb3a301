/*
 * Shows a dialog that lets the user pick terrain types and set each one's ratio for a module,
 * editing a TerrainFactorCheckEntity in place. The entity is built from a ResModuleEntity: its six
 * rates come from the module's parameters, and a terrain is ticked when the module has a
 * sub-module of that type. The Load handler copies the entity into six grid rows and tags each row
 * with its TerrainType. The AfterEdit handler uses that tag to write each tick or ratio edit back
 * to the matching entity field. CheckedData then tells whether the ticked ratios add up to exactly
 * 100.
 */
using System;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.BaseData;
using Model.CommonModel;
using Model.ResourceModel;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 设置功能模块挖管或爆破地形信息
    /// </summary>
    public partial class FormTerrain : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// The entity that the dialog reads and edits directly, so the caller sees the edits on
        /// this same object. The Load handler dereferences it, so it must be set before the form is
        /// shown when the parameterless constructor is used.
        /// </summary>
        public TerrainFactorCheckEntity TerrainFactor
        {
            get { return m_TerrainFactor; }
            set { m_TerrainFactor = value; }
        }
        /// <summary>
        /// Stays null after the parameterless constructor and is set only by the module constructor
        /// or the property setter.
        /// </summary>
        TerrainFactorCheckEntity m_TerrainFactor = null;

        public FormTerrain()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Builds the entity from the given module before Load runs, so the grid has data to show.
        /// </summary>
        public FormTerrain(ResModuleEntity moduleEntity)
            : this()
        {
            m_TerrainFactor = new TerrainFactorCheckEntity(moduleEntity);
            m_TerrainFactor.Reset(100);
            DialogResult = System.Windows.Forms.DialogResult.Cancel;//默认为取消，用于区别窗体退出方式
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Yes is returned instead of OK, so callers that test the result must compare against
            // DialogResult.Yes.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            // Unhooks the handlers wired in InitializeComponent after the base handling runs. Any
            // exception is swallowed so that teardown continues.
            base.OnHandleDestroyed(e);
            try
            {
                this.buttonCancel.Click -= new System.EventHandler(this.buttonCancel_Click);
                this.buttonOK.Click -= new System.EventHandler(this.buttonOK_Click);
                this.c0FlexGridExtendTerainFactor.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendTerainFactor_AfterEdit);
                this.Load -= new System.EventHandler(this.FormExportFile_Load);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 取消编辑
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 设置数据到窗体表格
        /// </summary>
        private void FormExportFile_Load(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate surround the refill so the grid repaints once. The handler
            // is also called with null arguments from AfterEdit to restore values after a rejected
            // entry.
            this.c0FlexGridExtendTerainFactor.BeginUpdate();
            // Row 0 is the header and rows 1 to 6 hold the six terrain types, which overrides the
            // designer's count of 6.
            this.c0FlexGridExtendTerainFactor.Rows.Count = 7;
    
            int rowIndex = 1;
            // AfterEdit reads the tick state from column 0 and the ratio from column 2 by number.
            // The grid's column layout must keep "check" first and "ratio" third for those edits
            // to reach the entity.
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["check"] = this.TerrainFactor.IsCheckedPlainRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["terrain"] = "平地";
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["ratio"] =   this.TerrainFactor.PlainRate;
            // AfterEdit routes the edit by this UserData tag, not by row index, so rows can be
            // reordered without changing AfterEdit.
            c0FlexGridExtendTerainFactor.Rows[rowIndex].UserData = DefineEnum.TerrainType.PLAIN;

            rowIndex++;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["check"] = this.TerrainFactor.IsCheckedHillRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["terrain"] = "丘陵";
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["ratio"] = this.TerrainFactor.HillRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex].UserData = DefineEnum.TerrainType.HILL;

            rowIndex++;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["check"] = this.TerrainFactor.IsCheckedCountryRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["terrain"] = "山地";
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["ratio"] = this.TerrainFactor.CountryRate;
            // The HILLYAREA row is backed by the Country fields of the entity, and AfterEdit keeps
            // that same pairing.
            c0FlexGridExtendTerainFactor.Rows[rowIndex].UserData = DefineEnum.TerrainType.HILLYAREA;

            rowIndex++;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["check"] = this.TerrainFactor.IsCheckedMarshRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["terrain"] = "沼泽";
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["ratio"] = this.TerrainFactor.MarshRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex].UserData = DefineEnum.TerrainType.MARSH;

            rowIndex++;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["check"] = this.TerrainFactor.IsCheckedMountainRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["terrain"] = "高山";
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["ratio"] = this.TerrainFactor.MountainRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex].UserData = DefineEnum.TerrainType.MOUNTAIN;

            rowIndex++;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["check"] = this.TerrainFactor.IsCheckedDesertRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["terrain"] = "沙漠";
            c0FlexGridExtendTerainFactor.Rows[rowIndex]["ratio"] = this.TerrainFactor.DesertRate;
            c0FlexGridExtendTerainFactor.Rows[rowIndex].UserData = DefineEnum.TerrainType.DESERT;
            this.c0FlexGridExtendTerainFactor.EndUpdate();
        }

        /// <summary>
        /// 修改地形系数
        /// </summary>
        private void c0FlexGridExtendTerainFactor_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Row < 1 && e.Row > 7)
            {
                return;
            }
            // Both locals start at defaults and only one of them is filled, based on the edited
            // column. An edit in any other column, such as the name in column 1, writes nothing to
            // the entity because every branch below checks for column 0 or 2.
            bool isChecked = false;
            decimal value = 0;
            if(e.Col==0)
            {
                //获取是否选中
                isChecked = (this.c0FlexGridExtendTerainFactor.GetCellCheck(e.Row, e.Col) == C1.Win.C1FlexGrid.CheckEnum.Checked);
            }
            else if (e.Col == 2)
            {
                //检查数据换算
                value = (decimal)this.c0FlexGridExtendTerainFactor[e.Row, e.Col];
                // The ratio is rounded to two places by RoundAs before the range test, so the
                // stored value carries at most that precision.
                value = Base.BaseSetting.NumberExtend.RoundAs(value, 2);
                if (value > 100 || value < 0)
                {
                    // Out-of-range values, for example 120, are rejected before the entity is
                    // touched. Reloading the grid from the entity then puts the previous ratio
                    // back into the cell.
                    Base.BaseSetting.PopMessage.PopupMessage("录入值必须在区间[0,100]内。");
                    this.FormExportFile_Load(null, null);
                    return;
                }
            }

            //保存修改项
            DefineEnum.TerrainType terrainType = (DefineEnum.TerrainType)this.c0FlexGridExtendTerainFactor.Rows[e.Row].UserData;
            // Exactly one of these blocks matches the row's tag. Column 0 edits store the tick
            // state and column 2 edits store the rounded ratio.
            if (terrainType == DefineEnum.TerrainType.PLAIN)
            {
                if (e.Col == 0)
                    this.TerrainFactor.IsCheckedPlainRate = isChecked;
                if (e.Col == 2)
                    this.TerrainFactor.PlainRate = value;
            }
            if (terrainType == DefineEnum.TerrainType.DESERT)
            {
                if (e.Col == 0)
                    this.TerrainFactor.IsCheckedDesertRate = isChecked;
                if (e.Col == 2)
                    this.TerrainFactor.DesertRate = value;
            }
            if (terrainType == DefineEnum.TerrainType.HILL)
            {
                if (e.Col == 0)
                    this.TerrainFactor.IsCheckedHillRate = isChecked;
                if (e.Col == 2)
                    this.TerrainFactor.HillRate = value;
            }
            if (terrainType == DefineEnum.TerrainType.HILLYAREA)
            {
                if (e.Col == 0)
                    this.TerrainFactor.IsCheckedCountryRate = isChecked;
                if (e.Col == 2)
                    this.TerrainFactor.CountryRate = value;
            }
            if (terrainType == DefineEnum.TerrainType.MARSH)
            {
                if (e.Col == 0)
                    this.TerrainFactor.IsCheckedMarshRate = isChecked;
                if (e.Col == 2)
                    this.TerrainFactor.MarshRate = value;
            }
            if (terrainType == DefineEnum.TerrainType.MOUNTAIN)
            {
                if (e.Col == 0)
                    this.TerrainFactor.IsCheckedMountainRate = isChecked;
                if (e.Col == 2)
                    this.TerrainFactor.MountainRate = value;
            }
        }
    }

    /// <summary>
    /// 挖管或爆破地形信息
    /// </summary>
    public class TerrainFactorCheckEntity : TerrainFactorEntity
    {
        /// <summary>
        /// 是否选择平地地形
        /// </summary>
        public bool IsCheckedPlainRate = false;

        /// <summary>
        /// 是否选择丘陵地形
        /// </summary>
        public bool IsCheckedHillRate = false;

        /// <summary>
        /// 是否选择山地地形
        /// </summary>
        public bool IsCheckedCountryRate = false;

        /// <summary>
        /// 是否选择高山地形
        /// </summary>
        public bool IsCheckedMountainRate = false;

        /// <summary>
        /// 是否选择沼泽地形
        /// </summary>
        public bool IsCheckedMarshRate = false;

        /// <summary>
        /// 是否选择沙漠地形
        /// </summary>
        public bool IsCheckedDesertRate = false;

        /// <summary>
        /// A null module leaves the rates at their base-class values and all six ticks false.
        /// </summary>
        public TerrainFactorCheckEntity(ResModuleEntity moduleEntity)
        {
            if (moduleEntity == null)
                return;
            // The six rates are copied from the module's parameters whether or not the matching
            // terrain has a sub-module, so unticked terrains still carry a ratio.
            this.CountryRate = moduleEntity.ModuleParameter.TerrainFactor.CountryRate;
            this.DesertRate = moduleEntity.ModuleParameter.TerrainFactor.DesertRate;
            this.HillRate = moduleEntity.ModuleParameter.TerrainFactor.HillRate;
            this.MarshRate = moduleEntity.ModuleParameter.TerrainFactor.MarshRate;
            this.MountainRate = moduleEntity.ModuleParameter.TerrainFactor.MountainRate;
            this.PlainRate = moduleEntity.ModuleParameter.TerrainFactor.PlainRate;
            // Each child whose SubModuleType matches a terrain ticks that terrain, and continue
            // skips the remaining tests. Several children of the same type just set the same flag
            // again, and children of other types tick nothing.
            foreach (ResStandardDesignCatalogEntity entity in moduleEntity.Children)
            {
                ResSubModuleEntity subModule = entity as ResSubModuleEntity;
                if (subModule.SubModuleType == DefineEnum.TerrainType.PLAIN)
                {
                    this.IsCheckedPlainRate = true;
                    continue;
                }
                if (subModule.SubModuleType == DefineEnum.TerrainType.DESERT)
                {
                    this.IsCheckedDesertRate = true;
                    continue;
                }
                if (subModule.SubModuleType == DefineEnum.TerrainType.HILL)
                {
                    this.IsCheckedHillRate = true;
                    continue;
                }
                if (subModule.SubModuleType == DefineEnum.TerrainType.HILLYAREA)
                {
                    this.IsCheckedCountryRate = true;
                    continue;
                }
                if (subModule.SubModuleType == DefineEnum.TerrainType.MARSH)
                {
                    this.IsCheckedMarshRate = true;
                    continue;
                }
                if (subModule.SubModuleType == DefineEnum.TerrainType.MOUNTAIN)
                {
                    this.IsCheckedMountainRate = true;
                    continue;
                }
            }
        }

        /// <summary>
        /// 检查地形系数总和是否等于100
        /// </summary>
        public bool CheckedData()
        {
            // Only ticked terrains count toward the sum, so a large ratio on an unticked terrain
            // does not matter. For example, Plain 60 and Hill 40 both ticked give true, while
            // Plain 60 and Hill 39.99 give false because the test is an exact decimal equality.
            // With nothing ticked the sum is 0 and the result is false.
            decimal sum = 0;
            if (IsCheckedPlainRate == true)
            {
                sum = sum + PlainRate;
            }
            if (IsCheckedCountryRate == true)
            {
                sum = sum + CountryRate;
            }
            if (IsCheckedDesertRate == true)
            {
                sum = sum + DesertRate;
            }
            if (IsCheckedHillRate == true)
            {
                sum = sum + HillRate;
            }
            if(IsCheckedMarshRate == true)
            {
                sum = sum + MarshRate;
            }
            if (IsCheckedMountainRate == true)
            {
                sum = sum + MountainRate;
            }
            return (sum == 100);
        }

    }
}
