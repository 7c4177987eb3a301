/*
 * Imports a priced estimate spreadsheet into the project's quantity tree, and offers helpers for
 * that import and for marked rows. ImportCombTableThree reads the DataTable row by row as a small
 * state machine. Numbered heading rows build a dot-separated catalog path. A row with a blank or
 * 清单 serial switches to item rows, and each item row becomes a bill, ration, equipment or material
 * entity. That entity is attached under the catalog found in m_project.CatalogNameDic or under the
 * current bill. FindRationEntityByCode supplies the library rations the import converts; the other
 * methods open the template, format ration names, set a project on a subtree, expose the price
 * list and search for marked entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;

using UI.ResourceManager;

using C1.Win.C1FlexGrid;
using C1.Win.C1Input;

using Model.ProjectModel;
using Model.ResourceModel;

using Business.CalculateQuantity;

using Base.BaseData;
using Base.CustomControls;
using Base.BaseSetting;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 概预算/清单公用部分功能
    /// </summary>
    public partial class QuantityEditCommonFunction
    {
        /// <summary>
        /// 解析Excel组价导入
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="catalogRoot"></param>
        /// <param name="type"></param>
        private void ImportCombTableThree(DataTable dataTable,string catalogRoot,DefineEnum.SpecialityType type)
        {
            // The flags are the parser state. isCatalogStart means rows are read as catalog
            // headings and isBill means rows are read as items. isJobStart is set by a 直接费 row;
            // while it holds, a numbered row with a positive labor, stuff or machine rate clears
            // it and sets catalog mode.
            bool isCatalogStart = false;
            bool isBill = false;
            bool isJobStart = false;
            // True after a ration row whose library entry yields any item with a code other than
            // the ration's own; material rows are matched against that ration's items only while
            // this is true.
            bool isBillOther = false;
            // res is the library ration of the current ration row and ra its converted entity.
            // bill is the last bill created and stays the parent for later rows until another 清单
            // row replaces it.
            RationEntity ra = null;
            ResRationQuantityEntity res = null;
            BillEntity bill = null;

            // Holds the entries of the last converted ration, minus the first one its enumerator
            // yields. A material row that matches an entry takes it out of this list. Whatever is
            // still listed when a catalog heading, an equipment row or a standalone material row
            // arrives is removed from its parent, so unmatched children are pruned.
            List<QuantityBaseEntity> list=new List<QuantityBaseEntity>();

            // Dot-separated path of the current heading, rooted at catalogRoot; item rows use it
            // as the key into m_project.CatalogNameDic.
            string strCatalogCur = catalogRoot;
            // Codes of the current ration's items that material rows matched; passed with res to
            // QuantityEditCommon.ClearMixture each time the ration context is closed.
            List<string> resCode = new List<string>();
            List<string> resCode1 = new List<string>();

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Columns 0 to 4 are the same for every speciality type. Column 0 is the serial,
                // column 1 the code, column 2 the name (trailing spaces trimmed, copied to
                // strValue2), column 3 the unit and column 4 the quantity used as Formula and
                // Amount.
                string strValue0 = dataTable.Rows[i][2].ToString().TrimEnd();
                string strValue1 = dataTable.Rows[i][1].ToString();
                string strValue2 = strValue0;
                string strValue3 = dataTable.Rows[i][3].ToString();
                string strValue4 = dataTable.Rows[i][4].ToString();

                string strValue5 = dataTable.Rows[i][0].ToString();
                string strValue6 = "";
                string strValue7 = "";
                string strValue8 = "";
                string strValue9 = "";
                string strValue10 = "";
                string strValue11 = "";
                string strValue12 = "";
                // BUILD reads columns 5, 6, 8, 10, 11 and 12 and leaves strValue9 empty. BACKOUT
                // and every other type read columns 5, 7, 6, 9, 11, 12 and 10 into strValue6 to
                // strValue12. Later, strValue6 is the equipment price, a filled strValue7 marks a
                // ration row, strValue8 is the material price and strValue9 to strValue12 are rate
                // columns.
                if (type == DefineEnum.SpecialityType.BUILD)
                {
                    strValue6 = dataTable.Rows[i][5].ToString();
                    strValue7 = dataTable.Rows[i][6].ToString();
                    strValue8 = dataTable.Rows[i][8].ToString();
                    strValue10 = dataTable.Rows[i][10].ToString();
                    strValue11 = dataTable.Rows[i][11].ToString();
                    strValue12 = dataTable.Rows[i][12].ToString();
                }
                else if (type == DefineEnum.SpecialityType.BACKOUT)
                {
                    strValue6 = dataTable.Rows[i][5].ToString();
                    strValue7 = dataTable.Rows[i][7].ToString();
                    strValue8 = dataTable.Rows[i][6].ToString();
                    strValue9 = dataTable.Rows[i][9].ToString();
                    strValue10 = dataTable.Rows[i][11].ToString();
                    strValue11 = dataTable.Rows[i][12].ToString();
                    strValue12 = dataTable.Rows[i][10].ToString();
                }
                else
                {
                    strValue6 = dataTable.Rows[i][5].ToString();
                    strValue7 = dataTable.Rows[i][7].ToString();
                    strValue8 = dataTable.Rows[i][6].ToString();
                    strValue9 = dataTable.Rows[i][9].ToString();
                    strValue10 = dataTable.Rows[i][11].ToString();
                    strValue11 = dataTable.Rows[i][12].ToString();
                    strValue12 = dataTable.Rows[i][10].ToString();
                }
                // The four section heading names only switch on catalog mode and are never stored.
                // Any other row with both a serial and a name also switches it on here, unless the
                // serial is 序号 or 清单.
                if (strValue0.Equals("整个工程")
                    || strValue0.Equals("安装工程项目")
                    || strValue0.Equals("建筑工程项目")
                    || strValue0.Equals("拆除工程项目") )
                {
                    isCatalogStart = true;
                    continue;
                }
                else if (!StringExtend.IsBlank(strValue5) && !StringExtend.IsBlank(strValue2) && !strValue5.Equals("序号") && !strValue5.Equals("清单"))
                {
                    isCatalogStart = true;
                }
                // Rows with no name, and the column-title row with serial 序号, carry nothing to
                // import.
                if (StringExtend.IsBlank(strValue2) || strValue5 == "序号")
                {
                    continue;
                }
                // A 直接费 row closes the current ration's mixture handling and resets the path to
                // catalogRoot. It then waits in job mode.
                if (strValue0.Equals("直接费"))
                {
                    QuantityEditCommon.ClearMixture(res, resCode);
                    isCatalogStart = false;
                    isBill = false;
                    strCatalogCur = catalogRoot;
                    isJobStart = true;
                }
                else
                {
                    if (isJobStart)
                    {
                        // In job mode, a numbered row whose labor, stuff or machine column parses
                        // above zero ends job mode and is treated as a catalog heading.
                        decimal modifyLaborRate = CommonFunctions.ToDecimal(strValue10);
                        decimal modifyStuffRate = CommonFunctions.ToDecimal(strValue11);
                        decimal modifyMachineRate = CommonFunctions.ToDecimal(strValue12);
                        decimal modifyMainTruckRate = CommonFunctions.ToDecimal(strValue9);
                        if (strValue5.Trim().Length > 0)
                        {
                            if (modifyLaborRate > 0 || modifyStuffRate > 0 || modifyMachineRate > 0)
                            {
                                isCatalogStart = true;
                                isJobStart = false;
                            }
                        }
                    }
                    if (isCatalogStart)
                    {
                        // A numbered row other than 清单 is a heading. A blank serial or serial 清单
                        // ends the heading block and starts item rows.
                        if (strValue5.Trim().Length > 0 && strValue5 != "清单")
                        {
                            // A serial that is neither numeric nor dotted starts a new top-level
                            // path directly under catalogRoot.
                            if (!StringExtend.IsNumeric(strValue5) && !strValue5.Contains("."))
                            {
                                strCatalogCur = catalogRoot + "." + strValue0;
                            }
                            else
                            {
                                // The target depth is the number of dotted parts in the serial
                                // plus one for the root. Example with root R, after a non-numeric
                                // heading named A (path R.A): serial 1 for B gives 2 >= 2, so
                                // R.A.B. Serial 2 for C gives 2 < 3, so the first two parts are
                                // kept and the path becomes R.A.C. Serial 2.1 for D gives 3 >= 3,
                                // so R.A.C.D.
                                int levelRender = strCatalogCur.Split('.').Length;
                                int levelExcel = strValue5.Split('.').Length + 1;
                                if (levelExcel >= levelRender)
                                {
                                    strCatalogCur = strCatalogCur + "." + strValue0;
                                }
                                else
                                {
                                    string[] catalog = strCatalogCur.Split('.');
                                    strCatalogCur = "";
                                    for (int j = 0; j < levelExcel; j++)
                                    {
                                        strCatalogCur = strCatalogCur + catalog[j] + ".";
                                    }
                                    strCatalogCur += strValue0;
                                }
                            }
                            // A new heading drops the ration context and prunes the previous
                            // ration's children that no material row matched.
                            isBill = false;
                            ra = null;

                            foreach (var item in list)
                            {
                                (item.Parent as DataTreeBase<QuantityBaseEntity>).Children.Remove(item);
                            }
                            list = new List<QuantityBaseEntity>();
                        }
                        else
                        {
                            // ASCII parentheses in the path are replaced by full-width ones before
                            // the path is used as a CatalogNameDic key.
                            strCatalogCur = strCatalogCur.Replace("(", "（").Replace(")", "）");

                            isCatalogStart = false;
                            isBill = true;
                        }
                    }
                    if (isBill)
                    {
                        // A named row whose strValue6 to strValue12 are all blank holds no price
                        // or rate and is skipped, unless its serial is 清单.
                        if (StringExtend.IsNotBlank(strValue0)
                            && StringExtend.IsBlank(strValue10)
                            && StringExtend.IsBlank(strValue12)
                            && StringExtend.IsBlank(strValue9)
                            && StringExtend.IsBlank(strValue11)
                            && StringExtend.IsBlank(strValue6)
                            && StringExtend.IsBlank(strValue7)
                            && StringExtend.IsBlank(strValue8)
                            && strValue5 != "清单")
                        {
                            continue;
                        }
                        // Every item row needs a numeric quantity and a path that resolves to a
                        // non-null entry in CatalogNameDic; otherwise the row is dropped without
                        // error.
                        if (!StringExtend.IsNumeric(strValue4))
                        {
                            continue;
                        }
                        if (!m_project.CatalogNameDic.Keys.Contains(strCatalogCur))
                        {
                            continue;
                        }
                        var curParent = m_project.CatalogNameDic[strCatalogCur];
                        if (curParent == null)
                        {
                            continue;
                        }
                        // A 清单 row with a code becomes a BillEntity only in BILL mode. It takes
                        // FeeTableID from the catalog, so the catalog must be a CatalogEntity. In
                        // RATION mode such a row falls through to the checks below.
                        if (strValue5 == "清单" && StringExtend.IsNotBlank(strValue1) && m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                        {
                            bill = QuantityFactory.GetInstance(DefineEnum.QuantityType.BILL, m_project) as BillEntity;
                            bill.IsDivideUnit = false;
                            bill.HasParentAmount = false;
                            bill.Code = strValue1;
                            bill.Name = strValue2;
                            bill.Unit = strValue3;
                            bill.Formula = strValue4;
                            bill.Amount = CommonFunctions.ToDecimal(strValue4);
                            bill.Parent = curParent;
                            bill.FeeTableID = (curParent as CatalogEntity).FeeTableID;
                            curParent.AddChild(bill);
                        }
                        else if (StringExtend.IsNotBlank(strValue7) && StringExtend.IsNotBlank(strValue1))
                        {
                            QuantityEditCommon.ClearMixture(res, resCode);
                            resCode.Clear();
                            resCode1.Clear();
                            isBillOther = false;
                            res = null;
                            decimal modifyLaborRate = 0;
                            decimal modifyStuffRate = 0;
                            decimal modifyMachineRate = 0;
                            bool change = false;
                            // Every 调 character is removed first. A * without R*, C* or J* applies
                            // one factor to all three rates: 调A-1*1.2 gives code A-1 with each
                            // rate 1.2. Otherwise the first space-separated token is the code.
                            // Tokens holding exactly one of R*, C* or J* set the labor, stuff or
                            // machine rate: 调A-1 R*1.1 J*0.9 sets labor 1.1 and machine 0.9.
                            if (strValue1.StartsWith("调"))
                            {
                                strValue1 = strValue1.Replace("调", "");
                                if (strValue1.Contains("*") && !strValue1.Contains("R*") && !strValue1.Contains("C*") && !strValue1.Contains("J*"))
                                {
                                    string[] cs = strValue1.Split('*');
                                    if (cs.Length > 0)
                                    {
                                        strValue1 = cs[0];
                                        var a = CommonFunctions.ToDecimal(cs[1]);
                                        modifyMachineRate = a;
                                        modifyStuffRate = a;
                                        modifyLaborRate = a;
                                    }
                                }
                                else
                                {
                                    string[] str = strValue1.Split(' ');
                                    for (int j = 0; j < str.Length; j++)
                                    {
                                        strValue1 = str[0];
                                        string per = str[j];
                                        if (per.Contains("R*") && !per.Contains("C*") && !per.Contains("J*"))
                                            modifyLaborRate = CommonFunctions.ToDecimal(str[j].Replace("R*", "").Trim());
                                        if (!per.Contains("R*") && per.Contains("C*") && !per.Contains("J*"))
                                            modifyStuffRate = CommonFunctions.ToDecimal(str[j].Replace("C*", "").Trim());
                                        if (!per.Contains("R*") && !per.Contains("C*") && per.Contains("J*"))
                                            modifyMachineRate = CommonFunctions.ToDecimal(str[j].Replace("J*", "").Trim());
                                    }
                                }

                            }
                            else if (strValue1.StartsWith("换"))
                            {
                                // A 换 code loses the prefix and everything from its first +, and
                                // the ration is later tagged 换.
                                strValue1 = strValue1.Replace("换", "");
                                if (strValue1.Contains("+"))
                                {
                                    string[] cs = strValue1.Split('+');
                                    if (cs.Length > 0)
                                    {
                                        strValue1 = cs[0];
                                    }
                                }
                                change = true;
                            }

                            // A code missing from the library skips the row. Because res is
                            // already null, later material rows are imported as standalone
                            // materials until another ration is found.
                            res = FindRationEntityByCode(strValue1, false);
                            if (res == null)
                            {
                                continue;
                            }
                            isBillOther = false;
                            // Only factors actually given (non-zero) override the library rates.
                            // Each one marks the ration IsAdd and tags it 调. A 换 code leaves all
                            // three at zero and sets the tag to 换 instead.
                            if (modifyLaborRate != 0)
                            {
                                res.LaborRate = modifyLaborRate;
                                res.IsAdd = true;
                                res.RationTag = "调";
                            }
                            if (modifyStuffRate != 0)
                            {
                                res.StuffRate = modifyStuffRate;
                                res.IsAdd = true;
                                res.RationTag = "调";
                            }
                            if (modifyMachineRate != 0)
                            {
                                res.MachineRate = modifyMachineRate;
                                res.IsAdd = true;
                                res.RationTag = "调";
                            }
                            if (change)
                            {
                                res.RationTag = "换";
                                change = false;
                            }

                            res.Formula = strValue4;
                            res.BelongCatalog = strCatalogCur;                          
                            // isBillOther turns true at the first library entry whose code differs
                            // from the ration code, so following material rows are matched against
                            // this ration's items.
                            foreach (ResQuantityBaseEntity item in res.GetEnumerator())
                            {
                                if (item.Code.Equals(strValue1))
                                {                                   
                                }
                                else
                                {
                                    isBillOther = true;
                                    break;
                                }
                            }
                            if (res != null)
                            {
                                res.UseParentAmount = false;
                                // The converted ration takes the sheet quantity. It goes under the
                                // catalog in RATION mode, or under the current bill in BILL mode.
                                // In BILL mode with no bill yet, it is not attached anywhere.
                                ra = DataConvert.ChangeBillRation(res, m_project, m_ucResourceSelect);
                                if (ra != null)
                                {
                                    ra.IsDivideUnit = false;
                                    ra.Formula = strValue4;
                                    ra.Amount = CommonFunctions.ToDecimal(strValue4);
                                    if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                                    {
                                        ra.Parent = curParent;
                                        curParent.AddChild(ra);
                                    }
                                    else if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL && bill != null)
                                    {
                                        ra.Parent = bill;
                                        bill.AddChild(ra);
                                    }
                                    // The new ration's entries become the candidates for matching
                                    // and pruning.
                                    list = (ra as DataTreeBase<QuantityBaseEntity>).GetEnumerator();
                                    list.RemoveAt(0);
                                }
                            }
                        }
                        else if (StringExtend.IsNotBlank(strValue6) && StringExtend.IsNotBlank(strValue1))
                        {
                            // A row with an equipment price is a standalone equipment item. The
                            // ration context is cleared, the item is marked 甲供 with any (甲)
                            // removed from its code, and EquipmentTransportMixRate is fixed at
                            // 1.1.
                            QuantityEditCommon.ClearMixture(res, resCode);
                            resCode.Clear();
                            resCode1.Clear();
                            isBillOther = false;
                            res = null;
                            var res1 = new ResEquipmentQuantityEntity();
                            res1.Unit = strValue3;
                            res1.Code = strValue1;
                            res1.Name = strValue2;
                            res1.Formula = strValue4;
                            res1.EquipmentMarketPrice = CommonFunctions.ToDecimal(strValue6);
                            res1.EquipmentTransportMixRate = decimal.Parse("1.1");
                            res1.Provider = "甲供";
                            if (res1.Code.Contains("(甲)"))
                            {
                                res1.Code = res1.Code.Replace("(甲)", "");
                            }
                            res1.BelongCatalog = strCatalogCur;
                            res1.UseParentAmount = false;
                            var mat = DataConvert.ChangeEquipment(res1, m_project, m_ucResourceSelect);
                            if (mat != null)
                            {
                                mat.IsDivideUnit = false;
                                if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                                {
                                    mat.Parent = curParent;
                                    curParent.AddChild(mat);
                                }
                                else if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL && bill != null)
                                {
                                    mat.Parent = bill;
                                    bill.AddChild(mat);
                                }
                            }

                            // After the equipment is placed, the previous ration's unmatched
                            // children are removed and no ration stays current.
                            ra = null;
                            foreach (var item in list)
                            {
                                (item.Parent as DataTreeBase<QuantityBaseEntity>).Children.Remove(item);
                            }
                            list = new List<QuantityBaseEntity>();
                        }
                        else if (StringExtend.IsNotBlank(strValue8) && StringExtend.IsNotBlank(strValue1))
                        {
                            // A material row is matched against the current ration's items only
                            // when that ration has items of its own.
                            if (isBillOther && res != null && ra != null)
                            {

                                bool isExist = false;
                                // The first entry with this code, skipping entries that carry the
                                // ration's own code, is updated in place instead of adding a new
                                // entity. A MaterialEntity under a MixtureRatioEntity gets only
                                // the new price and stays in list. Any other MaterialEntity also
                                // takes the row's quantity, name and unit, and leaves list so it
                                // survives pruning.
                                foreach (QuantityBaseEntity item in ra.GetEnumerator())
                                {
                                    if (item.Code.Equals(ra.Code))
                                    {
                                        continue;
                                    }
                                    else if (item.Code.Equals(strValue1))
                                    {

                                        if (!resCode.Contains(item.Code)) resCode.Add(item.Code);
                                        if (!resCode1.Contains(strValue1))
                                        {
                                            var matItem = item as MaterialEntity;
                                            if (matItem != null)
                                            {
                                                matItem.MatMarketPrice = CommonFunctions.ToDecimal(strValue8);
                                                if (!((matItem as DataTreeBase<QuantityBaseEntity>).Parent is MixtureRatioEntity))
                                                {
                                                    matItem.Formula = strValue4;
                                                    matItem.Amount = CommonFunctions.ToDecimal(strValue4);
                                                    matItem.Name = strValue2;
                                                    matItem.Unit = strValue3;
                                                    matItem.MatMarketPrice = CommonFunctions.ToDecimal(strValue8);
                                                    matItem.IsDivideUnit = false;
                                                    matItem.HasParentAmount = false;
                                                    list.Remove(matItem);
                                                }
                                            }
                                        }
                                        isExist = true;
                                        break;
                                    }
                                }
                                // A matched row needs no new entity.
                                if (isExist)
                                {
                                    continue;
                                }
                                // An unmatched code builds a new material. A code containing (甲)
                                // is stripped of it and marked 甲供; any other code is 乙供.
                                var res1 = new ResMaterialQuantityEntity();
                                res1.Code = strValue1;
                                res1.Name = strValue2;
                                res1.Unit = strValue3;
                                res1.Formula = strValue4;
                                res1.MarketPrice = CommonFunctions.ToDecimal(strValue8);
                                res1.UseParentAmount = false;
                                if (res1.Code.Contains("(甲)"))
                                {
                                    res1.Code = res1.Code.Replace("(甲)", "");
                                    res1.Provider = "甲供";
                                }
                                else
                                {
                                    res1.Provider = "乙供";
                                }
                                res1.BelongCatalog = strCatalogCur;
                                // Codes starting with C or c become extra children of the current
                                // ration. Any other code closes the ration context and is placed
                                // as a standalone material under the catalog or bill.
                                if (strValue1.ToUpper().StartsWith("C"))
                                {
                                    if (ra != null)
                                    {
                                        var mat = DataConvert.ChangeBillMaterial(res1, m_project, "", m_ucResourceSelect);
                                        if (mat != null)
                                        {
                                            mat.Formula = strValue4;
                                            mat.Amount = CommonFunctions.ToDecimal(strValue4);
                                            mat.IsDivideUnit = false;
                                            mat.HasParentAmount = false;
                                            mat.Parent = ra;
                                            ra.AddChild(mat);
                                            list.Remove(mat);
                                        }
                                    }
                                }
                                else
                                {
                                    // Once res is null, later material rows are no longer matched
                                    // against this ration.
                                    QuantityEditCommon.ClearMixture(res, resCode);
                                    resCode.Clear();
                                    resCode1.Clear();
                                    isBillOther = false;
                                    res = null;
                                    ra = null;
                                    foreach (var item in list)
                                    {
                                        (item.Parent as DataTreeBase<QuantityBaseEntity>).Children.Remove(item);
                                    }
                                    res1.UseParentAmount = false;
                                    var mat = DataConvert.ChangeBillMaterial(res1, m_project, "", m_ucResourceSelect);
                                    if (mat != null)
                                    {
                                        mat.IsDivideUnit = false;
                                        if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                                        {
                                            mat.Parent = curParent;
                                            curParent.AddChild(mat);
                                        }
                                        else if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL && bill != null)
                                        {
                                            mat.Parent = bill;
                                            bill.AddChild(mat);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a ration that has items, a material row becomes a
                                // standalone item, after the previous ration's unmatched children
                                // are pruned.
                                var res1 = new ResMaterialQuantityEntity();
                                res1.Code = strValue1;
                                res1.Name = strValue2;
                                res1.Unit = strValue3;
                                res1.Formula = strValue4;
                                res1.MarketPrice = CommonFunctions.ToDecimal(strValue8);
                                if (res1.Code.Contains("(甲)"))
                                {
                                    res1.Code = res1.Code.Replace("(甲)", "");
                                    res1.Provider = "甲供";
                                }
                                else
                                {
                                    res1.Provider = "乙供";
                                }
                                res1.BelongCatalog = strCatalogCur;
                                res1.UseParentAmount = false;
                                res = null;
                                ra = null;
                                foreach (var item in list)
                                {
                                    (item.Parent as DataTreeBase<QuantityBaseEntity>).Children.Remove(item);
                                }
                                var mat = DataConvert.ChangeBillMaterial(res1, m_project, "", m_ucResourceSelect);
                                if (mat != null)
                                {
                                    mat.IsDivideUnit = false;
                                    if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                                    {
                                        mat.Parent = curParent;
                                        curParent.AddChild(mat);
                                    }
                                    else if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL && bill != null)
                                    {
                                        mat.Parent = bill;
                                        bill.AddChild(mat);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 打开Excel导入模板
        /// </summary>
        private void OpenModelExcelFile()
        {
            // On Yes, the template is looked up in the export-template folder and passed to
            // Process.Start. A missing file only shows a message.
            if (MessageBoxExtend.Show("是否打开Excel模版？", "提示", false) == System.Windows.Forms.DialogResult.Yes)
            {
                string strModelFile = SystemPath.EDEExcelExportTemplatePath + "\\单位汇总表导入模板.xls";
                if (File.Exists(strModelFile))
                {
                    Process.Start(strModelFile);
                }
                else
                {
                    PopMessage.PopupMessage("<单位汇总表导入模板.xls>文件不存在！");
                }
            }
        }

        /// <summary>
        /// 获取定额名称(含调整系数)
        /// </summary>
        /// <param name="curRation"></param>
        /// <returns></returns>
        private string SetRationName(RationEntity curRation)
        {
            // Only rates other than 1 are listed, joined by commas inside one pair of parentheses.
            // For example, LaborRate 1.2, StuffRate 1 and MachineRate 0.9 turn Name into
            // Name(人*1.2,机*0.9). With all three rates at 1 the name is returned unchanged.
            string name = curRation.Name;
            string addInfo = "";
            if (curRation.LaborRate != 1)
            {
                addInfo = "(人*" + curRation.LaborRate.ToString();
            }
            if (curRation.StuffRate != 1)
            {
                addInfo += addInfo == "" ? "(材*" + curRation.StuffRate.ToString() : ",材*" + curRation.StuffRate.ToString();
            }
            if (curRation.MachineRate != 1)
            {
                addInfo += addInfo == "" ? "(机*" + curRation.MachineRate.ToString() : ",机*" + curRation.MachineRate.ToString();
            }
            if (addInfo != "")
            {
                addInfo += ")";
            }
            return name + addInfo;
        }

        /// <summary>
        /// 设置当前清单,定额的工程属性
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="project"></param>
        public void SetChildrenProject(QuantityBaseEntity qty, ProjectEntity project)
        {
            // Assigns project to every entity that qty's enumerator yields.
            foreach (QuantityBaseEntity item in qty.GetEnumerator())
            {
                item.Project = project;
            }
        }

        /// <summary>
        /// 根据编码查找子目
        /// </summary>
        /// <param name="strCode"></param>
        /// <returns></returns>
        public ResRationQuantityEntity FindRationEntityByCode(string strCode, bool NeedStep = true)
        {
            // The lookup result is cast with as, so a ration of another type reaches
            // RationEntityToQuantity as null. A failed conversion (suc false) returns null; a
            // successful one has UseParentAmount cleared. The import passes NeedStep false.
            ResRationEntity res = m_ucResourceSelect.GetRationByCode(strCode) as ResRationEntity;
            bool suc = true;
            ResRationQuantityEntity resQty = UI.Resource.TypicalCostLib.TypicalTransformQuantity.RationEntityToQuantity(res, ref suc, new UI.Resource.TypicalCostLib.RationQuery(m_ucResourceSelect), NeedStep);
            if (!suc) return null;
            resQty.UseParentAmount = false;
            return resQty;
        }

        /// <summary>
        /// 获取项目取费
        /// </summary>
        /// <returns></returns>
        public List<string> GetProjectPriceID()
        {
            return m_project.BaseInfo.PriceList;
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> GetParams()
        {
            // The dictionary has one entry: the project price list under the key ucMaterialLib.
            Dictionary<string, object> dictory = new Dictionary<string, object>();
            dictory["ucMaterialLib"] = GetProjectPriceID();
            return dictory;
        }

        /// <summary>
        /// 查找向上的 标记行
        /// </summary>
        /// <param name="c1Control"></param>
        /// <returns></returns>
        public QuantityBaseEntity FindPrevFlag(C1FlexGridExtend<QuantityBaseEntity> c1Control)
        {
            // Scans upward from the row above the current one to the first non-fixed row and
            // returns the first entity with Mark set. Rows whose UserData is not a
            // QuantityBaseEntity are skipped. Null means no marked row above, which also happens
            // when no row is current, since the loop then never runs.
            int curIndex = c1Control.Row;
            QuantityBaseEntity curQty = null;
            for (int i = curIndex - 1; i >= c1Control.Rows.Fixed; i--)
            {
                var item = c1Control.Rows[i].UserData as QuantityBaseEntity;
                if (item == null)
                {
                    continue;
                }
                if (item.Mark)
                {
                    curQty = item;
                    break;
                }
            }
            
            return curQty;
        }

        /// <summary>
        /// 查找向下的 标记行
        /// </summary>
        /// <param name="c1Control"></param>
        /// <returns></returns>
        public QuantityBaseEntity FindNextFlag(C1FlexGridExtend<QuantityBaseEntity> c1Control)
        {
            // Scans downward from the row below the current one to the last row, with the same
            // skipping, and returns null when no marked row follows.
            int curIndex = c1Control.Row;
            QuantityBaseEntity curQty = null;
            for (int i = curIndex + 1; i < c1Control.Rows.Count; i++)
            {
                var item = c1Control.Rows[i].UserData as QuantityBaseEntity;
                if (item == null)
                {
                    continue;
                }
                if (item.Mark)
                {
                    curQty = item;
                    break;
                }
            }

            return curQty;
        }


        /// <summary>
        /// 查找向上的 标记行
        /// </summary>
        /// <param name="curQty"></param>
        /// <returns></returns>
        public QuantityBaseEntity FindPrevFlag(QuantityBaseEntity curQty)
        {
            // Takes the last entry that GetFlagQuantity(curQty, true) returns; a null quantity or
            // a null or empty result gives null.
            if (curQty == null)
            {
                return null;
            }
            var list = GetFlagQuantity(curQty, true);
            if (list != null && list.Count > 0)
            {
                return list[list.Count - 1];
            }
            return null;
        }
    }
}
