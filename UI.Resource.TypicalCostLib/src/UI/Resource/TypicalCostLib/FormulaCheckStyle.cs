/*
 * Creates four named cell styles on a C1FlexGrid for marking formula-check results: a loop, an
 * unknown variable, an invalid formula and a selected loop cell. InitStyle must be called before
 * the style fields are read, because they stay null until then. Styles are added to and removed
 * from the grid by the names in the string fields at the bottom of the class.
 */
namespace UI.Resource.TypicalCostLib
{
    public class FormulaCheckStyle
    {
        public C1.Win.C1FlexGrid.CellStyle LoopColorStyle;
        public C1.Win.C1FlexGrid.CellStyle UnknownVarColorStyle;
        public C1.Win.C1FlexGrid.CellStyle InvalidFormulaColorStyle;
        public C1.Win.C1FlexGrid.CellStyle LoopSelectColorStyle;

        /// <summary>
        /// Existing styles with the same names are removed first, so calling this again on the same
        /// grid replaces them. LoopSelectColorStyle copies LoopColorStyle's fore color, so it must
        /// be created after LoopColorStyle.
        /// </summary>
        public void InitStyle(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
        {
            UnInitStyle(flexGrid);
            LoopColorStyle = flexGrid.Styles.Add(LoopStyleCode);
            LoopColorStyle.ForeColor = System.Drawing.Color.Red;

            UnknownVarColorStyle = flexGrid.Styles.Add(UnknownVarStyleCode);
            UnknownVarColorStyle.ForeColor = System.Drawing.Color.FromArgb(230, 0, 0);

            InvalidFormulaColorStyle = flexGrid.Styles.Add(InvalidFormulaStyleCode);
            InvalidFormulaColorStyle.ForeColor = System.Drawing.Color.FromArgb(200, 0, 0);

            LoopSelectColorStyle = flexGrid.Styles.Add(LoopSelectStyleCode);
            LoopSelectColorStyle.BackColor = System.Drawing.Color.Wheat;
            LoopSelectColorStyle.ForeColor = LoopColorStyle.ForeColor;
        }

        /// <summary>
        /// Each removal is guarded by Contains, so on a grid that never had these styles this does
        /// nothing.
        /// </summary>
        private void UnInitStyle(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
        {
            if (flexGrid.Styles.Contains(LoopStyleCode))
            {
                flexGrid.Styles.Remove(LoopStyleCode);
            }
            if (flexGrid.Styles.Contains(UnknownVarStyleCode))
            {
                flexGrid.Styles.Remove(UnknownVarStyleCode);
            }
            if (flexGrid.Styles.Contains(InvalidFormulaStyleCode))
            {
                flexGrid.Styles.Remove(InvalidFormulaStyleCode);
            }
            if (flexGrid.Styles.Contains(LoopSelectStyleCode))
            {
                flexGrid.Styles.Remove(LoopSelectStyleCode);
            }
        }

        /// <summary>
        /// These are the grid style names. UnInitStyle looks styles up by them, so changing one
        /// after InitStyle leaves the old style in the grid.
        /// </summary>
        public string LoopStyleCode = "LoopColorStyle";
        public string UnknownVarStyleCode = "UnknownVarColorStyle";
        public string InvalidFormulaStyleCode = "InvalidFormulaColorStyle";
        public string LoopSelectStyleCode = "LoopSelectStyleCode";
    }
}
