/*
 * Exports the current project's material and equipment inventory to Excel in three ways. It also
 * keeps the check state of the right-hand grid's rows across reloads by keying each row on its
 * identifying columns. exportExcel and Export4refreshPrice first ask whether to merge main
 * materials and equipment, except for IMP and MAIN project types. They then pick a save path and
 * resolve a QuantityType from that answer or from the selected tab, build a DataTable through
 * MaterialInventory, and hand it to ExcelUtil with a settings dictionary. exportMaterialInventory
 * takes its type, path and grouping from a batch-option form instead. RecordSelectStatus and
 * QuerySelectStatus both rely on GetRowKey, and the batch no-tax-rate handler collects per-row
 * changes into one batch command before recounting and redrawing.
 */
using System;
using System.Collections.Generic;
using Base.BaseSetting;
using static Base.BaseData.DefineEnum;
using C1.Win.C1FlexGrid;
using Base.CustomControls;
using System.Windows.Forms;
using Model.ProjectModel;
using Business.Command;
using Base.BaseData;
using UI.ResourceManager;
using System.Diagnostics;
using System.Data;
using Base.BaseInterface;
using ExportTool;
using C1.Win.C1Command;
using UI.Project.CommonForm;
using System.IO;
using C1.Win.C1FlexGrid.Util;
using System.Linq;
using Business.CalculateQuantity;
using Model.ResourceModel;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 材料分析
    /// </summary>
    public partial class UserControlMaterialAnalysis : BaseUserControl, IResourceOwner
    {
        #region 导出材料信息表

        /// <summary>
        /// 导出EXCEL
        /// 导出项包括未锁定项目：正常材料、正常设备、甲控主材
        ///         注：项目可修改
        /// 导出项包括锁定项目 : 正常材料、正常设备、甲供主材、甲控主材、甲供设备、齐全的暂定项目
        ///         注：导出的项目不可修改
        /// </summary>
        private void exportExcel()
        {
            // Stays false for IMP and MAIN projects, because the switch below never asks them, so
            // they always export unmerged.
            bool BMergeEquipmentAndMain = false;

            // Any project type other than IMP or MAIN gets a three-way question. Cancel aborts the
            // whole export, Yes merges main materials and equipment, and No keeps them apart.
            switch (m_project.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                case ProjectType.IMP:
                case ProjectType.MAIN:
                    break;
                default:
                    DialogResult dialogResult =
                        MessageBoxExtend.Show("是否将主材、设备一起合并导出？", "导出选项", true);
                    if (dialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (dialogResult == DialogResult.Yes)
                    {
                        BMergeEquipmentAndMain = true;
                    }
                    else
                    {
                        BMergeEquipmentAndMain = false;
                    }
                    break;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "导出材料清册";
            //获取或设置当前文件名筛选器字符串，该字符串决定对话框的“另存为文件类型”或“文件类型”框中出现的选择内容。
            dialog.Filter = "Excel文档(" + SystemPath.EXCEL_FILE_FILTER + ")|" + SystemPath.EXCEL_FILE_FILTER;

            //获取或设置文件对话框显示的文件筛选器的索引。  
            dialog.FilterIndex = 1;

            // Backslashes in the project name become a full-width backslash so they are not read
            // as folder separators. For example, project "A\B" yields "A＼B材料清册" followed by the
            // Excel extension.
            dialog.FileName = m_project.BaseInfo.ProjectPropertyInfo.ProjectName.Replace(@"\", @"＼") + "材料清册" + SystemPath.EXCEL_FILE_TYPE;
            dialog.RestoreDirectory = true;
            // The dialog's own overwrite warning is turned off because an existing file is checked
            // and confirmed explicitly further down.
            dialog.OverwritePrompt = false;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                //导出
                MaterialInventory materialInventory = new MaterialInventory(m_project);
                // The type defaults to MATERIAL. Merging gives ALL; otherwise only a selected tab
                // titled "设备列表" switches it to EQUIPMENT, and any other tab keeps MATERIAL.
                QuantityType type = QuantityType.MATERIAL;
                if (BMergeEquipmentAndMain)
                {
                    type = QuantityType.ALL;
                }
                else
                {
                    switch (this.c1DockingTabRight.SelectedTab.Text)
                    {
                        case "设备列表":
                            type = QuantityType.EQUIPMENT;
                            break;
                    }
                }

                // Declining the replace prompt returns without writing anything, leaving the
                // existing file untouched.
                if (System.IO.File.Exists(dialog.FileName))
                {
                    if (MessageBoxExtend.Show("文件已经存在，是否替换？", "提示") != DialogResult.Yes)
                    {
                        return;
                    }                   
                }
                bool bResult = false;

                // With the MaterialListFormat feature on, the data goes into a fixed template
                // under the application path, described by an ExcelFileInfo with one SheetInfo
                // whose data begins at row 2. Otherwise a string dictionary of settings is passed
                // to FillDataTableToExcel.
                if (GlobalVariables.GetFeatures(Features.MaterialListFormat))
                {
                    //使用广西基建一体化系统模版导出
                    ExcelFileInfo excelInfo = new ExcelFileInfo();
                    excelInfo.filePath = dialog.FileName;
                    SheetInfo info = new SheetInfo();
                    info.title = "设备材料清册";
                    info.sheelName = "设备材料列表";
                    info.beginRow = 2;
                    // The column-filter combo text is passed through so the inventory builder can
                    // limit the exported columns or rows by it.
                    info.source = materialInventory.GetMaterialInventoryForGX(type, this.comboBoxColumnFilter.Text);
                    excelInfo.SheetInfoList.Add(info);
                    bResult = ExcelUtil.SaveDataTaleToExcel(excelInfo, SystemPath.ApplicationPath + @"\模板库\Excel导出模板\配网\广西基建一体化系统材料清册导入模板.xls");
                }
                else
                {
                    DataTable dataTbale = null;
                    DictionaryExtend<string, string> dicInfo = new DictionaryExtend<string, string>();
                    // IMP and MAIN projects use a separate inventory builder, sheet "设备材料列表" and
                    // start row 2. Every other type uses sheet "材料清册导入模板" starting at row 3.
                    switch (m_project.BaseInfo.ProjectPropertyInfo.ProjectType)
                    {
                        case ProjectType.IMP:
                        case ProjectType.MAIN:
                            dataTbale = materialInventory.GetMaterialInventory4ImpMain(type, this.comboBoxColumnFilter.Text);
                            dicInfo[ExcelUtil.SHEET_NAME_KEY] = "设备材料列表";
                            dicInfo[ExcelUtil.BEGIN_ROW_KEY] = "2";
                            break;
                        default:
                            dataTbale = materialInventory.GetMaterialInventory(type, this.comboBoxColumnFilter.Text);
                            dicInfo[ExcelUtil.SHEET_NAME_KEY] = "材料清册导入模板";
                            dicInfo[ExcelUtil.BEGIN_ROW_KEY] = "3";
                            break;
                    }
                    dicInfo[ExcelUtil.SOURCE_FILE_KEY] = GetTemplateFilePath();
                    dicInfo[ExcelUtil.TITLE_NAME_KEY] = m_project.BaseInfo.ProjectPropertyInfo.ProjectName + "_材料清册";
                    dicInfo[ExcelUtil.DESTINATION_FILE_KEY] = dialog.FileName;
                    // Every setting is stored as text, so the start column and the style flag are
                    // written as strings too.
                    dicInfo[ExcelUtil.BEGIN_COL_KEY] = "0";
                    dicInfo[ExcelUtil.SET_STYLE_KEY] = true.ToString();

                    bResult = ExcelUtil.FillDataTableToExcel(dataTbale, dicInfo);
                }

                //判断状态并提示
                if (bResult)
                {
                    if (MessageBoxExtend.Show("导出已经完成，是否要打开导出的文件？", "导出完成") == DialogResult.Yes)
                    {
                        try
                        {
                            // Opens the file with whatever application the system associates with
                            // it. Any exception is reported as Excel not being installed.
                            Process.Start(dialog.FileName);
                        }
                        catch
                        {
                            PopMessage.PopupMessage("打开文件失败，请确认系统已经正确安装了OFFICE EXCEL软件。");
                        }
                    }
                }
                else
                {
                    // A failed export shows a message only when the target file exists, which the
                    // message reads as the file being held open. If the file is absent, the
                    // failure passes silently.
                    if (System.IO.File.Exists(dialog.FileName))
                    {
                        PopMessage.PopupMessage("替换失败，请确认该文件是否已经打开！");
                    }
                }
            }
        }

        /// <summary>
        /// Batch variant of the inventory export whose options all come from
        /// FormBatchExportMaterialInventoryOption rather than from the grid's tab and filter. It
        /// has no merge prompt and no save dialog.
        /// </summary>
        void exportMaterialInventory()
        {
            //是否导出全部或指定材料/设备
            bool exportAll = false;

            FormBatchExportMaterialInventoryOption frmOption = new FormBatchExportMaterialInventoryOption();
            // The suggested output path sits in the project file's own folder, with the same
            // backslash replacement in the name as the single export.
            string strFolder = Path.GetDirectoryName(m_project.BaseInfo.FilePath);
            frmOption.DefaultPath = strFolder + @"\" + m_project.BaseInfo.ProjectPropertyInfo.ProjectName.Replace(@"\", @"＼") + "材料清册" + SystemPath.EXCEL_FILE_TYPE;
            frmOption.SeletePathMode = false;
            frmOption.DialogTitle = "导出材料清册";
            frmOption.ShowDialog();
            // Closing the option form with anything but OK aborts before any data is built.
            if (frmOption.DialogResult != DialogResult.OK)
            {
                return;
            }

            string outPutPath = frmOption.DefaultPath;
            // A blank choice or "全部" exports everything as ALL. "设备" gives EQUIPMENT, and any
            // other value stays MATERIAL.
            exportAll = StringExtend.IsBlank(frmOption.QuantityType) || frmOption.QuantityType == "全部";
            //导出
            MaterialInventory materialInventory = new MaterialInventory(m_project);
            QuantityType type = QuantityType.MATERIAL;
            if (exportAll)
            {
                type = QuantityType.ALL;
            }
            else
            {
                switch (frmOption.QuantityType)
                {
                    case "设备":
                        type = QuantityType.EQUIPMENT;
                        break;
                }
            }

            if (System.IO.File.Exists(outPutPath))
            {
                if (MessageBoxExtend.Show("文件已经存在，是否替换？", "提示") != DialogResult.Yes)
                {
                    return;
                }
            }
            bool bResult = false;

            DataTable dataTbale = null;
            DictionaryExtend<string, string> dicInfo = new DictionaryExtend<string, string>();
            // Provider, provider field and group-by-remark options from the form shape the table.
            // The result is then passed through DecorateMaterialInventory before it is written, so
            // the order of these two calls matters.
            dataTbale = materialInventory.GetMaterialInventory(type, frmOption.Provider, false, frmOption.ProviderField,frmOption.GroupbyRemark);
            dataTbale = materialInventory.DecorateMaterialInventory(dataTbale);

            // Fixed sheet "材料清册" with data from row 3, independent of project type, unlike
            // exportExcel.
            dicInfo[ExcelUtil.SHEET_NAME_KEY] = "材料清册";
            dicInfo[ExcelUtil.BEGIN_ROW_KEY] = "3";
            dicInfo[ExcelUtil.SOURCE_FILE_KEY] = GetTemplateFilePath();
            dicInfo[ExcelUtil.TITLE_NAME_KEY] = m_project.BaseInfo.ProjectPropertyInfo.ProjectName + "_材料清册";
            dicInfo[ExcelUtil.DESTINATION_FILE_KEY] = outPutPath;
            dicInfo[ExcelUtil.BEGIN_COL_KEY] = "0";
            dicInfo[ExcelUtil.SET_STYLE_KEY] = true.ToString();

            bResult = ExcelUtil.FillDataTableToExcel(dataTbale, dicInfo);

            //判断状态并提示
            if (bResult)
            {
                if (MessageBoxExtend.Show("导出已经完成，是否要打开导出的文件？", "导出完成") == DialogResult.Yes)
                {
                    try
                    {
                        Process.Start(outPutPath);
                    }
                    catch
                    {
                        PopMessage.PopupMessage("打开文件失败，请确认系统已经正确安装了OFFICE EXCEL软件。");
                    }
                }
            }
            else
            {
                if (System.IO.File.Exists(outPutPath))
                {
                    PopMessage.PopupMessage("替换失败，请确认该文件是否已经打开！");
                }
            }
        }
        /// <summary>
        /// 导出广西基建云基础信息异动版(二期)EXCEL
        /// 导出项包括未锁定项目：正常材料、正常设备、甲控主材
        ///         注：项目可修改
        /// 导出项包括锁定项目 : 正常材料、正常设备、甲供主材、甲控主材、甲供设备、齐全的暂定项目
        ///         注：导出的项目不可修改
        /// </summary>
        private void Export4refreshPrice()
        {
            // Same merge decision as exportExcel: IMP and MAIN are never asked, and Cancel on the
            // prompt aborts.
            bool BMergeEquipmentAndMain = false;

            switch (m_project.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                case ProjectType.IMP:
                case ProjectType.MAIN:
                    break;
                default:
                    DialogResult dialogResult =
                        MessageBoxExtend.Show("是否将主材、设备一起合并导出？", "导出选项", true);
                    if (dialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (dialogResult == DialogResult.Yes)
                    {
                        BMergeEquipmentAndMain = true;
                    }
                    else
                    {
                        BMergeEquipmentAndMain = false;
                    }
                    break;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "导出设备材料信息";
            //获取或设置当前文件名筛选器字符串，该字符串决定对话框的“另存为文件类型”或“文件类型”框中出现的选择内容。
            dialog.Filter = "Excel文档(" + SystemPath.EXCEL_FILE_FILTER + ")|" + SystemPath.EXCEL_FILE_FILTER;

            //获取或设置文件对话框显示的文件筛选器的索引。 
            dialog.FilterIndex = 1;

            dialog.FileName = m_project.BaseInfo.ProjectPropertyInfo.ProjectName.Replace(@"\", @"＼") + "设备材料信息" + SystemPath.EXCEL_FILE_TYPE;
            dialog.RestoreDirectory = true;
            dialog.OverwritePrompt = false; //文件存在的话提示替换
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                //导出
                MaterialInventory materialInventory = new MaterialInventory(m_project);
                // Type resolution matches exportExcel: merging gives ALL, and only the "设备列表" tab
                // gives EQUIPMENT.
                QuantityType type = QuantityType.MATERIAL;
                if (BMergeEquipmentAndMain)
                {
                    type = QuantityType.ALL;
                }
                else
                {
                    switch (this.c1DockingTabRight.SelectedTab.Text)
                    {
                        case "设备列表":
                            type = QuantityType.EQUIPMENT;
                            break;
                    }
                }

                if (System.IO.File.Exists(dialog.FileName))
                {
                    if (MessageBoxExtend.Show("文件已经存在，是否替换？", "提示") != DialogResult.Yes)
                    {
                        return;
                    }
                }

                bool bResult = false;

                DataTable dataTbale = null;
                DictionaryExtend<string, string> dicInfo = new DictionaryExtend<string, string>();
                switch (m_project.BaseInfo.ProjectPropertyInfo.ProjectType)
                {
                    case ProjectType.IMP:
                    case ProjectType.MAIN:
                        // Unlike exportExcel, both builders get a trailing true argument, and the
                        // sheet settings below are the same for every project type.
                        dataTbale = materialInventory.GetMaterialInventory4ImpMain(type, this.comboBoxColumnFilter.Text, true);
                        break;
                    default:
                        dataTbale = materialInventory.GetMaterialInventory(type, this.comboBoxColumnFilter.Text, true);
                        break;
                }

                // This export uses sheet "自定义" with data from row 1 and an empty source entry.
                // END_COL_KEY bounds the written columns by the table's column count.
                dicInfo[ExcelUtil.SHEET_NAME_KEY] = "自定义";
                dicInfo[ExcelUtil.BEGIN_ROW_KEY] = "1";
                dicInfo[ExcelUtil.SOURCE_FILE_KEY] = "";
                dicInfo[ExcelUtil.END_COL_KEY] = dataTbale.Columns.Count.ToString();
                string strTitleInfo = "";
                // Header text takes each column's Caption, or its ColumnName when Caption is
                // empty, followed by "|". For example, captions "名称" and "单位" give "名称|单位|", with
                // a trailing separator.
                for (int i = 0; i < dataTbale.Columns.Count; i++)
                {
                    strTitleInfo +=( dataTbale.Columns[i].Caption!="" ? dataTbale.Columns[i].Caption : dataTbale.Columns[i].ColumnName )+ "|";
                }
                dicInfo[ExcelUtil.TITLE_NAME_KEY] = strTitleInfo;
                dicInfo[ExcelUtil.DESTINATION_FILE_KEY] = dialog.FileName;
                dicInfo[ExcelUtil.BEGIN_COL_KEY] = "0";
                dicInfo[ExcelUtil.SET_STYLE_KEY] = true.ToString();

                bResult = ExcelUtil.FillDataTableToExcel(dataTbale, dicInfo);
                
                //判断状态并提示
                if (bResult)
                {
                    if (MessageBoxExtend.Show("导出已经完成，是否要打开导出的文件？", "导出完成") == DialogResult.Yes)
                    {
                        //打开excel文件
                        try
                        {
                            Process.Start(dialog.FileName);
                        }
                        catch
                        {
                            PopMessage.PopupMessage("打开文件失败，请确认系统已经正确安装了OFFICE EXCEL软件。");
                        }
                    }
                }
                else
                {
                    // As in the other exports, a failure is only reported when the target file
                    // already exists.
                    if (System.IO.File.Exists(dialog.FileName))
                    {
                        PopMessage.PopupMessage("替换失败，请确认该文件是否已经打开！");
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 获取该行RowKey,如果记录不支持则更改此方法
        /// </summary>
        /// <returns></returns>
        private string GetRowKey(int iRow)
        {
            // The key is empty for any row outside the data range: fixed header rows or indexes at
            // or past Rows.Count.
            string strReturn = "";
            //超出范围的返回""
            if (iRow < c0FlexGridExtendRight.Rows.Fixed || iRow >= c0FlexGridExtendRight.Rows.Count)
            {
                return "";
            }
            //定位Grid数据
            for (int i = c0FlexGridExtendRight.Cols.Fixed; i < c0FlexGridExtendRight.Cols.Count; i++)
            {
                string strColName = c0FlexGridExtendRight.Cols[i].Name;
                switch (strColName)
                {
                    case "Provider":
                    case "TaxType":
                    case "Code":
                    case "Name":
                    case "Specification":
                    case "Unit":
                        strReturn += Convert.ToString(c0FlexGridExtendRight[iRow, i]) + Convert.ToChar(1);
                        break;
                }
            }
            return strReturn;
        }

        /// <summary>
        /// 记录选项状态
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, bool> RecordSelectStatus()
        {
            Dictionary<string, bool> dicSelectStatus = new Dictionary<string, bool>();
            //将选择状态记录以备用
            for (int i = c0FlexGridExtendRight.Rows.Fixed; i < c0FlexGridExtendRight.Rows.Count; i++)
            {
                string strRowKey = GetRowKey(i);
                // Trim does not remove the code-1 separators, so a row is skipped here only when
                // none of the key columns exist. Rows sharing a key overwrite each other, and the
                // last one wins.
                if (StringExtend.IsNotBlank(strRowKey.Trim()))
                {
                    // Only CheckEnum.Checked counts as selected; any other check state is recorded
                    // as false.
                    dicSelectStatus[strRowKey] = c0FlexGridExtendRight.GetCellCheck(i, c0FlexGridExtendRight.Cols["Select"].Index) == CheckEnum.Checked;
                }
            }
            return dicSelectStatus;
        }

        /// <summary>
        /// 查询记录中的选择状态
        /// </summary>
        /// <param name="dicSelectStatus"></param>
        /// <param name="iRow"></param>
        /// <returns></returns>
        private bool QuerySelectStatus(Dictionary<string, bool> dicSelectStatus, int iRow)
        {
            // Rows whose key was never recorded, such as rows that are new since the snapshot,
            // default to selected.
            string strRowKey = GetRowKey(iRow);
            if (dicSelectStatus.ContainsKey(strRowKey))
            {
                return dicSelectStatus[strRowKey];
            }
            return true;
        }

        private void menuItemBatchNoTaxRate_Click(object sender, EventArgs e)
        {
            try
            {
                //获取设置值
                string strPromptValue = UpdateBatchShowForm(menuItemBatchNoTaxRate.Text);
                // "cancel" from the prompt form means the user backed out, so nothing is changed.
                if (strPromptValue == "cancel") return;
                List<ICommand> lstCommandList = new List<ICommand>();
                foreach (Row rowTemp in c0FlexGridExtendRight.Rows)
                {
                    // Row 0 and rows whose Select cell is not true are skipped. Convert.ToBoolean
                    // turns that cell value into the flag.
                    if (rowTemp.Index == 0 || !Convert.ToBoolean(rowTemp["Select"]))
                    {
                        continue;
                    }
                    // Rows without a MaterialEntityLst in UserData carry no editable record and
                    // are passed over.
                    MaterialEntityLst materialList = rowTemp.UserData as MaterialEntityLst;
                    if (materialList == null)
                    {
                        continue;
                    }
                    //已经锁定的不进行处理
                    if (materialList.IsSettlementLock)
                    {
                        continue;
                    }
                    //如果数值已经等于目标值
                    if (materialList.NoTaxRate == strPromptValue.ToDecimal())
                    {
                        continue;
                    }

                    // Each command records the property name with the old and new NoTaxRate,
                    // applied through m_changeValueOperation.
                    lstCommandList.Add(new ChangeValueCommand(m_changeValueOperation, materialList, "NoTaxRate", materialList.NoTaxRate,
                        strPromptValue.ToDecimal()));
                }
                //更新
                if (lstCommandList.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(lstCommandList, true));
                    m_project.IsEdit = true;
                    QuantityEditCommon.StatProjectQuantity(m_project);
                }
                // The grid is redrawn from the list kept in its Tag, and control states are
                // refreshed, whether or not anything changed.
                ShowMaterialData(c0FlexGridExtendRight.Tag as List<MaterialEntityLst>);
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置除税率出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 材料库查看详情事件
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="formCaption"></param>
        /// <param name="lsm"></param>
        public delegate void FindQuantityRecordEventHandler(QuantityBaseEntity qty, string formCaption, LSMEntity lsm=null);
    }
}
