/*
 * Shows a parameter-settings window: a top strip of five buttons, each of which swaps a page into
 * the bottom panel. Each button's Tag holds its page, built with the shared library manager. The
 * basic-parameter page is built on Load; the others are built on their first click and then
 * reused, so a page keeps its state while the user switches away. ChangeUserControl does all the
 * swapping and records in m_bFill whether the page is docked or sized by hand. The Resize handler
 * reads m_bFill to lay the page out again when the form changes size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Base.BaseSetting;
using Base.CustomControls;
using Model.ResourceModel;
using TypicalCostLib;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 调整系数、架设费用标准界面
    /// </summary>
    public class FormParameterSetting : BaseC1From
    {
        #region 窗体设计器

        #region Windows 窗体设计器生成的代码
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelTop;
        private Base.CustomControls.GlassButton glassButtonBasePara;
        private System.Windows.Forms.Panel panelBottom;
        private Base.CustomControls.GlassButton glassButtonFeeRate;
        private Base.CustomControls.GlassButton glassButtonTransportRate;
        private Base.CustomControls.GlassButton glassButtonEarthRate;
        private Base.CustomControls.GlassButton glassButtonCollectFee;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, which is the standard
            // Dispose pattern: finalizer-driven calls pass false and must not touch other managed
            // objects.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panelBottom (Fill) is added to Controls before panelTop (Top), so panelTop is docked
        /// first and takes its 100 pixels. The fill panel then gets only what is left, 882x442 of
        /// the 882x542 client area. The buttons sit 110 pixels apart, at x = 30, 140, 250, 360 and
        /// 470.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormParameterSetting));
            this.panelTop = new System.Windows.Forms.Panel();
            this.glassButtonCollectFee = new Base.CustomControls.GlassButton();
            this.glassButtonEarthRate = new Base.CustomControls.GlassButton();
            this.glassButtonTransportRate = new Base.CustomControls.GlassButton();
            this.glassButtonFeeRate = new Base.CustomControls.GlassButton();
            this.glassButtonBasePara = new Base.CustomControls.GlassButton();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTop.BackgroundImage")));
            this.panelTop.Controls.Add(this.glassButtonCollectFee);
            this.panelTop.Controls.Add(this.glassButtonEarthRate);
            this.panelTop.Controls.Add(this.glassButtonTransportRate);
            this.panelTop.Controls.Add(this.glassButtonFeeRate);
            this.panelTop.Controls.Add(this.glassButtonBasePara);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(882, 100);
            this.panelTop.TabIndex = 0;
            // 
            // glassButtonCollectFee
            // 
            this.glassButtonCollectFee.BackColor = System.Drawing.Color.Transparent;
            this.glassButtonCollectFee.Font = new System.Drawing.Font("宋体", 9F);
            this.glassButtonCollectFee.Icon = ((System.Drawing.Bitmap)(resources.GetObject("glassButtonCollectFee.Icon")));
            this.glassButtonCollectFee.Location = new System.Drawing.Point(470, 12);
            this.glassButtonCollectFee.Name = "glassButtonCollectFee";
            this.glassButtonCollectFee.Size = new System.Drawing.Size(73, 81);
            this.glassButtonCollectFee.TabIndex = 4;
            this.glassButtonCollectFee.Text = "取费表";
            this.glassButtonCollectFee.Click += new System.EventHandler(this.glassButtonCollectFee_Click);
            // 
            // glassButtonEarthRate
            // 
            this.glassButtonEarthRate.BackColor = System.Drawing.Color.Transparent;
            this.glassButtonEarthRate.Font = new System.Drawing.Font("宋体", 9F);
            this.glassButtonEarthRate.Icon = ((System.Drawing.Bitmap)(resources.GetObject("glassButtonEarthRate.Icon")));
            this.glassButtonEarthRate.Location = new System.Drawing.Point(360, 12);
            this.glassButtonEarthRate.Name = "glassButtonEarthRate";
            this.glassButtonEarthRate.Size = new System.Drawing.Size(73, 81);
            this.glassButtonEarthRate.TabIndex = 3;
            this.glassButtonEarthRate.Text = "土质比例";
            this.glassButtonEarthRate.Click += new System.EventHandler(this.glassButtonEarthRate_Click);
            // 
            // glassButtonTransportRate
            // 
            this.glassButtonTransportRate.BackColor = System.Drawing.Color.Transparent;
            this.glassButtonTransportRate.Font = new System.Drawing.Font("宋体", 9F);
            this.glassButtonTransportRate.Icon = ((System.Drawing.Bitmap)(resources.GetObject("glassButtonTransportRate.Icon")));
            this.glassButtonTransportRate.Location = new System.Drawing.Point(250, 12);
            this.glassButtonTransportRate.Name = "glassButtonTransportRate";
            this.glassButtonTransportRate.Size = new System.Drawing.Size(73, 81);
            this.glassButtonTransportRate.TabIndex = 2;
            this.glassButtonTransportRate.Text = "运输参数";
            this.glassButtonTransportRate.Click += new System.EventHandler(this.glassButtonTransportRate_Click);
            // 
            // glassButtonFeeRate
            // 
            this.glassButtonFeeRate.BackColor = System.Drawing.Color.Transparent;
            this.glassButtonFeeRate.Font = new System.Drawing.Font("宋体", 9F);
            this.glassButtonFeeRate.Icon = ((System.Drawing.Bitmap)(resources.GetObject("glassButtonFeeRate.Icon")));
            this.glassButtonFeeRate.Location = new System.Drawing.Point(140, 12);
            this.glassButtonFeeRate.Name = "glassButtonFeeRate";
            this.glassButtonFeeRate.Size = new System.Drawing.Size(73, 81);
            this.glassButtonFeeRate.TabIndex = 1;
            this.glassButtonFeeRate.Text = "编制年价差";
            this.glassButtonFeeRate.Click += new System.EventHandler(this.glassButtonFeeRate_Click);
            // 
            // glassButtonBasePara
            // 
            this.glassButtonBasePara.BackColor = System.Drawing.Color.Transparent;
            this.glassButtonBasePara.Font = new System.Drawing.Font("宋体", 9F);
            this.glassButtonBasePara.Icon = ((System.Drawing.Bitmap)(resources.GetObject("glassButtonBasePara.Icon")));
            this.glassButtonBasePara.Location = new System.Drawing.Point(30, 12);
            this.glassButtonBasePara.Name = "glassButtonBasePara";
            this.glassButtonBasePara.Size = new System.Drawing.Size(73, 81);
            this.glassButtonBasePara.TabIndex = 0;
            this.glassButtonBasePara.Text = "基本参数";
            this.glassButtonBasePara.Click += new System.EventHandler(this.glassButtonBasePara_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.White;
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 100);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(882, 442);
            this.panelBottom.TabIndex = 1;
            // 
            // FormParameterSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 542);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormParameterSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置取费参数";
            this.Load += new System.EventHandler(this.FormParameterSetting_Load);
            this.Resize += new System.EventHandler(this.FormParameterSetting_Resize);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// True when the shown page is docked Fill, false when it is given explicit bounds.
        /// ChangeUserControl sets it and FormParameterSetting_Resize reads it.
        /// </summary>
        private bool m_bFill = false; // 当前是否填充

        /// <summary>
        /// The button whose page was last shown. It is only assigned when that button's Tag is
        /// non-null.
        /// </summary>
        private GlassButton m_activeButton = null; // 当前活动的菜单按钮

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormParameterSetting(StandardDesignLibManager libManager)
        {
            InitializeComponent();
            SetDoubleBuffered();
            // The manager must be stored before Load runs, because every page constructor receives
            // it.
            m_libManager = libManager;
            m_libManager = libManager;

            // A read-only manager changes only the caption here. The same manager is still handed
            // to every page.
            if (m_libManager.ReadOnly)
            {
                this.Text = "查看取费参数";
            }
        }
        /// <summary>
        /// The manager shared by all pages of this form.
        /// </summary>
        private StandardDesignLibManager m_libManager;

        /// <summary>
        /// Load is the only place the basic-parameter Tag is set. ChangeUserControl ignores buttons
        /// without a Tag, so clicking that button does nothing until Load has run.
        /// </summary>
        private void FormParameterSetting_Load(object sender, EventArgs e)
        {
            // 初始化基本参数页面
            glassButtonBasePara.Tag = new UserControlProjectBaseParam(m_libManager);

            // Calling the click handler directly shows the first page through the same path as a
            // user click.
            glassButtonBasePara_Click(glassButtonBasePara, null);
        }

        /// <summary>
        /// 创建句柄事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// 销毁句柄事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Each -= builds a new delegate with the same target and method, which removes the
            // matching subscription. Removing one that was never added, such as MouseWheel here,
            // does nothing. The empty catch swallows any exception.
            base.OnHandleDestroyed(e);

            try
            {
                MouseWheel -= new MouseEventHandler(MouseWheel_Refresh);
                glassButtonCollectFee.Click -= new EventHandler(glassButtonCollectFee_Click);
                glassButtonEarthRate.Click -= new EventHandler(glassButtonEarthRate_Click);
                glassButtonTransportRate.Click -= new EventHandler(glassButtonTransportRate_Click);
                glassButtonFeeRate.Click -= new EventHandler(glassButtonFeeRate_Click);
                glassButtonBasePara.Click -= new EventHandler(glassButtonBasePara_Click);
                this.Load -= new EventHandler(FormParameterSetting_Load);
                this.Resize -= new EventHandler(FormParameterSetting_Resize);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Re-shows the active button's page by running its click handler again, with a null
        /// EventArgs.
        /// </summary>
        private void m_currentUICommand_OnActiveEvent()
        {
            // Nothing has been shown yet, so there is nothing to re-show.
            if (m_activeButton == null) return;

            // This dispatches on the Name strings assigned in InitializeComponent. Renaming a
            // button there must be matched here, or the switch falls to default and does nothing.
            switch (m_activeButton.Name)
            {
                case "glassButtonBasePara":
                    glassButtonBasePara_Click(m_activeButton, null);
                    break;

                case "glassButtonFeeRate":
                    glassButtonFeeRate_Click(m_activeButton, null);
                    break;

                case "glassButtonTransportRate":
                    glassButtonTransportRate_Click(m_activeButton, null);
                    break;

                case "glassButtonEarthRate":
                    glassButtonEarthRate_Click(m_activeButton, null);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
        }

        /// <summary>
        /// 页面绘制背景颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlBasicInformation_Paint(object sender, PaintEventArgs e)
        {
           ColorStyle.SetBackground(this.ClientRectangle, LinearGradientMode.Vertical, e);
        }

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlBasicInformation_Load(object sender, EventArgs e)
        {
            // 页面的滚动鼠标事件
            MouseWheel += new MouseEventHandler(MouseWheel_Refresh);
        }

        /// <summary>
        /// 刷新页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseWheel_Refresh(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 更换页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="bFill"></param>
        private void ChangeUserControl(object sender, bool bFill)
        {
            // The mode is recorded before the Tag check, so it changes even when no new page is
            // shown.
            m_bFill = bFill;
            // Every button's focus flag is cleared first, so only the newly chosen button ends up
            // highlighted.
            glassButtonBasePara.Focused = false;
            glassButtonFeeRate.Focused = false;
            glassButtonTransportRate.Focused = false;
            glassButtonEarthRate.Focused = false;
            glassButtonCollectFee.Focused = false;

            GlassButton activeButton = sender as GlassButton;
            // If the sender is not a GlassButton, or its Tag is null, the current page stays in
            // panelBottom and m_activeButton is unchanged.
            if (activeButton != null && activeButton.Tag != null)
            {
                m_activeButton = activeButton;
                m_activeButton.Focused = true;
                // The Tag must hold a UserControl; any other type makes this cast throw
                // InvalidCastException.
                UserControl activeControl = (UserControl)activeButton.Tag;
                // Clear detaches the previous page without disposing it. It remains referenced
                // from its button's Tag and is reused on the next click.
                panelBottom.Controls.Clear();
                if (bFill)
                {
                    // A Fill-docked page follows the panel's size in both directions on its own.
                    activeControl.Dock = DockStyle.Fill;
                }
                else
                {
                    activeControl.SuspendLayout();
                    // In the non-fill mode the page is sized to the panel once. Left|Right
                    // anchoring then stretches only its width, which is why Resize applies these
                    // bounds again.
                    activeControl.Bounds = new Rectangle(0, 0, this.panelBottom.Width, this.panelBottom.Height);
                    activeControl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    activeControl.BringToFront();
                    activeControl.ResumeLayout();
                }

                // The page is added only after its layout is set, so it appears already sized.
                this.panelBottom.Controls.Add(activeControl);
            }
        }

        /// <summary>
        /// 基本参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void glassButtonBasePara_Click(object sender, EventArgs e)
        {
            // The button's State is forced to Focused even when ChangeUserControl skipped it
            // because its Tag was still null.
            ChangeUserControl(sender, false);
            glassButtonBasePara.State = GlassButtonState.Focused;
            glassButtonBasePara.Focused = true;
        }

        /// <summary>
        /// 编辑年调整系数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void glassButtonFeeRate_Click(object sender, EventArgs e)
        {
            // The page is built on the first click only; later clicks reuse the same instance.
            if (glassButtonFeeRate.Tag == null)
            {
                glassButtonFeeRate.Tag = new UserControlCofficentAdjustList(m_libManager);
            }
            // This is the only page shown docked Fill; the other four buttons pass false.
            ChangeUserControl(sender, true);
        }

        /// <summary>
        /// 运输参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void glassButtonTransportRate_Click(object sender, EventArgs e)
        {
            // Built once on first click, then reused, and shown with explicit bounds.
            if (glassButtonTransportRate.Tag == null)
            {
                glassButtonTransportRate.Tag = new UserControlTransportParameterList(m_libManager);
            }
            ChangeUserControl(sender, false);
        }

        /// <summary>
        /// 土质比例
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void glassButtonEarthRate_Click(object sender, EventArgs e)
        {
            // Built once on first click, then reused, and shown with explicit bounds.
            if (glassButtonEarthRate.Tag == null)
            {
                glassButtonEarthRate.Tag = new UserControlTypicalSoilPropertyRatio(m_libManager);
            }
            ChangeUserControl(sender, false);
        }

        /// <summary>
        /// 取费表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void glassButtonCollectFee_Click(object sender, EventArgs e)
        {
            // Built once on first click, then reused, and shown with explicit bounds.
            if (glassButtonCollectFee.Tag == null)
            {
                glassButtonCollectFee.Tag = new UserControlFeeCollectList(m_libManager);
            }
            ChangeUserControl(sender, false);
        }
        private void FormParameterSetting_Resize(object sender, EventArgs e)
        {
           // This applies the same two layout rules as ChangeUserControl, using m_bFill from the
           // last page switch. For example, if the window grows so that panelBottom is 1000x600, a
           // non-fill page is given bounds 0,0,1000,600.
           foreach (UserControl uc in this.panelBottom.Controls)
           {
               this.panelBottom.Controls.Clear();
               if (m_bFill)
               {
                   uc.Dock = DockStyle.Fill;
               }
               else
               {
                   uc.SuspendLayout();
                   uc.Bounds = new Rectangle(0, 0, this.panelBottom.Width, this.panelBottom.Height);
                   uc.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                   uc.BringToFront();
                   uc.ResumeLayout();
               }

               this.panelBottom.Controls.Add(uc);
           }
        }
    }
}
