/*
 * Migration utility for an older standard-design library. Constructing it reads the catalog
 * template file into CatalogDectionary, which maps each leaf catalog title to its full dotted
 * path. UpdateBelongCatalog sets each standard design's professional type from a quantity's path
 * and can also rewrite every direct quantity's BelongCatalog to the template's full path, logging
 * misses to ErrorList and printing them to the console. Separate methods export materials and
 * equipment to a tab-separated file and wrap bill formulas in a division by 100.
 */
#region Using Derivatives

using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Base.BaseData;
using Data.DataAccess;

#endregion

namespace Model.ResourceModel
{
    /// <summary>
    /// 升级工具，将旧版本升级
    /// </summary>
    public class UpdateTool
    {
        /// <summary>
        /// 模板文件路径
        /// </summary>
        private string m_filePath = Base.BaseSetting.SystemPath.CatalogTemplatePath;
        /// <summary>
        /// 记录出错的标准设计编号
        /// </summary>
        public List<string> ErrorList = new List<string>();
        /// <summary>
        /// 记录标准设计编号与取费类目对取关系的字典
        /// </summary>
        public Dictionary<string, string> CatalogDectionary = new Dictionary<string, string>();

        /// <summary>
        /// The dictionary is filled once here. If the template cannot be loaded, or its root has no
        /// attributes, the dictionary stays empty and every later lookup ends in ErrorList.
        /// </summary>
        public UpdateTool()
        {
            InitCatalog();
        }

        /// <summary>
        /// 加载标准取费类目的字典
        /// </summary>
        /// <returns></returns>
        private void InitCatalog()
        {
            XmlDocumentExtend xml = new XmlDocumentExtend();
            if (!xml.Load(m_filePath, false)) return;

            XmlNodeExtend rootNode = xml.GetRootNode();
            // A root without attributes is treated as an unusable template.
            if (rootNode == null || rootNode.Attributes == null || rootNode.Attributes.Count == 0)
                return;

            //检索子节点
            List<XmlNodeExtend> nodeList = rootNode.GetChildrenByName("CATALOG_ITEM");
            foreach (XmlNodeExtend node in nodeList)
            {
                // Top-level items start with an empty prefix, so their full name is just their own
                // title.
                ScanCatalog(node, "");
            }
        }

        /// <summary>
        /// 记录标准设计编号与取费类目对取关系的字典
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        private void ScanCatalog(XmlNodeExtend parentNode, string name)
        {
            string title = parentNode.GetAttribute("名称");
            string type = parentNode.GetAttribute("类别");
            string fullName = "";
            // Builds the dotted path top-down. For example, a root titled A with child B and leaf
            // C gives the paths "A", "A.B" and "A.B.C".
            if (name == null || name == "")
            {
                fullName = title;
            }
            else
            {
                fullName = name + "." + title;
            }

            List<XmlNodeExtend> nodeList = parentNode.GetChildrenByName("CATALOG_ITEM");
            // Only leaves are recorded in the dictionary. Inner items just pass their path down to
            // their children.
            if (nodeList.Count == 0)
            {
                //取费类目
                if (title == "电缆防火")
                {
                    // Under cable line engineering the key becomes "电缆线路工程.电缆防火", so this title
                    // does not collide with the same title in other branches.
                    if (fullName.Contains("电缆线路工程"))
                    {
                        title = "电缆线路工程." + title;
                    }
                }
                // Dictionary.Add throws on a duplicate key, so leaf titles must be unique across
                // the template after this qualification.
                CatalogDectionary.Add(title, fullName);
            }
            else
            {
                foreach (XmlNodeExtend node in nodeList)
                {
                    ScanCatalog(node, fullName);
                }
            }
        }

