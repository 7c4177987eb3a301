/*
 * Builds the main-material report table for a project. Columns are set up first. Then the direct
 * children of the building table and of the install table are walked, and each work item with
 * non-zero materials gets a code row, one row per material and a subtotal row.
 * SetDataTableDataRows writes those material rows from the project's base-info rates and returns
 * its subtotals as a dictionary keyed by Chinese labels. BuildReportDataTable adds these into a
 * total row for each non-empty section and a grand total row. m_project and m_totalPriceDigit are
 * set when a build starts and read while rows are written. IsEmpty applies the same zero-amount
 * filter through GetMaterial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 主要材料报表实体
    /// </summary>
    public class MainMaterialReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 总价的小数位数
        /// </summary>
        protected int m_totalPriceDigit = 2;
        /// <summary>
        /// 项目数据
        /// </summary>
        protected ProjectEntity m_project;

        /// <summary>
        /// 生成报表数据表中的数据
        /// </summary>
        /// <param name="projectEntity"></param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // Must be stored before any material row is written, because SetDataTableDataRows
            // reads the transport, custody and safekeeping rates from m_project.BaseInfo.
            this.m_project = projectEntity;
            // Replaces the default of 2 on every build, so all RoundAs calls during this build use
            // the project's own total-price digits.
            m_totalPriceDigit = projectEntity.GetTotalPriceDigit();
            //初始化
            ReportDataTable = new System.Data.DataTable(Code);
           // Columns must exist before any row is created, since rows are filled by column name.
           SetDataTableColumns();
            //合计值
            bool bl = true;
            // Running totals for the building section, seeded with the same ten keys that
            // SetDataTableDataRows returns, so each += below finds its key.
            Dictionary<string, decimal> totalBuildDic = new Dictionary<string, decimal>();
            totalBuildDic.Add("合价", 0);
            totalBuildDic.Add("合重", 0);
            totalBuildDic.Add("配送费", 0);
            totalBuildDic.Add("采保费", 0);
            totalBuildDic.Add("损耗费", 0);
            totalBuildDic.Add("卸车保管费", 0);
            totalBuildDic.Add("不含损耗合计", 0);
            totalBuildDic.Add("不含损耗重量", 0);
            totalBuildDic.Add("除税合价", 0);
            totalBuildDic.Add("不含损耗除税合价", 0);

            // Only the direct children of the building table are visited; each gets a code row,
            // its material rows and a subtotal row.
            foreach (QuantityBaseEntity catalog in projectEntity.BuildQuantityTable.Children)
            {
                var qtyBase = catalog;
                // Zero-amount materials are already filtered out here, so Count is 0 both for an
                // item without materials and for one whose materials all have zero amount.
                List<MaterialEntityLst> materialList = GetMaterial(qtyBase);
                if (materialList.Count > 0)
                {
                    // The section heading is written lazily so an empty section leaves no heading
                    // behind.
                    if(bl)//只创建一次标题
                    {
                        DataRow dr1 = ReportDataTable.NewRow();
                        dr1["Name"] = "建筑主材";
                        ReportDataTable.Rows.Add(dr1);
                        bl = false;
                    }

                    //添加工程量
                    DataRow dr = ReportDataTable.NewRow();
                    // Work-item row: only code, name and possibly the status code are filled, and
                    // its numeric cells stay DBNull.
                    dr["Code"] = qtyBase.Code;
                    dr["Name"] = qtyBase.Name;
                    //如果为子目
                    if (qtyBase.TypeID == DefineEnum.QuantityType.CATALOG)
                        dr[ITEM_STATUS_CODE] = (qtyBase as CatalogEntity).ItemStatusCode;
                    // This row must go in before SetDataTableDataRows appends the material rows,
                    // so the item heads its own materials and subtotal in row order.
                    ReportDataTable.Rows.Add(dr);

                    //添加材料
                    Dictionary<string, decimal> dic = SetDataTableDataRows(materialList);
                    // Each work item's subtotals are added key by key. For example, two items with
                    // 合价 100 and 50 leave 150 for the section total row.
                    totalBuildDic["合价"] += dic["合价"];
                    totalBuildDic["合重"] += dic["合重"];
                    totalBuildDic["配送费"] += dic["配送费"];
                    totalBuildDic["采保费"] += dic["采保费"];
                    totalBuildDic["损耗费"] += dic["损耗费"];
                    totalBuildDic["卸车保管费"] += dic["卸车保管费"];
                    totalBuildDic["不含损耗合计"] += dic["不含损耗合计"];
                    totalBuildDic["不含损耗重量"] += dic["不含损耗重量"];
                    totalBuildDic["除税合价"] += dic["除税合价"];
                    totalBuildDic["不含损耗除税合价"] += dic["不含损耗除税合价"];
                }
            }
            //小计
            if (!bl)
            {
                // Written only when at least one work item produced rows (bl turned false), so a
                // section without materials has neither heading nor total.
                DataRow drBotton = ReportDataTable.NewRow();
                drBotton["Name"] = "建筑主材合计";
                // The section total row copies the summed dictionary values as they are, with no
                // further rounding.
                drBotton["TotalMarketPrice"] = totalBuildDic["合价"];
                drBotton["TotalWeight"] = totalBuildDic["合重"];
                drBotton["TranPortFee"] = totalBuildDic["配送费"];
                drBotton["CalculateCustodyFee"] = totalBuildDic["采保费"];
                drBotton["SafeKeepingFee"] = totalBuildDic["卸车保管费"];
                drBotton["UllageFee"] = totalBuildDic["损耗费"];
                drBotton["NoUllageTotalPrice"] = totalBuildDic["不含损耗合计"];
                drBotton["NoUllageWeight"] = totalBuildDic["不含损耗重量"];
                drBotton["NoTaxTotalPrice"] = totalBuildDic["除税合价"];
                drBotton["NoUllageNoTaxTotalPrice"] = totalBuildDic["不含损耗除税合价"];
                ReportDataTable.Rows.Add(drBotton);
            }

 
               // Reset so the install section gets its own heading and total.
               bl = true;
            // A separate dictionary for the install section. It starts at zero, so install totals
            // never include building amounts.
            Dictionary<string, decimal> totalInstallDic = new Dictionary<string, decimal>();
            totalInstallDic.Add("合价", 0);
            totalInstallDic.Add("合重", 0);
            totalInstallDic.Add("配送费", 0);
            totalInstallDic.Add("采保费", 0);
            totalInstallDic.Add("损耗费", 0);
            totalInstallDic.Add("卸车保管费", 0);
            totalInstallDic.Add("不含损耗合计", 0);
            totalInstallDic.Add("不含损耗重量", 0);
            totalInstallDic.Add("除税合价", 0);
            totalInstallDic.Add("不含损耗除税合价", 0);



            // Same walk as the building section, over the install table's direct children,
            // appending after the building section's rows.
            foreach (QuantityBaseEntity catalog in projectEntity.InstallQuantityTable.Children)
            {
                var qtyBase = catalog;
                List<MaterialEntityLst> materialList = GetMaterial(qtyBase);
                if (materialList.Count > 0)
                {
                    if(bl)//只创建一次标题
                    {
                        DataRow dr1 = ReportDataTable.NewRow();
                        dr1["Name"] = "安装主材";
                        ReportDataTable.Rows.Add(dr1);
                        bl = false;
                    }

                    //添加工程量
                    DataRow dr = ReportDataTable.NewRow();
                    dr["Code"] = qtyBase.Code;
                    dr["Name"] = qtyBase.Name;
                    //如果为子目
                    if (qtyBase.TypeID == DefineEnum.QuantityType.CATALOG)
                        dr[ITEM_STATUS_CODE] = (qtyBase as CatalogEntity).ItemStatusCode;
                    ReportDataTable.Rows.Add(dr);


                    //添加材料
                    Dictionary<string, decimal> dic = SetDataTableDataRows(materialList);
                    totalInstallDic["合价"] += dic["合价"];
                    totalInstallDic["合重"] += dic["合重"];
                    totalInstallDic["配送费"] += dic["配送费"];
                    totalInstallDic["采保费"] += dic["采保费"];
                    totalInstallDic["损耗费"] += dic["损耗费"];
                    totalInstallDic["卸车保管费"] += dic["卸车保管费"];
                    totalInstallDic["不含损耗合计"] += dic["不含损耗合计"];
                    totalInstallDic["不含损耗重量"] += dic["不含损耗重量"];
                    totalInstallDic["除税合价"] += dic["除税合价"];
                    totalInstallDic["不含损耗除税合价"] += dic["不含损耗除税合价"];
                }
            }

            //小计
            if(!bl)
            {
                // Install section total, added under the same condition as the building total:
                // only when the install heading was written.
                DataRow drBotton = ReportDataTable.NewRow();
                drBotton["Name"] = "安装主材合计";
                drBotton["TotalMarketPrice"] = totalInstallDic["合价"];
                drBotton["TotalWeight"] = totalInstallDic["合重"];
                drBotton["TranPortFee"] = totalInstallDic["配送费"];
                drBotton["CalculateCustodyFee"] = totalInstallDic["采保费"];
                drBotton["SafeKeepingFee"] = totalInstallDic["卸车保管费"];
                drBotton["UllageFee"] = totalInstallDic["损耗费"];
                drBotton["NoUllageTotalPrice"] = totalInstallDic["不含损耗合计"];
                drBotton["NoUllageWeight"] = totalInstallDic["不含损耗重量"];
                drBotton["NoTaxTotalPrice"] = totalInstallDic["除税合价"];
                drBotton["NoUllageNoTaxTotalPrice"] = totalInstallDic["不含损耗除税合价"];
                ReportDataTable.Rows.Add(drBotton);
            }

           
            //合计
            if (ReportDataTable.Rows.Count > 0)
            {
                // The table has rows only if at least one section was written. When both sections
                // are empty, no grand total row is added.
                DataRow dr = ReportDataTable.NewRow();
                dr["Name"] = "合计";
                // Both dictionaries are seeded with every key, so each Contains check finds the
                // key and the sum adds the two section totals. An empty section contributes its
                // zero seed, e.g. 150 + 0 = 150.
                dr["TotalMarketPrice"] = (totalBuildDic.Keys.Contains("合价")? totalBuildDic["合价"]:0) + (totalInstallDic.Keys.Contains("合价") ?totalInstallDic["合价"]:0);
                dr["TotalWeight"] = (totalBuildDic.Keys.Contains("合重") ? totalBuildDic["合重"] : 0) + (totalInstallDic.Keys.Contains("合重") ? totalInstallDic["合重"] : 0);
                dr["TranPortFee"] = (totalBuildDic.Keys.Contains("配送费") ? totalBuildDic["配送费"] : 0) + (totalInstallDic.Keys.Contains("配送费") ? totalInstallDic["配送费"] : 0);
                dr["CalculateCustodyFee"] = (totalBuildDic.Keys.Contains("采保费") ? totalBuildDic["采保费"] : 0) + (totalInstallDic.Keys.Contains("采保费") ? totalInstallDic["采保费"] : 0);
                dr["SafeKeepingFee"] = (totalBuildDic.Keys.Contains("卸车保管费") ? totalBuildDic["卸车保管费"] : 0) + (totalInstallDic.Keys.Contains("卸车保管费") ? totalInstallDic["卸车保管费"] : 0);
                dr["UllageFee"] = (totalBuildDic.Keys.Contains("损耗费") ? totalBuildDic["损耗费"] : 0) + (totalInstallDic.Keys.Contains("损耗费") ? totalInstallDic["损耗费"] : 0);
                dr["NoUllageTotalPrice"] = (totalBuildDic.Keys.Contains("不含损耗合计") ? totalBuildDic["不含损耗合计"] : 0) + (totalInstallDic.Keys.Contains("不含损耗合计") ? totalInstallDic["不含损耗合计"] : 0);
                dr["NoUllageWeight"] = (totalBuildDic.Keys.Contains("不含损耗重量") ? totalBuildDic["不含损耗重量"] : 0) + (totalInstallDic.Keys.Contains("不含损耗重量") ? totalInstallDic["不含损耗重量"] : 0);
                dr["NoTaxTotalPrice"] = (totalBuildDic.Keys.Contains("除税合价") ? totalBuildDic["除税合价"] : 0) + (totalInstallDic.Keys.Contains("除税合价") ? totalInstallDic["除税合价"] : 0);
                dr["NoUllageNoTaxTotalPrice"] = (totalBuildDic.Keys.Contains("不含损耗除税合价") ? totalBuildDic["不含损耗除税合价"] : 0) + (totalInstallDic.Keys.Contains("不含损耗除税合价") ? totalInstallDic["不含损耗除税合价"] : 0);
                ReportDataTable.Rows.Add(dr);
            }
        }
        /// <summary>
        /// 判断是否无内容，有内容返回false
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Either table having a non-zero material makes the report non-empty; building this
            // checks the direct-child table objects through GetMaterial.
            if (HasMaterial(projectEntity.InstallQuantityTable))
            {
                // Install is checked first. Either table alone having a material is enough to make
                // the report non-empty.
                return false;
            }
            else if (HasMaterial(projectEntity.BuildQuantityTable))
            {
                return false;
            }
            // Reached only when neither table yields a non-zero-amount material.
            return true;
        }

        /// <summary>
        /// 设置报表列
        /// </summary>
        protected void SetDataTableColumns()
        {
            // Gives typeof(string) and typeof(decimal), the only two column types the report uses.
            Type stringType = string.Empty.GetType();
            decimal d = 0;
            Type decimalType = d.GetType();

            // Columns are added through the base class's AddColumn with a column name, a type and
            // a Chinese caption. Rows elsewhere index cells by these names, so renaming a column
            // here means changing every row assignment.
            AddColumn("Code", stringType, "编码");
            AddColumn("Name", stringType, "名称");
            AddColumn("Unit", stringType, "单位");
            AddColumn("Amount", decimalType, "数量");
            AddColumn("MarketPrice", decimalType, "单价");
            AddColumn("TotalMarketPrice", decimalType, "合价");
            AddColumn("Weight", decimalType, "单重");
            AddColumn("TotalWeight", decimalType, "合重");
            AddColumn("Ullage", decimalType, "损耗率");
            AddColumn("UllageFee", decimalType, "损耗费");
            AddColumn("NoUllageAmount", decimalType, "不含损耗数量");
            AddColumn("TranPortFee", decimalType, "配送费");
            AddColumn("CalculateCustodyFee", decimalType, "采保费");
            AddColumn("SafeKeepingFee", decimalType, "卸车保管费");
            AddColumn("Specification", stringType, "推荐规格型号");
            AddColumn("Provider", stringType, "供给方");
            AddColumn("NoUllageTotalPrice", decimalType, "不含损耗合计");
            AddColumn("NoUllageWeight", decimalType, "不含损耗重量");
            AddColumn("PictureID", stringType, "图号");
            AddColumn("Tenderlevel", stringType, "招标级别");
            AddColumn("Remark", stringType, "备注");
            AddColumn("NoTaxRate", decimalType, "除税率");
            AddColumn("NoTaxUnitPrice", decimalType, "除税单价");
            AddColumn("NoTaxTotalPrice", decimalType, "除税合价");
            AddColumn("NoUllageNoTaxTotalPrice", decimalType, "不含损耗除税合价");
            // The status code column is named by ITEM_STATUS_CODE. It is filled only on work-item
            // rows whose type is CATALOG.
            AddColumn(ITEM_STATUS_CODE, stringType, "费用编码");
        }

        /// <summary>
        /// 设置报表表行
        /// </summary>
        /// <param name="list"></param>
        protected Dictionary<string, decimal> SetDataTableDataRows(List<MaterialEntityLst> list)
        {
            // Returned to the caller. It carries the loss fee too, which the subtotal row written
            // here does not show.
            Dictionary<string, decimal> dic = new Dictionary<string,decimal>();

            //当前合计值
            decimal totalMarketPrice = 0m;//合价
            decimal totalWeight = 0m;//合重
            decimal totalTranportFee = 0m;//配送费
            decimal totalCustodyFee = 0m;//采保费
            decimal totalSaveKeepFee = 0m;//卸车保管费
            decimal totalUllageFee = 0m;//损耗费
            decimal totalNoUllageTotalPrice = 0m;//不含损耗合价
            decimal totalNoUllageWeight = 0m;//不含损耗重量
            decimal totalNoUllageNoTaxTotalPrice = 0m;//不含损耗除税合价
            decimal totalNoTaxTotalPrice = 0m;//除税合价



        
            // Callers pass only non-empty lists. An empty list would still add a 小计 row with zero
            // totals.
            foreach (MaterialEntityLst matBase in list)
            {

               //添加材料行
                DataRow dr = ReportDataTable.NewRow();

                dr["Code"] = matBase.Code;
                dr["Name"] = matBase.Name;
                dr["Unit"] = matBase.Unit;
                // The no-loss amount is the raw amount, and the Amount column below adds the loss
                // rate on top.
                dr["NoUllageAmount"] = matBase.Amount;//不含损耗数量
                // Loss-adjusted amount, not rounded. For example, amount 10 with loss rate 5 gives
                // 10 × 1.05 = 10.5.
                dr["Amount"] = matBase.Amount * (1 + matBase.UllageRate / 100);//数量
                dr["MarketPrice"] = matBase.MatMarketPrice;
                // Tax-exclusive unit price from a percentage rate, e.g. price 113 with rate 13
                // gives 113*100/113 = 100.
                dr["NoTaxUnitPrice"] = matBase.MatMarketPrice*100 / (100 + matBase.NoTaxRate);//除税单价=单价*100/（100+除税率）
                //合价 = (材料信息表中的合价 + 采保、卸保的合价)* （1 + 损耗率 / 100）
                dr["TotalMarketPrice"] = ((matBase.TotalMarketPriceWithoutCutTax ) * (1 + matBase.UllageRate / 100)).RoundAs(m_totalPriceDigit);
                // The no-loss tax-excluded column takes matBase.TotalMarketPrice unchanged, while
                // the taxed columns use TotalMarketPriceWithoutCutTax.
                dr["NoUllageNoTaxTotalPrice"] = matBase.TotalMarketPrice;
                // Same loss factor and rounding as the total price, applied to TotalMarketPrice.
                // For example, 177 with rate 5 gives 185.85.
                dr["NoTaxTotalPrice"] =  (matBase.TotalMarketPrice * (1 + matBase.UllageRate / 100)).RoundAs(m_totalPriceDigit);
                dr["NoUllageTotalPrice"] = matBase.TotalMarketPriceWithoutCutTax;//（不含损耗）
                dr["Ullage"] = matBase.UllageRate;
                dr["NoTaxRate"] = matBase.NoTaxRate;//除税率
                // Loss fee rounds with the same digits as the total, so total minus no-loss total
                // matches this fee, e.g. 210 - 200 = 10.
                dr["UllageFee"] = (matBase.UllageRate * matBase.TotalMarketPriceWithoutCutTax / 100).RoundAs(m_totalPriceDigit);//损耗的量保留多少位小数应该和合价的小数保留位数一致
                // Same value as the earlier assignment to this column; the cell is simply
                // overwritten.
                dr["NoUllageAmount"] = matBase.Amount;
                dr["Weight"] = matBase.Weight;//重量
                dr["TotalWeight"] = matBase.TotalWeight;//合重
                // No-loss weight is unit weight times the raw amount, rounded with the price
                // digits. TotalWeight above is taken from the material as it is. The transport fee
                // after this is 0 unless IsTranPort is set. With TransportIncludeUllage it is
                // based on the loss-inclusive price, e.g. 200 × 105/100 × 3/100 = 6.3; otherwise
                // it is 200 × 3/100 = 6. Transport and custody fees are not rounded.
                dr["NoUllageWeight"] = (matBase.Weight * matBase.Amount).RoundAs(m_totalPriceDigit);//不含损耗重量

                //小计
               if(!matBase.IsTranPort)//不考虑配送费
                    dr["TranPortFee"] = 0; 
                else if(m_project.BaseInfo.TransportIncludeUllage)//配送费=（含税价+损耗费）×费率
                    dr["TranPortFee"] = matBase.TotalMarketPriceWithoutCutTax*(100 +matBase.UllageRate)/100* m_project.BaseInfo.MaterialTransportRate / 100;
                else //配送费=含税价*费率
                    dr["TranPortFee"] = matBase.TotalMarketPriceWithoutCutTax * m_project.BaseInfo.MaterialTransportRate / 100;


                //采保费
                if (matBase.IsCalculateCustodyFee)
                    dr["CalculateCustodyFee"] = matBase.TotalMarketPriceWithoutCutTax * m_project.BaseInfo.MaterialCustodyRate / 100;
                else
                    dr["CalculateCustodyFee"] = 0;

                //卸车保管
                var safeKeepRate = (matBase.Provider == "甲供" && matBase.IsSafeKeepingFee) ? m_project.BaseInfo.MaterialSafekeepingRate : 0m;
                // The safekeeping rate applies only when Provider equals the exact string 甲供 and
                // IsSafeKeepingFee is set. Otherwise the rate is 0 and the fee is 0. For example,
                // 200 at rate 1 gives 2.
                dr["SafeKeepingFee"] = matBase.TotalMarketPriceWithoutCutTax * safeKeepRate / 100;
                dr["Specification"] = matBase.Specification;
                dr["Provider"] = matBase.Provider;
                dr["PictureID"] = matBase.PictureID;
                dr["Remark"] = matBase.Remark;
                dr["Tenderlevel"] = matBase.Tenderlevel;

                // The row is added before the subtotals below read its fee cells back.
                ReportDataTable.Rows.Add(dr);
                // Subtotals repeat the per-row rounded formulas rather than reading the cells, so
                // they must be kept in step with the row formulas above.
                totalMarketPrice += ((matBase.TotalMarketPriceWithoutCutTax) * (1 + matBase.UllageRate / 100)).RoundAs(m_totalPriceDigit);
                // The tax-excluded total is summed from per-row rounded values, so the subtotal
                // equals the sum of the displayed cells. For example, 185.85 + 10.50 = 196.35.
                totalNoTaxTotalPrice += ((matBase.TotalMarketPrice) * (1 + matBase.UllageRate / 100)).RoundAs(m_totalPriceDigit);
                // Total weight is summed unrounded, as written in each row.
                totalWeight += matBase.TotalWeight;
                // Fee subtotals read back the cell values, so they follow the row formulas
                // automatically; fees here are not rounded per row.
                totalTranportFee += dr["TranPortFee"].ToString().ToDecimal();
                totalCustodyFee += dr["CalculateCustodyFee"].ToString().ToDecimal();
                totalSaveKeepFee += dr["SafeKeepingFee"].ToString().ToDecimal();
                // Repeats the UllageFee cell formula, including its rounding, rather than reading
                // the cell back.
                totalUllageFee += (matBase.UllageRate * matBase.TotalMarketPriceWithoutCutTax / 100).RoundAs(m_totalPriceDigit);
                totalNoUllageTotalPrice += matBase.TotalMarketPriceWithoutCutTax;
                // Summed from the per-row rounded no-loss weights, matching the NoUllageWeight
                // cells.
                totalNoUllageWeight += (matBase.Weight * matBase.Amount).RoundAs(m_totalPriceDigit);
                totalNoUllageNoTaxTotalPrice += matBase.TotalMarketPrice;

            }

            //添加小计行
            DataRow drBotton = ReportDataTable.NewRow();
            // The subtotal row has no Code and no unit-level values, only summed totals under the
            // Name 小计.
            drBotton["Name"] = "小计";
            drBotton["TotalMarketPrice"] = totalMarketPrice;
            drBotton["TotalWeight"] = totalWeight;
            drBotton["TranPortFee"] = totalTranportFee;
            drBotton["CalculateCustodyFee"] = totalCustodyFee;
            drBotton["SafeKeepingFee"] = totalSaveKeepFee;
            drBotton["NoUllageTotalPrice"] = totalNoUllageTotalPrice;
            drBotton["NoUllageWeight"] = totalNoUllageWeight;
            drBotton["NoUllageNoTaxTotalPrice"] = totalNoUllageNoTaxTotalPrice;
            drBotton["NoTaxTotalPrice"] = totalNoTaxTotalPrice;
            // Keys must match the ones the callers index with; a missing key throws
            // KeyNotFoundException when they add up the totals.
            dic.Add("合价", totalMarketPrice);
            dic.Add("合重", totalWeight);
            dic.Add("配送费", totalTranportFee);
            dic.Add("采保费", totalCustodyFee);
            dic.Add("卸车保管费", totalSaveKeepFee);
            dic.Add("损耗费", totalUllageFee);
            dic.Add("不含损耗合计", totalNoUllageTotalPrice);
            dic.Add("不含损耗重量", totalNoUllageWeight);
            dic.Add("除税合价", totalNoTaxTotalPrice);
            dic.Add("不含损耗除税合价", totalNoUllageNoTaxTotalPrice);
            // The subtotal row is appended after every material row, so it closes this work item's
            // block before the caller moves to the next item.
            ReportDataTable.Rows.Add(drBotton);
            // Callers index this dictionary with the same ten keys to build their section totals.
            return dic;
        }

        /// <summary>
        /// Virtual, so a derived report can change which materials are listed. The filter keeps any
        /// non-zero amount, negatives included, and both the report rows and IsEmpty depend on it.
        /// </summary>
        public virtual List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            // Rows with zero amount are dropped, so a work item whose materials are all zero gets
            // no heading, rows or subtotal.
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0);
        }

        /// <summary>
        /// 是否包含材料
        /// </summary>
        /// <param name="qtyBase"></param>
        /// <returns></returns>
        private bool HasMaterial(QuantityBaseEntity qtyBase)
        {
            // Goes through GetMaterial, so the zero-amount filter and any override apply here too.
            // Here it receives the whole table object, not its children.
            List<MaterialEntityLst> list= GetMaterial(qtyBase);
            // True as soon as one non-zero-amount material is returned.
            return list.Count > 0;
        }
        
    }
}
