/*
 * Shows a quantity entity in two grids: the designer grid in the first panel lists its code, name
 * and unit as read-only rows, and a detail grid built in code fills the second panel with the
 * entity as its custom source. Edits raised by the detail grid's UpdateDataEvent go to
 * StandardDesignLibCommon.UpdateStandardDesignDetail, and the handler is removed when the
 * control's handle is destroyed. The two Show methods differ only in the flag passed to
 * InitialControl.
 */
using System;
using Base.BaseData;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;

namespace UI.Resource.StandardDesignLib
{
    public partial class UserControlQuantityDetail : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 明细 表格控件
        /// </summary>
        private C1FlexGridExtend<ResQuantityBaseEntity> m_c1FlexGridExtendDetail;

        public UserControlQuantityDetail()
        {
            // InitializeComponent must run first, since the detail grid is parented to a panel it
            // creates.
            InitializeComponent();

            //初始化明细 表格控件
            m_c1FlexGridExtendDetail = new C1FlexGridExtend<ResQuantityBaseEntity>(false, true, 3);
            m_c1FlexGridExtendDetail.Parent = splitContainerBillDetail.Panel2;
            // Six columns stay fixed while the rest scroll.
            m_c1FlexGridExtendDetail.Cols.Fixed = 6;
            m_c1FlexGridExtendDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            m_c1FlexGridExtendDetail.UpdateDataEvent += UpdateStandardDesignDetail;
            //初始化表格详细数据
            System.Collections.Generic.List<DefineColumn> list = StandardDesignLibCommon.InitStandardDesignDetailColumnList();
            // The second column of the shared column list is hidden before the list is assigned to
            // the grid.
            list[1].Visable = false;
            m_c1FlexGridExtendDetail.ColumnList = list;
            m_c1FlexGridExtendDetail.InitialControl(false);
        }

        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Removing the handler is best effort, and any exception from it is ignored.
            try
            {
                m_c1FlexGridExtendDetail.UpdateDataEvent -= UpdateStandardDesignDetail;
            }
            catch (System.Exception)
            { }
        }

        public void ShowBillQuantityDetail(ResQuantityBaseEntity billQuantity)
        {
            InitBaseInfo(billQuantity);
            m_c1FlexGridExtendDetail.CustomSource = billQuantity;
            m_c1FlexGridExtendDetail.InitialControl(false);
        }

        public void ShowBaseQuantityDetail(ResQuantityBaseEntity baseQuantity)
        {
            InitBaseInfo(baseQuantity);
            m_c1FlexGridExtendDetail.CustomSource = baseQuantity;
            m_c1FlexGridExtendDetail.InitialControl(true);
        }

        private void InitBaseInfo(ResQuantityBaseEntity baseQuantity)
        {
            // 初始化信息表格
            c0FlexGridExtendRationInfo.Rows.Count = 1;
            // Resetting Count to 1 keeps only the first row, so rows 1 to 3 receive code, name and
            // unit, leaving four rows in all.
            int rowNum = c0FlexGridExtendRationInfo.Rows.Count;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[rowNum]["name"] = "项目编码";
            c0FlexGridExtendRationInfo.Rows[rowNum]["value"] = baseQuantity.Code;
            c0FlexGridExtendRationInfo.Rows[rowNum].AllowEditing = false;
            rowNum++;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[rowNum]["name"] = "项目名称";
            c0FlexGridExtendRationInfo.Rows[rowNum]["value"] = baseQuantity.Name;
            c0FlexGridExtendRationInfo.Rows[rowNum].AllowEditing = false;
            rowNum++;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[rowNum]["name"] = "单位";
            c0FlexGridExtendRationInfo.Rows[rowNum]["value"] = baseQuantity.Unit;
            c0FlexGridExtendRationInfo.Rows[rowNum].AllowEditing = false;
            rowNum++;
        }

        /// <summary>
        /// Edits are handed to the shared routine together with this control's detail grid, and its
        /// result is passed back to the grid.
        /// </summary>
        public bool UpdateStandardDesignDetail(ResQuantityBaseEntity curentData, Row newRow)
        {
            return StandardDesignLibCommon.UpdateStandardDesignDetail(curentData, newRow, m_c1FlexGridExtendDetail);
        }
    }
}
