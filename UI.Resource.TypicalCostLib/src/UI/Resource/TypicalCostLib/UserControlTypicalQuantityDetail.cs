/*
 * Shows one quantity entity in a split view: the left pane is a two-column name/value grid listing
 * its code, name and unit, and the right pane is a generic detail grid bound to the same entity.
 * The constructor builds the detail grid in code, takes its columns from StandardDesignLibCommon
 * with the second column hidden, and subscribes to its update event. Each Show method first
 * refills the info grid, then binds the entity and reinitialises the detail grid, with editing
 * turned off. Row updates raised by the grid go through UpdateStandardDesignDetail to the shared
 * helper, and the handler is detached when the window handle is destroyed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Base.BaseData;
using C1.Win.C1FlexGrid;
using System.Collections.Generic;
using Base.CustomControls;
using Model.ResourceModel;
namespace UI.Resource.TypicalCostLib
{
	public class UserControlTypicalQuantityDetail : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Created in the constructor rather than in InitializeComponent, so its parent, docking
		/// and columns are all set by hand.
		/// </summary>
		private Base.CustomControls.C1FlexGridExtend<Model.ResourceModel.ResQuantityBaseEntity> m_c1FlexGridExtendDetail;

        /// <summary> 
        ///	必须的设计器变量。
        ///	</summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainerBillDetail;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendRationInfo;
        private System.Windows.Forms.ImageList imageList;

        public UserControlTypicalQuantityDetail()
		{
			InitializeComponent();
            this.m_c1FlexGridExtendDetail = new C1FlexGridExtend<ResQuantityBaseEntity>(false, true, 5);
            // Must follow InitializeComponent, which creates splitContainerBillDetail; before that
            // call the split container would be null.
            this.m_c1FlexGridExtendDetail.Parent = this.splitContainerBillDetail.Panel2;
            // The first eight columns stay frozen while the rest scroll horizontally.
            this.m_c1FlexGridExtendDetail.Cols.Fixed = 8;
            this.m_c1FlexGridExtendDetail.Dock = DockStyle.Fill;
            this.m_c1FlexGridExtendDetail.UpdateDataEvent += new C1FlexGridExtend<ResQuantityBaseEntity>.UpdateDataHandle(UpdateStandardDesignDetail);
            List<DefineColumn> lstColumn = StandardDesignLibCommon.InitStandardDesignDetailColumnList(false);
            // Index 1 assumes the shared column list has at least two entries.
            lstColumn[1].Visable = false;

            // ColumnList is assigned before InitialControl so the grid is built with these
            // columns.
            this.m_c1FlexGridExtendDetail.ColumnList = lstColumn;
            this.m_c1FlexGridExtendDetail.InitialControl(false);
		}

        /// <summary>
        /// 显示清单工程量明细
        /// </summary>
        /// <param name="billQuantity"></param>
        /// <param name="editable"></param>
        public void ShowBillQuantityDetail(ResQuantityBaseEntity billQuantity,bool editable)
        {
            InitBaseInfo(billQuantity);
            this.m_c1FlexGridExtendDetail.CustomSource = billQuantity;
            this.m_c1FlexGridExtendDetail.AllowEditing = false;
            this.m_c1FlexGridExtendDetail.InitialControl(false);
        }

        /// <summary>
        /// 显示基础工程量明细
        /// </summary>
        /// <param name="baseQuantity"></param>
        public void ShowBaseQuantityDetail(ResQuantityBaseEntity baseQuantity)
        {
            InitBaseInfo(baseQuantity);
            this.m_c1FlexGridExtendDetail.CustomSource = baseQuantity;
            this.m_c1FlexGridExtendDetail.AllowEditing = false;
            // Differs from ShowBillQuantityDetail only in passing true to InitialControl.
            this.m_c1FlexGridExtendDetail.InitialControl(true);
        }

        private void InitBaseInfo(ResQuantityBaseEntity baseQuantity)
        {
            // Cutting the grid back to one row drops the entries of any previously shown entity.
            // Row then starts at 1, and each block grows Count by one before writing to that
            // index, so after three blocks Count is 4. A null entity throws at the first property
            // read.
            this.c0FlexGridExtendRationInfo.Rows.Count = 1;
            int row = this.c0FlexGridExtendRationInfo.Rows.Count;
            this.c0FlexGridExtendRationInfo.Rows.Count++;
            this.c0FlexGridExtendRationInfo.Rows[row]["name"] = "项目编码";
            this.c0FlexGridExtendRationInfo.Rows[row]["value"] = baseQuantity.Code;
            this.c0FlexGridExtendRationInfo.Rows[row].AllowEditing = false;
            row++;

            this.c0FlexGridExtendRationInfo.Rows.Count++;
            this.c0FlexGridExtendRationInfo.Rows[row]["name"] = "项目名称";
            this.c0FlexGridExtendRationInfo.Rows[row]["value"] = baseQuantity.Name;
            this.c0FlexGridExtendRationInfo.Rows[row].AllowEditing = false;
            row++;

            this.c0FlexGridExtendRationInfo.Rows.Count++;
            this.c0FlexGridExtendRationInfo.Rows[row]["name"] = "单位";
            this.c0FlexGridExtendRationInfo.Rows[row]["value"] = baseQuantity.Unit;
            this.c0FlexGridExtendRationInfo.Rows[row].AllowEditing = false;
            row++;
        }

        /// <summary>
        /// 注销时触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // A newly built delegate still unsubscribes the existing one, because delegates
            // compare equal by target and method. Any exception is swallowed.
            base.OnHandleDestroyed(e);
            //列表编辑事件
            try
            {
                this.m_c1FlexGridExtendDetail.UpdateDataEvent -= new C1FlexGridExtend<ResQuantityBaseEntity>.UpdateDataHandle(UpdateStandardDesignDetail);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 数据控件数据修改
        /// </summary>
        /// <param name="curentData">当前数据</param>
        /// <param name="newRow"></param>
        /// <returns></returns>
        public bool UpdateStandardDesignDetail(ResQuantityBaseEntity curentData, Row newRow)
        {
            // Passes the detail grid along so the shared helper can act on it, and returns that
            // helper's result to the grid.
            return StandardDesignLibCommon.UpdateStandardDesignDetail(curentData, newRow, m_c1FlexGridExtendDetail);
        }

        /// <summary> 清理所有正在使用的资源。</summary>
		protected override void Dispose( bool disposing )
		{
			// The detail grid is a child of Panel2, so it is disposed with the control tree rather
			// than through components.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region 组件设计器生成的代码
        /// <summary> 设计器支持所需的方法，不要使用代码编辑器修改
		/// 此方法的内容。</summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalQuantityDetail));
            this.splitContainerBillDetail = new System.Windows.Forms.SplitContainer();
            this.c0FlexGridExtendRationInfo = new Base.CustomControls.C0FlexGridExtend();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBillDetail)).BeginInit();
            this.splitContainerBillDetail.Panel1.SuspendLayout();
            this.splitContainerBillDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendRationInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerBillDetail
            // 
            this.splitContainerBillDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBillDetail.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBillDetail.Name = "splitContainerBillDetail";
            // 
            // splitContainerBillDetail.Panel1
            // 
            this.splitContainerBillDetail.Panel1.Controls.Add(this.c0FlexGridExtendRationInfo);
            this.splitContainerBillDetail.Size = new System.Drawing.Size(616, 245);
            this.splitContainerBillDetail.SplitterDistance = 205;
            this.splitContainerBillDetail.TabIndex = 0;
            // 
            // c0FlexGridExtendRationInfo
            // 
            this.c0FlexGridExtendRationInfo.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendRationInfo.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendRationInfo.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendRationInfo.ColumnInfo = resources.GetString("c0FlexGridExtendRationInfo.ColumnInfo");
            this.c0FlexGridExtendRationInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendRationInfo.ExtendLastCol = true;
            this.c0FlexGridExtendRationInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendRationInfo.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendRationInfo.Name = "c0FlexGridExtendRationInfo";
            this.c0FlexGridExtendRationInfo.Rows.Count = 10;
            this.c0FlexGridExtendRationInfo.Rows.DefaultSize = 20;
            this.c0FlexGridExtendRationInfo.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendRationInfo.Size = new System.Drawing.Size(205, 245);
            this.c0FlexGridExtendRationInfo.StyleInfo = resources.GetString("c0FlexGridExtendRationInfo.StyleInfo");
            this.c0FlexGridExtendRationInfo.TabIndex = 12;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "unfold.gif");
            this.imageList.Images.SetKeyName(1, "fold.gif");
            this.imageList.Images.SetKeyName(2, "leaf.gif");
            this.imageList.Images.SetKeyName(3, "menu_add_01.gif");
            this.imageList.Images.SetKeyName(4, "menu_add_03.gif");
            this.imageList.Images.SetKeyName(5, "favorititem.gif");
            this.imageList.Images.SetKeyName(6, "copy.gif");
            this.imageList.Images.SetKeyName(7, "paste.gif");
            this.imageList.Images.SetKeyName(8, "imgfolder.gif");
            this.imageList.Images.SetKeyName(9, "menu_del_01.gif");
            this.imageList.Images.SetKeyName(10, "menu_movetop_01.gif");
            this.imageList.Images.SetKeyName(11, "menu_movedown_01.gif");
            this.imageList.Images.SetKeyName(12, "combination2.gif");
            this.imageList.Images.SetKeyName(13, "44.gif");
            this.imageList.Images.SetKeyName(14, "38-1.GIF");
            this.imageList.Images.SetKeyName(15, "ration.gif");
            this.imageList.Images.SetKeyName(16, "material.gif");
            this.imageList.Images.SetKeyName(17, "equipment.gif");
            this.imageList.Images.SetKeyName(18, "combination.gif");
            this.imageList.Images.SetKeyName(19, "bill.gif");
            this.imageList.Images.SetKeyName(20, "single.gif");
            // 
            // UserControlQuantityDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerBillDetail);
            this.Name = "UserControlQuantityDetail";
            this.Size = new System.Drawing.Size(616, 245);
            this.splitContainerBillDetail.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBillDetail)).EndInit();
            this.splitContainerBillDetail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendRationInfo)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
