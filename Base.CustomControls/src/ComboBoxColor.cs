/*
 * A drop-down list of color names, drawn by the control itself: InitItems loads the names from
 * ColorHeper.GetColorList and selects the first, OnDrawItem paints each entry as a small filled
 * swatch followed by its name, and the two properties read and set the choice through Text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Base.CustomControls
{
    public class ComboBoxColor : ComboBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public ComboBoxColor()
        {
            InitializeComponent();
            InitItems();
        }

        public ComboBoxColor(IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            this.SuspendLayout();

            this.DoubleBuffered = true;
            container.Add(this);
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
            InitItems();
            this.ResumeLayout();
        }

        /// <summary>
        /// 初始化Items
        /// </summary>
        private void InitItems()
        {
            BeginUpdate();
            // OwnerDrawFixed makes the list call OnDrawItem for every entry.
            DrawMode = DrawMode.OwnerDrawFixed;
            // DropDownList stops free typing, so Text always holds one of the listed names.
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items.Clear();         
            Items.AddRange(ColorHeper.GetColorList());          
            // This needs a non-empty list, because setting index 0 on an empty list throws.
            SelectedIndex = 0;
            EndUpdate();
            
        }

        /// <summary>
        /// 绘制列表
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to draw.
            if (e.Index < 0) return;
            string colorName = Items[e.Index].ToString();
            SolidBrush solidBrush = new SolidBrush(Color.FromName(colorName));//定义画刷
            Font font = new Font("宋体", 9);//定义字体
            Rectangle r = e.Bounds;
            // For bounds (0,0,100,16) this gives (2,2,96,12), so the swatch is 20x12 at (2,2) and
            // the name starts at x=24.
            r.Inflate(-2, -2);
            Rectangle r2 = new Rectangle(r.Location, new Size(20, r.Height));//定义绘制颜色的矩形区域
            e.Graphics.FillRectangle(solidBrush, r2);//填充颜色
            e.Graphics.DrawRectangle(Pens.Black, r2);//绘制轮廓
            e.Graphics.DrawString(colorName, font, Brushes.Black, r.X + 22, r.Y);//绘制颜色名称
        }

        public string SelectColorName
        {
            get
            {
                return Text;
            }
            set
            {
                // A name that is not in the list is ignored and the current selection stays.
                if (Items.Contains(value)) Text = value;
            }
        }

        public Color SelectColor
        {
            get
            {
                return Color.FromName(Text);
            }
        }
    }
}
