/*
 * Hosts a UserControlSearch inside the single tab page of a docking-tab window and turns its
 * events into this form's own. The control is created on Load to fill the bottom panel, and it is
 * refreshed each time the window is activated. Found results pass through FindQuantity, which adds
 * a flush flag; refresh requests pass through FlushQuantity unchanged. On close the form reports
 * the control's open-project list and undo flag, then detaches, stops and disposes the control.
 */
using System;
using System.Windows.Forms;
using Base.BaseData;
using Model.ProjectModel;
using Model.ResourceModel;

namespace Tool.SearchTool
{
    /// <summary>
    /// 工程搜索
    /// </summary>
    public partial class FormSearchManager : Base.BaseSetting.BaseC1From
    {
        public delegate void FindQuantityDelegate(SearchDetailResultEntity searchDetail, string formCaption, bool flush);

        public event FindQuantityDelegate FindQuantityEvent;

        public delegate void FlushQuantityDelegate(SearchDetailResultEntity searchDetail);

        public event FlushQuantityDelegate FlushQuantityEvent;

        public delegate void FormDlgClose(object obj, bool bSave);

        public event FormDlgClose FormCloseEvent;

        /// <summary>
        /// Stays null until Load runs; the close handler returns early while it is still null.
        /// </summary>
        private UserControlSearch ucControlSearch = null;

        public FormSearchManager()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 窗体激活
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSearchManager_Activated(object sender, EventArgs e)
        {
            //刷新工程量
            ucControlSearch.RefreshProjectQuantity();
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSearchManager_Load(object sender, EventArgs e)
        {
            ucControlSearch = new UserControlSearch();
            ucControlSearch.FindQuantityRecordEvent += new FindQuantityRecordEventHandler(FindQuantity);
            ucControlSearch.FlushQuantityRecordEvent += new FlushQuantityRecordEventHandler(FlushQuantity);

            this.AddSearchControl(ucControlSearch);

            // Activated is hooked only after the control exists, because the activation handler
            // calls straight into ucControlSearch.
            this.Activated += new EventHandler(FormSearchManager_Activated);

        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            try
            {
                // Removing a handler that was never added, or that FormClosed already removed,
                // does nothing, so repeating the unhooking here has no effect in that case.
                this.Activated -= new EventHandler(FormSearchManager_Activated);
                if (null != ucControlSearch)
                {
                    ucControlSearch.FindQuantityRecordEvent -= new FindQuantityRecordEventHandler(FindQuantity);
                    ucControlSearch.FlushQuantityRecordEvent -= new FlushQuantityRecordEventHandler(FlushQuantity);
                }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// 查询工料机
        /// </summary>
        /// <param name="searchDetail"></param>
        private void FindQuantity(SearchDetailResultEntity searchDetail, string formCaption)
        {
            bool bFlush = false;
            // Flush is true only for equipment and material results. A result with no Quantity, or
            // of any other type, gives false.
            if (null != searchDetail.Quantity)
            {
                bFlush = (searchDetail.Quantity.TypeID == Base.BaseData.DefineEnum.QuantityType.EQUIPMENT || searchDetail.Quantity.TypeID == Base.BaseData.DefineEnum.QuantityType.MATERIAL);
            }
            FindQuantityEvent(searchDetail, formCaption, bFlush);
        }
        /// <summary>
        /// 刷新工料机,具体查找
        /// </summary>
        /// <param name="searchDetail"></param>
        private void FlushQuantity(SearchDetailResultEntity searchDetail)
        {
            FlushQuantityEvent(searchDetail);
        }

        /// <summary>
        /// 添加界面控件
        /// </summary>
        /// <param name="control"></param>
        private void AddSearchControl(UserControlSearch control) 
        {
            // Clearing the panel first leaves the search control as its only child.
            panelBottom.Controls.Clear();
            panelBottom.Controls.Add(control);
            control.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSearchManager_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (null == ucControlSearch)
                return;
            // The control's list and undo flag are read before the control is disposed below.
            // FormSearch receives them as its obj and bSave arguments.
            FormCloseEvent(ucControlSearch.OpenProjectList, ucControlSearch.bUndo);
            ucControlSearch.FindQuantityRecordEvent -= new FindQuantityRecordEventHandler(FindQuantity);
            ucControlSearch.FlushQuantityRecordEvent -= new FlushQuantityRecordEventHandler(FlushQuantity);
            ucControlSearch.CancelThread(true);
            ucControlSearch.Dispose();
        }
    }
}
