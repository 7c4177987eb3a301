/*
 * Models an earthwork item as a node in a tree of EarthWorkEntity objects. It holds a formula, pit
 * type, depth, variables, optional pit types with their bill codes, and soil-type shares.
 * LoadXmlStorage fills the scalar fields from Chinese-named attributes and appends VARIABLE,
 * TUNNEL_OPTIONAL/ITEM and SOIL_PERCENT/SOIL_TYPE children to the lists the constructor creates;
 * SaveXmlStorage writes the same structure back. CalcAmount turns EarthFormula into Amount, and
 * BillCode resolves through HoleOptionList by Holetype. Clone copies the node with a new storage
 * GUID and recursively cloned children.
 */
using System;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using System.Collections.Generic;

namespace Model.ProjectModel
{
    /// <summary>
    /// 土石方实体
    /// </summary>
    public class EarthWorkEntity : DataTreeBase<EarthWorkEntity>, System.ICloneable
    {
        #region 成员变量

        /// <summary>
        /// 名称：(XML属性)土石方名称
        /// </summary>
        private string m_strName;
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// 公式：(XML属性)土石方公式
        /// </summary>
        private string m_Formula;
        public string Formula
        {
            get { return m_Formula; }
            set { m_Formula = value; }
        }
        /// <summary>
        /// 图片：(XML属性)土石方图片
        /// </summary>
        private string m_Img;
        public string Picture
        {
            get { return m_Img; }
            set { m_Img = value; }
        }
        /// <summary>
        /// 深度，埋深的深度值
        /// </summary>
        private decimal m_HoleDepth;
        public decimal HoleDepth
        {
            get { return m_HoleDepth; }
            set { m_HoleDepth = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string m_Remark;
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }
        /// <summary>
        /// 量：(XML属性)土石方工程量
        /// </summary>
        private decimal m_amount = 1;
        /// <summary>
        /// Stored at full precision but read through RoundAs(4). It starts at 1 before any load or
        /// calculation.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return m_amount.RoundAs(4);
            }
            set { m_amount = value; }
        }
        /// <summary>
        /// 是否马道,有马道计算马道
        /// </summary>
        private bool m_IsBridle;
        public bool IsBridle
        {
            get { return m_IsBridle; }
            set { m_IsBridle = value; }
        }
        /// <summary>
        /// 坑类型
        /// </summary>
        private string m_sHoletype;
        /// <summary>
        /// BillCode matches this pit type name against HoleOptionType.Name in HoleOptionList.
        /// </summary>
        public string Holetype
        {
            get { return m_sHoletype; }
            set { m_sHoletype = value; }
        }
        /// <summary>
        /// 清单编码
        /// </summary>
        string m_billID = "";
        public string BillCode
        {
            get {
                // Each read looks Holetype up in HoleOptionList by name and, on a match,
                // overwrites the stored code with that option's BillID. The last set or loaded
                // value is returned only when no option matches. A value set while a matching pit
                // type is selected is therefore replaced on the next read.
                HoleOptionType type = HoleOptionList.Find(p => p.Name == Holetype);
                if(null!=type)
                {
                    m_billID = type.BillID;
                }
                return m_billID; }
            set { m_billID = value; }
        }

        /// <summary>
        /// This is the expression CalcAmount evaluates. It defaults to "1", and LoadXmlStorage may
        /// replace it with the text of Amount.
        /// </summary>
        public string EarthFormula = "1";
        /// <summary>
        /// 土壤类别比例
        /// </summary>
        string m_earthRate = "";
        public string EarthRate 
        {
            get {
                // Rebuilt from SoilPercentList on every read; the backing field only holds the
                // last result. Entries A with share 30 and B with share 70 give "A:30,B:70". The
                // comma is appended before the empty-name check, and an entry with an empty Name
                // adds no name:share pair.
                m_earthRate = "";

                foreach (var item in SoilPercentList)
                {
                    
                    if (!m_earthRate.Equals(""))
                        m_earthRate +=",";
                    if (item.Name.Equals(""))
                        continue;
                    m_earthRate+=item.Name;
                    m_earthRate +=":";
                    m_earthRate +=item.Percent;
                }
                return m_earthRate; 
            }
           
        }

        /// <summary>
        /// 单独土壤比例
        /// </summary>
        string m_singleEarthRate = "";
        public string SingleEarthRate
        {
            get
            {
                // Same layout as EarthRate, but each name is paired with its SingleEarthDepth
                // rounded by RoundAs(4). SingleEarthDepth is never read or written by the XML
                // methods here, so it shows whatever the program assigned.
                m_singleEarthRate = "";

                foreach (var item in SoilPercentList)
                {

                    if (!m_singleEarthRate.Equals(""))
                        m_singleEarthRate += ",";
                    if (item.Name.Equals(""))
                        continue;
                    m_singleEarthRate += item.Name;
                    m_singleEarthRate += ":";
                    m_singleEarthRate += item.SingleEarthDepth.RoundAs(4);
                }
                return m_singleEarthRate;
            }

        }

