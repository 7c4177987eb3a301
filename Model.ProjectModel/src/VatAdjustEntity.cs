/*
 * Holds a VAT adjustment library as a tree of VatCatalogEntity chapters and resolves a ration code
 * to the VatCoefficientEntity that covers it. GetVatItem keeps only the part before any +, answers
 * from a per-code cache, and otherwise calls SearchVatItem. SearchVatItem splits the code as
 * prefix-number, finds the chapter through GetCatalogByCode, and then picks a coefficient by
 * number range or by an explicit list of codes. The cache lasts as long as the instance, and
 * nothing here clears it when VatCatalogRoot is reloaded.
 */
using System;
using System.Collections.Generic;
using Data.DataAccess;
using System.Collections;
using Base.BaseData;
using Base.BaseSetting;

namespace Model.ProjectModel
{
    public class VatAdjustEntity: XmlStorageBase
    {
        private string vatLibName;

       /// <summary>
       /// 是否进入计算
       /// </summary>
       public bool CalcEnable = false;


        private VatCatalogEntity vatCatalogRoot;

        /// <summary>
        /// Keyed by the code after + trimming; null results are stored too, so a miss is not
        /// searched a second time.
        /// </summary>
        private IDictionary<string, VatCoefficientEntity> VatCache = new Dictionary<string, VatCoefficientEntity>();

        public string VatLibName
        {
            get { return vatLibName; }
            set { vatLibName = value; }
        }
        /// <summary>
        /// 章
        /// </summary>
        public VatCatalogEntity VatCatalogRoot
        {
            get { return vatCatalogRoot; }
            set { vatCatalogRoot = value; }
        }


        /// <summary>
        /// 通过定额获取增值税调整系数
        /// </summary>
        /// <param name="RationCode">定额</param>
        /// <returns>增值税实例</returns>
        public VatCoefficientEntity GetVatItem(string RationCode)
        {

            //相加定额处理
            if (RationCode.IsNotBlank() && RationCode.IndexOf("+") != -1)
            {
                // For example, "12-5+12-6" is looked up as "12-5".
                RationCode = RationCode.Split('+')[0];
            }


            // RationCode must not be null at this point, because a Dictionary rejects null keys.
            if (VatCache.ContainsKey(RationCode))
            {
                return VatCache[RationCode];
            }
            VatCoefficientEntity vatItem= SearchVatItem(RationCode);
            VatCache.Add(RationCode, vatItem);
            return vatItem;

        }

        /// <summary>
        /// 跟据章节代码查询增值税明细
        /// </summary>
        /// <param name="RationCode">章节代码,可包含部分',  开始和截至章节</param>
        /// <returns>增值税实例</returns>
        public VatCoefficientEntity SearchVatItem(string RationCode)
        {
            try
            {

                // For example, "12-34" gives prefix "12" and number "34"; a code with no '-' or
                // with more than one returns null.
                string[] arr = RationCode.Split('-');

                if (!(arr.Length == 2))
                {
                    return null;
                }

                // The prefix selects a chapter by code; if no chapter matches, the result is null.
                VatCatalogEntity node = GetCatalogByCode(VatCatalogRoot, arr[0]);

                if (null == node)
                {
                    return null;
                }

                // A number of 0 sends matching to the ContainCode branch below instead of to the
                // ranges.
                int num = arr[1].ToInt();

                //当定额中有”-”时，通过号段区分
                foreach (VatCoefficientEntity vatCoeff in node.VatCoefficientList)
                {
                    // Ranges are inclusive; for example, 15 matches StartIndex 10 and EndIndex 20.
                    // The first entry in list order wins.
                    if (num != 0 && vatCoeff.StartIndex <= num && vatCoeff.EndIndex >= num)
                    {
                        return vatCoeff;
                    }
                    if (num == 0)  //当定额中没有”-”时，查看号段有无该款定额，
                    {
                        // Appending a comma to both sides matches whole list entries; for example,
                        // "7" with ContainCode "3,7" tests "3,7," for "7,".
                        if (vatCoeff.ContainCode.IsNotBlank() &&
                            (vatCoeff.ContainCode + ",").IndexOf(arr[1] + ",") != -1)
                        {
                           return vatCoeff;
                        }
                    }
                }
            }
            catch
            {
                // Any exception during the search gives null, and GetVatItem then caches that
                // null.
                return null;
            }

            return null;
        }

        /// <summary>
        /// 跟据章节代码获取章节分类
        /// </summary>
        /// <param name="Node">章</param>
        /// <param name="Prefix">代码</param>
        /// <returns>章分类</returns>
        public VatCatalogEntity GetCatalogByCode(VatCatalogEntity Node, string Prefix)
        {

            if (Prefix.IsBlank() || null == Node)
            {
                return null;
            }
            try
            {
                // Children are scanned from last to first. An exact code returns the child at
                // once, while a prefix match recurses into that child and returns its result, even
                // null, without trying the remaining siblings.
                for (int i = Node.Children.Count - 1; i >= 0; i--)
                {
                    VatCatalogEntity child = Node.Children[i];

                    if (child.Code == Prefix)
                    {
                        return child;
                    }
                    // An empty child code matches any prefix, because IndexOf("") is 0.
                    // Coefficient entries are also tree children and carry their chapter's code,
                    // so they take part in this matching.
                    if (Prefix.IndexOf(child.Code) == 0)
                    {
                        return GetCatalogByCode(child, Prefix);
                    }
                }
                return null;

            }
            catch
            {
                return null;
            }

        }


        /// <summary>
        /// 从Xml节点加载配置信息
        /// </summary>
        /// <param name="node">Xml节点</param>
        /// <returns>成功载入返回真，失败为假</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || (null == node.Attributes))
                return false;

            //读入Xml节中的属性
            VatLibName = node.GetAttribute("名称");

            // 是否计算 is optional; when it is missing, CalcEnable keeps its current value.
            if (node.ContainsKey("是否计算"))
            {
                CalcEnable = node.GetAttribute("是否计算").ToBool();
            }
            List<XmlNodeExtend> chapterNodeLst;
            chapterNodeLst = node.GetChildrenByName("VAT_CHAPTER");
            // Each load builds a fresh root that has no code of its own, and each chapter is added
            // whatever its load returns.
            this.VatCatalogRoot = new VatCatalogEntity();
            for (int i = 0; i < chapterNodeLst.Count; i++)
            {
                VatCatalogEntity chapterEntity = new VatCatalogEntity();
                chapterEntity.LoadXmlStorage(chapterNodeLst[i]);
                this.VatCatalogRoot.AddChild(chapterEntity);
            }
            return true;
        }


        /// <summary>
        ///  保存当前配置信息，并建立Xml节点返回
        /// </summary>
        /// <param name="node">当前节点</param>
        /// <returns>返回子节点</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;

            //写入属性到Xml节点中

            node.SetAttribute("名称", VatLibName);

            // This writes True or False, which the load reads back through ToBool.
            node.SetAttribute("是否计算", CalcEnable.ToString());
            // VatCatalogRoot must be set before saving; only its children are written, as
            // VAT_CHAPTER nodes.
            foreach (VatCatalogEntity catalog in VatCatalogRoot.Children)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "VAT_CHAPTER";

                if (catalog.SaveXmlStorage(childNode))
                {
                    node.AddChild(childNode);
                }
            }
            return true;
        }

    }
}
