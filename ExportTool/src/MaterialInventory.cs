/*
 * Turns one project's material and equipment items into DataTables for export. The static Create
 * methods build empty tables with fixed column names, and the instance methods fill them. They
 * pull equipment and material lists from the project, calling the Unlocked variants when the
 * project's IsSettlement flag is set. They drop zero amounts where filtered, turn the lists into
 * DataTables and copy them row by row through FillData or the FillEquipmentList/FillMaterialList
 * pair. Sequence numbers continue from the row count the target table already has, so equipment
 * and material blocks appended one after another are numbered as one list. A temporary 供应方 column
 * carries a "(甲)" marker that is appended to a caller-chosen column and then dropped.
 */
using Base.BaseData;
using Base.BaseSetting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UI.Project.CommonForm;
using Model.ProjectModel;

namespace ExportTool
{
    /// <summary>
    /// Holds one project and produces several export layouts from it; every instance method reads
    /// the project through m_project.
    /// </summary>
    public class MaterialInventory
    {
        #region 构造函数
        /// <summary>
        /// Only stores the reference; nothing is checked here, so a null project fails later, on
        /// the first member access inside a Get method.
        /// </summary>
        public MaterialInventory(ProjectEntity project)
        {
            this.m_project = project;
        }
        #endregion


        /// <summary>
        /// 物资清单导出时，构建存放数据的空表。
        /// </summary>
        /// <returns></returns>
        public static DataTable CreateDataTable()
        {
            // Standard export layout with 13 columns, of which only 概算单价 and 需求数量 are Decimal. The
            // first FillData overload writes into these exact names, and GetMaterialInventory
            // later removes 费用序号, 费用科目 and 物料类型, so renaming a column here breaks both places.
            DataTable table = new DataTable()
            {
                Columns =
                {
                        {"序号",typeof(String)},
                        {"编制依据",typeof(String)},
                        {"费用序号",typeof(String)},
                        {"费用科目",typeof(String)},
                        {"物资编码",typeof(String)},
                        {"物资名称",typeof(String)},
                        {"规格型号",typeof(String)},
                        {"规范",typeof(String)},
                        {"概算单价",typeof(Decimal)},
                        {"单位",typeof(String)},
                        {"需求数量",typeof(Decimal)},
                        {"物料类型",typeof(String)},
                        {"备注",typeof(String)}
                }
            };
            return table;
        }
        /// <summary>
        /// 物资清单导出时，构建存放数据的空表。
        /// </summary>
        /// <returns></returns>
        public static DataTable CreateDataTableForGX()
        {
            // Same shape as CreateDataTable but with starred required-column names and three extra
            // columns, 16 in all. FillEquipmentList and FillMaterialList write by these starred
            // names, so they only work on a table built here.
            DataTable table = new DataTable()
            {
                Columns =
                {   
                        {"序号(*)",typeof(String)},
                        {"编制依据",typeof(String)},
                        {"费用序号",typeof(String)},
                        {"费用科目",typeof(String)},
                        {"物资编码(*)",typeof(String)},
                        {"物资名称(*)",typeof(String)},
                        {"规格型号",typeof(String)},
                        {"规范",typeof(String)},
                        {"概算单价",typeof(Decimal)},
                        {"单位(*)",typeof(String)},
                        {"需求数量(*)",typeof(Decimal)},
                        {"物料类型(*)",typeof(String)},
                        {"技术规范书编码",typeof(String)},
                        {"物资目录",typeof(String)},
                        { "分区分级",typeof(String) },
                        {"备注",typeof(String)}
                }
            };
            return table;
        }

