/*
 * Gives this assembly's dialogs a common look. Init sets the caption, font and size, and
 * AddButtonBar docks an OK/Cancel bar at the bottom. Grid builds a row-select grid whose columns
 * are described by 'name|caption|width' strings. AddButtonBar reads the form's client width, so it
 * should be called after Init has set the size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.CustomControls;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 本程序集对话框共用的外观: 窗体样式、底部确定/取消按钮栏、表格
    /// </summary>
    internal static class DialogHelper
    {
        /// <summary>
        /// 窗体标题、字体、大小; 居中于所有者, 不在任务栏显示
        /// </summary>
        internal static void Init(Form form, string caption, int width, int height)
        {
            form.Text = caption;
            form.Font = new Font("宋体", 9F);
            form.ClientSize = new Size(width, height);
            form.StartPosition = FormStartPosition.CenterParent;
            form.MaximizeBox = form.MinimizeBox = false;
            form.ShowInTaskbar = false;
        }

        /// <summary>
        /// 底部按钮栏: 左侧的附加按钮依次排列, 右侧为确定、取消. 确定由 okClick 决定结果, 取消返回 Cancel
        /// </summary>
        internal static Panel AddButtonBar(Form form, EventHandler okClick, params Button[] leftButtons)
        {
            Panel bar = new Panel { Dock = DockStyle.Bottom, Height = 38 };
            // Left buttons are 75 pixels wide with a 6-pixel gap, placed at x 8, 89, 170 and so
            // on.
            int x = 8;
            foreach (Button button in leftButtons)
            {
                button.SetBounds(x, 7, 75, 25);
                bar.Controls.Add(button);
                x += 81;
            }
            C1ButtonExtendOK ok = new C1ButtonExtendOK { Name = "buttonOk", Text = "确定", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            // Positions are computed from the form's client width; a width of 460 puts OK at x 298
            // and Cancel at x 378.
            ok.SetBounds(form.ClientSize.Width - 162, 7, 75, 25);
            // OK has no DialogResult of its own, so okClick must set the form's DialogResult to
            // close the form.
            ok.Click += okClick;
            C1ButtonExtendCancel cancel = new C1ButtonExtendCancel { Name = "buttonCancel", Text = "取消", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            cancel.SetBounds(form.ClientSize.Width - 82, 7, 75, 25);
            bar.Controls.AddRange(new Control[] { ok, cancel });
            form.Controls.Add(bar);
            // Enter triggers OK and Esc triggers Cancel.
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return bar;
        }

        /// <summary>
        /// 普通按钮
        /// </summary>
        internal static C1ButtonExtend Button(string name, string text, EventHandler click)
        {
            C1ButtonExtend button = new C1ButtonExtend { Name = name, Text = text };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// 充满窗体的表格, 一行表头; columns 依次为 名称|标题|宽度, 类型见 types(同序, null 为文字), 只有 editable 中的列可编辑
        /// </summary>
        internal static C0FlexGridExtend Grid(string[] columns, Type[] types, params string[] editable)
        {
            C0FlexGridExtend grid = new C0FlexGridExtend();
            grid.BeginInit();
            // One extra column is added for the fixed header column 0, so spec i goes to grid
            // column i + 1.
            grid.Cols.Count = columns.Length + 1;
            grid.Cols.Fixed = 1;
            for (int i = 0; i < columns.Length; i++)
            {
                // Each spec needs three parts with an integer width; otherwise the indexing or
                // int.Parse throws.
                string[] parts = columns[i].Split('|');
                C1.Win.C1FlexGrid.Column col = grid.Cols[i + 1];
                col.Name = parts[0];
                col.Caption = parts[1];
                col.Width = int.Parse(parts[2]);
                // types must have at least as many entries as columns.
                col.DataType = types[i] ?? typeof(string);
                // Editable columns are matched by column name with a case-sensitive comparison.
                col.AllowEditing = Array.IndexOf(editable, parts[0]) >= 0;
            }
            grid.EndInit();
            grid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            return grid;
        }
    }
}
