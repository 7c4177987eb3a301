/*
 * Hosts a left column of three buttons and shows, in the right panel, the user control stored in
 * the Tag of whichever button was clicked last. The base-parameter control is built in the
 * constructor, while the fee-rate and transport controls are built on first click and then reused.
 * ChangeUserControl highlights the chosen button, swaps the right panel's content and records the
 * fill mode in m_bFill, which Resize reuses to lay out the same control again. Mouse-wheel
 * scrolling inside the right panel is handled by hand, and every handler is detached when the
 * handle is destroyed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Base.BaseSetting;
using Model;
using Model.ResourceModel;
using Base.BaseData;
using Base.CustomControls;
using C1.Win.C1FlexGrid;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 基础信息
    /// </summary>
    public partial class UserControlBasicInformation : BaseUserControl
    {
        /// <summary>
        /// The button whose control is shown now; m_currentUICommand_OnActiveEvent uses it to show
        /// that control again.
        /// </summary>
        private C1.Win.C1Input.C1Button m_activeButton = null;
        StandardDesignLibManager m_libManager = null;
        public UserControlBasicInformation(StandardDesignLibManager libManager)
        {
            InitializeComponent();

            SetDoubleBuffered();
            m_libManager = libManager;

            // Tag is set before the click because ChangeUserControl only acts on a button whose
            // Tag is set.
            c1ButtonBasePara.Tag = new UserControlProjectBaseParam(m_libManager);
            c1ButtonBasePara.PerformClick();
            
        }
        /// <summary>
        /// 命令被激活通知事件。
        /// </summary>
        void m_currentUICommand_OnActiveEvent()
        {
            // Nothing has been shown yet, so there is nothing to show again.
            if (m_activeButton == null) return;
            // Dispatch is by the button's Name, so it only works for these three designer names.
            switch (m_activeButton.Name)
            {
                case "c1ButtonBasePara":
                    c1ButtonBasePara_Click(m_activeButton, null);
                    break;
                case "c1ButtonFeeRate":
                    c1ButtonFeeRate_Click(m_activeButton, null);
                    break;
                case "c1ButtonTransportRate":
                    c1ButtonTransportRate_Click(m_activeButton, null);
                    break;
            }
        }

        /// <summary>
        /// 保存数据。
        /// </summary>
        public void Save()
        {

        }

        private void UserControlBasicInformation_Paint(object sender, PaintEventArgs e) 
        {
            // Paints the whole client area with a vertical gradient from ColorStyle.
            ColorStyle.SetBackground(this.ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }

        private void UserControlBasicInformation_Load(object sender, EventArgs e)
        {
            // The wheel handler is attached on Load and removed in OnHandleDestroyed.
            this.MouseWheel += new MouseEventHandler(MouseWheel_Refresh);
        }
        private void MouseWheel_Refresh(Object sender, MouseEventArgs e)
        {
            Point loc = new Point(e.X, e.Y);
            // The wheel point is converted to screen coordinates before the right panel's
            // display rectangle is tested for it.
            loc = this.PointToScreen(loc);
            // The wheel point is compared with the right panel's display rectangle in screen
            // space.
            if (panelRight.RectangleToScreen(panelRight.DisplayRectangle).Contains(loc))
            {
                // Example: scroll value 200 and Delta 120 give a position of (0, 80), scrolling
                // up; a negative Delta scrolls down.
                panelRight.AutoScrollPosition = new Point(0, panelRight.VerticalScroll.Value - e.Delta);
                return;
            }
        }

        /// <summary>
        /// Fill mode of the control now shown, kept so Resize can use the same layout.
        /// </summary>
        private bool m_bFill = false;
        private void ChangeUserControl(Object sender, bool bFill)
        {
            // All three buttons are reset to the normal color before the chosen one is
            // highlighted.
            c1ButtonBasePara.BackColor = Color.FromArgb(193, 212, 241);
            c1ButtonFeeRate.BackColor = Color.FromArgb(193, 212, 241);
            c1ButtonTransportRate.BackColor = Color.FromArgb(193, 212, 241);

            m_bFill = bFill;
            C1.Win.C1Input.C1Button button = (C1.Win.C1Input.C1Button)sender;
            // A button with no Tag changes only the colors and the fill flag.
            if (button != null && button.Tag != null)
            {
                m_activeButton = button;
                button.BackColor = Color.FromArgb(211, 230, 242);
                UserControl control = (UserControl)button.Tag;
                // The panel shows one control at a time, so the previous one is removed.
                panelRight.Controls.Clear();
                if (bFill)
                {
                    control.Dock = DockStyle.Fill;
                }
                else
                {
                    control.SuspendLayout();
                    // Without docking, the control is sized to the panel at the moment of the
                    // switch and anchored to the left and right edges.
                    control.Bounds = new Rectangle(0, 0, panelRight.Width, panelRight.Height);
                    control.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
                    control.BringToFront();
                    control.ResumeLayout();
                }
                panelRight.Controls.Add(control);
            }
        }
        private void c1ButtonBasePara_Click(object sender, EventArgs e)
        {
            ChangeUserControl(sender, false);
        }
        /// <summary>
        /// 价差调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonFeeRate_Click(object sender, EventArgs e)
        {
            // The control is built once, when Tag is null or of another type, and then reused, so
            // its state is kept between switches.
            if (c1ButtonFeeRate.Tag as UserControlCofficentAdjustList == null)
            {
                c1ButtonFeeRate.Tag = new UserControlCofficentAdjustList(m_libManager);
            }
            // The fee-rate list is the only one shown docked to fill the panel.
            ChangeUserControl(sender, true);
        }
        private void c1ButtonTransportRate_Click(object sender, EventArgs e)
        {
            if (c1ButtonTransportRate.Tag as UserControlTransportParameterList == null)
            {
                c1ButtonTransportRate.Tag = new UserControlTransportParameterList(m_libManager);
            }
            ChangeUserControl(sender, false);
        }
        #region UnDisposed
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                this.MouseWheel -= new MouseEventHandler(MouseWheel_Refresh);
                c1ButtonTransportRate.Click -= new EventHandler(c1ButtonTransportRate_Click);
                c1ButtonFeeRate.Click -= new EventHandler(c1ButtonFeeRate_Click);
                c1ButtonBasePara.Click -= new EventHandler(c1ButtonBasePara_Click);
                this.Load -= new EventHandler(UserControlBasicInformation_Load);
                this.Paint -= new PaintEventHandler(UserControlBasicInformation_Paint);
                this.Resize -= new EventHandler(UserControlBasicInformation_Resize);
            }
            catch (Exception)
            {
            }
        }
        #endregion
        private void UserControlBasicInformation_Resize(object sender, EventArgs e)
        {
            // The control is removed and added again so it is laid out for the panel's new size,
            // with the fill mode recorded by ChangeUserControl.
            foreach (UserControl control in panelRight.Controls)
            {
                panelRight.Controls.Clear();
                if (m_bFill)
                {
                    control.Dock = DockStyle.Fill;
                }
                else
                {
                    control.SuspendLayout();
                    control.Bounds = new Rectangle(0, 0, panelRight.Width, panelRight.Height);
                    control.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
                    control.BringToFront();
                    control.ResumeLayout();
                }
                panelRight.Controls.Add(control);
            }
        }
    }
}
