/*
 * Loads a fee table from an XML document, either a plain file or an entry inside an archive, picks
 * a concrete fee entity by the file-name suffix, and hands it the root node so it can fill itself.
 * Open sets FileName, FeeTableName, FeeTableId and FeeEntity, and Save later reuses them, so
 * FeeEntity must be set first, by Open or directly. Save writes the entity, then the name and GUID
 * attributes, back to a file or an archive. GetFileName lists the matching archive entries, and
 * UpdateCollectFeeEntity pushes area rates down a collect-fee tree.
 */
using System;
using System.Collections.Generic;
using UI.Project.ProjectBatch;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using System.IO;

namespace Model.FeeTableModel
{
    public class FeeEntityManager : XmlStorageBase
    {
        /// <summary>
        /// Set by Open from the collect-fee root's 是否含价差 attribute, and written back by Save only
        /// when it builds a collect-fee root.
        /// </summary>
        private bool isContainsDiff;

        /// <summary>
        /// Created by Open according to the file suffix; Save calls it with no null check, so it
        /// must be non-null before saving.
        /// </summary>
        public XmlStorageBase FeeEntity;

        public bool IsContainsDiff
        {
            get
            {
                return isContainsDiff;
            }
            set
            {
                isContainsDiff = value;
            }
        }
       

        public string FeeTableName = string.Empty;

        public string FileName = string.Empty;

        /// <summary>
        /// Kept when the loaded root has no GUID attribute, so a file without one is saved under
        /// this initial value.
        /// </summary>
        public string FeeTableId = GuidExtend.GenGuid();


        /// <summary>
        /// 获得指定类型的费用表列表
        /// </summary>
        public List<string> GetFileName(string path, string specialityTypeFilter, string fileTypeFilter)
        {
            if (null == path)
                return null;

            List<string> fileNames = new List<string>();

            //Resources存储在压缩文件里的文件处理

            IList<string> list = ZipUtil.ReadFileList(path, "");
            foreach (string fileName in list)
            {

                string name = System.IO.Path.GetFileName(fileName);
                // Matches on the joined suffix, so specialityTypeFilter + fileTypeFilter + the
                // resource suffix must be the tail of the bare entry name; directory parts are
                // stripped first, and the returned names carry no path.
                if (name.EndsWith(specialityTypeFilter + fileTypeFilter + SystemPath.RESOURCE_FILE_TYPE))
                    fileNames.Add(name);
            }

            return fileNames;
        }

