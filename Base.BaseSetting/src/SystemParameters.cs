/*
 * Reads the system parameter lists and the bill catalog from XML files. The parameter file is
 * loaded again on every request. The soft type and project type choose a type node, PROJECT or
 * SUBSECTION chooses the list under it, and ReadChildren turns each node and its descendants into
 * a SystemParameteInfo tree. The bill catalog is read once and cached. A missing file or node
 * gives an empty result, not an error.
 */
using System.Collections.Generic;
using System.IO;
using Base.BaseData;
using Data.DataAccess;

namespace Base.BaseSetting
{
    /// <summary>
    /// 系统参数: 工程变量与分段取费变量读自参数设置文件(SystemPath.SystemParameterPath),
    /// 节点为 软件/工程类型(EDE、IMP、MAIN) / PROJECT或SUBSECTION / 参数(名称、备注, 可含子参数);
    /// 清单所属项目划分读自清单对应项目划分模板(编码、所属项目划分)
    /// </summary>
    public static class SystemParameters
    {
        private static DictionaryExtend<string, string> m_billCatalogDic = null;

        /// <summary>
        /// 清单编码前5位对应的所属项目划分; 没有的编码得null
        /// </summary>
        public static DictionaryExtend<string, string> BillCatalogDic
        {
            get
            {
                // Filled on the first read and never refreshed. If the template file is missing,
                // the empty dictionary is still cached and stays empty for the life of the
                // process. When a code repeats, the last node wins because the indexer overwrites.
                if (m_billCatalogDic == null)
                {
                    m_billCatalogDic = new DictionaryExtend<string, string>();
                    XmlNodeExtend root = LoadRoot(SystemPath.BillCatalogTemplatePath);
                    foreach (XmlNodeExtend node in root == null ? new List<XmlNodeExtend>() : root.GetChildren())
                    {
                        m_billCatalogDic[node.GetAttribute("编码")] = node.GetAttribute("所属项目划分");
                    }
                }
                return m_billCatalogDic;
            }
        }

        /// <summary>
        /// 工程变量(带子参数的树)
        /// </summary>
        public static List<SystemParameteInfo> GetProjectParameters(DefineEnum.SoftType softType, DefineEnum.ProjectType projectType)
        {
            return GetParameters(softType, projectType, "PROJECT");
        }

        /// <summary>
        /// 工程变量的末级参数
        /// </summary>
        public static List<SystemParameteInfo> GetProjectParametersLeaf(DefineEnum.SoftType softType, DefineEnum.ProjectType projectType)
        {
            List<SystemParameteInfo> leaves = new List<SystemParameteInfo>();
            // Depth-first, so leaves keep document order. Example: A with children B and C,
            // followed by D, gives B, C, D.
            AddLeaves(GetProjectParameters(softType, projectType), leaves);
            return leaves;
        }

        /// <summary>
        /// 分段取费的工程变量
        /// </summary>
        public static List<SystemParameteInfo> GetSubsectionParameters(DefineEnum.SoftType softType, DefineEnum.ProjectType projectType)
        {
            return GetParameters(softType, projectType, "SUBSECTION");
        }

        private static void AddLeaves(List<SystemParameteInfo> list, List<SystemParameteInfo> leaves)
        {
            foreach (SystemParameteInfo info in list)
            {
                if (info.Child.Count == 0)
                    leaves.Add(info);
                else
                    AddLeaves(info.Child, leaves);
            }
        }

        /// <summary>
        /// 配网读EDE节点; 技改检修按工程类型读IMP, 其余读MAIN. 文件或节点没有时为空表
        /// </summary>
        private static List<SystemParameteInfo> GetParameters(DefineEnum.SoftType softType, DefineEnum.ProjectType projectType, string kind)
        {
            XmlNodeExtend root = LoadRoot(SystemPath.SystemParameterPath);
            // The project type matters only when the soft type is not EDE. Example: soft type EDE
            // with project type IMP still reads the EDE node.
            string typeName = softType == DefineEnum.SoftType.PROJECT_EDE ? "EDE" : projectType == DefineEnum.ProjectType.IMP ? "IMP" : "MAIN";
            XmlNodeExtend typeNode = root == null ? null : root.GetFirstChildByName(typeName);
            XmlNodeExtend node = typeNode == null ? null : typeNode.GetFirstChildByName(kind);
            return node == null ? new List<SystemParameteInfo>() : ReadChildren(node);
        }

        private static List<SystemParameteInfo> ReadChildren(XmlNodeExtend node)
        {
            List<SystemParameteInfo> list = new List<SystemParameteInfo>();
            foreach (XmlNodeExtend child in node.GetChildren())
            {
                SystemParameteInfo info = new SystemParameteInfo();
                info.Name = child.GetAttribute("名称");
                info.Remark = child.GetAttribute("备注");
                // A node with no children gets an empty Child list, which AddLeaves takes as the
                // mark of a leaf.
                info.Child = ReadChildren(child);
                list.Add(info);
            }
            return list;
        }

        private static XmlNodeExtend LoadRoot(string path)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            // File.Exists is checked first, so a missing file gives null without calling Load. A
            // failed Load also gives null, and callers treat null as empty.
            return File.Exists(path) && doc.Load(path, false) ? doc.GetRootNode() : null;
        }
    }
}
