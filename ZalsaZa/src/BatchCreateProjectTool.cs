/*
 * Creates distribution-network quota project files in bulk from Excel workbooks and records them
 * in a batch project. BuildBatchProject prepares the batch through BatchProjectManager and then
 * walks every workbook in the batch's Excel folder. ReadExcel turns the first sheet of each
 * workbook into one dictionary per named row, and CreateProjectFile turns each dictionary into a
 * saved project file beside its workbook. Each project is registered with ProjectEntityManager
 * only while its template is loaded and it is saved, then removed again, so the entries added to
 * ProjectList hold projects that are no longer open. CreatProject runs the same per-workbook path
 * with a throwaway batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ProjectReportModel;
using UI.ProjectManager;

namespace ZalsaZa
{
    /// <summary>
    /// 由Excel表批量新建配网定额工程：表的第一行为列名（GlobalVariables.BatchProjectColumnNameList中的列），
    /// 以下每行一个工程，工程文件按“工程名称”建在Excel所在的文件夹
    /// </summary>
    public static class BatchCreateProjectTool
    {
        /// <summary>
        /// 新建批次工程：加载批次模板，并由批次的Excel文件夹新建各分项工程
        /// </summary>
        public static void BuildBatchProject(BatchProject batchProject)
        {
            // CreateProjects reads CreateInfo from this same batch object and appends to its
            // ProjectList, so it runs after the batch is set up. IsEdit is set afterwards even
            // when no project file was created.
            BatchProjectManager.CreatBatchProject(batchProject);
            CreateProjects(batchProject);
            batchProject.IsEdit = true;
        }

        /// <summary>
        /// 由一个Excel文件新建工程，返回第一个新建的工程文件，没有新建时返回空串
        /// </summary>
        public static string CreatProject(string excelPath)
        {
            // The new BatchProject only collects the entries. Its CreateInfo supplies the template
            // path, and whenever that file is missing CreateProjectFile falls back to the built-in
            // ration template.
            BatchProject batchProject = new BatchProject();
            List<string> paths = CreateProjects(batchProject, excelPath);
            // Only the first created path is returned. A workbook with three named rows still
            // produces three files, but two of the paths are dropped here.
            return paths.Count > 0 ? paths[0] : string.Empty;
        }

        /// <summary>
        /// 由批次Excel文件夹中的每个Excel文件新建工程，并加入批次的分项工程列表
        /// </summary>
        public static List<string> CreateProjects(BatchProject batchProject)
        {
            // Paths from all workbooks are gathered in the order the folder listing returns them.
            List<string> paths = new List<string>();
            string dirPath = batchProject.CreateInfo.ExcelDirPath;
            // A blank or missing folder returns the empty list, so Directory.GetFiles is never
            // called on it.
            if (StringExtend.IsBlank(dirPath) || !Directory.Exists(dirPath)) return paths;
            // The "*.xls*" pattern matches both .xls and .xlsx workbooks.
            foreach (string excelPath in Directory.GetFiles(dirPath, "*.xls*"))
            {
                paths.AddRange(CreateProjects(batchProject, excelPath));
            }
            return paths;
        }

        /// <summary>
        /// Reads one workbook and creates one project per named row in the workbook's own folder.
        /// Each created project is also added to the batch's ProjectList, and the saved file paths
        /// are returned.
        /// </summary>
        private static List<string> CreateProjects(BatchProject batchProject, string excelPath)
        {
            List<string> paths = new List<string>();
            List<WeaveBasicInfoEntity> rows;
            try
            {
                // A workbook that cannot be read is reported and logged, and an empty list is
                // returned so the folder loop carries on with the next workbook.
                rows = ReadExcel(excelPath);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("读取批量新建文件" + excelPath + "失败！");
                PopMessage.WriteLog(ex);
                return paths;
            }
            string dirPath = Path.GetDirectoryName(excelPath);
            foreach (WeaveBasicInfoEntity row in rows)
            {
                ProjectEntity project = CreateProjectFile(row, batchProject.CreateInfo.TemplateProjectFilePath, dirPath);
                // A null project means the row was skipped (illegal or existing file name) or its
                // save failed. Such rows get neither a path nor a batch entry.
                if (project == null) continue;
                paths.Add(project.BaseInfo.FilePath);
                BatchProjectBaseInfo info = new BatchProjectBaseInfo();
                // The row's dictionary object itself becomes the entry's basic info, so
                // RelativePath is written onto that shared object.
                info.WeaveBaseInfo = row;
                // RelativePath holds only the file name, without a folder, because the file is
                // always created beside the workbook.
                info.WeaveBaseInfo.RelativePath = Path.GetFileName(project.BaseInfo.FilePath);
                info.BuildProject = project;
                batchProject.ProjectList.Add(info);
            }
            return paths;
        }

        /// <summary>
        /// 读取Excel第一个工作表：第一行列名，以下每行有工程名称的为一个工程
        /// </summary>
        public static List<WeaveBasicInfoEntity> ReadExcel(string excelPath)
        {
            List<WeaveBasicInfoEntity> rows = new List<WeaveBasicInfoEntity>();
            // Only the first worksheet is used. A null result or a workbook without sheets gives
            // an empty list.
            ExcelFileInfo excelFileInfo = ExcelUtil.GetDataFromWorkSheet(new ExcelFileImportInfo() { filePath = excelPath });
            if (excelFileInfo == null || excelFileInfo.SheetInfoList.Count == 0) return rows;
            DataTable table = excelFileInfo.SheetInfoList[0].source;
            foreach (DataRow row in table.Rows)
            {
                WeaveBasicInfoEntity info = new WeaveBasicInfoEntity();
                foreach (DataColumn column in table.Columns)
                {
                    // Columns whose header is not in BatchProjectColumnNameList are ignored, so
                    // extra columns in the sheet do no harm.
                    if (GlobalVariables.BatchProjectColumnNameList.Contains(column.ColumnName))
                    {
                        // Values are stored as trimmed strings. A cell " 10 " becomes "10", and an
                        // empty (DBNull) cell becomes an empty string.
                        info.WeaveBasicInfoDict[column.ColumnName] = Convert.ToString(row[column]).Trim();
                    }
                }
                // Rows with a blank project name, such as trailing empty rows, are dropped here
                // and never reach CreateProjectFile.
                if (!StringExtend.IsBlank(info.WeaveBasicInfoDict["工程名称"])) rows.Add(info);
            }
            return rows;
        }

        /// <summary>
        /// 由工程模板新建配网定额工程并保存到文件夹，同名文件已存在时不新建
        /// </summary>
        private static ProjectEntity CreateProjectFile(WeaveBasicInfoEntity row, string templatePath, string dirPath)
        {
            // The project name doubles as the file name.
            string name = row.WeaveBasicInfoDict["工程名称"];
            // For example, name "A线" in folder …\批量 gives …\批量\A线 followed by the ration file
            // extension.
            string filePath = Path.Combine(dirPath, name + SystemPath.DISTRIBUTION_RATION_FILE_TYPE);
            // The name is checked before any work, and an existing file is never overwritten. Both
            // cases are only logged, and the null return makes the caller skip the row.
            if (!CommonFunctions.IsLegalFileName(name) || File.Exists(filePath))
            {
                PopMessage.WriteLog("批量新建跳过工程：" + filePath);
                return null;
            }
            if (!File.Exists(templatePath))
            {
                // The fallback template sits under ProjectTemplatePath in a 配网 folder named after
                // the ration mode, in a file of that same mode name with the inner project
                // extension.
                string mode = CommonFunctions.GetProjectMode(DefineEnum.ProjectMode.RATION);
                templatePath = SystemPath.ProjectTemplatePath + @"\配网\" + mode + @"\" + mode + SystemPath.PROJECT_INNER_FILE_TYPE;
            }
            ProjectEntity project = new ProjectEntity(new ReportDataManager());
            // Soft type and mode are fixed to PROJECT_EDE and RATION whatever the template is.
            project.BaseInfo.SoftType = DefineEnum.SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = DefineEnum.ProjectMode.RATION;
            project.BaseInfo.ProjectPropertyInfo.ProjectName = name;
            // The project code comes straight from the 工程编号 column.
            project.BaseInfo.ProjectPropertyInfo.ProjectCode = row.WeaveBasicInfoDict["工程编号"];
            // 新建工程时保留的基本信息（同新建工程向导），税率取下拉项“3.41(城镇)”括号前的数
            DictionaryExtend<string, string> dict = row.WeaveBasicInfoDict;
            project.BaseInfo.ProjectPropertyInfo.ProjectAttribute = dict["工程属性"];
            project.BaseInfo.ProjectPropertyInfo.VoltageLevel = dict["电压等级"];
            project.BaseInfo.ProjectPropertyInfo.ProjectCategory = dict["工程类别"];
            project.BaseInfo.BudgetType = dict["预算类型"];
            project.BaseInfo.ConstructionType = dict["建设性质"];
            // A rate without a parenthesis, such as "9", is parsed whole. A blank cell skips the
            // assignment altogether.
            if (dict["工程税率"].IsNotBlank()) project.BaseInfo.TaxRate = dict["工程税率"].Split('(')[0].ToDecimal();
            project.BaseInfo.IsNoTaxIncludeTransport = true;
            project.BaseInfo.SetDefaultReason = true;
            // 结算（非抢修）为新建结算工程，同新建工程向导
            if (project.BaseInfo.BudgetType == "结算" && !project.IsRushRepair())
                project.BaseInfo.IsSettlement = project.BaseInfo.IsNewSettlementProject = true;
            // The normalized path is stored before CreateProject and reused as the save target
            // below.
            project.BaseInfo.FilePath = CommonFunctions.FormatPath(filePath);
            project.BaseInfo.ProjectModelPath = templatePath;
            // This registers the project with ProjectEntityManager. RemoveProject below undoes the
            // registration whatever the save result.
            ProjectEntityManager.CreateProject(project);
            // 同主窗口新建工程：按预算类型刷新基本预备费，按工程类别刷新临时设施费
            project.UpdateOtherFeeTableBasicReserveRate();
            project.UpdateFacilityFeeRate();
            // 配网工程统计字段：模板加载之后填入
            project.BaseInfo.CurrentUnitNumber = dict["本期台数"].ToDecimal();
            project.BaseInfo.SingleCapacity = dict["单台容量"].ToDecimal();
            project.BaseInfo.TenkVSkyLineLength = dict["10kV线路长度"].ToDecimal();
            project.BaseInfo.OnekVSkyLineLength = dict["1kV线路长度"].ToDecimal();
            project.BaseInfo.FourVSkyLineLength = dict["400V线路长度"].ToDecimal();
            project.BaseInfo.TwoTwoVSkyLineLength = dict["220V线路长度"].ToDecimal();
            project.BaseInfo.UserLineLength = dict["下户线路长度"].ToDecimal();
            project.BaseInfo.UserCount = dict["户数"].ToDecimal();
            project.BaseInfo.TableCount = dict["表数"].ToDecimal();
            project.BaseInfo.TenKVCableLineLength = dict["10kV高压电缆长度"].ToDecimal();
            project.BaseInfo.OneLowKVCableLineLength = dict["1kV低压电缆长度"].ToDecimal();
            project.BaseInfo.CableLineLength = dict["电缆长度"].ToDecimal();
            // RemoveProject runs whether or not the save succeeded, so a failed project is not
            // left registered. The null return then keeps that project out of the batch list.
            bool saved = ProjectEntityManager.SaveProject(project, project.BaseInfo.FilePath, false);
            ProjectEntityManager.RemoveProject(project);
            return saved ? project : null;
        }
    }
}