        /// <summary>
        /// 物资清单刷新单价时导出
        /// </summary>
        /// <returns></returns>
        public static DataTable CreateDataTable4RefreshPrice()
        {
            // Layout for the price-refresh export, filled by the four-argument FillData overload.
            // It has no 序号 column, so rows written into it carry no sequence number.
            DataTable table = new DataTable();
            DataColumn dc = null;
            table.Columns.Add("编码", typeof(String));
            table.Columns.Add("名称", typeof(String));
            table.Columns.Add("补充规格", typeof(String));
            table.Columns.Add("单位", typeof(String));
            table.Columns.Add("单价", typeof(Decimal));
            table.Columns.Add("供应类型", typeof(String));
            table.Columns.Add("备注", typeof(String));
            table.Columns.Add("损耗率", typeof(Decimal));
            table.Columns.Add("运输类型", typeof(String));
            // The column name stays the key that FillData writes to, while Caption holds the
            // longer label; code must index by name, not by caption.
            dc = table.Columns.Add("单重", typeof(Decimal));
            dc.Caption = "单重(kg)";
            dc = table.Columns.Add("配送费", typeof(String));
            dc.Caption = "是否计算配送费";
            dc = table.Columns.Add("采保费", typeof(String));
            dc.Caption = "是否计算采保费";
            dc = table.Columns.Add("卸车保管费", typeof(String));
            dc.Caption = "是否计算卸车保管费";
            dc = table.Columns.Add("图号", typeof(String));
            dc.Caption = "图号";
            table.Columns.Add("运杂费率", typeof(Decimal));
            table.Columns.Add("费用序号", typeof(String));
            table.Columns.Add("费用科目", typeof(String));
            table.Columns.Add("物料类型", typeof(String));
            return table;
        }
        /// <summary>
        /// 物资信息修改时导出
        /// </summary>
        /// <returns></returns>
        public static DataTable CreateDataTable4ModifyMaterialInfo()
        {
            // Layout filled by FillMaterialEquipmentInfo. Columns a row does not set stay DBNull;
            // for example equipment rows leave 除税率, 损耗率, 运输类型, 单重 and 计税类型 empty, and material
            // rows leave 运杂费率 empty.
            DataTable table = new DataTable();
            DataColumn dc = null;
            table.Columns.Add("类型", typeof(String));
            table.Columns.Add("编码", typeof(String));
            table.Columns.Add("名称", typeof(String));
            table.Columns.Add("补充规格", typeof(String));
            table.Columns.Add("单位", typeof(String));
            table.Columns.Add("数量", typeof(Decimal));
            table.Columns.Add("单价", typeof(Decimal));
            table.Columns.Add("除税率", typeof(Decimal));
            table.Columns.Add("供应类型", typeof(String));
            table.Columns.Add("材料用途", typeof(String));
            table.Columns.Add("备注", typeof(String));
            table.Columns.Add("损耗率", typeof(Decimal));
            table.Columns.Add("运输类型", typeof(String));
            dc = table.Columns.Add("单重", typeof(Decimal));
            dc.Caption = "单重(kg)";
            dc = table.Columns.Add("计税类型", typeof(String));
            dc.Caption = "是否计税";
            dc = table.Columns.Add("配送费", typeof(String));
            dc.Caption = "是否计算配送费";
            dc = table.Columns.Add("采保费", typeof(String));
            dc.Caption = "是否计算采保费";
            dc = table.Columns.Add("卸车保管费", typeof(String));
            dc.Caption = "是否计算卸车保管费";
            dc = table.Columns.Add("图号", typeof(String));
            dc.Caption = "图号";
            table.Columns.Add("运杂费率", typeof(Decimal));
            table.Columns.Add("项目划分", typeof(String));
            table.Columns.Add("费用序号", typeof(String));
            table.Columns.Add("费用科目", typeof(String));
            table.Columns.Add("物料类型", typeof(String));

            // Receives Tenderlevel for both materials and equipment.
            table.Columns.Add("招标级别", typeof(String));


            return table;
        }
        /// <summary>
        /// 获取本项目的物资清单数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaterialInventoryForGX(DefineEnum.QuantityType showType, string strSupplySide)
        {
            // Fills the starred layout from the build and install quantity tables. For ALL the
            // order is build equipment, install equipment, build material and then install
            // material, and each block is numbered on from the rows already present.
            DataTable table = CreateDataTableForGX();
            // EQUIPMENT and MATERIAL each select one half, and ALL runs both.
            if (showType == DefineEnum.QuantityType.ALL || showType == DefineEnum.QuantityType.EQUIPMENT)
            {

                List<EquipmentEntityLst> listEquipment = null;

                // 建安
                if (m_project.BaseInfo.IsSettlement)
                    listEquipment = CommonEditFunction.GetUnlockedEquipment(m_project.BuildQuantityTable);
                else
                    listEquipment = CommonEditFunction.GetEquipment(m_project.BuildQuantityTable);
                // The label passed here is prefixed with the project name inside
                // FillEquipmentList, giving for example "ProjA/建筑工程费" in 费用科目.
                FillEquipmentList(table, listEquipment, "建筑工程费");
                // 安装
                if (m_project.BaseInfo.IsSettlement)
                    listEquipment = CommonEditFunction.GetUnlockedEquipment(m_project.InstallQuantityTable);
                else
                    listEquipment = CommonEditFunction.GetEquipment(m_project.InstallQuantityTable);
                FillEquipmentList(table, listEquipment, "安装工程费");
            }
            if (showType == DefineEnum.QuantityType.ALL || showType == DefineEnum.QuantityType.MATERIAL)
            {

                //准备材料数据
                List<MaterialEntityLst> listMaterial = null;
                // 建安
                if (m_project.BaseInfo.IsSettlement)
                    listMaterial = CommonEditFunction.GetUnlockedMaterial(m_project.BuildQuantityTable);
                else
                    listMaterial = CommonEditFunction.GetMaterial(m_project.BuildQuantityTable);
                FillMaterialList(table, listMaterial, "建筑工程费");
                // 安装
                if (m_project.BaseInfo.IsSettlement)
                    listMaterial = CommonEditFunction.GetUnlockedMaterial(m_project.InstallQuantityTable);
                else
                    listMaterial = CommonEditFunction.GetMaterial(m_project.InstallQuantityTable);
                FillMaterialList(table, listMaterial, "安装工程费");
            }

            return table;
        }

