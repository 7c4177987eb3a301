/*
 * Exports the equipment and material entries of a standard design library to Excel and imports
 * edited rows back to update those entries. On export, GetFilePath asks for a target file.
 * GetMaterialList then visits every COMNATION catalog child and fills one deduplicated row per
 * entry into the table built by InitDatatable, and ExcelUtil writes the sheets. On import,
 * GetNewInfoDic turns rows into a dictionary of replacement values, and RefreshQuantityMaterial
 * applies them to entries whose key matches. Both directions build the same key from provider,
 * kind (设备 or 材料), code, name, specification and unit, so the two sides must stay in step. The
 * static ExportFileName carries the last export path into the next save dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ResourceModel;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Model.CommonModel;
using ResCatalogType = Base.BaseData.DefineEnum.ResCatalogType;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 导入导出材料及设备信息类
    /// 负责从Excel文件中读取数据到内存，进而再导出到Excel文件中
    /// </summary>
    public class DataTransferTool
    {
        /// <summary>
        /// Holds the replacement values read from one Excel row; an empty string means keep the
        /// current text value and a price of 0 means keep the current price.
        /// </summary>
        public struct NewInfo
        {
            public string NewName;
            public string NewUnit;
            public string NewCode;
            public decimal NewPrice;
            public string NewSpecification;
        }
        /// <summary>
        /// 导出所有材料设备（分供应类型）到Excel文件
        /// </summary>
        /// <param name="manager"></param>
        /// <returns></returns>
        public static bool ExportAllMaterial(StandardDesignLibManager manager)
        {
            
            // GetFilePath returns "" when the save dialog is cancelled, so cancelling returns
            // false before any progress bar is shown.
            string path = GetFilePath(manager, "所有材料设备");
            if (path == "")
            {
                return false;
            }
            // The progress bar shown here is hidden only after the save; GetMaterialList moves it
            // forward for each component it visits.
            ProgressBarExtend.Show(true);
            ExcelFileInfo excelFileInfo = new ExcelFileInfo();
            excelFileInfo.filePath = path;
            ProgressBarExtend.UpdateStatus(100, 1, "开始导出所有材料设备", true);
            
            //导出甲供材料
            SheetInfo sheetInfo;
            // beginRow 1 is passed to ExcelUtil for this sheet; the single-sheet exports below
            // leave it at its default.
            sheetInfo = new SheetInfo();
            sheetInfo.beginRow = 1;
            sheetInfo.sheelName = "甲供材料设备（导入到工程请忽略后5列）";
            // Each provider gets its own sheet, filtered by the exact Provider string, so entries
            // with any other provider value appear on neither sheet.
            sheetInfo.source = GetMaterialList(manager, "甲供");
            excelFileInfo.SheetInfoList.Add(sheetInfo);
            //导出乙供材料
            sheetInfo = new SheetInfo();
            sheetInfo.beginRow = 1;
            sheetInfo.sheelName = "乙供材料设备（导入到工程请忽略后5列）";
            sheetInfo.source = GetMaterialList(manager, "乙供");
            excelFileInfo.SheetInfoList.Add(sheetInfo);

            // Only this export writes through a template under the application folder; the
            // single-sheet exports pass an empty template path.
            string excelTemplatePath = SystemPath.ApplicationPath + "\\模板库\\Excel导出模板\\配网\\组件库导出材料设备模板.xls";
            bool result = ExcelUtil.SaveDataTaleToExcel(excelFileInfo, excelTemplatePath);
            ProgressBarExtend.UpdateStatus(100, 100, "导出完成", true);
            ProgressBarExtend.Hide();
            // Stored so that the next GetFilePath call opens its dialog in this file's folder.
            ExportFileName = excelFileInfo.filePath;
            AskedSave(result, path);

            // The return value only means a target file was chosen; whether the write succeeded is
            // reported to the user by AskedSave.
            return true;
        }

        /// <summary>
        /// 导出组件库中全部的乙供材料到Excel文件中
        /// </summary>
        /// <param name="manager"></param>
        /// <returns></returns>
        public static bool ExportMaterialB(StandardDesignLibManager manager)
        {
            // Same flow as ExportAllMaterial, but with a single 乙供 sheet, no template and no
            // beginRow set.
            string path = GetFilePath(manager, "乙供材料设备");
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            ProgressBarExtend.Show(true);
            ExcelFileInfo excelFileInfo = new ExcelFileInfo();
            excelFileInfo.filePath = path;
            ProgressBarExtend.UpdateStatus(100, 1, "开始导出乙供材料设备", true);
            SheetInfo sheetInfo;
            
            sheetInfo = new SheetInfo();
            sheetInfo.sheelName = "乙供材料设备（导入到工程请忽略后5列）";
            sheetInfo.source = GetMaterialList(manager, "乙供");

            excelFileInfo.SheetInfoList.Add(sheetInfo);

            // An empty template path is passed here, unlike the two-sheet export.
            bool result = ExcelUtil.SaveDataTaleToExcel(excelFileInfo, "");
            ProgressBarExtend.UpdateStatus(100, 100, "导出完成", true);
            ProgressBarExtend.Hide();
            ExportFileName = excelFileInfo.filePath;
            AskedSave(result, path);

            return true;
        }

        /// <summary>
        /// 导出组件库中的全部甲供材料设备数据到Excel文本文档中
        /// </summary>
        /// <param name="manager"></param>
        /// <returns></returns>
        public static bool ExportMaterialA(StandardDesignLibManager manager)
        {
            // Same flow as ExportMaterialB, with the provider filter set to 甲供.
            string path = GetFilePath(manager, "甲供材料设备");
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            ProgressBarExtend.Show(true);
            ExcelFileInfo excelFileInfo = new ExcelFileInfo();
            excelFileInfo.filePath = path;
            ProgressBarExtend.UpdateStatus(100, 1, "开始导出甲供材料设备", true);
            SheetInfo sheetInfo;

            sheetInfo = new SheetInfo();
            sheetInfo.sheelName = "甲供材料设备（导入到工程请忽略后5列）";
            sheetInfo.source = GetMaterialList(manager, "甲供");

            excelFileInfo.SheetInfoList.Add(sheetInfo);

            bool result = ExcelUtil.SaveDataTaleToExcel(excelFileInfo, "");
            ProgressBarExtend.UpdateStatus(100, 100, "导出完成", true);
            ProgressBarExtend.Hide();
            ExportFileName = excelFileInfo.filePath;

            AskedSave(result, path);

            return true;
        }

        /// <summary>
        /// 从Excel文件中导入所有材料设备信息至组件库中
        /// </summary>
        /// <param name="manager"></param>
        /// <returns></returns>
        public static bool ImportAllMaterial(StandardDesignLibManager manager)
        {
            // GetOpenFilePath returns "" both when the dialog is cancelled and when the user
            // declines the import confirmation.
            string excelFilePath = GetOpenFilePath();
            if (excelFilePath == "")
            {
                //没有要打开的Excel文件
                return false;
            }
            
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 1, "开始打开Excel文件", true);
            ExcelFileImportInfo fileInfo = new ExcelFileImportInfo();
            fileInfo.filePath = excelFilePath;

            // ExcelUtil reads every worksheet into SheetInfo tables; GetNewInfoDic later reads
            // them by the column names from InitDatatable, so the imported file must keep those
            // headers.
            ExcelFileInfo excelFileInfo = ExcelUtil.GetDataFromWorkSheet(fileInfo);
            ProgressBarExtend.UpdateStatus(100, 5, "开始处理Excel文件", true);
            // The library entries are changed in memory here; nothing is written to disk unless
            // the user agrees to the save prompt below.
            RefreshMaterial(manager, excelFileInfo);
            ProgressBarExtend.UpdateStatus(100, 100, "导入完成", true);
            ProgressBarExtend.Hide();

            //是否要保存组件库

            if (MessageBoxExtend.Show("更新材料设备信息已经完成，是否要保存组件库数据？", "更新完成", false) == DialogResult.Yes)
            {
                // Saves over the library's own FilePath. Any exception only shows a message, and
                // the method still returns true.
                try
                {
                    manager.Save(manager.FilePath);
                }
                catch
                {
                    PopMessage.PopupMessage("保存文件失败");
                }
            }
            return true;
        }

        /// <summary>
        /// 刷新组件库中的材料及设备信息
        /// </summary>
        /// <param name="excelFileInfo"></param>
        private static void RefreshMaterial(StandardDesignLibManager manager, ExcelFileInfo excelFileInfo)
        {
            // The dictionary is built once and shared by every component, so one Excel row updates
            // every matching entry across the whole library.
            Dictionary<string, NewInfo> NewInfoDic = GetNewInfoDic(excelFileInfo);

            //取得组件库中设备本身的entity
            IEnumerable<ResStandardDesignEntity> tsdEntity =
              manager.CatalogRoot.GetChildrenEnumerator().Where(p => p.TypeID == ResCatalogType.COMNATION).Select(p => p as ResStandardDesignEntity);
            // The query takes only catalog children whose TypeID is COMNATION, cast with as; i
            // counts the components visited so progress can be reported.
            int i = 0;
            int nCount = tsdEntity.Count ();
            foreach (ResStandardDesignEntity designEntity in tsdEntity)
            {
                i = i + 1;
                // Percent done uses integer division: with 3 components the bar reads 33, 66, then
                // 100. When there are no components the loop never runs, so nCount is never used
                // as a divisor.
                ProgressBarExtend.UpdateStatus(100, i * 100 / nCount, "正在更新数据", true);
                RefreshQuantityMaterial(designEntity.QuantityRoot, NewInfoDic);
            }
        }

        /// <summary>
        /// 刷新组件库中组件子树下面所有的材料设备信息
        /// </summary>
        /// <param name="root"></param>
        /// <param name="NewInfoDictionary"></param>
        private static void RefreshQuantityMaterial(ResQuantityBaseEntity root, Dictionary<string, NewInfo> NewInfoDictionary)
        {
            // With no usable rows there is nothing to match, so the walk over the children is
            // skipped.
            if (NewInfoDictionary.Count == 0)
            {
                return;
            }
            string key;
            foreach (ResQuantityBaseEntity quantityEntity in root.GetChildrenEnumerator())
            {
                if (quantityEntity.GetQuantityType() == QuantityType.EQUIPMENT)
                {
                    #region 设备材料刷新
                    ResEquipmentQuantityEntity resourceEntity = quantityEntity as ResEquipmentQuantityEntity;
                    // The key must match GetNewInfoDic: there 供应类型 already holds Provider plus 设备,
                    // as written by FillEquipmentToDatatable. Changing any part of the key here or
                    // there breaks matching.
                    key = resourceEntity.Provider + "设备" + resourceEntity.Code + resourceEntity.Name + resourceEntity.Specification + resourceEntity.Unit;
                    if (NewInfoDictionary.ContainsKey(key))
                    {
                        NewInfo newEntity = NewInfoDictionary[key];
                        // Each field is replaced only when the row gave a non-empty value, so a
                        // row can change just one attribute.
                        if (newEntity.NewCode != "")
                        {
                            resourceEntity.Code = newEntity.NewCode;
                        }
                        if (newEntity.NewName != "")
                        {
                            resourceEntity.Name = newEntity.NewName;
                        }
                        if (newEntity.NewSpecification != "")
                        {
                            resourceEntity.Specification = newEntity.NewSpecification;
                        }
                        if (newEntity.NewUnit != "")
                        {
                            // Only a change between m and km (or 米 and 千米) rescales; m and km are
                            // compared ignoring case. Example: an entry of 5 per m with formula x,
                            // given new unit km and no new price, becomes formula (x)/1000 and
                            // price 5000. The reverse change multiplies the formula by 1000 and
                            // divides the price by 1000.
                            if ((0 == string.Compare(resourceEntity.Unit, "m", true)) || (0 == string.Compare(resourceEntity.Unit, "米")))
                            {
                                if ((0 == string.Compare(newEntity.NewUnit, "km", true)) || (0 == string.Compare(newEntity.NewUnit, "千米")))
                                {
                                    // The formula is rebuilt from FormulaForEdit, so the quantity
                                    // stays the same physical amount in the new unit.
                                    resourceEntity.Formula = "(" + resourceEntity.FormulaForEdit + ")/1000";
                                    if (newEntity.NewPrice == 0)
                                    {
                                        resourceEntity.EquipmentMarketPrice = resourceEntity.EquipmentMarketPrice * 1000;
                                    }
                                }
                            }
                            else if ((0 == string.Compare(resourceEntity.Unit, "km", true)) || (0 == string.Compare(resourceEntity.Unit, "千米")))
                            {
                                // This is the km to m direction, the mirror of the branch above.
                                if ((0 == string.Compare(newEntity.NewUnit, "m", true)) || (0 == string.Compare(newEntity.NewUnit, "米")))
                                {
                                    resourceEntity.Formula = "(" + resourceEntity.FormulaForEdit + ")*1000";
                                    if (newEntity.NewPrice == 0)
                                    {
                                        resourceEntity.EquipmentMarketPrice = resourceEntity.EquipmentMarketPrice / 1000;
                                    }
                                }
                            }
                            // The unit is changed after the conversion checks, because they
                            // compare against the old unit.
                            resourceEntity.Unit = newEntity.NewUnit;
                        }
                        // A non-zero new price is applied last and replaces any price scaled
                        // above, so a given price is taken as already in the new unit.
                        if (newEntity.NewPrice != 0)
                        {
                            resourceEntity.EquipmentMarketPrice = newEntity.NewPrice;
                        }
                    }
                    #endregion
                }
                else if (quantityEntity.GetQuantityType() == QuantityType.MATERIAL)
                {
                    #region 材料刷新
                    // The material branch repeats the equipment logic but keys on 材料 and updates
                    // MarketPrice instead of EquipmentMarketPrice.
                    ResMaterialQuantityEntity resourceEntity = (quantityEntity as ResMaterialQuantityEntity);
                    key = resourceEntity.Provider + "材料" +  resourceEntity.Code + resourceEntity.Name + resourceEntity.Specification + resourceEntity.Unit;
                    if (NewInfoDictionary.ContainsKey(key))
                    {
                        NewInfo newEntity = NewInfoDictionary[key];
                        if (newEntity.NewCode != "")
                        {
                            resourceEntity.Code = newEntity.NewCode;
                        }
                        if (newEntity.NewName != "")
                        {
                            resourceEntity.Name = newEntity.NewName;
                        }
                        if (newEntity.NewSpecification != "")
                        {
                            resourceEntity.Specification = newEntity.NewSpecification;
                        }
                        if (newEntity.NewUnit != "")
                        {
                            // Same m and km rescaling as for equipment, applied to the material
                            // formula and MarketPrice.
                            if ((0 == string.Compare(resourceEntity.Unit, "m", true)) || (0 == string.Compare(resourceEntity.Unit, "米")))
                            {
                                if ((0 == string.Compare(newEntity.NewUnit, "km", true)) || (0 == string.Compare(newEntity.NewUnit, "千米")))
                                {
                                    resourceEntity.Formula = "(" + resourceEntity.FormulaForEdit + ")/1000";
                                    if (newEntity.NewPrice == 0)
                                    {
                                        resourceEntity.MarketPrice = resourceEntity.MarketPrice * 1000;
                                    }
                                }
                            }
                            else if ((0 == string.Compare(resourceEntity.Unit, "km", true)) || (0 == string.Compare(resourceEntity.Unit, "千米")))
                            {
                                if ((0 == string.Compare(newEntity.NewUnit, "m", true)) || (0 == string.Compare(newEntity.NewUnit, "米")))
                                {
                                    resourceEntity.Formula = "(" + resourceEntity.FormulaForEdit + ")*1000";
                                    if (newEntity.NewPrice == 0)
                                    {
                                        resourceEntity.MarketPrice = resourceEntity.MarketPrice / 1000;
                                    }
                                }
                            }
                            resourceEntity.Unit = newEntity.NewUnit;
                        }
                        if (newEntity.NewPrice != 0)
                        {
                            resourceEntity.MarketPrice = newEntity.NewPrice;
                        }
                    }
                    #endregion 
                }
            }
        }

        /// <summary>
        /// 从返回的Excel数据集中获取到新信息的字典
        /// </summary>
        /// <param name="excelFileInfo"></param>
        /// <returns></returns>
        private static Dictionary<string, NewInfo> GetNewInfoDic(ExcelFileInfo excelFileInfo)
        {
            //初始化结果
            Dictionary<string, NewInfo> results = new Dictionary<string, NewInfo>();
            // Rows from all sheets go into one dictionary, so a workbook may hold any mix of 甲供
            // and 乙供 sheets.
            foreach (SheetInfo sheetInfo in excelFileInfo.SheetInfoList)
            {
                foreach (DataRow dataRow in sheetInfo.source.Rows)
                {
                    // Only rows that pass this check on the five new-value columns produce an
                    // entry.
                    if (dataRow["新编号"] != "" || dataRow["新名称"] != "" || dataRow["新规格"] != "" || dataRow["新单位"] != "" || dataRow["新价格"] != "")
                    {
                        // The key is built from the original columns, not the new ones, so it
                        // identifies the entry as it was exported. Example: provider 甲供,
                        // equipment, code A1, name X, empty spec, unit m gives 甲供设备A1Xm.
                        string key = dataRow["供应类型"].ToString() + dataRow["编码"].ToString() + dataRow["名称"].ToString() + dataRow["补充规格"].ToString() + dataRow["单位"].ToString();
                        NewInfo newInfo;
                        newInfo.NewCode = dataRow["新编号"].ToString().Trim();
                        newInfo.NewName = dataRow["新名称"].ToString().Trim();
                        newInfo.NewSpecification = dataRow["新规格"].ToString().Trim();
                        newInfo.NewUnit = dataRow["新单位"].ToString().Trim();
                        // The price text is parsed with ToDecimal; RefreshQuantityMaterial treats
                        // 0 as no new price.
                        newInfo.NewPrice = dataRow["新价格"].ToString().Trim().ToDecimal();
                        // The indexer assignment means a later row with the same key replaces an
                        // earlier one instead of throwing.
                        results[key] = newInfo;
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// 导出完成后询问是否打开导出的文件
        /// </summary>
        /// <param name="result"></param>
        private static void AskedSave(bool result,string path)
        {
            // result comes from ExcelUtil.SaveDataTaleToExcel; the user is only offered to open
            // the file when the write reported success.
            if (result)
            {
                if (MessageBoxExtend.Show("导出已经完成，是否要打开导出的文件？", "导出完成", false) == DialogResult.Yes)
                {
                    
                    try
                    {
                        // Opens the file with whatever program the system associates with it; any
                        // failure is caught and shown as a message.
                        System.Diagnostics.Process.Start(path);
                    }
                    catch
                    {
                        PopMessage.PopupMessage("打开文件失败，请确认系统已经正确安装了OFFICE EXCEL软件。");
                    }
                }
            }
            else
            {
                // A failed write to an existing path is reported as a probable lock by an open
                // file; a failure with no file at the path is not reported.
                if (System.IO.File.Exists(path))
                {
                    PopMessage.PopupMessage("替换失败，请确认该文件是否已经打开！");
                }
            }
        }

        /// <summary>
        /// 初始化数据表用于存放Excel文件信息
        /// </summary>
        /// <returns></returns>
        private static DataTable InitDatatable()
        {
            // These column names are the contract with GetNewInfoDic and with the Excel sheets, so
            // renaming one breaks import. Columns the fill methods leave unset stay DBNull.
            DataTable newTable = new DataTable()
                {
                    Columns = {{"编码", typeof (string) }, 
                        {"名称", typeof(string)}, 
                        {"补充规格", typeof(string)}, 
                        {"单位", typeof(string)}, 
                        {"单价", typeof(decimal)}, 
                        {"供应类型", typeof(string)}, 
                        {"备注", typeof(string)},
                        {"损耗率", typeof(decimal)},
                        {"运输类型", typeof(string)},
                        {"单重(kg)", typeof(decimal)},
                        {"是否计算配送费", typeof(string)},
                        {"是否计算采保费", typeof(string)},
                        {"运杂费率", typeof(decimal)},
                        {"新编号", typeof(string)},
                        {"新名称", typeof(string)},
                        {"新规格", typeof(string)},
                        {"新单位", typeof(string)},
                        {"新价格",typeof(decimal)},
                        {"在材料库中存在", typeof(string)}}
                }; //用以转换的物资表
            return newTable;
        }

        /// <summary>
        /// 取得设备及材料信息数据表
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="Provider"></param>
        /// <returns></returns>
        private static DataTable GetMaterialList(StandardDesignLibManager manager, string Provider = "")
        { 
            // MaterialList is shared across all components so that an entry used in several
            // components is exported only once.
            DataTable newTable = InitDatatable();
            HashSet<string> MaterialList = new HashSet<string>();
           

            //取得组件库中设备本身的entity
            IEnumerable<ResStandardDesignEntity> tsdEntity =
              manager.CatalogRoot.GetChildrenEnumerator().Where(p => p.TypeID == ResCatalogType.COMNATION).Select(p => p as ResStandardDesignEntity);
            // Progress is counted per component visited, in the same way as in RefreshMaterial.
            int i = 0;
            int nCount = tsdEntity.Count();
            foreach (ResStandardDesignEntity designEntity in tsdEntity)
            {
                i = i + 1;
                ProgressBarExtend.UpdateStatus(100, i * 100 / nCount, "正在导出数据", true);
                // The same table and set are passed for every component, so rows accumulate in
                // visiting order.
                GetChildrenMaterialList(designEntity.QuantityRoot, newTable, MaterialList,Provider);
            }
            return newTable;
        }

        /// <summary>
        /// 获取组件库一个组件下的所有材料及设备信息
        /// </summary>
        /// <param name="root"></param>
        /// <param name="dataTable"></param>
        private static void GetChildrenMaterialList(ResQuantityBaseEntity root,DataTable dataTable, HashSet<string> MaterialList, string Provider = "")
        {
            // IsAll is true when a provider is given; then only entries whose Provider equals it
            // exactly are added. An empty Provider adds every entry.
            bool IsAll = (Provider != "");
            string key = "";
            foreach (ResQuantityBaseEntity quantityEntity in root.GetChildrenEnumerator())
            {
                if (quantityEntity.GetQuantityType() == QuantityType.EQUIPMENT)
                {
                    #region 设备
                    ResEquipmentQuantityEntity resourceEntity = quantityEntity as ResEquipmentQuantityEntity;
                    if (IsAll)
                    {
                        if (resourceEntity.Provider == Provider)
                        {
                            // The key has the same layout as the import key, so one exported row
                            // maps back to exactly this group of entries.
                            key = resourceEntity.Provider + "设备" + resourceEntity.Code + resourceEntity.Name + resourceEntity.Specification + resourceEntity.Unit;
                            // The first entry found for a key supplies the row's price and other
                            // values; later duplicates are skipped even if their prices differ.
                            if (!MaterialList.Contains(key))
                            {
                                FillEquipmentToDatatable(dataTable, resourceEntity);
                                MaterialList.Add(key);
                            }
                        }                 
                    }
                    else
                    {
                        key = resourceEntity.Provider + "设备" + resourceEntity.Code + resourceEntity.Name + resourceEntity.Specification + resourceEntity.Unit;
                        if (!MaterialList.Contains(key))
                        {
                            FillEquipmentToDatatable(dataTable, resourceEntity);
                            MaterialList.Add(key);
                        }
                    }
                    #endregion
                }
                else if (quantityEntity.GetQuantityType() == QuantityType.MATERIAL)
                {
                    #region 材料
                    ResMaterialQuantityEntity resourceEntity = (quantityEntity as ResMaterialQuantityEntity);
                    if (IsAll)
                    {
                        if (resourceEntity.Provider == Provider)
                        {
                            key = resourceEntity.Provider + "材料" + resourceEntity.Code + resourceEntity.Name + resourceEntity.Specification + resourceEntity.Unit;
                            if (!MaterialList.Contains(key))
                            {
                                FillMaterialToDatatable(dataTable, resourceEntity);
                                MaterialList.Add(key);
                            }
                        }  
                    }
                    else
                    {
                        key = resourceEntity.Provider + "材料" + resourceEntity.Code + resourceEntity.Name + resourceEntity.Specification + resourceEntity.Unit;
                        if (!MaterialList.Contains(key))
                        {
                            FillMaterialToDatatable(dataTable, resourceEntity);
                            MaterialList.Add(key);
                        }
                    }
                    #endregion 
                }
            }
        }

        /// <summary>
        /// 往数据表插入一行设备信息
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="equipment"></param>
        private static void FillEquipmentToDatatable(DataTable dataTable, ResEquipmentQuantityEntity equipment)
        {
            // Equipment rows leave 损耗率, 单重(kg) and 新价格 unset, so they stay DBNull. 供应类型 gets 设备
            // appended so that import can rebuild the key.
            DataRow newRow = dataTable.NewRow();
            newRow["编码"] = equipment.Code;
            newRow["名称"] = equipment.Name;
            newRow["补充规格"] = equipment.Specification;
            newRow["单位"] = equipment.Unit;
            newRow["单价"] = equipment.EquipmentMarketPrice;
            newRow["供应类型"] = equipment.Provider + "设备";
            newRow["备注"] = "";
            newRow["运输类型"] = "";
            newRow["是否计算配送费"] = "";
            newRow["是否计算采保费"] = "";
            // Only equipment writes 运杂费率; material rows leave it empty.
            newRow["运杂费率"] = equipment.EquipmentTransportMixRate;
            newRow["新编号"] = "";
            newRow["新名称"] = "";
            newRow["新规格"] = "";
            newRow["新单位"] = "";
            newRow["在材料库中存在"] = "";
            dataTable.Rows.Add(newRow);
        }

        /// <summary>
        /// 往数据表插入一行材料信息
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="material"></param>
        private static void FillMaterialToDatatable(DataTable dataTable, ResMaterialQuantityEntity material)
        {
            // Material rows fill the weight, loss rate and transport columns that equipment rows
            // leave empty, and append 材料 to 供应类型 for the key.
            DataRow newRow = dataTable.NewRow();
            newRow["编码"] = material.Code;
            newRow["名称"] = material.Name;
            newRow["补充规格"] = material.Specification;
            newRow["单位"] = material.Unit;
            newRow["单价"] = material.MarketPrice;
            newRow["供应类型"] = material.Provider + "材料";
            newRow["备注"] = "";
            newRow["损耗率"] = material.UllageRate;
            newRow["运输类型"] = material.TransportType;
            newRow["单重(kg)"] = material.Weight;
            // The two booleans are written as 是 or 否 text to fit the string-typed columns.
            newRow["是否计算配送费"] = material.IsTranPort ? "是" : "否";
            newRow["是否计算采保费"] = material.IsCalculateCustodyFee ? "是" : "否";
            newRow["新编号"] = "";
            newRow["新名称"] = "";
            newRow["新规格"] = "";
            newRow["新单位"] = "";
            newRow["在材料库中存在"] = "";
            dataTable.Rows.Add(newRow);
        }

        /// <summary>
        /// 取得要打开的Excel文件完整路径信息
        /// </summary>
        /// <returns></returns>
        private static string GetOpenFilePath()
        {
            // The dialog opens in the application folder and is limited to the Excel filter from
            // SystemPath.
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Title = "导入组件库材料设备物质信息";
            openFileDialog.InitialDirectory = SystemPath.ApplicationPath;

            openFileDialog.Filter = "Excel文档(" + SystemPath.EXCEL_FILE_FILTER + ")|" + SystemPath.EXCEL_FILE_FILTER;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FilterIndex = 1;
            string filePath = string.Empty;
            // Cancelling returns "", which the caller treats as nothing to import.
            if (!(DialogResult.OK == openFileDialog.ShowDialog()))
                //未选中文件
                return "";
            filePath = openFileDialog.FileName;
            // A second confirmation; declining also returns "", so the caller cannot tell it apart
            // from cancelling the dialog.
            if (!(DialogResult.Yes == MessageBoxExtend.Show("确定将数据导入到组件中？", "提示", false)))
            { return ""; }
            return filePath;
        }
        /// <summary>
        /// Shared by all export methods for the lifetime of the process; it starts empty, so the
        /// first save dialog uses its default folder.
        /// </summary>
        private static string ExportFileName = "";

        /// <summary>
        /// 取得导出文件名
        /// </summary>
        /// <returns></returns>
        private static string GetFilePath(StandardDesignLibManager manager, string title = "设备材料列表")
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Title = "导出设备材料";
            saveFileDialog.Filter = "Excel文档(" + SystemPath.EXCEL_FILE_FILTER + ")|" + SystemPath.EXCEL_FILE_FILTER;

            saveFileDialog.FilterIndex = 1;
            // Once any export has set ExportFileName, later save dialogs start in that export's
            // folder.
            if (ExportFileName != "")
            {
                saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(ExportFileName);
            }
            // The proposed name combines the library name and the title passed in, for example
            // LibName_甲供材料设备 plus the Excel extension.
            saveFileDialog.FileName = manager.LibName + "_" + title + SystemPath.EXCEL_FILE_TYPE;
            saveFileDialog.RestoreDirectory = true;
            if (System.Windows.Forms.DialogResult.OK == saveFileDialog.ShowDialog())
            {
                return saveFileDialog.FileName;

            }
            // Cancelling the dialog yields "", which every export method checks before doing any
            // work.
            return "";
        }

    }
}
