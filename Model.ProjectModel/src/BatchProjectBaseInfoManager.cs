/*
 * Reads and writes a batch project's base information as XML, filling or reading the BatchProject
 * handed to the constructor. Open loads either a zipped or a plain document and passes its root
 * node to LoadXmlStorage. Save builds a "BatchProject" root, fills it through SaveXmlStorage, and
 * writes it in the same two ways. Loading appends the BudgetProject children to the project's
 * ProjectList and never clears it first. The software type is converted to and from two enum
 * values through fixed text labels.
 */
using System;
using System.Collections.Generic;

using Data.DataAccess;
using Base.BaseSetting;

namespace Model.ProjectModel
{
    public class BatchProjectBaseInfoManager : Base.BaseData.XmlStorageBase
    {
        /// <summary>
        /// The project shared with the caller by reference: LoadXmlStorage writes into it and
        /// SaveXmlStorage reads from it.
        /// </summary>
        private BatchProject m_batchProject;

        public BatchProjectBaseInfoManager(BatchProject batchProject)
        {
            m_batchProject = batchProject;
        }

        /// <summary>
        /// 加载Xml批次信息文件
        /// </summary>
        public bool Open(string path, bool bZipFile)
        {
            XmlDocumentExtend _doc = new XmlDocumentExtend();
            // The zipped form passes Load a name built from a fixed prefix plus
            // SystemPath.RESOURCE_FILE_TYPE; the plain form loads the path directly.
            if (bZipFile)
            {
                if (!_doc.Load(path, "批次文件基本信息" + SystemPath.RESOURCE_FILE_TYPE, 2048, "", false)) return false;
            }
            else
            {
                if (!_doc.Load(path, false)) return false;
            }

            XmlNodeExtend _rootNode = _doc.GetRootNode();
            // A document without a root returns false before any project field is touched.
            if (null == _rootNode) return false;

            bool rslt = LoadXmlStorage(_rootNode);

            _doc.Unload();
            _doc = null;

            return rslt;
        }


        /// <summary>
        /// 保存Xml批次信息文件
        /// </summary>
        public bool Save(string path, bool bZipFile)
        {
            XmlDocumentExtend _doc = new XmlDocumentExtend();

            XmlNodeExtend _rootNode = new XmlNodeExtend();
            _rootNode.Name = "BatchProject";
            _doc.SetRootNode(_rootNode);

            // If serialization fails, nothing is written to the path.
            if (!this.SaveXmlStorage(_rootNode)) return false;

            bool rslt = false;

            if (bZipFile)
            {
                rslt = _doc.Save(path, "批次文件基本信息" + SystemPath.RESOURCE_FILE_TYPE, "", false,false);
            }
            else
            {
                rslt = _doc.Save(path, false ,false);
            }

            _doc.Unload();
            _doc = null;

            return rslt;
        }


        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes) return false;

            m_batchProject.CreateInfo.SoftVersion = node.GetAttribute("软件版本号");
            string _softType = node.GetAttribute("软件类型");
            // The file's type applies only while the project's type is still UNKNOW_TYPE, so a
            // type already set wins; a label other than the two known ones leaves it unknown.
            if (m_batchProject.CreateInfo.SoftType == Base.BaseData.DefineEnum.SoftType.UNKNOW_TYPE)
            {
                if (_softType.Equals("配网")) m_batchProject.CreateInfo.SoftType = Base.BaseData.DefineEnum.SoftType.PROJECT_EDE;
                else if (_softType.Equals("技改与检修")) m_batchProject.CreateInfo.SoftType = Base.BaseData.DefineEnum.SoftType.PROJECT_IMPMAIN;
            }
          

            // Each BudgetProject child is parsed into a fresh BatchProjectBaseInfo, and children
            // that fail to load are skipped. Zero children still returns true.
            List<XmlNodeExtend> nl = node.GetChildrenByName("BudgetProject");
            BatchProjectBaseInfo info;
            foreach (XmlNodeExtend n in nl)
            {
                info = new BatchProjectBaseInfo();
                if (info.LoadXmlStorage(n))
                {
                    m_batchProject.ProjectList.Add(info);
                }
            }

            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.Name = "BatchProject";
            node.SetAttribute("软件版本号", m_batchProject.CreateInfo.SoftVersion);

            // Any other software type writes no type attribute at all.
            if (m_batchProject.CreateInfo.SoftType == Base.BaseData.DefineEnum.SoftType.PROJECT_EDE)
            {
                node.SetAttribute("软件类型", "配网");
            }
            else if (m_batchProject.CreateInfo.SoftType == Base.BaseData.DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                node.SetAttribute("软件类型", "技改与检修");
            }
            
            XmlNodeExtend n;

            // Children are written in list order, and an entry whose own save fails is left out.
            foreach (BatchProjectBaseInfo info in m_batchProject.ProjectList)
            {
                n = new XmlNodeExtend();
                n.Name = "BudgetProject";
                if (info.SaveXmlStorage(n))
                {
                    node.AddChild(n);
                }
            }

            return true;
        }

    }
}