        /// <summary>
        /// Appends one row per equipment item with a nonzero Amount into a table built by
        /// CreateDataTableForGX. Fixed text columns are written as empty strings rather than left
        /// DBNull.
        /// </summary>
        private void FillEquipmentList(DataTable dt, List<EquipmentEntityLst> listEquipment, string costSubs)
        {
            // 删除工程量为 0 的数据
            listEquipment = listEquipment.FindAll(p => p.Amount != 0);

            // Numbering starts after existing rows. For example, with 3 rows already in dt and two
            // nonzero items, the new rows get 4 and 5.
            int initIndex = dt.Rows.Count;
            // Reassigning the parameter affects only this call; the caller's label string is
            // unchanged.
            costSubs = m_project.BaseInfo.ProjectPropertyInfo.ProjectName + "/" + costSubs;

            for (int i = 0; i < listEquipment.Count; i++)
            {
                EquipmentEntityLst equ = listEquipment[i];
                DataRow dr = dt.NewRow();
                // The int is stored into a String column, so the cell holds its text form, for
                // example "4".
                dr["序号(*)"] = initIndex + i + 1;
                dr["编制依据"] = "";
                dr["费用序号"] = "";
                dr["费用科目"] = costSubs;
                dr["物资编码(*)"] = equ.Code;
                dr["物资名称(*)"] = equ.Name;
                dr["规格型号"] = equ.Specification;
                dr["规范"] = "";
                dr["概算单价"] = equ.EquMarketPrice;
                dr["单位(*)"] = equ.Unit;
                dr["需求数量(*)"] = equ.Amount;
                // Every row from this method is typed as equipment; FillMaterialList writes "材料"
                // instead.
                dr["物料类型(*)"] = "设备";
                dr["技术规范书编码"] = "";
                dr["物资目录"] = "";
                dr["分区分级"] = "";
                dr["备注"] = "";
                dt.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Mirrors FillEquipmentList for materials. Only the price source (MatMarketPrice) and the
        /// type text "材料" differ.
        /// </summary>
        private void FillMaterialList(DataTable dt, List<MaterialEntityLst> listMaterial, string costSubs)
        {
            // 删除工程量为 0 的数据
            listMaterial = listMaterial.FindAll(p => p.Amount != 0);

            // Continues the numbering after whatever rows the equipment pass or an earlier
            // material pass added.
            int initIndex = dt.Rows.Count;
            costSubs = m_project.BaseInfo.ProjectPropertyInfo.ProjectName + "/" + costSubs;

            for (int i = 0; i < listMaterial.Count; i++)
            {
                MaterialEntityLst mat = listMaterial[i];
                DataRow dr = dt.NewRow();
                dr["序号(*)"] = initIndex + i + 1;
                dr["编制依据"] = "";
                dr["费用序号"] = "";
                dr["费用科目"] = costSubs;
                dr["物资编码(*)"] = mat.Code;
                dr["物资名称(*)"] = mat.Name;
                dr["规格型号"] = mat.Specification;
                dr["规范"] = "";
                dr["概算单价"] = mat.MatMarketPrice;
                dr["单位(*)"] = mat.Unit;
                dr["需求数量(*)"] = mat.Amount;
                dr["物料类型(*)"] = "材料";
                dr["技术规范书编码"] = "";
                dr["物资目录"] = "";
                dr["分区分级"] = "";
                dr["备注"] = "";
                dt.Rows.Add(dr);
            }
        }
        /// <summary>
        /// 获取本项目的物资清单数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaterialInventory(DefineEnum.QuantityType showType, string strSupplySide, Boolean isExport4RefreshPrice = false, String providerField = "", Boolean groupbyRemark = false)
        {
            // Wraps every subse catalog of the project type under one new root CatalogEntity, so
            // that one getter call can gather items across all of them.
            ImpMainTotalBudget impMainTotalBudget = new ImpMainTotalBudget(m_project);
            List<CatalogEntity> listSubsCatalog = impMainTotalBudget.GetSubseList(m_project.BaseInfo.ProjectPropertyInfo.ProjectType, m_project.BaseInfo.ProjectPropertyInfo.SubProjectType);
            CatalogEntity catalog = new CatalogEntity();
            foreach (var subcatalog in listSubsCatalog)
            {
                catalog.Children.Add(subcatalog);
            }
            DataTable dtMaterial = null;
            // Picks the refresh-price layout or the standard one. The matching FillData overload
            // is chosen below by the same flag, because each overload writes only its own layout's
            // column names.
            DataTable table = isExport4RefreshPrice ? CreateDataTable4RefreshPrice() : CreateDataTable();
            // Adds a temporary column that FillData fills with the "(甲)" marker; it is merged into
            // providerField and removed near the end.
            if (StringExtend.IsNotBlank(providerField))
            {
                table.Columns.Add("供应方", typeof(String));
            }
            if (showType == DefineEnum.QuantityType.ALL || showType == DefineEnum.QuantityType.EQUIPMENT)
            {

                List<EquipmentEntityLst> listEquipment = null;
                // groupbyRemark is passed on to the getter unchanged; this method does not read it
                // itself.
                if (m_project.BaseInfo.IsSettlement)
                    listEquipment = CommonEditFunction.GetUnlockedEquipment(catalog, groupbyRemark);
                else
                    listEquipment = CommonEditFunction.GetEquipment(catalog, groupbyRemark);

                // Zero-amount items are dropped before conversion, so they never reach FillData.
                listEquipment = listEquipment.FindAll(p => p.Amount != 0);
                // FillData reads columns named Code, Name, Specification, Unit, Amount, Remark,
                // Provider and the price fields, so the converted table must expose the item
                // properties under those names.
                dtMaterial = Base.BaseSetting.CollectionHelper.ConvertTo(listEquipment);
                if (isExport4RefreshPrice)
                {
                    FillData(table, dtMaterial, strSupplySide, DefineEnum.QuantityType.EQUIPMENT);
                }
                else
                {
                    // No catalog row is passed, so 费用序号 and 费用科目 stay empty. The 0 passed for
                    // icount has no effect because FillData takes the start number from the
                    // table's row count.
                    FillData(table, dtMaterial, null, strSupplySide, DefineEnum.QuantityType.EQUIPMENT, 0);
                }
            }
            if (showType == DefineEnum.QuantityType.ALL || showType == DefineEnum.QuantityType.MATERIAL)
            {
                List<MaterialEntityLst> listMaterial = null;
                if (m_project.BaseInfo.IsSettlement)
                    listMaterial = CommonEditFunction.GetUnlockedMaterial(catalog, groupbyRemark);
                else
                    listMaterial = CommonEditFunction.GetMaterial(catalog, groupbyRemark);

                listMaterial = listMaterial.FindAll(p => p.Amount != 0);
                dtMaterial = Base.BaseSetting.CollectionHelper.ConvertTo(listMaterial);
                if (isExport4RefreshPrice)
                {
                    FillData(table, dtMaterial, strSupplySide, DefineEnum.QuantityType.MATERIAL);
                }
                else
                {
                    FillData(table, dtMaterial, null, strSupplySide, DefineEnum.QuantityType.MATERIAL, 0);
                }

            }
            // Appends the marker to the chosen column. For example, with providerField "备注", a
            // remark "A1" and provider 甲供, the cell becomes "A1(甲)". The DataRow string indexer
            // throws ArgumentException if providerField is not a column of the table.
            if (StringExtend.IsNotBlank(providerField) && table.Columns.Contains("供应方"))
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    table.Rows[i][providerField] = table.Rows[i][providerField].ToString() + table.Rows[i]["供应方"].ToString();
                }
                table.Columns.Remove("供应方");
            }
            // Both layouts this method can build contain these three columns, so the removals
            // always find them. The caller receives neither cost-item nor type columns.
            table.Columns.Remove("费用序号");
            table.Columns.Remove("费用科目");
            table.Columns.Remove("物料类型");

            return table;
        }

