namespace UI.Project.QuantityEdit
{
    partial class UserControlBillCalcRule
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlBillCalcRule));
            this.C0FlexGridCalcRule = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridCalcRule)).BeginInit();
            this.SuspendLayout();
            // 
            // C0FlexGridCalcRule
            // 
            this.C0FlexGridCalcRule.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.C0FlexGridCalcRule.BackColor = System.Drawing.Color.White;
            this.C0FlexGridCalcRule.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.C0FlexGridCalcRule.ColumnInfo = "2,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{Width:100;Name:\"CalcRule\";Caption:\"计算规则\";Style:\"TextAlign:LeftCenter;\";}\t";
            this.C0FlexGridCalcRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C0FlexGridCalcRule.ExtendLastCol = true;
            this.C0FlexGridCalcRule.Font = new System.Drawing.Font("宋体", 9F);
            this.C0FlexGridCalcRule.Location = new System.Drawing.Point(0, 0);
            this.C0FlexGridCalcRule.Name = "C0FlexGridCalcRule";
            this.C0FlexGridCalcRule.Rows.DefaultSize = 20;
            this.C0FlexGridCalcRule.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.C0FlexGridCalcRule.Size = new System.Drawing.Size(467, 382);
            this.C0FlexGridCalcRule.StyleInfo = resources.GetString("C0FlexGridCalcRule.StyleInfo");
            this.C0FlexGridCalcRule.TabIndex = 1;
            this.C0FlexGridCalcRule.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.OnbillCalcRuleChange);
            // 
            // UserControlBillCalcRule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.C0FlexGridCalcRule);
            this.Name = "UserControlBillCalcRule";
            this.Size = new System.Drawing.Size(467, 382);
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridCalcRule)).EndInit();
            this.ResumeLayout(false);
        }

        private Base.CustomControls.C0FlexGridExtend C0FlexGridCalcRule;
    }
}
