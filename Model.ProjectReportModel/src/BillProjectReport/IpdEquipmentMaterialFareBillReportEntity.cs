/*
 * Builds the detailed report of owner-supplied (甲供) equipment and materials, plus the fees charged
 * on them, drawing from both the build and the install quantity tables. BuildReportDataTable wraps
 * both tables under a temporary catalog and collects equipment and materials with nonzero amount
 * and provider 甲供. It then writes sections in a fixed order: equipment, taxed materials, untaxed
 * materials, material tax, purchasing and delivery fees, unloading and storage fees, equipment
 * transport fee, then a grand total. Each section header takes the next Chinese numeral from
 * indexCHS. The two SetDataTableDataRows overloads write item rows plus a 小计 row and add to
 * m_totalPrice, which every fee section also adds to.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;
using Model.CommonModel;
using UI.Project.CommonForm;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 设备、材料及其他表（详细报表）
    /// </summary>
    class IpdEquipmentMaterialFareBillReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Running grand total for the current build. It is reset at the start of the build, fed by
        /// both row writers and by every fee section, then written to the 合计 row.
        /// </summary>
        private decimal m_totalPrice = 0;
        /// <summary>
        /// Tax on taxed materials only, computed from their subtotal.
        /// </summary>
        private decimal m_totalTaxFee = 0;
        /// <summary>
        /// True by default; SetReportParameter can turn off the two unloading and storage fee
        /// sections.
        /// </summary>
        private bool m_isShowSafekeepingFee = true;

        public override void BuildReportDataTable(Model.ProjectModel.ProjectEntity projectEntity)
        {
            m_totalTaxFee = 0;
            // Index into indexCHS for the next section header; it is incremented only when a
            // section is actually written, so the numbering has no gaps.
            int count = 0;
            string[] indexCHS = new string[] { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十"};
            m_totalPrice = 0;
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();
            // A temporary catalog holding both quantity tables lets one call collect equipment or
            // materials from build and install work together.
            QuantityBaseEntity dataContainerEntity = QuantityFactory.GetInstance(QuantityType.CATALOG, projectEntity);
            dataContainerEntity.Children.Add(projectEntity.BuildQuantityTable);
            dataContainerEntity.Children.Add(projectEntity.InstallQuantityTable);

            List<EquipmentEntityLst> equipmentList = CommonEditFunction.GetEquipment(dataContainerEntity, false).FindAll(p => p.Amount != 0 && p.Provider == "甲供");
            List<MaterialEntityLst> materialList = CommonEditFunction.GetMaterial(dataContainerEntity, false).FindAll(p => p.Amount != 0 && p.Provider == "甲供");
            // Materials are split by TaxType, and any value other than 不计税 counts as taxed.
            List<MaterialEntityLst> materialTaxList = materialList.FindAll(p => p.TaxType != "不计税");
            List<MaterialEntityLst> materialUnTaxList = materialList.FindAll(p => p.TaxType == "不计税");

            DataRow newRow;
            if (equipmentList.Count > 0)
            {
                newRow = ReportDataTable.NewRow();
                newRow["ITEM_CODE"] = indexCHS[count++];
                newRow["ITEM_NAME"] = "设备类";
                ReportDataTable.Rows.Add(newRow);
                SetDataTableDataRows(equipmentList);
            }
            if (materialTaxList.Count > 0)
            {
                newRow = ReportDataTable.NewRow();
                newRow["ITEM_CODE"] = indexCHS[count++];
                newRow["ITEM_NAME"] = "材料类(计税)";
                ReportDataTable.Rows.Add(newRow);
                // The returned subtotal times the tax rate percentage gives the tax; for example,
                // a subtotal of 1000 at TaxRate 13 gives 130. The call has already added the
                // subtotal itself to m_totalPrice.
                m_totalTaxFee = SetDataTableDataRows(materialTaxList) * projectEntity.BaseInfo.TaxRate / 100;
            }
            if (materialUnTaxList.Count > 0)
            {
                newRow = ReportDataTable.NewRow();
                newRow["ITEM_CODE"] = indexCHS[count++];
                newRow["ITEM_NAME"] = "材料类(不计税)";
                ReportDataTable.Rows.Add(newRow);
                SetDataTableDataRows(materialUnTaxList);
            }

            // The tax row is skipped when the tax is zero, which includes the case where there are
            // no taxed materials.
            if (m_totalTaxFee != 0)
            {
                m_totalPrice += m_totalTaxFee;
                newRow = ReportDataTable.NewRow();
                newRow["ITEM_CODE"] = indexCHS[count++];
                newRow["ITEM_NAME"] = "主材税金";
                newRow["SUM_PRICE"] = m_totalTaxFee;
                ReportDataTable.Rows.Add(newRow);
            }
            // Custody and delivery fees are each summed across both quantity tables. The header
            // row shows their combined sum, and each nonzero part gets its own numbered sub-row.
            decimal tranPortFee = projectEntity.BuildQuantityTable.TranPortFeeA + projectEntity.InstallQuantityTable.TranPortFeeA;
            decimal getMaterialFee = projectEntity.BuildQuantityTable.MaterialCustodyFeeA + projectEntity.InstallQuantityTable.MaterialCustodyFeeA;
            if (tranPortFee != 0 || getMaterialFee != 0)
            {
                newRow = ReportDataTable.NewRow();
                newRow["ITEM_CODE"] = indexCHS[count++];
                newRow["ITEM_NAME"] = "主材采保配送费";
                newRow["SUM_PRICE"] = tranPortFee + getMaterialFee;
                ReportDataTable.Rows.Add(newRow);
                if (getMaterialFee != 0)
                {
                    m_totalPrice += getMaterialFee;
                    DataRow materialRow = ReportDataTable.NewRow();
                    materialRow["ITEM_CODE"] = "1";
                    materialRow["ITEM_NAME"] = "采保费";
                    materialRow["SUM_PRICE"] = getMaterialFee;
                    ReportDataTable.Rows.Add(materialRow);
                }
                if (tranPortFee != 0)
                {
                    m_totalPrice += tranPortFee;
                    DataRow portRow = ReportDataTable.NewRow();
                    // Numbered 2 when the custody fee is positive and therefore listed above it,
                    // otherwise 1.
                    portRow["ITEM_CODE"] = getMaterialFee>0?"2":"1";
                    portRow["ITEM_NAME"] = "配送费";
                    portRow["SUM_PRICE"] = tranPortFee;
                    ReportDataTable.Rows.Add(portRow);
                }
            }
            if (m_isShowSafekeepingFee )
            {
                decimal materialSafekeepingFee = projectEntity.BuildQuantityTable.MaterialSafekeepingFee + projectEntity.InstallQuantityTable.MaterialSafekeepingFee;
                if (materialSafekeepingFee != 0)
                {
                    m_totalPrice += materialSafekeepingFee;
                    newRow = ReportDataTable.NewRow();
                    newRow["ITEM_CODE"] = indexCHS[count++];
                    newRow["ITEM_NAME"] = "主材卸车保管费";
                    // Unloading and storage rows put the rate into the amount columns with unit %,
                    // rather than a quantity.
                    newRow["UNIT"] = "%";
                    newRow["SUM_AMOUNT"] = projectEntity.BaseInfo.MaterialSafekeepingRate.ToString();
                    newRow["WASTAGE_AMOUNT"] = projectEntity.BaseInfo.MaterialSafekeepingRate.ToString();
                    newRow["SUM_PRICE"] = materialSafekeepingFee;
                    ReportDataTable.Rows.Add(newRow);
                }
                decimal equipmentSafekeepingFee = projectEntity.BuildQuantityTable.EquipmentSafekeepingFee + projectEntity.InstallQuantityTable.EquipmentSafekeepingFee;
                if (equipmentSafekeepingFee != 0)
                {
                    m_totalPrice += equipmentSafekeepingFee;
                    newRow = ReportDataTable.NewRow();
                    newRow["ITEM_CODE"] = indexCHS[count++];
                    newRow["ITEM_NAME"] = "设备卸车保管费";
                    newRow["UNIT"] = "%";
                    newRow["SUM_AMOUNT"] = projectEntity.BaseInfo.EquipmentSafekeepingRate.ToString();
                    newRow["WASTAGE_AMOUNT"] = projectEntity.BaseInfo.EquipmentSafekeepingRate.ToString();

                    newRow["SUM_PRICE"] = equipmentSafekeepingFee;
                    ReportDataTable.Rows.Add(newRow);
                }
            }
           

            decimal equipmentTransFee = projectEntity.BuildQuantityTable.EquipmentTransportMixFeeA + projectEntity.InstallQuantityTable.EquipmentTransportMixFeeA;
            if (equipmentTransFee != 0)
            {
                m_totalPrice += equipmentTransFee;
                newRow = ReportDataTable.NewRow();
                newRow["ITEM_CODE"] = indexCHS[count++];
                newRow["ITEM_NAME"] = "设备运杂费";
                newRow["SUM_PRICE"] = equipmentTransFee;
                ReportDataTable.Rows.Add(newRow);
            }
            // The grand total row appears only when at least one equipment or material item
            // exists. Fee rows alone do not produce it, even though their amounts were added to
            // m_totalPrice.
            if (equipmentList.Count != 0 || materialTaxList.Count != 0 || materialUnTaxList.Count != 0)
            {
                newRow = ReportDataTable.NewRow();
                newRow["ITEM_NAME"] = "合计";
                newRow["SUM_PRICE"] = m_totalPrice;
                ReportDataTable.Rows.Add(newRow);
            }
        }

        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Not empty as soon as either quantity tree holds a childless material or an equipment
            // node with nonzero amount; the provider is not looked at here.
            if (HasMaterial(projectEntity.InstallQuantityTable))
            {
                return false;
            }
            else if (HasMaterial(projectEntity.BuildQuantityTable))
            {
                return false;
            }
            return true;
        }

        public override void SetReportParameter(object parameter)
        {
            // The parameter dictionary is keyed by this object's runtime type name, and the value
            // under that key must be a bool for the cast to succeed.
            string key = this.GetType().Name;
            if (parameter != null
              && parameter is Dictionary<string, object>
              && (parameter as Dictionary<string, object>).ContainsKey(key))
            {
                bool flag = (bool)(parameter as Dictionary<string, object>)[key];
                m_isShowSafekeepingFee = flag;
            }
        }

        private bool HasMaterial(QuantityBaseEntity qtyBase)
        {
            // A material node with children is treated like any container and searched
            // recursively, while a childless one counts when its amount is nonzero. Equipment
            // nodes count on their own amount without looking at their children.
            if (qtyBase.TypeID == QuantityType.MATERIAL && qtyBase.Children.Count == 0)
            {
                MaterialEntity materialEntity = qtyBase as MaterialEntity;
                if (materialEntity.Amount != 0)
                {
                    return true;
                }
            }
            else if (qtyBase.TypeID == QuantityType.EQUIPMENT)
            {
                if (qtyBase.Amount != 0)
                {
                    return true;
                }
            }
            else
            {
                foreach (QuantityBaseEntity entity in qtyBase.Children)
                {
                    if (HasMaterial(entity))
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }
        protected void SetDataTableColumns()
        {
            AddColumn("ITEM_CODE", typeof(string));
            AddColumn("ITEM_NAME", typeof(string));
            AddColumn("UNIT", typeof(string));
            AddColumn("SUM_AMOUNT", typeof(decimal));
            AddColumn("WASTAGE", typeof(decimal));
            AddColumn("WASTAGE_AMOUNT", typeof(decimal));
            AddColumn("PRICE", typeof(decimal));
            AddColumn("SUM_PRICE", typeof(decimal));
            AddColumn("COMMENTS", typeof(string));
            AddColumn("PICTURE_ID", typeof(string), "图号");
        }
        protected void SetDataTableDataRows(List<EquipmentEntityLst> list)
        {
            decimal totalPrice = 0;
            DataRow newRow;
            foreach (EquipmentEntityLst p in list)
            {
                newRow = ReportDataTable.NewRow();
                newRow["ITEM_CODE"] = p.Code;
                newRow["ITEM_NAME"] = p.Name;
                newRow["UNIT"] = p.Unit;
                newRow["SUM_AMOUNT"] = p.Amount;
                // Equipment rows take unit price and total straight from the entity; the wastage
                // columns stay empty.
                newRow["PRICE"] = p.EquMarketPrice;
                newRow["SUM_PRICE"] = p.TotalMarketPrice;
                ReportDataTable.Rows.Add(newRow);
                totalPrice += p.TotalMarketPrice;
            }
            DataRow subTotalRow = ReportDataTable.NewRow();
            subTotalRow["ITEM_NAME"] = "小计";
            subTotalRow["SUM_PRICE"] = totalPrice;
            // The subtotal is added to the grand total here, so callers must not add it again.
            m_totalPrice += totalPrice;
            ReportDataTable.Rows.Add(subTotalRow);
        }

        protected decimal SetDataTableDataRows(List<MaterialEntityLst> list)
        {
            decimal totalPrice = 0;
            DataRow newRow;
            foreach (MaterialEntityLst p in list)
            {
                newRow = ReportDataTable.NewRow();
                newRow["ITEM_CODE"] = p.Code;
                newRow["ITEM_NAME"] = p.Name;
                newRow["UNIT"] = p.Unit;
                newRow["SUM_AMOUNT"] = p.Amount;
                newRow["WASTAGE"] = p.UllageRate;
                // Quantity with wastage is amount × (1 + rate/100); for example, amount 10 at 5%
                // gives 10.5, and at a price of 20 the row total is 210.
                newRow["WASTAGE_AMOUNT"] = p.Amount * (1 + p.UllageRate / 100);
                newRow["PRICE"] = p.MatMarketPrice;
                newRow["SUM_PRICE"] = p.MatMarketPrice * p.Amount * (1 + p.UllageRate / 100);
                newRow["PICTURE_ID"] = p.PictureID;
                ReportDataTable.Rows.Add(newRow);
                totalPrice += p.MatMarketPrice * p.Amount * (1 + p.UllageRate / 100);
            }
            DataRow subTotalRow = ReportDataTable.NewRow();
            subTotalRow["ITEM_NAME"] = "小计";
            subTotalRow["SUM_PRICE"] = totalPrice;
            m_totalPrice += totalPrice;
            ReportDataTable.Rows.Add(subTotalRow);
            // Returned so the caller can derive the material tax from the taxed subtotal.
            return totalPrice;
        }
    }
}
