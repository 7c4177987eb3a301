using System.ComponentModel;

namespace UI.Resource.StandardDesignLib
{
    partial class UserControlQuantityDetail
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlQuantityDetail));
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

        private System.Windows.Forms.SplitContainer splitContainerBillDetail;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendRationInfo;
        private System.Windows.Forms.ImageList imageList;
    }
}