        /// <summary>
        /// 按照概算表格式进行修改，将规范列改为物资类型、新增单一来源以及定额类型列
        /// </summary>
        /// <param name="dtOld"></param>
        /// <returns></returns>
        public DataTable DecorateMaterialInventory(DataTable dtOld)
        {
            // Reshapes the table in place and returns the same instance; a table without 规格型号 is
            // returned untouched.
            if (!dtOld.Columns.Contains("规格型号"))
                return dtOld;
            int index = dtOld.Columns["规格型号"].Ordinal;
            DataColumn dc = dtOld.Columns.Add("单一来源", typeof(String));
            // Each new column is placed at index + 1 and pushes the one added before it to the
            // right. The final order is therefore 规格型号, 物资类型, 定额类型, 单一来源.
            dc.SetOrdinal(index + 1);
            dc = dtOld.Columns.Add("定额类型", typeof(String));
            dc.SetOrdinal(index + 1);
            dc = dtOld.Columns.Add("物资类型", typeof(String));
            dc.SetOrdinal(index + 1);

            for (int i = 0; i < dtOld.Rows.Count; i++)
            {
                // Copies 规范, which FillData sets to "材料" or "设备", into 物资类型. The other two new
                // columns get fixed defaults, and 规范 is then dropped.
                dtOld.Rows[i]["物资类型"] = dtOld.Rows[i]["规范"];
                dtOld.Rows[i]["单一来源"] = "否";
                dtOld.Rows[i]["定额类型"] = "非定额";
            }
            if (dtOld.Columns.Contains("规范"))
            {
                dtOld.Columns.Remove("规范");
            }
            return dtOld;
        }