        /// <summary>
        /// 坑类型中包含的变量
        /// </summary>
        List<HoleVariable> m_HoleVariableList;
        public List<HoleVariable> HoleVariableList
        {
            get { return m_HoleVariableList; }
            set { m_HoleVariableList = value; }
        }
        /// <summary>
        /// 可选坑类型列表
        /// </summary>
        List<string> m_tunnelOptionalNodeList;
        /// <summary>
        /// TunnelOptionalNodeList holds just the names, and HoleOptionList holds the name and bill
        /// code of the same items. LoadXmlStorage fills both from each ITEM in one pass.
        /// </summary>
        public List<string> TunnelOptionalNodeList
        {
            get { return m_tunnelOptionalNodeList; }
            set { m_tunnelOptionalNodeList=value; }
        }

        /// <summary>
        /// 坑类型清单列表
        /// </summary>
        List<HoleOptionType> m_holeOptList;
        public List<HoleOptionType> HoleOptionList
        {
            get { return m_holeOptList; }
            set { m_holeOptList = value; }
        }

        /// <summary>
        /// 土壤比例类型
        /// </summary>
        List<SoilPercent> m_soilPercentList;
        public List<SoilPercent> SoilPercentList
        {
            get { return m_soilPercentList; }
            set { m_soilPercentList = value; }
        }
        #endregion
        //定额关系
        public bool IsRelation = false;
        public bool AddMaterialMount = true;
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public EarthWorkEntity()
            : base()
        {
            // All four lists start empty. This lets LoadXmlStorage append to them and lets
            // BillCode, EarthRate and Clone iterate them right after construction.
            HoleVariableList = new List<HoleVariable>();
            TunnelOptionalNodeList = new List<string>();
            SoilPercentList = new List<SoilPercent>();
            HoleOptionList = new List<HoleOptionType>();
        }

        #region Public Methods

        /// <summary>
        /// 对计算公式解析
        /// </summary>
        public bool CalcAmount()
        {
            // Runs EarthFormula through NetCalculator in full-calculation mode. Amount changes
            // only when Calculate reports success, so a failed evaluation keeps the previous
            // Amount. The method returns true either way.
            double nResult = 0;
            NetCalculator calc = new NetCalculator();
            if (calc.Calculate(EarthFormula, ref nResult, NetCalculator.KgCalcStyleEnum.eFullCalculate))
            {
                // The double result is converted to decimal for storage, and the Amount getter
                // then applies RoundAs(4) on read.
                Amount = CommonFunctions.ToDecimal(nResult);
            }
            return true;
        }
        #endregion
      
        #region IRead/IWriteable 成员

        /// <summary>
        ///  读取 XML 数据
        /// </summary>
        /// <param name="node">XmlNode引用</param>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
          
            // A null node returns false and leaves the entity unchanged.
            if (node == null)
                return false;
            // These Chinese attribute names must match the ones SaveXmlStorage writes, or the
            // values will not round-trip.
            Name = node.GetAttribute("名称");
            Formula = node.GetAttribute("计算公式");
            Picture = node.GetAttribute("图片");
            // A null attribute value is replaced by "", so Remark is non-null after loading.
            Remark = node.GetAttribute("备注")??"";
            HoleDepth = CommonFunctions.ToDecimal(node.GetAttribute("埋深"));
            // An empty 马道 attribute means no bridle path. Any other text goes through ToBool;
            // SaveXmlStorage writes this flag as True or False.
            if (node.GetAttribute("马道") != "")
            {
                IsBridle = CommonFunctions.ToBool((object)node.GetAttribute("马道"));
            }
            else
            {
                IsBridle = false;
            }
            Amount = CommonFunctions.ToDecimal(node.GetAttribute("数量"));

            EarthFormula = node.GetAttribute("土方数量");
            // When no formula text was saved but a non-zero quantity was, the quantity becomes the
            // formula, so CalcAmount reproduces it. For example, 数量 "2.5" with a blank 土方数量 gives
            // EarthFormula "2.5". Amount is read back through its getter here, so the text is the
            // RoundAs(4) value.
            if (EarthFormula.IsBlank() && Amount !=0)
            {
                EarthFormula = Amount.ToString();
            }
            Holetype = node.GetAttribute("坑类型");
            // Only the exact text 是 sets IsRelation; any other value, including 否, leaves it
            // false. SaveXmlStorage writes 是 or 否, so the flag round-trips.
            IsRelation = node.GetAttribute("关联土方").Equals("是");
            AddMaterialMount = StringExtend.ToBool( node.GetAttribute("是否乘主材量"));