        /// <summary>
        /// 更新所属项目划分。
        /// 1.本次更新基于建立在专业基础上，所以必须重新生成专业字段。
        /// 2.其次是将相关单项的标准设计的所属项目划分名称更改。 
        /// </summary>
        /// <param name="libManager">当前标准设计管理器</param>
        /// <param name="bRefreshBelongDesc">是否只更新专业类型</param>
        public void UpdateBelongCatalog(StandardDesignLibManager libManager, bool bRefreshBelongDesc)
        {
            //检索当前标准设计
            IEnumerable<ResStandardDesignEntity> stdDesigns = libManager.CatalogRoot.GetChildrenEnumerator()
                .Where(p => p.TypeID == DefineEnum.ResCatalogType.COMNATION)
                .Select(p => p as ResStandardDesignEntity);

            //检索定额
            bool isFind = false;
            string[] arrTemp;
            string professinal;
            // Designs come from the catalog root's children enumerator, filtered to the COMNATION
            // type.
            foreach (ResStandardDesignEntity stdDesign in stdDesigns)
            {
                // Reset for each design, so every design takes its type from its own first
                // quantity whose path names a known profession.
                isFind = false;
                foreach (ResQuantityBaseEntity quantity in stdDesign.QuantityRoot.Children)
                {
                    if (!isFind)
                    {
                        // Uses the second segment of the path. For example, "X.架空线路工程.Y" gives
                        // OVERHEADLINES. Paths with two or fewer segments, or an unknown second
                        // segment, leave isFind false so that the next quantity is tried. If none
                        // matches, the type stays unchanged.
                        arrTemp = quantity.BelongCatalog.Split('.');
                        if (arrTemp.Length > 2)
                        {
                            professinal = arrTemp[1];
                            switch (professinal)
                            {
                                case "配电站（开关站）工程":
                                    stdDesign.ProfessinalType = DefineEnum.ModelProfessionalType.SUBSTATION;
                                    isFind = true;
                                    break;
                                case "架空线路工程":
                                    stdDesign.ProfessinalType = DefineEnum.ModelProfessionalType.OVERHEADLINES;
                                    isFind = true;
                                    break;
                                case "电缆线路工程":
                                    stdDesign.ProfessinalType = DefineEnum.ModelProfessionalType.CABLES;
                                    isFind = true;
                                    break;
                                case "通信及调度自动化":
                                    stdDesign.ProfessinalType = DefineEnum.ModelProfessionalType.COMMUNICATION;
                                    isFind = true;
                                    break;
                                case "工程相关单项工程":
                                    stdDesign.ProfessinalType = DefineEnum.ModelProfessionalType.SINGLEPROJECT;
                                    isFind = true;
                                    break;
                            }
                        }
                    }

                    // When bRefreshBelongDesc is true, only the professional type is refreshed.
                    // Otherwise every direct child quantity is remapped, with the design's catalog
                    // name used as the prefix of any error message.
                    if (!bRefreshBelongDesc)
                        UpdateBelongCatalog(quantity, stdDesign.CatalogName);
                }
            }

            // Errors are printed after all designs are processed. ErrorList is never cleared, so a
            // second call prints the earlier errors again.
            foreach (string str in ErrorList)
            {
                Console.WriteLine(str);
            }
        }

        /// <summary>
        /// 更新取费类目
        /// </summary>
        /// <param name="quantity">项目</param>
        /// <param name="errorMsg">出错信息</param>
        private void UpdateBelongCatalog(ResQuantityBaseEntity quantity, string errorMsg)
        {
            // An empty path is logged with " NULL". It then has no dot, so nothing else happens to
            // it.
            if (quantity.BelongCatalog == "")
            {
                ErrorList.Add(errorMsg + " NULL");
            }


            // The text after the last dot is taken as the leaf title. A path with no dot, or whose
            // only dot is its first character, is left unchanged and is not reported.
            int lastIndex = quantity.BelongCatalog.LastIndexOf('.');
            if (0 < lastIndex && lastIndex < quantity.BelongCatalog.Length)
            {
                string strResult = quantity.BelongCatalog.Substring(lastIndex + 1);
                // Applies the same qualification as ScanCatalog, so this key can match the
                // dictionary entry for cable fireproofing under cable lines.
                if ("电缆防火" == strResult)
                {
                    if (quantity.BelongCatalog.Contains("电缆线路工程"))
                    {
                        strResult = "电缆线路工程." + strResult;
                    }
                    else
                    {
                        strResult = strResult ?? "";
                    }
                }
                else if (strResult == "变压器安装")
                {
                    // These two branches rename particular leaf titles to the spelling that is
                    // then looked up in the dictionary.
                    strResult = "变压站安装";
                }
                else if (strResult == "调试与试验")
                {
                    strResult = "调试与实验";
                }

                if (CatalogDectionary.ContainsKey(strResult))
                {
                    // Replaces the stored path with the template's full path. For example, a leaf
                    // "C" found under "A.B" becomes "A.B.C".
                    quantity.BelongCatalog = CatalogDectionary[strResult];
                }
                else
                {
                    // An unmatched quantity keeps its old path and is logged with the design name
                    // and that path.
                    ErrorList.Add(errorMsg + "  " + quantity.BelongCatalog);
                }
            }
        }

