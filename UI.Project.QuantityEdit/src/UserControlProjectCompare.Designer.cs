using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.ComponentModel;

namespace UI.Project.QuantityEdit
{
    partial class UserControlProjectCompare
    {
        #region 组件设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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

      

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelCompare = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelRightDetail = new System.Windows.Forms.Panel();
            this.statusStripRight = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelRight = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelLeftDetail = new System.Windows.Forms.Panel();
            this.statusStripLeft = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelLeft = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelCompare.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.statusStripRight.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.statusStripLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCompare
            // 
            this.panelCompare.Controls.Add(this.panelRight);
            this.panelCompare.Controls.Add(this.splitterLeft);
            this.panelCompare.Controls.Add(this.panelLeft);
            this.panelCompare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCompare.Location = new System.Drawing.Point(0, 0);
            this.panelCompare.Name = "panelCompare";
            this.panelCompare.Size = new System.Drawing.Size(692, 458);
            this.panelCompare.TabIndex = 0;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panelRightDetail);
            this.panelRight.Controls.Add(this.statusStripRight);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(372, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(320, 458);
            this.panelRight.TabIndex = 9;
            // 
            // panelRightDetail
            // 
            this.panelRightDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRightDetail.Location = new System.Drawing.Point(0, 22);
            this.panelRightDetail.Name = "panelRightDetail";
            this.panelRightDetail.Size = new System.Drawing.Size(320, 436);
            this.panelRightDetail.TabIndex = 1;
            // 
            // statusStripRight
            // 
            this.statusStripRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(195)))), ((int)(((byte)(235)))));
            this.statusStripRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.statusStripRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelRight});
            this.statusStripRight.Location = new System.Drawing.Point(0, 0);
            this.statusStripRight.Name = "statusStripRight";
            this.statusStripRight.Size = new System.Drawing.Size(320, 22);
            this.statusStripRight.TabIndex = 0;
            this.statusStripRight.Text = "statusStrip2";
            // 
            // toolStripStatusLabelRight
            // 
            this.toolStripStatusLabelRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelRight.Name = "toolStripStatusLabelRight";
            this.toolStripStatusLabelRight.Size = new System.Drawing.Size(305, 17);
            this.toolStripStatusLabelRight.Spring = true;
            this.toolStripStatusLabelRight.Text = "                               ";
            this.toolStripStatusLabelRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitterLeft
            // 
            this.splitterLeft.BackColor = System.Drawing.SystemColors.Control;
            this.splitterLeft.Location = new System.Drawing.Point(362, 0);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(10, 458);
            this.splitterLeft.TabIndex = 8;
            this.splitterLeft.TabStop = false;
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.panelLeftDetail);
            this.panelLeft.Controls.Add(this.statusStripLeft);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(362, 458);
            this.panelLeft.TabIndex = 7;
            // 
            // panelLeftDetail
            // 
            this.panelLeftDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeftDetail.Location = new System.Drawing.Point(0, 22);
            this.panelLeftDetail.Name = "panelLeftDetail";
            this.panelLeftDetail.Size = new System.Drawing.Size(362, 436);
            this.panelLeftDetail.TabIndex = 1;
            // 
            // statusStripLeft
            // 
            this.statusStripLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(195)))), ((int)(((byte)(235)))));
            this.statusStripLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.statusStripLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelLeft});
            this.statusStripLeft.Location = new System.Drawing.Point(0, 0);
            this.statusStripLeft.Name = "statusStripLeft";
            this.statusStripLeft.Size = new System.Drawing.Size(362, 22);
            this.statusStripLeft.TabIndex = 0;
            this.statusStripLeft.Text = "statusStrip1";
            // 
            // toolStripStatusLabelLeft
            // 
            this.toolStripStatusLabelLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelLeft.Name = "toolStripStatusLabelLeft";
            this.toolStripStatusLabelLeft.Size = new System.Drawing.Size(347, 17);
            this.toolStripStatusLabelLeft.Spring = true;
            this.toolStripStatusLabelLeft.Text = "                  ";
            this.toolStripStatusLabelLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UserControlProjectCompare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.Controls.Add(this.panelCompare);
            this.Name = "UserControlProjectCompare";
            this.Size = new System.Drawing.Size(692, 458);
            this.Load += new System.EventHandler(this.UserControlProjectCompare_Load);
            this.SizeChanged += new System.EventHandler(this.UserControlProjectCompare_SizeChanged);
            this.panelCompare.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelRight.PerformLayout();
            this.statusStripRight.ResumeLayout(false);
            this.statusStripRight.PerformLayout();
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            this.statusStripLeft.ResumeLayout(false);
            this.statusStripLeft.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion

        private Panel panelCompare;
        private Panel panelRight;
        private Panel panelRightDetail;
        private StatusStrip statusStripRight;
        private ToolStripStatusLabel toolStripStatusLabelRight;
        private Splitter splitterLeft;
        private Panel panelLeft;
        private Panel panelLeftDetail;
        private StatusStrip statusStripLeft;
        private ToolStripStatusLabel toolStripStatusLabelLeft;
    }
}
