/*
 * One row of the main-project amount audit: a number, content text, unit, and install and removal
 * amounts as submitted by construction and as reviewed by supervision and by implementation. The
 * row is stored as a single CONTENT element whose attributes mirror the nine properties. The
 * IsCombina and IsTenderBill flags are never saved or loaded, and Recover does not copy them.
 * MainProjectAmountAuditEntity creates rows, saves them through its own node and clones them.
 */
using System;

using Base.BaseSetting;
using Base.BaseData;
using DataAccess = Data.DataAccess;

namespace Model.ProjectModel
{
    public class MainProjectContentEntity : XmlStorageBase, ICloneable
    {
        /// <summary>
        /// 序号
        /// </summary>
        public decimal Number { get; set; }
        /// <summary>
        /// 项目内容
        /// </summary>
        public string ProjectContent { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 施工单位送审安装数量
        /// </summary>
        public decimal ConstructionInstallAmount { get; set; }
        /// <summary>
        /// 施工单位送审拆除数量
        /// </summary>
        public decimal ConstructionBackoutAmount { get; set; }
        /// <summary>
        /// 监理审核安装数量
        /// </summary>
        public decimal SupervisionInstallAmount { get; set; }
        /// <summary>
        /// 监理审核拆除数量
        /// </summary>
        public decimal SupervisionBackoutAmount { get; set; }
        /// <summary>
        /// 实施部门审核安装数量
        /// </summary>
        public decimal ImplementationInstallAmount { get; set; }
        /// <summary>
        /// 实施部门审核拆除数量
        /// </summary>
        public decimal ImplementationBackoutAmount { get; set; }
        /// <summary>
        /// 是否为组合条目
        /// </summary>
        public bool IsCombina = false;

        /// <summary>
        /// 是否为标段条目
        /// </summary>
        public bool IsTenderBill = false;

        #region Constructor
        /// <summary>
        /// Used before LoadXmlStorage, which then replaces all nine properties but not the flag set
        /// here.
        /// </summary>
        public MainProjectContentEntity(bool combina=false)
        {
            Number = 0;
            ProjectContent = "";
            Unit = "";
            ConstructionInstallAmount = 0;
            ConstructionBackoutAmount = 0;
            SupervisionInstallAmount = 0;
            SupervisionBackoutAmount = 0;
            ImplementationInstallAmount = 0;
            ImplementationBackoutAmount = 0;
            IsCombina = combina;
        }

        /// <summary>
        /// Leaves IsCombina and IsTenderBill at their field defaults of false.
        /// </summary>
        public MainProjectContentEntity(decimal number, string content,string unit)
        {
            Number = number;
            ProjectContent = content;
            Unit = unit;
            ConstructionInstallAmount = 0;
            ConstructionBackoutAmount = 0;
            SupervisionInstallAmount = 0;
            SupervisionBackoutAmount = 0;
            ImplementationInstallAmount = 0;
            ImplementationBackoutAmount = 0;

        }
        #endregion
        /// <summary>
        /// A row is visible when the six amounts do not sum to zero. All zeros give false, while 3
        /// installed and 1 removed give 4 and true. Amounts of 2 and -2 also sum to zero and give
        /// false.
        /// </summary>
        public bool IsVisible()
        {
            decimal tmpAmount = ConstructionInstallAmount + ConstructionBackoutAmount + SupervisionInstallAmount +
                                SupervisionBackoutAmount + ImplementationInstallAmount + ImplementationBackoutAmount;
            if (tmpAmount == 0)
            {
                return false;
            }
            else return true;
        }
        /// <summary>
        /// Only the construction unit's submitted install and removal amounts count here; the
        /// reviewed amounts are ignored.
        /// </summary>
        public decimal MainProjectContentAmount { get { return ConstructionInstallAmount + ConstructionBackoutAmount; } }

        #region XmlStorageBase
        /// <summary>
        /// Reads from the CONTENT element itself. SaveXmlStorage instead receives the parent and
        /// creates the CONTENT child, so the two methods are called with different nodes.
        /// </summary>
        public override bool LoadXmlStorage(DataAccess.XmlNodeExtend node)
        {
            Number = node.GetAttribute("序列").ToDecimal();
            ProjectContent = node.GetAttribute("内容");
            Unit = node.GetAttribute("单位");
            ConstructionInstallAmount = node.GetAttribute("施工单位送审安装数量").ToDecimal();
            ConstructionBackoutAmount = node.GetAttribute("施工单位送审拆除数量").ToDecimal();
            SupervisionInstallAmount = node.GetAttribute("监理审核安装数量").ToDecimal();
            SupervisionBackoutAmount = node.GetAttribute("监理审核拆除数量").ToDecimal();
            ImplementationInstallAmount = node.GetAttribute("实施部门审核安装数量").ToDecimal();
            ImplementationBackoutAmount = node.GetAttribute("实施部门审核拆除数量").ToDecimal();

            return true;
        }

        /// <summary>
        /// Decimals are written with decimal.ToString, which follows the current culture, and are
        /// read back through ToDecimal.
        /// </summary>
        public override bool SaveXmlStorage(DataAccess.XmlNodeExtend node)
        {
            DataAccess.XmlNodeExtend tmpNode = new DataAccess.XmlNodeExtend();
            tmpNode.Name = "CONTENT";
            tmpNode.SetAttribute("序列", Number.ToString());
            tmpNode.SetAttribute("内容", ProjectContent);
            tmpNode.SetAttribute("单位", Unit);
            tmpNode.SetAttribute("施工单位送审安装数量", ConstructionInstallAmount.ToString());
            tmpNode.SetAttribute("施工单位送审拆除数量", ConstructionBackoutAmount.ToString());
            tmpNode.SetAttribute("监理审核安装数量", SupervisionInstallAmount.ToString());
            tmpNode.SetAttribute("监理审核拆除数量", SupervisionBackoutAmount.ToString());
            tmpNode.SetAttribute("实施部门审核安装数量", ImplementationInstallAmount.ToString());
            tmpNode.SetAttribute("实施部门审核拆除数量", ImplementationBackoutAmount.ToString());

            node.AddChild(tmpNode);

            return true;
        }
        #endregion

        #region ICloneable
        public Object Clone()
        {
            // A shallow copy is enough because every field is a value type or an immutable string.
            return this.MemberwiseClone() as MainProjectContentEntity;
        }

        /// <summary>
        /// Copies the nine stored properties back from originalEntity. The two flags keep this
        /// instance's values.
        /// </summary>
        public void Recover(MainProjectContentEntity originalEntity)
        {
            this.Number = originalEntity.Number;
            this.ProjectContent = originalEntity.ProjectContent;
            this.Unit = originalEntity.Unit;
            this.ConstructionInstallAmount = originalEntity.ConstructionInstallAmount;
            this.ConstructionBackoutAmount = originalEntity.ConstructionBackoutAmount;
            this.SupervisionInstallAmount = originalEntity.SupervisionInstallAmount;
            this.SupervisionBackoutAmount = originalEntity.SupervisionBackoutAmount;
            this.ImplementationInstallAmount = originalEntity.ImplementationInstallAmount;
            this.ImplementationBackoutAmount = originalEntity.ImplementationBackoutAmount;
        }

        #endregion
    }
}
