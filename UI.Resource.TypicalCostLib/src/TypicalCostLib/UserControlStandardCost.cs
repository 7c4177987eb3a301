/*
 * Shows a standard design entity's total fee entries in a flex grid and writes cell edits back to
 * those entries. LoadData stores the entity and sets whether the grid can be edited, and Reload,
 * also reached through RefreshData, rebuilds the rows from TotalFeeEntityList. BeforeEdit saves
 * the cell value into the shared oldValue field and AfterEdit compares against it. A changed value
 * goes to the change-value operation by column name, and on success the grid is rebuilt and a
 * change note is raised.
 */
using System;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Business.Command;
using C1.Win.C1FlexGrid;
using Model.CommonModel;
using Model.ResourceModel;

namespace TypicalCostLib
{
    public partial class UserControlStandardCost : NoteBaseUserControl
    {
        #region 属性变量定义
        /// <summary>
        /// 当前设计指标实体对象
        /// </summary>
        private ResStandardDesignEntity m_resStandardDesignEntity;
        #endregion

        public UserControlStandardCost()
        {
            InitializeComponent();
        }

        #region 加载数据
        /// <summary>
        /// 加载数据并显示
        /// </summary>
        public void LoadData(ResStandardDesignEntity standardDesignEntity)
        {
            // The entity is kept for RefreshData and the edit handlers; passing null gives an
            // empty, read-only grid.
            this.m_resStandardDesignEntity = standardDesignEntity;

            //如果为只读设置网格为只读
            if (this.m_resStandardDesignEntity == null || this.m_resStandardDesignEntity.LibManager.ReadOnly)
            {
                this.c0FlexGridExtendStandardCost.AllowEditing = false;
            }
            else
            {
                this.c0FlexGridExtendStandardCost.AllowEditing = true;
            }
            //重新绑定
            Reload();
        }
        /// <summary>
        /// 刷新当前数据包括数据绑定和显示
        /// </summary>
        public override void RefreshData()
        {
            Reload();
        }

        /// <summary>
        /// 格式化绑定数据并且显示
        /// </summary>
        private void Reload()
        {
            // With no entity the grid is cut back to one row, so rows from an earlier entity are
            // not left showing.
            if (this.m_resStandardDesignEntity == null)
            {
                this.c0FlexGridExtendStandardCost.BeginUpdate();
                this.c0FlexGridExtendStandardCost.Rows.Count = 1;
                this.c0FlexGridExtendStandardCost.EndUpdate();
                return;
            }

            this.c0FlexGridExtendStandardCost.BeginUpdate();
            // Rows are rebuilt from scratch on every call; the row kept at index 0 stays, so data
            // rows start at index 1.
            this.c0FlexGridExtendStandardCost.Rows.Count = 1;
            this.c0FlexGridExtendStandardCost.Cols[1].AllowEditing = false;
            this.c0FlexGridExtendStandardCost.Cols[2].AllowEditing = false;
            int i = 1;
            foreach (TypicalTotalFeeEntity totalFeeEntity in this.m_resStandardDesignEntity.TotalFeeEntityList)
            {
                // Each entry adds one row, so three entries take Rows.Count from 1 to 4 and fill
                // rows 1 to 3.
                this.c0FlexGridExtendStandardCost.Rows.Count++;
                this.c0FlexGridExtendStandardCost.Rows[i].UserData = totalFeeEntity;//实体对象赋值
                this.c0FlexGridExtendStandardCost.Rows[i]["Code"] = totalFeeEntity.Code;
                this.c0FlexGridExtendStandardCost.Rows[i]["Key"] = totalFeeEntity.Key;
                this.c0FlexGridExtendStandardCost.Rows[i]["BuildFee"] = totalFeeEntity.BuildFee;
                this.c0FlexGridExtendStandardCost.Rows[i]["EquipmentFee"] = totalFeeEntity.EquipmentFee;
                this.c0FlexGridExtendStandardCost.Rows[i]["InstallFee"] = totalFeeEntity.InstallFee;
                this.c0FlexGridExtendStandardCost.Rows[i]["TotalFee"] = totalFeeEntity.TotalFee;
                i++;
            }
            this.c0FlexGridExtendStandardCost.EndUpdate();
            return;
        }
        #endregion

        #region 值改变存储
        /// <summary>
        /// One operation object applies every accepted cell edit for the life of the control.
        /// </summary>
        private CommonChangeValueOperation m_changeValueOperation = new CommonChangeValueOperation();

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Removing before adding keeps each handler attached once, although
            // InitializeComponent already attached them and a handle can be created again.
            this.c0FlexGridExtendStandardCost.BeforeEdit -= c0FlexGridExtendStandardCost_BeforeEdit;
            this.c0FlexGridExtendStandardCost.BeforeEdit += c0FlexGridExtendStandardCost_BeforeEdit;
            this.c0FlexGridExtendStandardCost.AfterEdit -= c0FlexGridExtendStandardCost_AfterEdit;
            this.c0FlexGridExtendStandardCost.AfterEdit += c0FlexGridExtendStandardCost_AfterEdit;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // OnHandleCreated attaches the handlers again if a new handle is made.
            base.OnHandleDestroyed(e);
            try
            {
                this.c0FlexGridExtendStandardCost.BeforeEdit -= c0FlexGridExtendStandardCost_BeforeEdit;
                this.c0FlexGridExtendStandardCost.AfterEdit -= c0FlexGridExtendStandardCost_AfterEdit;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region C1表格事件

        /// <summary>
        /// C1表格编辑后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0FlexGridExtendStandardCost_AfterEdit(object sender, RowColEventArgs e)
        {
            object v = this.c0FlexGridExtendStandardCost.Rows[e.Row][e.Col];
            // object.Equals treats two nulls as equal and compares boxed values by value, so
            // typing 5 over 5 does nothing.
            if (object.Equals(oldValue, v)) return;

            TypicalTotalFeeEntity selectEntity = C1FlexGridHelper.GetSelectedItem<TypicalTotalFeeEntity>(this.c0FlexGridExtendStandardCost);
            if (selectEntity == null) return;

            string p_Name = this.c0FlexGridExtendStandardCost.Cols[e.Col].Name;
            // The column's Name is used as the changed property's name; only a true result
            // rebuilds the grid and raises a note keyed "Cast." plus that name.
            if (this.m_changeValueOperation.ChangeValue(selectEntity, p_Name, v))
            {
                Reload();
                this.ValueChangeNote("Cast." + p_Name);
            }
        }

        /// <summary>
        /// One value shared by all cells, so it holds only the most recent BeforeEdit capture.
        /// </summary>
        object oldValue;
        void c0FlexGridExtendStandardCost_BeforeEdit(object sender, RowColEventArgs e)
        {
            oldValue = this.c0FlexGridExtendStandardCost.Rows[e.Row][e.Col];
        }
        #endregion
    }
}
