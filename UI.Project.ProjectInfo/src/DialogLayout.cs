/*
 * Shared helpers that lay out the small dialogs of this project in code. Init sets up a fixed,
 * centred form with OK and Cancel buttons anchored to the given client size. Add places a
 * right-aligned caption label with an input control beside it on any container.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.CustomControls;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 本项目中几个小对话框的公共布局：固定边框、居中，底部确定/取消按钮
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Buttons are placed from the client size: OK at width-170 and Cancel at width-85, both 35
        /// above the bottom, so 320×130 puts them at (150,95) and (235,95). Cancel closes through
        /// its DialogResult, but OK has none, so okClick must set DialogResult and close the form
        /// itself. AcceptButton and CancelButton bind Enter and Esc to these buttons.
        /// </summary>
        internal static void Init(Form form, string caption, int width, int height, EventHandler okClick)
        {
            form.Text = caption;
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Font = new Font("宋体", 9F);
            C1ButtonExtendOK buttonOk = new C1ButtonExtendOK();
            buttonOk.Name = "buttonOk";
            buttonOk.Text = "确定";
            buttonOk.Bounds = new Rectangle(width - 170, height - 35, 75, 25);
            buttonOk.Click += okClick;
            C1ButtonExtendCancel buttonCancel = new C1ButtonExtendCancel();
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = "取消";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Bounds = new Rectangle(width - 85, height - 35, 75, 25);
            form.Controls.Add(buttonOk);
            form.Controls.Add(buttonCancel);
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
        }

        /// <summary>
        /// 在容器的(x, y)放一个说明标签和输入控件
        /// </summary>
        internal static T Add<T>(Control parent, string caption, T edit, int x, int y, int labelWidth, int editWidth) where T : Control
        {
            Label label = new Label();
            label.Text = caption;
            label.TextAlign = ContentAlignment.MiddleRight;
            label.Bounds = new Rectangle(x, y, labelWidth, 21);
            // The input starts 5 pixels after the label: x 20 with labelWidth 200 puts it at x
            // 225, and both are 21 high. The control is returned so callers can keep a typed
            // reference.
            edit.Bounds = new Rectangle(x + labelWidth + 5, y, editWidth, 21);
            parent.Controls.Add(label);
            parent.Controls.Add(edit);
            return edit;
        }
    }
}
