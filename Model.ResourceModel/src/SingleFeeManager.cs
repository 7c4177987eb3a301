/*
 * Manages a single-fee library file: an XML root with a name attribute and SINGLE_FEE_CHAPTER
 * children, each loaded into a catalog entity under one in-memory root. Open first asks the shared
 * resource container for an existing manager at the path and otherwise builds a new one and reads
 * the file. The queries flatten the direct children of each catalog's singleFeeRoot. Save builds a
 * new document and falls back to the path remembered at load when no path is given.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseInterface;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    /// <summary>
    ///  管理单项费用格式的数据访问
    /// </summary>
    public class SingleFeeManager : XmlStorageBase
    {
        /// <summary>
        /// 单项费用库名字
        /// </summary>
        private string m_singleFeeLibName;
        /// <summary>
        /// 单项费用库名字
        /// </summary>
        public string SingleFeeLibName
        {
            get { return m_singleFeeLibName; }
            set { m_singleFeeLibName = value; }
        }

        /// <summary>
        /// 单项费用章节
        /// </summary>
        private ResSingleFeeCatalogEntity m_singFeeCataLogRoot = null;

        /// <summary>
        ///  单项费用序列字典，其表内存所有的单项费用序列，方便句柄访问
        /// </summary>
        private Dictionary<string, ResSingleFeeEntity> m_singleFeeListDictionary = new Dictionary<string, ResSingleFeeEntity>();
        private Dictionary<string, ResSingleFeeEntity> SingleFeeListDictionary   //以句柄为Key的列表
        {
            get { return m_singleFeeListDictionary; }
        }

        /// <summary>
        ///  返回所有节点列表信息
        /// </summary>
        public List<ResSingleFeeEntity> GetAllSingleFeeList
        {
            // Builds a new list on each access by appending the direct children of each catalog's
            // singleFeeRoot, skipping null catalogs; deeper descendants are not included.
            get
            {
                List<ResSingleFeeEntity> single = new List<ResSingleFeeEntity>();
                List<ResSingleFeeCatalogEntity> singleLib=m_singFeeCataLogRoot.GetEnumerator();
                foreach (ResSingleFeeCatalogEntity sinFee in singleLib)
                {
                    if (null == sinFee)
                        continue;
                    single.AddRange(sinFee.singleFeeRoot.Children);
                }
                return single;
            }
        }

        /// <summary>
        /// 清空单项费用里编码为空的记录
        /// </summary>
        /// <returns></returns>
        public bool ClearSingleFeeNullCodeEntity()
        {
            bool isFind = false;
            List<ResSingleFeeCatalogEntity> singleLib = m_singFeeCataLogRoot.GetEnumerator();
            foreach (ResSingleFeeCatalogEntity sinFee in singleLib)
            {
                // The loop walks backwards so that RemoveAt(i) only shifts entries already
                // visited.
                for (int i = sinFee.singleFeeRoot.Children.Count - 1; i >= 0; i--)
                {
                    if (null == sinFee.singleFeeRoot.Children[i])
                        continue;
                    ResSingleFeeEntity singleEnti=sinFee.singleFeeRoot.Children.GetAt(i);
                    string strCode=singleEnti.Code.Trim();
                    // A code that is blank after trimming, or equal to the placeholder text
                    // "请输入编码", marks the entry for removal. The method returns true if at least
                    // one entry was removed.
                    if (StringExtend.IsBlank(strCode)|| strCode.Equals("请输入编码"))
                    {
                        isFind = true;
                        sinFee.singleFeeRoot.Children.RemoveAt(i);
                    }
                }
            }

            return isFind;
        }

        /// <summary>
        /// 检查单项费用列表里编码是否存在
        /// </summary>
        /// <param name="strCode"></param>
        /// <returns></returns>
        public bool IsExitSinglFeeCode(string strCode)
        {
            // Compares codes case-insensitively through ToUpper, so "a01" matches "A01", and stops
            // at the first match. Each call rebuilds the full list.
            List<ResSingleFeeEntity> single = GetAllSingleFeeList;
            foreach (ResSingleFeeEntity sinFee in single)
            {
                if (sinFee.Code.ToUpper().Equals(strCode.ToUpper()))
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// 单项费用的路径
        /// </summary>
        private string m_singleLibPath;

        /// <summary>
        /// 是不是点开的
        /// </summary>
        private bool bDefineSingleLibFile = false;

        /// <summary>
        /// 单项费用的路径
        /// </summary>
        public string SingleLibPath
        {
            get { return m_singleLibPath; }
            set { m_singleLibPath = value; }
        }

        /// <summary>
        /// 是不是点开的
        /// </summary>
        private bool bIsDefineSingleLibFile
        {
            get { return bDefineSingleLibFile; }
            set { bDefineSingleLibFile = value; }
        }

        /// <summary>
        /// 是否已加载子节点
        /// </summary>
        private bool m_IsRead = false;

        /// <summary>
        /// 是否已加载子节点
        /// </summary>
        private bool IsRead
        {
            get { return m_IsRead; }
            set { m_IsRead = value; }
        }

        /// <summary>
        /// 返回所有节点列表信息
        /// </summary>
        public ResSingleFeeCatalogEntity GetSingleFeeCatalogRoot()
        {
            return null == m_singFeeCataLogRoot ? null : m_singFeeCataLogRoot;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private SingleFeeManager()
        {
            // The root is created here, so it is non-null for every instance. The constructor is
            // private, so instances come only from Open or CreatSinglefeeLib.
            m_singFeeCataLogRoot = new ResSingleFeeCatalogEntity();
            IsRead = false;

            bIsDefineSingleLibFile = false;
        }

        public static SingleFeeManager Open(string path = "")
        {
            // The default path "" is passed to the container as is. An object found at the path
            // that is not a SingleFeeManager is ignored and the file is loaded again.
            object obj = ResourceContainerSingleton.getInstance().GetResourceByPath(path);
            if (null != obj)  //在管理器中找到单项费用数据文件，则返回
            {
                if (obj is SingleFeeManager)
                {
                    return (obj as SingleFeeManager);
                }
            }

            //在管理器中没有找到单项费用指引库，重新加载
            SingleFeeManager _Data = new SingleFeeManager();

            // The load result is not checked. On failure an empty manager is returned with IsRead
            // false, which IsLibFileRead exposes.
            _Data.OpenSingleFeeFile(path);

            return _Data;
        }

        private bool OpenSingleFeeFile(string path)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            if (!doc.Load(path)) //转换为XmlNodeExtend load
                return false;

            // The path is recorded only once the file has loaded, and Save uses it when called
            // without a path.
            SingleLibPath = path;

            XmlNodeExtend node = doc.GetRootNode();
            if (null == node) return false;

            if (LoadXmlStorage(node) )
            {
                // The document is unloaded only after a successful parse; the entities already
                // hold the data.
                doc.Unload(); //减少内存耗费
                return true;
            }

            return false;
        }

        public bool Save(string path = "")
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();

            // A blank or whitespace path falls back to SingleLibPath; a null path would throw on
            // Trim.
            if (path.Trim().Equals(""))
            {
                path = SingleLibPath;
            }

            // When the new document has no root, one named SINGLE_FEE_LIB is created for the
            // library content.
            XmlNodeExtend node = doc.GetRootNode();
            if (null == node)
            {
                node = new XmlNodeExtend();
                node.Name = "SINGLE_FEE_LIB"; //转换为Xml中的ROOT根节点
                doc.SetRootNode(node);
            }

            if (!SaveXmlStorage(node))
                return false;

            // Once SaveXmlStorage succeeds the method returns true, and the result of doc.Save is
            // not checked.
            doc.Save(path);
            doc.Unload();
            doc = null;

            return true;
        }

        /// <summary>
        ///  检查资源数据文件是否已经在数据管理器中存在
        /// </summary>
        public static bool IsResourceFileOpen(string filePath)
        {
            ResourceContainerSingleton singlInstance = ResourceContainerSingleton.getInstance();
            if (singlInstance.IsUsingResourceLib(filePath))
            {
                return true;
            }
            return false;
        }

        public static bool CreatSinglefeeLib(string strLibName, string strLibFullPath)
        {
            ResourceContainerSingleton singlInstance = ResourceContainerSingleton.getInstance();
            // Returns false without writing when the path is already in use. Otherwise it saves a
            // library with no chapters to the path.
            if (singlInstance.IsUsingResourceLib(strLibFullPath))
            {
                return false;
            }

            SingleFeeManager singFee = new SingleFeeManager();
            singFee.IsRead = false;
            singFee.bIsDefineSingleLibFile = true;
            singFee.Save(strLibFullPath);
            return true;
        }
        public bool IsLibFileRead()
        {
            return IsRead;
        }
        /// <summary>
        ///  读取数据.
        /// </summary>
        /// <param name="node">数据源.</param>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Only children named SINGLE_FEE_CHAPTER are read, and chapters that fail to load are
            // dropped. New chapters are appended to the existing root, and IsRead becomes true
            // even when none were found.
            if ( node == null || null == node.Attributes ) return false;

            SingleFeeLibName = node.GetAttribute("名称");
            List<XmlNodeExtend> nodelist = node.GetChildrenByName("SINGLE_FEE_CHAPTER");
            foreach (XmlNodeExtend chil in nodelist)
            {
                ResSingleFeeCatalogEntity singl = new ResSingleFeeCatalogEntity();
                if (singl.LoadXmlStorage(chil))
                {
                    m_singFeeCataLogRoot.AddChild(singl);
                }
            }
            IsRead = true;
            return true;
        }

        /// <summary>
        /// 写入数据.
        /// </summary>
        /// <param name="node">数据接口.</param>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;

            node.SetAttribute("名称", SingleFeeLibName);

            // Writes one SINGLE_FEE_CHAPTER per direct child of the root, mirroring the load;
            // chapters whose save fails are left out.
            foreach (ResSingleFeeCatalogEntity child in m_singFeeCataLogRoot.Children)
            {       //直接存储
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "SINGLE_FEE_CHAPTER";
                if (child.SaveXmlStorage(childNode))
                {
                    node.AddChild(childNode);
                }
            }
            return true;
        }
    }
}
