/*
 * Shows a fixed fee grid for a module entity. LoadData builds eight data rows below the header
 * row, labels them with install and building cost categories, tags each with a fee key in
 * UserData, then calls LoadFee to fill the Fee column. Editing is enabled only when an entity is
 * given and its LibManager is not ReadOnly. BeforeEdit stores the cell value in m_oldValue and
 * AfterEdit reads it, so the two handlers work as a pair for each edit. Each path through
 * AfterEdit that passes the null-entity and unchanged-value checks ends by calling LoadFee.
 */
using System;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Base.BaseSetting;

using Model.ResourceModel;

using Business.Command;
namespace TypicalCostLib
{
    /// <summary>
    /// 费用节点界面
    /// </summary>
    public partial class UserControlTypicalModuleFee : BaseUserControl
    {
        /// <summary>
        /// 模块列表实体
        /// </summary>
        private ModuleCommonEntity m_resModuleCommonEntity;

        private CommonChangeValueOperation m_changeValueOperation = new CommonChangeValueOperation();

        /// <summary>
        /// 保存每个单元格编辑前的值
        /// </summary>
        private object m_oldValue;

        /// <summary>
        /// 初始化一个<see cref="UserControlTypicalModuleFee"/>类型的新实例
        /// </summary>
        public UserControlTypicalModuleFee()
        {
            InitializeComponent();
        }

        #region 自定义方法

