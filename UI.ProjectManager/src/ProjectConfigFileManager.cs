/*
 * Reads and writes a project's grid layout settings as XML: two column lists, each with its frozen
 * column index (one for the bill combination view, one for the quantity edit view), plus the bill
 * code ordering. Open fills the public fields from either a plain XML file or an entry found
 * inside a zip archive. Save builds the same BaseRootNode/ColumnFoumatNode/BillVersionNode tree
 * from those fields. LoadColumnFoumatXml and SaveColumnFoumatXml convert between one list and the
 * child nodes of a node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1Command;
using System.IO;
using Data.DataAccess;

using Base.BaseSetting;
using Base.BaseData;



namespace UI.ProjectManager
{
    public class ProjectConfigFileManager
    {
        #region 变量定义

        public DataList<DefineColumn> BillCombinationNodeList = new DataList<DefineColumn>();  //清单组价界面-显示列
        /// <summary>
        /// -1 is kept when the file has no CombinationColumnNode; Save writes the current value
        /// back in every case.
        /// </summary>
        public int BillCombinationFrozenIndex = -1;//冻结列

        public DataList<DefineColumn> BillQuantityEditNodeList = new DataList<DefineColumn>();  //工程量编辑界面-显示列
        public int BillQuantityEditFrozenIndex = -1;//冻结列

        /// <summary>
        /// Defaults to QuantityEdit, which Open also falls back to for any text it does not
        /// recognise.
        /// </summary>
        public Base.BaseData.DefineEnum.BillCodeFillType CodeFillType = Base.BaseData.DefineEnum.BillCodeFillType.QuantityEdit;//编码排列方式

        #endregion


        /// <summary>
        /// Returns false only when the document cannot be loaded or has no root; missing child
        /// nodes leave the matching fields at their present values and still return true.
        /// </summary>
        public bool Open(string path, string fileFilter, bool bZipFile)
        {
            XmlDocumentExtend xmlDocument = new XmlDocumentExtend();
            string fileName = null;
            //如果是按压缩文件处理失败则退出

            if (bZipFile)
            {
                //获得压缩包的文件名
                fileName = GetFileName(path, "工程配置" + fileFilter);
                // An archive with no matching entry counts as success: nothing is read and every
                // field keeps its value.
                if (fileName == null)
                    return true;

                if (!xmlDocument.Load(path, fileName, 2048, "", false))
                    return false;
            }
            else
            {
                //如果是按普通xml文件处理失败则退出
                if (!xmlDocument.Load(path, false))
                    return false;
            }



            //得到工程配置根结点
            XmlNodeExtend projectConfigNode = xmlDocument.GetRootNode();
            if (null == projectConfigNode)
                return false;

            //加载列配置
            XmlNodeExtend columnFoumatNode = projectConfigNode.GetFirstChildByName("ColumnFoumatNode");
            if (columnFoumatNode != null)
            {
                XmlNodeExtend billingNode = columnFoumatNode.GetFirstChildByName("BillVersionNode");  //计价格式列配置
                if (billingNode != null)
                {
                    //清单组价格式列配置
                    XmlNodeExtend combinationNode = billingNode.GetFirstChildByName("CombinationColumnNode");
                    if (combinationNode != null)
                    {
                        //冻结列
                        BillCombinationFrozenIndex = combinationNode.GetAttribute("BillCombinationFrozenIndex").ToInt();
                        //解析清单组价格式配置                        
                        LoadColumnFoumatXml(combinationNode, BillCombinationNodeList);
                    }

                    //工程量编辑格式显示列配置
                    XmlNodeExtend quantityEditNode = billingNode.GetFirstChildByName("QuantityEditNodeColumnNode");
                    if (quantityEditNode != null)
                    {
                        //冻结列
                        BillQuantityEditFrozenIndex = quantityEditNode.GetAttribute("BillQuantityEditNodeFrozenIndex").ToInt();
                        //解析工程量编辑格式配置                        
                        LoadColumnFoumatXml(quantityEditNode, BillQuantityEditNodeList);
                    }
                    //编码排列方式
                    XmlNodeExtend ccNode = billingNode.GetFirstChildByName("BillCodeOrderTypeNode");
                    if (ccNode != null)
                    {
                        string codeFillType = ccNode.GetAttribute("BillCodeFillType");
                        // Only two texts are matched; the text Save writes for QuantityEdit falls
                        // into the last branch, like any other text.
                        if (codeFillType.Equals("按组件录入界面排序"))
                        {
                            CodeFillType = Base.BaseData.DefineEnum.BillCodeFillType.Combination;
                        }
                        else if (codeFillType.Equals("不补位排序"))
                        {
                            CodeFillType = Base.BaseData.DefineEnum.BillCodeFillType.UnFill;
                        }
                        else
                        {
                            CodeFillType = Base.BaseData.DefineEnum.BillCodeFillType.QuantityEdit;
                        }
                    }

                }
            }
            return true;
        }

        //保存工程配置文件
        public bool Save(string path, bool bZipFile)
        {
            // A fresh document is built every time, so the output holds only what the fields hold
            // now.
            XmlDocumentExtend xmlDocument = new XmlDocumentExtend();
            XmlNodeExtend rootNode = new XmlNodeExtend();
            rootNode.Name = "BaseRootNode";
            xmlDocument.SetRootNode(rootNode);

            //保存列配置
            XmlNodeExtend columnFoumatNode = new XmlNodeExtend();
            columnFoumatNode.Name = "ColumnFoumatNode";
            rootNode.AddChild(columnFoumatNode);

            //计价格式
            XmlNodeExtend billingNode = new XmlNodeExtend();
            billingNode.Name = "BillVersionNode";
            columnFoumatNode.AddChild(billingNode);

            //组价格式列配置
            XmlNodeExtend combinationNode = new XmlNodeExtend();
            combinationNode.Name = "CombinationColumnNode";
            combinationNode.SetAttribute("BillCombinationFrozenIndex", BillCombinationFrozenIndex.ToString());
            billingNode.AddChild(combinationNode);

            // Both lists use the child name ColumnNode; Load does not check child names, as it
            // reads every child of the node.
            SaveColumnFoumatXml(combinationNode, "ColumnNode", BillCombinationNodeList);

            //工程量编辑格式列配置
            XmlNodeExtend quantityEditNode = new XmlNodeExtend();
            quantityEditNode.Name = "QuantityEditNodeColumnNode";
            quantityEditNode.SetAttribute("BillQuantityEditNodeFrozenIndex", BillQuantityEditFrozenIndex.ToString());
            billingNode.AddChild(quantityEditNode);

            SaveColumnFoumatXml(quantityEditNode, "ColumnNode", BillQuantityEditNodeList);

            //编码排列顺序
            XmlNodeExtend ccNode = new XmlNodeExtend();
            ccNode.Name = "BillCodeOrderTypeNode";

            // Each enum value maps to one fixed text; a value outside the three cases leaves the
            // node without the attribute.
            switch (CodeFillType)
            {
                case Base.BaseData.DefineEnum.BillCodeFillType.QuantityEdit:
                    ccNode.SetAttribute("BillCodeFillType", "按工程量编辑界面排序");
                    break;
                case Base.BaseData.DefineEnum.BillCodeFillType.Combination:
                    ccNode.SetAttribute("BillCodeFillType", "按组件录入界面排序");
                    break;
                case Base.BaseData.DefineEnum.BillCodeFillType.UnFill:
                    ccNode.SetAttribute("BillCodeFillType", "不补位排序");
                    break;
            }
            billingNode.AddChild(ccNode);

            if (bZipFile)
            {
                // The entry is named 工程配置 plus RESOURCE_FILE_TYPE, the name GetFileName looks for
                // when Open gets an empty fileFilter.
                string fileName = "工程配置";
                if (fileName == string.Empty)
                    return false;
                fileName = fileName + SystemPath.RESOURCE_FILE_TYPE;
                return xmlDocument.Save(path, fileName, "", false, false);
            }
            else
            {
                return xmlDocument.Save(path, false, false);
            }
        }




        #region 额外的一些方法

        //载入列顺序
        public void LoadColumnFoumatXml(XmlNodeExtend currentNode, DataList<DefineColumn> columnNodeList)
        {
            // Each child becomes one DefineColumn added to the end of the given list; columns
            // already in the list are kept, so reading into a filled list yields both.
            foreach (XmlNodeExtend childNode in currentNode.GetChildren())
            {
                DefineColumn columnNode = new DefineColumn();
                columnNode.Name = childNode.GetAttribute("Name");
                columnNode.Caption = childNode.GetAttribute("Caption");
                columnNode.ParentName = childNode.GetAttribute("ParentName");
                columnNode.Visable = childNode.GetAttribute("Visable").ToBool();
                columnNode.Width = childNode.GetAttribute("Width").ToInt();

                columnNodeList.Add(columnNode);
            }
        }

        //保存列顺序
        public void SaveColumnFoumatXml(XmlNodeExtend rootNode, string childName, DataList<DefineColumn> columnNodeList)
        {
            foreach (DefineColumn column in columnNodeList)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = childName;
                childNode.SetAttribute("Name", column.Name);
                childNode.SetAttribute("Caption", column.Caption);
                childNode.SetAttribute("ParentName", column.ParentName);
                // Visable and Width are written as text with ToString; Load turns them back with
                // ToBool and ToInt.
                childNode.SetAttribute("Visable", column.Visable.ToString());
                childNode.SetAttribute("Width", column.Width.ToString());
                rootNode.AddChild(childNode);
            }
        }

        //得到指定的文件名
        private string GetFileName(string path, string filterName)
        {
            // A null path gives null, which Open treats as no matching entry.
            if (path == null)
                return null;

            //按指定的类型读取文件
            IList<string> files = ZipUtil.ReadFileList(path, "");

            //返回第一个匹配的文件
            foreach (string file in files)
            {
                string s1 = Path.GetFileName(file);
                // The first name in archive order that starts with the filter and ends with
                // RESOURCE_FILE_TYPE wins; later matches are ignored.
                if (s1.StartsWith(filterName) && s1.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
                    return s1;
            }
            return null;
        }
        
        #endregion
    }
}
