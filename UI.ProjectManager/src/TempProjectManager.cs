/*
 * Keeps automatic-save copies of open projects: an XML mapping file in the application folder
 * pairs each project path with a backup file under Backup. TempProjectManager holds that mapping
 * in static fields shared by all callers, so LoadTempFile must run before AddTempFile,
 * RemoveTempFile or GetTempFile, which return false or empty while no root node is loaded. Each
 * change marks the mapping modified and writes it through SaveTempFile. ProjectTypicalManager
 * separately reads and writes material index rules and an index type to an XML file, optionally
 * zipped.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using Data.DataAccess;
using System.IO;
using Base.BaseSetting;

namespace UI.ProjectManager
{
    public class TempProjectManager
    {
        /// <summary>
        /// Static state shared by the whole process: the loaded mapping document, its ROOT node,
        /// and whether it has unsaved changes.
        /// </summary>
        static XmlDocumentExtend m_xmlDocumentExtend = null;
        static XmlNodeExtend m_rootNode = null;
        static bool m_bModified = false;
        static string m_tempMapFilePath = SystemPath.ApplicationPath + "\\ProjectRecover" + SystemPath.RESOURCE_FILE_TYPE;
        static string m_tempFileFolder = SystemPath.ApplicationPath + "\\Backup\\";

        /// <summary>
        /// Replaces any in-memory mapping with an empty ROOT document and writes it to the mapping
        /// path; it always returns true, and because the document stays loaded, a following
        /// LoadTempFile skips reading and cleanup.
        /// </summary>
        public static bool CreateTempFile()
        {
            m_xmlDocumentExtend = new XmlDocumentExtend();
            m_rootNode = new XmlNodeExtend();
            m_rootNode.Name = "ROOT";
            m_xmlDocumentExtend.SetRootNode(m_rootNode);
            m_xmlDocumentExtend.Save(m_tempMapFilePath, true, false);
            return true;
        }

        public static bool LoadTempFile()
        {
            try
            {
                if (!File.Exists(m_tempMapFilePath))
                {
                    if (!CreateTempFile())
                    {
                        return false;
                    }
                }

                // Loading and cleanup happen only once per process: when a document is already
                // held, including one just made by CreateTempFile, the method returns true without
                // reading the file.
                if (null == m_xmlDocumentExtend)
                {
                    m_xmlDocumentExtend = new XmlDocumentExtend();
                    if (!m_xmlDocumentExtend.Load(m_tempMapFilePath, false))
                    {
                        PopMessage.PopupMessage("加载临时工程映射文件:" + m_tempMapFilePath + "失败！");
                        return false;
                    }

                    m_rootNode = m_xmlDocumentExtend.GetRootNode();

                    if (null == m_rootNode)
                    {
                        PopMessage.PopupMessage("获取临时工程映射文件:" + m_tempMapFilePath + "根节点失败！");
                        return false;
                    }

                    //清理无效记录
                    XmlNodeExtend tempNode = null;
                    string projectFilePath = string.Empty;
                    string tempFilePath = string.Empty;

                    // The index advances only when an entry is kept, because DeleteChild shifts
                    // later children down; with entries A (project gone) and B (project present),
                    // A is deleted at 0, B moves to 0 and is kept, then i becomes 1 and the loop
                    // ends.
                    for (int i = 0; i < m_rootNode.GetChildren().Count; )
                    {
                        tempNode = m_rootNode.GetChildren()[i];
                        projectFilePath = tempNode.GetAttribute("Path");
                        tempFilePath = tempNode.GetAttribute("TempPath");

                        // An entry whose project file no longer exists is dropped together with
                        // its backup copy, if that copy is still on disk.
                        if (!File.Exists(projectFilePath))
                        {
                            m_bModified = true;
                            m_rootNode.DeleteChild(tempNode);

                            if (File.Exists(tempFilePath))
                            {
                                File.Delete(tempFilePath);
                            }
                        }
                        else
                        {
                            i++;
                        }
                    }

                    if (m_bModified)
                    {
                        SaveTempFile();
                    }
                }
            }
            catch (Exception e)
            {
                PopMessage.PopupMessage("加载临时工程映射文件异常！");
                PopMessage.WriteLog(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes the whole backup folder recursively and then the mapping file; the static
        /// document and root node stay in memory.
        /// </summary>
        public static bool DeleteTempFile()
        {
            try
            {
                if (Directory.Exists(m_tempFileFolder))
                {
                    Directory.Delete(m_tempFileFolder, true);
                }

                if (File.Exists(m_tempMapFilePath))
                {
                    File.Delete(m_tempMapFilePath);
                }
            }
            catch (Exception e)
            {
                PopMessage.PopupMessage("删除临时工程映射文件异常！");
                PopMessage.WriteLog(e);
                return false;
            }

            return true;
        }

        public static bool SaveTempFile()
        {
            // Writes only when something changed and a document is loaded, otherwise returns false
            // without error; the flag is cleared before writing, so it stays cleared even when
            // Save reports failure.
            if (m_bModified && null != m_xmlDocumentExtend)
            {
                m_bModified = false;
                return m_xmlDocumentExtend.Save(m_tempMapFilePath, true, false);
            }

            return false;
        }

        /// <summary>
        /// 添加临时文件
        /// </summary>
        /// <returns></returns>
        public static bool AddTempFile(ProjectEntity projectEntity, string projectFilePath)
        {
            try
            {
                // Needs LoadTempFile to have set the root node first.
                if (null == m_rootNode) return false;

                if (!Directory.Exists(m_tempFileFolder))
                {
                    Directory.CreateDirectory(m_tempFileFolder);
                }

                // Entries match by exact, case-sensitive string comparison of the Path attribute,
                // so two spellings of one path get separate entries.
                XmlNodeExtend foundNode = m_rootNode.GetChildren().Find(
                    p => CommonFunctions.IsNotBlank(p.GetAttribute("Path")) && p.GetAttribute("Path").Equals(projectFilePath)
                    );

                string tempFilePath = string.Empty;
                if (null == foundNode)//找不到就添加
                {
                    // A new backup is named by a GUID plus the project's extension, e.g. project
                    // a.prj gets Backup\<guid>.prj in the application folder.
                    string tempFileName = GuidExtend.GenGuidWithBars();
                    string fileSuffix = Path.GetExtension(projectFilePath);

                    tempFilePath = m_tempFileFolder + tempFileName + fileSuffix;

                    foundNode = new XmlNodeExtend();

                    //由工程文件路径,和临时工程文件路径构成一个关系节点
                    foundNode.Name = "ITEM";
                    m_rootNode.AddChild(foundNode);

                    foundNode.SetAttribute("Path", projectFilePath);
                    foundNode.SetAttribute("TempPath", tempFilePath);
                }
                else
                {
                    // An existing entry keeps its backup path, so repeated automatic saves of one
                    // project overwrite the same file.
                    tempFilePath = foundNode.GetAttribute("TempPath");
                }


                // The project is written to the backup path before the mapping is saved, and the
                // mapping is marked modified even when the entry already existed.
                ProjectEntityManager.AutoSaveProject(projectEntity, tempFilePath);

                m_bModified = true;
                SaveTempFile();
            }
            catch (Exception e)
            {
                PopMessage.PopupMessage("添加临时工程文件异常");
                PopMessage.WriteLog(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 移除临时文件
        /// </summary>
        /// <returns></returns>
        public static bool RemoveTempFile(string projectFilePath)
        {
            try
            {
                // Returns false, not an error, when nothing is loaded, no entry matches, or the
                // entry has a blank TempPath.
                if (null == m_rootNode || m_rootNode.GetChildren().Count <= 0)
                {
                    return false;
                }

                XmlNodeExtend foundNode = m_rootNode.GetChildren().Find(
                    delegate(XmlNodeExtend linkNode)
                    {
                        if (CommonFunctions.IsNotBlank(linkNode.GetAttribute("Path")) &&
                            linkNode.GetAttribute("Path").Equals(projectFilePath))
                        {
                            return true;
                        }

                        return false;
                    }
                    );

                if (null == foundNode)
                {
                    return false;
                }

                string tempFilePath = foundNode.GetAttribute("TempPath");
                if (CommonFunctions.IsBlank(tempFilePath))
                {
                    return false;
                }

                // The entry is removed from memory before the backup file is deleted; if deletion
                // throws, the catch reports it and the mapping file is not rewritten.
                m_rootNode.DeleteChild(foundNode);

                File.Delete(tempFilePath);

                m_bModified = true;
                SaveTempFile();
            }
            catch (Exception e)
            {
                PopMessage.PopupMessage("移除临时工程文件异常");
                PopMessage.WriteLog(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up the backup path for a project, returning an empty string when the mapping is
        /// not loaded, no entry matches, or TempPath is blank; it reads only the in-memory mapping.
        /// </summary>
        public static string GetTempFile(string projectFilePath)
        {
            if (null == m_rootNode || m_rootNode.GetChildren().Count <= 0)
            {
                return string.Empty;
            }

            XmlNodeExtend foundNode = m_rootNode.GetChildren().Find(
                    p => CommonFunctions.IsNotBlank(p.GetAttribute("Path")) && p.GetAttribute("Path").Equals(projectFilePath)
                );


            if (null == foundNode)
            {
                return string.Empty;
            }

            string tempFilePath = foundNode.GetAttribute("TempPath");
            if (CommonFunctions.IsBlank(tempFilePath))
            {
                return string.Empty;
            }

            return tempFilePath;
        }
    }


    /// <summary>
    /// Holds material index rules and one material index type and moves them to and from a single
    /// XML file.
    /// </summary>
    public class ProjectTypicalManager
    {
        public RuleDictionary MaterialIndexRule = new RuleDictionary();
        public MaterialIndexTypeEntity MaterialIndexType = new MaterialIndexTypeEntity("", "");


        /// <summary>
        /// Adds to the current rules rather than replacing them; missing IndexRuleNode or
        /// MaterialIndexNode sections are skipped and still count as success, and only a failed
        /// load or missing root returns false.
        /// </summary>
        public bool Open(string path, bool bZipFile)
        {
            XmlDocumentExtend xmlDocumentExtend = new XmlDocumentExtend();

            if (bZipFile)
            {
                string path2 = "ZIP_PASSWORD_PLACEHOLDER";
                if (!xmlDocumentExtend.Load(path, path2 + SystemPath.RESOURCE_FILE_TYPE, 2048, "", false)) return false;
            }
            else
            {
                if (!xmlDocumentExtend.Load(path, false)) return false;
            }

            XmlNodeExtend baseRootNode = xmlDocumentExtend.GetRootNode();
            if (null == baseRootNode) return false;

            // The root node's name is not checked, so any XML with these child sections loads.
            XmlNodeExtend indexRuleNode = baseRootNode.GetFirstChildByName("IndexRuleNode");
            if (null != indexRuleNode)
            {
                foreach (XmlNodeExtend indexRuleChild in indexRuleNode.GetChildren())
                {
                    string materialPropValue = indexRuleChild.GetAttribute("MaterialPropValue");

                    // A MaterialPropValue already present, from this file or from earlier, keeps
                    // its first MaterialIndex and later duplicates are ignored.
                    if (!this.MaterialIndexRule.ContainsKey(materialPropValue))
                    {
                        this.MaterialIndexRule.Add(materialPropValue, indexRuleChild.GetAttribute("MaterialIndex"));
                    }
                }
            }


            XmlNodeExtend indexChildNode = baseRootNode.GetFirstChildByName("MaterialIndexNode");
            if (null != indexChildNode)
            {
                this.MaterialIndexType.LoadXmlStorage(indexChildNode);
            }

            return true;
        }


        /// <summary>
        /// Rebuilds the whole file from the current state: a BaseRootNode holding IndexRuleNode,
        /// with one child per rule carrying key and value as attributes, and MaterialIndexNode
        /// filled by MaterialIndexType. Both sections are written even when empty, which Open reads
        /// back as no rules.
        /// </summary>
        public bool Save(string path, bool bZipFile)
        {
            XmlDocumentExtend xmlDocumentExtend = new XmlDocumentExtend();

            XmlNodeExtend baseRootNode = new XmlNodeExtend();
            baseRootNode.Name = "BaseRootNode";
            xmlDocumentExtend.SetRootNode(baseRootNode);

            //保存材料规则指标设置
            XmlNodeExtend indexRuleNode = new XmlNodeExtend();
            indexRuleNode.Name = "IndexRuleNode";
            baseRootNode.AddChild(indexRuleNode);

            if (this.MaterialIndexRule.Count > 0)
            {
                foreach (KeyValuePair<string, string> keyPair in MaterialIndexRule)
                {
                    XmlNodeExtend child = new XmlNodeExtend();
                    child.SetAttribute("MaterialPropValue", keyPair.Key);
                    child.SetAttribute("MaterialIndex", keyPair.Value);

                    indexRuleNode.AddChild(child);
                }
            }

            //保存材料指标类型
            XmlNodeExtend indexChildNode = new XmlNodeExtend();
            indexChildNode.Name = "MaterialIndexNode";
            baseRootNode.AddChild(indexChildNode);

            this.MaterialIndexType.SaveXmlStorage(indexChildNode);

            // The zip branch passes the same fixed string joined with the resource file type that
            // Open passes, so files written here with bZipFile true can be read by Open with
            // bZipFile true.
            if (bZipFile)
            {
                string password = "ZIP_PASSWORD_PLACEHOLDER" + SystemPath.RESOURCE_FILE_TYPE;

                return xmlDocumentExtend.Save(path, password, "", false, false);
            }
            else
            {
                return xmlDocumentExtend.Save(path, false, false);
            }
        }
    }
}
