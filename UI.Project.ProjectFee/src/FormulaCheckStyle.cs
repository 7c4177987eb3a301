/*
 * Registers named cell styles on a C1FlexGrid to highlight formula problems: loops, unknown
 * variables, invalid expressions, and the variable selected within a loop. InitStyle first removes
 * any styles with the same names and then adds them again, so it can be called repeatedly on the
 * same grid. The style names are public fields read at call time, so the names used are whatever
 * the fields hold when InitStyle runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using C1.Win.C1FlexGrid;

namespace UI.Project.ProjectFee
{
    public class FormulaCheckStyle
    {
        /// <summary>
        /// 构件表达式循环时提示的颜色控制
        /// </summary>
        public   CellStyle LoopColorStyle;
        /// <summary>
        /// 表达式中存在未识别的变量时候提示颜色
        /// </summary>
        public   CellStyle UnknownVarColorStyle;
        /// <summary>
        /// 表达式中存在非法表达式的时候提示颜色
        /// </summary>
        public CellStyle InvalidFormulaColorStyle;

        /// <summary>
        /// 循环中选中某个变量的时候的颜色控制
        /// </summary>
        public   CellStyle LoopSelectColorStyle;
        public  void InitStyle(C1FlexGrid flexGrid)
        {
            // Removing first means repeated calls replace these styles instead of adding them a
            // second time.
            UnInitStyle(flexGrid);
            LoopColorStyle = flexGrid.Styles.Add(LoopStyleCode);
            LoopColorStyle.ForeColor = Color.Red;

            UnknownVarColorStyle = flexGrid.Styles.Add(UnknownVarStyleCode);
            // The three error styles use red text of falling intensity, 255, 230 and 200, so each
            // kind of problem gets a slightly different shade.
            UnknownVarColorStyle.ForeColor = Color.FromArgb(230, 0, 0);

            InvalidFormulaColorStyle = flexGrid.Styles.Add(InvalidFormulaStyleCode);
            InvalidFormulaColorStyle.ForeColor = Color.FromArgb(200, 0, 0);

            LoopSelectColorStyle = flexGrid.Styles.Add(LoopSelectStyleCode);
            LoopSelectColorStyle.BackColor = Color.Wheat;
            // The selected style copies the loop foreground so it keeps the loop text colour and
            // differs only by its wheat background. This depends on LoopColorStyle having been
            // assigned just above.
            LoopSelectColorStyle.ForeColor = LoopColorStyle.ForeColor;
        }

        /// <summary>
        /// Each style is removed only when the grid contains a style of that name, so a grid
        /// without them is left unchanged.
        /// </summary>
        private  void UnInitStyle(C1FlexGrid flexGrid)
        {
            if (flexGrid.Styles.Contains(LoopStyleCode) == true)
            {
                flexGrid.Styles.Remove(LoopStyleCode);
            }
            if (flexGrid.Styles.Contains(UnknownVarStyleCode) == true)
            {
                flexGrid.Styles.Remove(UnknownVarStyleCode);
            }
            if (flexGrid.Styles.Contains(InvalidFormulaStyleCode) == true)
            {
                flexGrid.Styles.Remove(InvalidFormulaStyleCode);
            }
            if (flexGrid.Styles.Contains(LoopSelectStyleCode) == true)
            {
                flexGrid.Styles.Remove(LoopSelectStyleCode);
            }
            
        }
        /// <summary>
        /// These names are the keys used both to add and to remove the styles, so changing one
        /// after InitStyle leaves the earlier style on the grid.
        /// </summary>
        public String LoopStyleCode = "LoopColorStyle";
        public String UnknownVarStyleCode = "UnknownVarColorStyle";
        public String InvalidFormulaStyleCode = "InvalidFormulaColorStyle";
        public String LoopSelectStyleCode = "LoopSelectStyleCode";

    }
}
