/*
 * Builds the shared shell of the small dialogs in this namespace. Init styles the form and adds a
 * bottom bar with OK and Cancel. Grid builds a flex grid with one header row from column spec
 * strings. Dialogs add the grid and their own docked panels, then bring the grid to front so it
 * fills the space the bars leave.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.CustomControls;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 本项目几个小对话框的公共布局: 窗体样式、底部确定/取消按钮栏、表格
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// 窗体标题、字体、大小; 居中于所有者, 不在任务栏显示; 底部确定(由okClick决定结果)、取消按钮
        /// </summary>
        internal static void Init(Form form, string caption, int width, int height, EventHandler okClick)
        {
            form.Text = caption;
            form.Font = new Font("宋体", 9F);
            form.ClientSize = new Size(width, height);
            form.StartPosition = FormStartPosition.CenterParent;
            form.MaximizeBox = form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            Panel bar = new Panel { Dock = DockStyle.Bottom, Height = 38 };
            C1ButtonExtendOK ok = new C1ButtonExtendOK { Name = "buttonOk", Text = "确定", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            // The buttons are placed from the right edge of the given width, OK at width-162 and
            // Cancel at width-82, each 75 wide. With width 600, OK spans 438 to 513 and Cancel
            // spans 518 to 593.
            ok.SetBounds(width - 162, 7, 75, 25);
            // Cancel closes the dialog through its DialogResult, but OK has none. okClick must set
            // DialogResult itself, and returning without setting it keeps the dialog open.
            ok.Click += okClick;
            C1ButtonExtendCancel cancel = new C1ButtonExtendCancel { Name = "buttonCancel", Text = "取消", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            cancel.SetBounds(width - 82, 7, 75, 25);
            bar.Controls.AddRange(new Control[] { ok, cancel });
            form.Controls.Add(bar);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }

        /// <summary>
        /// 充满所在容器的表格, 一行表头; columns 依次为 名称|标题|宽度, 类型见 types(同序, null为文字), 只有 editable 中的列可编辑
        /// </summary>
        internal static C0FlexGridExtend Grid(string[] columns, Type[] types, params string[] editable)
        {
            C0FlexGridExtend grid = new C0FlexGridExtend { Dock = DockStyle.Fill };
            // Column 0 is the fixed header column, so spec i goes to column i+1. Rows.Count of 1
            // leaves only the header row, so data rows start at index 1.
            grid.Cols.Count = columns.Length + 1;
            grid.Cols.Fixed = 1;
            grid.Rows.Count = 1;
            for (int i = 0; i < columns.Length; i++)
            {
                string[] parts = columns[i].Split('|');
                C1.Win.C1FlexGrid.Column col = grid.Cols[i + 1];
                col.Name = parts[0];
                col.Caption = parts[1];
                // A non-numeric width makes int.Parse throw, and types needs an entry for every
                // spec.
                col.Width = int.Parse(parts[2]);
                col.DataType = types[i] ?? typeof(string);
                col.AllowEditing = Array.IndexOf(editable, parts[0]) >= 0;
            }
            return grid;
        }
    }
}