            #region 变量
            // The three child sections below append to the existing lists without clearing them.
            // Loading twice into the same instance duplicates entries, so load into a newly
            // constructed entity.
            List<XmlNodeExtend> varList = node.GetChildrenByName("VARIABLE");
            foreach (XmlNodeExtend item in varList)
            {
                HoleVariable hVa = new HoleVariable();
                hVa.Code = item.GetAttribute("代号");
                hVa.Name = item.GetAttribute("名称");
                hVa.Value = CommonFunctions.ToDecimal(item.GetAttribute("数值"));
                HoleVariableList.Add(hVa);
            }
            #endregion
            #region 可选坑类型名称
            XmlNodeExtend optionalItem = node.GetFirstChildByName("TUNNEL_OPTIONAL");
            if (optionalItem != null)
            {
                List<XmlNodeExtend> optionList = optionalItem.GetChildrenByName("ITEM");

                // Each ITEM adds its name to TunnelOptionalNodeList and a HoleOptionType with name
                // and bill code to HoleOptionList, so the two lists stay aligned one to one.
                foreach (XmlNodeExtend item in optionList)
                {
                    TunnelOptionalNodeList.Add(item.GetAttribute("名称"));
                    HoleOptionType type = new HoleOptionType();
                    type.Name = item.GetAttribute("名称");
                    type.BillID = item.GetAttribute("清单编号");
                    HoleOptionList.Add(type);
                }
            }
            #endregion
            #region 土壤比例类别
            XmlNodeExtend soilItem = node.GetFirstChildByName("SOIL_PERCENT");
            if (soilItem != null)
            {
                List<XmlNodeExtend> soilList = soilItem.GetChildrenByName("SOIL_TYPE");
                foreach (XmlNodeExtend item in soilList)
                {
                    // Only the name and share are read, so SingleEarthDepth stays 0 for loaded
                    // entries.
                    SoilPercent soilP = new SoilPercent();
                    soilP.Name = item.GetAttribute("名称");
                    soilP.Percent = CommonFunctions.ToDecimal(item.GetAttribute("所占比例"));
                    SoilPercentList.Add(soilP);
                }
            }
            #endregion

