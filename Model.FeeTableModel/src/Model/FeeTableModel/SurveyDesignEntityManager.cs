/*
 * Opens a fee document either from a plain XML file or from one entry inside a zip archive. It
 * chooses the entity type to load into from the root element name, and saves back in the same two
 * ways. FeeEntity does all the XML work. LoadXmlStorage and SaveXmlStorage only forward to it, so
 * FeeEntity must be set, by Open or by the caller, before saving.
 */
namespace Model.FeeTableModel
{
    using Base.BaseData;
    using Base.BaseSetting;
    using Data.DataAccess;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class SurveyDesignEntityManager : XmlStorageBase
    {
        public XmlStorageBase FeeEntity;
        public string Name;

        /// <summary>
        /// Returns the bare file name of the first archive entry that starts with filterName and
        /// ends with RESOURCE_FILE_TYPE. Returns null for a null path or when nothing matches.
        /// filterName must not be null, because string.StartsWith(null) throws.
        /// </summary>
        private string GetFileName(string path, string filterName)
        {
            if (path == null)
            {
                return null;
            }
            IList<string> list = ZipUtil.ReadFileList(path);
            foreach (string str in list)
            {
                string fileName = Path.GetFileName(str);
                if (fileName.StartsWith(filterName) && fileName.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
                {
                    return fileName;
                }
            }
            return null;
        }

        public bool Open(string path)
        {
            return this.Open(path, null, false);
        }

        public bool Open(string path, string fileFilter, bool bZipFile)
        {
            XmlDocumentExtend document = new XmlDocumentExtend();
            if (bZipFile)
            {
                string fileName = this.GetFileName(path, fileFilter);
                if (fileName == null)
                {
                    return false;
                }
                if (!document.Load(path, fileName))
                {
                    return false;
                }
            }
            else if (!document.Load(path, false))
            {
                return false;
            }
            XmlNodeExtend rootNode = document.GetRootNode();
            if (null == rootNode)
            {
                return false;
            }
            // For any other root name, FeeEntity keeps its current value. On a fresh manager that
            // value is null and the load returns false. On a reused manager the document loads
            // into the entity created by an earlier Open.
            if (rootNode.Name.Equals("DESIGN_FEE"))
            {
                this.FeeEntity = new DesignFeeEntity4ImpMain();
            }
            else if (rootNode.Name.Equals("SURVEY_FEE"))
            {
                this.FeeEntity = new SurveyFeeEntity4ImpMain();
            }
            return this.LoadXmlStorage(rootNode);
        }

        public override bool LoadXmlStorage(XmlNodeExtend rootNode)
        {
            return ((rootNode != null) && ((this.FeeEntity != null) && this.FeeEntity.LoadXmlStorage(rootNode)));
        }

        public bool Save(string path)
        {
            return this.Save(path, false);
        }

        /// <summary>
        /// The unnamed root node is filled by FeeEntity before any name check, so an empty Name in
        /// zip mode returns false after that work and writes nothing. The entry name is Name plus
        /// RESOURCE_FILE_TYPE. A null Name passes the empty check and gives an entry named only by
        /// that suffix.
        /// </summary>
        public bool Save(string path, bool bZipFile)
        {
            XmlDocumentExtend extend = new XmlDocumentExtend();
            XmlNodeExtend node = new XmlNodeExtend();
            extend.SetRootNode(node);
            if (!this.SaveXmlStorage(node))
            {
                return false;
            }
            if (bZipFile)
            {
                string name = this.Name;
                if (name == string.Empty)
                {
                    return false;
                }
                name = name + SystemPath.RESOURCE_FILE_TYPE;
                return extend.Save(path, name);
            }
            return extend.Save(path, false);
        }

        public override bool SaveXmlStorage(XmlNodeExtend rootNode)
        {
            return ((rootNode != null) && ((this.FeeEntity != null) && this.FeeEntity.SaveXmlStorage(rootNode)));
        }
    }
}
