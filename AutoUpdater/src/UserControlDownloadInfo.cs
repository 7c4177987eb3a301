/*
 * Lists update entries in a grid and follows their download progress. ShowDownoadInfo stores the
 * list, and RefreshDownloadInfo picks the rows to show and attaches each entry to its row as
 * UserData. RefreshUserData then fills the cells from those attached entries, so every later
 * change goes through the entries. Editing the Check cell writes NeedExcute back to the entry,
 * while DownLoadError and DownLoadProcess mark entries by code and drive the progress bar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AutoUpdater
{
    public partial class UserControlDownloadInfo : UserControl
    {
        public UserControlDownloadInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rows refer to the same UpdateInfo objects as this list, so grid edits change the
        /// caller's entries.
        /// </summary>
        private List<UpdateInfo> UpdateInfoList;

        private bool m_editable = true;
        /// <summary>
        /// Write-only; turns both the show-all box and editing of the Check column on or off.
        /// </summary>
        public bool Editable
        {
            set
            {
                m_editable = value;
                this.checkBoxShowAll.Enabled = m_editable;
                this.c0FlexGridExtendFileInfo.Cols["Check"].AllowEditing = m_editable;
            }
        }

        public void ShowDownoadInfo(List<UpdateInfo> updateInfoList)
        {
            this.UpdateInfoList = updateInfoList;
            RefreshDownloadInfo();
        }

        //刷新用户界面显示
        private void RefreshUserData()
        {

            // Clear drops every highlight setting, and only the previous back colour is put back.
            System.Drawing.Color ht = this.c0FlexGridExtendFileInfo.Styles.Highlight.BackColor;
            this.c0FlexGridExtendFileInfo.Styles.Highlight.Clear();
            this.c0FlexGridExtendFileInfo.Styles.Highlight.BackColor = ht;

            // Cells in the DownLoadState column of failed downloads get this red style.
            C1.Win.C1FlexGrid.CellStyle style = this.c0FlexGridExtendFileInfo.Styles.Add("DownLoadFaile");
            style.ForeColor = System.Drawing.Color.Red;
            this.c0FlexGridExtendFileInfo.BeginUpdate();
            // Row 0 is the header, so data rows start at 1.
            for (int index = 1; index < this.c0FlexGridExtendFileInfo.Rows.Count; index++)
            {
                
                UpdateInfo updateInfo = this.c0FlexGridExtendFileInfo.Rows[index].UserData as UpdateInfo;
                this.c0FlexGridExtendFileInfo.Rows[index]["Check"] = updateInfo.NeedExcute;
                this.c0FlexGridExtendFileInfo.Rows[index]["Name"] = updateInfo.Code;
                this.c0FlexGridExtendFileInfo.Rows[index]["Version"] = updateInfo.Version;
                this.c0FlexGridExtendFileInfo.Rows[index]["LastVersion"] = updateInfo.LastVersion;
                this.c0FlexGridExtendFileInfo.Rows[index]["State"] = GetState(updateInfo);
                if (updateInfo.DownLoadInfoType == DownLoadType.DownLoadFaile)
                {
                    int colIndex = this.c0FlexGridExtendFileInfo.Cols["DownLoadState"].Index;
                    this.c0FlexGridExtendFileInfo.SetCellStyle(index, colIndex, style);
                }
                this.c0FlexGridExtendFileInfo.Rows[index]["DownLoadState"] = GetDownLoadState(updateInfo);
            }
            this.c0FlexGridExtendFileInfo.EndUpdate();
        }

        private void RefreshDownloadInfo()
        {
            bool isShowAll = this.checkBoxShowAll.CheckState == CheckState.Checked;
            this.c0FlexGridExtendFileInfo.BeginUpdate();
            // Sizes the grid for every entry plus the header, then trims it to the rows actually
            // filled. Example: 5 entries, 2 of them execute and 1 up to date with show-all off,
            // gives 6 rows trimmed to 3.
            this.c0FlexGridExtendFileInfo.Rows.Count = this.UpdateInfoList.Count+1;
            int index = 1;
            for (int i=0; i<UpdateInfoList.Count;i++)
            {
                UpdateInfo updateNode = UpdateInfoList[i];
                if (updateNode.Operation != OperationType.Update)
                {
                    continue;
                }

                // Without show-all, entries already at the latest version are hidden.
                if (!isShowAll&&updateNode.UpdateInfoType==UpdateType.ExistLastVersion)
                {
                    continue;
                }
                this.c0FlexGridExtendFileInfo.Rows[index].UserData = updateNode;
                index++;
            }

            this.c0FlexGridExtendFileInfo.Rows.Count = index;

            this.c0FlexGridExtendFileInfo.EndUpdate();

            RefreshUserData();
        }

        /// <summary>
        /// Missing and outdated files share one text, and Unknown keeps the default text.
        /// </summary>
        private string GetState(UpdateInfo updateInfo)
        {
            string state="未知状态";
            switch (updateInfo.UpdateInfoType)
            {
                case UpdateType.ExistLastVersion:
                    state = "已同步";
                    break;
                case UpdateType.NotExist:
                case UpdateType.ExistOldVersion:
                    state = "未同步";
                    break;
            }
            return state;
        }
        private string GetDownLoadState(UpdateInfo updateInfo)
        {
            string state = " ";
            switch (updateInfo.DownLoadInfoType)
            {
                case DownLoadType.NotDownLoad:
                    state = " ";
                    break;
                case DownLoadType.DownLoadSuccess:
                    state = "下载成功";
                    break;
                case DownLoadType.DownLoadFaile:
                    state = "下载失败";
                    break;
            }
            return state;
        }
        private void checkBoxShowAll_CheckedChanged(object sender, EventArgs e)
        { 
            this.RefreshDownloadInfo();
        }

        private void c0FlexGridExtendFileInfo_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Reads the check state of the edited cell and stores it on the row's entry.
            UpdateInfo updateInfo = this.c0FlexGridExtendFileInfo.Rows[e.Row].UserData as UpdateInfo;
            updateInfo.NeedExcute = C1.Win.C1FlexGrid.CheckEnum.Checked == this.c0FlexGridExtendFileInfo.GetCellCheck(e.Row, e.Col);
            RefreshUserData();
        }


        public void DownLoadError(string code)
        {
            // Marks every entry with this code, including entries that are hidden, and refreshes
            // the grid after each match.
            foreach (UpdateInfo updateInfo in UpdateInfoList)
            {
                if (updateInfo.Code == code)
                {
                    updateInfo.DownLoadInfoType = DownLoadType.DownLoadFaile;
                    RefreshUserData();
                }
            }
        }

        public void DownLoadProcess(string code, int down, int total, bool IsFinish)
        {
            // On finish, Version takes LastVersion so the row shows the new version; otherwise the
            // bar and label show the running totals in K.
            if (IsFinish)
            {
                foreach (UpdateInfo updateInfo in UpdateInfoList)
                {
                    if (updateInfo.Code == code)
                    {
                        updateInfo.Version = updateInfo.LastVersion;
                        updateInfo.DownLoadInfoType = DownLoadType.DownLoadSuccess;
                        RefreshUserData();
                    }
                }
            }
            else
            {
                this.ProgressBarDownFile.Maximum = total;
                this.ProgressBarDownFile.Value = down;
                this.labelDcription.Text = "文件：" + code + " " + down + "K/" + total + "K";
            }
        }

    }
}
