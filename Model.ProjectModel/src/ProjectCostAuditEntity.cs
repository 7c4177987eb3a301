/*
 * Holds a cost audit form's values (names, codes, four amounts, signatures, and two sets of
 * year/month/day text) and persists them as a flat list of ITEM children. Each child carries a
 * control name and a value. ProjectCostAuditParameters maps control names to property names, and
 * load, save and SetValue all reach properties by reflection through that map, so only mapped
 * properties are stored. Loading a node with no children resets every field. In both cases a blank
 * Direction afterwards receives a fixed default text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;

namespace Model.ProjectModel
{
    public class ProjectCostAuditEntity : XmlStorageBase, ICloneable
    {
        /// <summary>
        /// Clone's memberwise copy shares this dictionary instance with the original.
        /// </summary>
        public ProjectCostAuditParameters CostAuditParas = new ProjectCostAuditParameters();

        public string BuildUnitName { get; set; }
        public string ConstructionName { get; set; }
        public string EngineeName { get; set; }
        public string Code { get; set; }
        public string PlanCode { get; set; }
        public string BudgetType { get; set; }
        public decimal SubmittedProjectCost { get; set; }
        public decimal Growth { get; set; }
        public decimal Subtract { get; set; }
        public decimal ProjectCost { get; set; }
        public string Direction { get; set; }
        public string Manager { get; set; }
        public string Approve { get; set; }
        public string ConstructionManager { get; set; }
        public string ConstructionApprove { get; set; }

        public string Year { get; set; }
        public string Month { get; set; }
        public string Day { get; set; }

        public string ConstructionYear { get; set; }
        public string ConstructionMonth { get; set; }
        public string ConstructionDay { get; set; }


        public ProjectCostAuditEntity()
        {
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node or one with no children is treated as a new audit: every string becomes
            // empty and every amount zero.
            if (node == null || (node.GetChildren().Count==0))
            {
                this.BuildUnitName = "";
                this.ConstructionName = "";
                this.EngineeName = "";
                this.Code = "";
                this.PlanCode = "";
                this.BudgetType = "";
                this.SubmittedProjectCost = 0;
                this.Growth = 0;
                this.Subtract = 0;
                this.ProjectCost = 0;
                this.Direction = "";
                this.Manager = "";
                this.Approve = "";
                this.ConstructionManager = "";
                this.ConstructionApprove = "";

                this.Year = "";
                this.Month = "";
                this.Day = "";

                this.ConstructionYear = "";
                this.ConstructionMonth = "";
                this.ConstructionDay = "";

            }
            else
            {
                // Each child's name attribute is looked up in the map, and the Dictionary indexer
                // throws KeyNotFoundException for an unmapped name. The value text is converted to
                // the property's type, so "1200.50" under "numericEditSubmittedProjectCost" sets
                // SubmittedProjectCost to 1200.50m. Text that cannot be converted throws
                // FormatException. Properties with no matching child keep their current values.
                List<XmlNodeExtend> nl = node.GetChildren();
                System.Reflection.PropertyInfo _PropertyInfo = null;
                string tmpStr = string.Empty;

                foreach (XmlNodeExtend n in nl)
                {
                    tmpStr = CostAuditParas.CostAuditNameDictionary[n.GetAttribute("名称")];
                    _PropertyInfo = this.GetType().GetProperty(tmpStr);
                    _PropertyInfo.SetValue(this, Convert.ChangeType(n.GetAttribute("值"), _PropertyInfo.PropertyType), null); 

                }
            }

            // Runs after both branches, so a fresh audit and a loaded one with an empty
            // explanation both get the same multi-line default.
            if (StringExtend.IsBlank(Direction))
            {
                Direction = "说 明：\r\n1、依据：送审单位编制的结算书。\r\n2、工程量： 依据深圳供电局工程管理人员审定的工程量审核。\r\n3、定额： 执行《20kV及以下配电网工程预算定额》2009年版。\r\n4、取费： 依据《20kV及以下配电网工程建设预算编制与计算标准》、《广东省20千伏及以下配电网工程建设预算与计算标准实施细则》。\r\n5、设备材料价格取定：\r\nA、深圳供电局近期招标价。\r\nB、施工期内的《深圳建设工程价格信息》。\r\n6、其它说明：本工程审核结算与经甲方审核工程量后的施工单位送交的工程结算书同时使用。";
            }

             return true;
        }

        /// <summary>
        /// Returns false only for a control name that is not in the map. Otherwise the text is
        /// converted to the property's type, so ("numericEditGrowth", "35") sets Growth to 35m, and
        /// text that cannot be converted throws instead of returning false.
        /// </summary>
        public bool SetValue(string textBoxName, string newValue)
        {
            if (!CostAuditParas.CostAuditNameDictionary.ContainsKey(textBoxName)) return false;

            PropertyInfo _PropertyInfo = null;
            string value = CostAuditParas.CostAuditNameDictionary[textBoxName];


            _PropertyInfo = this.GetType().GetProperty(value);
            _PropertyInfo.SetValue(this, Convert.ChangeType(newValue, _PropertyInfo.PropertyType), null);

            return true;
        }
        /// <summary>
        /// Writes one ITEM for each of the 21 map entries, in dictionary enumeration order, even
        /// for unset fields. A null property value is written as an empty string. Amounts are
        /// written with ToString and parsed back by Convert.ChangeType on load.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {            
            XmlNodeExtend noteCostAudit = null;
            PropertyInfo propertyInfo  = null;
            foreach (KeyValuePair<string, string> pair in CostAuditParas.CostAuditNameDictionary)
            {
                noteCostAudit = new XmlNodeExtend();
                noteCostAudit.Name = "ITEM";
                noteCostAudit.SetAttribute("名称", pair.Key);               

                propertyInfo = this.GetType().GetProperty(pair.Value);             
                noteCostAudit.SetAttribute("值", (propertyInfo.GetValue(this, null) ?? "").ToString() );
                node.AddChild(noteCostAudit);
            }
            return true;
        }

        #region Clone & Recover

        /// <summary>
        /// Decimals and strings are copied by value, so later edits to the original do not change
        /// the copy.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as ProjectCostAuditEntity;
        }

        /// <summary>
        /// Copies all 21 mapped properties back from originalEntity but leaves CostAuditParas
        /// untouched.
        /// </summary>
        public void Recover(ProjectCostAuditEntity originalEntity)
        {
            
            this.BuildUnitName = originalEntity.BuildUnitName;
            this.ConstructionName = originalEntity.ConstructionName;
            this.EngineeName = originalEntity.EngineeName;
            this.Code = originalEntity.Code;
            this.PlanCode = originalEntity.PlanCode;
            this.BudgetType = originalEntity.BudgetType;
            this.SubmittedProjectCost = originalEntity.SubmittedProjectCost;
            this.Growth = originalEntity.Growth;
            this.Subtract = originalEntity.Subtract;
            this.ProjectCost = originalEntity.ProjectCost;
            this.Direction = originalEntity.Direction;
            this.Manager = originalEntity.Manager;
            this.Approve = originalEntity.Approve;
            this.ConstructionManager = originalEntity.ConstructionManager;
            this.ConstructionApprove = originalEntity.ConstructionApprove;

            this.Year = originalEntity.Year;
            this.Month = originalEntity.Month;
            this.Day = originalEntity.Day;

            this.ConstructionYear = originalEntity.ConstructionYear;
            this.ConstructionMonth = originalEntity.ConstructionMonth;
            this.ConstructionDay = originalEntity.ConstructionDay;
        }

        #endregion
    }

    /// <summary>
    /// Values must match property names exactly, because the entity passes them to GetProperty. A
    /// property without an entry here is neither saved, loaded nor settable through SetValue.
    /// </summary>
    public class ProjectCostAuditParameters
    {
        //存储的时候用Key-->绑定的住的字符串，Value-->窗体局部类的属性名称
        public Dictionary<string, string> CostAuditNameDictionary = new Dictionary<string, string>();
        public ProjectCostAuditParameters()
        {
            CostAuditNameDictionary["textBoxBuildUnitName"] = "BuildUnitName";
            CostAuditNameDictionary["textBoxConstructionName"] = "ConstructionName";
            CostAuditNameDictionary["textBoxEngineeName"] = "EngineeName";
            CostAuditNameDictionary["textBoxCode"] = "Code";
            CostAuditNameDictionary["textBoxPlanCode"] = "PlanCode";
            CostAuditNameDictionary["radioBudgetType"] = "BudgetType";
            CostAuditNameDictionary["numericEditSubmittedProjectCost"] = "SubmittedProjectCost";
            CostAuditNameDictionary["numericEditProjectCost"] = "ProjectCost";
            CostAuditNameDictionary["numericEditGrowth"] = "Growth";
            CostAuditNameDictionary["numericEditSubtract"] = "Subtract";
            CostAuditNameDictionary["textBoxDirection"] = "Direction";
            CostAuditNameDictionary["textBoxApprove"] = "Approve";
            CostAuditNameDictionary["textBoxManager"] = "Manager";

            CostAuditNameDictionary["textBoxYear"] = "Year";
            CostAuditNameDictionary["textBoxDay"] = "Day";
            CostAuditNameDictionary["textBoxMonth"] = "Month";

            CostAuditNameDictionary["textBoxConstructionDay"] = "ConstructionDay";
            CostAuditNameDictionary["textBoxConstructionMonth"] = "ConstructionMonth";
            CostAuditNameDictionary["textBoxConstructionYear"] = "ConstructionYear";

            CostAuditNameDictionary["textBoxConstructionApprove"] = "ConstructionApprove";
            CostAuditNameDictionary["textBoxConstructionManager"] = "ConstructionManager";
        }
    }
}
