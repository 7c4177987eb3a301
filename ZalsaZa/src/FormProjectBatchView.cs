/*
 * Hosts one batch project in a tabbed MDI child window and saves it back to its file. The
 * constructor takes the project and uses its file path as the window title. Load builds four user
 * controls on the tab pages, each given the same project object, so they share its state, such as
 * IsEdit and IsCalculated. Tab switches send OnLeave and OnActive commands, found by reflection,
 * to the control being left and the one being entered. Saving runs either from the external
 * post-save event, matched by title, or from the close prompt, and goes through a temporary backup
 * copy so the previous file can be restored if writing fails.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

using Base.BaseSetting;
using Base.CustomControls;
using UI.Project.ProjectBatch;
using UI.ProjectManager;
using Model.ProjectModel;
using Data.DataAccess;
using UI.ResourceManager;
namespace ZalsaZa
{
    public partial class FormProjectBatchView : BaseC1From
    {
        /// <summary>
        /// 文件保存路径字符个数的最大值
        /// </summary>
        private const int MAX_FILE_NAME_COUNT = 200;

        /// <summary>
        /// Text of the tab selected last; it starts empty, so the first selection change always
        /// counts as leaving a tab.
        /// </summary>
        private string
            m_oldTabControlName = "";
        private BatchProject
             m_batchProject = null;
        private UserControlBatchBaseInfo
            m_batchBaseInfo = null;
        private UserControlBatchMaterial
            m_batchMaterial = null;
        private UserControlBatchModelFee
            m_batchModelFee = null;
        private UserControlBatchReport
            m_batchReport = null;
        /// <summary>
        /// The control that receives OnLeave and OnActive; Load sets it to the base-info control to
        /// match the first tab, and tab switches then change it by tab text.
        /// </summary>
        private UserControl
           m_activeUserControl = null;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageReport;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageModelSet;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageMaterial;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageBaseInfo;
        private C1.Win.C1Command.C1DockingTab c1DockingTabBatchView;


        public FormProjectBatchView(BatchProject batchProject)
        {
            InitializeComponent();
            this.m_batchProject = batchProject;
            // The title is the project file path; Save(string) compares incoming paths against it,
            // and the history entry added after a save uses it too.
            this.Text = batchProject.CreateInfo.FilePath;
            
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Subscribed each time a handle is created; the matching removal is in
            // OnHandleDestroyed.
            TransferEntity.postSaveEvent += new Base.BaseSetting.PostSaveDelegate(Save);            
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                // A new delegate built on the same instance and method compares equal, so this
                // removes the one added in OnHandleCreated.
                TransferEntity.postSaveEvent -= new PostSaveDelegate(Save);

                // Each user control is disposed and its field cleared; any exception here is
                // swallowed so handle teardown carries on.
                if (null != this.m_batchBaseInfo)
                {
                    this.m_batchBaseInfo.Dispose();
                    this.m_batchBaseInfo = null;
                }
                if (null != this.m_batchMaterial)
                {
                    this.m_batchMaterial.Dispose();
                    this.m_batchMaterial = null;
                }
                if (null != this.m_batchModelFee)
                {
                    this.m_batchModelFee.Dispose();
                    this.m_batchModelFee = null;
                }
                if (null != this.m_batchReport)
                {
                    this.m_batchReport.Dispose();
                    this.m_batchReport = null;
                }               
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 响应外部的保存请求（指定保存的单体项目）
        /// </summary>
        /// <param name="filePath"></param>
        private void Save(string filePath)
        {
            // The event can reach every open batch window; only the one whose title equals the
            // requested path saves, and a request for any other path returns here at once.
            if (filePath != this.Text)
            {
                return;
            }
            try
            {
                // The bool result is ignored here; Save reports its own failures, and exceptions
                // escaping it are shown and logged below.
                this.Save();
            }
            catch (System.Exception e)
            {
                PopMessage.PopupMessage("保存工程异常！");
                PopMessage.WriteLog(e);
            }
        }

        /// <summary>
        /// 批次工程只能采用另存为的方式来保存(将原有压缩文件隐藏，重新生成压缩文件并另存为批次工程文件)
        /// </summary>
        /// <returns>批次工程是否保存成功</returns>
        private bool Save()
        {
            bool isNewBatchProject = false;
            string tmpPathName = string.Empty;
            bool saved = false;

            //批次文件路径名过长时，不保存
            if (this.m_batchProject.CreateInfo.FilePath.Length > MAX_FILE_NAME_COUNT)
            {
                // A 201-character path fails here before anything is backed up or written, and the
                // material control is not saved either.
                PopMessage.PopupMessage("文件保存路径太长，超出200个字符。保存批次工程文件失败！");
                return false;
            }

            //物资汇总数据发生变化，执行自动保存动作
            if (null != this.m_batchMaterial)
            {
                // Runs only once Load has built the control; before that the field is null and
                // this step is skipped.
                m_batchMaterial.Save();
            }

            //判断是否是新建批次工程
            if (File.Exists(this.m_batchProject.CreateInfo.FilePath))
            {
                // Recorded before the template copy below, because that copy makes the file exist;
                // the flag decides whether a false return from SaveBatchProject restores the
                // backup.
                isNewBatchProject = false;
            }
            else
            {
                isNewBatchProject = true;
            }
            
            //保存批次文件
            string tempPathName = Path.GetDirectoryName(this.m_batchProject.CreateInfo.FilePath) + @"\" + GuidExtend.GenGuid();
            // tempPathName is a GUID-named sibling of the project file, and with .tmp appended it
            // names the backup copy; tmpPathName, set next, is simply the project path itself.
            try
            {
                // A project that has no file yet but has an existing template starts from a copy
                // of the template, rebuilt in place, and its extract path is taken from the new
                // file.
                tmpPathName = this.m_batchProject.CreateInfo.FilePath;
                //判断初始状态的批次文件是否存在
                if (!File.Exists(this.m_batchProject.CreateInfo.FilePath)
                    && File.Exists(this.m_batchProject.CreateInfo.BatchProjectModelPath))
                {
                    //先拷贝批次压缩文件的模板到目标路径
                    File.Copy(this.m_batchProject.CreateInfo.BatchProjectModelPath, this.m_batchProject.CreateInfo.FilePath);

                    //将目标路径的文件压缩（清除gz结尾的文件）
                    ZipUtil.RebuildCompressFile(this.m_batchProject.CreateInfo.FilePath, null);

                    //将临时存放批次哥单体文件已解压出来的文件
                    this.m_batchProject.CreateInfo.BatchTempFilePath = CommonFunctions.FormatPath(this.m_batchProject.CreateInfo.FilePath);
                }

                //如果已存在文件（批次工程文件），则拷备一份文件到临时目录，
                //当出现保存异常时，仍可以恢复原来的批次工程文件
                if (File.Exists(tmpPathName))
                {
                    // After a template copy the target file exists, so a new project gets a backup
                    // here as well.
                    File.Copy(tmpPathName, tempPathName + ".tmp");
                }
                //保存批次文件
                if (!BatchProjectManager.SaveBatchProject(this.m_batchProject,this.m_batchProject.CreateInfo.FilePath,true))
                {
                    //如果已存在文件，则先删除文件，防止出现文件无法覆盖通过功能
                    if (File.Exists(this.m_batchProject.CreateInfo.FilePath) 
                        && File.Exists(tmpPathName))
                    {
                        // Attributes are reset first so a read-only file can be deleted; File.Copy
                        // without overwrite throws when the target exists, so the file must be
                        // gone before the backup is copied back.
                        File.SetAttributes(this.m_batchProject.CreateInfo.FilePath, FileAttributes.Normal);
                        File.Delete(this.m_batchProject.CreateInfo.FilePath);
                    }
                    //恢复原来的工程文件
                    if (!isNewBatchProject)
                    {
                        if (File.Exists(tempPathName + ".tmp"))
                        {
                            // Only an existing project gets its previous file back when
                            // SaveBatchProject returns false; a new one is left without a file.
                            File.Copy(tempPathName + ".tmp", this.m_batchProject.CreateInfo.FilePath);
                        }
                    }
                }
                else
                {//保存成功之后更新编辑状态并加入历史记录
                    // Only the success path clears IsEdit, so the close prompt stops asking about
                    // this project until it is edited again.
                    this.m_batchProject.IsEdit = false;
                    saved = true;

                    // The history entry uses the window title, which is the project path.
                    HistoryProjectManager.AddHistoryProject(this.Text);
                }
            }
            catch (System.Exception exp)
            {
                // Unlike the false-return path, an exception restores the backup whenever one
                // exists, new project or not.
                PopMessage.PopupMessage(this.m_batchProject.CreateInfo.FilePath + "保存失败！" + exp.Message);
                PopMessage.WriteLog(exp);

                //如果已存在文件，则先删除文件，防止出现文件无法覆盖通过功能
                if (File.Exists(this.m_batchProject.CreateInfo.FilePath)
                    && File.Exists(tmpPathName))
                {
                    File.SetAttributes(this.m_batchProject.CreateInfo.FilePath, FileAttributes.Normal);
                    File.Delete(this.m_batchProject.CreateInfo.FilePath);
                }
                //恢复原来的工程文件
                {
                    if (File.Exists(tempPathName + ".tmp"))
                    {
                        File.Copy(tempPathName + ".tmp", this.m_batchProject.CreateInfo.FilePath);
                    }
                }
            }
            // Runs after both success and failure: it realigns the extract path and removes the
            // backup.
            try
            {
                //获取单体文件已解压出来的文件
                this.m_batchProject.CreateInfo.BatchTempFilePath = CommonFunctions.FormatPath(tmpPathName);
                //判断是否需要调整单体文件已解压出来的文件路径
                if (!CommonFunctions.FilePathEquals(this.m_batchProject.CreateInfo.BatchTempFilePath, this.m_batchProject.CreateInfo.FilePath))
                {
                    //删除临时的解压文件
                    if (File.Exists(this.m_batchProject.CreateInfo.BatchTempFilePath))
                    {
                        // When the formatted extract path differs from the project path, the file
                        // at the extract path is deleted and the extract path is reset to the
                        // formatted project path.
                        File.SetAttributes(this.m_batchProject.CreateInfo.BatchTempFilePath, FileAttributes.Normal);
                        File.Delete(this.m_batchProject.CreateInfo.BatchTempFilePath);
                    }
                    //正式命名批次文件已解压出来的文件路径
                    this.m_batchProject.CreateInfo.BatchTempFilePath = CommonFunctions.FormatPath(this.m_batchProject.CreateInfo.FilePath);
                }

                //删除原来的备份文件
                if (File.Exists(tempPathName + ".tmp"))
                {
                    // The backup is no longer needed once saving or restoring has finished.
                    File.SetAttributes(tempPathName + ".tmp", FileAttributes.Normal);
                    File.Delete(tempPathName + ".tmp");
                }
            }
            catch (System.Exception exp)
            {
                PopMessage.WriteLog(exp);
            }
            // Repeats the backup removal in case the block above threw before reaching it; errors
            // here are only logged.
            try
            {
                //删除原来的备份文件
                if (File.Exists(tempPathName + ".tmp"))
                {
                    File.SetAttributes(tempPathName + ".tmp", FileAttributes.Normal);
                    File.Delete(tempPathName + ".tmp");
                }
            }
            catch (System.Exception exp)
            {
                PopMessage.WriteLog(exp);
            }
            // True only when SaveBatchProject reported success and no exception occurred.
            return saved;
        }

        /// <summary>
        /// 初始化批次工程相应界面
        /// </summary>
        private void FormProjectBatchView_Load(object sender, EventArgs e)
        {
            //初始化批次工程基本信息页面对象
            m_batchBaseInfo = new UserControlBatchBaseInfo(this.m_batchProject);
            // Progress is reported as 30, 50, 70 and 90 out of 100 after each of the four pages is
            // built, and the bar is then hidden.
            m_batchBaseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            // Each control fills its tab page, and all four work on the project object passed to
            // their constructors.
            this.c1DockingTabPageBaseInfo.Controls.Add(this.m_batchBaseInfo);
            //显示进度条
            ProgressBarExtend.UpdateStatus(100, 30, "初始化批次工程基本信息界面", true);

            //初始化批次工程设备材料页面对象
            m_batchMaterial = new UserControlBatchMaterial(this.m_batchProject);
            m_batchMaterial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabPageMaterial.Controls.Add(this.m_batchMaterial);
            //显示进度条
            ProgressBarExtend.UpdateStatus(100, 50, "初始化批次工程设备材料界面", true);

            //初始化批次工程的取费模板对象
            m_batchModelFee = new UserControlBatchModelFee(this.m_batchProject);
            m_batchModelFee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabPageModelSet.Controls.Add(this.m_batchModelFee);
            //显示进度条
            ProgressBarExtend.UpdateStatus(100, 70, "初始化批次工程取费模板界面", true);

            //初始化批次工程报表对象
            m_batchReport = new UserControlBatchReport(this.m_batchProject);
            m_batchReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabPageReport.Controls.Add(this.m_batchReport);
            //显示进度条
            ProgressBarExtend.UpdateStatus(100, 90, "初始化批次工程报表界面", true);

            //隐藏进度条
            ProgressBarExtend.Hide();

            //设置当前活动UserControl
            m_activeUserControl = m_batchBaseInfo;
        }
        /// <summary>
        /// 获取具体计价窗体的快捷按钮管理对象流程代码：(1)获取具体计价窗体的快捷按钮管理对象
        ///                                               ﹦childForm.CurrentUICommand
        /// </summary>
        /// <param name="childForm"></param>
        /// <returns></returns>
        private UIEventCommand GetFormCommand(Object childForm)
        {
            if (childForm == null) return null;
            // Looks up a public instance property named CurrentUICommand by reflection, so any
            // control that exposes one takes part; a control without it yields null and gets no
            // commands.
            PropertyInfo info = childForm.GetType().GetProperty("CurrentUICommand");
            if (info!=null)
            {
                // The property value must be a UIEventCommand or null for this cast.
                return (UIEventCommand)info.GetValue(childForm, null);
            }           
            return null;
        }

        /// <summary>
        /// 处理快捷按钮的状态（流程代码：(1)定义快捷按钮管理对象
        ///                                            ﹦GetFormCommand(m_activeUserControl)      ;
        ///                                        (2)调用快捷按钮管理对象的状态处理方法
        ///                                            ﹦gridCommand.Execute(commandID)
        /// </summary>
        /// <param name="commandID"></param>
        private void RaiseOnActiveEvent(int commandID)
        {
            // Does nothing when the active control is null, lacks the property, or returns no
            // command object.
            UIEventCommand gridCommand = GetFormCommand(m_activeUserControl);
            if (gridCommand != null)
            {
                gridCommand.Execute(commandID);
            }
        }

        private void c1DockingTabBatchView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_oldTabControlName != this.c1DockingTabBatchView.SelectedTab.Text)
            {
                // OnLeave goes to the control being left. It is sent before the active
                // control is switched, and only when the tab really changed.
                RaiseOnActiveEvent(UIEventCommand.OnLeave);//数据存储的相关界面类库的处理
            }

            // The cases match the tab Text values set in the designer; an unknown text leaves the
            // active control unchanged, but OnActive is still sent to it.
            switch (this.c1DockingTabBatchView.SelectedTab.Text)
            {
                case "基本信息":
                    this.m_activeUserControl = this.m_batchBaseInfo;
                    // Entering any of the first three tabs clears IsCalculated; the report tab
                    // leaves it as it is.
                    m_batchProject.IsCalculated = false;
                    break;
                case "物资汇总":
                    this.m_activeUserControl = this.m_batchMaterial;
                    m_batchProject.IsCalculated = false;
                    break;
                case "模板设置":
                    this.m_activeUserControl = this.m_batchModelFee;
                    m_batchProject.IsCalculated = false;
                    break;
                case "文件输出":
                    this.m_activeUserControl = this.m_batchReport;
                    break;
                default:
                    break;
            }

            // OnActive is sent to the newly active control.
            this.RaiseOnActiveEvent(UIEventCommand.OnActive);//数据操作的相关界面类库的处理
            // Stored after both commands, so the next change is compared against this tab.
            this.m_oldTabControlName = this.c1DockingTabBatchView.SelectedTab.Text;
        }

        private void FormProjectBatchView_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing stays cancelled unless a branch below allows it; for MdiFormClosing no
                // branch runs, so the close stays cancelled and no prompt appears.
                e.Cancel = true; //取消窗口关闭操作的默认属性
                if (e.CloseReason != CloseReason.MdiFormClosing)
                {
                    FormMain mdiMainform = this.MdiParent as FormMain;

                    // Prompts when the project has unsaved edits or has never been written to
                    // disk; otherwise the project is unregistered and the window closes without a
                    // prompt.
                    if (this.m_batchProject.IsEdit || !File.Exists(this.m_batchProject.CreateInfo.FilePath))
                    {
                        // flag records the outcome: -1 keeps the window open, 0 means saved, 1
                        // means discarded; only -1 is acted on below.
                        int flag = 0;
                        switch (MessageBoxExtend.Show("是否保存批次工程文件" + this.m_batchProject.CreateInfo.FilePath + "？", "保存提示", true))
                        {
                            case System.Windows.Forms.DialogResult.Yes:
                                //保存批次工程
                                if (!this.Save())
                                {
                                    // A failed save keeps the window open and the project
                                    // registered, the same outcome as choosing Cancel.
                                    e.Cancel = true;
                                    flag = -1;
                                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                                    break;
                                }
                                e.Cancel = false;
                                flag = 0;
                                // The project is removed from the manager only after a successful
                                // save.
                                BatchProjectManager.RemoveBatchProject(this.m_batchProject);
                                BatchProjectManager.ActiveBatchProject = null;
                                DialogResult = System.Windows.Forms.DialogResult.Yes;
                                break;
                            case System.Windows.Forms.DialogResult.No:
                                //不保存批次工程
                                e.Cancel = false;
                                flag = 1;
                                BatchProjectManager.RemoveBatchProject(this.m_batchProject);
                                BatchProjectManager.ActiveBatchProject = null;
                                DialogResult = System.Windows.Forms.DialogResult.No;
                                break;
                            case System.Windows.Forms.DialogResult.Cancel:
                                //取消保存批次工程
                                e.Cancel = true;
                                flag = -1;
                                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                                break;
                            default:
                                break;
                        }
                        if (flag == -1)
                        {
                            // closeFlag is set to -1 when the close is refused; returning here
                            // also skips the GC call at the end.
                            mdiMainform.closeFlag = -1;
                            return ;
                        }
                    }
                    else
                    {
                        BatchProjectManager.RemoveBatchProject(this.m_batchProject);
                        BatchProjectManager.ActiveBatchProject = null;
                        e.Cancel = false;
                        // closeFlag 0 is set only in this no-prompt branch; the prompt branches
                        // change it only when refusing.
                        mdiMainform.closeFlag = 0;
                    }
                }
            }
            catch (System.Exception exp)
            {
                // Any exception leaves e.Cancel at its last assigned value; the error is shown and
                // logged.
                PopMessage.PopupMessage("保存工程异常！");
                PopMessage.WriteLog(exp);
            }
            //强制系统回收资源
            System.GC.Collect();
        }
    }
}
