/*
 * Loads and saves a fee table stored as XML, either as a plain file or as an entry inside a zip
 * archive, and lists the matching entries of an archive. Open reads the root node, takes the table
 * name and GUID from its attributes, and accepts only names ending in the collect-fee suffix plus
 * the resource suffix; a LibCollectFeeEntity then parses the root. Save writes FeeEntity under a
 * new root and then stamps the name and GUID on it. The zip form of Save reuses the FileName that
 * Open set. UpdateCollectFeeEntity walks a collect-fee tree and overwrites rates by item name.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Model.CommonModel;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ResourceModel
{
    /// <summary>
    /// 取费表管理器
    /// </summary>
    public class LibFeeEntityManager : XmlStorageBase
    {
        /// <summary>
        /// 取费表名
        /// </summary>
        public string FeeTableName = string.Empty;
        /// <summary>
        /// 取费表文件名
        /// </summary>
        public string FileName = string.Empty;
        /// <summary>
        /// 取费表ID
        /// </summary>
        public string FeeTableId = GuidExtend.GenGuid();
        /// <summary>
        /// 取费表数据
        /// </summary>
        public XmlStorageBase FeeEntity;

        /// <summary>
        /// 取指定路经下所有取费表文件名
        /// </summary>
        /// <param name="path"></param>
        /// <returns>所有取费表文件名</returns>
        public List<string> GetFileName(string path, string specialityTypeFilter, string fileTypeFilter)
        {
            {
                // A null path gives null, not an empty list, so callers must check before
                // iterating.
                if (path == null)
                    return null;

                List<string> fileNames = new List<string>();

                IList<string> files = ZipUtil.ReadFileList(path);
                foreach (string file in files)
                {
                    // Only the bare entry name is kept, so any directory part inside the archive
                    // is dropped from the result.
                    string s = Path.GetFileName(file);
                    // The match is a plain suffix test on the two filters joined with the resource
                    // extension. A null filter concatenates as an empty string, so it just drops
                    // out of the suffix.
                    if ( s.EndsWith(specialityTypeFilter + fileTypeFilter + SystemPath.RESOURCE_FILE_TYPE))
                        fileNames.Add(s);
                }
                return fileNames;
            }
        }

        /// <summary>
        /// 打开用户取费表
        /// </summary>
        /// <param name="path">取费表文件路经;bZipFile==true，为文件所在目录</param>
        /// <param name="fileName">将打开的取费表文件名;当bZipFile==false时，为null</param>
        /// <param name="bZipFile">是否是zip文件</param>
        /// <returns>true：打开成功;false：打开失败</returns>
        public bool Open(string path, string fileName,bool bZipFile)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            if (bZipFile)
            {
                FileName = fileName;
                if (!doc.Load(path,  fileName, 2048))
                    return false;
            }
            else
            {
                // FileName must be set before the name fallback and the suffix test below, which
                // both read it.
                FileName = Path.GetFileName(path);
                if (!doc.Load(path, false))
                    return false;
            }

            XmlNodeExtend root = doc.GetRootNode();
            if (null == root)
                return false;
            if (root.Attributes != null)
            {
                FeeTableName = root.GetAttribute("名称").Trim();
                // With no name attribute, the name comes from the file name when it splits into at
                // least three dot-separated parts: "abc.x.y" gives "abc", while "abc.y" leaves the
                // name empty.
                if (FeeTableName == "")
                {
                    string[] s = FileName.Split('.');
                    if (s.Length >= 3)
                    {
                        FeeTableName = s[0];
                    }
                }

                // An empty GUID attribute keeps the GUID generated when this object was built.
                FeeTableId = root.GetAttribute("GUID") == "" ? FeeTableId : root.GetAttribute("GUID");
            }
            // Any other suffix returns false. FileName, FeeTableName and FeeTableId have already
            // been overwritten by then, but FeeEntity has not.
            if (FileName.EndsWith(SystemPath.COLLECT_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
            {
                FeeEntity = new LibCollectFeeEntity();

                // The root is renamed before parsing, so LibCollectFeeEntity sees this tag
                // whatever name the file used.
                root.Name = "COST_TABLE_TEMPLATE";
            }
            else
                return false;

            return FeeEntity.LoadXmlStorage(root);
        }

        public bool Open(string path)
        {
            return Open(path, null, false);
        }

        public bool Save(string path)
        {
            return Save(path, false);
        }

        public bool Save(string path, bool bZipFile)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            XmlNodeExtend root = doc.GetRootNode();
            // If the new document has no root, one is made, named by the entity's type or by the
            // path's suffix.
            if (null == root)
            {
                root = new XmlNodeExtend();
                if (FeeEntity is LibCollectFeeEntity || path.EndsWith(SystemPath.COLLECT_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE))
                {
                    root.Name = "COST_TABLE_TEMPLATE";
                }
                else
                    root.Name = "FEE_TABLE_TEMPLATE";
                doc.SetRootNode(root);
            }

            // FeeEntity must already be set, by Open or by the caller. The name and GUID are
            // written after the entity, so they replace any same-named attributes the entity set.
            if (!FeeEntity.SaveXmlStorage(root))
                return false;
            root.SetAttribute("名称", FeeTableName);
            root.SetAttribute("GUID", FeeTableId);
            if (bZipFile)
            {
                // The zip entry name is FileName, so a zip save needs Open or an explicit FileName
                // first.
                return doc.Save(path, FileName,"", false, false);
            }
            else
            {
                return doc.Save(path, false, false);
            }
        }


        /// <summary>
        /// Recurses with the same map into every child. Items are matched by Name, so all items
        /// sharing a name get the same rate, and map keys matching no item are ignored.
        /// </summary>
        public bool UpdateCollectFeeEntity(XmlStorageBase entity,Dictionary<string,decimal> rateMap)
        {
            LibCollectFeeEntity e = entity as LibCollectFeeEntity;
            // A non-collect-fee entity, a null map or an empty map returns false and changes
            // nothing.
            if (e==null||rateMap == null||rateMap.Count==0)
                return false;
            foreach (LibCollectFeeEntity fee in e.Children)
            {
                if (rateMap.ContainsKey(fee.Name))
                    fee.Rate = rateMap[fee.Name];
                if (!UpdateCollectFeeEntity(fee, rateMap))
                    return false;
            }
            return true;
        }
    }
}
