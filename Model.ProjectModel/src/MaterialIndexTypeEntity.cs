/*
 * Models a tree of material index items, each with typical and real costs, descriptive strings and
 * three per-structure line lengths, and persists the whole subtree as nested XML nodes. Costs are
 * rounded when they are set, using a digit count taken from the project, so Project must be
 * assigned before any cost is. Setting Project reaches every descendant, while setting a line
 * length reaches only direct children. LoadXmlStorage and SaveXmlStorage recurse through child
 * nodes, and CreateData seeds a fixed default list of children.
 */
using System;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.ProjectModel
{
    /// <summary>
    /// 材料指标类型
    /// </summary>
    public class MaterialIndexTypeEntity : DataTreeBase<MaterialIndexTypeEntity>, ICloneable
    {
        //线路长度
        private decimal m_ConcretePoleLength;
        private decimal m_SteelPoleLength;
        private decimal m_AngleSteelTowerLength;

        private string m_moduleId = "";
        public string ModuleId
        {
            get { return m_moduleId; }
            set { m_moduleId = value; }
        }

        /// <summary>
        /// Write-only. The setter reaches every level of the subtree, because each child's own
        /// Project setter repeats the loop.
        /// </summary>
        private ProjectEntity m_project = null;
        public ProjectEntity Project
        {
            set
            {
                m_project = value;
                foreach (MaterialIndexTypeEntity j in Children)
                { j.Project = value; }
            }
        }

        private string m_name = "";
        public string Name
        {
            get { return m_name; }
            // Trim runs on every assignment, so a null value throws and stored names never carry
            // outer whitespace. Code and Unit follow the same rule.
            set { m_name = value.Trim(); }
        }

        private string m_code = "";
        /// <summary>
        /// 编号，用户界面展开字段
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value.Trim(); }
        }

        private string m_unit = "";
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value.Trim(); }
        }

        private decimal m_typicalCost = new decimal(0);
        public decimal TypicalCost
        {
            get { return m_typicalCost; }
            set
            {
                // The rounding digit count is read from m_project on every assignment, so the
                // project must be set first. RealCost follows the same rule.
                m_typicalCost = value.RoundAs(m_project.GetTotalPriceDigit());
            }
        }

        private decimal m_realCost = new decimal(0);
        public decimal RealCost
        {
            get { return m_realCost; }
            set
            {
                m_realCost = value.RoundAs(m_project.GetTotalPriceDigit());
            }
        }

        /// <summary>
        /// Computed on each read from the already rounded values. For example, RealCost 120.50 and
        /// TypicalCost 100.00 give 20.50, and a positive result means real exceeds typical.
        /// </summary>
        public decimal TypicalDiff
        {
            get { return this.RealCost - this.TypicalCost; }
        }
        
        private string m_typicalString = "";
        public string TypicalString
        {
            get { return m_typicalString; }
            set { m_typicalString = value; }
        }

        private string m_realString = "";
        public string RealString
        {
            get { return m_realString; }
            set { m_realString = value; }
        }

        private string m_remark = "";
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }

        /// <summary>
        /// Has no field of its own. For example, lengths of 1.2, 0.8 and 0 give 2.0.
        /// </summary>
        public decimal LineLength
        {
            get
            {
                return this.ConcretePoleLength + this.SteelPoleLength + this.AngleSteelTowerLength; 
            }
        }
        public decimal ConcretePoleLength
        {
            get { return m_ConcretePoleLength; }
            set { 
                m_ConcretePoleLength = value;
                // Children get the raw field written directly, bypassing their setters, so the
                // value reaches direct children only and grandchildren keep their old length. The
                // other two length setters work the same way.
                foreach (MaterialIndexTypeEntity j in Children)
                { j.m_ConcretePoleLength = value; }
            }
        }
        public decimal SteelPoleLength
        {
            get { return m_SteelPoleLength; }
            set { 
                m_SteelPoleLength = value;
                foreach (MaterialIndexTypeEntity j in Children)
                { j.m_SteelPoleLength = value; }
            }
        }
        public decimal AngleSteelTowerLength
        {
            get { return m_AngleSteelTowerLength; }
            set { 
                m_AngleSteelTowerLength = value;
                foreach (MaterialIndexTypeEntity j in Children)
                { j.m_AngleSteelTowerLength = value; }
            }
        }

        public MaterialIndexTypeEntity(string name = "", string unit = "")
        {
            this.Name = name; this.Unit = unit;
        }

        #region IXmlStorage 成员

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes)
                return false;

            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.Unit = node.GetAttribute("单位");
            this.TypicalCost = node.GetAttribute("典型费用").ToDecimal();
            this.RealCost = node.GetAttribute("实际费用").ToDecimal();
            this.Remark = node.GetAttribute("差异原因");
            this.ModuleId = node.GetAttribute("模块ID");
            this.TypicalString = node.GetAttribute("典型字符串");
            this.RealString = node.GetAttribute("实际字符串");            

            this.ConcretePoleLength = node.GetAttribute("砼杆线路").ToDecimal();
            this.SteelPoleLength = node.GetAttribute("钢管杆线路").ToDecimal();
            this.AngleSteelTowerLength = node.GetAttribute("角钢塔线路").ToDecimal();
            // When all three per-structure lengths read as zero, the combined length attribute is
            // taken as the concrete pole length. A node carrying only the total therefore still
            // yields the same LineLength.
            if ( this.ConcretePoleLength + this.SteelPoleLength + this.AngleSteelTowerLength == 0)
            {
                this.ConcretePoleLength = node.GetAttribute("线路长度").ToDecimal();
            }
 
            MaterialIndexTypeEntity temp;
            // Children are loaded from their own nodes after the parent's lengths are set, so they
            // keep the lengths stored in those nodes. Each child is fully loaded before AddChild,
            // and no Project is passed to it here.
            foreach (XmlNodeExtend childNode in node.GetChildren())
            {
                temp = new MaterialIndexTypeEntity("", "");
                temp.LoadXmlStorage(childNode);
                this.AddChild(temp, -1);
            }
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;

            node.SetAttribute("编号", this.Code);
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("典型费用", this.TypicalCost.ToString());
            node.SetAttribute("实际费用", this.RealCost.ToString());
            node.SetAttribute("差异原因", this.Remark);
            node.SetAttribute("模块ID", this.ModuleId);
            node.SetAttribute("典型字符串", this.TypicalString);
            node.SetAttribute("实际字符串", this.RealString);
            // The combined length is written alongside the three parts. On reload the parts take
            // precedence, and the combined value is read only when they are all zero.
            node.SetAttribute("线路长度", this.LineLength.ToString());
            node.SetAttribute("砼杆线路", this.ConcretePoleLength.ToString());
            node.SetAttribute("钢管杆线路", this.SteelPoleLength.ToString());
            node.SetAttribute("角钢塔线路", this.AngleSteelTowerLength.ToString());
            XmlNodeExtend childNode;
            foreach (MaterialIndexTypeEntity mi in Children)
            {
                // Each child gets its own node named MaterialIndexTypeNode, attached to the parent
                // before it is filled.
                childNode = new XmlNodeExtend();
                childNode.Name = "MaterialIndexTypeNode";
                node.AddChild(childNode);
                mi.SaveXmlStorage(childNode);
            }
            return true;
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// Shallow copy: reference fields, including the project and any inherited from
        /// DataTreeBase, are shared with the original rather than copied.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// 根据模块ID返回材料指标节点
        /// </summary>
        /// <param name="moduleId">模块ID</param>
        /// <returns>节点或null</returns>
        public MaterialIndexTypeEntity FindDataByModuleId(string moduleId)
        {
            // Searches direct children only, not deeper levels, and returns the first exact
            // ModuleId match.
            foreach (MaterialIndexTypeEntity m in base.Children)
            {
                if (m.ModuleId == moduleId)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// 创建工程指标缺省定义项目
        /// </summary>
        public void CreateData()
        {
            // Nothing checks for existing entries, so a second call appends another full set. None
            // of the new items has a project set yet.
            this.AddChild(new MaterialIndexTypeEntity("耐张塔比例", "%"), -1);
            this.AddChild(new MaterialIndexTypeEntity("导线型号", ""), -1);
            this.AddChild(new MaterialIndexTypeEntity("地线型号", ""), -1);
            this.AddChild(new MaterialIndexTypeEntity("基本风速", "m/s"), -1);
            this.AddChild(new MaterialIndexTypeEntity("覆冰", "mm"), -1);
            this.AddChild(new MaterialIndexTypeEntity("砼杆", "根/km"), -1);
            this.AddChild(new MaterialIndexTypeEntity("钢管杆", "t/km"), -1);
            this.AddChild(new MaterialIndexTypeEntity("角钢塔", "t/km"), -1);
            this.AddChild(new MaterialIndexTypeEntity("基础钢材", "t/km"), -1);
            this.AddChild(new MaterialIndexTypeEntity("基础混凝土", "m³/km"), -1);
        }

        //按名称查找
        public MaterialIndexTypeEntity GetIndexEntityByName(string name)
        {
            // Matches Name exactly and case-sensitively. Because stored names are trimmed, a name
            // passed with outer spaces never matches.
            return GetEnumerator().Find(p=>p.Name == name);
        }
    }
}
