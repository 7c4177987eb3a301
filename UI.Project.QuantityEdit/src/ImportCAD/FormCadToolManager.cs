/*
 * Lets the user pick a drawing folder, have it analysed, and get back the standard designs of the
 * drawings they check. The Analyse button passes the trimmed folder path to the CAD info control,
 * which reports progress back through the IProcessNote methods at the bottom of this form. A
 * Worker is started when the form is first shown and stopped when it closes, after any running
 * analysis is cancelled. When the dialog ends, callers read IsOk and GetStandarDesignEntityList;
 * the list reflects whatever is checked in the CAD info control at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ResourceModel;
using Tool.CADAnalysisTool;
using UI.ResourceManager;

namespace UI.Project.QuantityEdit.ImportCAD
{
    /// <summary>
    /// 一键造价: 选图纸目录, 后台用CAD分析各图纸的图号并匹配标准设计, 勾选的图纸确定后取其标准设计
    /// </summary>
    public class FormCadToolManager : BaseC1From, IProcessNote
    {
        private TextBox m_textBoxPath = new TextBox { Name = "textBoxPath" };
        private ProgressBar m_progressBar = new ProgressBar { Name = "progressBar", Dock = DockStyle.Right, Width = 200 };
        private Label m_labelStatus = new Label { Name = "labelStatus", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private UserControlCADInfo m_ucCADInfo;
        /// <summary>
        /// Started by the Shown handler and stopped by the FormClosed handler, so it runs only
        /// while the dialog is open.
        /// </summary>
        private Worker m_worker = new Worker();

        /// <summary>
        /// 是否确定
        /// </summary>
        public bool IsOk { get; private set; }

        /// <param name="ucResourceSelect">资源面板(查找、选择标准设计)</param>
        public FormCadToolManager(UserControlResourceManager ucResourceSelect)
        {
            // The handler given here sets IsOk before DialogResult; setting DialogResult on a
            // modal form closes it, so IsOk is already true when ShowDialog returns.
            DialogLayout.Init(this, "一键造价", 720, 420, (s, e) => { IsOk = true; this.DialogResult = DialogResult.OK; });
            m_ucCADInfo = new UserControlCADInfo(ucResourceSelect, this) { Dock = DockStyle.Fill };
            Panel top = new Panel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.Add(new Label { Text = "图纸目录：", AutoSize = true, Location = new System.Drawing.Point(8, 9) });
            m_textBoxPath.SetBounds(75, 5, 470, 21);
            C1ButtonExtend buttonBrowse = new C1ButtonExtend { Name = "buttonBrowse", Text = "浏览" };
            buttonBrowse.SetBounds(552, 4, 75, 23);
            buttonBrowse.Click += buttonBrowse_Click;
            C1ButtonExtend buttonAnalyse = new C1ButtonExtend { Name = "buttonAnalyse", Text = "分析" };
            buttonAnalyse.SetBounds(634, 4, 75, 23);
            // The path is read on every click and is not checked here, so an empty or edited path
            // goes to the CAD info control as typed, minus surrounding spaces.
            buttonAnalyse.Click += (s, e) => m_ucCADInfo.InitShowInfo(m_textBoxPath.Text.Trim());
            top.Controls.AddRange(new Control[] { m_textBoxPath, buttonBrowse, buttonAnalyse });
            Panel status = new Panel { Dock = DockStyle.Bottom, Height = 24 };
            status.Controls.Add(m_labelStatus);
            status.Controls.Add(m_progressBar);
            this.Controls.Add(m_ucCADInfo);
            this.Controls.Add(status);
            this.Controls.Add(top);
            // WinForms docks controls from the back of the z-order to the front, so bringing the
            // Fill control to the front makes it dock last and take only the space left by the top
            // and status panels.
            m_ucCADInfo.BringToFront();
            // 打开时启动后台CAD, 关闭时停止分析并退出CAD
            this.Shown += (s, e) => m_worker.DoWork();
            this.FormClosed += (s, e) =>
            {
                // Analysis is cancelled before the worker is asked to stop.
                m_ucCADInfo.CancelProcess();
                m_worker.RequestStop();
            };
        }

        /// <summary>
        /// 显示窗体, path 为初始的图纸目录(可为空)
        /// </summary>
        public DialogResult ShowDialog(string path)
        {
            // Set before the dialog opens, so the Browse dialog also starts from this folder.
            m_textBoxPath.Text = path;
            return ShowDialog();
        }

        /// <summary>
        /// 勾选且已对应标准设计的图纸的标准设计
        /// </summary>
        public List<ResStandardDesignEntity> GetStandarDesignEntityList()
        {
            List<ResStandardDesignEntity> list = new List<ResStandardDesignEntity>();
            foreach (DwgShowInfo info in m_ucCADInfo.DwgShowInfoList)
            {
                // A drawing must be both checked and matched to a standard design; checked
                // drawings without a match are left out without any message.
                if (info.Check && info.StandardDesignEntity != null) list.Add(info.StandardDesignEntity);
            }
            return list;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = m_textBoxPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK) m_textBoxPath.Text = dialog.SelectedPath;
            }
        }

        #region IProcessNote
        public void Finished()
        {
            // Fills the bar completely, whatever progress was last reported.
            m_progressBar.Value = m_progressBar.Maximum;
        }

        public void UpdateStatus(int maxValue, int currentValue, string content)
        {
            // Maximum is set before Value so that the clamp below is checked against the new
            // range; e.g. max 10 with current 12 shows 10, and current -1 shows 0.
            m_progressBar.Maximum = maxValue;
            m_progressBar.Value = Math.Max(0, Math.Min(currentValue, maxValue));
            m_labelStatus.Text = content;
        }
        #endregion
    }
}