        public DataTable GetMaterialInventory4ImpMain(DefineEnum.QuantityType showType, string strSupplySide, Boolean isExport4RefreshPrice = false, String providerField = "")
        {
            // Unlike GetMaterialInventory, this walks the subse fee table row by row, so each row
            // keeps the 序号 and 名称 of its subse as cost item. The 费用 columns are not removed here.
            ImpMainTotalBudget impMainTotalBudget = new ImpMainTotalBudget(m_project);
            DataTable dtSubse = ImpMainTotalBudget.CreateDataTable();
            // Set before FillRecord so that run uses it; the loop below matches each row's 分部序号
            // against catalog StorageGuid values.
            impMainTotalBudget.m_DeleteSubseID = false;
            impMainTotalBudget.FillRecord(dtSubse, ImpMainTotalBudget.ExportType.SUBSE_FEE);
            DataTable dtMaterial = null;
            DataTable table = isExport4RefreshPrice ? CreateDataTable4RefreshPrice() : CreateDataTable();
            if (StringExtend.IsNotBlank(providerField))
            {
                table.Columns.Add("供应方", typeof(String));
            }
            int i = 0;
            //添加建安和安装
            List<CatalogEntity> listSubsCatalog = impMainTotalBudget.GetSubseList(m_project.BaseInfo.ProjectPropertyInfo.ProjectType, m_project.BaseInfo.ProjectPropertyInfo.SubProjectType);
            List<CatalogEntity> allSubCatalogs = new List<CatalogEntity>();
            for (int iA = 0; iA < listSubsCatalog.Count; iA++)
            {
                // Flattens each subse into all nested CatalogEntity nodes and keeps only those
                // with a nonzero TotalPrice, so zero-priced catalogs never match below.
                allSubCatalogs.AddRange(listSubsCatalog[iA].GetEnumerator().FindAll(p => p is CatalogEntity).Select(p => p as CatalogEntity).ToList().FindAll(p => p.TotalPrice != 0));
            }
            //以分部树为遍历依据
            for (int iT = 0; iT < dtSubse.Rows.Count; iT++)
            {
                string strSubseID = dtSubse.Rows[iT]["分部序号"].ToString();
                CatalogEntity catalog = new CatalogEntity();
                catalog = allSubCatalogs.Find(p => p.StorageGuid == strSubseID);
                dtMaterial = null;
                if (catalog != null && catalog.IsLastCatalog())
                {
                    // Only MATERIAL or EQUIPMENT loads items. For any other value, ALL included,
                    // dtMaterial stays null and FillData adds nothing.
                    switch (showType)
                    {
                        case DefineEnum.QuantityType.MATERIAL:
                            List<MaterialEntityLst> listMaterial = null;
                            if (m_project.BaseInfo.IsSettlement)
                                listMaterial = CommonEditFunction.GetUnlockedMaterial(catalog);
                            else
                                listMaterial = CommonEditFunction.GetMaterial(catalog);
                            // No zero-amount filter is applied on this path, so items with Amount
                            // 0 are exported.
                            dtMaterial = Base.BaseSetting.CollectionHelper.ConvertTo(listMaterial);
                            break;
                        case DefineEnum.QuantityType.EQUIPMENT:
                            List<EquipmentEntityLst> listEquipment = null;
                            if (m_project.BaseInfo.IsSettlement)
                                listEquipment = CommonEditFunction.GetUnlockedEquipment(catalog);
                            else
                                listEquipment = CommonEditFunction.GetEquipment(catalog);
                            dtMaterial = Base.BaseSetting.CollectionHelper.ConvertTo(listEquipment);
                            break;
                        default:
                            break;
                    }
                    if (isExport4RefreshPrice)
                    {
                        FillData(table, dtMaterial, strSupplySide, showType);
                    }
                    else
                    {
                        // The running total is returned by FillData but not used for numbering,
                        // because FillData restarts from dtResult.Rows.Count. The numbers are
                        // continuous either way.
                        i += FillData(table, dtMaterial, dtSubse.Rows[iT], strSupplySide, showType, i);
                    }
                }
            }
            // Same marker merge as in GetMaterialInventory, keyed on providerField.
            if (StringExtend.IsNotBlank(providerField) && table.Columns.Contains("供应方"))
            {
                for (int iA = 0; iA < table.Rows.Count; iA++)
                {
                    table.Rows[iA][providerField] = table.Rows[iA][providerField].ToString() + table.Rows[iA]["供应方"].ToString();
                }
                table.Columns.Remove("供应方");
            }
            return table;
        }

