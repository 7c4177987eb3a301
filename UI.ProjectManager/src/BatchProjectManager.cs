/*
 * Keeps a process-wide static registry of open batch projects plus the active one, and moves a
 * batch project between memory and its project file, an archive whose entry list is read with
 * ZipUtil. Saving runs six section writers in a fixed order: base info, collect fee tables, other
 * fee table, total table, adjust rates, then relation library. Each writer returns an error
 * string, and these are concatenated so that any non-empty piece marks the whole save as failed.
 * Loading goes through LoadProject, which reads base info first so the stored software version can
 * be checked before the remaining sections are read. Once the relation library is open,
 * UpdateMaterialRelationQuantity uses GetMaterial to link each sub-project's top-level quantities
 * to library materials. OpenBatchProject looks in the registry by file path first and returns a
 * known project instead of reading the file again.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel ; 
using Base.BaseData ; 
using Model.FeeTableModel;
using Data.DataAccess;
using System.IO;
using Model.ResourceModel;
using Base.BaseSetting;
using Base.CustomControls;
namespace UI.ProjectManager
{
    public class BatchProjectManager
    {
        /// <summary>
        /// Backing field shared by every caller in the process. OpenBatchProject and
        /// CreatBatchProject set it, and RemoveBatchProject sets it back to null once the registry
        /// becomes empty.
        /// </summary>
        static private BatchProject m_activeBatchProject;
        //当前激活的批次工程
        static public BatchProject ActiveBatchProject
        {
            get { return BatchProjectManager.m_activeBatchProject; }
            set { BatchProjectManager.m_activeBatchProject = value; }
        }
        /// <summary>
        /// Registry searched by FindBatchProject, which compares file paths. It starts empty and
        /// only shrinks here, through Clear and RemoveBatchProject.
        /// </summary>
        static	private  List<BatchProject> m_batchProjectList = new List<BatchProject>();

        //打开的批次工程列表
        static public List<BatchProject> BatchProjectList
        {
            get { return m_batchProjectList; }
            // The setter swaps in a whole new list object. The lookups read m_batchProjectList
            // directly, so all callers see the replacement immediately.
            set { m_batchProjectList = value; }
        }



        /// <summary>
        /// 保存批次工程
        /// </summary>
        static public bool SaveBatchProject(Model.ProjectModel.BatchProject batchProject, string fileName, bool bUpdateStatus = true)
        {
            try
            {
                // bUpdateStatus controls whether the progress bar and the final popups are shown.
                if (bUpdateStatus)
                    ProgressBarExtend.Show(true);
                String strErrMsg = "";
                // nPos grows by 10 before each of the six steps, reaching 10, 20, 30, 40, 50 and
                // 60 out of 100. The bar is then hidden rather than being driven to 100.
                int nPos = 0;
                if (bUpdateStatus)
                    ProgressBarExtend.UpdateStatus(100, nPos += 10, "保存批次文件基本信息", true);
                // With bUpdateStatus false, a failed base-info or collect-fee save returns an
                // empty string, because those writers only fill in the message when the flag is
                // true.
                strErrMsg += SaveBatchProjectBaseInfo(batchProject, fileName, bUpdateStatus);
                if (bUpdateStatus)
                    ProgressBarExtend.UpdateStatus(100, nPos += 10, "保存批次文件取费表", true);
                strErrMsg += SaveBatchCollectFeeTable(batchProject, fileName, bUpdateStatus); 
                if (bUpdateStatus)
                    ProgressBarExtend.UpdateStatus(100, nPos += 10, "保存批次文件其他费用表", true);
                // The other-fee, total and relation writers are passed true here, so their own
                // failure popups and messages appear whatever bUpdateStatus is.
                strErrMsg += SaveBatchOtherFeeTable(batchProject, fileName, true);
                if (bUpdateStatus)
                    ProgressBarExtend.UpdateStatus(100, nPos += 10, "保存批次文件总算表", true);
                strErrMsg += SaveBatchTotalFeeTable(batchProject, fileName, true);

                if (bUpdateStatus)
                    ProgressBarExtend.UpdateStatus(100, nPos += 10, "保存批次文件价差调整系数", true);
                strErrMsg += SaveBatchAdjustRate(batchProject, fileName);
                if (bUpdateStatus)
                    ProgressBarExtend.UpdateStatus(100, nPos += 10, "保存批次文件关联关系库", true);
                strErrMsg += SaveBatchProjectRelationManager(batchProject, fileName, true);

                // The section writers have already shown their specific text, so one generic
                // message replaces the concatenated pieces for the log and the popup.
                if (strErrMsg != "")
                {
                    if (bUpdateStatus)
                        ProgressBarExtend.Hide();
                    strErrMsg = "保存批次工程文件" + fileName + "失败！";
                    PopMessage.WriteLog(strErrMsg);
                    PopMessage.PopupMessage(strErrMsg);
                    return false;
                }
                else
                {
                    // A successful save is only announced when status updates are on. With
                    // bUpdateStatus false, a success just returns true silently.
                    if (bUpdateStatus)
                    {
                        PopMessage.PopupMessage("保存批次工程文件" + fileName + "成功！");
                        ProgressBarExtend.Hide();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // An exception thrown between the steps skips every remaining section. It is
                // always logged, but the popup and the bar are only handled when the flag is on.
                if (bUpdateStatus)
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage("保存批次工程文件" + fileName + "失败！");
                }
                PopMessage.WriteLog(e);
                return false;
            }

        }
        /// <summary>
        /// 打开批次工程
        /// </summary>
        static public BatchProject OpenBatchProject(String filePath)
        {
            // On a registry hit, the existing instance is returned as it is: the file is not read,
            // and ActiveBatchProject is left unchanged.
            if (ExistBatchProject(filePath))
            {
                BatchProject project = FindBatchProject(filePath);
                return project;
            }
            else
            {
                //创建批次文件对象
                BatchProject newBatchProject = new BatchProject();
                // Marks the project as opened from a file, the opposite of what CreatBatchProject
                // sets.
                newBatchProject.IsEdit = false;
                // FilePath must be set before LoadProject runs, because LoadProject copies it into
                // BatchTempFilePath.
                newBatchProject.CreateInfo.FilePath = CommonFunctions.FormatPath(filePath);
                newBatchProject.CreateInfo.SoftType = DefineEnum.SoftType.PROJECT_EDE;
                try
                {
                    //直接加载文件内容到批次工程
                    String strErrMsg = LoadProject(newBatchProject, filePath, false);

                    // When the file's version is newer, LoadProject returns its message without
                    // showing it, so this popup is the one the user sees in that case.
                    if (strErrMsg != "")
                    {
                        PopMessage.PopupMessage(strErrMsg);
                        return null;
                    }

                    // The version read from the file was only needed for the check inside
                    // LoadProject. From this point the project carries the running software's
                    // version.
                    newBatchProject.CreateInfo.SoftVersion = SystemPathConfig.SoftVersion;
                    ActiveBatchProject = newBatchProject;
                    System.GC.Collect();
                    return newBatchProject;
                }
                catch (Exception e)
                {
                    PopMessage.PopupMessage("打开批次文件失败！");
                    PopMessage.WriteLog(e);
                    return null;
                }
            }
        }
        /// <summary>
        /// 新建批次工程
        /// </summary>
        static public void CreatBatchProject(BatchProject batchProject)
        {
            try
            {
                // A new project is filled from the template at BatchProjectModelPath rather than
                // from FilePath, and it is flagged as editable.
                batchProject.IsEdit = true;
                // The error text returned by LoadProject is not checked here. Sections that fail
                // have already shown their own messages inside the load.
                LoadProject(batchProject, batchProject.CreateInfo.BatchProjectModelPath, true);
                // The project becomes active even when LoadProject reported errors. Only an
                // exception skips this assignment.
                ActiveBatchProject = batchProject;
            }
            catch (Exception e)
            {
                PopMessage.PopupMessage("创建工程失败！");
                PopMessage.WriteLog(e);
            }
        }
        /// <summary>
        /// 加载批次工程
        /// </summary>
        static private String LoadProject(BatchProject batchProject, String fileName, bool bCreate)
        {
            try
            {
                // The temp path is taken from FilePath, not from fileName. When a project is being
                // created, fileName is the template path, so the temp path still follows the
                // target file.
                batchProject.CreateInfo.BatchTempFilePath = CommonFunctions.FormatPath(batchProject.CreateInfo.FilePath);
                String strErrMsg = "";
                // Base info must be read first, because it fills CreateInfo.SoftVersion, which the
                // next check needs.
                strErrMsg += LoadBatchProjectBaseInfo(batchProject, fileName, bCreate);
                // A positive result means the file was written by a newer version than the running
                // one. Loading then stops before any fee table is read, and any base-info error
                // text collected so far is not returned.
                if (CommonFunctions.CompareVersion(batchProject.CreateInfo.SoftVersion, SystemPathConfig.SoftVersion) > 0)
                {
                    return "软件版本低于工程版本，请升级软件后再打开批次工程文件！";
                }
                // Each loader returns "" on success. Because the results are concatenated, a
                // single non-empty piece makes the whole load fail.
                strErrMsg += LoadBatchCollectFeeTable(batchProject, fileName);
                strErrMsg += LoadBatchOtherFeeTable(batchProject, fileName);
                strErrMsg += LoadBatchTotalFeeTable(batchProject, fileName);
                //价差调整系数
                strErrMsg += LoadBatchAdjustRate(batchProject, fileName);
                //关联关系库
                strErrMsg += LoadBatchProjectRelationManager(batchProject, fileName);

                // The detailed per-section messages are replaced by one generic message, which is
                // logged, shown and returned to the caller.
                if (strErrMsg != "")
                {
                    strErrMsg = "打开批次工程" + fileName + "失败！";
                    PopMessage.WriteLog(strErrMsg);
                    PopMessage.PopupMessage(strErrMsg);
                }
                return strErrMsg;
            }
            catch (Exception e)
            {
                // An exception shows the same generic message and also returns it, so
                // OpenBatchProject sees a non-empty string and returns null.
                PopMessage.PopupMessage("打开批次工程" + fileName + "失败！");
                PopMessage.WriteLog(e);
                return "打开批次工程" + fileName + "失败！";
            }
        }
        /// <summary>
        /// 加载批次工程价差调整系数
        /// </summary>
        static public String LoadBatchAdjustRate(BatchProject batchProject, String fileName)
        {
            String errStr = "";
            AdjustRateTemplateManager adjustRateManager = new AdjustRateTemplateManager();
            // Reads the archive entry under the fixed template name that SaveBatchAdjustRate
            // writes. Only RateAdjustType is copied into the project.
            if (adjustRateManager.Open(fileName, "系数调整模板", true))
            {
                batchProject.RateAdjustType = adjustRateManager.RateAdjustType;

            }
            else
            {
                errStr = "打开" + fileName + "系数调整模板失败！";
                PopMessage.WriteLog(errStr);
                PopMessage.PopupMessage(errStr);
            }
            return errStr;
        }
        /// <summary>
        /// 保存批次工程价差调整系数
        /// </summary>
        static public String SaveBatchAdjustRate(BatchProject batchProject, String fileName)
        {
            string errStr = "";
            AdjustRateTemplateManager templateManager =new AdjustRateTemplateManager ();
            // This name has to match the name LoadBatchAdjustRate opens, or a saved file will fail
            // to load its adjust rates.
            templateManager.Name = "系数调整模板";
            templateManager.RateAdjustType = batchProject.RateAdjustType;
            if (!templateManager.Save(fileName, true))
            {
                errStr = "保存" + fileName + "价差调整系数失败！";
                PopMessage.PopupMessage(errStr);
                PopMessage.WriteLog(errStr);
            }
            return errStr;
        }
        /// <summary>
        /// 加载批次总算表
        /// </summary>
        static private String LoadBatchTotalFeeTable(BatchProject batchProject, String fileName)
        {
            String errStr = "";
            FeeEntityManager feeEntityManager = new FeeEntityManager();

            // Lists the archive entries of the total-fee file type. Only the first one is opened,
            // and having none counts as a failure.
            List<String> nameList = feeEntityManager.GetFileName(fileName, "",SystemPath.TOTAL_FEE_FILE_TYPE);
            if (nameList.Count > 0)
            {
                //打开取费文件
                if (false == feeEntityManager.Open(fileName, nameList[0],true))
                {
                    errStr = "打开" + fileName + "总算表模板失败！";
                    PopMessage.WriteLog(errStr);
                    PopMessage.PopupMessage(errStr);
                    return errStr;
                }
                //将此取费表数据赋给工程对象
                batchProject.TotalFeeTable = new FeeTableTemplate<TotalFeeEntity>();
                batchProject.TotalFeeTable.FeeEntity = feeEntityManager.FeeEntity as TotalFeeEntity;
                batchProject.TotalFeeTable.Name = feeEntityManager.FeeTableName;
                batchProject.TotalFeeTable.FileName = feeEntityManager.FileName;

            }
            else
            {
                errStr = "打开" + fileName + "总算表模板失败！";
                PopMessage.WriteLog(errStr);
                PopMessage.PopupMessage(errStr);
            }
            return errStr;
        }
        /// <summary>
        /// 保存批次总算表
        /// </summary>
        static private String SaveBatchTotalFeeTable(BatchProject batchProject, String fileName, bool bUpdateStatus = true)
        {
            String errStr = "";
            try
            {
                FeeEntityManager feeEntityManager = new FeeEntityManager();
                // If TotalFeeTable is null, this line throws. The exception is caught below, and
                // the method returns "" in that case.
                feeEntityManager.FeeEntity = batchProject.TotalFeeTable.FeeEntity;
                feeEntityManager.FeeTableName = batchProject.TotalFeeTable.Name;
                feeEntityManager.FileName = batchProject.TotalFeeTable.FileName;
                // With bUpdateStatus false, a failed save returns "" and so does not add to the
                // caller's error text.
                if (!feeEntityManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                    {
                        errStr = "保存" + fileName + "总算表失败！";
                        PopMessage.PopupMessage(errStr);
                        PopMessage.WriteLog(errStr);
                    }
                    return errStr;
                }
            }
            catch (Exception e)
            {
                // errStr is not set in this branch, so an exception is logged but returns an empty
                // string to the caller.
                if (bUpdateStatus)
                {
                    PopMessage.PopupMessage("保存" + fileName + "总算表异常！");
                }
                PopMessage.WriteLog(e);
            }
            return errStr;
        }
        /// <summary>
        /// 加载批次其他费用表
        /// </summary>
        static public String LoadBatchOtherFeeTable(BatchProject batchProject, String fileName)
        {
            String errStr = "";
            FeeEntityManager feeEntityManager = new FeeEntityManager();

            // Uses the same first-entry pattern as the total table, but selects entries of the
            // other-fee file type.
            List<String> nameList = feeEntityManager.GetFileName(fileName, "",SystemPath.OTHER_FEE_FILE_TYPE);
            if (nameList.Count > 0)
            {
                //打开取费文件
                if (false == feeEntityManager.Open(fileName, nameList[0],true))
                {
                    errStr = "打开" + fileName + "其他费用表失败！";
                    PopMessage.WriteLog(errStr);
                    PopMessage.PopupMessage(errStr);
                    return errStr;
                }
                //将此取费表数据赋给工程对象
                batchProject.OtherFeeTable = new FeeTableTemplate<OtherFeeEntity>();
                batchProject.OtherFeeTable.FeeEntity = feeEntityManager.FeeEntity as OtherFeeEntity;
                batchProject.OtherFeeTable.Name = feeEntityManager.FeeTableName;
                batchProject.OtherFeeTable.FileName = feeEntityManager.FileName;


            }
            else
            {
                errStr = "打开" + fileName + "其他费用表失败！";
                PopMessage.WriteLog(errStr);
                PopMessage.PopupMessage(errStr);
            }
            return errStr;
        }
        /// <summary>
        /// 保存批次其他费用表
        /// </summary>
        static public String SaveBatchOtherFeeTable(BatchProject batchProject, String fileName,bool bUpdateStatus = true)
        {
            String errStr = "";
            try
            {
                // Copies the table's entity, name and file name into a fresh manager, which writes
                // them into the archive.
                FeeEntityManager feeEntityManager = new FeeEntityManager();
                feeEntityManager.FeeEntity = batchProject.OtherFeeTable.FeeEntity;
                feeEntityManager.FeeTableName = batchProject.OtherFeeTable.Name;
                feeEntityManager.FileName = batchProject.OtherFeeTable.FileName;
                if (!feeEntityManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                    {
                        errStr = "保存" + fileName + "其他费用失败！";
                        PopMessage.PopupMessage(errStr);
                        PopMessage.WriteLog(errStr);
                    }
                }
            }
            catch (Exception e)
            {
                if (bUpdateStatus)
                {
                    // Unlike the total-table writer, an exception here does return error text, but
                    // only when bUpdateStatus is true.
                    errStr = "保存" + fileName + "其他费用表异常！";
                    PopMessage.PopupMessage(errStr);
                    PopMessage.WriteLog(errStr);
                }
                PopMessage.WriteLog(e);

            }
            return errStr;
        }
        /// <summary>
        /// 保存批次所有取费表
        /// </summary>
        static public String SaveBatchCollectFeeTable(BatchProject batchProject, String fileName, bool bUpdateStatus = true)
        {
            String errStr = "";
            // Each fee table in the project is saved as its own entry. The dictionary key is
            // written as FeeTableId so that LoadCollectFeeTable can use it as the key again.
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> pair in batchProject.CollectFeeTable)
            {
                try
                {
                    FeeEntityManager feeEntityManager = new FeeEntityManager();
                    feeEntityManager.FeeEntity = pair.Value.FeeEntity;
                    feeEntityManager.FeeTableName = pair.Value.Name;
                    feeEntityManager.FileName = pair.Value.FileName;
                    feeEntityManager.IsContainsDiff = pair.Value.IsContainsDiff;

                    feeEntityManager.FeeTableId = pair.Key;

                    // With bUpdateStatus true, the first failed table ends the loop and returns
                    // its message. With false, the loop goes on and errStr stays empty.
                    if (!feeEntityManager.Save(fileName, true))
                    {
                        if (bUpdateStatus)
                        {
                            errStr = "保存" + fileName + feeEntityManager.FeeTableName + "失败！";
                            PopMessage.PopupMessage(errStr);
                            PopMessage.WriteLog(errStr);
                            return errStr;
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception on one table is logged and the loop moves to the next table.
                    // errStr keeps the text of the last exception.
                    if (bUpdateStatus)
                    {
                        errStr = "保存" + fileName + "取费表异常！";
                        PopMessage.PopupMessage(errStr);
                        PopMessage.WriteLog(errStr);
                    }
                    PopMessage.WriteLog(e);
                }
            }
            return errStr;
        }

        /// <summary>
        /// 打开批次所有取费表
        /// </summary>
        static public String LoadBatchCollectFeeTable(BatchProject batchProject, String fileName) //建筑,安装
        {
            String errStr = "";

            // Makes two passes over the archive, first for build and then for install. Each pass
            // tags its tables with its own SpecialityType.
            errStr += LoadCollectFeeTable(batchProject, fileName, SystemPath.BUILD_FEE_TYPE, SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.BUILD);
            errStr += LoadCollectFeeTable(batchProject, fileName, SystemPath.INSTALL_FEE_TYPE, SystemPath.COLLECT_FEE_FILE_TYPE, DefineEnum.SpecialityType.INSTALL);

            return errStr;
        }
        /// <summary>
        /// 打开指定专业的取费表
        /// </summary>
        static private String LoadCollectFeeTable(BatchProject batchProject, String fileName, String specialityTypeFilter, String fileTypeFilter, DefineEnum.SpecialityType type)  //建筑,安装
        {
            // Every call reads the archive's full entry list again and then filters it by file
            // name.
            IList<String> fileNameList = ZipUtil.ReadFileList(fileName, "");
            foreach (String lst in fileNameList)
            {
                String tempFileName = Path.GetFileName(lst);
                // An entry is taken when its name ends in the speciality filter, then the
                // collect-fee type, then the resource extension. For example, a name ending in
                // BUILD_FEE_TYPE + COLLECT_FEE_FILE_TYPE + RESOURCE_FILE_TYPE is loaded as BUILD.
                if (tempFileName.EndsWith(specialityTypeFilter + fileTypeFilter + SystemPath.RESOURCE_FILE_TYPE))
                {
                    FeeEntityManager feeEntityManager = new FeeEntityManager();
                    // The first entry that fails to open stops this speciality and returns its
                    // message. Tables added before it stay in CollectFeeTable.
                    if (false == feeEntityManager.Open(fileName, tempFileName, true))
                    {
                        String errMsg = "打开" + fileName + "取费表模板失败！";
                        PopMessage.WriteLog(errMsg);
                        PopMessage.PopupMessage("打开" + fileName + "取费表模板失败！");
                        return errMsg;
                    }
                    //将此取费表数据赋给工程对象
                    FeeTableTemplate<Model.FeeTableModel.CollectFeeEntity> projectFeeTable = new FeeTableTemplate<Model.FeeTableModel.CollectFeeEntity>();
                    projectFeeTable.FeeEntity = feeEntityManager.FeeEntity as Model.FeeTableModel.CollectFeeEntity;
                    projectFeeTable.Name = feeEntityManager.FeeTableName;
                    projectFeeTable.FileName = feeEntityManager.FileName;
                    projectFeeTable.Type = type;
                    projectFeeTable.IsContainsDiff = feeEntityManager.IsContainsDiff;
                    // Every loaded table gets the same default tender type, whatever was stored in
                    // the file.
                    projectFeeTable.TenderType = DefineEnum.TenderType.TENDER_TYPE;//默认为限价招标
                    // Tables whose FeeTableId is null or empty are read but never added. They are
                    // simply dropped from the project.
                    if (feeEntityManager.FeeTableId != null && feeEntityManager.FeeTableId != string.Empty)
                        batchProject.CollectFeeTable.Add(feeEntityManager.FeeTableId, projectFeeTable);
                }
            }
            // Reached only when no matching entry failed to open, including the case where no
            // entry matched at all.
            return "";
        }
        /// <summary>
        /// Saves the project's base info through a manager built around the whole project. Failure
        /// text is only produced when bUpdateStatus is true.
        /// </summary>
        static public String SaveBatchProjectBaseInfo(BatchProject batchProject,String fileName, bool bUpdateStatus = true)
	    {
         	String errStr = "";
            try
            {
                BatchProjectBaseInfoManager batchBaseInfo = new BatchProjectBaseInfoManager(batchProject);
                if (!batchBaseInfo.Save(fileName, true))
                {
                    if (bUpdateStatus)
                    {
                        errStr = "保存批次工程" + fileName + "基本信息文件失败！";
                        PopMessage.PopupMessage(errStr);
                        PopMessage.WriteLog(errStr);
                    }
                }
            }
            catch (Exception e)
            {
                if (bUpdateStatus)
                {
                    errStr = "保存批次工程" + fileName + "基本信息文件异常！";
                    PopMessage.PopupMessage(errStr);
                }
                PopMessage.WriteLog(e);
            }
            return errStr;
	    }
        static public String LoadBatchProjectBaseInfo(BatchProject batchProject, String fileName, bool bCreate)
        {
            // The manager is built around the given project, so Open fills that project's fields
            // directly, including CreateInfo.
            BatchProjectBaseInfoManager batchInfoFile = new BatchProjectBaseInfoManager(batchProject);
            // A failure is only logged here, with no popup. LoadProject's generic popup is what
            // reports it to the user.
            if (false == batchInfoFile.Open(fileName, true))
            {
                String errMsg = "打开批次工程文件" + fileName + "基本信息文件失败！";
                PopMessage.WriteLog(errMsg);
                return errMsg;
            }
            return "";
        }
        /// <summary>
        /// Opens the relation library stored in the archive and treats a null result as failure.
        /// Quantities are linked only after a successful open, because that step reads
        /// RelationManager.
        /// </summary>
        static public string LoadBatchProjectRelationManager(BatchProject batchProject, string fileName)
        {
            batchProject.RelationManager = MaterialLibManager.Open(fileName, true);
            if (batchProject.RelationManager == null)
            {
                String errMsg = "打开批次工程文件" + fileName + "关联库失败！";
                PopMessage.WriteLog(errMsg);
                return errMsg;
            }
            // In LoadProject this is the last step, so ProjectList from the base info is already
            // loaded when quantities are linked.
            UpdateMaterialRelationQuantity(batchProject);
            return "";
        }

        /// <summary>
        /// 更新所有项目关联库中的原始数据与项目的原始数据匹配
        /// </summary>
        /// <param name="batchProject"></param>
        static public void UpdateMaterialRelationQuantity(BatchProject batchProject)
        {
            // Visits every sub-project and skips null slots. Only the direct children of each
            // QuantityRoot are matched.
            for (int i = 0; i < batchProject.ProjectList.Count; i++)
            {
                BatchProjectBaseInfo baseInfo = batchProject.ProjectList[i];
                if (baseInfo == null)
                    continue;

                //更新主材
                foreach (QuantityBaseEntity quantity in baseInfo.QuantityRoot.Children)
                {
                    ResMaterialEntity material = GetMaterial(batchProject.RelationManager, quantity);
                    if (material == null)
                        continue;

                    // Entries are keyed by the quantity object itself and overwritten on each run.
                    // A quantity with no library match keeps whatever entries it already had.
                    baseInfo.RelationQuantityDic[quantity] = material.RelationRation;
                    baseInfo.RelationEarthDic[quantity] = material.RelationEarthWorkRoot.Children;

                }
            }
        }

        /// <summary>
        /// 依据工料机预算单价代码+名称查找库中其对应主材预算Entity
        /// </summary>
        /// <param name="manager">材料库</param>
        /// <param name="quantity">工程中的一条主材</param>
        /// <returns></returns>
        static public ResMaterialEntity GetMaterial(MaterialLibManager manager, QuantityBaseEntity quantity)
        {
            // Takes a quantity from a sub-project and returns the library material that matches
            // it, or null if none does.
            if (quantity == null)
            {
                return null;
            }

            // Any TypeID other than MATERIAL is read through EquipmentEntity. Type and
            // specification are taken from the matching subclass.
            string materialType = quantity.TypeID == DefineEnum.QuantityType.MATERIAL ? (quantity as MaterialEntity).MaterialType : (quantity as EquipmentEntity).MaterialType;

            String code = quantity.Code;
            String name = quantity.Name;
            String spec = quantity.TypeID == DefineEnum.QuantityType.MATERIAL ? (quantity as MaterialEntity).Specification : (quantity as EquipmentEntity).Specification;
            String unit = quantity.Unit;
            String use = quantity.QuantityUse;
            // Candidates are fetched by code. Each one is then checked on name, unit and
            // specification, and on type when the feature is on.
            List<ResMaterialEntity> lst = manager.GetMaterialByCode(code);

            ResMaterialEntity matchedMaterialEntity = null;
            foreach (ResMaterialEntity matchedMaterial in lst)
            {
                // When this feature is on, a candidate whose material type differs is skipped
                // before any other field is compared.
                if (GlobalVariables.GetFeatures(DefineEnum.Features.企业定额工料机结构))
                {
                    if (!materialType.ToUpper().Trim().Equals(matchedMaterial.SolnoNiaMaterialType.ToUpper().Trim()))
                    {
                        continue;
                    }
                }
                // Both sides are trimmed and upper-cased before comparing, so " ab-1 " matches
                // "AB-1".
                if (code.ToUpper().Trim().Equals(matchedMaterial.MaterialCode.ToUpper().Trim()) && 
                    name.ToUpper().Trim().Equals(matchedMaterial.MaterialName.ToUpper().Trim()) &&
                    unit.ToUpper().Trim().Equals(matchedMaterial.Unit.ToUpper().Trim()) &&
                    spec.ToUpper().Trim().Equals(matchedMaterial.ItemSpec.ToUpper().Trim()))
                {
                    // Each full match replaces the previous one. Without the feature, the last
                    // match in the list wins. With it, the first match that also agrees on use is
                    // returned at once, and otherwise the last match is returned.
                    matchedMaterialEntity = matchedMaterial;
                    if (GlobalVariables.GetFeatures(DefineEnum.Features.企业定额工料机结构))
                    {
                        if (use.ToUpper().Trim().Equals(matchedMaterial.SolnoNiaMaterialUse.ToUpper().Trim()))
                        {
                            return matchedMaterial;
                        }
                    }
                }
            }

            return matchedMaterialEntity;
        }

        /// <summary>
        /// 保存批次工程关联库
        /// </summary>
        static public String SaveBatchProjectRelationManager(BatchProject batchProject, String fileName, bool bUpdateStatus = true)
        {
            String errStr = "";
            try
            {
                // A project with no relation library has nothing to write, and this counts as
                // success.
                if (batchProject.RelationManager == null)
                {
                    return "";
                }
                if (!batchProject.RelationManager.Save(fileName, true))
                {
                    if (bUpdateStatus)
                    {
                        errStr = "保存批次工程" + fileName + "关联库失败！";
                        PopMessage.PopupMessage(errStr);
                        PopMessage.WriteLog(errStr);
                    }
                }
            }
            catch (Exception e)
            {
                if (bUpdateStatus)
                {
                    errStr = "保存批次工程" + fileName + "关联库异常！";
                    PopMessage.PopupMessage(errStr);
                }
                PopMessage.WriteLog(e);
            }
            return errStr;
        }

        /// <summary>
        /// 当前软件版本是否可以打开filePath
        /// </summary>
        static public bool CheckOpenProjectEnable(String filePath)
        {
            // Reads only the base info into a throwaway project, so the version can be compared
            // without loading the fee tables or the library.
            BatchProject batchProject = new BatchProject();
            LoadBatchProjectBaseInfo(batchProject, filePath, false);
            // The file is refused only when its version is newer than the running software. An
            // equal or older version is accepted.
            if (CommonFunctions.CompareVersion(batchProject.CreateInfo.SoftVersion, SystemPathConfig.SoftVersion) > 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 批次工程中是否存在filePath
        /// </summary>
        static public bool ExistBatchProject(String filePath)
        {
            return FindBatchProject(filePath) != null;
        }
        /// <summary>
        /// 根据filePath查找
        /// </summary>
        static public BatchProject FindBatchProject(String filePath)
        {
            // A linear search that returns the first project whose stored path FilePathEquals
            // considers the same as filePath.
            foreach (BatchProject project in m_batchProjectList)
            {
                if (CommonFunctions.FilePathEquals(project.CreateInfo.FilePath, filePath))
                {
                    return project;
                }
            }
            return null;

        }
        /// <summary>
        /// 清除工程列表
        /// </summary>
        static public void Clear()
        {
            // Only the list is emptied. ActiveBatchProject keeps its value.
            m_batchProjectList.Clear();
        }
        /// <summary>
        /// 批次工程中添加一个批次工程
        /// </summary>
        static public void AddBatchProject(BatchProject batchProject)
        {
            if (!ExistBatchProject(batchProject))
            {
            }
        }
        /// <summary>
        /// 是否存在 批次工程
        /// </summary>
        static public bool ExistBatchProject(BatchProject batchProject)
        {
            // Existence is judged by path, so a different instance with the same FilePath counts
            // as already present.
            return ExistBatchProject(batchProject.CreateInfo.FilePath);
        }
        /// <summary>
        /// 批次工程中移除一个批次工程
        /// </summary>
        static public void RemoveBatchProject(BatchProject batchProject)
        {
            if (ExistBatchProject(batchProject))
                m_batchProjectList.Remove(batchProject);

            // Once the list is empty the active project is cleared. This also happens when the
            // given project was not found in the list.
            if (m_batchProjectList.Count == 0)
            {
                ActiveBatchProject = null;
            }

        }
    }
}
