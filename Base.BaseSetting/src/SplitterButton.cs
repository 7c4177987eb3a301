/*
 * Turns a Splitter into a collapse toggle. AddShowHideEvent puts a small clickable label on it, a
 * click hides or shows the control docked before the splitter, and a resize keeps the label
 * vertically centred. The label's text records the current state and its Tag carries the ToolTip,
 * so the static handlers need no other state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Base.BaseSetting
{
    public class SplitterButton
    {
        public static void AddShowHideEvent(Splitter sptControl)
        {
            Label label = new Label();
            label.Text = "3";
            // The label draws "3" and "4" with the Marlett symbol font, and label_Click compares
            // against these exact strings to tell the state.
            label.Font = new Font("marlett",Convert.ToInt16(9),FontStyle.Regular,GraphicsUnit.Point,Convert.ToByte(2));
            label.AutoSize = true;
            // Y is roughly centred: a splitter 400 high with a label 13 high gives 400/2 - 13 =
            // 187. X is -4, so the label sits partly off the 5-wide splitter.
            label.Location = new Point(Convert.ToInt16(-4), Convert.ToInt16(sptControl.Height / 2 - label.Height));
            label.Cursor = Cursors.Hand;
            label.ForeColor = Color.Green;
            sptControl.Controls.Add(label);
            sptControl.Width = Convert.ToInt16(5);
            label.Click += new EventHandler(label_Click);
            // splitter_Resize takes Controls[0] as this label, so the splitter is expected to
            // carry no earlier child control.
            sptControl.Resize += new EventHandler(splitter_Resize);

            ToolTip showAndHideControl = new ToolTip();
            showAndHideControl.SetToolTip(label, "隐藏左边的的控件");
            label.Tag = showAndHideControl;
        }

        private static void label_Click(Object sender,EventArgs e)
        {
            Label label = sender as Label;
            Control leftControl = null;
            // Finds the first sibling docked the same way as the splitter, Left or Top, that is
            // hidden or lies before it. A hidden control is accepted because its position no
            // longer counts. For splitters docked any other way nothing matches, so the click does
            // nothing.
            Splitter splitter = label.Parent as Splitter;
            Control parent = splitter.Parent;

            //找到分割条左边的控件:可见或在最左侧
            //将左边的控件隐藏
            foreach (Control c in parent.Controls)
            {
                if(!c.Equals(splitter))
                {
                    //竖直方向
                    if(splitter.Dock == DockStyle.Left)
                    {
                        if (c.Dock == DockStyle.Left && (!c.Visible || c.Left < splitter.Left))
                        {
                            leftControl = c;
                            break;
                        }
                    }
                    else if(splitter.Dock == DockStyle.Top)
                    {
                        if (c.Dock == DockStyle.Top && (!c.Visible || c.Top < splitter.Top))
                        {
                            leftControl = c;
                            break;
                        }
                    }
                }
            }

            if(leftControl != null)
            {
                ToolTip showAndHideControl = label.Tag as ToolTip;
                // "3" means the control is showing, so this click hides it and switches the text
                // to "4". The tooltip text follows the same switch.
                if(label.Text == "3")
                {
                    label.Text = "4";
                    showAndHideControl.SetToolTip(label, "显示左边的的控件");
                    leftControl.Visible = false;
                }
                else
                {
                    label.Text = "3";
                    showAndHideControl.SetToolTip(label, "隐藏左边的的控件");
                    leftControl.Visible = true;
                }
            }
        }

        private static void splitter_Resize(Object sender,EventArgs e)
        {
            Splitter splitter = sender as Splitter;
            Label label = splitter.Controls[0] as Label;
            label.Location = new Point(Convert.ToInt16(-4), Convert.ToInt16(splitter.Height / 2 - label.Height));
        }
    }
}