        /// <summary>
        /// 将材料导出到Excel中，一个格式如下
        /// 供应方	'编号	名称	规格	单位类型
        /// </summary>
        /// <param name="libManager"></param>
        public void ExpStandardDesigMaterialn2Excel(StandardDesignLibManager libManager)
        {
            // The dictionaries are keyed by the whole output row, so identical rows from different
            // designs collapse to a single line.
            IDictionary<string, ResMaterialQuantityEntity> materialQuantityList = new Dictionary<string, ResMaterialQuantityEntity>();
            IDictionary<string, ResEquipmentQuantityEntity> equipmentQuantityList = new Dictionary<string, ResEquipmentQuantityEntity>();

            //检索当前标准设计
            IEnumerable<ResStandardDesignEntity> stdDesigns = libManager.CatalogRoot.GetChildrenEnumerator()
                .Where(p => p.TypeID == DefineEnum.ResCatalogType.COMNATION)
                .Select(p => p as ResStandardDesignEntity);

            //先加载材料
            foreach (var stdDesign in stdDesigns)
            {
                //浏览所有定额对象
                foreach (var quantity in stdDesign.QuantityRoot.GetChildrenEnumerator())
                {
                    ResMaterialQuantityEntity pafQuantity = quantity as ResMaterialQuantityEntity;
                    if (pafQuantity != null)
                    {
                        //检索需要导出的定额
                        string key = pafQuantity.Provider + "\t'" + pafQuantity.Code + "\t"
                            + pafQuantity.Name + "\t" +
                            pafQuantity.Specification + "\t" +
                            pafQuantity.Unit + "\t" +
                            "主材";
                        materialQuantityList[key] = pafQuantity; 

                    }

                }
            }

            // Every write appends, so running the export again adds a second header and repeats
            // all rows in the same file.
            File.AppendAllText(@"C:\Material.csv", "供应方\t编号\t名称\t规格\t单位\t类型", System.Text.Encoding.Unicode);
            File.AppendAllText(@"C:\Material.csv", Environment.NewLine, System.Text.Encoding.Unicode);

            foreach (var kvp in materialQuantityList)
            {
                File.AppendAllText(@"C:\Material.csv", kvp.Key, System.Text.Encoding.Unicode);
                File.AppendAllText(@"C:\Material.csv", Environment.NewLine, System.Text.Encoding.Unicode);
            }


            //加载设备
            foreach (var stdDesign in stdDesigns)
            {
                //浏览所有定额对象
                foreach (var quantity in stdDesign.QuantityRoot.GetChildrenEnumerator())
                {
                    ResEquipmentQuantityEntity pafQuantity = quantity as ResEquipmentQuantityEntity;
                    if (pafQuantity != null)
                    {
                        //检索需要导出的定额
                        string key = pafQuantity.Provider + "\t'" + pafQuantity.Code + "\t"
                            + pafQuantity.Name + "\t" +
                            pafQuantity.Specification + "\t" +
                            pafQuantity.Unit + "\t" +
                            "设备";
                        equipmentQuantityList[key] = pafQuantity;
                    }
                }
            }
            // A blank line separates the equipment rows from the material rows. No second header
            // is written.
            File.AppendAllText(@"C:\Material.csv", Environment.NewLine, System.Text.Encoding.Unicode);
            foreach (var kvp in equipmentQuantityList)
            {
                File.AppendAllText(@"C:\Material.csv", kvp.Key, System.Text.Encoding.Unicode);
                File.AppendAllText(@"C:\Material.csv", Environment.NewLine, System.Text.Encoding.Unicode);
            }

        }

        /// <summary>
        /// 将材料导出到Excel中，一个格式如下
        /// 供应方	'编号	名称	规格	单位类型
        /// </summary>
        /// <param name="libManager"></param>
        public void ExpStandardDesigMaterialn2ExcelByLINQ(StandardDesignLibManager libManager)
        {
        }

        /// <summary>
        /// 在价格计算中，小数括弧的计算结果为1.046或0.965，变为1.0465或0.9645
        /// </summary>
        /// <param name="catalog">标准设计目录</param>
        public void Update100(ResStandardDesignCatalogEntity catalog)
        {
            //检索当前标准设计
            IEnumerable<ResStandardDesignEntity> stdDesigns = catalog.GetChildrenEnumerator()
                .Where(p => p.TypeID == DefineEnum.ResCatalogType.COMNATION)
                .Select(p => p as ResStandardDesignEntity);

            //检索定额
            ResStandardDesignBillEntity billQuantity;
            // Only bill entities that are direct children of each design's quantity root are
            // changed. Other quantity types are skipped.
            foreach (ResStandardDesignEntity stdDesign in stdDesigns)
            {
                foreach (ResQuantityBaseEntity quantity in stdDesign.QuantityRoot.Children)
                {
                    billQuantity = quantity as ResStandardDesignBillEntity;
                    if (billQuantity == null) continue;
                    
                    // The new formula is built from the edit form. For example, "1.046*x" becomes
                    // "(1.046*x)/100".
                    billQuantity.Formula = "(" + billQuantity.FormulaForEdit +")/100";
                }
            }

            // Nothing in this method adds to ErrorList, so this prints only what earlier calls
            // recorded.
            foreach (string str in ErrorList)
            {
                Console.WriteLine(str);
            }
        }
    }
}
