/*
 * Wraps the project search window behind one shared instance and relays its events to outside
 * subscribers. Show builds a FormSearchManager on first use, hooks its find, refresh and close
 * events to private handlers, and reuses that window until it closes. Each handler re-raises its
 * event unchanged on this object's own events. On close the handlers are unhooked and the field
 * cleared before the close is reported, so the next Show builds a fresh window.
 */
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;

namespace Tool.SearchTool
{
    public class FormSearch
    {
        /// <summary>
        /// 定义查询工料机事件
        /// </summary>
        /// <param name="searchDetail"></param>
        public delegate void FindQuantityEventHandler(SearchDetailResultEntity searchDetail, string formCaption, bool flush);

        public event FindQuantityEventHandler FindQuantityRecordEvent;

        /// <summary>
        /// 定义从查询窗体刷新工料机事件
        /// </summary>
        /// <param name="searchDetail"></param>
        public delegate void FlushQuantityEventHandler(SearchDetailResultEntity searchDetail);
        public event FlushQuantityEventHandler FlushQuantityRecordEvent;

        //搜索界面
        private FormSearchManager formDlg = null;
        //关闭事件
        public delegate void FormDlgClose(object obj, bool bSave);

        public event FormDlgClose FormCloseEvent;


        /// <summary>
        /// Created lazily by getInstance and never reset here, so every caller shares one window
        /// field and one set of subscribers.
        /// </summary>
        static FormSearch instance = null;

        public static FormSearch getInstance()
        {
            if (instance == null)
            {
                instance = new FormSearch();
            }
            return instance;
        }
        /// <summary>
        /// 界面显示
        /// </summary>
        public void Show()
        {
            // A window that is already open is only shown again, so its handlers are not hooked a
            // second time.
            if (null == formDlg)
            {
                formDlg = new FormSearchManager();
                formDlg.FindQuantityEvent += new FormSearchManager.FindQuantityDelegate(FindQuantityEvent);
                formDlg.FormCloseEvent += new FormSearchManager.FormDlgClose(FormClose);
                formDlg.FlushQuantityEvent += new FormSearchManager.FlushQuantityDelegate(FlushQuantityEvent);
            }
            formDlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            formDlg.Show();
        }
        /// <summary>
        ///  查询工料机
        /// </summary>
        /// <param name="searchDetail"></param>
        private void FindQuantityEvent(SearchDetailResultEntity searchDetail, string formCaption, bool flush)
        {
            // The flush flag arrives already computed by FormSearchManager: true for material and
            // equipment results.
            FindQuantityRecordEvent(searchDetail, formCaption, flush);
        }
        /// <summary>
        /// 刷新工料机
        /// </summary>
        /// <param name="searchDetail"></param>
        private void FlushQuantityEvent(SearchDetailResultEntity searchDetail)
        {
            FlushQuantityRecordEvent(searchDetail);
        }
        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="bSave"></param>
        private void FormClose(object obj, bool bSave)
        {
            if (null != formDlg)
            {
                formDlg.FindQuantityEvent -= new FormSearchManager.FindQuantityDelegate(FindQuantityEvent);
                formDlg.FormCloseEvent -= new FormSearchManager.FormDlgClose(FormClose);
                formDlg.FlushQuantityEvent -= new FormSearchManager.FlushQuantityDelegate(FlushQuantityEvent);
                // Clearing the field makes the next Show create and hook a new FormSearchManager
                // instead of reusing the closed one.
                formDlg = null;
            }
            // Passes on the search control's open-project list and undo flag, as FormSearchManager
            // supplied them.
            FormCloseEvent(obj, bSave);

        }
    }
}
