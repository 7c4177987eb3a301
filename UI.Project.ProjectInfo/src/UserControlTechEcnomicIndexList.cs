/*
 * Shows a project's technical-economic indicators as text boxes on docking tab pages and writes
 * edits back into the project. On load, each page's text boxes are gathered into a name-keyed map
 * stored under the page title. They are then filled from the TechEcnomicIndexs entry with that
 * title, whose TechDictionary keys are control names. After loading, m_bLoad is set, and any text
 * change marks the project edited and copies every page back. Permission and settlement flags
 * enable or disable the boxes on each visibility change. The load handler must run before
 * SetFormEnable, Save or SaveTabPage, since they read the map it builds.
 */
using C1.Win.C1Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;
namespace UI.Project.ProjectInfo
{
    public partial class UserControlTechEcnomicIndexList : BaseUserControl
    {
        /// <summary>
        /// Stays false while indicator values are written into the boxes, so those programmatic
        /// TextChanged events neither mark the project edited nor trigger a save.
        /// </summary>
        private bool m_bLoad = false;
        /// <summary>
        /// The project entity is kept for every later handler; nothing is read from it until the
        /// control loads.
        /// </summary>
        public UserControlTechEcnomicIndexList(ProjectEntity projectEntity)
        {
            m_projectEntity = projectEntity;
            InitializeComponent();
            SetDoubleBuffered();
        }
        /// <summary>
        /// 刷新界面
        /// </summary>
        public void RefreshUI()
        {
            // Reruns the whole load handler, which rebuilds the control map and reloads every page
            // from the project entity.
            FormTechEcnomicIndexList_Load(null, null);
        }
        /// <summary>
        /// Detaches the handlers added during load once the window handle is gone; any exception
        /// raised while detaching is swallowed so destruction continues.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                textConstructCapacity.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textPlanCapacity.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textLineLengthTenkv.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textLineLengthOnekv.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textCableLength.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                this.VisibleChanged -= new EventHandler(UserControlTechEcnomicIndexList_Enter);
                this.Load -= new EventHandler(FormTechEcnomicIndexList_Load);
                this.Paint -= new PaintEventHandler(FormTechEcnomicIndexList_Paint);
            }
            catch (Exception ex) { }
        }
        #region  创建TextBox 信息字典
        /// <summary>
        /// Walks the control tree depth-first. A TextBox is registered under its Name, hooked to
        /// textBox_TextChanged and capped at 20 characters, and its own children are not searched.
        /// Other controls, such as panels, are searched recursively. A name seen twice within one
        /// page would make Add throw.
        /// </summary>
        private void FindTextBox(Control.ControlCollection controls, Dictionary<string, Control> controlDictionary)
        {
            foreach (Control c in controls)
            {
                if (c is TextBox)
                {
                    controlDictionary.Add(c.Name, c);
                    c.TextChanged += new EventHandler(textBox_TextChanged);
                    CommonFunctions.SetMaxLength(c as TextBox, 20);
                    continue;
                }
                FindTextBox(c.Controls, controlDictionary);
            }
        }

        private IContainer components = null;
        #endregion
        #region Load事件
        /// <summary>
        /// Runs on Load and from RefreshUI, in this order: it attaches KeyPress filters, rebuilds
        /// the page map, loads values with saving suppressed, fills base-info values and applies
        /// permissions.
        /// </summary>
        private void FormTechEcnomicIndexList_Load(object sender, EventArgs e)
        {
            textConstructCapacity.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textPlanCapacity.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textLineLengthTenkv.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textLineLengthOnekv.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textCableLength.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);

            // The map is keyed by tab page Text, which must match the keys of
            // m_projectEntity.TechEcnomicIndexs for loading and saving to find each page.
            m_techEcnomicControls = new Dictionary<string, Dictionary<string, Control>>(c1DockingTabTechEcnomic.TabPages.Count);
            //将字典类型存放用于获取tab页面信息
            foreach (C1DockingTabPage tabPage in c1DockingTabTechEcnomic.TabPages)
            {
                tabPage.Tag = false;
                Dictionary<string, Control> dic = new Dictionary<string, Control>();
                FindTextBox(tabPage.Controls, dic);
                m_techEcnomicControls.Add(tabPage.Text, dic);
            }

            // These limits run after FindTextBox has capped every box at 20, so they raise these
            // free-text boxes to 100 characters; moving them earlier would let the 20 limit win.
            CommonFunctions.SetMaxLength(textLineLoopTenkv, 100);
            CommonFunctions.SetMaxLength(textLinePolesListTenkv, 100);
            CommonFunctions.SetMaxLength(textLineSpecAndQtyTenkv, 100);
            CommonFunctions.SetMaxLength(textLinePolesListOnekv, 100);
            CommonFunctions.SetMaxLength(textLineSpecAndQtyOnekv, 100);
            CommonFunctions.SetMaxLength(textLineLoopOnekv, 100);
            CommonFunctions.SetMaxLength(textCableSpecListTenkv, 100);
            CommonFunctions.SetMaxLength(textCableHeadListTenkv, 100);
            CommonFunctions.SetMaxLength(textCableJointListTenkv, 100);
            CommonFunctions.SetMaxLength(textCableSpecListOnekv, 100);
            //初始化技术经济指标
            LoadTechEcnomic();

            // These values come from the project's base info rather than from the indicator
            // dictionaries and are shown read-only. CurrentCapacity is divided by 1000 and rounded
            // to three places, so 12345 shows as 12.345. They are written after LoadTechEcnomic
            // has set m_bLoad, so if a box is in the map, a changed value marks the project edited
            // and saves all pages.
            textCableLength.Text = m_projectEntity.BaseInfo.CableLineLength.ToString();
            textConstructCapacity.Text = (m_projectEntity.BaseInfo.CurrentCapacity / 1000).RoundAs(3).ToString();
            textConstructCapacity.ReadOnly = true;
            textConstructCapacity.BackColor = textCableLength.BackColor = Color.White;
            textCableLength.ReadOnly = true;
            textLineLengthTenkv.Text = m_projectEntity.BaseInfo.TenkVSkyLineLength.ToString();
            textLineLengthOnekv.Text = m_projectEntity.BaseInfo.OnekVSkyLineLength.ToString();
            textLineLengthTenkv.ReadOnly = true;
            textLineLengthOnekv.ReadOnly = true;
            textLineLengthTenkv.BackColor = textLineLengthOnekv.BackColor = Color.White;

            // DoubleBuffered is a protected Control property, so it is set through reflection on
            // each table panel to reduce flicker while they repaint.
            tablypnlPowerStation.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tablypnlPowerStation, true, null);
            tablypnlTrollyWire.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tablypnlTrollyWire, true, null);
            tablypnlKitSubStation.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tablypnlKitSubStation, true, null);
            tablypnlCable.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tablypnlCable, true, null);
            tablypnlCbmmRobo.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tablypnlCbmmRobo, true, null);

            tablypnlPowerStation.ResumeLayout();
            tablypnlPowerStation.Visible = true;
            tablypnlTrollyWire.Visible = true;
            tablypnlKitSubStation.Visible = true;
            tablypnlCable.Visible = true;
            tablypnlCbmmRobo.Visible = true;
            c1DockingTabTechEcnomic.SelectedIndex = 0;

            // The permission check is attached to VisibleChanged and also run once now, so the
            // boxes reflect the current authority immediately.
            this.VisibleChanged += new EventHandler(UserControlTechEcnomicIndexList_Enter);
            UserControlTechEcnomicIndexList_Enter(null, null);
        }
        #endregion

        #region VisiableChanged
        private void UserControlTechEcnomicIndexList_Enter(object sender, EventArgs e)
        {
            // Order matters. Boxes are first enabled only for READ_WRITE authority, and a
            // settlement project that is not a new settlement project is then disabled regardless.
            // For example, READ_WRITE with IsSettlement true and IsNewSettlementProject false ends
            // disabled.
            if (null == m_projectEntity) return;
            if (m_projectEntity.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE)
            {
                SetFormEnable(false);
            }
            else
            {
                SetFormEnable(true);
            }
            if (m_projectEntity.BaseInfo.IsSettlement && !m_projectEntity.BaseInfo.IsNewSettlementProject)
            {
                SetFormEnable(false);
            }
        }
        #endregion

        #region 权限管理
        /// <summary>
        /// 控制界面是否可更改
        /// </summary>
        /// <param name="enabled"></param>
        private void SetFormEnable(bool enabled)
        {
            Dictionary<string, Control> dic;
            // Only text boxes in the map are switched, so buttons stay usable. Every tab page must
            // already have a map entry from the load handler, or the lookup throws.
            foreach (C1DockingTabPage tabPage in c1DockingTabTechEcnomic.Controls)
            {
                dic = m_techEcnomicControls[tabPage.Text];
                foreach (KeyValuePair<string, Control> pair in dic)
                {
                    if (pair.Value == null) continue;
                    TextBox textBox = pair.Value as TextBox;
                    if (null != textBox)
                        textBox.Enabled = enabled;
                }
            }
        }
        #endregion

        #region 绘制渐变背景
        /// <summary>
        /// 绘制渐变背景
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormTechEcnomicIndexList_Paint(object sender, PaintEventArgs e)
        {
            // Fills the whole client area with the shared vertical gradient on every repaint.
            ColorStyle.SetBackground(this.ClientRectangle, LinearGradientMode.Vertical, e);
        }
        #endregion

        #region 各个模块技经指标

        /// <summary>
        /// 新版的加载技术指标v4.1
        /// </summary>
        private void LoadTechEcnomic()
        {
            // The flag stays false for the whole fill and is set only after every page is loaded,
            // so edits made afterwards trigger saving.
            m_bLoad = false;
            foreach (C1DockingTabPage tabPage in c1DockingTabTechEcnomic.Controls)
            {
                LoadTechEcnomicTabPage(tabPage);
            }
            m_bLoad = true;
        }
        /// <summary>
        /// 加载页面信息
        /// </summary>
        /// <param name="tabPage"></param>
        private void LoadTechEcnomicTabPage(C1DockingTabPage tabPage)
        {
            string strTabPageName = tabPage.Text;
            // A page title without an indicator entry shows a message, and that page keeps its
            // current text.
            if (!m_projectEntity.TechEcnomicIndexs.ContainsKey(strTabPageName))
            {
                PopMessage.PopupMessage("技术经济指标不存在类型：" + strTabPageName);
                return;
            }
            Dictionary<string, Control> controlDictionary = m_techEcnomicControls[strTabPageName];
            TechEcnomicIndexEntity techEcnomicInfo = m_projectEntity.TechEcnomicIndexs[strTabPageName];
            Dictionary<string, string> dic = techEcnomicInfo.TechDictionary;
            Control c = null;
            // Each TechDictionary key is treated as a control name. Keys without a matching text
            // box on the page are ignored, and boxes without a key keep their text.
            foreach (KeyValuePair<string, string> pair in dic)
            {
                c = FindControl(pair.Key, controlDictionary);
                if (null == c)
                {
                    continue;
                }
                c.Text = pair.Value;
            }
        }
        /// <summary>
        /// 找到指定名称的控件
        /// </summary>
        /// <param name="controlName">指定控件名称</param>
        /// <param name="controlDictionary">指定控件名称列表</param>
        /// <returns></returns>
        private Control FindControl(string controlName, Dictionary<string, Control> controlDictionary)
        {
            // Returns null rather than throwing when the name is absent, which lets the loader
            // skip unknown keys.
            if (controlDictionary.ContainsKey(controlName))
                return controlDictionary[controlName];

            return null;
        }
        /// <summary>
        /// 各局部保存事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSavePartial_Click(object sender, EventArgs e)
        {

            Button btn = sender as Button;
            if (null == btn) return;

            string tabPageName = "";
            // Each save button is mapped to the title of its tab page, so buttonSaveCable saves
            // the 电缆线路工程 page; an unrecognised button yields an empty name.
            switch (btn.Name)
            {
                case "buttonSavePowerStation":
                    tabPageName = "配电站（开关站）";
                    break;
                case "buttonSaveKitSubstation":
                    tabPageName = "成套式变电站";
                    break;
                case "buttonSaveTrollyWire":
                    tabPageName = "架空线路工程";
                    break;
                case "buttonSaveCable":
                    tabPageName = "电缆线路工程";
                    break;
                case "buttonSaveCbmmRobo":
                    tabPageName = "通信及调度自动化";
                    break;
                default:
                    tabPageName = "";
                    break;
            }
            SaveTabPage(tabPageName);
        }
        /// <summary>
        /// 返回该页的控件字典
        /// </summary>
        /// <param name="tabPageName"></param>
        /// <returns></returns>
        private Dictionary<string, Control> FindControlDictionary(string tabPageName)
        {
            // Returns null for a blank name or for a page with no map entry.
            if (CommonFunctions.IsBlank(tabPageName) || !m_techEcnomicControls.ContainsKey(tabPageName))
                return null;
            return m_techEcnomicControls[tabPageName];
        }
        /// <summary>
        /// 保存各页信息
        /// </summary>
        /// <param name="tabPageName"></param>
        private void SaveTabPage(string tabPageName)
        {
            // An unknown or empty name has no indicator entry and is skipped.
            if (!m_projectEntity.TechEcnomicIndexs.ContainsKey(tabPageName))
                return;
            TechEcnomicIndexEntity techEcnomicInfo = m_projectEntity.TechEcnomicIndexs[tabPageName];
            Dictionary<string, string> dic = techEcnomicInfo.TechDictionary;

            // The failure message appears only when the project has an entry for the page but the
            // control map does not.
            Dictionary<string, Control> controlDictionary = FindControlDictionary(tabPageName);
            if (null == controlDictionary)
            {
                PopMessage.PopupMessage("保存失败");
                return;
            }
            foreach (KeyValuePair<string, Control> control in controlDictionary)
            {
                // Every registered box is copied back under its name. The indexer overwrites
                // existing keys and adds missing ones, so after a save the dictionary holds a key
                // for each text box on the page.
                dic[control.Key] = control.Value.Text;
            }

        }
        /// <summary>
        /// 保存所有页面的内容
        /// </summary>
        public void Save()
        {
            // Saves each tab page by its title, relying on the map built at load.
            foreach (Control tabPage in c1DockingTabTechEcnomic.Controls)
            {
                SaveTabPage(tabPage.Text);
            }
        }
        #endregion

        /// <summary>
        /// 各文本框更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // After loading, every change to any registered box marks the project edited and
            // rewrites all pages, not just the one that changed.
            if (m_bLoad)
            {
                m_projectEntity.IsEdit = true;
                Save();
            }

        }
    }
}
