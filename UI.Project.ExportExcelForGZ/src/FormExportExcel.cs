/*
 * Hosts a base-info list control for one project and exports the project to an Excel workbook when
 * the user confirms. The list control is created in the constructor and disposed when the window
 * handle is destroyed. On confirm, the control saves its edits and the user chooses a file path.
 * Four worksheets are then built: the control's own sheet, then other fees, special fees and main
 * material prices. They are written to one file while a progress bar is shown. On success the path
 * is stored in ExportFileName and the form closes with DialogResult.Yes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Base.CustomControls;
using Model.ProjectModel;

namespace UI.Project.ExportExcelForGZ
{
    /// <summary>
    /// 窗体类
    /// </summary>
    public partial class FormExportExcel : BaseC1From
    {
        /// <summary>
        /// 导出到excel的文件名
        /// </summary>
        public string ExportFileName = "";
        /// <summary>
        /// Project passed to the constructor; used for the suggested file name and by the fee and
        /// material sheet builders.
        /// </summary>
        private ProjectEntity m_projectEntity;
        /// <summary>
        /// 构造函数
        /// </summary>
        public FormExportExcel(ProjectEntity projectEntity)
        {
            this.m_projectEntity = projectEntity;
            InitializeComponent();
            // InitializeComponent must run first, because panelBaseInfoList does not exist before
            // it; the designer only declares the userControlBaseInfoInput field and never creates
            // it.
            userControlBaseInfoInput = new UserControlBaseInfoList(projectEntity);
            userControlBaseInfoInput.Dock = DockStyle.Fill;
            // Clearing first leaves the list control as the panel's only child, filling it.
            this.panelBaseInfoList.Controls.Clear();
            this.panelBaseInfoList.Controls.Add(userControlBaseInfoInput);

        }
 
        /// <summary>
        /// 回收  格屏当前窗体，
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Setting the field to null after disposal means a second handle destruction skips the
            // Dispose call.
            if (this.userControlBaseInfoInput != null)
            {
                this.userControlBaseInfoInput.Dispose();
                this.userControlBaseInfoInput = null;
            }
        }
        /// <summary>
        /// “确定”按钮单击事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonYes_Click(object sender, EventArgs e)
        {
            // Runs before the save dialog, so the control's values are saved even if the user then
            // cancels.
            this.userControlBaseInfoInput.SaveToProject();

            string strFileName = GetFilePath();
            // GetFilePath returns an empty string for any dialog result other than OK; the form
            // then closes without exporting.
            if (strFileName == "")
            {
                this.Close();
                return;
            }
            ProgressBarExtend.Show(true);
            ExcelFileInfo fileInfo = new ExcelFileInfo();
            fileInfo.filePath = strFileName;


            // Progress moves through 20, 50, 80 and 95 out of 100 as each sheet is built. Sheets
            // are appended to SheetInfoList in this order.
            ProgressBarExtend.UpdateStatus(100, 20, "导出工程量立项明细表", true);
            SheetInfo sheetInfo = this.userControlBaseInfoInput.GetSheetInfo();
            fileInfo.SheetInfoList.Add(sheetInfo);

            ProgressBarExtend.UpdateStatus(100, 50, "导出工程其它费用表", true);
            sheetInfo = ExportOtherFeeToExcel.GetOtherFeeSheetInfo(this.m_projectEntity);
            fileInfo.SheetInfoList.Add(sheetInfo);

            ProgressBarExtend.UpdateStatus(100, 80, "导出工程特殊费用表", true);
            sheetInfo = ExportOtherFeeToExcel.GetSpecialFeeSheetInfo(this.m_projectEntity);
            fileInfo.SheetInfoList.Add(sheetInfo);

            ProgressBarExtend.UpdateStatus(100, 95, "主要材料价格明细表", true);
            sheetInfo = ExportMaterialToExcel.GetSheetInfo(this.m_projectEntity);
            fileInfo.SheetInfoList.Add(sheetInfo);

            // A failed save (ExcelUtil reports it by returning false) hides the progress bar and
            // keeps the form open without the Yes result.
            if (!ExcelUtil.SaveDataTaleToExcel(fileInfo, ""))
            {
                ProgressBarExtend.Hide();
                PopMessage.PopupMessage("导出失败！");
                return;
            }

            ProgressBarExtend.UpdateStatus(100, 100, "导出完成", true);
            ProgressBarExtend.Hide();

            // ExportFileName is only set on this success path, so callers should read it after a
            // Yes result.
            this.ExportFileName = fileInfo.filePath;
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// “取消”按钮单击事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNo_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void panelMessage_Paint(object sender, PaintEventArgs e)
        {
            // Paints a horizontal gradient over the panel's whole client area behind the hosted
            // control.
            ColorStyle.SetBackground(this.panelBaseInfoList.ClientRectangle, 
                LinearGradientMode.Horizontal, e);
         }

        private void c1ButtonExtendCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private string GetFilePath()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.Title = "导出广州接口";
            saveFileDialog.Filter =
                "Excel文档(" + SystemPath.EXCEL_FILE_FILTER + ")|" + SystemPath.EXCEL_FILE_FILTER;
            saveFileDialog.FilterIndex = 1;
            // For a project named "A", the suggested name is "A_广州接口" followed by
            // SystemPath.EXCEL_FILE_TYPE.
            saveFileDialog.FileName = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName +
                 "_广州接口" + SystemPath.EXCEL_FILE_TYPE;

            // Restores the process's current directory after the dialog closes.
            saveFileDialog.RestoreDirectory = true;
            if (DialogResult.OK == saveFileDialog.ShowDialog())
            {
                return saveFileDialog.FileName;
            }
            else
                return "";
        }
    }
}
