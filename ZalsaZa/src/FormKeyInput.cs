/*
 * Floating tool window with one button per character that types the clicked character into the
 * control holding focus in FormMain or its active MDI child. It shows without activation, and its
 * buttons take no tab stop, so focus stays in the main window while clicking. The owner must set
 * FormParent: without it clicks do nothing. On close the form calls FormParent.ResetButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;

namespace ZalsaZa
{
    /// <summary>
    /// 特殊字符输入窗口：点击字符按钮，把字符输入主窗口当前获得焦点的编辑框
    /// </summary>
    public class FormKeyInput : BaseC1From
    {
        /// <summary>
        /// 主窗口，关闭时通知其复位快捷键监护按钮
        /// </summary>
        public FormMain FormParent = null;

        /// <summary>
        /// 标题栏是否按激活状态绘制，由主窗口维护
        /// </summary>
        public bool Active = false;

        private FlowLayoutPanel m_panelKeys;

        public FormKeyInput()
        {
            Text = "特殊字符";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ClientSize = new Size(240, 120);
            m_panelKeys = new FlowLayoutPanel();
            m_panelKeys.Dock = DockStyle.Fill;
            Controls.Add(m_panelKeys);
        }

        /// <summary>
        /// 点击按钮时不抢主窗口的焦点
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// 每个字符一个按钮
        /// </summary>
        public void InitKey(string keys)
        {
            // Clearing first makes each call replace the previous set. A null string gives an
            // empty panel, and whitespace is skipped, so "a b" yields two buttons.
            m_panelKeys.Controls.Clear();
            foreach (char key in keys ?? string.Empty)
            {
                if (char.IsWhiteSpace(key)) continue;
                Button button = new Button();
                button.Text = key.ToString();
                button.Size = new Size(28, 26);
                button.Margin = new Padding(1);
                button.TabStop = false;
                button.Click += new EventHandler(buttonKey_Click);
                m_panelKeys.Controls.Add(button);
            }
        }

        private void buttonKey_Click(object sender, EventArgs e)
        {
            Control target = GetFocusedControl();
            if (target == null) return;
            string key = ((Button)sender).Text;
            TextBoxBase textBox = target as TextBoxBase;
            if (textBox != null)
            {
                // Assigning SelectedText replaces the selection, or inserts at the caret when
                // nothing is selected, without moving focus.
                textBox.SelectedText = key;
            }
            else
            {
                // Other controls are focused first because SendKeys delivers to the window that
                // has focus.
                target.Focus();
                SendKeys.Send(key);
            }
        }

        /// <summary>
        /// 主窗口（或其活动子窗口）中获得焦点的控件
        /// </summary>
        private Control GetFocusedControl()
        {
            if (FormParent == null) return null;
            // The active MDI child is preferred, falling back to the main form itself.
            ContainerControl container = (ContainerControl)FormParent.ActiveMdiChild ?? FormParent;
            Control control = container.ActiveControl;
            // Descends through nested containers, such as user controls, down to the innermost
            // active control.
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
            {
                control = ((ContainerControl)control).ActiveControl;
            }
            return control;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (FormParent != null)
            {
                FormParent.ResetButton();
            }
        }
    }
}
