/*
 * Keeps a process-wide list of open cost-estimation projects and moves each project between memory
 * and one compressed project file whose named entries each hold one table. Opening runs
 * OpenProject, then CheckOpenProjectEnable (base info read into a throwaway entity for the version
 * and area checks), then LoadProject (each Load method fills one part of the ProjectEntity from
 * the archive), then the password prompt, the template path and catalog fee IDs, and finally
 * DealProject. DealProject registers the calculators, lists the project, refreshes it and
 * recalculates everything. CreateProject follows the same load path but reads from a template
 * file. Saving recalculates, has each Save method write its part back into the same archive, then
 * copies the file to a per-day backup folder on a separate thread. All state is static and shared
 * by every caller.
 */
using Base.BaseSetting;
using Base.CustomControls;
using Base.BaseData;
using Business.CalculateQuantity;
using Business.UpdateProject;
using Data.DataAccess;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ProjectReportModel;
using Model.ResourceModel;
using Base.BaseInterface;
using Business.CalculateFeeTable;
using Plugin.TypicalCostPlugin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace UI.ProjectManager
{
    /// <summary>
    /// Static registry and loader/saver for projects; a project's identity in the registry is its
    /// file path, not its name or instance.
    /// </summary>
    public class ProjectEntityManager
    {
        /// <summary>
        /// The project most recently created or opened. It is cleared only when a removal leaves
        /// the list empty; removing one project while others remain leaves this reference as it
        /// was.
        /// </summary>
        static ProjectEntity m_activeProject = null;
        /// <summary>
        /// Set to true only while AutoSaveProject runs SaveProject, so that SaveProject can refuse
        /// an edit-locked project without a popup. Being a plain static, it is shared across
        /// threads.
        /// </summary>
        static bool IsAutoSave = false;
        static bool IsBatchOperate = false;
        /// <summary>
        /// The setter stores any entity, listed or not; nothing here checks that the active project
        /// is in ProjectList.
        /// </summary>
        public static ProjectEntity ActiveProject
        {
            get { return ProjectEntityManager.m_activeProject; }
            set { ProjectEntityManager.m_activeProject = value; }
        }
        /// <summary>
        /// Registered projects, matched by BaseInfo.FilePath through
        /// CommonFunctions.FilePathEquals; Add never appends a second entity with a path that is
        /// already listed.
        /// </summary>
        static List<ProjectEntity> m_projectList = new List<ProjectEntity>();
        public static List<ProjectEntity> ProjectList
        {
            get { return ProjectEntityManager.m_projectList; }
            set { ProjectEntityManager.m_projectList = value; }
        }
        /// <summary>
        /// Instance indexer over the static list: returns the listed project whose path matches, or
        /// null when none does.
        /// </summary>
        public ProjectEntity this[string path]
        {
            get
            {
                return FindProject(path);
            }
        }
        public static int Count
        {
            get
            {
                return m_projectList.Count;
            }
        }

        /// <summary>
        /// 获取工程文件的扩展名(工程的模板类型）
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public static string GetProjectFileExtendType(ProjectEntity projectEntity)
        {
            // Only PROJECT_EDE projects get an extension: BILL mode gives the bill file type and
            // every other mode, including RATION, gives the ration file type. Every other soft
            // type gets an empty string.
            if (projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                if (projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                    return SystemPath.DISTRIBUTION_BILL_FILE_TYPE;
                else
                    return SystemPath.DISTRIBUTION_RATION_FILE_TYPE;
            }
            else
                return string.Empty;
        }

        public static ProjectEntity FindProjectByName(string name)
        {
            // Returns the first project in list order whose ProjectName equals the given name
            // exactly (ordinal, case-sensitive), or null. Names are not kept unique, so two
            // projects with the same name return the earlier one.
            return m_projectList.Find(obj => obj.BaseInfo.ProjectPropertyInfo.ProjectName.Equals(name));
        }

        public static ProjectEntity FindProject(string filePath)
        {
            // Linear scan, first match wins; the comparison is whatever FilePathEquals treats as
            // the same path, so callers may pass an unformatted path.
            foreach (ProjectEntity project in m_projectList)
            {
                if (CommonFunctions.FilePathEquals(project.BaseInfo.FilePath, filePath))
                {
                    return project;
                }
            }

            return null;
        }

        private static ProjectEntity FindProject(ProjectEntity project)
        {
            // Looks up by the entity's stored path, so a different instance with the same path
            // counts as found.
            return FindProject(project.BaseInfo.FilePath);
        }

        public static bool ExistProject(string filePath)
        {
            if (FindProject(filePath) != null)
                return true;
            else
                return false;
        }

        public static bool ExistProject(ProjectEntity project)
        {
            return ExistProject(project.BaseInfo.FilePath);
        }

        /// <summary>
        /// Empties the list but leaves ActiveProject pointing at whatever it held.
        /// </summary>
        public static void Clear()
        {
            m_projectList.Clear();
        }

        public static ProjectEntity Add(ProjectEntity project)
        {
            ProjectEntity findProject = null;
            // When a project with the same path is already listed, the list is left unchanged and
            // the argument is returned; only new paths are appended. The return value is always
            // the argument, never the listed instance.
            if (ExistProject(project))
            {
                findProject = FindProject(project);
                findProject = project;
            }
            else
            {
                m_projectList.Add(project);
            }
            return project;
        }

        public static void RemoveProjectByPath(string filePath)
        {
            // Removes the listed entity that matches the path, which may be a different instance
            // from one the caller holds.
            if (ExistProject(filePath))
            {
                m_projectList.Remove(FindProject(filePath));
            }

            // Runs even when nothing was removed, so calling this on an already empty list also
            // clears ActiveProject.
            if (m_projectList.Count == 0)
            {
                ActiveProject = null;
            }
        }

        public static void RemoveProject(ProjectEntity project)
        {
            // The presence check goes by file path, while List.Remove then looks for this instance
            // through its Equals; when the listed entity is another instance with the same path,
            // the list is left as it was.
            if (ExistProject(project))
            {
                m_projectList.Remove(project);
            }

            if (m_projectList.Count == 0)
            {
                ActiveProject = null;
            }
        }

        public static void RemoveUnVisibleProject(ProjectEntity project)
        {
            // A null project is ignored; any other goes to RemoveProject unchanged, with no check
            // of IsVisible here.
            if (null == project)
            {                
            }
            else
                RemoveProject(project);
        }

        /// <summary>
        /// 创建工程
        /// </summary>
        /// <param name="project"></param>
        public static void CreateProject(ProjectEntity project)
        {
            // The order matters: the template must be loaded before SetCatalogFeeID (it needs
            // CollectFeeTable and the quantity tables) and before DealProject (it builds
            // calculators from the loaded soft type and mode).
            try
            {
                project.IsEdit = true;
                // bCreate is true, so LoadBaseInfo reads the template's base info and then
                // restores the code, name, voltage, area, tax and other fields the caller had
                // already set on project.BaseInfo.
                LoadProject(project, project.BaseInfo.ProjectModelPath, true);
                project.Password.Authority = PasswordEntity.PassWordAuthorityType.READ_WRITE;
                // Set before SetCatalogFeeID and DealProject; if either throws, the catch below
                // leaves this new project active but not listed.
                m_activeProject = project;//重设激活工程，使创建工程默认激活

                //设置目录对应的费用表id
                SetCatalogFeeID(project);

                DealProject(project, true);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("创建工程失败！");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 处理打开工程和创建工程公共部分
        /// </summary>
        /// <param name="project"></param>
        /// <param name="addToList"></param>
        public static void DealProject(ProjectEntity project, bool addToList = true)
        {
            #region 添加计算器
            //配网的指标法和工程分给计算器
            if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION || project.IsBillRushRepair()))
            {
                // Calculators are appended to CalcList, never replaced, on every call.
                // Sporadic-item and special-fee calculators are added only for EDE projects in
                // RATION mode or bill rush-repair, each only when its feature is enabled, matching
                // the tables LoadProject reads and SaveProject writes under the same condition.
                if (GlobalVariables.GetFeatures(DefineEnum.Features.SporadicItem))
                    project.CalcList.Add(new SporadicItemCalculate(project));
                if (GlobalVariables.GetFeatures(DefineEnum.Features.SpecialFee))
                    project.CalcList.Add(new SpecialFeeCalculate(project));
            }            
            // The collect-fee calculator is added for every soft type and always ahead of the
            // design-fee calculators.
            project.CalcList.Add(new CollectFeeCalculate(project));

            // IMPMAIN projects use their own design-fee and survey-fee calculators, which work on
            // DesignFee4ImpMain and SurveyFee4ImpMain loaded by LoadDesignFeeTable; every other
            // soft type gets the general design-fee calculator.
            if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                project.CalcList.Add(new DesignFeeCalculate4ImpMain(project));
                project.CalcList.Add(new SurveyFeeCalculate(project));
            }
            else
            {
                project.CalcList.Add(new DesignFeeCalculate(project));
            }

            // The survey-fee-table calculator exists only for EDE with the SurveyFee feature, the
            // same condition under which LoadProject loads SurveyFeeTable.
            if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(DefineEnum.Features.SurveyFee))
            {
                project.CalcList.Add(new SurveyFeeTableCalculate(project));
            }
            if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(DefineEnum.Features.LongDistance))
            {
                project.CalcList.Add(new LongDistanceFeeCalculate(project));
            }
            // Other-fee, total-fee, tender-total and typical-cost calculators are added for every
            // project and always at the end of the list.
            project.CalcList.Add(new OtherFeeCalculate(project));
            project.CalcList.Add(new TotalFeeCalculate(project));

            project.CalcList.Add(new TenderTotalCalculate(project));

            project.CalcList.Add(new TypicalCostCalculate(project));            
            #endregion

            // With addToList false the project is fully processed but not registered, so
            // FindProject and ExistProject will not see it.
            if (addToList)
            {
                Add(project);
            }
            //每次打开工程，自动刷新一次工程
            UpdateProject updateProject = new UpdateProject();
            // The project refresh runs before the quantity formulas are evaluated below.
            updateProject.Execute(project);

            //计算一次工程量，使List里的工程量和树上表示一样，主要用在导出数据
            QuantityEditCommon.BatchCalcQuantityFormula(project.BuildQuantityTable);//批量计算工程量
            // Formulas are evaluated for the build, install and backout tables, then each of those
            // tables and the item bill table is calculated, so the quantities held in the lists
            // match the tree before any export.
            QuantityEditCommon.BatchCalcQuantityFormula(project.InstallQuantityTable);
            QuantityEditCommon.BatchCalcQuantityFormula(project.BackoutQuantityTable);
            project.BuildQuantityTable.Calculate(project);
            project.InstallQuantityTable.Calculate(project);
            project.BackoutQuantityTable.Calculate(project);
            project.ItemBillTable.Calculate(project);

            // Quantity totals are gathered only when QuantityEditCommon.ResourceManage is set;
            // otherwise this step is skipped without notice.
            if (null != QuantityEditCommon.ResourceManage)
            {
                QuantityEditCommon.StatProjectQuantity(project);//汇总工程量
            }

            // Runs last, after every quantity table has been evaluated, so the fee calculators
            // work on current quantities.
            project.CalculateProject();             //统一计算所有数据
        }

        /// <summary>
        /// 检查文件是否能够打开
        /// </summary>
        /// <param name="fileName"></param>
        public static string CheckOpenProjectEnable(string filePath, bool oldVeisionLimit = true)
        {
            // Returns the first failing check's message, or an empty string when the file may be
            // opened. The checks run in order: project newer than the software, then too old, then
            // region. CompareVersion(a, b) > 0 is used as "a is newer than b".
            string message = "";
            //如果工程版本比软件高，则不允许打开，应该先升级软件
            ProjectEntity tempProject = new ProjectEntity(null);
            // The paths are set the same way LoadProject sets them before calling LoadBaseInfo;
            // TempFilePath takes the fresh entity's own FilePath.
            tempProject.BaseInfo.TempFilePath = CommonFunctions.FormatPath(tempProject.BaseInfo.FilePath);
            tempProject.BaseInfo.NewFilePath = CommonFunctions.FormatPath(filePath);
            // The returned error string is ignored; when the base info cannot be read, the checks
            // below run against the fresh entity's default values.
            LoadBaseInfo(tempProject, filePath, false);
            if (CommonFunctions.CompareVersion(tempProject.BaseInfo.SoftVersion, SystemPathConfig.SoftVersion) > 0)
            {
                message = "软件版本低于工程版本，请升级软件后再打开工程！";
                return message;
            }
            //测试是否限制旧工程打开（暂时限制旧工程打开，因为确实有打开旧工程打印报错的情况，没有找到具体原因）
            else if (oldVeisionLimit && CommonFunctions.CompareVersion("3.5.0.0", tempProject.BaseInfo.SoftVersion) > 0)
            {
                message = "旧版本工程需要升级后才能打开。请到“批量编制-》基本信息-》批量升级工程”功能中升级。";
                return message;
            }
            else if (tempProject.BaseInfo.SoftArea != DefineEnum.SoftAreaVersion.UNKNOW_AREAR)
            {
                //只有地区版本一致时才能打开，否则提示先安装正确的软件再打开
                if (!CheckArea(tempProject.BaseInfo.SoftArea))
                {
                    string localArea = CommonFunctions.GetSoftArea(GlobalVariables.SoftWareAreaType);
                    string fileDest = CommonFunctions.GetSoftArea(tempProject.BaseInfo.SoftArea);
                    message = "当前安装版本为“" + localArea + "”,不能打开你的“" + fileDest +
                                "”工程文件，请确认您是否安装了正确的地区软件版本！";
                    return message;
                }
            }            
            return message;
        }

        /// <summary>
        /// Type 0 returns the save password, 1 the open password, and any other value an empty
        /// string.
        /// </summary>
        public static string GetPassword(ProjectEntity project, int iPasswordType)
        {
            //密码类型（0为保存密码，1为打开密码）

            if (iPasswordType == 0)
            {
                return project.Password.SaveProjectPassword;
            }
            else if (iPasswordType == 1)
            {
                return project.Password.OpenProjectPassword;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取打开和保存的密码：主要配网用
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public static string GetAllPassword(string filePath)
        {
            // Reads only the base info of the file into a throwaway entity; the file is not
            // registered and nothing is kept.
            ProjectEntity tempProject = new ProjectEntity(null);
            tempProject.BaseInfo.TempFilePath = CommonFunctions.FormatPath(tempProject.BaseInfo.FilePath);
            tempProject.BaseInfo.NewFilePath = CommonFunctions.FormatPath(filePath);
            LoadBaseInfo(tempProject, filePath, false);
            string openPassWord = tempProject.Password.OpenProjectPassword;
            string savePassWord = tempProject.Password.SaveProjectPassword;
            // Joins the save password and the open password, in that order, with the character of
            // code 1 between them. Example: save "ab", open "cd" gives "ab", char 1, "cd", so
            // callers split on that character to get both.
            return savePassWord + (((char)1)).ToString() + openPassWord;
        }

        /// <summary>
        /// 检查地区软件版本是否与工程匹配
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool CheckArea(string filePath)
        {
            // An unknown region passes without further checks; a known one goes to the enum
            // overload.
            DefineEnum.SoftAreaVersion projectArea = GetProjectArea(filePath);
            if (projectArea == DefineEnum.SoftAreaVersion.UNKNOW_AREAR)
                return true;
            else
                return CheckArea(projectArea);
        }

        /// <summary>
        /// 检查地区软件版本是否与工程匹配
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool CheckArea(DefineEnum.SoftAreaVersion projectArea)
        {
            // Accepts every region unconditionally.
            return true;
        }

        /// <summary>
        /// 获取地区软件版本
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static DefineEnum.SoftAreaVersion GetProjectArea(string filePath)
        {
            // Same throwaway read as CheckOpenProjectEnable, returning only the region stored in
            // the file's base info.
            ProjectEntity tempProject = new ProjectEntity(null);
            tempProject.BaseInfo.TempFilePath = CommonFunctions.FormatPath(tempProject.BaseInfo.FilePath);
            tempProject.BaseInfo.NewFilePath = CommonFunctions.FormatPath(filePath);
            LoadBaseInfo(tempProject, filePath, false);
            DefineEnum.SoftAreaVersion localArea = tempProject.BaseInfo.SoftArea;
            return localArea;
        }

        /// <summary>
        /// 获取打开密码：主要是配网用
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetOpenPassword(string filePath)
        {
            // Reads the open password from the file's base info without registering or validating
            // anything.
            ProjectEntity tempProject = new ProjectEntity(null);
            tempProject.BaseInfo.TempFilePath = CommonFunctions.FormatPath(tempProject.BaseInfo.FilePath);
            tempProject.BaseInfo.NewFilePath = CommonFunctions.FormatPath(filePath);
            LoadBaseInfo(tempProject, filePath, false);
            string openPassWord = tempProject.Password.OpenProjectPassword;
            return openPassWord;
        }

        /// <summary>
        /// 获取保存密码：主要是配网用
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetSavePassword(string filePath)
        {
            // Reads the save password; the local is named openPassWord but holds the save
            // password.
            ProjectEntity tempProject = new ProjectEntity(null);
            tempProject.BaseInfo.TempFilePath = CommonFunctions.FormatPath(tempProject.BaseInfo.FilePath);
            tempProject.BaseInfo.NewFilePath = CommonFunctions.FormatPath(filePath);
            LoadBaseInfo(tempProject, filePath, false);
            string openPassWord = tempProject.Password.SaveProjectPassword;
            return openPassWord;
        }

        /// <summary>
        /// 获取工程结算锁定状态
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsSettlementLocked(string filePath)
        {
            //设置状态
            ProjectEntity tempProject = new ProjectEntity(null);
            // Returns the IsSettlement flag stored in the file's base info; nothing is locked or
            // changed by this call.
            tempProject.BaseInfo.TempFilePath = CommonFunctions.FormatPath(tempProject.BaseInfo.FilePath);
            tempProject.BaseInfo.NewFilePath = CommonFunctions.FormatPath(filePath);
            LoadBaseInfo(tempProject, filePath, false);
            return tempProject.BaseInfo.IsSettlement;
        }

        /// <summary>
        /// 获取工程编辑权限( 0表示带锁的编辑权限（密码保护），1表示无锁的编辑权限 ,默认为1；）
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static PasswordEntity.PassWordAuthorityType GetProjectAuthority(string filePath)
        {
            // Returns the stored authority, the same value SaveProject checks for READ_WRITE
            // before it writes.
            ProjectEntity tempProject = new ProjectEntity(null);
            tempProject.BaseInfo.TempFilePath = CommonFunctions.FormatPath(tempProject.BaseInfo.FilePath);
            tempProject.BaseInfo.NewFilePath = CommonFunctions.FormatPath(filePath);
            LoadBaseInfo(tempProject, filePath, false);
            return tempProject.Password.Authority;
        }

        /// <summary>
        /// 打开工程
        /// </summary>
        /// <param name="fileName"></param>
        public static ProjectEntity OpenProject(string filePath, IReportHandle reportRoot, bool bValidatePassword = true, bool addToList = true, bool oldVeisionLimit = true)
        {
            // A file that is already listed is not reloaded from disk: the listed entity goes
            // through DealProject again, with no version check, no password prompt and no change
            // to ActiveProject.
            if (ExistProject(filePath))
            {
                ProjectEntity findProject = FindProject(filePath);
                DealProject(findProject, addToList);
                return findProject;
            }
            // The new entity starts neither edited nor visible, and its FilePath is formatted
            // before LoadProject copies it into TempFilePath.
            ProjectEntity project = new ProjectEntity(reportRoot);
            project.IsEdit = false;
            project.IsVisible = false;
            project.BaseInfo.FilePath = CommonFunctions.FormatPath(filePath);

            try
            {
                // A refusal message is shown to the user and null is returned before anything is
                // loaded or made active.
                string checkMessage = CheckOpenProjectEnable(filePath, oldVeisionLimit);
                if (checkMessage != "")
                {
                    PopMessage.PopupMessage(checkMessage);
                    return null;
                }

                // LoadProject catches its own exceptions, so a partly loaded project can still
                // reach the password check and the steps after it.
                LoadProject(project, filePath, false);
                // Only the open password is checked; with bValidatePassword false the prompt is
                // skipped completely.
                if (bValidatePassword && !ValidatePassword(project, 1))
                {
                    PopMessage.PopupMessage("输入密码不正确，打开工程" + filePath + "失败！");
                    return null;
                }

                // Set before the template path and DealProject; an exception after this point
                // returns null but leaves this entity active.
                m_activeProject = project;
                if (m_activeProject.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
                {
                    // EDE template path: template folder, the 配网 folder, a folder named by the
                    // project mode, then a file with that same mode name plus the inner file type.
                    // Example: a mode named M gives template\配网\M\M plus PROJECT_INNER_FILE_TYPE.
                    // SaveBudgetTable falls back to this path.
                    project.BaseInfo.ProjectModelPath = SystemPath.ProjectTemplatePath + @"\配网\" + CommonFunctions.GetProjectMode(m_activeProject.BaseInfo.ProjectMode) +
                        @"\" + CommonFunctions.GetProjectMode(m_activeProject.BaseInfo.ProjectMode) + SystemPath.PROJECT_INNER_FILE_TYPE;
                    // Catalog fee IDs are set only for EDE projects here; IMPMAIN catalogs keep
                    // whatever IDs were loaded from the file.
                    SetCatalogFeeID(project);//设置目录对应的费用表id
                }
                else if (m_activeProject.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
                {
                    // IMPMAIN template path: template folder, the sub-soft-type folder from
                    // ProjectType, a folder named by SubProjectType, then a file with that name
                    // plus the inner file type.
                    project.BaseInfo.ProjectModelPath = SystemPath.ProjectTemplatePath + @"\" + CommonFunctions.GetProjectSubSoftType(m_activeProject.BaseInfo.ProjectPropertyInfo.ProjectType) +
                        @"\" + CommonFunctions.GetSubProjectType(m_activeProject.BaseInfo.ProjectPropertyInfo.SubProjectType) + @"\" +
                        CommonFunctions.GetSubProjectType(m_activeProject.BaseInfo.ProjectPropertyInfo.SubProjectType) + SystemPath.PROJECT_INNER_FILE_TYPE;
                }

                // Combination quantities are loaded before DealProject so the recalculation sees
                // them.
                project.LoadCombinationQuantity(true);
                DealProject(project, addToList);

                System.GC.Collect();
                return project;
            }
            catch (Exception ex)
            {
                // Any exception from the checks, the load or the processing ends with a popup, a
                // log entry and null; the project is not listed, but it may already be
                // ActiveProject.
                PopMessage.PopupMessage("打开工程失败！");
                PopMessage.WriteLog(ex);
                return null;
            }
        }

        private static bool ValidatePassword(ProjectEntity project, int iValidateType)
        {
            // Both stored passwords are trimmed, but the typed text is compared untrimmed.
            // Example: stored " 123 " becomes "123", so typing "123" passes and typing " 123 "
            // fails.
            string openPassWord = project.Password.OpenProjectPassword.Trim();
            string savePassWord = project.Password.SaveProjectPassword.Trim();
            bool bOK = false;

            // An empty open password lets the project open without a prompt.
            if (openPassWord != string.Empty)
            {
                // The progress bar is hidden while the modal input dialog is shown and brought
                // back afterwards, whatever the result.
                ProgressBarExtend.Hide();
                FormInput input = new FormInput("验证密码",
                    "请输入工程【" + project.BaseInfo.ProjectPropertyInfo.ProjectCode + " " + project.BaseInfo.ProjectPropertyInfo.ProjectName + "】的密码！",
                    "", '*');
                DialogResult dr = input.ShowDialog();
                ProgressBarExtend.Show(true);
                // Cancelling the dialog, or entering a wrong password, leaves bOK false.
                if (dr == DialogResult.OK)
                {
                    if (input.GetText() == openPassWord)
                    {
                        bOK = true;
                    }
                }
            }
            else
            {
                bOK = true;
            }

            // A read-only project shows an edit-lock warning whether or not the password check
            // passed; the warning does not change the result.
            if (project.Password.Authority == PasswordEntity.PassWordAuthorityType.READ)
            {
                PopMessage.PopupMessage("温馨提示：本工程进行了编辑锁定，不能保存工程！");
            }

            return bOK;
        }

        public static void LoadProject(ProjectEntity project, string fileName, bool bCreate)
        {
            // The order matters: base info comes first because SoftType, ProjectMode and
            // ProjectType decide which tables the later loads read. Combination quantities come
            // before the quantity tables because TranQuantityToCombination links quantities into
            // the combination tree. The whole load is one try, so the first exception skips every
            // later table and returns normally.
            try
            {

                // TempFilePath takes the project's current FilePath (the opened file when opening,
                // the caller's path when creating), while NewFilePath is the file being read;
                // SaveBudgetTable later uses TempFilePath as its report source.
                project.BaseInfo.TempFilePath = CommonFunctions.FormatPath(project.BaseInfo.FilePath);
                project.BaseInfo.NewFilePath = CommonFunctions.FormatPath(fileName);
                #region 打开/加载工程文件内容

                // The string results of LoadBaseInfo and the other Load methods are ignored here;
                // their failures are only logged or shown by those methods.
                LoadBaseInfo(project, fileName, bCreate);
                LoadCombinationQuantityTable(project, fileName);//加载组合单价

                LoadQuantityTable(project, fileName);
                LoadItemBillTable(project, fileName);

                LoadCollectFeeTable(project, fileName);
                LoadOtherFeeTable(project, fileName);
                LoadTotalFeeTenderTable(project, fileName);

                // This condition and the feature flags must stay the same as those in DealProject
                // and SaveProject, so that loaded tables, calculators and saved entries match.
                if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION || project.IsBillRushRepair()))
                {
                    if (GlobalVariables.GetFeatures(DefineEnum.Features.SporadicItem))
                        LoadSporadicItemTable(project, fileName);
                    if (GlobalVariables.GetFeatures(DefineEnum.Features.SpecialFee))
                        LoadSpecialFeeTable(project, fileName);
                }
                if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(DefineEnum.Features.SurveyFee))
                {
                    LoadSurveyFeeTable(project, fileName);
                }

                LoadDesignFeeTable(project, fileName);
                LoadTotalFeeTable(project, fileName);
                LoadAdjustRate(project, fileName);

                LoadProjectTypicalInfo(project, fileName);
                LoadProjectConnectionTypicalLib(project, fileName);

                if (CommonFunctions.CompareVersion(project.BaseInfo.SoftVersion, "2.0.0.1") < 0)
                {
                    if (File.Exists(fileName))//对应早期的示例工程，补压缩包
                        ZipUtil.RebuildCompressFile(fileName, null);

                    project.IsEdit = true;
                }
                // The report load is tried once more after rewriting the archive; a second failure
                // reaches the outer catch and skips the config load and the catalog dictionary.
                try
                {
                    LoadBudgetTable(project, fileName);
                }
                catch (Exception ex)
                {   //屏蔽早期示例工程报差价表的错误，使其更新成功
                    if (File.Exists(fileName))//对应早期的示例工程，补压缩包
                        ZipUtil.RebuildCompressFile(fileName, null);
                    LoadBudgetTable(project, fileName);
                    PopMessage.WriteLog(ex);
                }
                // The catalog-name dictionary is built last, after every quantity table has been
                // loaded.
                LoadProjectConfigFile(project, fileName);

                //设置目录名快速显示目录对应的工程名
                project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(project);

                #endregion
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("打开工程" + fileName + "失败！");
                PopMessage.WriteLog(ex);
            }
        }

        public static string LoadBaseInfo(ProjectEntity project, string fileName, bool bCreate)
        {
            // The current base info is cloned before Open overwrites it, so that on creation the
            // values the caller had set can be copied back over the template's.
            BaseInfoEntity oldProject = project.BaseInfo.Clone() as BaseInfoEntity;
            BaseInfoEntityManager baseManager = new BaseInfoEntityManager(project);
            // On failure the message is logged and returned, and the project keeps whatever Open
            // left in it.
            if (!baseManager.Open(fileName, true))
            {
                string errorInfo = "打开工程" + fileName + "基本信息文件失败！";
                PopMessage.WriteLog(errorInfo);
                return errorInfo;
            }
            if (bCreate)
            {
                project.BaseInfo.ProjectPropertyInfo.ProjectCode = oldProject.ProjectPropertyInfo.ProjectCode;
                project.BaseInfo.ProjectPropertyInfo.ProjectName = oldProject.ProjectPropertyInfo.ProjectName;

                // The audit and settlement names and codes are copied from the BaseInfo fields
                // just restored, so they carry the caller's values rather than the template's.
                project.ProjectCostAuditInfo.EngineeName = project.BaseInfo.ProjectPropertyInfo.ProjectName;
                project.ProjectCostAuditInfo.Code = project.BaseInfo.ProjectPropertyInfo.ProjectCode;
                project.ProjectCostAuditInfo.BudgetType = oldProject.BudgetType;

                project.ProjectCompletionSettlementEntityInfo.ProjectName = project.BaseInfo.ProjectPropertyInfo.ProjectName;
                project.ProjectCompletionSettlementEntityInfo.ProjectCode = project.BaseInfo.ProjectPropertyInfo.ProjectCode;

                //更新工程封面中的工程名称
                CoverEntity coverTemp = project.CoverList.Find(p => p.Name.Equals("工程名称"));
                if (null != coverTemp)
                {
                    coverTemp.Rate = project.BaseInfo.ProjectPropertyInfo.ProjectName;
                }

                project.BaseInfo.ProjectPropertyInfo.VoltageLevel = oldProject.ProjectPropertyInfo.VoltageLevel;
                project.BaseInfo.ProjectPropertyInfo.ProjectAttribute = oldProject.ProjectPropertyInfo.ProjectAttribute;
                project.BaseInfo.ProjectPropertyInfo.ProjectCategory = oldProject.ProjectPropertyInfo.ProjectCategory;
                project.BaseInfo.ProjectPropertyInfo.AreaType = oldProject.ProjectPropertyInfo.AreaType;
                project.BaseInfo.BudgetType = oldProject.BudgetType;
                project.BaseInfo.ConstructionType = oldProject.ConstructionType;
                project.BaseInfo.TaxRate = oldProject.TaxRate;
                // The global tax rate changes only on creation; opening an existing file does not
                // touch it here.
                GlobalVariables.TaxRate = oldProject.TaxRate;
                project.BaseInfo.IsSettlement = oldProject.IsSettlement;
                project.BaseInfo.IsNewSettlementProject = oldProject.IsNewSettlementProject;
                project.BaseInfo.IsNoTaxIncludeTransport = oldProject.IsNoTaxIncludeTransport;
                project.BaseInfo.SetDefaultReason = oldProject.SetDefaultReason;

                // This flag comes from the system configuration, not from the caller's old base
                // info.
                project.BaseInfo.IsCollectFeeContainsDiff = SystemPathConfig.IsCollectFeeContainsDiff;//取费表“备注”中是否含有机械安拆费用。
            }
            return "";
        }

        public static string LoadItemBillTable(ProjectEntity project, string fileName)
        {
            // IsItemBill makes the manager read the item bill part instead of the quantity tables;
            // SaveItemBillTable writes it the same way, as the single child of the root.
            QuantityEntityManager quantityManager = new QuantityEntityManager(project);
            quantityManager.IsItemBill = true;//是否只加载ItemBill，批量报表的需求而已
            if (!quantityManager.Open(fileName, true))
            {
                string errorInfo = "打开" + fileName + "其他项目清单失败！";
                PopMessage.WriteLog(errorInfo);
                return errorInfo;
            }

            project.ItemBillTable = quantityManager.RootCatalogEntity.Children[0] as CatalogEntity;
            return "";
        }

        public static string LoadQuantityTable(ProjectEntity project, string fileName)
        {
            // The root's children are mapped by position, and that position order is the one
            // SaveQuantityTable writes. Example: an IMP CABLES project reads child 0 as
            // CablesQuantityTable and child 1 as BackoutQuantityTable. A sub-type not handled in
            // the switch leaves every quantity table unset.
            QuantityEntityManager quantityManager = new QuantityEntityManager(project);
            if (!quantityManager.Open(fileName, true))
            {
                string errorInfo = "打开" + fileName + "工程量编辑模板失败！";
                PopMessage.WriteLog(errorInfo);
                return errorInfo;
            }

            if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                project.BuildQuantityTable = quantityManager.RootCatalogEntity.Children[0] as CatalogEntity;
                project.InstallQuantityTable = quantityManager.RootCatalogEntity.Children[1] as CatalogEntity;
                project.BackoutQuantityTable = quantityManager.RootCatalogEntity.Children[2] as CatalogEntity;
                // Runs only for EDE projects and needs CombinationQuantityTable already filled,
                // which LoadProject ensures by loading combinations first.
                TranQuantityToCombination(project);//由于工程量存储在组合单价目录下，帮助文档中描述的小区主题中（实际并非目录）
            }
            else if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    switch (project.BaseInfo.ProjectPropertyInfo.SubProjectType)
                    {
                        case DefineEnum.SubProjectType.SUBSTATION:
                        case DefineEnum.SubProjectType.COMMUNICATION:
                            project.BuildQuantityTable = quantityManager.RootCatalogEntity.Children[0] as CatalogEntity;
                            project.InstallQuantityTable = quantityManager.RootCatalogEntity.Children[1] as CatalogEntity;
                            project.BackoutQuantityTable = quantityManager.RootCatalogEntity.Children[2] as CatalogEntity;
                            break;
                        case DefineEnum.SubProjectType.CABLES:
                            project.CablesQuantityTable = quantityManager.RootCatalogEntity.Children[0] as CatalogEntity;
                            project.BackoutQuantityTable = quantityManager.RootCatalogEntity.Children[1] as CatalogEntity;
                            break;
                        case DefineEnum.SubProjectType.OVERHEADLINES:
                            project.OverheadLinesQuantityTable = quantityManager.RootCatalogEntity.Children[0] as CatalogEntity;
                            project.BackoutQuantityTable = quantityManager.RootCatalogEntity.Children[1] as CatalogEntity;
                            break;
                    }
                }
                else if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                {
                    project.MainQuantityTable = quantityManager.RootCatalogEntity.Children[0] as CatalogEntity;
                }
            }
            return "";
        }

        public static string LoadCombinationQuantityTable(ProjectEntity project, string fileName)
        {
            QuantityEntityManager quantityManager = new QuantityEntityManager(project);
            // Reads the combination part through OpenCombination; on failure the message is logged
            // and returned and the combination tree is left as it was.
            if (!quantityManager.OpenCombination(fileName, true))
            {
                string errorInfo = "打开" + fileName + "标准设计录入模板失败！";
                PopMessage.WriteLog(errorInfo);
                return errorInfo;
            }

            // Every combination read is appended under the first child of CombinationQuantityTable
            // and given that node as parent, so that child must already exist when this runs.
            foreach (QuantityBaseEntity child in quantityManager.CombinationList)
            {
                project.CombinationQuantityTable.Children[0].Children.Add(child);//该组合件目录层的儿子是组合单价列表，不符合层级概念，所以下一层属性引用仍然为空，但是这里仍然和组合单价树目录导航节点建立了关联 用于导出excel
                child.Parent = project.CombinationQuantityTable.Children[0];//该组合件目录层的儿子是组合单价列表，不符合层级概念，所以下一层属性引用仍然为空，但是这里仍然和组合单价树目录导航节点建立了关联 用于导出excel
            }
            return "";
        }

        /// <summary>
        /// 加载取费模板中费用表
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static void LoadCollectFeeTable(ProjectEntity project, string fileName)
        {
            #region 配网
            // Chooses which speciality fee tables to read by soft type and sub-project type; the
            // sets match the quantity tables LoadQuantityTable fills, so SetCatalogFeeID can pair
            // them.
            if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                LoadCollectFeeTable(project, fileName, SystemPath.BUILD_FEE_TYPE,
                    SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.BUILD);
                LoadCollectFeeTable(project, fileName, SystemPath.INSTALL_FEE_TYPE,
                    SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.INSTALL);
            }
            #endregion
            #region 变电
            else if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    switch (project.BaseInfo.ProjectPropertyInfo.SubProjectType)
                    {
                        case DefineEnum.SubProjectType.SUBSTATION:
                        case DefineEnum.SubProjectType.COMMUNICATION:
                            LoadCollectFeeTable(project, fileName, SystemPath.BUILD_FEE_TYPE,
                                SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.BUILD);
                            LoadCollectFeeTable(project, fileName, SystemPath.INSTALL_FEE_TYPE,
                                SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.INSTALL);
                            LoadCollectFeeTable(project, fileName, SystemPath.BACKOUT_FEE_TYPE,
                                SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.BACKOUT);
                            break;
                        case DefineEnum.SubProjectType.CABLES:
                            LoadCollectFeeTable(project, fileName, SystemPath.CABLES_FEE_TYPE,
                                SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.CABLES);
                            LoadCollectFeeTable(project, fileName, SystemPath.BACKOUT_FEE_TYPE,
                                SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.BACKOUT);
                            break;
                        case DefineEnum.SubProjectType.OVERHEADLINES:
                            LoadCollectFeeTable(project, fileName, SystemPath.OVERHEADLINES_FEE_TYPE,
                                SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.OVERHEADLINES);
                            LoadCollectFeeTable(project, fileName, SystemPath.BACKOUT_FEE_TYPE,
                                SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.BACKOUT);
                            break;
                    }
                }
                else if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                {
                    LoadCollectFeeTable(project, fileName, SystemPath.MAIN_FEE_TYPE,
                            SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.MAIN);
                }
            }
            #endregion    
        }

        /// <summary>
        /// Scans every archive entry, so one speciality can load several tables (for example a
        /// tender table and a normal one). The first table that fails to open shows a popup and
        /// stops the scan, so later matching entries are skipped.
        /// </summary>
        private static void LoadCollectFeeTable(ProjectEntity project, string fileName, string specialityTypeFilter,
            string fileTypeFilter, DefineEnum.SpecialityType type)
        {
            IList<string> fileList = ZipUtil.ReadFileList(fileName, "");
            foreach (string items in fileList)
            {
                string file = Path.GetFileName(items);
                // The match is on the entry's file name ending with speciality type, collect-fee
                // type and resource type, while the TENDER check below looks at the full entry
                // path.
                if (file.EndsWith(specialityTypeFilter + fileTypeFilter + SystemPath.RESOURCE_FILE_TYPE))
                {
                    FeeEntityManager feeManager = new FeeEntityManager();
                    if (!feeManager.Open(fileName, file, true))
                    {
                        PopMessage.PopupMessage("打开" + fileName + "取费表模板失败！");
                        return;
                    }
                    FeeTableTemplate<CollectFeeEntity> feeEntity = new FeeTableTemplate<CollectFeeEntity>();
                    feeEntity.FeeEntity = feeManager.FeeEntity as CollectFeeEntity;//这里不再拷贝feeEntity因为在feeManager.Open已经保证了是新内存中对象
                    feeEntity.Name = feeManager.FeeTableName;
                    feeEntity.FileName = feeManager.FileName;
                    feeEntity.Type = type;
                    feeEntity.IsContainsDiff = feeManager.IsContainsDiff;//取费表“备注”中是否含有机械安拆费用。
                    //当招标表没有读取的情况下，如果设置是读取的招标表，那么将类型转换为普通表类型
                    if (items.StartsWith("TENDER") && project.BaseInfo.TenderType == DefineEnum.TenderType.TENDER_TYPE)
                    {
                        feeEntity.TenderType = DefineEnum.TenderType.TENDER_TYPE;
                        feeEntity.FeeEntity.FeeTableType = 1;
                    }
                    else
                    {
                        feeEntity.TenderType = DefineEnum.TenderType.UNKNOW_TYPE;
                        if (feeEntity.FeeEntity.FeeTableType == 1)
                        {
                            feeEntity.TenderType = DefineEnum.TenderType.TENDER_TYPE;
                        }
                    }
                    //出于性能考虑，目前使用供应商配置中的请费用计算来获取地区费率，
                    if (LoadCollectFeeAreaRates(project, feeEntity, type))
                    {
                        feeManager.UpdateCollectFeeEntity(feeManager.FeeEntity, feeEntity.AreaRatesMap);
                    }
                    // Tables without a FeeTableId are read but not kept. Dictionary.Add throws on
                    // a repeated ID, and that exception reaches LoadProject's catch.
                    if (feeManager.FeeTableId != null && feeManager.FeeTableId != string.Empty)
                        project.CollectFeeTable.Add(feeManager.FeeTableId, feeEntity);
                }
            }
        }

        /// <summary>
        /// 根据地区省市加载费率
        /// </summary>
        /// <param name="project"></param>
        /// <param name="feeEntity"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool LoadCollectFeeAreaRates(ProjectEntity project, FeeTableTemplate<CollectFeeEntity> feeEntity,
            DefineEnum.SpecialityType type)
        {
            // Only IMPMAIN projects read rates. The walk goes root node, then sub-project node,
            // then AREA1 to AREA5 by AreaType, then COLLECT_FEE_TABLE, then each SPECIALTY whose
            // 专业 attribute equals this speciality's name, then its FEE_ITEM entries. A missing
            // node on the way simply adds nothing, and the result is still true.
            if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                XmlDocumentExtend xml = new XmlDocumentExtend();
                string filePath = SystemPath.AreaRatesSettingPath4ImpMain;
                if (!xml.Load(filePath, false))
                    return false;
                XmlNodeExtend rootNode = xml.GetRootNode();
                if (null == rootNode)
                    return false;
                XmlNodeExtend subProjectNode = null;
                //根据子工程类型获取取费表
                switch (project.BaseInfo.ProjectPropertyInfo.SubProjectType)
                {
                    case DefineEnum.SubProjectType.SUBSTATION:
                        subProjectNode = rootNode.GetFirstChildByName("SUBSTATION");
                        break;
                    case DefineEnum.SubProjectType.COMMUNICATION:
                        subProjectNode = rootNode.GetFirstChildByName("COMMUNICATION");
                        break;
                    case DefineEnum.SubProjectType.OVERHEADLINES:
                        subProjectNode = rootNode.GetFirstChildByName("OVERHEADLINES");
                        break;
                    case DefineEnum.SubProjectType.CABLES:
                        subProjectNode = rootNode.GetFirstChildByName("CABLES");
                        break;
                }
                XmlNodeExtend areaNode = null;
                if (subProjectNode != null)
                {
                    //根据地区获取取费表
                    switch (project.BaseInfo.ProjectPropertyInfo.AreaType)
                    {
                        case DefineEnum.AreaType.ONE:
                            areaNode = subProjectNode.GetFirstChildByName("AREA1");
                            break;
                        case DefineEnum.AreaType.TWO:
                            areaNode = subProjectNode.GetFirstChildByName("AREA2");
                            break;
                        case DefineEnum.AreaType.THREE:
                            areaNode = subProjectNode.GetFirstChildByName("AREA3");
                            break;
                        case DefineEnum.AreaType.FOUR:
                            areaNode = subProjectNode.GetFirstChildByName("AREA4");
                            break;
                        case DefineEnum.AreaType.FIVE:
                            areaNode = subProjectNode.GetFirstChildByName("AREA5");
                            break;
                    }
                }
                if (areaNode != null)
                {
                    XmlNodeExtend collectFeeNode = areaNode.GetFirstChildByName("COLLECT_FEE_TABLE");
                    if (collectFeeNode != null)
                    {
                        List<XmlNodeExtend> specialityNodes = collectFeeNode.GetChildrenByName("SPECIALTY");
                        foreach (XmlNodeExtend specialityNode in specialityNodes)
                        {
                            string feeSpeciality = specialityNode.GetAttribute("专业");
                            if (feeSpeciality.Equals(CommonFunctions.GetSpecialityType(type)))
                            {
                                List<XmlNodeExtend> feeItemNodes = specialityNode.GetChildrenByName("FEE_ITEM");
                                foreach (XmlNodeExtend feeItemNode in feeItemNodes)
                                {
                                    string feeName = feeItemNode.GetAttribute("名称");
                                    decimal feeRate = CommonFunctions.ToDecimal(feeItemNode.GetAttribute("费率"));
                                    //保证值不会被重复赋值。
                                    if (!feeEntity.AreaRatesMap.ContainsKey(feeName) && feeRate != 0)
                                    {
                                        feeEntity.AreaRatesMap.Add(feeName, feeRate);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        public static void LoadOtherFeeTable(ProjectEntity project, string fileName)
        {
            FeeEntityManager feeManager = new FeeEntityManager();
            // Only the first archive entry with the other-fee file type is used. When there is
            // none, or it fails to open, a popup is shown and OtherFeeTable keeps its previous
            // value.
            List<string> fileList = feeManager.GetFileName(fileName, "", SystemPath.OTHER_FEE_FILE_TYPE);
            if (fileList.Count > 0)
            {
                if (!feeManager.Open(fileName, fileList[0], true))
                {
                    PopMessage.PopupMessage("打开" + fileName + "其他费用表失败！");
                }
                else
                {
                    project.OtherFeeTable = new FeeTableTemplate<OtherFeeEntity>();
                    project.OtherFeeTable.FeeEntity = feeManager.FeeEntity as OtherFeeEntity;
                    project.OtherFeeTable.Name = feeManager.FeeTableName;
                    project.OtherFeeTable.FileName = feeManager.FileName;
                }
            }
            else
            {
                    PopMessage.PopupMessage("打开" + fileName + "其他费用表失败！");
            }
        }

        private static void LoadSporadicItemTable(ProjectEntity project, string fileName)
        {
            FeeEntityManager feeManager = new FeeEntityManager();
            // When the archive has no sporadic-item entry, a default table is built: Amount 1, one
            // child item named 零星工作项目 with Amount 1, and fixed name and file name, so the next
            // save creates the entry. An entry that exists but fails to open leaves the table
            // unchanged.
            List<string> fileList = feeManager.GetFileName(fileName, "", SystemPath.SPORADIC_ITEM_FILE_TYPE);
            if (fileList.Count > 0)
            {
                if (!feeManager.Open(fileName, fileList[0], true))
                {
                    PopMessage.PopupMessage("打开" + fileName + "零星项目表失败！");
                }
                else
                {
                    project.SporadicItemTable = new FeeTableTemplate<SporadicItemEntity>();
                    project.SporadicItemTable.FeeEntity = feeManager.FeeEntity as SporadicItemEntity;
                    project.SporadicItemTable.Name = feeManager.FeeTableName;
                    project.SporadicItemTable.FileName = feeManager.FileName;
                }
            }
            else
            {
                project.SporadicItemTable = new FeeTableTemplate<SporadicItemEntity>();
                project.SporadicItemTable.FeeEntity = new SporadicItemEntity();
                project.SporadicItemTable.FeeEntity.Amount = 1;
                SporadicItemEntity items = new SporadicItemEntity();
                items.Name = "零星工作项目";
                items.Amount = 1;
                project.SporadicItemTable.FeeEntity.AddChild(items, -1);
                project.SporadicItemTable.Name = "零星项目表";
                project.SporadicItemTable.FileName = "零星项目表.sfee.binary";
            }
        }

        private static void LoadSurveyFeeTable(ProjectEntity project, string fileName)
        {
            FeeEntityManager feeManager = new FeeEntityManager();
            // Same pattern as the sporadic table. The default survey table has Amount 1 and one
            // detail item with Amount 1 and Ratio 1.
            List<string> fileList = feeManager.GetFileName(fileName, "", SystemPath.SURVEY_FEE_FILE_TYPE);//勘察费计算表.vfee.binary
            if (fileList.Count > 0)
            {
                if (!feeManager.Open(fileName, fileList[0], true))
                {
                    PopMessage.PopupMessage("打开" + fileName + "勘察费计算表失败！");
                }
                else
                {
                    project.SurveyFeeTable = new FeeTableTemplate<SurveyFeeEntity>();
                    project.SurveyFeeTable.FeeEntity = feeManager.FeeEntity as SurveyFeeEntity;
                    project.SurveyFeeTable.Name = feeManager.FeeTableName;
                    project.SurveyFeeTable.FileName = feeManager.FileName;
                }
            }
            else
            {
                project.SurveyFeeTable = new FeeTableTemplate<SurveyFeeEntity>();
                project.SurveyFeeTable.FeeEntity = new SurveyFeeEntity();
                project.SurveyFeeTable.FeeEntity.Amount = 1;
                SurveyFeeEntity items = new SurveyFeeEntity();
                items.Name = "工程勘察费计算明细";
                items.Amount = 1;
                items.Ratio = 1;
                project.SurveyFeeTable.FeeEntity.AddChild(items, -1);
                project.SurveyFeeTable.Name = "勘察费计算表";
                project.SurveyFeeTable.FileName = "勘察费计算表.vfee.binary";
            }
        }

        private static void LoadSpecialFeeTable(ProjectEntity project, string fileName)
        {
            FeeEntityManager feeManager = new FeeEntityManager();
            // Same pattern again, except that the default special-fee table has no child items.
            List<string> fileList = feeManager.GetFileName(fileName, "", SystemPath.SPECIAL_FEE_FILE_TYPE);
            if (fileList.Count > 0)
            {
                if (!feeManager.Open(fileName, fileList[0], true))
                {
                    PopMessage.PopupMessage("打开" + fileName + "特殊费用表失败！");
                }
                else
                {
                    project.SpecialFeeTable = new FeeTableTemplate<SpecialFeeEntity>();
                    project.SpecialFeeTable.FeeEntity = feeManager.FeeEntity as SpecialFeeEntity;
                    project.SpecialFeeTable.Name = feeManager.FeeTableName;
                    project.SpecialFeeTable.FileName = feeManager.FileName;
                }
            }
            else
            {
                project.SpecialFeeTable = new FeeTableTemplate<SpecialFeeEntity>();
                project.SpecialFeeTable.FeeEntity = new SpecialFeeEntity();
                project.SpecialFeeTable.Name = "特殊项目费";
                project.SpecialFeeTable.FileName = "特殊项目费.pfee.binary";
            }
        }

        /// <summary>
        /// 支持招标表
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        private static void LoadTotalFeeTenderTable(ProjectEntity project, string fileName)
        {
            // IMPMAIN projects have no tender total table. For other types a missing entry returns
            // silently and leaves TotalFeeTrenderTable as it was, which SaveTotalFeeTenderTable
            // later reads without a null check.
            if (DefineEnum.SoftType.PROJECT_IMPMAIN == project.BaseInfo.SoftType)
            {
                return;
            }

            FeeEntityManager feeManager = new FeeEntityManager();
            List<string> fileList = feeManager.GetFileName(fileName, "", SystemPath.TOTAL_FEE_TENDER_FILE_TYPE);
            if (fileList.Count > 0)
            {
                if (!feeManager.Open(fileName, fileList[0], true))
                {
                    PopMessage.PopupMessage("打开" + fileName + "招投标总算表失败！");
                }
                else
                {
                    project.TotalFeeTrenderTable = new FeeTableTemplate<OtherFeeEntity>();
                    project.TotalFeeTrenderTable.FeeEntity = feeManager.FeeEntity as OtherFeeEntity;
                    project.TotalFeeTrenderTable.Name = feeManager.FeeTableName;
                    project.TotalFeeTrenderTable.FileName = feeManager.FileName;
                }
            }
            else
            {
                return;
            }
        }

        private static void LoadDesignFeeTable(ProjectEntity project, string fileName)
        {
            // Design and survey fee entities are loaded only for IMPMAIN. The design entry name is
            // the sub-soft-type text plus 设计费, the same name SaveDesignFeeTable writes.
            if (!(project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN))
            {
                return;
            }

            string specialityType = CommonFunctions.GetProjectSubSoftType(project.BaseInfo.ProjectPropertyInfo.ProjectType);
            if (specialityType == null || specialityType == string.Empty)
                return;

            SurveyDesignEntityManager feeManager = new SurveyDesignEntityManager();
            // The same manager opens both entries; a failed open simply leaves that property
            // unchanged, with no message.
            if (feeManager.Open(fileName, specialityType + "设计费", true))
            {
                project.DesignFee4ImpMain = feeManager.FeeEntity as DesignFeeEntity4ImpMain;
            }
            if (feeManager.Open(fileName, "勘察费", true))//勘察设计费.sfee.binary
            {
                project.SurveyFee4ImpMain = feeManager.FeeEntity as SurveyFeeEntity4ImpMain;
            }
        }
        public static void LoadTotalFeeTable(ProjectEntity project, string fileName)
        {
            FeeEntityManager feeManager = new FeeEntityManager();
            // Only the first total-fee entry is used; when it is missing or fails to open, a popup
            // is shown and TotalFeeTable keeps its previous value.
            List<string> fileList = feeManager.GetFileName(fileName, "", SystemPath.TOTAL_FEE_FILE_TYPE);
            if (fileList.Count > 0)
            {
                if (!feeManager.Open(fileName, fileList[0], true))
                {
                    PopMessage.PopupMessage("打开" + fileName + "总算表模板失败！");
                }
                else
                {
                    project.TotalFeeTable = new FeeTableTemplate<TotalFeeEntity>();
                    project.TotalFeeTable.FeeEntity = feeManager.FeeEntity as TotalFeeEntity;
                    project.TotalFeeTable.Name = feeManager.FeeTableName;
                    project.TotalFeeTable.FileName = feeManager.FileName;
                }
            }
            else
            {
                PopMessage.PopupMessage("打开" + fileName + "总算表模板失败！");
            }
        }
        public static void LoadAdjustRate(ProjectEntity project, string fileName)
        {
            AdjustRateTemplateManager adjustRateManager = new AdjustRateTemplateManager();
            // When the adjustment template entry is missing, RateAdjustType keeps its previous
            // value and none of the filtering below runs.
            if (adjustRateManager.Open(fileName, "系数调整模板", true))
            {
                // project.RateAdjustType becomes the manager's object itself, so setting
                // BuildLabor below changes that shared object, and RefreshAdjustRate reads its
                // item list before the list is replaced.
                project.RateAdjustType = adjustRateManager.RateAdjustType;
                #region 变电调整系数逻辑
                if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
                {
                    // For IMPMAIN, only the items matching this project's work kind, line kind and
                    // voltage are kept. Example: an IMP SUBSTATION project keeps items whose
                    // Speciality starts with 技改 and then those starting with 拆除, each with
                    // ProjectType starting 变电 and a VoltageLevel containing the project's voltage.
                    // Every case except IMP SUBSTATION and IMP COMMUNICATION zeroes BuildLabor.
                    List<RateAdjustEntity> adjustList = new List<RateAdjustEntity>();
                    if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                    {///变电基建中包含变电安装/电缆安装/架空安装/通讯
                        switch (project.BaseInfo.ProjectPropertyInfo.SubProjectType)
                        {
                            case DefineEnum.SubProjectType.SUBSTATION:///变电四色
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "技改", "变电");
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "拆除", "变电");
                                break;
                            case DefineEnum.SubProjectType.CABLES://电缆四色不考虑地区系数
                                project.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "技改", "电缆");
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "拆除", "电缆");
                                break;
                            case DefineEnum.SubProjectType.OVERHEADLINES://架空四色
                                project.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "技改", "架空");
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "拆除", "架空");
                                break;
                            case DefineEnum.SubProjectType.COMMUNICATION:
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "技改", "通信");
                                break;
                        }
                    }///变电检修中包含变电检修/电缆检修/架空检修/通讯检修
                    else if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                    {
                        switch (project.BaseInfo.ProjectPropertyInfo.SubProjectType)
                        {
                            case DefineEnum.SubProjectType.SUBSTATION:
                                project.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "检修", "变电");
                                break;
                            case DefineEnum.SubProjectType.CABLES:
                                project.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "检修", "电缆");
                                break;
                            case DefineEnum.SubProjectType.OVERHEADLINES:
                                project.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "检修", "架空");
                                break;
                            case DefineEnum.SubProjectType.COMMUNICATION:
                                project.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(project, adjustRateManager.RateAdjustType.RateAdjustItemList, adjustList, "检修", "通信");
                                break;
                        }
                    }
                    // When nothing matched, the full list is kept but each item's stuff and
                    // machine rates are set to zero, so no adjustment applies.
                    if (adjustList.Count > 0)
                    {
                        project.RateAdjustType.RateAdjustItemList = adjustList;
                    }
                    else//如果没找到合适的调整系数则，调整系数为零
                    {
                        foreach (RateAdjustEntity items in project.RateAdjustType.RateAdjustItemList)
                        {
                            items.StuffRate = 0;
                            items.MachineRate = 0;
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 从调整系数源指定参数刷新到目标源
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        /// <param name="speciality"></param>
        /// <param name="projectType"></param>
        private static void RefreshAdjustRate(ProjectEntity project, List<RateAdjustEntity> source,
            List<RateAdjustEntity> dest, string speciality, string projectType)
        {
            // Matching uses prefixes for speciality and project type, and containment for voltage.
            // Matching items are added to dest by reference, in source order.
            foreach (RateAdjustEntity entity in source)
            {
                if (entity.Speciality.StartsWith(speciality) && entity.ProjectType.StartsWith(projectType) && entity.VoltageLevel.Contains(project.BaseInfo.ProjectPropertyInfo.VoltageLevel))
                    dest.Add(entity);
            }
        }

        private static void LoadBudgetTable(ProjectEntity project, string fileName)
        {
            #region 快速报表
            // Reports load only when ReportRoot is a ReportDataManager; OpenProject passes the
            // caller's reportRoot, while the throwaway entities in the probe methods get null and
            // skip this.
            ReportDataManager reportData = project.ReportRoot as ReportDataManager;
            if (null == reportData)
                return;
            // The report manager gets its project reference before Open. A failed Open shows a
            // popup but the rush-repair streams are still read.
            reportData.Project = project;
            //快速报表
            if (!project.ReportRoot.Open(fileName, false))
            {
                PopMessage.PopupMessage("打开工程报表列表失败", true);
            }
            //快速报表
            string[] names = new string[] { "TenderBillPartCalcReport" };
            for (int i = 0; i < names.Length; i++)
            {
                //快速报表
                MemoryStream rushRepairDataStream = reportData.LoadRushRepairBill(names[i]);
                // A null stream is skipped, so ReportDataFile keeps any earlier value for that
                // key; SaveBudgetTable writes back whatever streams are held.
                if (rushRepairDataStream != null)
                {
                    project.ReportDataFile[names[i]] = rushRepairDataStream;
                }
            }
            #endregion
        }

        private static void LoadProjectConfigFile(ProjectEntity project, string fileName)
        {
            ProjectConfigFileManager configManager = new ProjectConfigFileManager();
            if (!configManager.Open(fileName, SystemPath.RESOURCE_FILE_TYPE, true))
            {
                PopMessage.PopupMessage("打开" + fileName + "配置文件失败！");
            }
            else
            {

                // The combination column list is cloned while the quantity-edit list is assigned
                // directly; SaveProjectConfigFile writes both back from the project.
                project.CombinationColumnFoumatList = configManager.BillCombinationNodeList.Clone();
                project.CombinationColumnFrozenIndex = configManager.BillCombinationFrozenIndex;
                project.QuantityEditColumnFoumatList = configManager.BillQuantityEditNodeList;
                project.QuantityEditColumnFrozenIndex = configManager.BillQuantityEditFrozenIndex;
                //修改编码方式
                project.CodeFillType = configManager.CodeFillType;
            }
        }

        /// <summary>
        /// 加载工程典造指标配置信息，如果之前没有存储过该文件，则表示从老的工程升级到新工程，则自动采用注册表中的配置
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        private static void LoadProjectTypicalInfo(ProjectEntity project, string fileName)
        {
            ProjectTypicalManager projectTypicalManager = new ProjectTypicalManager();


            // A failed open is only logged, and the project keeps its current material index
            // settings.
            if (!projectTypicalManager.Open(fileName, true))
            {
                PopMessage.WriteLog("打开" + fileName + "典造信息文件败！原因：老工程第一次加载，不影响使用！");
            }
            else
            {
                project.MaterialIndexRule = projectTypicalManager.MaterialIndexRule;
                project.MaterialIndexType = projectTypicalManager.MaterialIndexType;
                // The loaded index type is pointed back at this project.
                project.MaterialIndexType.Project = project;
            }
        }

        /// <summary>
        /// 加载工程和典造库关联信息，包括建筑安装单位划分比例
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        private static void LoadProjectConnectionTypicalLib(ProjectEntity project, string fileName)
        {
            // TypicalDataManager receives the project and fills it during Load. A failed load is
            // logged, and any exception is swallowed without a log entry.
            try
            {
                TypicalDataManager typicalDataManager = new TypicalDataManager(project);
                if (!typicalDataManager.Load(fileName, true))
                {
                    PopMessage.WriteLog("打开" + fileName + "典造库关联字典失败!如果是老工程，可忽略此信息！");
                    return;
                }
            }
            catch (Exception) { }
        }


        public static bool SaveProject(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                #region 打开锁定不可写

                // Anything other than READ_WRITE is refused before the file is touched. The popup
                // is suppressed during auto-save, and the result is false either way.
                if (project.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE)
                {
                    if (!IsAutoSave)
                    {
                        PopMessage.PopupMessage("工程处于编辑限制状态，不能保存工程【" + fileName + "】！");
                    }
                    return false;
                }

                #endregion

                #region 调整系数模板变量移到配置文件中
                // When the existing archive holds an entry ending in 系数调整模板 plus the resource
                // type, that entry name is passed to ZipUtil.RebuildCompressFileEX before anything
                // is written.
                if (File.Exists(fileName))
                {
                    IList<string> paths = ZipUtil.ReadFileList(fileName, "");
                    foreach (string projectPath in paths)
                    {
                        if (projectPath.EndsWith("系数调整模板" + SystemPath.RESOURCE_FILE_TYPE))
                        {
                            List<string> zipPath = new List<string>();
                            zipPath.Add("系数调整模板" + SystemPath.RESOURCE_FILE_TYPE);
                            ZipUtil.RebuildCompressFileEX(fileName, zipPath);
                        }
                    }
                }
                #endregion

                if (bUpdateStatus)
                {
                    ProgressBarExtend.Show(true);
                }
                // Totals are recalculated before any table is written, so the saved values match
                // the current data.
                project.CalculateProject();
                // Progress rises by 5 for each step shown. Example: an EDE ration project with all
                // features on reaches 40 after the eight fixed steps, 50 after sporadic and
                // special fees, 55 after survey fees, then 60, 65, 70, 75 and 80, and finally
                // jumps to 100.
                int progress = 0;

                #region 保存数据格式

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存工程基本信息", true);
                // Each Save method catches its own exceptions, so a failed part does not stop the
                // later parts and SaveProject can still return true.
                SaveBaseInfo(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存工程量编辑", true);
                SaveQuantityTable(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存其他项目清单", true);
                SaveItemBillTable(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存组合件", true);
                SaveCombinationQuantityTable(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存取费表", true);
                SaveCollectFeeTable(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存其他费用表", true);
                SaveOtherFeeTable(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存其他费用表", true);
                SaveTotalFeeTenderTable(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存招投标总算表", true);
                SaveTotalFeeTable(project, fileName, bUpdateStatus);

                if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION || project.IsBillRushRepair()))
                {
                    if (GlobalVariables.GetFeatures(DefineEnum.Features.SporadicItem))
                    {
                        if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存零星项目", true);
                        // The sporadic, survey and special-fee saves have no try of their own;
                        // their exceptions reach the outer catch and skip every later step.
                        SaveSporadicItemTable(project, fileName, bUpdateStatus);
                    }
                    if (GlobalVariables.GetFeatures(DefineEnum.Features.SpecialFee))
                    {
                        if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存特殊费用", true);
                        SaveSpecialFeeTable(project, fileName, bUpdateStatus);
                    }
                }

                if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(DefineEnum.Features.SurveyFee))
                {
                    if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存勘察费计算表", true);
                    SaveSurveyFeeTable(project, fileName, bUpdateStatus);
                }

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存勘察设计费", true);
                SaveDesignFeeTable(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存工程报表", true);
                SaveBudgetTable(project, fileName, bUpdateStatus);
                // Report calculation is saved without a progress step of its own.
                SaveReportCalculate(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存工程配置", true);
                SaveProjectConfigFile(project, fileName, bUpdateStatus);

                if (bUpdateStatus) ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存典造信息", true);
                SaveProjectTypicalInfo(project, fileName, bUpdateStatus);
                // The typical-library dictionary is saved only on interactive saves, so auto-save
                // never writes it.
                if (bUpdateStatus)
                {
                    ProgressBarExtend.UpdateStatus(100, progress = progress + 5, "保存典造库字典", true);
                    SaveProjectConnectionTypicalLib(project, fileName, bUpdateStatus);
                    ProgressBarExtend.UpdateStatus(100, 100, "保存完成", true);
                    ProgressBarExtend.Hide();
                }
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存工程" + fileName + "成功！");
                    // The backup copy runs on a new thread after the success popup, so SaveProject
                    // returns before the copy finishes.
                    System.Threading.Thread backupThread = (new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(BackupThreadHandle)));
                    backupThread.Start( fileName);

                }
                return true;
                #endregion
            }
            catch (Exception ex)
            {
                // On an interactive failure the user is offered today's backup as a replacement;
                // auto-save failures are only logged.
                if (bUpdateStatus)
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage("保存工程" + fileName + "失败！");
                    AutoRecoverProject(fileName);
                }
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        public static void BackupThreadHandle(object o)
        {
            // An empty path skips the backup.
            string compreessFile = o as string;
            if (!"".Equals(compreessFile))
            {
                //自动备份用户工程
                AutoSaveGoodProject(compreessFile);
            }
        }
        /// <summary>
        /// 获取本次保存工程备份工程路径
        /// </summary>
        /// <param name="compressFileName"></param>
        /// <returns></returns>
        public static string GetGoodProjectPath(string compressFileName)
        {
            // Backups go in a FileBackup folder beside the application, created if missing, even
            // when this is called only to look for one. The name is today's date in yyyyMMdd form
            // followed by the project's file name, so there is one backup per file name per day
            // and a later save the same day overwrites it.
            DateTime dtNow = DateTime.Now;
            string currentPath = SystemPath.ApplicationPath + @"\FileBackup\";
            if (!Directory.Exists(currentPath))
            {
                Directory.CreateDirectory(currentPath);
            }
            string goodFileName = currentPath + dtNow.ToString("yyyyMMdd") + Path.GetFileName(compressFileName);
            return goodFileName;
        }
        /// <summary>
        /// 自动备份好的工程
        /// </summary>
        /// <param name="compressFileName"></param>
        public static void AutoSaveGoodProject(string compressFileName)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                string goodFileName = GetGoodProjectPath(compressFileName);
                // An existing backup for today is made writable and deleted first, because
                // File.Copy without overwrite throws when the target exists.
                if (File.Exists(compressFileName))
                {
                    if (File.Exists(goodFileName))
                    {
                        File.SetAttributes(goodFileName, FileAttributes.Normal);
                        File.Delete(goodFileName);
                    }
                    File.Copy(compressFileName, goodFileName);
                }
                //备份文件保存以上一个版本，删除多余备份文件
                DirectoryInfo theFolder = new DirectoryInfo(Path.GetDirectoryName(goodFileName));
                // Every file in the backup folder ending with this file name whose name does not
                // start with today's prefix is deleted, so only today's copy remains. Example:
                // backups named with yesterday's and today's prefix before a.ede leave only
                // today's.
                FileInfo[] goodFiles = theFolder.GetFiles("*" + Path.GetFileName(compressFileName));
                foreach (FileInfo goodFileItem in goodFiles)
                {
                    //判断是否是多余的，删除掉多余的备份文件
                    if (File.Exists(goodFileItem.FullName))
                    {
                        if (!goodFileItem.Name.StartsWith(dtNow.ToString("yyyyMMdd")))
                        {
                            File.SetAttributes(goodFileItem.FullName, FileAttributes.Normal);
                            File.Delete(goodFileItem.FullName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        public static void AutoRecoverProject(string compressFileName)
        {
            string goodFileName = GetGoodProjectPath(compressFileName);

            // Recovery needs today's backup and the user's confirmation. The current file is
            // deleted and the backup moved into its place, so the backup is used up; when the
            // project file itself is missing, nothing happens.
            if (File.Exists(goodFileName))
            {
                if (DialogResult.OK == MessageBoxExtend.Show("是否恢复到上一个版本备份的工程？", "提示", false))
                {
                    if (File.Exists(compressFileName))
                    {
                        File.Delete(compressFileName);
                        File.Move(goodFileName, compressFileName);
                    }
                }
            }
        }
        /// <summary>
        /// 自动保存工程（调用保存工程函数）
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        public static void AutoSaveProject(ProjectEntity project, string fileName)
        {
            // bUpdateStatus false means no progress bar, no failure popups, no backup and no
            // recovery offer. IsAutoSave additionally silences the edit-lock popup, and it is
            // reset afterwards because SaveProject catches its own exceptions.
            IsAutoSave = true;
            SaveProject(project, fileName, false);
            IsAutoSave = false;
        }

        /// <summary>
        /// 保存工程文件
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        public static void SaveBaseInfo(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                // Writes the base info entry into the archive; like every Save method here, a
                // failure pops up only when bUpdateStatus is true, while exceptions are always
                // logged.
                BaseInfoEntityManager baseManager = new BaseInfoEntityManager(project);
                if (!baseManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存工程" + fileName + "基本信息文件失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存工程" + fileName + "基本信息文件异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 保存工程权限文件
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        public static void SaveAuthority(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                // Writes through SaveAuthority instead of Save. SaveProject never calls this, so
                // authority changes are saved only when a caller invokes it directly.
                BaseInfoEntityManager baseManager = new BaseInfoEntityManager(project);
                if (!baseManager.SaveAuthority(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存工程" + fileName + "基本信息文件失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存工程" + fileName + "基本信息文件异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 保存其他项清单
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        public static void SaveItemBillTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                // A fresh manager with IsItemBill set and the item bill table as the root's only
                // child, the layout LoadItemBillTable reads back as child 0.
                QuantityEntityManager quantityManager = new QuantityEntityManager(project);
                quantityManager.IsItemBill = true;
                quantityManager.RootCatalogEntity.AddChild(project.ItemBillTable, -1);
                if (!quantityManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "其他项目清单失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "其他项目清单异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 保存工程量编辑表
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        public static void SaveQuantityTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                // The order of AddChild calls is the child order LoadQuantityTable reads by index;
                // changing one without the other swaps tables on the next open.
                QuantityEntityManager quantityManager = new QuantityEntityManager(project);
                if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
                {
                    quantityManager.RootCatalogEntity.AddChild(project.BuildQuantityTable, -1);
                    quantityManager.RootCatalogEntity.AddChild(project.InstallQuantityTable, -1);
                    quantityManager.RootCatalogEntity.AddChild(project.BackoutQuantityTable, -1);
                }
                else if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
                {
                    if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                    {
                        switch (project.BaseInfo.ProjectPropertyInfo.SubProjectType)
                        {
                            case DefineEnum.SubProjectType.SUBSTATION:
                            case DefineEnum.SubProjectType.COMMUNICATION:
                                quantityManager.RootCatalogEntity.AddChild(project.BuildQuantityTable, -1);
                                quantityManager.RootCatalogEntity.AddChild(project.InstallQuantityTable, -1);
                                quantityManager.RootCatalogEntity.AddChild(project.BackoutQuantityTable, -1);
                                break;
                            case DefineEnum.SubProjectType.CABLES:
                                quantityManager.RootCatalogEntity.AddChild(project.CablesQuantityTable, -1);
                                quantityManager.RootCatalogEntity.AddChild(project.BackoutQuantityTable, -1);
                                break;
                            case DefineEnum.SubProjectType.OVERHEADLINES:
                                quantityManager.RootCatalogEntity.AddChild(project.OverheadLinesQuantityTable, -1);
                                quantityManager.RootCatalogEntity.AddChild(project.BackoutQuantityTable, -1);
                                break;
                        }
                    }
                    else if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                    {
                        quantityManager.RootCatalogEntity.AddChild(project.MainQuantityTable, -1);
                    }
                }
                if (!quantityManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "工程量失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "工程量异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        public static void SaveCombinationQuantityTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {

            try
            {
                QuantityEntityManager quantityManager = new QuantityEntityManager(project);
                //取预置的组合件
                List<QuantityBaseEntity> combinationList = quantityManager.CombinationList;//有历史的
                foreach (QuantityBaseEntity tempQuantity in project.CombinationQuantityTable.GetEnumerator())//增加编制中增加的
                {
                    if (tempQuantity.TypeID == DefineEnum.QuantityType.COMBINATION)
                    {
                        combinationList.Add(tempQuantity);
                    }
                }

                if (!quantityManager.SaveCombination(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "组合件失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "组合件异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 保存取费表模板
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        public static void SaveCollectFeeTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            // One archive entry is written per collect-fee table, with the dictionary key saved as
            // FeeTableId so LoadCollectFeeTable can key it the same way. On an interactive failure
            // the loop stops and later tables are not saved; during auto-save it continues.
            // Exceptions are caught per table.
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> temp in project.CollectFeeTable)
            {
                try
                {
                    FeeEntityManager feeManager = new FeeEntityManager();
                    feeManager.FeeEntity = temp.Value.FeeEntity;
                    feeManager.FeeTableName = temp.Value.Name;
                    feeManager.FileName = temp.Value.FileName;
                    feeManager.FeeTableId = temp.Key;
                    feeManager.IsContainsDiff = temp.Value.IsContainsDiff;
                    if (!feeManager.Save(fileName, true) && bUpdateStatus)
                    {
                        PopMessage.PopupMessage("保存" + fileName + feeManager.FeeTableName + "失败！");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    if (bUpdateStatus)
                    {
                        PopMessage.PopupMessage("保存" + fileName + "取费表异常！");
                    }
                    PopMessage.WriteLog(ex);
                }
            }
        }

        public static void SaveOtherFeeTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                FeeEntityManager feeManager = new FeeEntityManager();
                // OtherFeeTable is read without a null check; an exception here is caught below
                // and logged.
                feeManager.FeeEntity = project.OtherFeeTable.FeeEntity;
                feeManager.FeeTableName = project.OtherFeeTable.Name;
                feeManager.FileName = project.OtherFeeTable.FileName;
                if (!feeManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "其他费用失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "其他费用表异常！");
                }

                PopMessage.WriteLog(ex);
            }
        }

        private static void SaveSporadicItemTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            // Missing tables are skipped rather than written, so a project without this table
            // saves no entry for it.
            if ((project.SporadicItemTable == null) || (project.SporadicItemTable.FeeEntity == null))
                return;

            FeeEntityManager feeManager = new FeeEntityManager();
            feeManager.FeeEntity = project.SporadicItemTable.FeeEntity;
            feeManager.FeeTableName = project.SporadicItemTable.Name;
            feeManager.FileName = project.SporadicItemTable.FileName;
            if (!feeManager.Save(fileName, true))
            {
                if (bUpdateStatus)
                    PopMessage.PopupMessage("保存" + fileName + "零星项目失败！");
            }
        }

        private static void SaveSurveyFeeTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            // Same pattern as the sporadic table, for the survey fee table.
            if ((project.SurveyFeeTable == null) || (project.SurveyFeeTable.FeeEntity == null))
                return;

            FeeEntityManager feeManager = new FeeEntityManager();
            feeManager.FeeEntity = project.SurveyFeeTable.FeeEntity;
            feeManager.FeeTableName = project.SurveyFeeTable.Name;
            feeManager.FileName = project.SurveyFeeTable.FileName;
            if (!feeManager.Save(fileName, true))
            {
                if (bUpdateStatus)
                    PopMessage.PopupMessage("保存" + fileName + "勘察费计算表失败！");
            }
        }

        private static void SaveSpecialFeeTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            // Same pattern, for the special fee table.
            if ((project.SpecialFeeTable == null) || (project.SpecialFeeTable.FeeEntity == null))
                return;

            FeeEntityManager feeManager = new FeeEntityManager();
            feeManager.FeeEntity = project.SpecialFeeTable.FeeEntity;
            feeManager.FeeTableName = project.SpecialFeeTable.Name;
            feeManager.FileName = project.SpecialFeeTable.FileName;
            if (!feeManager.Save(fileName, true))
            {
                if (bUpdateStatus)
                    PopMessage.PopupMessage("保存" + fileName + "零星项目失败！");
            }
        }

        private static void SaveTotalFeeTenderTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            // Skipped for IMPMAIN, matching LoadTotalFeeTenderTable, which never loads the tender
            // table for that type.
            if (DefineEnum.SoftType.PROJECT_IMPMAIN == project.BaseInfo.SoftType)
            {
                return;
            }

            try
            {
                FeeEntityManager feeManager = new FeeEntityManager();
                feeManager.FeeEntity = project.TotalFeeTrenderTable.FeeEntity;
                feeManager.FeeTableName = project.TotalFeeTrenderTable.Name;
                feeManager.FileName = project.TotalFeeTrenderTable.FileName;
                if (!feeManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "招投标总算表失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "招投标总算表异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        private static void SaveDesignFeeTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            // Only IMPMAIN writes these entries, under the same names LoadDesignFeeTable opens.
            if (!(project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN))
            {
                return;
            }

            string specialityType = CommonFunctions.GetProjectSubSoftType(project.BaseInfo.ProjectPropertyInfo.ProjectType);
            if (specialityType == null || specialityType == string.Empty)
                return;

            try
            {
                SurveyDesignEntityManager feeManager = new SurveyDesignEntityManager();
                feeManager.FeeEntity = project.DesignFee4ImpMain;
                feeManager.Name = specialityType + "设计费";
                if (!feeManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "设计费失败！");
                }
                // The survey fee is written even when the design fee write failed.
                feeManager.Name = "勘察费";
                feeManager.FeeEntity = project.SurveyFee4ImpMain;
                if (!feeManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "勘察费失败！");
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "勘察设计费异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        public static void SaveTotalFeeTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                FeeEntityManager feeManager = new FeeEntityManager();
                // TotalFeeTable is read without a null check; an exception is caught below.
                feeManager.FeeEntity = project.TotalFeeTable.FeeEntity;
                feeManager.FeeTableName = project.TotalFeeTable.Name;
                feeManager.FileName = project.TotalFeeTable.FileName;
                if (!feeManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "总算表失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "总算表异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 保存报表
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        private static void SaveBudgetTable(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            // The report source is the file the project was loaded from, falling back to the
            // template path set in OpenProject. When neither exists, an interactive save stops
            // here, while auto-save carries on with the missing path.
            string tempProjectPath = project.BaseInfo.TempFilePath;
            if (!File.Exists(tempProjectPath))
                tempProjectPath = project.BaseInfo.ProjectModelPath;

            if (!File.Exists(tempProjectPath) && bUpdateStatus)
            {
                PopMessage.PopupMessage("保存工程" + fileName + "工程报表文件失败！");
                return;
            }
            try
            {
                if (!project.ReportRoot.Save(fileName, tempProjectPath, false) && bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存工程" + fileName + "工程报表文件失败！");
                    return;
                }
                // Bill-mode settlement projects also save settlement reports; a failure here shows
                // a popup even during auto-save.
                if (project.BaseInfo.IsSettlement && (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL))
                {
                    if (!project.ReportRoot.SaveSettlement(fileName, tempProjectPath, false))
                    {
                        PopMessage.PopupMessage("保存工程" + fileName + "工程报表文件失败！");
                        return;
                    }
                }

                // Streams read by LoadBudgetTable are written back by key through the report
                // manager; non-stream values, or a report root of another type, are skipped.
                foreach (string key in project.ReportDataFile.Keys)
                {
                    MemoryStream stream = project.ReportDataFile[key] as MemoryStream;
                    ReportDataManager reportDataManager = project.ReportRoot as ReportDataManager;
                    if (stream != null && reportDataManager != null)
                    {
                        reportDataManager.SaveRushRepairBill(stream, key);
                    }
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存工程" + fileName + "工程报表文件异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 保存报表计算
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        private static void SaveReportCalculate(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            // Report calculation is saved only for EDE projects.
            if (!(project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE))
                return;
            try
            {
                ReportCalculateManager reportCalculateManager = new ReportCalculateManager(project);
                if (!reportCalculateManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "报表计算失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "报表计算异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        private static void SaveProjectConfigFile(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                ProjectConfigFileManager configManager = new ProjectConfigFileManager();
                // Both column lists and frozen indexes are written back from the project as they
                // are, the same fields LoadProjectConfigFile fills.
                configManager.BillCombinationNodeList = project.CombinationColumnFoumatList;
                configManager.BillCombinationFrozenIndex = project.CombinationColumnFrozenIndex;
                configManager.BillQuantityEditNodeList = project.QuantityEditColumnFoumatList;
                configManager.BillQuantityEditFrozenIndex = project.QuantityEditColumnFrozenIndex;
                configManager.CodeFillType = project.CodeFillType;
                if (!configManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "配置文件失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "配置文件异常！");
                }
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 保存工程典造指标相关数据
        /// </summary>
        /// <param name="project"></param>
        /// <param name="fileName"></param>
        private static void SaveProjectTypicalInfo(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                ProjectTypicalManager projectTypicalManager = new ProjectTypicalManager();


                // The material index type is reinitialised before it is copied into the manager,
                // so the saved data reflects the project's current state.
                project.ReInitMaterialIndexType();

                projectTypicalManager.MaterialIndexRule = project.MaterialIndexRule;
                projectTypicalManager.MaterialIndexType = project.MaterialIndexType;

                if (!projectTypicalManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.PopupMessage("保存" + fileName + "典造信息文件失败！");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "典造信息文件失败！");
                }
                PopMessage.WriteLog(ex);
            }
        }
        private static void SaveProjectConnectionTypicalLib(ProjectEntity project, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                TypicalDataManager typicalDataManager = new TypicalDataManager(project);
                // A failed save is only logged, and only on interactive saves.
                if (!typicalDataManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                        PopMessage.WriteLog("保存典造库关联字典失败，不影响使用");
                }
            }
            catch (Exception ex)
            {
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "典造字典数据文件失败！");
                }
                PopMessage.WriteLog(ex);
            }
        }
        /// <summary>
        /// 工程量存储现在组合单价目录下
        /// </summary>
        /// <param name="project"></param>
        private static void TranQuantityToCombination(ProjectEntity project)
        {
            // The three quantity tables are flattened into one list, and the combination nodes
            // under child 0 of CombinationQuantityTable are indexed by StorageGuid. A repeated
            // StorageGuid makes Dictionary.Add throw, which reaches LoadProject's catch.
            List<QuantityBaseEntity> tempList = project.BuildQuantityTable.GetEnumerator();
            tempList.AddRange(project.InstallQuantityTable.GetEnumerator());
            tempList.AddRange(project.BackoutQuantityTable.GetEnumerator());
            Dictionary<string, QuantityBaseEntity> combinationDic = new Dictionary<string, QuantityBaseEntity>();
            QuantityBaseEntity combinationTemp;
            foreach (QuantityBaseEntity quantity in project.CombinationQuantityTable.Children[0].GetEnumerator())
            {
                combinationTemp = quantity;
                combinationDic.Add(combinationTemp.StorageGuid, combinationTemp);
            }
            foreach (QuantityBaseEntity quantity in tempList)
            {
                combinationTemp = quantity;
                // A quantity whose CombinationID matches a StorageGuid becomes a child of that
                // combination and records it as CombinationParent. Example: ID g1 with a
                // combination g1 is linked; ID g2 with no such combination stays unlinked.
                if (combinationTemp.CombinationID != null)
                {
                    if (combinationDic.ContainsKey(combinationTemp.CombinationID))
                    {
                        combinationDic[combinationTemp.CombinationID].Children.Add(combinationTemp);
                        combinationTemp.CombinationParent = combinationDic[combinationTemp.CombinationID];
                    }
                }
                //处理标前循环中那一层没有对应组合单价，这里单独添加进来
                if (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                {
                    if (combinationTemp.TypeID == DefineEnum.QuantityType.BILL || (combinationTemp.TypeID == DefineEnum.QuantityType.SINGLEFEE && combinationTemp.Parent.TypeID != DefineEnum.QuantityType.BILL))
                    {
                        if (combinationTemp.CombinationParent == null)
                        {
                            combinationTemp.CombinationCatalogParent = project.CombinationQuantityTable.Children[1];
                        }
                    }
                }
                else if(project.BaseInfo.ProjectMode== DefineEnum.ProjectMode.RATION)
                {
                    //解决新模式设备购置目录下添加定额时，组合单价为空的情况
                    if(combinationTemp.Parent.TypeID== DefineEnum.QuantityType.EQUIPMENT && combinationTemp.CombinationParent == null)
                    {
                        combinationTemp.CombinationCatalogParent = project.CombinationQuantityTable.Children[1];
                    }
                }
            }
        }

        /// <summary>
        /// 给取费表的当前目录设置费用表Id
        /// </summary>
        /// <param name="project"></param>
        public static void SetCatalogFeeID(ProjectEntity project)
        {
            FeeTableTemplate<CollectFeeEntity> feeEntity;
            // Each non-tender collect-fee table's key is given to the quantity table of its
            // speciality, in dictionary order. EDE projects skip the backout table. Callers run
            // this after LoadProject, since it needs both CollectFeeTable and the quantity tables
            // loaded.
            foreach (string key in project.CollectFeeTable.Keys)
            {
                feeEntity = project.CollectFeeTable[key];
                if (feeEntity.Type == DefineEnum.SpecialityType.BUILD && feeEntity.TenderType != DefineEnum.TenderType.TENDER_TYPE)
                {
                    project.BuildQuantityTable.SetCatalogFeeID(key);
                }
                else if (feeEntity.Type == DefineEnum.SpecialityType.INSTALL && feeEntity.TenderType != DefineEnum.TenderType.TENDER_TYPE)
                {
                    project.InstallQuantityTable.SetCatalogFeeID(key);
                }
                else if (feeEntity.Type == DefineEnum.SpecialityType.BACKOUT && feeEntity.TenderType != DefineEnum.TenderType.TENDER_TYPE)
                {
                    if (project.BaseInfo.SoftType != DefineEnum.SoftType.PROJECT_EDE)
                    {
                        project.BackoutQuantityTable.SetCatalogFeeID(key);
                    }
                }
                else if (feeEntity.Type == DefineEnum.SpecialityType.OVERHEADLINES && feeEntity.TenderType != DefineEnum.TenderType.TENDER_TYPE)
                {
                    project.OverheadLinesQuantityTable.SetCatalogFeeID(key);
                }
                else if (feeEntity.Type == DefineEnum.SpecialityType.CABLES && feeEntity.TenderType != DefineEnum.TenderType.TENDER_TYPE)
                {
                    project.CablesQuantityTable.SetCatalogFeeID(key);
                }
                else if (feeEntity.Type == DefineEnum.SpecialityType.MAIN && feeEntity.TenderType != DefineEnum.TenderType.TENDER_TYPE)
                {
                    project.MainQuantityTable.SetCatalogFeeID(key);
                }
            }
        }
    }
}
