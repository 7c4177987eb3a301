using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseSetting;

namespace Base.CustomControls
{
    public class FormFileList : BaseC1From
    {
        private C1ButtonExtendCancel buttonCancel;
        private C1ButtonExtendOK buttonOk;
        private C1ButtonExtendDelete c1ButtonExtendDelete;
        private System.Windows.Forms.Panel panel1;
        private C0FlexGridExtend c1FlexGridFileList;
        private C1.Win.C1Input.C1Button c1ButtonRename;
        private System.ComponentModel.IContainer components = null;
        public string FilePath = string.Empty;
        public List<string> UsingFilePath = new List<string>();
        public bool IsEdit = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFileList));
            this.buttonCancel = new C1ButtonExtendCancel();
            this.buttonOk = new C1ButtonExtendOK();
            this.c1ButtonExtendDelete = new C1ButtonExtendDelete();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1FlexGridFileList = new C0FlexGridExtend();
            this.c1ButtonRename = new C1.Win.C1Input.C1Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridFileList)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)134)); 
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(500, 320);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(70, 21);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)134)); 
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(424, 320);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(70, 21);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "确定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // c1ButtonExtendDelete
            // 
            this.c1ButtonExtendDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.c1ButtonExtendDelete.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)134)); 
            this.c1ButtonExtendDelete.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendDelete.Image")));
            this.c1ButtonExtendDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendDelete.Location = new System.Drawing.Point(348, 320);
            this.c1ButtonExtendDelete.Name = "c1ButtonExtendDelete";
            this.c1ButtonExtendDelete.Size = new System.Drawing.Size(70, 21);
            this.c1ButtonExtendDelete.TabIndex = 6;
            this.c1ButtonExtendDelete.Text = "删除";
            this.c1ButtonExtendDelete.UseVisualStyleBackColor = true;
            this.c1ButtonExtendDelete.Visible = false;
            this.c1ButtonExtendDelete.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendDelete.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendDelete.Click += new System.EventHandler(this.c1ButtonExtendDelete_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1FlexGridFileList);
            this.panel1.Location = new System.Drawing.Point(1, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(579, 314);
            this.panel1.TabIndex = 7;
            // 
            // c1FlexGridFileList
            // 
            this.c1FlexGridFileList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridFileList.AllowEditing = false;
            this.c1FlexGridFileList.BackColor = System.Drawing.Color.White;
            this.c1FlexGridFileList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridFileList.ColumnInfo = resources.GetString("c1FlexGridFileList.ColumnInfo");
            this.c1FlexGridFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridFileList.ExtendLastCol = true;
            this.c1FlexGridFileList.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridFileList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridFileList.Name = "c1FlexGridFileList";
            this.c1FlexGridFileList.Rows.Count = 1;
            this.c1FlexGridFileList.Rows.DefaultSize = 20;
            this.c1FlexGridFileList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridFileList.ShowCellLabels = true;
            this.c1FlexGridFileList.Size = new System.Drawing.Size(579, 314);
            this.c1FlexGridFileList.StyleInfo = resources.GetString("c1FlexGridFileList.StyleInfo");
            this.c1FlexGridFileList.TabIndex = 1;
            this.c1FlexGridFileList.DoubleClick += new System.EventHandler(this.c1FlexGridFileList_DoubleClick);
            // 
            // c1ButtonRename
            // 
            this.c1ButtonRename.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonRename.Image")));
            this.c1ButtonRename.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonRename.Location = new System.Drawing.Point(272, 320);
            this.c1ButtonRename.Name = "c1ButtonRename";
            this.c1ButtonRename.Size = new System.Drawing.Size(70, 21);
            this.c1ButtonRename.TabIndex = 31;
            this.c1ButtonRename.Text = "重命名";
            this.c1ButtonRename.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonRename.UseVisualStyleBackColor = true;
            this.c1ButtonRename.Visible = false;
            this.c1ButtonRename.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonRename.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonRename.Click += new System.EventHandler(this.c1ButtonRename_Click);
            // 
            // FormFileList
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(582, 350);
            this.Controls.Add(this.c1ButtonRename);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.c1ButtonExtendDelete);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFileList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导入模板";
            this.Load += new System.EventHandler(this.FormFileList_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridFileList)).EndInit();
            this.ResumeLayout(false);
        }

        public FormFileList(string dirPath)
        {
            InitializeComponent();

            FillFileListGrid(dirPath, "*" + SystemPath.RESOURCE_FILE_TYPE, null,true);
        }

        public FormFileList(string dirPath, string searchOption, string fileter)
        {
            InitializeComponent();

            FillFileListGrid(dirPath, searchOption, fileter,true);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                this.buttonCancel.Click -= new System.EventHandler(this.buttonCancel_Click);
                this.buttonOk.Click -= new System.EventHandler(this.buttonOk_Click);
                this.c1ButtonExtendDelete.Click -= new System.EventHandler(this.c1ButtonExtendDelete_Click);
                this.c1FlexGridFileList.DoubleClick -= new System.EventHandler(this.c1FlexGridFileList_DoubleClick);
                this.c1ButtonRename.Click -= new System.EventHandler(this.c1ButtonRename_Click);
                this.Load -= new System.EventHandler(this.FormFileList_Load);
            }
            catch (Exception)
            { }

        }

        public FormFileList(string dirPath, string searchOption, string fileter,bool isFilter)
        {
            InitializeComponent();

            FillFileListGrid(dirPath, searchOption, fileter,isFilter);
        }

        void FormFileList_Load(object sender, EventArgs e)
        {
            if (this.IsEdit)
            {
                this.c1ButtonExtendDelete.Visible = true;
                this.c1ButtonRename.Visible = true;
            }
        }

        /// <param name="dirPath">路径</param>
        /// <param name="searchOption">搜索格式</param>
        /// <param name="filter">过滤条件</param>
        /// <param name="isFilter">true为包含filter，false为不包含</param>
        public void FillFileListGrid(string dirPath, string searchOption, string filter,bool isFilter)
        {
            if (!System.IO.Directory.Exists(dirPath)) return;
            string[] filesNames = System.IO.Directory.GetFiles(dirPath, searchOption, System.IO.SearchOption.AllDirectories);
            c1FlexGridFileList.BeginUpdate();
            c1FlexGridFileList.Cols[0].Visible = true;
            this.c1FlexGridFileList.Rows.Count = 1;
            int index = this.c1FlexGridFileList.Rows.Count;
            //循环目录下方的每一张蓝图文件
            foreach (string path in filesNames)
            {
                if (isFilter)
                {
                    if (filter != null)
                    {
                        if (!path.Contains(filter)) //不包含filter的跳过
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    if (filter != null)
                    {
                        if (path.Contains(filter)) //包含filter的跳过
                        {
                            continue;
                        }
                    }
                }
                
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
                this.c1FlexGridFileList.Rows.Count = index + 1;

                this.c1FlexGridFileList.Rows[index].UserData = path;
                this.c1FlexGridFileList.Rows[index][0] = index;
                this.c1FlexGridFileList.Rows[index][1] = System.IO.Path.GetFileNameWithoutExtension(path);
                this.c1FlexGridFileList.Rows[index][2] = fileInfo.CreationTime.ToString("yyyy-MM-dd HH:mm:sss");
                this.c1FlexGridFileList.Rows[index][3] = fileInfo.LastWriteTime.ToString("yyyy-MM-dd HH:mm:sss");
                this.c1FlexGridFileList.Rows[index][4] = path;
                ++index;
            }
            this.c1FlexGridFileList.AutoSizeCols();
            c1FlexGridFileList.EndUpdate();
        }

        public C0FlexGridExtend GetFlexGridFileList()
        {
            return c1FlexGridFileList;
        }

        private string GetCurrentRowFilePath()
        {
            if (this.c1FlexGridFileList.Row <= 0)
            {
                return null;
            }
            C1.Win.C1FlexGrid.Row currentRow = this.c1FlexGridFileList.Rows[this.c1FlexGridFileList.Row];
            if (currentRow == null)
            {
                return null;
            }
            return currentRow.UserData.ToString();
        }

        /// <summary>
        /// 重命名
        /// </summary>
        private void c1ButtonRename_Click(object sender, EventArgs e)
        {
            string path = GetCurrentRowFilePath();
            if (path == null)
            {
                PopMessage.PopupMessage("删除失败！");
            }
            else
            {
                if (this.UsingFilePath.Contains(path.ToUpper()))
                {
                    PopMessage.PopupMessage(path+"正在使用，不允许重命名");
                }
                else
                {
                    DialogResult result = MessageBoxExtend.Show("确定要重命名" + System.IO.Path.GetFileName(path) + "吗？", "重命名文件", false);
                    if (result == DialogResult.Yes)
                    {
                        FormInput form = new FormInput("重命名", "", System.IO.Path.GetFileNameWithoutExtension(path), true);
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            string newname = form.GetText();
                            if (newname == "") return;
                            if (newname == System.IO.Path.GetFileNameWithoutExtension(path)) return;

                            string newpath = System.IO.Path.GetDirectoryName(path)
                                + "\\"
                                + newname
                                + System.IO.Path.GetExtension(path);
                            if (System.IO.File.Exists(newpath))
                            {
                                PopMessage.PopupMessage("已经存在同名模板！");
                                return;
                            }
                            System.IO.File.Move(path, newpath);

                            C1.Win.C1FlexGrid.Row currentRow = this.c1FlexGridFileList.Rows[this.c1FlexGridFileList.Row];
                            currentRow.UserData = newpath;
                            currentRow[1] = System.IO.Path.GetFileNameWithoutExtension(newpath);
                            currentRow[4] = newpath;
                            c1FlexGridFileList.Update();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 删除文件按钮
        /// </summary>
        private void c1ButtonExtendDelete_Click(object sender, EventArgs e)
        {
            string path = GetCurrentRowFilePath();
            if (path == null)
            {
                PopMessage.PopupMessage("删除失败！");
            }
            else
            {
                if (this.UsingFilePath.Contains(path.ToUpper()))
                {
                    PopMessage.PopupMessage(path + "正在使用，不允许删除");
                }
                else
                {
                    DialogResult result = MessageBoxExtend.Show("确定要删除" + System.IO.Path.GetFileName(path) + "吗？", "删除文件", false);
                    if (result == DialogResult.Yes)
                    {
                        if (System.IO.File.Exists(path))
                        {
                            System.IO.File.SetAttributes(path, System.IO.FileAttributes.Normal);//去除文件属性，否则无法删除
                            System.IO.File.Delete(path);
                        }
                        if (!System.IO.File.Exists(path))
                        {
                            PopMessage.PopupMessage(path + "删除成功");
                            this.c1FlexGridFileList.Rows.Remove(this.c1FlexGridFileList.Row);
                        }
                        else
                        {
                            PopMessage.PopupMessage(path + "删除失败");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            string path = GetCurrentRowFilePath();
            if (path == null)
            {
                PopMessage.PopupMessage("获得文件路径失败！");
            }
            else
            {
                this.FilePath = path;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void c1FlexGridFileList_DoubleClick(object sender, EventArgs e)
        {
            if (this.c1FlexGridFileList.MouseRow < this.c1FlexGridFileList.Rows.Fixed)//标题行
            {
                return;
            }
            string path = GetCurrentRowFilePath();
            if (path == null)
            {
                PopMessage.PopupMessage("获得文件路径失败！");
            }
            else
            {
                this.FilePath = path;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}
