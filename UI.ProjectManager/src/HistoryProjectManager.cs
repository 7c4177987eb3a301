/*
 * Keeps a most-recent-first list of opened project paths, up to 20, mirrored as Item children with
 * a Path attribute under the UserProjectHistory node of the settings document. LoadHistoryProject
 * fills the list and remembers the node. AddHistoryProject and RemoveHistoryProject change the
 * list and the node together, mark the change and call SaveHistoryProject, which writes only when
 * something changed. All state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;

using Data.DataAccess;
using Base.BaseSetting;



namespace UI.ProjectManager
{
    /// <summary>
    /// 历史工程管理
    /// </summary>

    public class HistoryProjectManager
    {
        #region 公共属性

        /// <summary>
        /// Index 0 is the most recent path; LoadHistoryProject appends to this list without
        /// clearing it, so entries already present stay.
        /// </summary>
        public static List<string> HistoryProjectList = new List<string>();//历史工程列表

        #endregion

        private static XmlNodeExtend m_historyNode = null;
        private static int m_iMaxCount = 20;
        /// <summary>
        /// Set by Add and Remove after they edit the node, and cleared once saved.
        /// </summary>
        private static bool m_bModified = false;//是否修改。

        /// <summary>
        /// 加载历史工程
        /// </summary>
        public static void LoadHistoryProject()
        {
            XmlDocumentExtend xmlDocument = SystemPathConfig.LoadXml();
            if (null == xmlDocument)
            {
                PopMessage.PopupMessage("加载配置文件失败！");
                return;
            }

            XmlNodeExtend rootNode = xmlDocument.GetRootNode();
            if (null == rootNode)
            {
                PopMessage.PopupMessage("加载配置文件失败！");
                return;
            }

            XmlNodeExtend historyChildNode = rootNode.GetFirstChildByName("UserProjectHistory");
            if (null == historyChildNode)
            {
                PopMessage.PopupMessage("加载配置文件失败！");
                return;
            }
            m_historyNode = historyChildNode;


            // Children keep document order, so the first Item becomes index 0; items with a blank
            // Path are skipped.
            foreach (XmlNodeExtend childeNode in historyChildNode.GetChildren())
            {
                string sAttPath = childeNode.GetAttribute("Path");
                if (CommonFunctions.IsBlank(sAttPath))
                    continue;
                HistoryProjectList.Add(sAttPath);
            }
        }

//保存历史工程
public static void SaveHistoryProject()
        {
            // Nothing is written unless an edit has been made since the last save, so repeated
            // calls write nothing.
            if (m_bModified)
            {
                SystemPathConfig.SaveXmlNoLoad();

                m_bModified = false;
            }
        }

        /// <summary>
        /// LoadXml replaces the settings document each time a settings dialog opens, so the node is taken from the
        /// document held now (the one held before stays where there is none).
        /// </summary>
        private static void TakeHistoryNodeOfCurrentDocument()
        {
            m_historyNode = SystemPathConfig.ConfigDocument?.GetRootNode()?.GetFirstChildByName("UserProjectHistory") ?? m_historyNode;
        }

//添加历史项目
public static void AddHistoryProject(string projectFilePath)
        {
            // Paths of missing files, or of file types other than the four project types, are
            // ignored.
            if (!System.IO.File.Exists(projectFilePath))
                return;

            if (!projectFilePath.EndsWith(SystemPath.DISTRIBUTION_RATION_FILE_TYPE)
                && !projectFilePath.EndsWith(SystemPath.DISTRIBUTION_BILL_FILE_TYPE)
                && !projectFilePath.EndsWith(SystemPath.OLD_DISTRIBUTION_BILL_FILE_TYPE)
                && !projectFilePath.EndsWith(SystemPath.BATCH_PROJECT_FILE_TYPE))
                return;

            TakeHistoryNodeOfCurrentDocument();
            int index = HistoryProjectList.IndexOf(projectFilePath);
            // A path already at the top needs no change, so nothing is marked or saved.
            if (0 == index)
                return;

            // An existing path is moved: it is first removed from both the list and the node, so
            // the count drops and no eviction follows. Example: [A, B, C] plus C gives [C, A, B].
            if (HistoryProjectList.Exists(p => p.Equals(projectFilePath)))
            {
                HistoryProjectList.Remove(projectFilePath);
                XmlNodeExtend xmlNode = m_historyNode.GetChildren().Find(p => p.GetAttribute("Path").Equals(projectFilePath));
                if (null != xmlNode)
                {
                    m_historyNode.DeleteChild(xmlNode);
                }
            }

            // At the limit of 20, the last and oldest entry is dropped from both the list and the
            // node, so the count stays 20 after the insert.
            if (HistoryProjectList.Count == m_iMaxCount)
            {
                string filePath = HistoryProjectList[HistoryProjectList.Count - 1];
                HistoryProjectList.RemoveAt(HistoryProjectList.Count - 1);
                List<XmlNodeExtend> childList = m_historyNode.GetChildren();
                XmlNodeExtend chilNode = childList.Find(p => p.GetAttribute("Path").Equals(filePath));
                if (null != chilNode)
                {
                    m_historyNode.DeleteChild(chilNode);
                }
            }

            XmlNodeExtend newChildNode = new XmlNodeExtend();
            newChildNode.Name = "Item";
            newChildNode.SetAttribute("Path", projectFilePath);
            // Inserting at position 0 in the node keeps the XML in the same order as the list.
            m_historyNode.InsertChild(newChildNode, 0);


            HistoryProjectList.Insert(0, projectFilePath);
            m_bModified = true;

            SaveHistoryProject();
        }

//移除历史项目
public static void RemoveHistoryProject(string projectFilePath)
        {
            if (!HistoryProjectList.Exists(p => p.Equals(projectFilePath)))
                return;

            TakeHistoryNodeOfCurrentDocument();
            HistoryProjectList.Remove(projectFilePath);
            List<XmlNodeExtend> childList = m_historyNode.GetChildren();
            XmlNodeExtend chilNode = childList.Find(p => p.GetAttribute("Path").Equals(projectFilePath));
            // Without a matching node the path is still gone from the list, but nothing is marked
            // modified or saved.
            if (null == chilNode)
                return;
            m_historyNode.DeleteChild(chilNode);

            m_bModified = true;

            SaveHistoryProject();
        }

    }
}
