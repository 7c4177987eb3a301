/*
 * Shows a bill's calculation rule as a single text cell and, when editing is allowed, writes each
 * edit back into that bill's CalcRule.
 */
using System.Windows.Forms;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;

namespace UI.Resource.StandardDesignLib
{
    /// <summary>
    /// 标准设计清单的计算规则(CalcRule): 一行文字, 可编辑时改动直接写回清单
    /// </summary>
    public class UserControlCalcRule : UserControl
    {
        private C0FlexGridExtend c0FlexGridExtendCalcRule;
        /// <summary>
        /// 当前的清单
        /// </summary>
        private ResStandardDesignBillEntity m_currentBill = null;

        public UserControlCalcRule()
        {
            c0FlexGridExtendCalcRule = new C0FlexGridExtend();
            c0FlexGridExtendCalcRule.Name = "c0FlexGridExtendCalcRule";
            c0FlexGridExtendCalcRule.ColumnInfo = "2,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{AllowSorting:False;Name:\"Rule\";Caption:\"计算规则\";Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t";
            c0FlexGridExtendCalcRule.Dock = DockStyle.Fill;
            c0FlexGridExtendCalcRule.ExtendLastCol = true;
            // The header plus one data row; row 1 always holds the rule text.
            c0FlexGridExtendCalcRule.Rows.Count = 2;
            c0FlexGridExtendCalcRule.Rows.DefaultSize = 20;
            c0FlexGridExtendCalcRule.AfterEdit += c0FlexGridExtendCalcRule_AfterEdit;
            this.Controls.Add(c0FlexGridExtendCalcRule);
            this.Name = "UserControlCalcRule";
            this.Size = new System.Drawing.Size(603, 150);
        }

        /// <summary>
        /// 显示清单的计算规则; editable 为假时只读
        /// </summary>
        public void ShowCalcRule(ResStandardDesignBillEntity billQuantity, bool editable = false)
        {
            m_currentBill = billQuantity;
            c0FlexGridExtendCalcRule[1, "Rule"] = billQuantity.CalcRule;
            // Editing is switched for the whole grid, which has only the one rule cell to edit.
            c0FlexGridExtendCalcRule.AllowEditing = editable;
        }

        private void c0FlexGridExtendCalcRule_AfterEdit(object sender, RowColEventArgs e)
        {
            // Edits made before any bill is shown are dropped.
            if (m_currentBill != null)
            {
                // The displayed text replaces CalcRule on every edit, whether or not it changed.
                m_currentBill.CalcRule = c0FlexGridExtendCalcRule.GetDataDisplay(e.Row, e.Col);
            }
        }
    }
}
