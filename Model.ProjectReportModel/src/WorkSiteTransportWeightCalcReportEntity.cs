/*
 * Builds the transport weight table for overhead line or cable work, chosen by SubProjectType.
 * GetCatalog gathers the matching build and install subtrees. Materials with a nonzero amount and
 * a transport type are grouped by transport type and pack rate, and each group becomes one row
 * whose per-sub-catalog weights come from BelongCatalog. ReplaceSpecialChar normalizes column
 * names both when SetDataTableColumns creates them and when rows are filled, so the two must stay
 * in step. Running sums are collected in a dictionary and written as a final 总计 row.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using static Base.BaseData.DefineEnum;
using Model.ProjectModel;
using System.Data;
using Base.BaseSetting;
using System.Linq;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 施工用主要材料运输重量计算表(架空线路)
    /// </summary>
    public class WorkSiteTransportWeightCalcReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 子项类别
        /// </summary>
        public SubProjectType SubProjectType = SubProjectType.OVERHEADLINES;

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // The table is recreated on every call, so it holds only columns, or nothing, when no
            // catalog or material is found.
            ReportDataTable = new System.Data.DataTable(Code);
            SetDataTableColumns();

            CatalogEntity catalogEntity = GetCatalog(projectEntity);
            if (catalogEntity == null) { return; }
            //获取材料
            List<QuantityBaseEntity> materialList = catalogEntity.GetEnumerator().FindAll(p => p.TypeID == QuantityType.MATERIAL);
            if (materialList == null || materialList.Count <= 0) { return; }

            //将材料进行分组：按运输类别和包装系数分组
            // Linq to Object
            var materialGroup = from QuantityBaseEntity mat in materialList.AsEnumerable<QuantityBaseEntity>()
                                where mat.Amount != 0 && (mat as MaterialEntity).TransportType.IsNotBlank() 
                                orderby GetTransportTypeIndex((mat as MaterialEntity).TransportType), ((mat as MaterialEntity).PackRate == 0 ? 1 : (mat as MaterialEntity).PackRate)
                                group mat by new { transportType = (mat as MaterialEntity).TransportType, packRate = (mat as MaterialEntity).PackRate == 0 ? 1 : (mat as MaterialEntity).PackRate } into g
                                select g;

            DictionaryExtend<string, decimal> dicTotal = new DictionaryExtend<string, decimal>();//要求显示的合计值
            // Groups are ordered by the transport type's position in the global list, then by pack
            // rate. A pack rate of 0 is treated as 1, both for ordering and as the group key, so
            // materials with 0 and 1 share a row.
            foreach (var materialItem in materialGroup)
            {
                DataRow row = ReportDataTable.NewRow();
                decimal dSumMWeight = materialItem.Sum(p => (p as MaterialEntity).TotalWeight); //重量合计
                row["TransportType"] = materialItem.Key.transportType;
                row["Unit"] = "kg";
                // A material under none of the sub-catalogs adds to Total but to no sub-catalog
                // column, so a row's sub-catalog columns need not add up to Total.
                foreach (string subCatalog in GetSubCatalogArray())
                {
                    List<QuantityBaseEntity> itemList = materialItem.ToList<QuantityBaseEntity>().FindAll(p=>BelongCatalog(p, subCatalog));
                    decimal dSum = 0;
                    if (itemList != null && itemList.Count > 0)
                    {
                        dSum = itemList.Sum(p => (p as MaterialEntity).TotalWeight);
                    }

                    string strColumn = ReplaceSpecialChar(subCatalog);
                    row[strColumn] = dSum;
                    dicTotal[strColumn] = dicTotal[strColumn] + dSum;
                }
                row["Total"] = dSumMWeight;
                dicTotal["Total"] = dicTotal["Total"] + dSumMWeight;
                row["PackRate"] = materialItem.Key.packRate;
                // Transport weight is total weight times pack rate divided by 1000: 2500 with pack
                // rate 1.2 gives 3.
                decimal dSumW = dSumMWeight * materialItem.Key.packRate / 1000;
                row["Weight"] = dSumW;
                dicTotal["Weight"] = dicTotal["Weight"] + dSumW;

                ReportDataTable.Rows.Add(row);
            }
            AddTotalRow(dicTotal);
        }

        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Unlike BuildReportDataTable, this tests TotalWeight rather than Amount. The report
            // counts as non-empty when any material has a nonzero weight and a transport type.
            if (projectEntity == null) { return true; }
            CatalogEntity catalogEntity = GetCatalog(projectEntity);
            if (catalogEntity == null) { return true; }
            //获取材料
            List<QuantityBaseEntity> materialList = catalogEntity.GetEnumerator().FindAll(p => p.TypeID == QuantityType.MATERIAL && (p as MaterialEntity).TotalWeight != 0 && (p as MaterialEntity).TransportType.IsNotBlank());
            if (materialList != null && materialList.Count > 0)
            {
                return false;
            }
            return true;
        }

        protected void SetDataTableColumns()
        {
            // Columns are type and unit, then one decimal column per sub-catalog, named by its
            // normalized name and captioned with the raw name plus 重量, then Total, PackRate and
            // Weight.
            Type typeString = string.Empty.GetType();
            decimal d = 0;
            Type typeDecimal = d.GetType();
            AddColumn("TransportType", typeString, "材料类别");
            AddColumn("Unit", typeString, "单位");

            string[] catalogArray = GetSubCatalogArray();

            for (int i = 0; i < catalogArray.Length; i++)
            {
                string strCatalog = ReplaceSpecialChar(catalogArray[i]);
                AddColumn(strCatalog, typeDecimal, catalogArray[i] + "重量");
            }

            AddColumn("Total", typeDecimal, "重量合计");
            AddColumn("PackRate", typeDecimal, "包装系数");
            AddColumn("Weight", typeDecimal, "运输重量");
        }

        private bool BelongCatalog(QuantityBaseEntity qty, string cataLogName)
        {
            // Only ancestors are checked, starting from the direct parent. The result is true when
            // any ancestor is a CATALOG whose normalized name equals the normalized cataLogName.
            if (qty == null) { return false; }
            QuantityBaseEntity parentQty = qty;
            while (parentQty.Parent != null)
            {
                if (parentQty.Parent.TypeID == QuantityType.CATALOG && ReplaceSpecialChar(parentQty.Parent.Name) == ReplaceSpecialChar(cataLogName))
                {
                    return true;
                }
                parentQty = parentQty.Parent;
            }
            return false;
        }

        private  int GetTransportTypeIndex(string transportType)
        {
            // Returns the 1-based position of the first entry whose value, not key, equals
            // transportType, in the list's enumeration order. An unknown type gives -1 and sorts
            // ahead of all known ones.
            ListDictionary transportList = GlobalVariables.Instance().GetTransportType();
            int i = 0;
            foreach (object strKey in transportList.Keys)
            {
                i++;
                if (transportList[strKey].ToString().CompareTo(transportType) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        private CatalogEntity GetCatalog(ProjectEntity project)
        {
            // Only OVERHEADLINES and CABLES are handled. For either, the wrapper holds the
            // same-named child of the build table followed by that of the install table, and any
            // other type returns null so both callers exit early.
            CatalogEntity catalogEntity = new CatalogEntity();
            QuantityBaseEntity quantityBase = null;
            switch (SubProjectType)
            {
                case SubProjectType.OVERHEADLINES://架空线路
                    quantityBase = project.BuildQuantityTable.Children.Find(p => p.Name == "架空线路工程");
                    catalogEntity.Children.Add(quantityBase);
                    quantityBase = project.InstallQuantityTable.Children.Find(p => p.Name == "架空线路工程");
                    catalogEntity.Children.Add(quantityBase);
                    break;
                case SubProjectType.CABLES:
                    quantityBase = project.BuildQuantityTable.Children.Find(p => p.Name == "电缆线路工程");
                    catalogEntity.Children.Add(quantityBase);
                    quantityBase = project.InstallQuantityTable.Children.Find(p => p.Name == "电缆线路工程");
                    catalogEntity.Children.Add(quantityBase);
                    break;
                default:
                    return null;
            }

            return catalogEntity;
        }

        private string[] GetSubCatalogArray()
        {
            string[] cata1 = new string[] { "土石方工程", "基础工程", "护坡、挡土墙及排洪沟砌筑", "杆塔工程", "架线工程", "杆上变配电装置" };
            string[] cata2 = new string[] { "电缆沟工程", "电缆隧道工程", "电缆排管工程", "电缆桥(支、托)架安装", "电缆敷设", "电缆防火", "避雷及接地工程", "调试与试验" };
            // Any type other than OVERHEADLINES gets the cable list.
            return this.SubProjectType == SubProjectType.OVERHEADLINES ? cata1 : cata2;
        }

        private void AddTotalRow(DictionaryExtend<string, decimal> dicTotal)
        {
            
            // Only dictionary keys that match a column are copied, and Unit is left empty on the
            // total row.
            DataRow row = ReportDataTable.NewRow();
            row["TransportType"] = "总计";
            foreach (string key in dicTotal.Keys)
            {
                if (ReportDataTable.Columns.Contains(key))
                {
                    row[key] = dicTotal[key];
                }
            }

            ReportDataTable.Rows.Add(row);
        }

        private string ReplaceSpecialChar(string oldStr)
        {
            // Maps 调试与实验 to 调试与试验 and converts ASCII parentheses to full-width ones, so
            // 电缆桥(支、托)架安装 and its full-width form give the same column name.
            if (oldStr == "调试与实验")
            {
                return "调试与试验";
            }
            string strValue = oldStr.Replace("(", "（");
            strValue = strValue.Replace(")", "）");
            return strValue;
        }
    }
}
