/*
 * A placeholder user control whose only content is a docked, read-only grid with one visible
 * column captioned for quantity information. Apart from designer setup and disposal, it has no
 * logic.
 */
using Base.BaseData;
using Base.CustomControls;

namespace UI.ResourceManager
{
    public class UserControlNull : System.Windows.Forms.UserControl
    {
        #region 需要UI进行清理的对象

        private C0FlexGridExtend c0FlexGridExtendCalcRule;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlNull));
            c0FlexGridExtendCalcRule = new C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)c0FlexGridExtendCalcRule).BeginInit();
            SuspendLayout();
            // 
            // c0FlexGridExtendCalcRule
            // 
            c0FlexGridExtendCalcRule.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            c0FlexGridExtendCalcRule.BackColor = System.Drawing.Color.White;
            c0FlexGridExtendCalcRule.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            c0FlexGridExtendCalcRule.ColumnInfo = "2,1,0,0,0,100,Columns:0{Width:28;Name:\"Index\";Visible:False;}\t1{AllowSorting:Fals" +
    "e;Name:\"Rule\";Caption:\"工程量信息\";AllowEditing:False;Style:\"DataType:System.String;" +
    "TextAlign:LeftCenter;\";}\t";
            c0FlexGridExtendCalcRule.Dock = System.Windows.Forms.DockStyle.Fill;
            c0FlexGridExtendCalcRule.ExtendLastCol = true;
            c0FlexGridExtendCalcRule.Font = new System.Drawing.Font("宋体", 9F);
            c0FlexGridExtendCalcRule.Location = new System.Drawing.Point(0, 0);
            c0FlexGridExtendCalcRule.Name = "c0FlexGridExtendCalcRule";
            c0FlexGridExtendCalcRule.Rows.Count = 2;
            c0FlexGridExtendCalcRule.Rows.DefaultSize = 20;
            c0FlexGridExtendCalcRule.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            c0FlexGridExtendCalcRule.Size = new System.Drawing.Size(603, 150);
            c0FlexGridExtendCalcRule.StyleInfo = resources.GetString("c0FlexGridExtendCalcRule.StyleInfo");
            c0FlexGridExtendCalcRule.TabIndex = 2;
            // 
            // UserControlNull
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(c0FlexGridExtendCalcRule);
            Name = "UserControlNull";
            Size = new System.Drawing.Size(603, 150);
            ((System.ComponentModel.ISupportInitialize)c0FlexGridExtendCalcRule).EndInit();
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region 自定义逻辑代码

        public UserControlNull()
        {
            InitializeComponent();
            
        }

        #endregion
    }
}