        /// <summary>
        /// 打开指定类型的费用表
        /// </summary>
        public bool Open(string path, string fileName, bool bZipFile)
        {
            XmlDocumentExtend xmlDocEx = new XmlDocumentExtend();
            // In the archive case the entry name becomes FileName and Save(path, true) reuses it;
            // otherwise the file name of path is used and fileName is ignored, which is why
            // Open(path) can pass null.
            if (bZipFile)
            {
                FileName = fileName;
                if (!xmlDocEx.Load(path, fileName, 2048, "", false))
                    return false;
            }
            else
            {
                FileName = Path.GetFileName(path);
                //非压缩文件，不加密
                if (!xmlDocEx.Load(path, false))
                    return false;
            }

            XmlNodeExtend root = xmlDocEx.GetRootNode();
            // If the root has no attributes, FeeTableName and FeeTableId keep their current
            // values.
            if (null == root)
                return false;

            #region 处理文件名，ID

            //查看并获取ID
            if (root.Attributes != null)
            {
                //文件名
                FeeTableName = root.GetAttribute("名称").Trim();

                // Fallback name taken from the file name: "Main.x.y" splits into three parts and
                // yields "Main", while "Main.y" has only two, so the name stays empty.
                if (FeeTableName == "")
                {
                    string[] nameSplit = FileName.Split(new char[] { '.' });
                    if (nameSplit.Length >= 3)
                    {
                        FeeTableName = nameSplit[0];
                    }
                }

                //费用表ID
                FeeTableId = root.GetAttribute("GUID") == "" ?
                      FeeTableId : root.GetAttribute("GUID");

            }

            #endregion

            // The first matching suffix wins, and the total-fee case also accepts the suffix
            // without the resource extension; each branch renames the root before the entity reads
            // it, and an unmatched name returns false with FeeEntity left unchanged.
            if (FileName.EndsWith(SystemPath.TOTAL_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE)
                || FileName.EndsWith(SystemPath.TOTAL_FEE_FILE_TYPE))
            {
                FeeEntity = new TotalFeeEntity();
                root.Name = "TOTAL_BUDGET_TEMPLATE";
            }
            else if (FileName.EndsWith(SystemPath.COLLECT_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
            {
                FeeEntity = new CollectFeeEntity();
                root.Name = "COST_TABLE_TEMPLATE";
                // ToUpper makes the check ignore case, so the "True" that Save writes through
                // bool.ToString reads back as true.
                IsContainsDiff = root.GetAttribute("是否含价差").ToUpper().Equals("TRUE");
            }
            else if (FileName.EndsWith(SystemPath.OTHER_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
            {
                FeeEntity = new OtherFeeEntity();
                root.Name = "OTHER_FEE_TABLE_TEMPLATE";
            }
            else if (FileName.EndsWith(SystemPath.TOTAL_FEE_TENDER_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
            {
                // Tender totals reuse OtherFeeEntity and differ only in the root name.
                FeeEntity = new OtherFeeEntity();
                root.Name = "TOTAL_FEE_TENDER_TEMPLATE";
            }
            else if (FileName.EndsWith(SystemPath.SPORADIC_ITEM_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
            {
                FeeEntity = new SporadicItemEntity();
                (FeeEntity as SporadicItemEntity).Amount = 1;
                root.Name = "SPORADIC_ITEM_TABLE_TEMPLATE";
            }
            else if (FileName.EndsWith(SystemPath.SPECIAL_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
            {
                FeeEntity = new SpecialFeeEntity();
                (FeeEntity as SpecialFeeEntity).Amount = 1;
                root.Name = "SPECIAL_FEE_TABLE_TEMPLATE";
            }
            else if (FileName.EndsWith(SystemPath.SURVEY_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
            {
                FeeEntity = new SurveyFeeEntity();
                (FeeEntity as SurveyFeeEntity).Amount = 1;
                root.Name = "SURVEY_FEE_TABLE_TEMPLATE";
            }
            else
                return false;

            // The entity's own load decides success; FeeEntity stays assigned even when that load
            // fails.
            return FeeEntity.LoadXmlStorage(root);
        }
        /// <summary>
        /// 打开指定类型的费用表
        /// </summary>
        public bool Open(string path)
        {
            return Open(path, null, false);
        }

        /// <summary>
        /// 保存费用表，费用表对象必须已创建
        /// </summary>
        public bool Save(string path)
        {
            // Defaults to writing a plain file at path.
            return Save(path, false);
        }

        /// <summary>
        /// 保存费用表，费用表对象必须已创建
        /// </summary>
        public bool Save(string path, bool bZipFile)
        {
            XmlDocumentExtend xmlDocEx = new XmlDocumentExtend();

            XmlNodeExtend root = xmlDocEx.GetRootNode();
            // The root name is chosen from the entity type first and then from the path suffix, in
            // the same order as Open; a collect-fee root also records IsContainsDiff so that Open
            // can restore it.
            if (null == root)
            {
                root = new XmlNodeExtend();
                if (FeeEntity is TotalFeeEntity || path.EndsWith(SystemPath.TOTAL_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
                {
                    root.Name = "TOTAL_BUDGET_TEMPLATE";
                }
                else if (FeeEntity is CollectFeeEntity || path.EndsWith(SystemPath.COLLECT_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
                {
                    root.Name = "COST_TABLE_TEMPLATE";
                    root.SetAttribute("是否含价差", IsContainsDiff.ToString());
                }
                else if (FeeEntity is OtherFeeEntity || path.EndsWith(SystemPath.OTHER_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
                {
                    root.Name ="OTHER_FEE_TABLE_TEMPLATE" ;
                }
                else if (FeeEntity is OtherFeeEntity || path.EndsWith(SystemPath.TOTAL_FEE_TENDER_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
                {
                    root.Name = "TOTAL_FEE_TENDER_TEMPLATE";
                }
                else if (FeeEntity is SporadicItemEntity || path.EndsWith(SystemPath.SPORADIC_ITEM_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
                {
                    root.Name = "SPORADIC_ITEM_TABLE_TEMPLATE";
                }
                else if (FeeEntity is SpecialFeeEntity || path.EndsWith(SystemPath.SPECIAL_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
                {
                    root.Name = "SPECIAL_FEE_TABLE_TEMPLATE";
                }
                else
                    root.Name = "FEE_TABLE_TEMPLATE";

                xmlDocEx.SetRootNode(root);
            }

            //保存费用表对象
            if (!FeeEntity.SaveXmlStorage(root))
                return false;

            #region 保存文件名，ID
            
            root.SetAttribute("名称", FeeTableName);
            root.SetAttribute("GUID", FeeTableId);

            #endregion

            // The archive case stores the document under FileName inside path, so FileName must
            // hold the entry name, as Open sets it.
            if (bZipFile)
            {
                return xmlDocEx.Save(path, FileName, "", false, false);
            }
            else
            {
                return xmlDocEx.Save(path, false, false);
            }

            

        }

        //更新费用表内的区域系数
        public bool UpdateCollectFeeEntity(XmlStorageBase entity, Dictionary<string, decimal> rateMap)
        {
            // Returns false for a non-collect entity or a null or empty map, and also when any
            // nested call fails, which stops the walk at the first failure.
            CollectFeeEntity feeEntity = entity as CollectFeeEntity;
            if (feeEntity == null || rateMap == null || rateMap.Count == 0)
                return false;

            // Each child is cast to CollectFeeEntity, so a child of another type throws. The walk
            // goes depth-first: with the map {"A": 1.2}, every child named A at any depth gets
            // Rate 1.2, and children not in the map keep their rate.
            foreach (CollectFeeEntity fee in feeEntity.Children)
            {
                //更新区域系数
                if (rateMap.ContainsKey(fee.Name))
                    fee.Rate = rateMap[fee.Name];

                if (!UpdateCollectFeeEntity(fee, rateMap))
                    return false;

            }

            // Also reached when an entity has no children, so each leaf returns true.
            return true;
        }

    }
    
}
