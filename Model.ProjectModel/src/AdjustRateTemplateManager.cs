/*
 * Loads and saves a rate-adjustment template whose content is one RateAdjustTypeEntity. Open and
 * Save either read and write a plain XML file or, with bZipFile, work on a named entry inside an
 * archive. Name ties the two archive paths together: Open derives it from the matching entry's
 * file name, and Save needs it to rebuild that entry's name. Both directions go through an
 * XmlDocumentExtend whose root node is handed to RateAdjustType. The document is unloaded after
 * use.
 */
using Data.DataAccess;
using System.Collections.Generic;
using System.IO;
using Base.BaseSetting;
using Base.BaseData;
using Model.CommonModel;

namespace Model.ProjectModel
{
    public class AdjustRateTemplateManager : XmlStorageBase
    {
        /// <summary>
        /// Created in the constructor and filled in place by LoadXmlStorage; it is what
        /// SaveXmlStorage writes back.
        /// </summary>
        public RateAdjustTypeEntity RateAdjustType;

        /// <summary>
        /// Archive entry name without SystemPath.RESOURCE_FILE_TYPE. It is set only by an archive
        /// Open and read only by an archive Save, and starts as null.
        /// </summary>
        public string Name;

        public AdjustRateTemplateManager()
        {
            RateAdjustType = new RateAdjustTypeEntity();
        }

        /// <summary>
        /// Returns the first listed entry whose bare file name starts with filterName and ends with
        /// the resource extension, or null. Directory parts are dropped with Path.GetFileName
        /// before matching, and the bare name is what comes back, so an entry under a folder yields
        /// only its last segment.
        /// </summary>
        private string GetFileName(string path, string filterName)
        {
            if (path == null)
                return null;
            IList<string> fileNames = ZipUtil.ReadFileList(path, "");
            string fileName;
            foreach (string loopName in fileNames)
            {
                fileName = Path.GetFileName(loopName);
                if (fileName.StartsWith(filterName) && fileName.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
                    return fileName;
            }

            return null;
        }

        #region 修改系数计划模板配置文件相关方法(xml)

        /// <summary>
        /// Plain-file open with no entry filter.
        /// </summary>
        public bool Open(string path)
        {
            return Open(path, null, false);
        }
       
 
        /// <summary>
        /// An existing read-only file is reset to FileAttributes.Normal before writing, which also
        /// clears any other attributes it had.
        /// </summary>
        public bool Save(string path)
        {
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo.Exists && fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
            {
                fileInfo.Attributes = FileAttributes.Normal;
            }
            return Save(path, false);
        }

        #endregion

        #region 打开基础参数文件/压缩文件


        public bool Open(string path, string fileFilter, bool bZipFile)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            if (bZipFile)
            {
                string strName = GetFileName(path, fileFilter);
                if (strName == null)
                    return false;
                // Cuts the extension's length off the end, so an entry named stem plus the
                // resource extension leaves just the stem in Name.
                Name = strName.Substring(0, strName.Length - SystemPath.RESOURCE_FILE_TYPE.Length);
                if (!doc.Load(path, strName, 2048,
                    "", false))
                    return false;
            }
            else
            {
                if (!doc.Load(path, false))
                    return false;
            }

            // 读根节点
            XmlNodeExtend rootNode = doc.GetRootNode();
            if (null == rootNode)
                return false;
            // The parse result is kept so the document can be unloaded before the result is
            // returned.
            bool bResult = LoadXmlStorage(rootNode);

            doc.Unload();
            doc = null;

            return bResult;
        }

        #endregion

        #region 保存基础参数到文件/压缩包

        /// <summary>
        /// Builds a fresh RATE_ADJUST root and lets the template fill it. It then writes either a
        /// plain file or an archive entry named Name plus the resource extension. If filling fails,
        /// nothing is written.
        /// </summary>
        public bool Save(string path, bool bZipFile)
        {
            // 定义xml doc对象
            XmlDocumentExtend doc = new XmlDocumentExtend();
            XmlNodeExtend rootNode = new XmlNodeExtend();
            rootNode.Name = "RATE_ADJUST";
            doc.SetRootNode(rootNode);

            if (!SaveXmlStorage(rootNode))
                return false;

            bool bResult = false;
            if (bZipFile)
            {
                string strName = Name;
                // An archive save needs an entry name; an empty Name returns false without
                // writing.
                if (strName == string.Empty)
                    return false;
                strName += SystemPath.RESOURCE_FILE_TYPE;
                bResult = doc.Save(path, strName, "", false, false);
            }
            else
            {
                bResult = doc.Save(path, false, false);
            }

            doc.Unload();
            doc = null;

            return bResult;
        }
        #endregion

        /// <summary>
        /// The root node itself is passed to RateAdjustType. The result is true only when that
        /// entity loads successfully.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
                return false;
            if (RateAdjustType.LoadXmlStorage(rootNode))
            {
                return true;
            }

            return false;
        }

        public override bool SaveXmlStorage(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
                return false;
            if (RateAdjustType.SaveXmlStorage(rootNode))
            {
                return true;
            }
            return false;
        }
    }
}
