/*
 * Walks the project's six quantity tables and, for every unlocked material and equipment row,
 * looks up a matching material-library item. It copies that item's market price onto the row and
 * has the row recalculate against the project. GetMaterialPrice is a looser lookup by code only
 * that returns just the number. Both depend on the order of priceIDList, because the first price
 * ID that yields a nonzero price wins.
 */
using System.Collections.Generic;
using Base.BaseData;
using Model.ProjectModel;
using Model.ResourceModel;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 按材料库的价格刷新工程的主材、设备市场价(价格列表依次取第一个非零价)
    /// </summary>
    public static class RefreshMaterialLibPrice
    {
        /// <summary>
        /// 刷新工程各工程量表中未结算锁定的主材、设备市场价. 材料库中编码、名称、规格、单位都相同且价格非零的第一项为准;
        /// 主材的备注记为所取价格的名称. 没有对应项的保持原价
        /// </summary>
        public static void RefreshMaterialEquipmentPrice(MaterialLibManager manager, ProjectEntity project, List<string> priceIDList)
        {
            // Returning here leaves IsEdit untouched; once past this check IsEdit is set even when
            // no row found a match.
            if (manager == null || project == null) return;
            foreach (CatalogEntity table in new CatalogEntity[] { project.BuildQuantityTable, project.InstallQuantityTable, project.BackoutQuantityTable,
                project.CablesQuantityTable, project.OverheadLinesQuantityTable, project.MainQuantityTable })
            {
                foreach (MaterialEntityLst lst in CommonEditFunction.GetUnlockedMaterial(table))
                {
                    foreach (MaterialEntity material in lst)
                    {
                        // A row matches only when code, name, specification and unit are all equal
                        // as strings; otherwise its price and remark are kept and it is not
                        // recalculated.
                        ResMaterialEntity resMaterial = FindPrice(manager, material.Code, material.Name, material.Specification, material.Unit, priceIDList);
                        if (resMaterial == null) continue;
                        // 备注记实际取价的那个价格的名称
                        List<string> usedPrice = new List<string> { priceIDList.Find(p => resMaterial.GetMaterialPricebyID(p) != 0) };
                        material.Remark = resMaterial.GetPriceNameByID(usedPrice);
                        material.MatMarketPrice = resMaterial.GetMaterialPricebyID(usedPrice);
                        material.Calculate(project);
                    }
                }
                foreach (EquipmentEntityLst lst in CommonEditFunction.GetUnlockedEquipment(table))
                {
                    foreach (EquipmentEntity equipment in lst)
                    {
                        ResMaterialEntity resEquipment = FindPrice(manager, equipment.Code, equipment.Name, equipment.Specification, equipment.Unit, priceIDList);
                        if (resEquipment == null) continue;
                        // Equipment reads its price with the full ID list and gets no remark.
                        equipment.EquMarketPrice = resEquipment.GetMaterialPricebyID(priceIDList);
                        equipment.Calculate(project);
                    }
                }
            }
            project.IsEdit = true;
        }

        /// <summary>
        /// 材料库中该编码第一个非零价格(按价格列表顺序); 没有时为0
        /// </summary>
        public static decimal GetMaterialPrice(MaterialLibManager manager, string code, List<string> priceIDList)
        {
            if (manager == null) return 0;
            // Matches on code alone, so items that differ in name, specification or unit are all
            // candidates, and the library's order decides which nonzero price is returned.
            foreach (ResMaterialEntity resMaterial in manager.GetMaterialListByCode(code))
            {
                decimal price = resMaterial.GetMaterialPricebyID(priceIDList);
                if (price != 0) return price;
            }
            return 0;
        }

        private static ResMaterialEntity FindPrice(MaterialLibManager manager, string code, string name, string specification, string unit, List<string> priceIDList)
        {
            return manager.GetMaterialListByCode(code).Find(p => p.MaterialCode == code && p.MaterialName == name && p.ItemSpec == specification
                && p.Unit == unit && p.GetMaterialPricebyID(priceIDList) != 0);
        }
    }
}
