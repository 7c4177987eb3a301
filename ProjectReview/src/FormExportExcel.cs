/*
 * Lists the Excel template files from a fixed folder under the application path in a grid and lets
 * the user pick which ones to export. On Load, InitReportList calls GetFiles and adds one row per
 * file, with a checkbox, a Hyperlink caption, the full path, and an embedded Open button. The
 * button wrappers are kept in m_ctlArrayList: they are repositioned on every grid Paint and
 * disposed in OnHandleDestroyed. OK copies the checked paths into FilePathList and closes with
 * DialogResult.OK. Hovering over a caption whose Link is exactly 总算表 shows a hand cursor, and
 * clicking it opens the template editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.BaseData;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using UI.Project.ProjectFee;

namespace ProjectReview
{
    /// <summary>
    /// 导出Excel
    /// </summary>
    public class FormExportExcel : BaseC1From
    {
        #region 自定义变量
        /// <summary>
        /// The checkbox column 1 matches the literal 1 passed to GetCellCheck below, and the Open
        /// column 3 matches the literal 3 given to FlexInnerControl.
        /// </summary>
        public enum COLUMNS
        {
            EXCEL_CHECKED = 1,   //选择项目
            EXCEL_NAME_COLUMN = 2,   //表名
            EXCEL_OPEN_COLUMN = 3,   //报表完整路径
        };

        /// <summary>
        /// Holds one FlexInnerControl per listed file, wrapping its Open button, so Paint can
        /// reposition each one and ClearFlexInnerControls can unhook and dispose them.
        /// </summary>
        ArrayList m_ctlArrayList = new ArrayList();
        /// <summary>
        /// Rebuilt on each OK click with the full paths of checked file rows, in grid row order; it
        /// is public so it can be read once DialogResult is OK.
        /// </summary>
        public List<string> FilePathList = new List<string>();
        #endregion

        #region 报表列表变量
        /// <summary>
        /// 报表类
        /// </summary>
        public class Hyperlink
        {
            /// <summary>
            /// _text is what the grid shows through ToString, and _link is what the mouse handlers
            /// compare against 总算表; InitReportList passes the same file name for both.
            /// </summary>
            string _text;
            string _link;
            bool _visited;
            public string Link
            {
                get { return _link; }
            }
            public Hyperlink(string text, string link)
            {
                _text = text;
                _link = link;
                _visited = false;
            }
            public bool Visited
            {
                get { return _visited; }
            }
            public void Activate()
            {
            }
            /// <summary>
            /// The grid's display text and the width measured in _flex_MouseMove both come from
            /// this value.
            /// </summary>
            public override string ToString()
            {
                return _text;
            }
        }
        #endregion

        #region 窗体内部控件
        private GradientButton cbtSelectAll;
        private GradientButton cbtUnSelectAll;
        private Panel panel1;
        private C0FlexGridExtend c0FlexGridExtendReportList;
        private C1ButtonExtendCancel c1ButtonCancel;
        private C1ButtonExtendOK c1ButtonOK;
        private Panel panel3;
        private Label label3;
        private Label label2;
        private Label label1;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 窗体消息响应
        /// <summary>
        /// 构造函数
        /// </summary>
        public FormExportExcel()
        {
            InitializeComponent();
            // Sets the Caption column to hold Hyperlink objects, which the mouse handlers read
            // back with an as Hyperlink cast.
            c0FlexGridExtendReportList.Cols[c0FlexGridExtendReportList.Cols.IndexOf("Caption")].DataType = typeof(Hyperlink);
            c0FlexGridExtendReportList.MouseDown += new MouseEventHandler(_flex_MouseDown);
            c0FlexGridExtendReportList.MouseMove += new MouseEventHandler(_flex_MouseMove);

            // add a style that shows the items representing links underlined in red
            CellStyle cs = c0FlexGridExtendReportList.Styles.Add("NewLink");
            // InitReportList applies this red underlined style to captions that contain 总算表
            // anywhere in the name.
            cs.Font = new Font(c0FlexGridExtendReportList.Font, FontStyle.Underline);
            cs.ForeColor = Color.Red;
        }

        private void FormExportExcel_Load(object sender, EventArgs e)
        {
            InitReportList();

        }

        /// <summary>
        /// Returns two arrays: the .xls files first, then the .xlsx files, both from the top
        /// directory only. If the folder does not exist, GetDirectories throws.
        /// </summary>
        private List<FileInfo[]> GetFiles()
        {
            string path = SystemPath.ApplicationPath + "\\模板库\\Excel审核表模板";
            DirectoryInfo d = new DirectoryInfo(path);
            DirectoryInfo[] dList = d.GetDirectories();
            List<FileInfo[]> all = new List<FileInfo[]>();
            FileInfo[] FileInfoList = d.GetFiles("*.xls", SearchOption.TopDirectoryOnly);
            // A three-letter extension pattern like *.xls also matches longer extensions such as
            // .xlsx. Without this exact-extension filter, .xlsx files would be listed twice.
            FileInfoList = Array.FindAll(FileInfoList, delegate(FileInfo f) { return string.Equals(f.Extension, ".xls", StringComparison.OrdinalIgnoreCase); });
            all.Add(FileInfoList);

            FileInfoList = d.GetFiles("*.xlsx", SearchOption.TopDirectoryOnly);
            all.Add(FileInfoList);

            return all;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Handlers are unhooked before the embedded buttons are disposed, and any exception is
            // swallowed so teardown of the handle is not interrupted.
            try
            {
                this.Load -= new EventHandler(FormExportExcel_Load);
                c0FlexGridExtendReportList.Paint -= new PaintEventHandler(c0FlexGridExtendReportList_Paint);
                cbtSelectAll.Click -= new EventHandler(c1ButtonOK_Click);
                cbtUnSelectAll.Click -= new EventHandler(cbtUnSelectAll_Click);
                c1ButtonOK.Click -= new EventHandler(c1ButtonOK_Click);
                c1ButtonCancel.Click -= new EventHandler(c1ButtonCancel_Click);
                c0FlexGridExtendReportList.MouseDown -= new MouseEventHandler(_flex_MouseDown);
                c0FlexGridExtendReportList.MouseMove -= new MouseEventHandler(_flex_MouseMove);
                ClearFlexInnerControls();
            }
            catch (Exception)
            {
                
            }
        }

        #endregion //窗体消息响应

        #region 私有函数
        /// <summary>
        /// Hides column 0 and then appends one row per file. Each row gets IsSelect false, a
        /// Hyperlink caption, the full path in both the Path column and UserData, and an Open
        /// button at column 3. For example, a file named A.xls becomes a row with caption A. A
        /// non-null UserData is what marks a row as a file row for select-all and OK.
        /// </summary>
        private void InitReportList()
        {
            c0FlexGridExtendReportList.Cols[0].Visible = false;
            int Caption = c0FlexGridExtendReportList.Cols.IndexOf("Caption");
            List<FileInfo[]> all = GetFiles();

            foreach (FileInfo[] FileInfoList in all)
            {
                foreach (FileInfo file in FileInfoList)
                {
                    string name = Path.GetFileNameWithoutExtension(file.FullName);

                    // Inserting at Rows.Count appends the row at the end. The designer starts the
                    // grid with one header row, so the first file lands in row 1.
                    Row rw = c0FlexGridExtendReportList.Rows.Insert(c0FlexGridExtendReportList.Rows.Count);
                    rw["IsSelect"] = false;
                    rw["Caption"] = new Hyperlink(name, name);

                    // This uses a substring match, but the hover and click handlers need Link to
                    // equal 总算表 exactly. So a file named X总算表 is styled red but is not clickable.
                    if (name.IndexOf("总算表") >= 0)
                    {
                        CellStyle cs = c0FlexGridExtendReportList.Styles["NewLink"];
                        c0FlexGridExtendReportList.SetCellStyle(rw.Index, Caption, cs);
                    }

                    GradientButton btnOpen = new GradientButton();
                    btnOpen.Text = "打开";
                    btnOpen.Click += new EventHandler(btnOpen_Click);

                    m_ctlArrayList.Add(new FlexInnerControl(c0FlexGridExtendReportList, btnOpen, rw.Index, 3));


                    rw["Path"] = file.FullName;
                    // The same path is kept in three places: the Path cell for display, UserData
                    // for selection and OK, and the button Tag for Open.
                    rw.UserData = file.FullName;
                    btnOpen.Tag = file.FullName;
                    
                }
                
            }
        }

        /// <summary>
        /// Process.Start hands the file to the shell's associated application. A file that no
        /// longer exists is silently ignored.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            string path = (sender as GradientButton).Tag.ToString();

            if (path != null && File.Exists(path))
            {
                Process.Start(path);
            }
        }

        /// <summary>
        /// Called only from _flex_MouseDown, with null arguments it does not use. If the sample
        /// template is missing, it shows a message. Otherwise it copies the sample to the working
        /// path on first use only, so later edits are kept, and then opens the editor modally.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            string path = SystemPath.TotalFeeTableTemplatePath + "\\配网\\定额计价\\总算表统计分析模板" + SystemPath.TOTAL_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE;
            string sample = SystemPath.TotalFeeTableTemplatePath + "\\配网\\定额计价总算表统计分析模板" + SystemPath.TOTAL_FEE_FILE_TYPE;

            if (!File.Exists(sample))
            {
                PopMessage.PopupMessage("缺失总算表统计分析模板！");
            }
            else
            {
                if (!File.Exists(path))
                {
                    File.Copy(sample, path);
                }

                FormTotalBudgetTable f = new FormTotalBudgetTable(path, sample);
                f.ShowDialog(this);
            }
        }


        /// <summary>
        /// Checks only rows with UserData, that is, file rows, so the header row stays untouched.
        /// </summary>
        private void cbtSelectAll_Click(object sender, EventArgs e)
        {
            foreach (Row rw in c0FlexGridExtendReportList.Rows)
            {
                if (rw.UserData != null)
                {
                    rw["IsSelect"] = true;
                }
            }
        }

        /// <summary>
        /// Inverts each non-header row by reading its column-1 check state. For example, rows
        /// checked and unchecked become unchecked and checked.
        /// </summary>
        private void cbtUnSelectAll_Click(object sender, EventArgs e)
        {
            bool isChecked;


            foreach (Row rw in c0FlexGridExtendReportList.Rows)
            {
                if (rw.Index > 0)
                {
                    isChecked = c0FlexGridExtendReportList.GetCellCheck(rw.Index, 1) == CheckEnum.Checked;

                    if (isChecked)
                    {
                        rw["IsSelect"] = false;
                    }
                    else
                    {
                        rw["IsSelect"] = true;
                    }

                }
            }
        }

        private void c1ButtonCancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel, so the modal form closes
            // either way.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 确定按钮的响应函数
        /// </summary>
        private void c1ButtonOK_Click(object sender, EventArgs e)
        {
            // The designer gives the OK button DialogResult.OK, which would close the form on its
            // own. Resetting to None first keeps the dialog open when nothing is selected.
            this.DialogResult = DialogResult.None;

            // Cleared first so that repeated OK clicks do not accumulate paths.
            FilePathList.Clear();

            bool isChecked;

            foreach (Row rw in c0FlexGridExtendReportList.Rows)
            {
                isChecked = c0FlexGridExtendReportList.GetCellCheck(rw.Index, 1) == CheckEnum.Checked;
                // Index 0 is the header row, and rows without UserData carry no file path, so both
                // are skipped.
                if (isChecked && rw.Index > 0 && rw.UserData != null)
                {
                    FilePathList.Add(rw.UserData as string);
                }
            }

            if (FilePathList.Count == 0)
            {
                PopMessage.PopupMessage("请选择你需要导出的工程审核报表");
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 删除列表中所有Flex中的控件
        /// </summary>
        private void ClearFlexInnerControls()
        {
            // Only entries whose control is a GradientButton are unhooked and disposed, but the
            // whole list is emptied afterwards.
            GradientButton btn;
            foreach (FlexInnerControl tem in m_ctlArrayList)
            {
                btn = tem.GetControl() as GradientButton;
                if (btn != null)
                {
                    btn.Click -= new EventHandler(btnOpen_Click);
                    tem.Dispose();
                }
            }

            m_ctlArrayList.Clear();
        }

        /// <summary>
        /// Keeps each embedded button aligned with its cell whenever the grid repaints.
        /// </summary>
        private void c0FlexGridExtendReportList_Paint(object sender, PaintEventArgs e)
        {
            foreach (FlexInnerControl ctl in m_ctlArrayList)
                ctl.UpdatePosition();
        }

        /// <summary>
        /// Shows the hand cursor only when the pointer is over a Hyperlink cell, within the
        /// measured caption width from the cell's left edge, and when Link equals 总算表. For example,
        /// with the cell left at 100 and a text width of 60, X values up to 160 show the hand.
        /// </summary>
        private void _flex_MouseMove(object sender, MouseEventArgs e)
        {
            HitTestInfo hit = c0FlexGridExtendReportList.HitTest(e.X, e.Y);

            bool handIcon = false;

            if (hit.Type == HitTestTypeEnum.Cell)
            {
                Hyperlink h = c0FlexGridExtendReportList[hit.Row, hit.Column] as Hyperlink;
                if (h != null)
                {
                    // can you believe there is no C1FlexGrid.HitTest method 
                    // that gives us the mouse position inside the cell?
                    // we need that to determine whether we're inside the "link"
                    // or simply inside the cell; therefore we must calculate 
                    // everything again...
                    using (Graphics g = this.c0FlexGridExtendReportList.CreateGraphics())
                    {
                        Rectangle rc = c0FlexGridExtendReportList.GetCellRect(hit.Row, hit.Column, false);
                        int w = (int)g.MeasureString(h.ToString(), this.c0FlexGridExtendReportList.Font).Width;

                        if (e.X - rc.Left <= w)
                            handIcon = true;
                    }

                    // This overrides the width test, so captions with any other Link always show
                    // the default cursor.
                    if (h.Link != "总算表")
                    {
                        handIcon = false;
                    }
                    
                }
            }

            this.Cursor = handIcon ? Cursors.Hand : Cursors.Default;
        }

        /// <summary>
        /// Relies on the cursor set by the last MouseMove instead of measuring again, then rechecks
        /// the Link before opening the editor.
        /// </summary>
        private void _flex_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.Cursor == Cursors.Hand)
            {
                HitTestInfo hit = c0FlexGridExtendReportList.HitTest(e.X, e.Y);
                if (hit.Type == HitTestTypeEnum.Cell)
                {
                    Hyperlink h = c0FlexGridExtendReportList[hit.Row, hit.Column] as Hyperlink;
                    if (h != null && h.Link == "总算表")
                        btnEdit_Click(null, null);
                }
            }
        }
        #endregion //自定义私有函数

        #region 资源释放函数
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExportExcel));
            this.cbtSelectAll = new Base.CustomControls.GradientButton();
            this.cbtUnSelectAll = new Base.CustomControls.GradientButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c0FlexGridExtendReportList = new Base.CustomControls.C0FlexGridExtend();
            this.c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.c1ButtonOK = new Base.CustomControls.C1ButtonExtendOK();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendReportList)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbtSelectAll
            // 
            this.cbtSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtSelectAll.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("cbtSelectAll.Image")));
            this.cbtSelectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtSelectAll.Location = new System.Drawing.Point(14, 402);
            this.cbtSelectAll.Name = "cbtSelectAll";
            this.cbtSelectAll.Size = new System.Drawing.Size(51, 22);
            this.cbtSelectAll.TabIndex = 26;
            this.cbtSelectAll.Text = "全选";
            this.cbtSelectAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtSelectAll.UseVisualStyleBackColor = true;
            this.cbtSelectAll.Click += new System.EventHandler(this.cbtSelectAll_Click);
            // 
            // cbtUnSelectAll
            // 
            this.cbtUnSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtUnSelectAll.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtUnSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("cbtUnSelectAll.Image")));
            this.cbtUnSelectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtUnSelectAll.Location = new System.Drawing.Point(71, 402);
            this.cbtUnSelectAll.Name = "cbtUnSelectAll";
            this.cbtUnSelectAll.Size = new System.Drawing.Size(51, 22);
            this.cbtUnSelectAll.TabIndex = 27;
            this.cbtUnSelectAll.Text = "反选";
            this.cbtUnSelectAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtUnSelectAll.UseVisualStyleBackColor = true;
            this.cbtUnSelectAll.Click += new System.EventHandler(this.cbtUnSelectAll_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c0FlexGridExtendReportList);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 69);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(542, 314);
            this.panel1.TabIndex = 25;
            // 
            // c0FlexGridExtendReportList
            // 
            this.c0FlexGridExtendReportList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendReportList.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendReportList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendReportList.ColumnInfo = resources.GetString("c0FlexGridExtendReportList.ColumnInfo");
            this.c0FlexGridExtendReportList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendReportList.ExtendLastCol = true;
            this.c0FlexGridExtendReportList.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendReportList.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendReportList.Name = "c0FlexGridExtendReportList";
            this.c0FlexGridExtendReportList.Rows.Count = 1;
            this.c0FlexGridExtendReportList.Rows.DefaultSize = 20;
            this.c0FlexGridExtendReportList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.c0FlexGridExtendReportList.ShowCellLabels = true;
            this.c0FlexGridExtendReportList.Size = new System.Drawing.Size(542, 314);
            this.c0FlexGridExtendReportList.StyleInfo = resources.GetString("c0FlexGridExtendReportList.StyleInfo");
            this.c0FlexGridExtendReportList.TabIndex = 1;
            this.c0FlexGridExtendReportList.Paint += new System.Windows.Forms.PaintEventHandler(this.c0FlexGridExtendReportList_Paint);
            // 
            // c1ButtonCancel
            // 
            this.c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCancel.Image")));
            this.c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCancel.Location = new System.Drawing.Point(447, 403);
            this.c1ButtonCancel.Name = "c1ButtonCancel";
            this.c1ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonCancel.TabIndex = 23;
            this.c1ButtonCancel.Text = "  取消(&C)";
            this.c1ButtonCancel.UseVisualStyleBackColor = true;
            this.c1ButtonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.c1ButtonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.c1ButtonCancel.Click += new System.EventHandler(this.c1ButtonCancel_Click);
            // 
            // c1ButtonOK
            // 
            this.c1ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.c1ButtonOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonOK.Image")));
            this.c1ButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonOK.Location = new System.Drawing.Point(366, 403);
            this.c1ButtonOK.Name = "c1ButtonOK";
            this.c1ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonOK.TabIndex = 22;
            this.c1ButtonOK.Text = "  确定(&O)";
            this.c1ButtonOK.UseVisualStyleBackColor = true;
            this.c1ButtonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.c1ButtonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.c1ButtonOK.Click += new System.EventHandler(this.c1ButtonOK_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(542, 69);
            this.panel3.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(41, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(275, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "2，可打开本地审核电子表模板，自定义审核报表。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(41, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(395, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "1，可选择需要导出的审核报表，点击“确定”将生成需要的审核电子表。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "导出审核报表";
            // 
            // FormExportExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 441);
            this.Controls.Add(this.cbtSelectAll);
            this.Controls.Add(this.cbtUnSelectAll);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.c1ButtonCancel);
            this.Controls.Add(this.c1ButtonOK);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExportExcel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导出审核报表";
            this.Load += new System.EventHandler(this.FormExportExcel_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendReportList)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

      
    }
}
