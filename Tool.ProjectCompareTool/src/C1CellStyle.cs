/*
 * Creates three named foreground-color styles on a C1FlexGrid for marking compared cells, and
 * takes their colors from a ColorParameter. The constructor reads the ColorParameter colors only
 * once. Assigning ColorDetail afterward changes the object the property returns, but it does not
 * recolor styles already added to the grid.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using System.Drawing;
using Base.BaseSetting;


namespace Tool.ProjectCompareTool
{
    public class C1CellStyle
    {
        public CellStyle UnKnownColorStyle;
        public CellStyle DiffColorStyle;
        public CellStyle CompareStyle;
        private ColorParameter m_colorParameter = null;
        public ColorParameter ColorDetail
        {
            get
            {
                return this.m_colorParameter;
            }
            set 
            {
                this.m_colorParameter = value;
            }
        }
        public C1CellStyle(C1FlexGrid flexGrid)
        {
            this.m_colorParameter = new ColorParameter();
            // Each name is removed before Add, so constructing another instance on the same grid
            // replaces the earlier style instead of adding one under a name already taken; the
            // public field then refers to the newly added style.
            if (flexGrid.Styles.Contains("UnKnownColorStyle"))
            {
                flexGrid.Styles.Remove("UnKnownColorStyle");
            }
            this.UnKnownColorStyle = flexGrid.Styles.Add("UnKnownColorStyle");
            this.UnKnownColorStyle.ForeColor = this.m_colorParameter.UnknowFontColor;
            if (flexGrid.Styles.Contains("DiffColorStyle"))
            {
                flexGrid.Styles.Remove("DiffColorStyle");
            }
            this.DiffColorStyle = flexGrid.Styles.Add("DiffColorStyle");
            this.DiffColorStyle.ForeColor = this.m_colorParameter.DiffFontColor;
            if (flexGrid.Styles.Contains("CompareStyle"))
            {
                flexGrid.Styles.Remove("CompareStyle");
            }
            this.CompareStyle = flexGrid.Styles.Add("CompareStyle");
            // Unlike the other two styles, this color is fixed here and is not read from
            // ColorParameter.
            this.CompareStyle.ForeColor = Color.Black;
        }

    }

    /// <summary>
    /// Holds the default colors: red text for differing entries, green text for unknown ones, and
    /// two row background colors given as RGB. Each can be replaced through its setter, and the
    /// class also inherits whatever ColorStyle defines.
    /// </summary>
    public class ColorParameter : Base.BaseSetting.ColorStyle
    {
        #region 字段
        private Color m_diffFontColor = Color.Red;
        #endregion

        #region 属性
        public Color DiffFontColor
        {
            get
            {
                return this.m_diffFontColor;
            }
            set
            {
                this.m_diffFontColor = value;
            }
        }

        private Color m_unknowFontColor = Color.Green;
        public Color UnknowFontColor
        {
            get 
            {
                return this.m_unknowFontColor;
            }
            set
            { 
                this.m_unknowFontColor = value; 
            }
        }

        private Color m_diffRowBackColor = Color.FromArgb(254, 226, 233);
        public Color DiffRowBackColor
        {
            get
            {
                return this.m_diffRowBackColor;
            }
            set
            {
                this.m_diffRowBackColor = value;
            }
        }

        private Color m_unknowRowBackColor = Color.FromArgb(180, 220, 224);
        public Color UnknowRowBackColor
        {
            get
            {
                return this.m_unknowRowBackColor;
            }
            set
            {
                this.m_unknowRowBackColor = value;
            }
        }
        #endregion
    }

    
}
