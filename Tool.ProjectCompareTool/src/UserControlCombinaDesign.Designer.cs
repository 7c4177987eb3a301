using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Base.CustomControls;
using Model.FeeTableModel;
using Base.BaseData;
using Plugin.TypicalCostPlugin;

namespace Tool.ProjectCompareTool
{
    public partial class UserControlCombinaDesign
    {
        private Base.CustomControls.C0FlexGridExtend c1FlexGridDetailList;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlCombinaDesign));
            this.c1FlexGridDetailList = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetailList)).BeginInit();
            this.SuspendLayout();
            // 
            // c1FlexGridDetailList
            // 
            this.c1FlexGridDetailList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridDetailList.BackColor = System.Drawing.Color.White;
            this.c1FlexGridDetailList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridDetailList.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t1{Width:153;}\t6{Width:58;}\t";
            this.c1FlexGridDetailList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridDetailList.ExtendLastCol = true;
            this.c1FlexGridDetailList.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridDetailList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridDetailList.Name = "c1FlexGridDetailList";
            this.c1FlexGridDetailList.Rows.Count = 1;
            this.c1FlexGridDetailList.Rows.DefaultSize = 20;
            this.c1FlexGridDetailList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.c1FlexGridDetailList.ShowCellLabels = true;
            this.c1FlexGridDetailList.Size = new System.Drawing.Size(436, 388);
            this.c1FlexGridDetailList.StyleInfo = resources.GetString("c1FlexGridDetailList.StyleInfo");
            this.c1FlexGridDetailList.TabIndex = 1;
            // 
            // UserControlCombinaDesign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1FlexGridDetailList);
            this.Name = "UserControlCombinaDesign";
            this.Size = new System.Drawing.Size(436, 388);
            this.Load += new System.EventHandler(this.UserControlCombinaDesign_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetailList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