            return true;
        }

        /// <summary>
        ///  写 XML 数据
        /// </summary>
        /// <param name="node">XmlNode引用</param>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Returns false on a null node before writing anything.
            if (node == null)
                return false;
            node.SetAttribute("名称",Name);
            node.SetAttribute("计算公式",Formula);
            node.SetAttribute("图片",Picture);
            node.SetAttribute("备注",Remark);
            node.SetAttribute("埋深",HoleDepth.ToString());
            // The boolean flags are written with bool.ToString() as True or False. IsRelation
            // below is written as 是 or 否 instead, to match its exact-text check in LoadXmlStorage.
            node.SetAttribute("马道",IsBridle.ToString());
            node.SetAttribute("土方数量",EarthFormula);
            // Amount is written through its getter, so the stored text is the RoundAs(4) value
            // rather than the full-precision field.
            node.SetAttribute("数量",Amount.ToString());
            // An unset pit type is written as an empty string.
            node.SetAttribute("坑类型",Holetype ?? "");
            node.SetAttribute("关联土方",IsRelation?"是":"否");
            node.SetAttribute("是否乘主材量", AddMaterialMount.ToString ());
            #region 变量
            // Each variable becomes a direct VARIABLE child of node, the shape LoadXmlStorage
            // looks up by name.
            if (HoleVariableList.Count > 0)
            {
                
                foreach (HoleVariable var in HoleVariableList)
                {
                    XmlNodeExtend varItem = new XmlNodeExtend();
                    varItem.Name = "VARIABLE";
                    varItem.SetAttribute("代号",var.Code);
                    varItem.SetAttribute("名称",var.Name);
                    varItem.SetAttribute("数值",var.Value.ToString());
                    node.AddChild(varItem);
                }
            }
            #endregion
            #region 可选坑类型名称
            // The TUNNEL_OPTIONAL block is written only when TunnelOptionalNodeList has entries,
            // but its ITEM children come from HoleOptionList; after a load both lists hold the
            // same items. The 注释 attribute is only descriptive and is not read by LoadXmlStorage.
            if (TunnelOptionalNodeList.Count > 0)
            {
                XmlNodeExtend optionalItem = new XmlNodeExtend();
                optionalItem.Name = "TUNNEL_OPTIONAL";
                optionalItem.SetAttribute("注释","可选坑类型");
                node.AddChild(optionalItem);
                foreach (HoleOptionType type in HoleOptionList)
                {
                    XmlNodeExtend item = new XmlNodeExtend();
                    item.Name = "ITEM";
                    item.SetAttribute("名称", type.Name);
                    item.SetAttribute("清单编号", type.BillID);
                    optionalItem.AddChild(item);
                }
            }
            #endregion
            #region 土壤比例类别
            // Each SOIL_TYPE gets only a name and share, mirroring the load. An empty list writes
            // no SOIL_PERCENT element at all.
            if (SoilPercentList.Count > 0)
            {
                XmlNodeExtend soilItem = new XmlNodeExtend();
                soilItem.Name = "SOIL_PERCENT";
                node.AddChild(soilItem);
                foreach (SoilPercent item in SoilPercentList)
                {
                    XmlNodeExtend soilType = new XmlNodeExtend();
                    soilType.Name = "SOIL_TYPE";
                    soilType.SetAttribute("名称",item.Name);
                    soilType.SetAttribute("所占比例",item.Percent.ToString());
                    soilItem.AddChild(soilType);
                }
            }
            #endregion
            return true;
        }
        #endregion
        #region 重载

        /// <summary>
        /// 深度拷贝克隆
        /// </summary>
        /// <returns></returns>
        public new object Clone()
        {
            // Starts from a memberwise copy, then gives the clone its own storage GUID and an
            // empty Children list so the source's children are not shared. HoleVariableList and
            // SoilPercentList get item-by-item copies. HoleOptionList and TunnelOptionalNodeList
            // still point to the source's list objects. The new keyword hides the base Clone for
            // calls made through this type.
            EarthWorkEntity newEarth = base.MemberwiseClone() as EarthWorkEntity;
            newEarth.StorageGuid = GuidExtend.GenGuid();
            newEarth.Children = new DataList<EarthWorkEntity>();
            newEarth.HoleVariableList = new List<HoleVariable>();
            foreach (HoleVariable item in HoleVariableList)
            {
                newEarth.HoleVariableList.Add(item.Clone() as HoleVariable);
            }
            newEarth.SoilPercentList = new List<SoilPercent>();
            foreach (SoilPercent item in SoilPercentList)
            {
                newEarth.SoilPercentList.Add(item.Clone() as SoilPercent);
            }
            try
            {
                // Children are cloned recursively and attached with AddChild(earth, -1). If any
                // step throws, the error is logged and the clone is returned holding only the
                // children attached so far.
                foreach (EarthWorkEntity item in Children)
                {
                    EarthWorkEntity earth = item.Clone() as EarthWorkEntity;
                    newEarth.AddChild(earth ,-1);
                }
                return newEarth;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return newEarth;
            }

        }

        #endregion
    }

    /// <summary>
    /// 坑类型下拉扩展属性
    /// </summary>
    public class HoleOptionType : System.ICloneable
    {
        /// <summary>
        /// 名称
        /// </summary>
        private string m_itemName;
        public string Name
        {
            get { return m_itemName; }
            set { m_itemName = value; }
        }
        /// <summary>
        /// 对应清单编号
        /// </summary>
        private string m_billID;
        public string BillID
        {
            get
            { return m_billID; }
            set
            { m_billID = value; }
        }
        public object Clone()
        {
            // Both fields are strings, so the memberwise copy is fully independent of the source.
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// 计算公式中的变量
    /// </summary>
    public class HoleVariable : System.ICloneable
    {
        /// <summary>
        /// 变量代号
        /// </summary>
        private string m_code;
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }

        }

        /// <summary>
        /// 变量名
        /// </summary>
        private string m_name;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }

        }

        /// <summary>
        /// 变量值
        /// </summary>
        private decimal m_value;
        public decimal Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        public object Clone()
        {
            // The fields are two strings and a decimal, so the copy shares nothing mutable with
            // the source.
            return this.MemberwiseClone();
        }

    }

      /// <summary>
    /// 土壤比例变量
    /// </summary>
    public class SoilPercent:System.ICloneable
    {
        /// <summary>
        /// 类型
        /// </summary>
        private string m_type;
        public string Name
        {
            get { return m_type; }
            set { m_type = value; }

        }
        /// <summary>
        /// 比例
        /// </summary>
        private decimal m_percent;
        public decimal Percent
        {
            get { return m_percent; }
            set { m_percent = value; }

        }
        /// <summary>
        /// 相应土壤的深度
        /// </summary>
        private decimal m_singleEarthDepth;
        public decimal SingleEarthDepth
        {
            get { return m_singleEarthDepth; }
            set { m_singleEarthDepth = value; }
        }
        public object Clone()
        {
            // Copies the name, share and SingleEarthDepth. All are strings or decimals, so the
            // copy shares nothing mutable with the source.
            return this.MemberwiseClone();
        }
    }
}