        #region LoadData 根据模块列表实体中的费用分类信息填充界面
        /// <summary>
        /// 根据模块列表实体中的费用分类信息填充界面
        /// </summary>
        /// <param name="resSubModuleEntity">模块列表实体</param>
        public void LoadData(ModuleCommonEntity resSubModuleEntity)
        {
            // Stored for LoadFee and AfterEdit, which both treat a null entity as "nothing
            // loaded".
            this.m_resModuleCommonEntity = resSubModuleEntity;

            if (this.m_resModuleCommonEntity == null || this.m_resModuleCommonEntity.LibManager.ReadOnly)
            {
                this.c0FlexGridExtendFee.AllowEditing = false;
            }
            else
            {
                this.c0FlexGridExtendFee.AllowEditing = true;
            }

            // Repainting is suspended until EndUpdate while the many cells below are written.
            this.c0FlexGridExtendFee.BeginUpdate();

            // One header row plus eight data rows. The blocks below write rows 1 to 8, so adding a
            // fee row means raising this count and extending every block.
            this.c0FlexGridExtendFee.Rows.Count = 9;

            // Free merging, with every row allowed to merge, lets neighbouring cells with equal
            // text join. For example, the four "安装" labels in rows 1–4 show as one cell.
            this.c0FlexGridExtendFee.AllowMerging = AllowMergingEnum.Free;

            for (int i = 0; i < this.c0FlexGridExtendFee.Rows.Count; i++)
            {
                this.c0FlexGridExtendFee.Rows[i].AllowMerging = true;
            }

            int rowIndex = 0;
            // C# evaluates each Rows[++rowIndex] from left to right before the assignment, so this
            // chain writes rows 1, 2, 3 and 4. The next line continues with rows 5 to 8.
            this.c0FlexGridExtendFee.Rows[++rowIndex]["BelongType"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["BelongType"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["BelongType"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["BelongType"] = "安装";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["BelongType"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["BelongType"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["BelongType"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["BelongType"] = "建筑";

            // Reset so that each block starts again at row 1. The three statements below write row
            // 1, rows 2–4 and rows 5–8.
            rowIndex = 0;
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type1"] = "设备购置费";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type1"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["Type1"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["Type1"] = "安装工程费";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type1"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["Type1"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["Type1"] = this.c0FlexGridExtendFee.Rows[++rowIndex]["Type1"] = "建筑工程费";

            rowIndex = 0;
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type2"] = "设备购置费";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type2"] = "金额";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type2"] = "其中主材费";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type2"] = "其中人工费";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type2"] = "金额";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type2"] = "其中设备费";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type2"] = "其中主材费";
            this.c0FlexGridExtendFee.Rows[++rowIndex]["Type2"] = "其中人工费";

            rowIndex = 0;
            // Each data row gets a fee key in the same order as the labels, from row 1
            // InstallEquipmentFee to row 8 BuildLaborFee.
            this.c0FlexGridExtendFee.Rows[++rowIndex].UserData = "InstallEquipmentFee";
            this.c0FlexGridExtendFee.Rows[++rowIndex].UserData = "InstallTotalFee";
            this.c0FlexGridExtendFee.Rows[++rowIndex].UserData = "InstallMaterialFee";
            this.c0FlexGridExtendFee.Rows[++rowIndex].UserData = "InstallLaborFee";
            this.c0FlexGridExtendFee.Rows[++rowIndex].UserData = "BuildTotalFee";
            this.c0FlexGridExtendFee.Rows[++rowIndex].UserData = "BuildEquipmentFee";
            this.c0FlexGridExtendFee.Rows[++rowIndex].UserData = "BuildMaterialFee";
            this.c0FlexGridExtendFee.Rows[++rowIndex].UserData = "BuildLaborFee";

            this.c0FlexGridExtendFee.EndUpdate();

            // Called after EndUpdate; LoadFee opens its own update block.
            this.LoadFee();
        }
        #endregion LoadData 根据模块列表实体中的费用分类信息填充界面

        #region 设置费用列表中的费用项

        /// <summary>
        /// 设置费用列表中的费用项
        /// </summary>
        private void LoadFee()
        {
            this.c0FlexGridExtendFee.BeginUpdate();

            int rowIndex = 0;
            // Writes only when no entity is loaded. In that case every data row from 1 to
            // Rows.Count-1 gets Fee 0, which is rows 1–8 after LoadData. With an entity, the Fee
            // cells keep their contents.
            if (this.m_resModuleCommonEntity == null)
            {
                rowIndex = 1;
                for (; rowIndex < this.c0FlexGridExtendFee.Rows.Count; rowIndex++)
                {
                    this.c0FlexGridExtendFee.Rows[rowIndex]["Fee"] = 0;
                }
            }

            this.c0FlexGridExtendFee.EndUpdate();
        }
        #endregion 设置费用列表中的费用项

        #region c0FlexGridExtendFee_AfterEdit 费用网格中的数据单元格编辑结束事件
        /// <summary>
        /// 费用网格中的数据单元格编辑结束事件
        /// </summary>
        private void c0FlexGridExtendFee_AfterEdit(object sender, RowColEventArgs e)
        {
            if (this.m_resModuleCommonEntity == null)
            {
                return;
            }

            // Reads the value the grid holds after the edit.
            object val = this.c0FlexGridExtendFee.GetData(e.Row, e.Col);

            // On two object operands, == compares references, so this returns only when both refer
            // to the same object captured in BeforeEdit.
            if (this.m_oldValue == val) return;

            string colName = this.c0FlexGridExtendFee.Cols[e.Col].Name;
            // Edits outside the Fee column end here after a LoadFee call.
            if (colName != "Fee")
            {
                this.LoadFee();
                return;
            }

            // The cell is converted to a string and then passed to ToDecimal. A negative result
            // stops below after LoadFee.
            decimal newVal = Convert.ToString(val).ToDecimal();

            if (newVal < 0)
            {
                this.LoadFee();
                return;
            }

            newVal = newVal.RoundAs(4);

            string strItem = this.c0FlexGridExtendFee.GetSelectedItem<string>();

            this.LoadFee();
        }
        #endregion c0FlexGridExtendFee_AfterEdit 费用网格中的数据单元格编辑结束事件

        #endregion

        #region 事件

        /// <summary>
        /// 当句柄被销毁时响应
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // Detaches the two grid handlers attached in InitializeComponent. Any exception is
            // caught and ignored so handle teardown is not interrupted.
            try
            {
                this.c0FlexGridExtendFee.BeforeEdit -= new RowColEventHandler(this.c0FlexGridExtendFee_BeforeEdit);
                this.c0FlexGridExtendFee.AfterEdit -= new RowColEventHandler(this.c0FlexGridExtendFee_AfterEdit);
            }
            catch (Exception)
            {
            }
        }
        #endregion 事件

        #region c0FlexGridExtendFee_BeforeEdit 费用网格中的数据单元格编辑前事件
        /// <summary>
        /// 费用网格中的数据单元格编辑前事件
        /// </summary>
        private void c0FlexGridExtendFee_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Runs before each edit, so AfterEdit has the prior value of the same cell to compare
            // against.
            this.m_oldValue = this.c0FlexGridExtendFee.GetData(e.Row, e.Col);
        }
        #endregion c0FlexGridExtendFee_BeforeEdit 费用网格中的数据单元格编辑前事件
    }
}
