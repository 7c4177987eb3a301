/*
 * Scans a folder and all its subfolders for .dwg files on a background thread, reads chart numbers
 * from each file through CADAnalysiser, and looks each number up as a standard design. The results
 * are listed in a grid, where the user can tick a row or pick a standard design for it.
 * InitShowInfo starts the scan. The worker marshals every lookup and every result to the UI thread
 * with Invoke, where RefreshShowData adds the result to DwgShowInfoList, redraws the grid and
 * reports progress through IProcessNote. Show rebuilds all grid rows from that list, so edits are
 * made on the bound DwgShowInfo objects and then the grid is redrawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Model.ResourceModel;
using Base.CustomControls;
using UI.ResourceManager;
using Tool.CADAnalysisTool;

namespace UI.Project.QuantityEdit.ImportCAD
{
    /// <summary>
    /// CAD标志对照表
    /// </summary>
    public partial class UserControlCADInfo : UserControl
    {
        private IProcessNote ProcessNote;
        /// <summary>
        /// Holds the results of the current scan in file order. It is cleared by InitShowInfo and
        /// added to only on the UI thread.
        /// </summary>
        public List<DwgShowInfo> DwgShowInfoList = new List<DwgShowInfo>();
        /// <summary>
        /// Supplies the standard-design picker and the lookup by code. It is set to null once the
        /// handle is destroyed.
        /// </summary>
        private UserControlResourceManager m_ucResourceSelect;
        /// <summary>
        /// Root folder of the current scan. Show strips it plus a backslash from each name, so
        /// root\sub\x.dwg is shown as sub\x.dwg.
        /// </summary>
        private string SelectPath = "";
        /// <summary>
        /// The scan worker. It stays null until the first scan and is not reset after one ends.
        /// </summary>
        Thread anlysiserThread = null;
        /// <summary>
        /// 初始化
        /// </summary>
        public UserControlCADInfo(UserControlResourceManager ucResourceSelect,IProcessNote processNode)
        {
            InitializeComponent();
            this.ProcessNote = processNode;
            this.m_ucResourceSelect = ucResourceSelect;
            c0FlexGridExtendCADInfo.Cols["CombinationName"].ComboList = "|...";
            c0FlexGridExtendCADInfo.Cols["CombinationName"].AllowEditing = true;
            // The three grid handlers are attached here and detached again in OnHandleDestroyed.
            c0FlexGridExtendCADInfo.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(c0FlexGridExtendCADInfo_CellButtonClick);
            c0FlexGridExtendCADInfo.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c0FlexGridExtendCADInfo_StartEdit);
            c0FlexGridExtendCADInfo.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c0FlexGridExtendCADInfo_AfterEdit);
        }
        #region  重载函数
        /// <summary>
        /// 窗体释放
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            m_ucResourceSelect = null;
            try
            {
                c0FlexGridExtendCADInfo.CellButtonClick -= new C1.Win.C1FlexGrid.RowColEventHandler(c0FlexGridExtendCADInfo_CellButtonClick);
                c0FlexGridExtendCADInfo.StartEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c0FlexGridExtendCADInfo_StartEdit);
                c0FlexGridExtendCADInfo.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c0FlexGridExtendCADInfo_AfterEdit);
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region 事件函数
        /// <summary>
        ///标准图集选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void c0FlexGridExtendCADInfo_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // If the picker returns null, nothing changes. Otherwise the pick is stored on the
            // selected row's DwgShowInfo and the grid is redrawn with the cursor kept in place.
            var result = m_ucResourceSelect.SelectStandardDesign();

            if (result!=null)
            {
                var value = Base.BaseSetting.C1FlexGridHelper.GetSelectedItem<DwgShowInfo>(c0FlexGridExtendCADInfo);
                value.StandardDesignEntity = result;
                Show(DwgShowInfoList);
            }
        }
        /// <summary>
        /// 开始编辑
        /// </summary>
        void c0FlexGridExtendCADInfo_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Moves the cursor to the row being edited, then allows editing only in column 1, the
            // tick column that AfterEdit reads.
            c0FlexGridExtendCADInfo.Row = e.Row;
            if (e.Col!=1)
            {
                e.Cancel = true;
            }
        }
        #endregion
        #region 公共函数
        /// <summary>
        /// 初始化模式显示
        /// </summary>
        /// <param name="path"></param>
        public void InitShowInfo(string path)
        {
            // A null, empty or missing folder only shows a message. The previous list and any
            // running scan are left as they were.
            if (path==null||path==""||!System.IO.Directory.Exists(path))
            {
                Base.BaseSetting.PopMessage.PopupMessage("无效的目录名称:" + path);
                return;
            }
            this.SelectPath = path;
            ProcessNote.UpdateStatus(100, 1, "正在启动后台CAD分析服务，请耐心等待");
            DwgShowInfoList.Clear();
            
            // Any scan still running is aborted before a new thread is started, so that thread
            // reads the SelectPath set just above.
            StopThread();
            anlysiserThread = new Thread(CadAnalysiserThread);
            anlysiserThread.Start();

        }
        /// <summary>
        /// 取消终止分析
        /// </summary>
        public void CancelProcess()
        {
            // Cancellation is reported only while the progress bar is running. The thread is
            // stopped in either case.
            if (Base.CustomControls.ProgressBarExtend.IsRunning)
            {
                ProcessNote.UpdateStatus(100, 100, "分析文件已经取消");
            }
            StopThread();
        }
        #endregion

        /// <summary>
        /// Aborts the worker if it is alive and swallows any exception from Abort. The worker ends
        /// silently on ThreadAbortException.
        /// </summary>
        public void StopThread()
        {
            if (anlysiserThread != null)
            {
                try
                {
                    if (anlysiserThread.IsAlive)
                    {
                        anlysiserThread.Abort();
                    }
                }
                catch (Exception)
                {
                }
                
            }
        }
        #region 私有函数
        private delegate void UpdateShowData(DwgShowInfo showInfo, int count, int total);
        /// <summary>
        /// Runs on the UI thread through Invoke. The percentage uses integer division, e.g. count 3
        /// of total 8 gives 300/8 = 37. When count reaches total, completion is reported and
        /// Finished is called. total is at least 1 here, because the method is called only from
        /// inside the loop over the files.
        /// </summary>
        private void RefreshShowData(DwgShowInfo showInfo,int count,int total)
        {
            DwgShowInfoList.Add(showInfo);
            Show(DwgShowInfoList, true);
            ProcessNote.UpdateStatus(100, count * 100 / total, "正在分析文件：" + System.IO.Path.GetFileName(showInfo.Name) + "，" + count + "/" + total);
            if (total == count)
            {
                ProcessNote.UpdateStatus(100, 100, "分析完毕");
                ProcessNote.Finished();
            }
        }

        public delegate void UpdateTextInvoke(string str);
        /// <summary>
        /// A message starting with "正在启动" is reported at 0 and any other message at 100.
        /// </summary>
        private void UpdateText(string txt)
        {
            if (txt.StartsWith("正在启动"))
                ProcessNote.UpdateStatus(100, 0, txt);
            else
                ProcessNote.UpdateStatus(100, 100, txt);
        }

        private delegate List<ResStandardDesignEntity> StandardDesignList(string code);
        /// <summary>
        /// Called through Invoke, so the lookup runs on the UI thread that owns the resource
        /// control.
        /// </summary>
        private  List<ResStandardDesignEntity> GetStandardDesignList(string code)
        {
           return m_ucResourceSelect.FindStandardDesignListByCode(code);
        }

        #region CAD文件分析守护线程
        /// <summary>
        /// CAD文件分析守护线程
        /// </summary>
        private void CadAnalysiserThread()
        {
            try
            {
                // If CADAnalysiser is not initialised, a message is shown and the thread ends
                // without calling Finished.
                if (!CADAnalysiser.IsInit)
                {
                    UpdateTextInvoke invoke = UpdateText;
                    this.Invoke(invoke, "本机不支持此功能，请确认是否安装2010版本的AutoCAD软件");
                    return;
                }
                var path = SelectPath;
                UpdateShowData ds = RefreshShowData;
                StandardDesignList stlist = GetStandardDesignList;
                var files = GetDirectoryFileList(path);
                int index=0, total = files.Count;
                foreach (var item in files)
                {
                    index++;
                    var showInfo = new DwgShowInfo();
                    showInfo.Name = item;
                    // The codes are tried in order, and the first code with at least one standard
                    // design sets FileCode and the list, ending the search.
                    var codes = CADAnalysiser.GetChartNumber(item);
                    List<ResStandardDesignEntity> stds = null;
                    foreach (var code in codes)
                    {
                        stds = this.Invoke(stlist, code) as List<ResStandardDesignEntity>;
                        if (stds.Count > 0)
                        {
                            showInfo.FileCode = code;
                            showInfo.StandardDesignEntityList = stds;
                            break;
                        }
                    }
                    // If codes were found but none matched, FileCode falls back to the first code.
                    // If no codes were found, FileCode is left unset.
                    if (codes.Count != 0 && showInfo.StandardDesignEntityList.Count ==0)
                    {
                        showInfo.FileCode = codes[0];
                    }

                    // Invoke is synchronous, so the worker waits until the UI thread has added the
                    // row before it moves to the next file.
                    this.Invoke(ds, showInfo, index, total);
                }
            }
            catch (Exception ex)
            {
                // An abort ends the thread silently. Any other error is reported on the UI thread,
                // and a failure of that Invoke is swallowed.
                if (ex is ThreadAbortException) return;
                try
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        ProcessNote.UpdateStatus(100, 100, "分析失败：" + ex.Message);
                        ProcessNote.Finished();
                    });
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
        #region 显示数据

        /// <summary>
        /// Clears the grid down to its header row, then adds one row per entry, each bound through
        /// UserData.
        /// </summary>
        private void Show(List<DwgShowInfo> showInfoList, bool selectLastRow = false)
        {
            ///记录当前行
            int currentRow = c0FlexGridExtendCADInfo.Row;

            c0FlexGridExtendCADInfo.Rows.Count = 1;
            if (DwgShowInfoList == null) return;
            c0FlexGridExtendCADInfo.BeginUpdate();

            int index = c0FlexGridExtendCADInfo.Rows.Count;
            foreach (var item in showInfoList)
            {
                c0FlexGridExtendCADInfo.Rows.Count++;
                c0FlexGridExtendCADInfo.Rows[index]["Name"] = item.Name.Replace(SelectPath + "\\", "");
                c0FlexGridExtendCADInfo.Rows[index]["LibCode"] = item.LibCode;
                c0FlexGridExtendCADInfo.Rows[index]["FileCode"] = item.FileCode;
                c0FlexGridExtendCADInfo.Rows[index]["CombinationName"] = item.CombinationName;
                c0FlexGridExtendCADInfo.Rows[index]["Check"] = item.Check;
                c0FlexGridExtendCADInfo.Rows[index].UserData = item;
                index++;
            }
            c0FlexGridExtendCADInfo.EndUpdate();

            ///事件处理
            if (selectLastRow)
            {
                ///刷新过程中光标在最后
                if (c0FlexGridExtendCADInfo.Rows.Count > 1)
                {
                    // While a scan is running, the cursor follows the newest row.
                    c0FlexGridExtendCADInfo.Row = c0FlexGridExtendCADInfo.Rows.Count - 1;
                }
            }
            else
            {
                ///刷新时候光标不变化
                if (currentRow > 0 && currentRow < c0FlexGridExtendCADInfo.Rows.Count)
                {
                    // Otherwise the old row is restored only if it still exists, e.g. row 5 is not
                    // restored when there are 3 data rows and Rows.Count is 4.
                    c0FlexGridExtendCADInfo.Row = currentRow;
                }

            }
        }
        #endregion

        /// <summary>
        /// 获取目录列表
        /// </summary>
        private List<string> GetDirectoryFileList(string path)
        {
            List<string> result = new List<string>();
            // The "*.dwg" pattern can also match longer extensions, so the exact case-insensitive
            // check below keeps only .dwg files.
            foreach (var file in System.IO.Directory.EnumerateFiles(path, "*.dwg", System.IO.SearchOption.AllDirectories))
            {
                var extender = System.IO.Path.GetExtension(file);
                if (0 == string.Compare(extender, ".dwg", true))
                {
                    result.Add(file);
                }
            }
            return result;
        }
        #endregion


        #region
        /// <summary>
        /// 编辑完成之后触发事件
        /// </summary>
        private void c0FlexGridExtendCADInfo_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only edits in the tick column are handled. The checked state is stored on the row's
            // DwgShowInfo, and the grid is then redrawn from the list.
            if (c0FlexGridExtendCADInfo.Row < 0) return;

            if (e.Col != 1) return;

            var showInfo = c0FlexGridExtendCADInfo.Rows[e.Row].UserData as DwgShowInfo;
            showInfo.Check = c0FlexGridExtendCADInfo.GetCellCheck(e.Row, e.Col) == C1.Win.C1FlexGrid.CheckEnum.Checked ? true : false;
            Show(DwgShowInfoList);

        }
        #endregion





    }
}
