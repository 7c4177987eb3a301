/*
 * Lets the user gather old .ctpprj project files and converts them one by one on a background
 * thread into new projects next to the originals. The list view serves as the queue, keyed by full
 * path. The thread reports through a BackgroundWorker that is never run. Its ProgressChanged is
 * passed back to the form with BeginInvoke and carries either a per-file status (a KeyValuePair of
 * index and text) or a bare percentage from inside one conversion. m_thread doubles as the busy
 * flag: it is set on start and cleared in ConvertFinished, and closing while it is set only
 * cancels and puts off the close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace FileConverter
{
    /// <summary>
    /// 旧版本工程升级：选择旧工程文件或文件夹，逐个转换为同目录下同名的新工程文件(.ctpdbprj)
    /// </summary>
    public class FileConvertForm : Form
    {
        /// <summary>
        /// 转换的进度和取消：由转换线程报告，不单独运行
        /// </summary>
        private BackgroundWorker m_worker = new BackgroundWorker();
        /// <summary>
        /// 转换线程，转换结束前不为空
        /// </summary>
        private Thread m_thread = null;
        /// <summary>
        /// 正在转换的文件序号和文件数
        /// </summary>
        private int m_current = 0;
        /// <summary>
        /// m_count is set before the thread starts. m_current is written by the converting thread
        /// and read on the form's thread in ShowProgress.
        /// </summary>
        private int m_count = 0;
        /// <summary>
        /// 转换中关闭窗体时，转换停止后关闭
        /// </summary>
        private bool m_closeWhenDone = false;
        private ListView listViewFiles;
        private Button buttonAddFile;
        private Button buttonAddFolder;
        private Button buttonRemove;
        private Button buttonConvert;
        private Button buttonClose;
        private ProgressBar progressBar;
        private Label labelInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FileConvertForm()
        {
            InitializeComponent();
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;
            // The worker is never run: ReportProgress then raises ProgressChanged on the converting
            // thread, and the form's own thread shows it through BeginInvoke. (A run worker posts its
            // events through the synchronization context, which Mono ties to the first UI thread
            // of the process, not to this form's.)
            m_worker.ProgressChanged += (sender, e) => BeginInvoke((Action)(() => ShowProgress(e.ProgressPercentage, e.UserState)));
        }

        private void InitializeComponent()
        {
            listViewFiles = new ListView();
            buttonAddFile = new Button();
            buttonAddFolder = new Button();
            buttonRemove = new Button();
            buttonConvert = new Button();
            buttonClose = new Button();
            progressBar = new ProgressBar();
            labelInfo = new Label();
            SuspendLayout();
            listViewFiles.Name = "listViewFiles";
            listViewFiles.View = View.Details;
            listViewFiles.FullRowSelect = true;
            listViewFiles.HideSelection = false;
            listViewFiles.Columns.Add("工程文件", 380);
            listViewFiles.Columns.Add("状态", 160);
            listViewFiles.Location = new Point(12, 12);
            listViewFiles.Size = new Size(560, 300);
            listViewFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button[] buttons = { buttonAddFile, buttonAddFolder, buttonRemove, buttonConvert, buttonClose };
            string[] names = { "buttonAddFile", "buttonAddFolder", "buttonRemove", "buttonConvert", "buttonClose" };
            string[] captions = { "添加工程", "添加文件夹", "移除", "开始升级", "关闭" };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Name = names[i];
                buttons[i].Text = captions[i];
                buttons[i].Location = new Point(584, 12 + i * 34);
                buttons[i].Size = new Size(88, 26);
                buttons[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
            }
            buttonAddFile.Click += buttonAddFile_Click;
            buttonAddFolder.Click += buttonAddFolder_Click;
            buttonRemove.Click += buttonRemove_Click;
            buttonConvert.Click += buttonConvert_Click;
            buttonClose.Click += (sender, e) => Close();
            labelInfo.Name = "labelInfo";
            labelInfo.AutoEllipsis = true;
            labelInfo.Location = new Point(12, 320);
            labelInfo.Size = new Size(560, 20);
            labelInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelInfo.Text = "请添加旧版本工程文件(*.ctpprj)，升级后的工程(*.ctpdbprj)保存在原工程所在目录。";
            progressBar.Location = new Point(12, 344);
            progressBar.Size = new Size(560, 20);
            progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ClientSize = new Size(684, 376);
            Controls.Add(listViewFiles);
            Controls.AddRange(buttons);
            Controls.Add(labelInfo);
            Controls.Add(progressBar);
            MinimumSize = new Size(500, 300);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "旧版本工程升级";
            ResumeLayout(false);
        }

        /// <summary>
        /// 加入待转换的工程文件，已在列表中的不重复加入
        /// </summary>
        private void AddFiles(IEnumerable<string> files)
        {
            foreach (string file in files)
            {
                // The full path is both key and text, so ContainsKey skips a file already listed,
                // including one found again by a folder scan.
                if (listViewFiles.Items.ContainsKey(file)) continue;
                ListViewItem item = listViewFiles.Items.Add(file, file, 0);
                // This empty second subitem is the status cell that buttonConvert_Click and
                // ShowProgress address as SubItems[1].
                item.SubItems.Add("");
            }
        }

        private void buttonAddFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "旧版本工程文件(*.ctpprj)|*.ctpprj";
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddFiles(dialog.FileNames);
                }
            }
        }

        private void buttonAddFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "选择旧版本工程所在的文件夹";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The scan covers the chosen folder and all its subfolders. If GetFiles
                    // throws, for example on an unreadable subfolder, nothing is added.
                    AddFiles(Directory.GetFiles(dialog.SelectedPath, "*.ctpprj", SearchOption.AllDirectories));
                }
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewFiles.SelectedItems)
            {
                listViewFiles.Items.Remove(item);
            }
        }

        private void buttonConvert_Click(object sender, EventArgs e)
        {
            if (listViewFiles.Items.Count == 0) return;
            // The paths are copied into an array so the thread never reads the list view, and
            // every status cell from a previous run is cleared.
            string[] files = new string[listViewFiles.Items.Count];
            for (int i = 0; i < files.Length; i++)
            {
                files[i] = listViewFiles.Items[i].Text;
                listViewFiles.Items[i].SubItems[1].Text = "";
            }
            m_count = files.Length;
            // The add, remove and convert buttons stay disabled until ConvertFinished. This keeps
            // the item indexes that the status reports use fixed while the thread runs.
            foreach (Control control in new Control[] { buttonAddFile, buttonAddFolder, buttonRemove, buttonConvert })
            {
                control.Enabled = false;
            }
            progressBar.Value = 0;
            m_thread = new Thread(() => ConvertProjects(files));
            // As a background thread it does not keep the process alive once the application
            // exits.
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        /// <summary>
        /// Closing while converting asks the conversion to stop; the form closes once it has.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (m_thread != null)
            {
                // CancelAsync only sets CancellationPending, which ConvertProjects checks between
                // files and which is also passed to the converter. e.Cancel keeps the form open
                // until ConvertFinished calls Close again with m_thread already null.
                m_worker.CancelAsync();
                e.Cancel = true;
                m_closeWhenDone = true;
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Each file gets its own ConvertManager, since the converters keep what they read.
        /// </summary>
        private void ConvertProjects(string[] files)
        {
            for (int i = 0; i < files.Length && !m_worker.CancellationPending; i++)
            {
                m_current = i;
                // The start of each file is reported at that file's share of the whole. Example:
                // the second of four files (i = 1) reports 25 with status 正在升级.
                m_worker.ReportProgress(i * 100 / files.Length, new KeyValuePair<int, string>(i, "正在升级"));
                DateTime startTime = DateTime.Now;
                string status;
                try
                {
                    ConvertManager manager = new ConvertManager();
                    // The output goes to the source file's own folder under the same file name.
                    // The worker is passed in so that the converter can report progress and see
                    // cancellation.
                    bool bRet = manager.ConvertOldProjectToNewVerTion(files[i], Path.GetDirectoryName(files[i]),
                        Path.GetFileName(files[i]), Path.GetFileName(files[i]), m_worker);
                    // A false result counts as cancelled only when cancellation was requested;
                    // otherwise it is a failure.
                    status = bRet ? "升级成功" : (m_worker.CancellationPending ? "已取消" : "升级失败");
                }
                catch (Exception ex)
                {
                    // After an exception DbSQL.Close is called before the next file is tried.
                    DbSQL.Close();
                    status = "升级失败：" + ex.Message;
                }
                // Every outcome other than success, cancellation and exceptions included, goes to
                // FileAutoConvertForm.RemoveFailedProject with the file and the time its
                // conversion began.
                if (status != "升级成功")
                {
                    FileAutoConvertForm.RemoveFailedProject(files[i], startTime);
                }
                // The closing report gives the file's end share and final status. Example: i = 1
                // of 4 gives (1 + 1) × 100 / 4 = 50.
                m_worker.ReportProgress((i + 1) * 100 / files.Length, new KeyValuePair<int, string>(i, status));
            }
            // Once the loop ends, whether by finishing or by cancellation, ConvertFinished runs on
            // the form's thread. Files after a cancelled one keep an empty status.
            BeginInvoke((Action)ConvertFinished);
        }

        /// <summary>
        /// The converter reports 10 to 90 within a file; the bar shows it within that file's share.
        /// </summary>
        private void ShowProgress(int percent, object userState)
        {
            if (userState is KeyValuePair<int, string>)
            {
                KeyValuePair<int, string> status = (KeyValuePair<int, string>)userState;
                listViewFiles.Items[status.Key].SubItems[1].Text = status.Value;
                labelInfo.Text = status.Value + "：" + listViewFiles.Items[status.Key].Text;
                // Min keeps the bar within its 0 to 100 range.
                progressBar.Value = Math.Min(100, percent);
            }
            else if (m_count > 0)
            {
                // A percentage from inside a conversion is scaled into the current file's slot.
                // Example: with 4 files, file index 1 at 50 gives (100 + 50) / 4 = 37 in integer
                // arithmetic.
                progressBar.Value = Math.Min(100, (m_current * 100 + percent) / m_count);
            }
        }

        private void ConvertFinished()
        {
            // Clearing m_thread first lets the Close below pass through OnFormClosing without
            // being cancelled again.
            m_thread = null;
            foreach (Control control in new Control[] { buttonAddFile, buttonAddFolder, buttonRemove, buttonConvert })
            {
                control.Enabled = true;
            }
            labelInfo.Text = "升级结束";
            if (m_closeWhenDone)
            {
                Close();
            }
        }
    }
}
