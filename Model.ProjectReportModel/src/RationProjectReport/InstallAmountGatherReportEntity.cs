/*
 * Builds a flat DataTable for an installation amount summary report from a project's quantity
 * list. BuildReportDataTable runs Init, defines the columns, then walks the list from
 * GetQuantityList, expanding catalogs and bills through DealWithCatalog and DealWithBill, which
 * turn entries into rows with SetDataTableDataRows and close each block with AddSubTotal and
 * AddCollectFee. All rows go into the shared ReportDataTable in call order, so call order is print
 * order. Flags from SetReportMode, SetPrintFund and SetIsUsedCollectFeePrintCode must be set
 * before a build. Finally every row gets the speciality number and recomputed PRICE and
 * TOTAL_PRICE sums.
 */
using Base.BaseData;
using Base.BaseInterface;
using Business.CalculateFeeTable;
using Model.CommonModel;
using Model.FeeTableModel;
using Model.ProjectModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 表达式 ='1'，表示不蓝色显示
    ///'2'  表示项目名称不缩进，蓝色显示
    ///'5'  表示控制行隐藏
    ///'4'  表示取消技术经济指标汇总
    ///'3'  表示无设备费、主材费、未计价材料费
    ///'6'  表示监理设备列表
    ///'7'  表示二类费合计
    /// </summary>
    public class InstallAmountGatherReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 数据计算处理
        /// </summary>
        private CollectFeeCalculate m_calculater = null;
        /// <summary>
        /// 表示是否打印定额类别标题
        /// </summary>
        private bool m_isPrintFund = true;
        /// <summary>
        /// 是否打印清单计价文件
        /// </summary>
        private bool m_isPrintBill = true;
        /// <summary>
        /// 工程项目
        /// </summary>
        ProjectEntity m_project;
        /// <summary>
        /// 是否清单模式
        /// </summary>
        bool m_isBillProject = false;
        /// <summary>
        ///  是否使用费用打印编码
        /// </summary>
        bool m_isUsedCollectFeePrintCode = false;
        /// <summary>
        /// 是否分部模式
        /// </summary>
        bool m_isSubseMode = false;
        /// <summary>
        /// 是否联研版
        /// </summary>
        bool m_isIMPMAIN = false;

        /// <summary>
        /// Derived reports can set this to true so bill rows leave the per-unit columns at their
        /// default of 0 and show only the totals.
        /// </summary>
        protected bool m_unDisplayBillUnitPrice = false;//是否不显示清单单价

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // Init must run first: it fixes m_isBillProject, m_isSubseMode, m_isPrintBill and
            // m_isIMPMAIN, which every later row decision reads.
            Init(projectEntity);

            // The calculator is bound to this project and used only by AddCollectFee to compute
            // each catalog's fee table.
            m_calculater = new CollectFeeCalculate(projectEntity);

            // A new table is created on every call, so SetDataTableColumns below always builds the
            // columns rather than only clearing rows.
            ReportDataTable = new DataTable();

            SetDataTableColumns();

            DataRow row = null;
            IList<QuantityBaseEntity> quantList = null;

            //获取数据
            quantList = GetQuantityList(projectEntity);
            // Only catalog, bill and single-fee entries are handled at this level; any other entry
            // type in the list is skipped here and printed, if at all, from its parent by
            // DealWithCatalog or DealWithBill.
            foreach (QuantityBaseEntity item in quantList)
            {
                if (item.TypeID == DefineEnum.QuantityType.CATALOG)
                {
                    DealWithCatalog(item, projectEntity);
                }
                else if (item.TypeID == DefineEnum.QuantityType.BILL)
                {
                    // Bills print only when bill printing is on; in 分部 mode SetReportMode and Init
                    // leave m_isPrintBill false.
                    if (!m_isPrintBill)
                        continue;

                    // A bill with no parent is skipped entirely, and so is one whose parent, read
                    // as a CatalogEntity, has a TotalPrice of 0.
                    if (item.Parent != null)
                    {
                        if ((item.Parent as CatalogEntity).TotalPrice == 0) // 如果目录下工程量为0，则该清单不做打印
                        {
                            continue;
                        }
                        DealWithBill(item, projectEntity);
                    }
                }
                else if (item.TypeID == DefineEnum.QuantityType.SINGLEFEE)
                {
                    //清单模式，如果工程量为0的小计，不显示
                    if (projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                    {
                        // Top-level single fees print only in bill projects with bill printing on;
                        // each yields its own row followed by a 小计 row, and neither appears when
                        // SetDataTableDataRows returns null for a zero Amount.
                        if (m_isPrintBill)
                        {
                            row = SetDataTableDataRows(item);
                            if (row != null)
                            {
                                ReportDataTable.Rows.Add(row);
                                // The 小计 row is a fresh row with only ITEM_NAME, TOTAL
                                // (TotalSingleFee) and Remark set, so its other decimal columns
                                // keep their default 0.
                                row = ReportDataTable.NewRow();
                                row.SetField("ITEM_NAME", "小计");
                                row.SetField("TOTAL", (item as SingleFeeEntity).TotalSingleFee);
                                row.SetField("Remark", item.Remark);
                                ReportDataTable.Rows.Add(row);
                            }
                        }
                    }
                }
            }
            // AddSubTotal and AddCollectFee end their blocks with a blank ITEM_NAME row; if the
            // report ends on one, that last row is dropped. Only one row is removed, and the
            // lookup finds ITEM_NAME because DataTable column names match case-insensitively.
            if (ReportDataTable.Rows.Count > 0)
            {
                if (ReportDataTable.Columns.Contains("Item_Name"))
                {
                    if (ReportDataTable.Rows[ReportDataTable.Rows.Count - 1]["Item_Name"] != DBNull.Value)
                    {
                        if (ReportDataTable.Rows[ReportDataTable.Rows.Count - 1]["Item_Name"].ToString() == string.Empty)
                        {
                            ReportDataTable.Rows.RemoveAt(ReportDataTable.Rows.Count - 1);
                        }
                    }
                }

            }
            if (ReportDataTable != null)
            {
                //设置使用的是哪个专业----到技术经济指标中使用
                SetTableFieldValue("@SPECIALITY_TYPE", GetSpecialityType().ToString());

                // Sums run last so they cover every row, including subtotal and fee rows; e.g. a
                // bill row with EQUIPMENT_FUND 100 and SUBTOTAL 50 gets PRICE 150.
                UpdateSumField("PRICE", "EQUIPMENT_FUND+SUBTOTAL");
                UpdateSumField("TOTAL_PRICE", "TOTAL_EQUIPMENT+TOTAL");
            }
        }

        /// <summary>
        /// Derives the mode flags from the project. Only a bill-mode project keeps a 分部 setting
        /// made by SetReportMode; for any other project m_isSubseMode is forced false. In 分部 mode
        /// bill printing is switched off, so bills are then printed only as detail lines inside
        /// catalogs.
        /// </summary>
        private void Init(ProjectEntity projectEntity)
        {
            m_project = projectEntity;
            if (m_project.BaseInfo.ProjectMode == Base.BaseData.DefineEnum.ProjectMode.BILL)
            {
                m_isBillProject = true;
            }
            else
            {
                m_isBillProject = false;
            }
            if (m_isBillProject == false)
            {
                m_isSubseMode = false;
                m_isBillProject = false;
            }

            if (m_isSubseMode)
            {
                m_isPrintBill = false;
            }
            // When true, equipment and material under INSTALL catalogs are printed, and
            // AddSubTotal uses its ordinary subtotal layout for those catalogs.
            m_isIMPMAIN = m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN;
        }

        /// <summary>
        /// Reports empty unless some catalog entry has a non-zero TotalMarketPrice; bills, single
        /// fees and other entries do not count, and an empty list yields true.
        /// </summary>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            IList<QuantityBaseEntity> quantList = GetQuantityList(projectEntity);
            foreach (QuantityBaseEntity item in quantList)
            {
                if (item.TypeID == DefineEnum.QuantityType.CATALOG)
                {
                    if (HasAmount(item))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Catalogs are judged by TotalMarketPrice, the same test SetDataTableDataRows uses to hide
        /// a catalog row, and every other type by its Amount; IsEmpty only ever passes catalogs
        /// here.
        /// </summary>
        private bool HasAmount(QuantityBaseEntity entity)
        {
            switch (entity.TypeID)
            {
                case DefineEnum.QuantityType.CATALOG:
                    CatalogEntity catalog = entity as CatalogEntity;
                    return catalog.TotalMarketPrice != 0;
                case DefineEnum.QuantityType.BILL:
                    BillEntity bill = entity as BillEntity;
                    return bill.Amount != 0;
                case DefineEnum.QuantityType.SINGLEFEE:
                    SingleFeeEntity singleFee = entity as SingleFeeEntity;
                    return singleFee.Amount != 0;
                default:
                    return entity.Amount != 0;
            }
        }

        public virtual IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            // Chooses the quantity table by sub-project type: overhead lines, cables, or the
            // installation table for every other type. The method is virtual so a derived report
            // can supply another list; both BuildReportDataTable and IsEmpty read through it.
            switch (projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                case DefineEnum.SubProjectType.OVERHEADLINES:
                    return projectEntity.OverheadLinesQuantityTable.GetEnumerator();
                case DefineEnum.SubProjectType.CABLES:
                    return projectEntity.CablesQuantityTable.GetEnumerator();
                default:
                    return projectEntity.InstallQuantityTable.GetEnumerator();
            }
        }

        protected void SetDataTableDataRows(List<QuantityBaseEntity> list)
        {
        }

        /// <summary>
        /// 新建表格
        /// </summary>
        protected void SetDataTableColumns()
        {
            // If the table already has columns only its rows are cleared, and the existing schema
            // is kept.
            if (ReportDataTable != null && ReportDataTable.Columns.Count > 0)
            {
                ReportDataTable.Clear();
                return;
            }

            // Names and captions are paired by position, so both lists must keep the same count
            // (22 each) and order, or the caption lookup below throws. A leading @ marks a decimal
            // column defaulting to 0, and the @ is stripped from the column name.
            string strColumns = "@SPECIALITY_TYPE,CODE,WEAVE_BASES,ITEM_NAME,ITEM_SPEC,UNIT,@AMOUNT,@EQUIPMENT_FUND,@MATERIAL,@SUBTOTAL,@PRICE,@MANPOWER_FUND,@MACHINE_FUND,@TOTAL_EQUIPMENT,@TOTAL_MATERIAL,@TOTAL,@TOTAL_PRICE,@TOTAL_MANPOWER,@TOTAL_MACHINE,@TYPE_POSITION,Remark,Provider";
            string[] strColumnsArray = strColumns.Split(',');
            string strColumnText = "专业类别,序号,编制依据,项目名称,推荐规格型号,计量单位,工程量,设备费,装置性材料费,小计,单价,人工费,机械费,合计设备费,合计装置性材料费,合计,总价,合计人工费,合计机械费,所属类别,备注,供应类型";
            string[] strColumnTextArray = strColumnText.Split(',');

            for (int i = 0; i < strColumnsArray.Length; i++)
            {
                DataColumn dc = new DataColumn(strColumnsArray[i].Replace("@", ""));
                if (strColumnsArray[i].IndexOf('@') == 0)
                {
                    dc.DataType = typeof(decimal);
                    dc.DefaultValue = 0;
                }
                else
                {
                    dc.DataType = typeof(string);
                }

                //设置Caption
                switch (strColumnTextArray[i])
                {
                    case "专业类别":
                    case "所属分部":
                    case "单价":
                    case "总价":
                        dc.Caption = "";
                        break;
                    default:
                        dc.Caption = strColumnTextArray[i];
                        break;
                }

                ReportDataTable.Columns.Add(dc);
            }
        }

        /// <summary>
        /// 把处理后的结果集添加到DataRow中
        /// 在增加一条记录后，清零变量
        /// </summary>
        /// <param name="entity"></param>
        protected DataRow SetDataTableDataRows(QuantityBaseEntity entity)
        {
            // Builds one unattached row for the entity, or returns null when it should not print;
            // callers add the row themselves. TYPE_POSITION records the row kind: 0 catalog, 1
            // bill, 1 or 2 single fee, 2 ration, 3 material, 5 equipment, while AddSubTotal uses 4
            // and AddCollectFee 7.
            DataRow dataRow = ReportDataTable.NewRow();
            switch (entity.TypeID)
            {
                case DefineEnum.QuantityType.CATALOG:
                    CatalogEntity catalogEntity = entity as CatalogEntity;
                    // A catalog with zero TotalMarketPrice gets no row, which also stops
                    // DealWithCatalog from printing anything beneath it.
                    if (catalogEntity.TotalMarketPrice == 0) //当目录合计为0时，不显示
                    {
                        return null;
                    }
                    dataRow.SetField("CODE", catalogEntity.Code);
                    dataRow.SetField("ITEM_NAME", catalogEntity.Name);
                    dataRow.SetField("UNIT", catalogEntity.Unit);
                    dataRow.SetField("AMOUNT", catalogEntity.Amount);

                    //合计
                    dataRow.SetField("TOTAL_EQUIPMENT", catalogEntity.EquipmentFee);
                    dataRow.SetField("TOTAL_MATERIAL", catalogEntity.MaterialFee);
                    dataRow.SetField("TOTAL", catalogEntity.TotalPrice);
                    dataRow.SetField("TOTAL_MANPOWER", catalogEntity.LaborFee);

                    dataRow.SetField("TYPE_POSITION", 0);

                    break;
                case DefineEnum.QuantityType.BILL:
                    BillEntity billEntity = entity as BillEntity;
                    // Amount is non-zero past this check, which the per-unit divisions below rely
                    // on.
                    if (billEntity.Amount == 0)
                    {
                        return null;
                    }
                    dataRow.SetField("CODE", "清单");
                    dataRow.SetField("WEAVE_BASES", billEntity.Code);
                    dataRow.SetField("ITEM_NAME", billEntity.Name);
                    dataRow.SetField("UNIT", billEntity.Unit);
                    dataRow.SetField("AMOUNT", billEntity.Amount);

                    if (m_unDisplayBillUnitPrice == false)
                    {
                        // Unit prices are totals divided by Amount; e.g. EquipmentFee 300 over
                        // Amount 3 gives EQUIPMENT_FUND 100.
                        dataRow.SetField("EQUIPMENT_FUND", billEntity.EquipmentFee / billEntity.Amount);
                        dataRow.SetField("MATERIAL", billEntity.MaterialFee / billEntity.Amount);
                        dataRow.SetField("SUBTOTAL", billEntity.TotalPrice / billEntity.Amount);
                        dataRow.SetField("MANPOWER_FUND", billEntity.LaborFee / billEntity.Amount);
                        dataRow.SetField("MACHINE_FUND", billEntity.MachineFee / billEntity.Amount);
                    }

                    dataRow.SetField("TOTAL_EQUIPMENT", billEntity.EquipmentFee);
                    dataRow.SetField("TOTAL_MATERIAL", billEntity.MaterialFee);
                    dataRow.SetField("TOTAL", billEntity.TotalPrice);
                    dataRow.SetField("TOTAL_MANPOWER", billEntity.LaborFee);
                    dataRow.SetField("TOTAL_MACHINE", billEntity.MachineFee);

                    dataRow.SetField("TYPE_POSITION", 1);
                    break;
                case DefineEnum.QuantityType.SINGLEFEE:
                    {
                        // Zero-amount single fees get no row.
                        if (entity.Amount == 0)
                        {
                            return null;
                        }

                        SingleFeeEntity singleEntity = entity as SingleFeeEntity;
                        // CODE shows 独立费 only for fees sitting directly under a catalog.
                        if (entity.Parent != null && entity.Parent.TypeID == DefineEnum.QuantityType.CATALOG)
                        {
                            dataRow.SetField("CODE", "独立费");
                        }
                        dataRow.SetField("WEAVE_BASES", singleEntity.Code);
                        dataRow.SetField("ITEM_NAME", singleEntity.Name);
                        dataRow.SetField("AMOUNT", singleEntity.Amount);
                        dataRow.SetField("UNIT", singleEntity.Unit);

                        dataRow.SetField("SUBTOTAL", singleEntity.SingleFee);
                        dataRow.SetField("TOTAL", singleEntity.TotalSingleFee);
                        // In bill projects a single fee is positioned like a bill (1), otherwise
                        // like a ration (2); DealWithCatalog forces 2 for fees whose parent is not
                        // a catalog.
                        if (m_isBillProject)
                        {
                            dataRow.SetField("TYPE_POSITION", 1);
                        }
                        else
                        {
                            dataRow.SetField("TYPE_POSITION", 2);
                        }
                        break;
                    }
                default:
                    if (entity.Amount == 0)
                    {
                        return null;
                    }
                    dataRow.SetField("WEAVE_BASES", entity.Code);
                    dataRow.SetField("ITEM_NAME", entity.Name);
                    dataRow.SetField("UNIT", entity.Unit);
                    dataRow.SetField("AMOUNT", entity.Amount);

                    // GetLastCatalogParent supplies the catalog whose speciality decides below
                    // whether equipment and material rows are printed.
                    QuantityBaseEntity lastParent = entity.GetLastCatalogParent();

                    if (entity.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                    {
                        // Outside the IMPMAIN soft type, equipment under an INSTALL catalog is not
                        // printed.
                        if (m_isIMPMAIN == false && lastParent != null && lastParent.SpecialityType == DefineEnum.SpecialityType.INSTALL)
                        {
                            return null;
                        }
                        EquipmentEntity equipEntity = entity as EquipmentEntity;
                        dataRow.SetField("EQUIPMENT_FUND", equipEntity.EquMarketPrice);
                        dataRow.SetField("TOTAL_EQUIPMENT", equipEntity.TotalMarketPrice);
                        dataRow.SetField("ITEM_SPEC", equipEntity.Specification);
                        // A provider text containing 甲 is flagged as (甲) in the Provider column;
                        // any other provider leaves that column empty.
                        if (equipEntity.Provider.IndexOf("甲") >= 0)
                        {
                            dataRow.SetField("Provider", "(甲)");
                        }
                        dataRow.SetField("TYPE_POSITION", 5);
                    }
                    else if (entity.TypeID == DefineEnum.QuantityType.MATERIAL)
                    {
                        // Materials follow the same INSTALL rule as equipment and use the
                        // tax-exclusive market unit price.
                        if (m_isIMPMAIN == false && lastParent != null && lastParent.SpecialityType == DefineEnum.SpecialityType.INSTALL)
                        {
                            return null;
                        }
                        MaterialEntity materialEntity = entity as MaterialEntity;
                        dataRow.SetField("MATERIAL", materialEntity.MatMarketPriceNoTax);
                        dataRow.SetField("TOTAL_MATERIAL", materialEntity.TotalMarketPrice);
                        dataRow.SetField("ITEM_SPEC", materialEntity.Specification);
                        if (materialEntity.Provider.IndexOf("甲") >= 0)
                        {
                            dataRow.SetField("Provider", "(甲)");
                        }
                        dataRow.SetField("TYPE_POSITION", 3);
                    }
                    else if (entity.TypeID == DefineEnum.QuantityType.RATION)
                    {
                        RationEntity rationEntity = entity as RationEntity;
                        // RationFee, LaborFee and MachineFee go into the unit columns and their
                        // Total counterparts into the total columns.
                        dataRow.SetField("SUBTOTAL", rationEntity.RationFee);
                        dataRow.SetField("MANPOWER_FUND", rationEntity.LaborFee);
                        dataRow.SetField("MACHINE_FUND", rationEntity.MachineFee);
                        dataRow.SetField("TOTAL", rationEntity.TotalRationFee);
                        dataRow.SetField("TOTAL_MANPOWER", rationEntity.TotalLaborFee);
                        dataRow.SetField("TOTAL_MACHINE", rationEntity.TotalMachineFee);


                        string rationCode = rationEntity.Code;

                        // Adjusted rations (tag containing 调) get 调 before the code and a suffix
                        // for each rate that is not 1, with R for labour, C for stuff and J for
                        // machine; e.g. labour 1.2, stuff 1, machine 1.1 gives 调 + code + " R*1.2
                        // J*1.1".
                        if (rationEntity.RationTag.IndexOf("调") >= 0)
                        {
                            string rateInfo = "";
                            if (rationEntity.LaborRate != 1)
                            {
                                rateInfo += " R*" + rationEntity.LaborRate;
                            }
                            if (rationEntity.StuffRate != 1)
                            {
                                rateInfo += " C*" + rationEntity.StuffRate;
                            }
                            if (rationEntity.MachineRate != 1)
                            {
                                rateInfo += " J*" + rationEntity.MachineRate;
                            }

                            rationCode = "调" + rationCode + rateInfo;

                            // When all three rates are equal and not 1 the suffix collapses to one
                            // factor; e.g. all three at 1.5 gives 调 + code + "*1.5".
                            if (rationEntity.LaborRate == rationEntity.StuffRate && rationEntity.StuffRate == rationEntity.MachineRate && rationEntity.LaborRate != 1)
                            {
                                rationCode = "调" + rationEntity.Code + "*" + rationEntity.LaborRate;
                            }
                        }
                        // Replaced rations (tag containing 换) get 换 in front of the code built so
                        // far, so a ration tagged both ways reads 换调 followed by the code.
                        if (rationEntity.RationTag.IndexOf("换") >= 0)
                        {
                            rationCode = "换" + rationCode;
                        }

                        dataRow.SetField("WEAVE_BASES", rationCode);
                        dataRow.SetField("TYPE_POSITION", 2);
                    }
                    else
                    {
                        // Any entry type other than equipment, material or ration produces no row.
                        dataRow = null;
                    }
                    break;
            }
            // Remark is copied only onto rows that will be returned.
            if (dataRow != null)
            {
                dataRow.SetField("Remark", entity.Remark);
            }
            return dataRow;
        }

        /// <summary>
        /// 增加小计项
        /// </summary>
        /// <param name="entity"></param>
        protected void AddSubTotal(QuantityBaseEntity entity)
        {
            // Appends the entity's fee summary rows, each only when its value is non-zero, in a
            // fixed order: equipment transport, equipment purchase, material delivery, custody and
            // loss, material subtotal, then 小计. The entity is read as a CatalogEntity.
            DataRow block = null;
            CatalogEntity subEntity = entity as CatalogEntity;
            // The row count before any appends tells at the end whether a blank separator row is
            // needed.
            int startNum = ReportDataTable.Rows.Count;
            //设备运杂费小计
            if (subEntity.EquipmentTransportMixFee != 0)
            {
                block = ReportDataTable.NewRow();
                block.SetField("ITEM_NAME", "设备运杂费小计");
                block.SetField("TOTAL_EQUIPMENT", subEntity.EquipmentTransportMixFee);
                block.SetField("TYPE_POSITION", 4);
                ReportDataTable.Rows.Add(block);
            }

            //设备购置费小计

            if (subEntity.EquipmentFee != 0)
            {
                block = ReportDataTable.NewRow();
                block.SetField("ITEM_NAME", "设备购置费小计");
                block.SetField("TOTAL_EQUIPMENT", subEntity.EquipmentFee);
                block.SetField("TYPE_POSITION", 4);
                ReportDataTable.Rows.Add(block);
            }
            // 采保费小计
            if (subEntity.TranPortFee != 0)
            {
                block = ReportDataTable.NewRow();
                block.SetField("ITEM_NAME", "主材配送费");
                block.SetField("TOTAL_MATERIAL", subEntity.TranPortFee);
                block.SetField("TYPE_POSITION", 4);
                ReportDataTable.Rows.Add(block);
            }
            if (subEntity.MaterialCustodyFee != 0)
            {
                block = ReportDataTable.NewRow();
                block.SetField("ITEM_NAME", "主材采保费");
                block.SetField("TOTAL_MATERIAL", subEntity.MaterialCustodyFee);
                block.SetField("TYPE_POSITION", 4);
                ReportDataTable.Rows.Add(block);
            }
            if (subEntity.MaterialUllageFee != 0)
            {
                block = ReportDataTable.NewRow();
                block.SetField("ITEM_NAME", "主材损耗费");
                block.SetField("TOTAL_MATERIAL", subEntity.MaterialUllageFee);
                block.SetField("TYPE_POSITION", 4);
                ReportDataTable.Rows.Add(block);
            }
            if (subEntity.MaterialFee != 0)
            {
                block = ReportDataTable.NewRow();
                block.SetField("ITEM_NAME", "主材费小计");
                block.SetField("TOTAL_MATERIAL", subEntity.MaterialFee);
                block.SetField("TYPE_POSITION", 4);
                ReportDataTable.Rows.Add(block);
            }

            // 小计 appears only for a non-zero TotalPrice, and its layout depends on the catalog
            // from GetLastCatalogParent.
            if (subEntity.TotalPrice != 0)
            {
                block = ReportDataTable.NewRow();
                CatalogEntity parent = subEntity.GetLastCatalogParent() as CatalogEntity;

                // Outside IMPMAIN under an INSTALL catalog the subtotal is shown as a rate: UNIT
                // %, AMOUNT BackoutRate, SUBTOTAL RationBaseFee and TOTAL TotalPrice; a 人工价差 row
                // is added before it when BackoutBaseFee contains 价差.
                if (m_isIMPMAIN == false && parent != null && parent.SpecialityType == DefineEnum.SpecialityType.INSTALL)
                {
                    if (parent.BackoutBaseFee.Contains("价差"))
                    {
                        DataRow row = ReportDataTable.NewRow();
                        row.SetField("ITEM_NAME", "人工价差");
                        row.SetField("TOTAL_MANPOWER", subEntity.LaborDiffFee);
                        row.SetField("TYPE_POSITION", 4);
                        ReportDataTable.Rows.Add(row);
                    }

                    block.SetField("ITEM_NAME", "小计");
                    block.SetField("UNIT", "%");
                    block.SetField("AMOUNT", parent.BackoutRate);
                    block.SetField("SUBTOTAL", subEntity.RationBaseFee);
                    block.SetField("TOTAL", subEntity.TotalPrice);
                    block.SetField("TYPE_POSITION", 4);
                }
                else
                {
                    // Otherwise 小计 spreads the totals over the equipment, material, total and
                    // labour columns, with TOTAL taking RationBaseFee rather than TotalPrice.
                    block.SetField("ITEM_NAME", "小计");
                    block.SetField("TOTAL_EQUIPMENT", subEntity.EquipmentFee);
                    block.SetField("TOTAL_MATERIAL", subEntity.MaterialFee);
                    block.SetField("TOTAL", subEntity.RationBaseFee);
                    block.SetField("TOTAL_MANPOWER", subEntity.LaborFee);
                    block.SetField("TYPE_POSITION", 4);
                }

                ReportDataTable.Rows.Add(block);
            }

            if (startNum < ReportDataTable.Rows.Count) // 当插入过小计后，需要插入一行空行,加空行目的，是为了不让人机合价部分到签章处
            {
                // ITEM_NAME is set to an empty string rather than left null, so
                // BuildReportDataTable can recognise and drop this row when it ends the report.
                DataRow row = ReportDataTable.NewRow();
                row.SetField("ITEM_NAME", string.Empty);
                ReportDataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// 增加收费项
        /// </summary>
        /// <param name="entity"></param>
        protected void AddCollectFee(QuantityBaseEntity entity)
        {
            // Appends the catalog's fee-table rows from m_calculater. Nothing is added when the
            // catalog has no FeeTableID, has a zero TotalPrice, or is of INSTALL speciality in a
            // project whose type is not IMP.
            DataRow block = null;
            CatalogEntity subEntity = entity as CatalogEntity;

            if ((subEntity.FeeTableID == null || subEntity.FeeTableID == ""))
                return;

            if (subEntity.TotalPrice == 0)
            {
                return;
            }

            if (subEntity.SpecialityType == DefineEnum.SpecialityType.INSTALL && m_project.BaseInfo.ProjectPropertyInfo.ProjectType != DefineEnum.ProjectType.IMP)
                return; //安装专业非联研不打印费用

            // The first entry of the enumerated fee list is removed before printing, so only the
            // entries after it can become rows, and entries with an empty Name are skipped.
            CollectFeeEntity collectFeeEntity = m_calculater.CalculateFeeTable(subEntity);
            IList<CollectFeeEntity> list = collectFeeEntity.GetEnumerator();
            list.RemoveAt(0);
            int startNum = ReportDataTable.Rows.Count;
            foreach (CollectFeeEntity item in list)
            {
                if (item.Name != "")
                {
                    block = ReportDataTable.NewRow();
                    // SetIsUsedCollectFeePrintCode chooses between the fee's PrintCode and Code
                    // for the WEAVE_BASES column.
                    if (m_isUsedCollectFeePrintCode)
                        block.SetField("WEAVE_BASES", item.PrintCode);
                    else
                        block.SetField("WEAVE_BASES", item.Code);
                    block.SetField("ITEM_NAME", item.Name);
                    block.SetField("UNIT", "%");
                    // Fee rows show Rate under AMOUNT with UNIT %, Unitprice under SUBTOTAL and
                    // Totalprice under TOTAL.
                    block.SetField("AMOUNT", item.Rate);
                    block.SetField("SUBTOTAL", item.Unitprice);
                    block.SetField("TOTAL", item.Totalprice);
                    block.SetField("TYPE_POSITION", 7);
                    ReportDataTable.Rows.Add(block);
                }
            }
            if (startNum < ReportDataTable.Rows.Count) // 当插入时间费用后，需要插入一行空行,加空行目的，是为了不让人机合价部分到签章处
            {
                block = ReportDataTable.NewRow();
                block.SetField("ITEM_NAME", string.Empty);
                ReportDataTable.Rows.Add(block);
            }
        }

        /// <summary>
        /// 处理目录
        /// </summary>
        /// <param name="subseEntity"></param>
        protected void DealWithCatalog(QuantityBaseEntity subseEntity, ProjectEntity projectEntity)
        {
            // A catalog with a null row suppresses its whole block, including details, subtotals
            // and fees.
            DataRow dataRow = SetDataTableDataRows(subseEntity);
            if (dataRow != null)
            {
                ReportDataTable.Rows.Add(dataRow);

                //清单模式，目录下不打印明细
                if (m_isPrintBill && projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                {
                }
                else
                {
                    if (subseEntity.Children.Count > 0)
                    {
                        // Details print only when the first child is not a catalog, so a catalog
                        // that holds other catalogs shows just its own line here.
                        if (subseEntity.Children[0].TypeID != DefineEnum.QuantityType.CATALOG)
                        {
                            DataRow block = null;
                            // Bills are normally left out of the detail list; in 分部 mode they are
                            // kept, so each bill prints as a detail line.
                            List<QuantityBaseEntity> list = subseEntity.GetEnumerator().FindAll(p => p.TypeID != DefineEnum.QuantityType.CATALOG && p.TypeID != DefineEnum.QuantityType.BILL && p.TypeID != DefineEnum.QuantityType.UNKNOW_TYPE);

                            if (m_isSubseMode)
                            {
                                list = subseEntity.GetEnumerator().FindAll(p => p.TypeID != DefineEnum.QuantityType.CATALOG && p.TypeID != DefineEnum.QuantityType.UNKNOW_TYPE);
                            }

                            // In bill rush-repair projects, catalog-level single fees with a
                            // non-empty OrderID are left out of the first pass.
                            bool isBillRushRepair = m_project.IsBillRushRepair();

                            //加入独立费
                            foreach (QuantityBaseEntity item in list)
                            {
                                QuantityBaseEntity temp = item;
                                if (temp.TypeID == DefineEnum.QuantityType.SINGLEFEE &&
                                    (temp.Parent != null && temp.Parent.TypeID == DefineEnum.QuantityType.CATALOG))
                                {
                                    if (isBillRushRepair && (temp as SingleFeeEntity).OrderID != "")
                                        continue;

                                    block = SetDataTableDataRows(temp);
                                    if (block != null)
                                    {
                                        ReportDataTable.Rows.Add(block);
                                    }
                                }
                            }

                            //增加独立费合价
                            if ((subseEntity as CatalogEntity).TotalSingleFee != 0)
                            {
                                DataRow row = ReportDataTable.NewRow();
                                row.SetField("ITEM_NAME", "独立费小计");
                                row.SetField("TOTAL", (subseEntity as CatalogEntity).TotalSingleFee);
                                ReportDataTable.Rows.Add(row);
                            }
                            // Second pass: all remaining entries, including single fees whose
                            // parent is something other than a catalog, which are forced to
                            // TYPE_POSITION 2. A single fee with no parent matches neither pass.
                            foreach (QuantityBaseEntity item in list)
                            {
                                QuantityBaseEntity temp = item;
                                if (temp.TypeID != DefineEnum.QuantityType.UNKNOW_TYPE &&
                                    ((temp.TypeID == DefineEnum.QuantityType.SINGLEFEE &&
                                    (temp.Parent != null && temp.Parent.TypeID != DefineEnum.QuantityType.CATALOG)) ||
                                    temp.TypeID != DefineEnum.QuantityType.SINGLEFEE))
                                {
                                    block = SetDataTableDataRows(temp);
                                    if (block != null)
                                    {
                                        if (temp.TypeID == DefineEnum.QuantityType.SINGLEFEE)
                                        {
                                            block.SetField("TYPE_POSITION", 2);
                                        }
                                        ReportDataTable.Rows.Add(block);
                                    }
                                }
                            }

                            // Subtotals follow all detail rows; fee rows come next unless
                            // m_isPrintFund is off or bills are being printed in a bill project.
                            AddSubTotal(subseEntity);

                            if (m_isPrintFund)
                            {
                                //清单模式，不打印费用
                                if (m_isPrintBill && projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                                {
                                }
                                else
                                    AddCollectFee(subseEntity);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 处理清单
        /// </summary>
        /// <param name="subseEntity"></param>
        protected void DealWithBill(QuantityBaseEntity subseEntity, ProjectEntity projectEntity)
        {
            // Expands one bill into its own line, detail rows, subtotal and fee rows; a bill
            // without a parent prints nothing.
            if (subseEntity.Parent != null)
            {
                DataRow dataRow = SetDataTableDataRows(subseEntity);
                if (dataRow != null)
                {
                    ReportDataTable.Rows.Add(dataRow);
                    if (subseEntity.Children.Count > 0)
                    {
                        // Details print only when the first child is neither a catalog nor a bill,
                        // and catalog, bill and unknown entries are filtered out of the detail
                        // list.
                        if (subseEntity.Children[0].TypeID != DefineEnum.QuantityType.CATALOG && subseEntity.Children[0].TypeID != DefineEnum.QuantityType.BILL)
                        {
                            DataRow block = null;
                            List<QuantityBaseEntity> list = subseEntity.GetEnumerator().FindAll(p => p.TypeID != DefineEnum.QuantityType.CATALOG && p.TypeID != DefineEnum.QuantityType.BILL && p.TypeID != DefineEnum.QuantityType.UNKNOW_TYPE);

                            foreach (QuantityBaseEntity item in list)
                            {
                                QuantityBaseEntity temp = item;
                                if (temp.TypeID != DefineEnum.QuantityType.UNKNOW_TYPE)
                                {
                                    block = SetDataTableDataRows(temp);
                                    if (block != null)
                                    {
                                        ReportDataTable.Rows.Add(block);
                                    }
                                }
                            }

                            // Fee rows are skipped here only when m_isPrintFund is off in a bill
                            // project.
                            AddSubTotal(subseEntity);
                            if (!m_isPrintFund && projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                            {
                            }
                            else
                                AddCollectFee(subseEntity);
                        }
                    }
                }
            }
        }

        public override void SetReportMode(string strReportMode)
        {
            // 分部 turns sub-section mode on and bill printing off; 清单 turns bill printing on and
            // sub-section mode off; any other text turns both off. Init can still clear
            // sub-section mode for non-bill projects, so call this before BuildReportDataTable.
            if (strReportMode == "分部")
            {
                m_isSubseMode = true;
            }
            else
            {
                m_isSubseMode = false;
            }

            if (strReportMode == "清单")
            {
                m_isPrintBill = true;
            }
            else
            {
                m_isPrintBill = false;
            }
        }

        public override void SetPrintFund(bool bPrintFund)
        {
            // Read by DealWithCatalog and DealWithBill when deciding whether fee-table rows follow
            // the subtotals.
            m_isPrintFund = bPrintFund;
        }

        public override void SetIsUsedCollectFeePrintCode(bool isUsedCollectFeePrintCode)
        {
            // Makes AddCollectFee print each fee's PrintCode instead of its Code.
            m_isUsedCollectFeePrintCode = isUsedCollectFeePrintCode;
        }

        protected int GetSpecialityType()
        {
            // Maps the report Code to a speciality number, tested in order: Install gives 2, Build
            // 1, Backout 3, anything else 0; a code containing both Install and Build yields 2.
            if (Code.IndexOf("Install") >= 0)
            {
                return 2;
            }
            else if (Code.IndexOf("Build") >= 0)
            {
                return 1;
            }
            else if (Code.IndexOf("Backout") >= 0)
            {
                return 3;
            }
            return 0;
        }

        protected void SetTableFieldValue(string strFieldName, string strvalue)
        {
            // Writes one value into the named column on every existing row and does nothing if the
            // column is missing. When the field name contains @ the value is parsed as a decimal,
            // with unparsable text stored as 0; otherwise the text is stored as given. Rows added
            // later are not affected.
            string strNewName = strFieldName.Replace("@", "");
            if (ReportDataTable != null && ReportDataTable.Columns.Contains(strNewName))
            {
                for (int i = 0; i < ReportDataTable.Rows.Count; i++)
                {
                    if (strFieldName.IndexOf("@") >= 0)
                    {
                        decimal tempValue = 0;
                        decimal.TryParse(strvalue, out tempValue);
                        ReportDataTable.Rows[i][strNewName] = tempValue;
                    }
                    else
                    {
                        ReportDataTable.Rows[i][strNewName] = strvalue;
                    }
                }
            }
        }

        protected void UpdateSumField(string strSumField, string strAddList)
        {
            // Sets strSumField on every row to the sum of the +-separated columns, treating null
            // cells as 0; e.g. TOTAL_EQUIPMENT 200 and TOTAL 50 give TOTAL_PRICE 250. If the
            // target or any addend column is missing, no row is changed.
            string[] strFields = strAddList.Split('+');
            bool isAbort = false;
            if (ReportDataTable == null)
                return;
            for (int i = 0; i < strFields.Length; i++)
            {
                if (!ReportDataTable.Columns.Contains(strFields[i]))
                {
                    isAbort = true;
                    break;
                }
            }
            if (isAbort || !ReportDataTable.Columns.Contains(strSumField))
            {
                return;
            }
            decimal tempValue = 0;
            //逐行逐个字段求和
            for (int r = 0; r < ReportDataTable.Rows.Count; r++)
            {
                tempValue = 0;
                for (int f = 0; f < strFields.Length; f++)
                {
                    tempValue += ReportDataTable.Rows[r].Field<decimal?>(strFields[f]) ?? 0;
                }
                ReportDataTable.Rows[r].SetField(strSumField, tempValue);
            }
        }

    }
}