        /// <summary>
        /// 物资数据修改导出数据
        /// </summary>
        /// <param name="showOtherField"></param>
        /// <returns></returns>
        public DataTable getProjectMaterialEquipmentInfo(bool showOtherField = false)
        {
            // Builds the material-modification export for every material and equipment item of the
            // project, in GetAllQuantity order.
            List<QuantityBaseEntity> listQuantity = new List<QuantityBaseEntity>();
            if(showOtherField)
            {
                // With showOtherField, related items, items with a blank CatalogName, and items
                // whose combination parent is related are excluded.
                listQuantity = m_project.GetAllQuantity().FindAll(p => (p.TypeID == DefineEnum.QuantityType.MATERIAL || p.TypeID == DefineEnum.QuantityType.EQUIPMENT) && (!p.IsRelation)&&StringExtend.IsNotBlank(p.CatalogName)&&(p.CombinationParent==null|| (!p.CombinationParent.IsRelation)));//物资清单导出所有物资设备
            }
            else
            {
                // Without the flag every material and equipment item is exported, related ones
                // included.
                listQuantity = m_project.GetAllQuantity().FindAll(p => p.TypeID == DefineEnum.QuantityType.MATERIAL || p.TypeID == DefineEnum.QuantityType.EQUIPMENT);//导出所有物资设备
            }
            DataTable dtInfo = CreateDataTable4ModifyMaterialInfo();
            for (int i = 0; i < listQuantity.Count; i++)
            {
                // With showOtherField, items directly under a REPAIRCATALOGZB or REPAIRCATALOGWG
                // parent are also skipped. The Parent check is only evaluated when the flag is
                // set.
                if(showOtherField&&(listQuantity[i].Parent.TypeID == DefineEnum.QuantityType.REPAIRCATALOGZB || listQuantity[i].Parent.TypeID == DefineEnum.QuantityType.REPAIRCATALOGWG))
                {
                    continue;
                }
                FillMaterialEquipmentInfo(dtInfo, listQuantity[i]);//物资信息导出属性
            }
            return dtInfo;
        }
        /// <summary>
        /// Adds one row for a material or equipment item and ignores every other TypeID. The cast
        /// uses as, so the TypeID must match the real class.
        /// </summary>
        public void FillMaterialEquipmentInfo(DataTable dtInfo, QuantityBaseEntity quantity)
        {
            DataRow dr = null;
            object obj = null;
            switch (quantity.TypeID)
            {
                case DefineEnum.QuantityType.MATERIAL:
                    MaterialEntity mat = quantity as MaterialEntity;
                    dr = dtInfo.NewRow();
                    dr["类型"] = mat.MaterialType;
                    dr["编码"] = mat.Code;
                    dr["名称"] = mat.Name;
                    dr["补充规格"] = mat.Specification;
                    dr["单位"] = mat.Unit;
                    dr["数量"] = mat.Amount;
                    dr["材料用途"] = mat.QuantityUse;
                    dr["备注"] = mat.Remark;
                    dr["单价"] = mat.MatMarketPrice;
                    dr["除税率"] = mat.NoTaxRate;
                    // Provider plus the kind word, for example "甲供" becomes "甲供材料". Equipment gets
                    // "设备" instead.
                    dr["供应类型"] = mat.Provider + "材料";
                    dr["损耗率"] = mat.UllageRate;
                    dr["运输类型"] = mat.TransportType;
                    dr["单重"] = mat.Weight;
                    // The comparison yields a boxed bool, which GetBoolText turns into "是" or "否";
                    // any IsTax text other than "不计税" counts as taxed.
                    obj = mat.IsTax != "不计税";
                    dr["计税类型"] = GetBoolText(obj);
                    obj = mat.IsTranPort;
                    dr["配送费"] = GetBoolText(obj);
                    obj = mat.IsCalculateCustodyFee;
                    dr["采保费"] = GetBoolText(obj);
                    obj = mat.IsSafeKeepingFee;
                    dr["卸车保管费"] = GetBoolText(obj);
                    dr["图号"] = mat.PictureID;
                    // 项目划分 comes from the item's own CatalogName under a plain catalog, and from
                    // the parent's CatalogName under a repair subtype. For any other parent, or no
                    // parent, it stays DBNull.
                    if (mat.Parent!=null&&mat.Parent.TypeID==DefineEnum.QuantityType.CATALOG)
                    {
                        dr["项目划分"] = mat.CatalogName;
                    }
                    else if (mat.Parent != null && mat.Parent.TypeID == DefineEnum.QuantityType.REPAIRSUBTYPE) {//修编项目的物资
                        dr["项目划分"] = mat.Parent.CatalogName;
                    }
                    dr["招标级别"] = mat.Tenderlevel;
                    dtInfo.Rows.Add(dr);
                    break;
                case DefineEnum.QuantityType.EQUIPMENT:
                    EquipmentEntity equ = quantity as EquipmentEntity;
                    dr = dtInfo.NewRow();
                    dr["类型"] = equ.MaterialType;
                    dr["编码"] = equ.Code;
                    dr["名称"] = equ.Name;
                    dr["补充规格"] = equ.Specification;
                    dr["单位"] = equ.Unit;
                    dr["数量"] = equ.Amount;
                    dr["材料用途"] = equ.QuantityUse;
                    dr["备注"] = equ.Remark;
                    dr["单价"] = equ.EquMarketPrice;
                    dr["供应类型"] = equ.Provider + "设备";
                    obj = equ.IsSafeKeepingFee;
                    dr["卸车保管费"] = GetBoolText(obj);
                    // Only equipment fills 运杂费率; materials leave it empty.
                    dr["运杂费率"] = equ.EquipmentTransportMixRate;
                    if (equ.Parent != null && equ.Parent.TypeID == DefineEnum.QuantityType.CATALOG)
                    {
                        dr["项目划分"] = equ.CatalogName;
                    }
                    else if (equ.Parent != null && equ.Parent.TypeID == DefineEnum.QuantityType.REPAIRSUBTYPE)
                    {//修编项目的物资
                        dr["项目划分"] = equ.Parent.CatalogName;
                    }
                    dr["招标级别"] = equ.Tenderlevel;

                    dtInfo.Rows.Add(dr);
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Appends rows to the standard layout and returns how many were added; a null or empty
        /// source adds nothing and returns 0. The icount argument is overwritten before use, so
        /// numbering always continues from dtResult's existing rows.
        /// </summary>
        private Int32 FillData(DataTable dtResult, DataTable quantityDataTable, DataRow catalogDataRow, String strSupplySide, DefineEnum.QuantityType showType, int icount)
        {
            if (quantityDataTable != null && quantityDataTable.Rows.Count > 0)
            {
                DataRow[] rows = null;
                //如果物资的供应类型不是"全部",则进行筛选
                if (strSupplySide != "" && strSupplySide != "全部")
                {
                    // Single quotes are doubled for DataTable filter syntax, so a value O'K
                    // becomes 'O''K'. A null side is neither "" nor "全部", so it reaches this
                    // branch and filters on Provider=''. Rows are sorted by Code in both branches.
                    rows = quantityDataTable.Select("Provider='" + (strSupplySide ?? "").Replace("'", "''") + "'", "Code");
                }
                else
                {
                    rows = quantityDataTable.Select("", "Code");
                }
                //将数据从数据库中存储到dt中
                Boolean showSupplySide = dtResult.Columns.Contains("供应方");
                DataRow dr = null;
                icount = dtResult.Rows.Count;
                for (int i = 0; i < rows.Length; i++)
                {
                    dr = dtResult.NewRow();
                    // For example, 10 existing rows give the new rows 11, 12 and onwards.
                    dr["序号"] = icount + i + 1;
                    // Cost-item columns are filled only when a subse row is given, from its 序号 and
                    // 名称.
                    if (catalogDataRow != null)
                    {
                        dr["费用序号"] = catalogDataRow["序号"];
                        dr["费用科目"] = catalogDataRow["名称"];
                    }
                    dr["物资编码"] = rows[i]["Code"];
                    dr["物资名称"] = rows[i]["Name"];
                    dr["规格型号"] = rows[i]["Specification"];
                    // MATERIAL rows are typed 主材 with 规范 "材料". Every other showType takes the
                    // equipment branch and reads EquMarketPrice, so the source must have that
                    // column.
                    switch (showType)
                    {
                        case DefineEnum.QuantityType.MATERIAL:
                            dr["概算单价"] = rows[i]["MatMarketPrice"];
                            dr["物料类型"] = "主材";
                            dr["规范"] = "材料";
                            break;
                        default:
                            dr["概算单价"] = rows[i]["EquMarketPrice"];
                            dr["物料类型"] = "设备";
                            dr["规范"] = "设备";
                            break;
                    }
                    dr["单位"] = rows[i]["Unit"];
                    dr["需求数量"] = rows[i]["Amount"];
                    dr["备注"] = rows[i]["Remark"];
                    if (showSupplySide)
                    {
                        // Only the exact provider text 甲供 produces the "(甲)" marker; every other
                        // value gives an empty string.
                        dr["供应方"] = rows[i]["Provider"].ToString() == "甲供" ? "(甲)" : "";
                    }
                    dtResult.Rows.Add(dr);
                }
                return rows.Length;
            }
            return 0;
        }

        /// <summary>
        /// Appends rows to the refresh-price layout, with no numbering and no cost item, and
        /// returns the count added. Filtering and Code sorting work as in the other overload.
        /// </summary>
        private Int32 FillData(DataTable dtResult, DataTable quantityDataTable, String strSupplySide, DefineEnum.QuantityType showType)
        {
            if (quantityDataTable != null && quantityDataTable.Rows.Count > 0)
            {
                DataRow[] rows = null;
                //如果物资的供应类型不是"全部",则进行筛选
                if (strSupplySide != "" && strSupplySide != "全部")
                {
                    rows = quantityDataTable.Select("Provider='" + (strSupplySide ?? "").Replace("'", "''") + "'", "Code");
                }
                else
                {
                    rows = quantityDataTable.Select("", "Code");
                }
                //将数据从数据库中存储到dt中
                DataRow dr = null;
                Object obj = null;
                for (int i = 0; i < rows.Length; i++)
                {
                    dr = dtResult.NewRow();
                    dr["编码"] = rows[i]["Code"];
                    dr["名称"] = rows[i]["Name"];
                    dr["补充规格"] = rows[i]["Specification"];
                    dr["单位"] = rows[i]["Unit"];
                    // 备注 is always blanked here rather than copied from the source.
                    dr["备注"] = "";
                    switch (showType)
                    {
                        case DefineEnum.QuantityType.MATERIAL:
                            dr["单价"] = rows[i]["MatMarketPrice"];
                            dr["供应类型"] = rows[i]["Provider"].ToString() + "材料";
                            break;
                        default:
                            dr["单价"] = rows[i]["EquMarketPrice"];
                            dr["供应类型"] = rows[i]["Provider"].ToString() + "设备";
                            break;
                    }
                    // Material and equipment sources carry different properties, so each optional
                    // column is checked first. A missing column yields DBNull, which GetBoolText
                    // turns into an empty string for the flag columns.
                    dr["损耗率"] = quantityDataTable.Columns.Contains("UllageRate") ? rows[i]["UllageRate"] : DBNull.Value;
                    dr["运输类型"] = quantityDataTable.Columns.Contains("TransportType") ? rows[i]["TransportType"] : DBNull.Value;
                    dr["单重"] = quantityDataTable.Columns.Contains("Weight") ? rows[i]["Weight"] : DBNull.Value;
                    obj = quantityDataTable.Columns.Contains("IsTranPort") ? rows[i]["IsTranPort"] : DBNull.Value;
                    dr["配送费"] = GetBoolText(obj);
                    obj = quantityDataTable.Columns.Contains("IsCalculateCustodyFee") ? rows[i]["IsCalculateCustodyFee"] : DBNull.Value;
                    dr["采保费"] = GetBoolText(obj);
                    obj = quantityDataTable.Columns.Contains("IsSafeKeepingFee") ? rows[i]["IsSafeKeepingFee"] : DBNull.Value;
                    dr["卸车保管费"] = GetBoolText(obj);
                    dr["运杂费率"] = quantityDataTable.Columns.Contains("EquipmentTransportMixRate") ? rows[i]["EquipmentTransportMixRate"] : DBNull.Value;
                    // 图号 falls back to an empty string rather than DBNull, unlike the other
                    // optional columns.
                    dr["图号"] = quantityDataTable.Columns.Contains("PictureID") ? rows[i]["PictureID"] : "";
                    dtResult.Rows.Add(dr);
                }
                return rows.Length;
            }
            return 0;
        }


        /// <summary>
        /// 获取指定的布尔变量对应的文本值
        /// </summary>
        /// <param name="temp">原始布尔变量</param>
        /// <returns>结果文本值</returns>
        private string GetBoolText(Object temp)
        {
            // DBNull gives an empty string. Any other value is turned into text and parsed with
            // ToBool, giving "是" when that returns true and "否" otherwise; a boxed true becomes
            // "True" before parsing.
            if (temp == DBNull.Value)
            {
                return "";
            }
            else if (temp.ToString().ToBool())
            {
                return "是";
            }
            else
            {
                return "否";
            }
        }
        /// <summary>
        /// Only the exact text "是" yields true; "否", null, padded text and everything else yield
        /// false.
        /// </summary>
        private Boolean GetBoolValue(string strTemp)
        {
            if (strTemp == "是")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region 数据成员
        /// <summary>
        /// Set once by the constructor and read by every instance method.
        /// </summary>
        private ProjectEntity m_project;
        #endregion
    }
}
