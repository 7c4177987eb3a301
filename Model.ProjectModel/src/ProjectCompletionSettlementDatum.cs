/*
 * Holds one row of a settlement data list: a decimal sequence number, a name, two codes, a sheet
 * count, two confirmations and a remark. SaveXmlStorage stores the row as attributes of a new
 * "DATUM" child under the node it is given. LoadXmlStorage reads those attributes from the node it
 * is given, so the caller must pass the DATUM element itself to load, not its parent. Clone takes
 * a memberwise copy that Recover can later copy back field by field.
 */
using Base.BaseSetting;

using Data.DataAccess;
using Base.BaseData;

namespace Model.ProjectModel
{
    public class ProjectCompletionSettlementDatum: Base.BaseData.XmlStorageBase
    {
        public decimal Number { get; set; }
        public string DataName { get; set; }
        public string Code { get; set; }
        public decimal SheetsCount { get; set; }
        public string CorrespondCode { get; set; }
        public string SupervisionUnitConfirm { get; set; }
        public string ConstructionUnitConfirm { get; set; }
        public string Remark { get; set; }

        /// <summary>
        /// Strings start empty and numbers start at zero, so no property is null before its first
        /// save.
        /// </summary>
        public ProjectCompletionSettlementDatum()
        {
            Number = 0;
            DataName = "";
            Code = "";
            SheetsCount = 0;
            CorrespondCode = "";
            SupervisionUnitConfirm = "";
            ConstructionUnitConfirm = "";
            Remark = "";
        }

        /// <summary>
        /// Only the sequence number and the name are supplied; every other field starts blank or
        /// zero.
        /// </summary>
        public ProjectCompletionSettlementDatum(decimal number, string datumName)
        {
            Number = number;
            DataName = datumName;
            Code = "";
            SheetsCount = 0;
            CorrespondCode = "";
            SupervisionUnitConfirm = "";
            ConstructionUnitConfirm = "";
            Remark = "";
        }

        #region Clone & Recover

        /// <summary>
        /// A shallow copy is enough because every member is either a decimal or an immutable
        /// string.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as ProjectCompletionSettlementDatum;
        }

        /// <summary>
        /// Copies all eight properties from originalEntity; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public void Recover(ProjectCompletionSettlementDatum originalEntity)
        {
            this.Number = originalEntity.Number;
            this.DataName = originalEntity.DataName;
            this.Code = originalEntity.Code;
            this.SheetsCount = originalEntity.SheetsCount;
            this.CorrespondCode = originalEntity.CorrespondCode;
            this.SupervisionUnitConfirm = originalEntity.SupervisionUnitConfirm;
            this.ConstructionUnitConfirm = originalEntity.ConstructionUnitConfirm;
            this.Remark = originalEntity.Remark;
        }

        #endregion

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Number and SheetsCount go back through ToDecimal; the other six are read as plain
            // text. The method always returns true.
            this.Number = node.GetAttribute("序列").ToDecimal();
            this.DataName = node.GetAttribute("资料名称");
            this.Code = node.GetAttribute("编(图、册)号");
            this.SheetsCount = node.GetAttribute("张数").ToDecimal();
            this.CorrespondCode = node.GetAttribute("对应(变更、签证、图)号");
            this.SupervisionUnitConfirm = node.GetAttribute("监理单位确认");
            this.ConstructionUnitConfirm = node.GetAttribute("建设单位确认");
            this.Remark = node.GetAttribute("备注");

            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            XmlNodeExtend n = new XmlNodeExtend();

            n.Name = "DATUM";
            n.SetAttribute("序列", this.Number.ToString());
            n.SetAttribute("资料名称", this.DataName);
            n.SetAttribute("编(图、册)号", this.Code);
            n.SetAttribute("张数", this.SheetsCount.ToString());
            n.SetAttribute("对应(变更、签证、图)号", this.CorrespondCode);
            n.SetAttribute("监理单位确认", this.SupervisionUnitConfirm);
            n.SetAttribute("建设单位确认", this.ConstructionUnitConfirm);
            n.SetAttribute("备注", this.Remark);
            // The row is appended as a new child, so saving several rows into one parent gives one
            // DATUM element per row, in call order.
            node.AddChild(n);
            return true;
        }
    }
}
