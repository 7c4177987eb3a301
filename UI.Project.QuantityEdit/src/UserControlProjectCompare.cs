/*
 * Shows two UserControlCombinaDesign views side by side for comparison, one built with true in the
 * left panel and one with false in the right, both fed the same CompareDetail. On Load the status
 * labels get leftTopName and rightTopName, and then both views are built and loaded. Each view is
 * then given the other through Compare. Status-bar events from either view are passed up through
 * UpdateStatusBarEvent, with a flag for the side. When the handle is destroyed, the handlers are
 * detached and the views and tooltip are disposed. CompareDetail carries the compare settings,
 * C1CellStyle registers three named grid styles, and ColorParameter holds four colours with
 * defaults.
 */
using Plugin.TypicalCostPlugin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectCompare : UserControl
    {
        /// <summary>
        ///     更改右下角内容事件
        /// </summary>
        public event UpdateStatusBarHandle UpdateStatusBarEvent;

        /// <summary>
        ///     更改右下角内容事件(Handle)
        /// </summary>
        /// <param name="curPackQty"></param>
        /// <param name="leftQty"></param>
        public delegate void UpdateStatusBarHandle(QuantityPackEntity curPackQty, bool leftQty);

        /// <summary>
        /// Set by the constructor and replaced by InitComPareDetail. Both child views read it when
        /// they are created and loaded, and it is set to null when the handle is destroyed.
        /// </summary>
        private CompareDetail m_compareDetail = null;
        /// <summary>
        /// Created on the first InitProjectCombinaInfo call and reused by later calls. It is
        /// disposed and nulled in OnHandleDestroyed, so a later init would build a fresh one.
        /// </summary>
        private UserControlCombinaDesign m_leftProjectModuleInfo = null;
        private UserControlCombinaDesign m_rightProjectModuleInfo = null;
        private ToolTip m_labelToTip = new ToolTip();

        /// <summary>
        ///     实例化
        /// </summary>
        /// <param name="compareDetail"></param>
        public UserControlProjectCompare(CompareDetail compareDetail)
        {
            // Must run first, because it creates splitterLeft, which the next lines use.
            InitializeComponent();
            m_compareDetail = compareDetail;
            Base.BaseSetting.SplitterButton.AddShowHideEvent(splitterLeft);
        }

        /// <summary>
        /// 工作线程创建
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // 抛出该事件
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// 销毁工作线程注销相关事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // 抛出该事件
            base.OnHandleDestroyed(e);

            // Runs after the base handler, and any exception raised here is caught and ignored, so
            // handle destruction still finishes.
            try
            {
                //
                // 事件注销
                //
                Load -= UserControlProjectCompare_Load;
                // Once these are detached, later resizes no longer rebalance the two panels.
                SizeChanged -= UserControlProjectCompare_SizeChanged;

                //
                // 释放分部分项对象
                //
                if (null != m_leftProjectModuleInfo)
                {
                    // Unsubscribing before Dispose stops the child from keeping a delegate to this
                    // control. Nulling the field lets InitProjectCombinaInfo tell that a new view
                    // must be created.
                    m_leftProjectModuleInfo.UpdateStatusBarRecordEvent -= m_projectModuleInfo_UpdateStatusBarRecordEvent;
                    m_leftProjectModuleInfo.Dispose();
                    m_leftProjectModuleInfo = null;
                }
                if (null != m_rightProjectModuleInfo)
                {
                    m_rightProjectModuleInfo.UpdateStatusBarRecordEvent -= m_projectModuleInfo_UpdateStatusBarRecordEvent;
                    m_rightProjectModuleInfo.Dispose();
                    m_rightProjectModuleInfo = null;
                }
                // This only drops the reference; the CompareDetail object itself is left as it is.
                if (m_compareDetail != null)
                {
                    m_compareDetail = null;
                }
                if (m_labelToTip != null)
                {
                    m_labelToTip.Dispose();
                    m_labelToTip = null;
                }
            }
            catch (Exception)
            {

            }
        }






        #region 自有事件
        /// <summary>
        ///     加载用户控件
        /// </summary>
        private void UserControlProjectCompare_Load(object sender, EventArgs e)
        {
            // The side captions are set before the views are built. Whatever leftTopName and
            // rightTopName hold is shown as-is, including null.
            UpdateStateBar(m_compareDetail.leftTopName, m_compareDetail.rightTopName);
            InitComPareDetail(m_compareDetail);
        }

        /// <summary>
        ///     初始化主界面
        /// </summary>
        /// <param name="compareDetail"></param>
        public void InitComPareDetail(CompareDetail compareDetail)
        {
            // Callers can pass a new CompareDetail to reload. Views that already exist are not
            // rebuilt, so they keep the detail given to their constructor and get the new one only
            // through LoadCombinaDetail.
            m_compareDetail = compareDetail;
            InitProjectCombinaInfo();
        }




        #endregion
        /// <summary>
        ///     初始化主界面
        /// </summary>
        private void InitProjectCombinaInfo()
        {
            // The left view is built with true and the right with false, and both subscribe to the
            // same handler. That handler relies on the bool argument, not the sender, to tell the
            // sides apart.
            if (null == m_leftProjectModuleInfo)
            {
                // new
                m_leftProjectModuleInfo = new UserControlCombinaDesign(m_compareDetail, true);
                m_leftProjectModuleInfo.UpdateStatusBarRecordEvent += new UpdateStatusBarEventHandler(m_projectModuleInfo_UpdateStatusBarRecordEvent);
            }
            // Clearing before Add keeps repeated calls from stacking the same control twice. Clear
            // removes the control without disposing it.
            panelLeftDetail.Controls.Clear();
            // add user control
            panelLeftDetail.Controls.Add(m_leftProjectModuleInfo);
            // The view is loaded after it has been placed in the panel.
            m_leftProjectModuleInfo.LoadCombinaDetail(m_compareDetail);
            // 布局
            m_leftProjectModuleInfo.Dock = DockStyle.Fill;

            if (null == m_rightProjectModuleInfo)
            {
                m_rightProjectModuleInfo = new UserControlCombinaDesign(m_compareDetail, false);
                m_rightProjectModuleInfo.UpdateStatusBarRecordEvent += new UpdateStatusBarEventHandler(m_projectModuleInfo_UpdateStatusBarRecordEvent);
            }
            panelRightDetail.Controls.Clear();
            panelRightDetail.Controls.Add(m_rightProjectModuleInfo);
            m_rightProjectModuleInfo.LoadCombinaDetail(m_compareDetail);
            m_rightProjectModuleInfo.Dock = DockStyle.Fill;


            // Compare runs both ways, and only after both views have loaded, so each side is
            // compared against the other side's finished contents.
            m_leftProjectModuleInfo.Compare(m_rightProjectModuleInfo);
            m_rightProjectModuleInfo.Compare(m_leftProjectModuleInfo);

            // Replaces the MiddleLeft alignment set in the designer and centres the captions.
            toolStripStatusLabelLeft.TextAlign = ContentAlignment.MiddleCenter;
            toolStripStatusLabelRight.TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        ///     状态栏改变
        /// </summary>
        /// <param name="curPackQty">金额包</param>
        /// <param name="leftQty">是否是左边的工程量</param>
        private void m_projectModuleInfo_UpdateStatusBarRecordEvent(QuantityPackEntity curPackQty, bool leftQty)
        {
            // Hands the child's quantity pack and side flag unchanged to whoever subscribes to
            // UpdateStatusBarEvent.
            UpdateStatusBarEvent(curPackQty, leftQty);
        }

        /// <summary>
        ///     更新左右项目路径信息
        /// </summary>
        /// <param name="projectLeftPath"></param>
        /// <param name="projectRightPath"></param>
        private void UpdateStateBar(string projectLeftPath, string projectRightPath)
        {
            toolStripStatusLabelLeft.Text = projectLeftPath;
            toolStripStatusLabelRight.Text = projectRightPath;
        }

        /// <summary>
        ///     Size改变，重新调整左右显示的宽度为相等
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlProjectCompare_SizeChanged(object sender, EventArgs e)
        {
            // The right panel is docked Fill and takes what is left after the splitter. For
            // example, a client width of 692 gives left 346, splitter 10 and right 336, and an odd
            // width of 693 also gives left 346 because of integer division.
            panelLeft.Width = ClientSize.Width / 2;
        }
    }

    /// <summary>
    /// 比较信息
    /// </summary>
    public class CompareDetail
    {
        /// <summary>
        /// Public fields shared by both compare views; CheckDifQty starts as true.
        /// </summary>
        public CompareManager Manager = null;
        public ColorParameter ColorDetail = null;
        public bool CheckDifQty = true;

        public CompareDetail()
        {
            // ColorDetail is non-null after construction unless a caller assigns null to it.
            ColorDetail = new ColorParameter();
        }

        #region
        private string leftTopPath;
       /// <summary>
       /// Shown as the left caption text on Load; rightTopName works the same way for the right
       /// side.
       /// </summary>
       public string leftTopName { get { return leftTopPath; } set { leftTopPath = value; } }
        private string rightTopPath;
        public string rightTopName { get {return rightTopPath;  } set { rightTopPath = value; } }
        #endregion

    }

    /// <summary>
    /// 单元格颜色
    /// </summary>
    public class C1CellStyle
    {
        //
        // 颜色参数
        //
        public ColorParameter ColorDetail
        {
            get
            {
                return m_colorParameter;
            }
            set
            {
                m_colorParameter = value;
            }
        }
        private ColorParameter m_colorParameter = null;

        public C1.Win.C1FlexGrid.CellStyle UnKnownColorStyle;
        public C1.Win.C1FlexGrid.CellStyle DiffColorStyle;
        public C1.Win.C1FlexGrid.CellStyle CompareStyle;

        /// <summary>
        /// For each of the three names, any existing style is removed before Add. This means
        /// building a new C1CellStyle on the same grid replaces the old styles. The colours come
        /// from a ColorParameter created here, so assigning ColorDetail later does not recolour
        /// these styles.
        /// </summary>
        public C1CellStyle(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
        {
            m_colorParameter = new ColorParameter();

            if (true == flexGrid.Styles.Contains("UnKnownColorStyle"))
            {
                flexGrid.Styles.Remove("UnKnownColorStyle");
            }
            this.UnKnownColorStyle = flexGrid.Styles.Add("UnKnownColorStyle");
            this.UnKnownColorStyle.ForeColor = m_colorParameter.UnknowFontColor;

            if (true == flexGrid.Styles.Contains("DiffColorStyle"))
            {
                flexGrid.Styles.Remove("DiffColorStyle");
            }
            this.DiffColorStyle = flexGrid.Styles.Add("DiffColorStyle");
            this.DiffColorStyle.ForeColor = m_colorParameter.DiffFontColor;

            if (true == flexGrid.Styles.Contains("CompareStyle"))
            {
                flexGrid.Styles.Remove("CompareStyle");
            }
            this.CompareStyle = flexGrid.Styles.Add("CompareStyle");
            // The plain compare style always uses black text, whatever the ColorParameter holds.
            this.CompareStyle.ForeColor = System.Drawing.Color.Black;
        }
    }

    /// <summary>
    /// 颜色设置
    /// </summary>
    public class ColorParameter : Base.BaseSetting.ColorStyle
    {
        /// <summary>
        /// 不同值字体颜色
        /// </summary>
        public Color DiffFontColor
        {
            get
            {
                return m_diffFontColor;
            }
            set
            {
                m_diffFontColor = value;
            }
        }
        /// <summary>
        /// 未知值字体颜色
        /// </summary>
        public Color UnknowFontColor
        {
            get
            {
                return m_unknowFontColor;
            }
            set
            {
                m_unknowFontColor = value;
            }
        }
        /// <summary>
        /// 不同值行背景颜色
        /// </summary>
        public Color DiffRowBackColor
        {
            get
            {
                return m_diffRowBackColor;
            }
            set
            {
                m_diffRowBackColor = value;
            }
        }
        /// <summary>
        /// 未知行背景颜色
        /// </summary>
        public Color UnknowRowBackColor
        {
            get
            {
                return m_unknowRowBackColor;
            }
            set
            {
                m_unknowRowBackColor = value;
            }
        }

        //
        // 颜色
        //
        private Color m_diffFontColor = Color.Red;
        /// <summary>
        /// These are the defaults: different values use red text and unknown values green. The
        /// setters only store the value, so a change reaches grid styles only when a style is built
        /// after it.
        /// </summary>
        private Color m_unknowFontColor = Color.Green;
        /// <summary>
        /// Row background defaults; the unknown-row colour on the next line is set the same way.
        /// </summary>
        private Color m_diffRowBackColor = Color.FromArgb(254, 226, 233);
        private Color m_unknowRowBackColor = Color.FromArgb(180, 220, 224);
    }
}
