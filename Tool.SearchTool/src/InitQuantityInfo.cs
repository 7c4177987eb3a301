/*
 * Opens project files, maps display text to project and quantity types, and fills C1FlexGrid rows
 * with the quantities a search returns. An instance holds one project in ActiveProject, set by the
 * constructor or SetProject. That project decides whether market-price columns are editable,
 * whether catalog names appear, and how many decimals a bill's unit price keeps. LoadCombinDetail
 * and LoadSearchDetail bind a result tree to an extended grid using a column list built here.
 * CombinUpdateValue or CombinUpdateSearchDetailValue then write one row's cells by the column
 * names those lists define, and on success each ends by setting an icon in the Name column.
 * SetHeadCheckState keeps the header check box in column 1 in step with the row check boxes.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.CustomControls;
using Model.ProjectModel;

namespace Tool.SearchTool
{
   /// <summary>
   /// Keeps no state besides ActiveProject, and the column lists are rebuilt on every load, so a
   /// change of project takes effect on the next LoadCombinDetail or LoadSearchDetail call.
   /// </summary>
   public class InitQuantityInfo
    {
       /// <summary>
       /// May stay null, and every read of it in this class checks for null first; without a
       /// project the market-price columns become read-only, catalog names from the ration,
       /// material and equipment branches are not shown, and bill unit prices round to zero
       /// decimals.
       /// </summary>
       public Model.ProjectModel.ProjectEntity ActiveProject = null;

       public InitQuantityInfo(Model.ProjectModel.ProjectEntity project)
       {
           // Stores the reference as given, null included; SetProject replaces it later without
           // touching grids that were already loaded.
           this.ActiveProject = project;
       }

        /// <summary>
        /// 设置项目对象
        /// </summary>
        /// <param name="project"></param>
        public void SetProject(Model.ProjectModel.ProjectEntity project) 
        {
            this.ActiveProject = project;
        }


        /// <summary>
        /// 用filePath打开一个iBill文件，返回已经打开的项目对象
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public Model.ProjectModel.ProjectEntity OpenProject(string filePath)
        {
            // When the manager already knows a project for this path, that instance is returned
            // and nothing is read from disk; FindProject is called once to test and again to fetch
            // the result.
            if (null != UI.ProjectManager.ProjectEntityManager.FindProject(filePath))
            {
                return UI.ProjectManager.ProjectEntityManager.FindProject(filePath);
            }
            // The new project's stored path is normalised by FormatPath, while the three loaders
            // below receive the raw filePath.
            Model.ProjectModel.ProjectEntity project = new Model.ProjectModel.ProjectEntity(null);
            project.BaseInfo.FilePath = Base.BaseSetting.CommonFunctions.FormatPath(filePath);
            // Base info is loaded first, then the combination quantity table, then the quantity
            // table, all into the same new project object that is returned.
            UI.ProjectManager.ProjectEntityManager.LoadBaseInfo(project, filePath, false);
            UI.ProjectManager.ProjectEntityManager.LoadCombinationQuantityTable(project, filePath);
            UI.ProjectManager.ProjectEntityManager.LoadQuantityTable(project, filePath);
            return project;
        }


        /// <summary>
        /// 保存项目
        /// </summary>
        public void SaveProject(Model.ProjectModel.ProjectEntity project, string fileName)
        {
            // Only the quantity table is written, to fileName with the flag true; this method
            // saves no other part of the project.
            UI.ProjectManager.ProjectEntityManager.SaveQuantityTable(project, fileName, true);
        }


        /// <summary>
        /// 得到项目类型
        /// </summary>
        /// <param name="cb"></param>
        /// <returns></returns>
        public string GetProjectType(ComboBox cb)
        {
            // Starts as an empty string, which is also what any combo text other than the two
            // listed entries produces, including an empty combo box.
            string type = "";
            switch (cb.Text)
            {
                // The combo text must match these captions exactly; each maps to a file-type
                // constant from SystemPath.
                case "配网清单计价":
                    type = Base.BaseSetting.SystemPath.DISTRIBUTION_BILL_FILE_TYPE;
                    break;
                case "配网定额计价":
                    type = Base.BaseSetting.SystemPath.DISTRIBUTION_RATION_FILE_TYPE;
                    break;
                default:
                    type = "";
                    break;
            }

            return type;
        }


        /// <summary>
        /// 获取该文件夹下的所有iBill文件
        /// </summary>
        /// <param name="folderPath"></param>
        public void FindProjectFiles(List<string> projectFileList, string folderPath, string filter)
        {
            try
            {
                // Appends to the caller's list without clearing it, so repeated calls with the
                // same list collect duplicates.
                System.IO.DirectoryInfo folder = new System.IO.DirectoryInfo(folderPath);

                // Searches the folder and every subfolder for names matching "*" followed by
                // filter.
                System.IO.FileInfo[] files = folder.GetFiles("*" + filter, System.IO.SearchOption.AllDirectories);
                foreach (System.IO.FileInfo fileTemp in files)
                {
                    // The Windows search pattern can also match extensions that only begin with
                    // filter, so this case-sensitive EndsWith check keeps only files whose
                    // extension ends with it; for example, with filter ".ibl", a file ending in
                    // ".ibll" is dropped.
                    if (fileTemp.Extension.EndsWith(filter))
                    {
                        projectFileList.Add(fileTemp.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing folder or denied access, is logged and swallowed;
                // if GetFiles itself throws, the list is left as it was.
                Base.BaseSetting.PopMessage.WriteLog(ex);
            }
        }


        /// <summary>
        /// Maps a caption to a quantity type by exact string comparison; "组件" yields COMBINATION,
        /// and any other unmatched text, null included, yields UNKNOW_TYPE.
        /// </summary>
        public DefineEnum.QuantityType GetQuantityType(string text)
        {
            if (text == "组件")
            {
                return DefineEnum.QuantityType.COMBINATION;
            }
            else if (text == "清单")
            {
                return DefineEnum.QuantityType.BILL;
            }
            else if (text == "定额")
            {
                return DefineEnum.QuantityType.RATION;
            }
            else if (text == "材料")
            {
                return DefineEnum.QuantityType.MATERIAL;
            }
            else if (text == "设备")
            {
                return DefineEnum.QuantityType.EQUIPMENT;
            }
            else if (text == "独立费")
            {
                return DefineEnum.QuantityType.SINGLEFEE;
            }
            else if (text == "配合比")
            {
                return DefineEnum.QuantityType.MIXTURERATIO;
            }
            else
            {
                return DefineEnum.QuantityType.UNKNOW_TYPE;
            }
        }


        /// <summary>
        /// 初始化列
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitSearchQuantityColumn()
        {
            // Builds the two columns that CombinUpdateSearchDetailValue fills; their Name values
            // must match the keys that method writes.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn columnDefine = null;


            columnDefine = new DefineColumn();
            columnDefine.Caption = "项目编码";
            columnDefine.Name = "Code";
            columnDefine.Width = 80;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "项目名称";
            columnDefine.Name = "Name";
            columnDefine.Width = 100;
            columnList.Add(columnDefine);

            return columnList;
        }


        /// <summary>
        /// 初始化列
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitialCombinColumn()
        {
            // Builds the 28 columns that CombinUpdateValue writes by name; renaming one here
            // without changing that method leaves the cell unmatched.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn columnDefine = null;


            columnDefine = new DefineColumn();
            columnDefine.Caption = "供给方";
            columnDefine.Name = "Provider";
            columnDefine.Width = 60;
            columnList.Add(columnDefine);

            columnDefine = new DefineColumn();
            columnDefine.Caption = "调增";
            columnDefine.Name = "IsAdd";
            columnDefine.DataType = typeof(bool);
            columnDefine.Width = 40;
            columnList.Add(columnDefine);

            columnDefine = new DefineColumn();
            // No width is set here, so this column and the other width-less ones use
            // DefineColumn's default.
            columnDefine.Caption = "项目编码";
            columnDefine.Name = "Code";
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "标记";
            columnDefine.Name = "RationTag";
            columnDefine.Width = 40;
            columnList.Add(columnDefine);

            columnDefine = new DefineColumn();
            columnDefine.Caption = "项目名称";
            columnDefine.Name = "Name";
            columnDefine.Width = 200;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "规格及型号";
            columnDefine.Name = "Specification";
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "单位";
            columnDefine.Name = "Unit";
            columnDefine.Width = 50;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "工程量公式";
            columnDefine.Name = "Formula";
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "数量";
            columnDefine.Name = "Amount";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 60;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "项目划分";
            columnDefine.Name = "CatalogName";
            columnDefine.ComboListValue = "...";
            columnDefine.Width = 150;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "合价";
            columnDefine.Name = "TotalMarketPrice";
            columnDefine.DataType = typeof(decimal?);
            columnList.Add(columnDefine);


            // UnitPrice and TotalPrice are grouped under the parent caption 概预算 and are read-only;
            // TotalPrice shares the caption 合价 with TotalMarketPrice, and only the parent group
            // tells them apart.
            columnDefine = new DefineColumn();
            columnDefine.Caption = "综合单价";
            columnDefine.Name = "UnitPrice";
            columnDefine.ParentName = "概预算";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Visable = true;
            columnDefine.Editable = false;
            columnDefine.Width = 80;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "合价";
            columnDefine.Name = "TotalPrice";
            columnDefine.ParentName = "概预算";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Visable = true;
            columnDefine.Editable = false;
            columnDefine.Width = 80;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "市场价";
            columnDefine.Name = "EquMarketPrice";
            columnDefine.ParentName = "设备";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            // Editable only when a project is set and it is not a settlement; the same rule
            // applies to MatMarketPrice below, while other columns keep DefineColumn's default
            // editability.
            columnDefine.Editable = ActiveProject != null && !ActiveProject.BaseInfo.IsSettlement;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "运杂费(%)";
            columnDefine.Name = "EquipmentTransportMixRate";
            columnDefine.ParentName = "设备";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "市场价";
            columnDefine.Name = "MatMarketPrice";
            columnDefine.ParentName = "主要材料";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            // Evaluated when the list is built, so the flag reflects ActiveProject at load time,
            // not later changes.
            columnDefine.Editable = ActiveProject != null && !ActiveProject.BaseInfo.IsSettlement;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "单重(kg)";
            columnDefine.Name = "Weight";
            columnDefine.ParentName = "主要材料";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "运输类型";
            columnDefine.Name = "TransportType";
            columnDefine.ParentName = "主要材料";
            columnDefine.Width = 80;
            columnList.Add(columnDefine);

            columnDefine = new DefineColumn();
            columnDefine.Caption = "损耗(%)";
            columnDefine.Name = "UllageRate";
            columnDefine.ParentName = "主要材料";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);

            columnDefine = new DefineColumn();
            columnDefine.Caption = "包装系数";
            columnDefine.Name = "PackRate";
            columnDefine.ParentName = "主要材料";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);

            columnDefine = new DefineColumn();
            columnDefine.Caption = "配送费";
            columnDefine.Name = "IsTranPort";
            columnDefine.ParentName = "主要材料";
            columnDefine.DataType = typeof(bool);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);

            columnDefine = new DefineColumn();
            columnDefine.Caption = "采保费";
            columnDefine.Name = "IsCalculateCustodyFee";
            columnDefine.ParentName = "主要材料";
            columnDefine.DataType = typeof(bool);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);

            columnDefine = new DefineColumn();
            columnDefine.Caption = "计税";
            columnDefine.Name = "IsTax";
            columnDefine.ParentName = "主要材料";
            columnDefine.Width = 80;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "图号";
            columnDefine.Name = "PictureID";
            columnDefine.ParentName = "主要材料";
            columnDefine.Width = 100;
            columnList.Add(columnDefine);

            // The four 定额费 columns also receive a bill's or combination's per-unit fees in
            // CombinUpdateValue, not only a ration's own fees.
            columnDefine = new DefineColumn();
            columnDefine.Caption = "基价";
            columnDefine.Name = "RationFee";
            columnDefine.ParentName = "定额费";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "人工";
            columnDefine.Name = "LaborFee";
            columnDefine.ParentName = "定额费";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "材料";
            columnDefine.Name = "StuffFee";
            columnDefine.ParentName = "定额费";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);


            columnDefine = new DefineColumn();
            columnDefine.Caption = "机械";
            columnDefine.Name = "MachineFee";
            columnDefine.ParentName = "定额费";
            columnDefine.DataType = typeof(decimal?);
            columnDefine.Width = 80;
            columnList.Add(columnDefine);
            return columnList;
        }


        /// <summary>
        /// 根据搜索到的定额实列设置流程图显示对象
        /// </summary>
        /// <param name="searchEntity"></param>
        /// <returns></returns>
        public bool CombinUpdateSearchDetailValue(C1FlexGrid c1FlexGrid, SearchDetailResultEntity searchQty, Row newRow)
        {
            // Returns false and writes nothing when the result or row is null; on success only
            // Code, Name and the icon are set, matching InitSearchQuantityColumn.
            if (null == searchQty || null == newRow)
            {
                return false;
            }
            // Column 0 gets the row's own index; this happens before the Quantity null check, so a
            // false return below can still leave this cell written.
            newRow[0] = newRow.Index;
            //设置定额基本列
            Model.ProjectModel.QuantityBaseEntity baseQty = searchQty.Quantity;
            if (null == baseQty) return false;
            newRow["Code"] = baseQty.Code;

            if (baseQty.TypeID == DefineEnum.QuantityType.RATION)
            {
                newRow["Name"] = SetRationName(baseQty as Model.ProjectModel.RationEntity);
            }
            else
            {
                newRow["Name"] = baseQty.Name;
            }

            SetQuantityImage(c1FlexGrid, newRow, baseQty);
            return true;
        }


        /// <summary>
        /// 根据搜索到的定额实列设置流程图显示对象
        /// </summary>
        /// <param name="searchEntity"></param>
        /// <returns></returns>
        public bool CombinUpdateValue(C1FlexGrid c1FlexGrid, SearchDetailResultEntity searchQty, Row newRow, bool isShowCatalogName = false)
        {
            // Fills one row of the combination grid from a search result, choosing the cells by
            // quantity type; returns false for a null result, row or quantity.
            if (null == searchQty || null == newRow)
            {
                return false;
            }
            // The row number comes from the grid size, not the row's index, so the number is only
            // right when the row is the last one: with Rows.Count 5 the cell gets 3.
            newRow[0] = c1FlexGrid.Rows.Count - 2;
            //设置定额基本列
            Model.ProjectModel.QuantityBaseEntity baseQty = searchQty.Quantity;
            if (null == baseQty) return false;
            // Each branch writes only its own columns; cells not named in the branch for a type
            // are left as they were.
            switch (baseQty.TypeID)
            {
                case DefineEnum.QuantityType.RATION:
                    // The cast relies on TypeID matching the runtime class; a RATION that is not a
                    // RationEntity gives null and the next line throws.
                    Model.ProjectModel.RationEntity ration = baseQty as Model.ProjectModel.RationEntity;
                    newRow["RationFee"] = ration.RationFee;
                    newRow["LaborFee"] = ration.LaborFee;
                    newRow["StuffFee"] = ration.StuffFee;
                    newRow["MachineFee"] = ration.MachineFee;
                    // A ration's total ration fee goes into the TotalMarketPrice column.
                    newRow["TotalMarketPrice"] = ration.TotalRationFee;
                    newRow["IsAdd"] = ration.IsAdd;
                    newRow["RationTag"] = ration.RationTag;
                    // A ration's catalog name is shown only when the caller asks for it, a project
                    // is set and that project is in BILL mode.
                    if (isShowCatalogName && ActiveProject != null && ActiveProject.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                    {
                        newRow["CatalogName"] = ration.CatalogName;
                    }
                    break;
                case DefineEnum.QuantityType.MATERIAL:
                // Mixture ratios share the MaterialEntity path and must therefore be
                // MaterialEntity instances.
                case DefineEnum.QuantityType.MIXTURERATIO:
                    Model.ProjectModel.MaterialEntity material = baseQty as Model.ProjectModel.MaterialEntity;
                    newRow["Provider"] = material.Provider;
                    newRow["Specification"] = material.Specification;
                    newRow["Weight"] = material.Weight;
                    newRow["TransportType"] = material.TransportType;
                    newRow["UllageRate"] = material.UllageRate;
                    newRow["PackRate"] = material.PackRate;
                    newRow["TotalMarketPrice"] = material.TotalMarketPrice;
                    // Market price, transport fee and custody-fee flags are written only for true
                    // materials; mixture-ratio rows leave those cells unset.
                    if (baseQty.TypeID == DefineEnum.QuantityType.MATERIAL)
                    {
                        newRow["MatMarketPrice"] = material.MatMarketPrice;
                        newRow["IsTranPort"] = material.IsTranPort;
                        newRow["IsCalculateCustodyFee"] = material.IsCalculateCustodyFee;
                    }
                    
                    newRow["IsTax"] = material.IsTax;

                    newRow["PictureID"] = material.PictureID;
                    if (isShowCatalogName && ActiveProject != null && ActiveProject.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                    {
                        // Materials also need their parent to be a CATALOG node before the catalog
                        // name is shown; Parent must be non-null whenever this check is reached.
                        if (material.Parent.TypeID == DefineEnum.QuantityType.CATALOG)
                        {
                            newRow["CatalogName"] = material.CatalogName;
                        }
                    }
                    break;
                case DefineEnum.QuantityType.EQUIPMENT:
                    Model.ProjectModel.EquipmentEntity equ = baseQty as Model.ProjectModel.EquipmentEntity;
                    newRow["Provider"] = equ.Provider;
                    newRow["Specification"] = equ.Specification;
                    newRow["EquMarketPrice"] = equ.EquMarketPrice;
                    newRow["EquipmentTransportMixRate"] = equ.EquipmentTransportMixRate;
                    newRow["TotalMarketPrice"] = equ.TotalMarketPrice;
                    if (isShowCatalogName && ActiveProject != null && ActiveProject.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                    {
                        newRow["CatalogName"] = equ.CatalogName;
                    }
                    break;
                case DefineEnum.QuantityType.SINGLEFEE:
                    Model.ProjectModel.SingleFeeEntity singleFee = baseQty as Model.ProjectModel.SingleFeeEntity;
                    newRow["RationFee"] = singleFee.SingleFee;
                    newRow["TotalMarketPrice"] = singleFee.TotalSingleFee;
                    newRow["TotalPrice"] = singleFee.TotalSingleFee;
                    // Single fees ignore ActiveProject and project mode; the catalog name appears
                    // whenever it is requested and the parent is not a bill.
                    if (isShowCatalogName &&singleFee.Parent.TypeID != DefineEnum.QuantityType.BILL)
                    {
                        newRow["CatalogName"] = singleFee.CatalogName;
                    }
                    break;
                case DefineEnum.QuantityType.BILL:
                    Model.ProjectModel.BillEntity bill = baseQty as Model.ProjectModel.BillEntity;
                    // Bill and combination amounts are written as strings, with zero shown as an
                    // empty cell instead of "0", even though these columns are declared decimal?.
                    newRow["TotalPrice"] = bill.TotalPrice == 0 ? "" : bill.TotalPrice.ToString();
                    newRow["TotalMarketPrice"] = bill.TotalMarketPrice == 0 ? "" : bill.TotalMarketPrice.ToString();

                    //计算保留小数位数
                    int digit = 0;
                    if (null != ActiveProject)
                    {
                        // Decimal places come from the project's cost table; without a project,
                        // digit stays 0.
                        digit = ActiveProject.GetCostTableDigit();
                    }
                    // Unit price is TotalPrice divided by Amount, rounded by RoundAs to digit
                    // places; for example, a total of 1000 over an amount of 3 with digit 2 gives
                    // about 333.33. It is left blank when either value is 0, which also avoids
                    // dividing by zero.
                    newRow["UnitPrice"] = (bill.Amount == 0 || bill.TotalPrice == 0) ? "" :
                        Base.BaseSetting.NumberExtend.RoundAs(bill.TotalPrice / bill.Amount, digit).ToString();
                    // Bills show their catalog name whenever it is requested, without the
                    // project-mode check the other types use.
                    if (isShowCatalogName)
                    {
                        newRow["CatalogName"] = bill.CatalogName;
                    }
                    // A bill's per-unit material, equipment, ration, labour, stuff and machine
                    // fees reuse the market-price and 定额费 columns.
                    newRow["MatMarketPrice"] = bill.MaterialMarketFee == 0 ? "" : bill.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = bill.EquipmentMarketFee == 0 ? "" : bill.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = bill.RationUnitPrice == 0 ? "" : bill.RationUnitPrice.ToString();
                    newRow["LaborFee"] = bill.LaborUnitPrice == 0 ? "" : bill.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = bill.StuffUnitPrice == 0 ? "" : bill.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = bill.MachineUnitPrice == 0 ? "" : bill.MachineUnitPrice.ToString();
                    break;
                case DefineEnum.QuantityType.COMBINATION:
                    Model.ProjectModel.CombinationEntity combin = baseQty as Model.ProjectModel.CombinationEntity;
                    // Combinations get the same blank-for-zero formatting but no unit price,
                    // catalog name or amount.
                    newRow["TotalPrice"] = combin.TotalPrice == 0 ? "" : combin.TotalPrice.ToString();
                    newRow["TotalMarketPrice"] = combin.TotalMarketPrice == 0 ? "" : combin.TotalMarketPrice.ToString();
                    newRow["MatMarketPrice"] = combin.MaterialMarketFee == 0 ? "" : combin.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = combin.EquipmentMarketFee == 0 ? "" : combin.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = combin.RationUnitPrice == 0 ? "" : combin.RationUnitPrice.ToString();
                    newRow["LaborFee"] = combin.LaborUnitPrice == 0 ? "" : combin.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = combin.StuffUnitPrice == 0 ? "" : combin.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = combin.MachineUnitPrice == 0 ? "" : combin.MachineUnitPrice.ToString();
                    break;
                default:
                    break;
            }
            // Code, Name, Unit and Formula are written for every type after the switch, including
            // types that match no branch.
            newRow["Code"] = baseQty.Code;

            if (baseQty.TypeID == DefineEnum.QuantityType.RATION)
            {
                // Rations get their name with a coefficient tag from SetRationName; all other
                // types use the plain name.
                newRow["Name"] = SetRationName(baseQty as Model.ProjectModel.RationEntity);
            }
            else
            {
                newRow["Name"] = baseQty.Name;
            }
            newRow["Unit"] = baseQty.Unit;
            newRow["Formula"] = baseQty.Formula;
            // Amount is skipped for combinations, so their Amount cell stays as it was.
            if (baseQty.TypeID != DefineEnum.QuantityType.COMBINATION)
            {
                newRow["Amount"] = baseQty.Amount;
            }
            SetQuantityImage(c1FlexGrid, newRow, baseQty);
            return true;
        }


        private  string SetRationName(Model.ProjectModel.RationEntity curRation)
        {
            // Appends a bracketed tag listing each labour, stuff and machine rate that is not 1,
            // joined by commas; for example, rates 1.2, 1 and 0.8 give the name followed by
            // "(人*1.2,机*0.8)", and when all three rates are 1 the name is returned unchanged.
            string name = curRation.Name;
            string tag = "";
            if (curRation.LaborRate != 1)
            {
                tag = "(人*" + curRation.LaborRate.ToString();
            }
            if (curRation.StuffRate != 1)
            {
                // The tag opens with "(" only for the first rate that differs from 1; later rates
                // are prefixed with a comma instead.
                tag += tag == "" ? "(材*" + curRation.StuffRate.ToString() : ",材*" + curRation.StuffRate.ToString();
            }
            if (curRation.MachineRate != 1)
            {
                tag += tag == "" ? "(机*" + curRation.MachineRate.ToString() : ",机*" + curRation.MachineRate.ToString();
            }
            if (tag != "")
            {
                // The closing bracket is added only when at least one rate produced text.
                tag += ")";
            }
            return name + tag;
        }

        /// <summary>
        /// 设置定额节点树前图标显示
        /// </summary>
        /// <param name="c1Control"></param>
        /// <param name="newRow"></param>
        /// <param name="newQuantity"></param>
        private void SetQuantityImage(C1.Win.C1FlexGrid.C1FlexGrid c1Control, C1.Win.C1FlexGrid.Row newRow, Model.ProjectModel.QuantityBaseEntity newQuantity)
        {
            //创建图标
            ImageList projectImageList = Base.BaseSetting.SystemPath.ImageList1717;
            // A null quantity sets no icon; for the others, the Name column is found with
            // Cols.IndexOf, so the grid must contain a column named Name.
            if (null == newQuantity) return;
            switch (newQuantity.TypeID)
            {
                case DefineEnum.QuantityType.RATION:
                    // Rations get one image when IsAuto is false and a different one when it is
                    // true; images are fetched by key from the shared 17x17 image list.
                    if (!newQuantity.IsAuto)
                    {
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), projectImageList.Images["17-17-定额1.GIF"]);
                    }
                    else
                    {
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), projectImageList.Images["17-17-定额2.gif"]);
                    }
                    break;
                case DefineEnum.QuantityType.MATERIAL:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), projectImageList.Images["17-17-材料.gif"]);
                    break;
                case DefineEnum.QuantityType.MIXTURERATIO:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), projectImageList.Images["17-17-配合比.gif"]);
                    break;
                case DefineEnum.QuantityType.EQUIPMENT:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), projectImageList.Images["17-17-设备.gif"]);
                    break;
                case DefineEnum.QuantityType.SINGLEFEE:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), projectImageList.Images["17-17-独立费.gif"]);
                    break;
                case DefineEnum.QuantityType.BILL:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), projectImageList.Images["17-17-清单.gif"]);
                    break;
                case DefineEnum.QuantityType.COMBINATION:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), projectImageList.Images["17-17-组合件.gif"]);
                    break;
                // Types without a case, such as catalogs, get no icon.
                default:
                    break;
            }
        }


        /// <summary>
        /// 加载查询出的组件明细信息
        /// </summary>
        /// <param name="c1FlexGrid"></param>
        /// <param name="searchRoot"></param>
        public void LoadCombinDetail(C1FlexGridExtend<SearchDetailResultEntity> c1FlexGrid, SearchDetailResultEntity searchRoot)
        {
            // The source, column list and tree column are assigned before InitialControl runs, and
            // a fresh column list is built on each call.
            c1FlexGrid.CustomSource = searchRoot;
            c1FlexGrid.ColumnList = InitialCombinColumn();
            // Index 4 is a fixed position tied to the column order in InitialCombinColumn;
            // reordering that list changes which column shows the tree.
            c1FlexGrid.ShowTreeColIndex = 4;
            c1FlexGrid.InitialControl(false);
        }


        /// <summary>
        /// Binds a search result tree to the two-column layout; unlike LoadCombinDetail, it sets no
        /// tree column.
        /// </summary>
        public void LoadSearchDetail(C1FlexGridExtend<SearchDetailResultEntity> c1FlexGrid, SearchDetailResultEntity searchRoot)
        {
            c1FlexGrid.CustomSource = searchRoot;
            c1FlexGrid.ColumnList = InitSearchQuantityColumn();
            c1FlexGrid.InitialControl(false);
        }

       /// <summary>
        /// 设置表头选中状态
       /// </summary>
       /// <param name="c1FlexGrid"></param>
        public void SetHeadCheckState(C1FlexGrid c1FlexGrid)
        {
            // Scans the data rows from row 1 and reads column 1 as display text; the first row
            // whose text is not exactly "True" unchecks the header and ends the scan.
            for (int i = 1; i < c1FlexGrid.Rows.Count; i++)
            {
                string isCheck = c1FlexGrid.GetDataDisplay(i, 1).ToString();
                if (isCheck != "True")
                {
                    c1FlexGrid.SetCellCheck(0, 1, CheckEnum.Unchecked);
                    return;
                }
            }
            // Reached only when every data row reads "True"; the header is checked if at least one
            // data row exists, and unchecked for a grid holding only the header row.
            CheckEnum check = c1FlexGrid.Rows.Count > 1 ? CheckEnum.Checked : CheckEnum.Unchecked;
            c1FlexGrid.SetCellCheck(0, 1, check);
        }
    }
}
