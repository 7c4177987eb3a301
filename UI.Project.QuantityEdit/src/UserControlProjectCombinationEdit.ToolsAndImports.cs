/*
 * Adds the toolbar and menu handlers for the combination-pricing editor, covering batch bill
 * characteristics, bill code ordering, formula helper tools, CAD import and two Excel imports.
 * Each handler opens a modal form and acts only on its result, then writes into the shared
 * m_project and refreshes m_c1FlexGridCombination. In m_project.CombinationQuantityTable,
 * Children[0] receives imported combinations and Children[1] receives stand-alone bills. Both
 * Excel imports first place each bill under its catalog from CatalogNameDic. They then regenerate
 * bill codes, re-sort, reload, recalculate the project, set IsEdit and repopulate the grid, in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Base.CustomControls;
using Base.BaseSetting;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using UI.ResourceManager;
using Model.ProjectModel;
using Model.ResourceModel;
using Business.CalculateQuantity;
using Business.Command;
using Base.BaseInterface;
using Model.CommonModel;
using Plugin.TypicalCostPlugin;
using Business.CalculateFeeTable;
using Model.FeeTableModel;
using Tool.EarthSetTool;
using C1.Win.C1FlexGrid;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 窗体说明：这个窗体主要是对造价文件的所有编辑的查看而设置的窗体
    /// 备　　注：使用C#重构
    /// </summary>
    public partial class UserControlProjectCombinationEdit : BaseUserControl, IKeyDownResourcePanel
    {
        //批量设置清单项目特征
        private void cbtSetBillCharacter_Click(object sender, EventArgs e)
        {
            try
            {

                // Stays null when the project has no stored characteristics, so the batch form
                // gets null rather than an empty list.
                List<BillCharacterItemEntity> userDefineCharacterList = null;
                if (m_project.BaseInfo.ProjectCharacter.IsNotBlank())
                {
                    userDefineCharacterList = new List<BillCharacterItemEntity>();
                    // ProjectCharacter holds names and values in turn, joined by the separator
                    // that CommonFunctions.Chr(1) returns. For example, the parts [高度, 3m, 材质]
                    // give one pair (高度, 3m), and the unpaired 材质 is dropped.
                    string[] chaInfo = m_project.BaseInfo.ProjectCharacter.Split(CommonFunctions.Chr(1).ToCharArray());
                    // Steps by two so that index i is always a name and i + 1 is its value. The
                    // guard inside skips a trailing name that has no value.
                    for (int i = 0; i < chaInfo.Length; i = i + 2)
                    {
                        if (i + 1 < chaInfo.Length)
                        {
                            BillCharacterItemEntity character = new BillCharacterItemEntity();
                            character.CharacterName = chaInfo[i];
                            character.CharacterValue = chaInfo[i + 1];
                            userDefineCharacterList.Add(character);
                        }
                    }
                }

                // Only bills with IsSettlementLock false reach the batch form, so locked bills
                // keep their characteristics.
                var selectBillList = from p in m_project.GetAllBill(true) where p.IsSettlementLock == false select p as QuantityBaseEntity;

                FormBatchSetBillCharacter frmSetChara = new FormBatchSetBillCharacter(selectBillList.ToList(), false, userDefineCharacterList, m_ucResourceSelect);

                if (frmSetChara.ShowDialog() == DialogResult.OK)
                {
                    // Refreshes only the focused row's detail panel. The success message appears
                    // only when a row with an entity is focused, so an OK with no focused row
                    // changes data silently.
                    if (m_c1FlexGridCombination.FocusedNode != null && ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData != null)
                    {
                        QuantityBaseEntity entity = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
                        ShowQuantityInfo(entity, null, false);
                        PopMessage.PopupMessage("批量设置清单项目特征成功！");
                    }
                }
                //保存自定义的工程特征
                string returnStr = frmSetChara.GetUserDefineCharacter();
                if (returnStr.IsNotBlank())
                {
                    m_project.BaseInfo.ProjectCharacter = returnStr;
                }
                // The user-defined characteristics are read back, and IsEdit is set, whatever the
                // dialog returned. A cancelled dialog still marks the project edited, and it
                // overwrites ProjectCharacter whenever the form returns a non-blank string.
                m_project.IsEdit = true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                PopMessage.PopupMessage("批量设置清单项目特征失败！");
            }
        }

        /// <summary>
        /// Bill codes depend on the order type chosen in the form, so they are regenerated and the
        /// grid is rebuilt only after OK.
        /// </summary>
        private void cbtSetBillCodeOrderType_Click(object sender, EventArgs e)
        {
            FormSetBillCodeOrderType frmSetBillCodeOrderType = new FormSetBillCodeOrderType(m_project);
            if (frmSetBillCodeOrderType.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //重新生成清单编码
                QuantityEditCommon.SetBillCode(m_project);
                m_c1FlexGridCombination.Populate(false,false);
            }
        }

        /// <summary>
        /// Writes the metal-conversion formula into the selected grid item, evaluates it to a
        /// quantity, recalculates the amount from that quantity and redraws. The same order is used
        /// by the graphics and formula calculator handlers below.
        /// </summary>
        private void toolStripMenuItem_metal_Click(object sender, EventArgs e)
        {
            Tool.MetalConvertTool.FormMetalConvert formMetalConvert = new Tool.MetalConvertTool.FormMetalConvert();
            formMetalConvert.ShowInTaskbar = false;
            if (formMetalConvert.ShowDialog() == DialogResult.OK)
            {
                // A blank formula leaves the selected item untouched, even after OK.
                if (!formMetalConvert.GetFormula().IsBlank())
                {
                    m_c1FlexGridCombination.GetSelectItem().Formula = formMetalConvert.GetFormula();
                    QuantityEditCommon.CalcQuantityFormula(m_c1FlexGridCombination.GetSelectItem());
                    m_c1FlexGridCombination.GetSelectItem().CalcAmount();
                    m_c1FlexGridCombination.Update(false);
                }
            }
        }

        /// <summary>
        /// Uses the same set-formula, evaluate, recalculate amount and update sequence as the metal
        /// tool, with the formula from the graphics calculator.
        /// </summary>
        private void toolStripMenuItem_graphics_Click(object sender, EventArgs e)
        {
            Tool.GraphicsCalculateTool.FormGraphicsCalculator formGraphicsCalculator = new Tool.GraphicsCalculateTool.FormGraphicsCalculator();
            formGraphicsCalculator.ShowInTaskbar = false;
            if (formGraphicsCalculator.ShowDialog() == DialogResult.OK)
            {
                if (!formGraphicsCalculator.GetFormula().IsBlank())
                {
                    m_c1FlexGridCombination.GetSelectItem().Formula = formGraphicsCalculator.GetFormula();
                    QuantityEditCommon.CalcQuantityFormula(m_c1FlexGridCombination.GetSelectItem());
                    m_c1FlexGridCombination.GetSelectItem().CalcAmount();
                    m_c1FlexGridCombination.Update(false);
                }
            }
        }


        /// <summary>
        /// Uses the same sequence again, with the formula typed into the general formula
        /// calculator.
        /// </summary>
        private void toolStripMenuItem_calculator_Click(object sender, EventArgs e)
        {
            Tool.FormulaCalculator.FormFormulaCalculator formFormulaCalculator = new Tool.FormulaCalculator.FormFormulaCalculator();
            formFormulaCalculator.ShowInTaskbar = false;
            if (formFormulaCalculator.ShowDialog() == DialogResult.OK)
            {
                if (!formFormulaCalculator.GetFormula().IsBlank())
                {
                    m_c1FlexGridCombination.GetSelectItem().Formula = formFormulaCalculator.GetFormula();
                    QuantityEditCommon.CalcQuantityFormula(m_c1FlexGridCombination.GetSelectItem());
                    m_c1FlexGridCombination.GetSelectItem().CalcAmount();
                    m_c1FlexGridCombination.Update(false);
                }
            }
        }


        //导入CAD的清单
        private void c1ButtonImportCAD_Click(object sender, EventArgs e)
        {
            ImportCAD.FormCadToolManager formCadManager = new ImportCAD.FormCadToolManager(m_ucResourceSelect);
            formCadManager.ShowDialog("");
            // Nothing is changed unless the CAD manager reports IsOk.
            if (!formCadManager.IsOk) 
            {
                return;
            }
            List<ICommand> commandList = new List<ICommand>();
            AddChildCommand<QuantityBaseEntity> command = null;
            // Imported combinations go under the first child of the combination table. Their bills
            // go under the catalog named by each bill.
            QuantityBaseEntity combinationCatalog = m_project.CombinationQuantityTable.Children[0];
            QuantityTreeOperation<QuantityBaseEntity> quantityOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            List<ResStandardDesignEntity> standardDesignEntityList = formCadManager.GetStandarDesignEntityList();
            foreach (var item in standardDesignEntityList)
            {
                // Converts each standard-design entity into a combination with child bills. A null
                // result, meaning no conversion, is skipped without adding any command.
                var combination = DataConvert.ChangeCombination(item, m_project, m_project.CatalogNameDic, m_ucResourceSelect);
                if (combination != null)
                {
                    command = new AddChildCommand<QuantityBaseEntity>(quantityOperation, combinationCatalog, combination);
                    commandList.Add(command);
                    foreach (QuantityBaseEntity subItem in combination.Children)
                    {
                        // The fee table ID is written straight onto the bill before its command is
                        // built, outside the command itself. The lookup assumes GetCatalogName
                        // returns a key already present in CatalogNameDic.
                        QuantityEditCommon.SetBillFeeTableID(subItem, m_project.CatalogNameDic[subItem.GetCatalogName()] as CatalogEntity); 
                        command = new AddChildCommand<QuantityBaseEntity>(quantityOperation, m_project.CatalogNameDic[subItem.GetCatalogName()], subItem);
                        commandList.Add(command);
                    }
                }
            }
            // Every add, combination first and then its bills, is wrapped in a single
            // BatchOperationCommand and passed to m_commandManager as one entry, so the whole CAD
            // import is applied as one command.
            BatchOperationCommand batchCommand = new BatchOperationCommand(commandList, true);
            m_commandManager.AddCommand(batchCommand);
        }



        #region 导入清单
        /// <summary>
        /// Imports bills from an Excel summary sheet into the combination bill node, Children[1].
        /// Optionally, it fills each bill with ration detail from the resource library.
        /// </summary>
        private void toolStripMenuItemImportBill_Click(object sender, EventArgs e)
        {
            FormFileOpen formFileOpen = new FormFileOpen(SystemPath.ApplicationPath + "\\Help\\清单版-清单综合单价汇总表.htm", SystemPath.EXCEL_FILE_FILTER, SystemPath.ApplicationPath);
            if (formFileOpen.ShowDialog() != DialogResult.OK)
                return;
            string filePath = formFileOpen.GetFileName();
            // An OK with no chosen file ends the import quietly.
            if (filePath == string.Empty)
            {
                return;
            }
            //读取电子表格中的数据
            ExcelFileImportInfo fileImportInfo = new ExcelFileImportInfo();
            fileImportInfo.filePath = filePath;
            fileImportInfo.endCol = 12;

            ExcelFileInfo excelInfo = ExcelUtil.GetDataFromExcel(fileImportInfo);
            if (excelInfo == null || excelInfo.SheetInfoList.Count == 0)
            {
                PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！");
                OpenModelExcelFile();
                return;
            }
            SheetInfo sheetInfo = excelInfo.SheetInfoList[0];
            DataTable table = sheetInfo.source;
            // If the sheet read with default settings fails the column check, it is read again
            // from row 2. A file whose header sits one row lower can then still be accepted. Each
            // failure shows a message and opens the template file.
            if (!checkImportExcelIsCorrect(table))
            {
                fileImportInfo.beginRow = 2;
                excelInfo = ExcelUtil.GetDataFromWorkSheet(fileImportInfo);
                if (excelInfo == null || excelInfo.SheetInfoList.Count == 0)
                {
                    PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！");
                    OpenModelExcelFile();
                    return;
                }
                sheetInfo = excelInfo.SheetInfoList[0];
                table = sheetInfo.source;
                if (!checkImportExcelIsCorrect(table))
                {
                    PopMessage.PopupMessage("选择的EXCEL文件，格式不正确！");
                    OpenModelExcelFile();
                    return;
                }
            }
            List<QuantityBaseEntity> list = new List<QuantityBaseEntity>();
            //处理导入的组价文件是否带有费用编码列 
            bool isContainsCol = table.Columns.Contains("费用编码");

            foreach (DataRow dr in table.Rows)
            {
                // Only rows whose code starts with PA or PT, in any letter case, become bills.
                // Section headings and other rows are ignored.
                if (dr["清单编码"] != null && (dr["清单编码"].ToString().ToUpper().StartsWith("PA") || dr["清单编码"].ToString().ToUpper().StartsWith("PT")))
                {
                    string code = dr["清单编码"].ToString();
                    string name = dr["名称及说明"] == null ? "" : dr["名称及说明"].ToString();
                    string character = dr["项目特征"] == null ? "" : dr["项目特征"].ToString();
                    string unit = dr["单位"] == null ? "" : dr["单位"].ToString();
                    string formula = dr["工程量"] == null ? "" : dr["工程量"].ToString();


                    string itemCode = "";
                    // Without a 费用编码 column, itemCode stays empty, so the catalog comes only from
                    // GetCatalogNameByItemStatusCode's result for an empty code.
                    if (isContainsCol)
                    {
                        itemCode = dr["费用编码"] == null ? "" : dr["费用编码"].ToString();
                    }

                    BillEntity bill = QuantityFactory.GetInstance(QuantityType.BILL, m_project) as BillEntity;
                    bill.Code = code;
                    bill.Name = name;
                    bill.Formula = formula;
                    bill.Unit = unit;
                    bill.CharacterItemList = ChangeCharacter(character);// 特殊处理特征
                    bill.CatalogName = m_project.GetCatalogNameByItemStatusCode(itemCode);

                    list.Add(bill);
                }
            }

            // The catalog-selection form works on the same list, so CatalogName values set or
            // changed there are read back in the loop below.
            FormCombinationSelectCatalog frmCatalogSelect = new FormCombinationSelectCatalog(m_project, null, list, 0,true);
            if (frmCatalogSelect.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                int regulBillCount = frmCatalogSelect.RegulBillCount;
                int processIndex = 0;

                foreach (QuantityBaseEntity item in list)
                {
                    // Bills left without a catalog, or with a name not present in CatalogNameDic,
                    // are skipped and do not count toward progress.
                    if (item.CatalogName == string.Empty || !m_project.CatalogNameDic.ContainsKey(item.CatalogName))
                    {
                        continue;
                    }

                    // processIndex counts only accepted bills. The progress value is processIndex
                    // * 95 / regulBillCount in integer arithmetic. For example, with 20 bills the
                    // fifth one gives 475 / 20 = 23, and the last 5 percent is kept for fee
                    // calculation.
                    processIndex++;
                    //根据当前清单编码去定额表中读取具体的数据 添加定额
                    if (frmCatalogSelect.IsImportDetail == true)
                    {
                        importBillDetail(item);
                        ProgressBarExtend.UpdateStatus(100, processIndex * 95 / regulBillCount, "录入清单明细");
                    }

                    //需要判断是否重新编号，如果重新编号需要该变此清单不是标准清单，因此资源文件不需要应用定额资源，而是需要新增
                    if (item != null && SystemPathConfig.IsReBuildBillCode)
                    {
                        (item as BillEntity).IsStandard = false;
                    }

                    //定额的费用信息
                    QuantityBaseEntity catalog = m_project.CatalogNameDic[item.CatalogName];
                    catalog.AddChild(item);
                    (item as CatalogEntity).FeeTableID = (catalog as CatalogEntity).FeeTableID;
                    //需要将此清单从清单集合中移动到组价文件中来
                    item.CombinationCatalogParent = m_project.CombinationQuantityTable.Children[1];
                    // The bill ends up in two trees: as a child of its catalog, and in the
                    // combination bill node, with CombinationCatalogParent pointing back to that
                    // node.
                    m_project.CombinationQuantityTable.Children[1].Children.Add(item);
                    //需要把清单下面的定额和清单单价合并一下集合，然后会成当前的单价值
                    QuantityEditCommon.BatchCalcQuantityFormula(item);
                }
                //此时需要去重新计算费用
                if (frmCatalogSelect.IsImportDetail == true)
                {
                    ProgressBarExtend.UpdateStatus(100, 95, "计算费用");
                }
                //重新生成清单编码
                QuantityEditCommon.SetBillCode(m_project);

                //重新排序
                m_project.CombinationQuantityTable.Children[1].SetChildrenSortValue();
                //重新重新把清单集合中的数据添加到组价清单节点中
                m_project.LoadCombinationQuantity(true);
                //重新计算一下
                m_project.CalculateProject();
                // The project is recalculated before the combination table, so the table's totals
                // use the freshly computed project figures.
                m_project.CombinationQuantityTable.Calculate(m_project);

                m_project.IsEdit = true;
                m_c1FlexGridCombination.Populate(false,false);
                if (frmCatalogSelect.IsImportDetail == true)
                {
                    ProgressBarExtend.UpdateStatus(100, 100, "计算费用");
                    ProgressBarExtend.Hide();
                }

            }
        }

        /// <summary>
        /// Fills an empty bill with copies of the ration items from the matching standard bill. A
        /// bill that already has children, or whose code is not in the bill library, is left
        /// unchanged.
        /// </summary>
        private void importBillDetail(QuantityBaseEntity item)
        {
            if (item.Children != null && item.Children.Count > 0)
            {
                return;
            }

            BillEntity otherBill = null;
            // Only the first seven characters are used for the library lookup. For example,
            // PA01002001 is looked up as PA01002, and codes of seven characters or fewer are used
            // whole.
            string code = item.Code.Length > 7 ?item.Code.Remove(7):item.Code;
            //检查此清单是否是标准清单，让后去查资源文件中相应的定额明细
            ResBillEntity standbill = m_ucResourceSelect.GetBillFromBillLib(code) as ResBillEntity;
            if (standbill != null)
            {
                // The ration library is opened on first use and kept in m_rationLibManager, so
                // later bills in the same import reuse it.
                if (m_rationLibManager == null)
                {
                    m_rationLibManager = RationLibManager.Open(m_ucResourceSelect.GetRationLibFilePath());
                }
                otherBill = DataConvert.ChangeBill(m_rationLibManager, standbill, m_project, "", m_ucResourceSelect);
            }
            if (otherBill != null)
            {
                foreach (QuantityBaseEntity subItem in otherBill.Children)
                {
                    // Children are cloned and reparented to the target bill, so the converted
                    // library bill's own items are not moved into the project.
                    QuantityBaseEntity AddItem = subItem.Clone() as QuantityBaseEntity;
                    AddItem.Parent = item;
                    item.Children.Add(AddItem);
                }
            }
        }
        #endregion 导入清单
        #region 导入组价文件
        /// <summary>
        /// Imports a standard-design Excel sheet. Numbered rows in the standard-design section
        /// become combinations with their following bills. Bills in the other-bills section go
        /// straight into the combination bill node.
        /// </summary>
        private void toolStripMenuItemImportCombinBill_Click(object sender, EventArgs e)
        {
            FormFileOpen formFileOpen = new FormFileOpen(SystemPath.ApplicationPath + "\\Help\\清单版-清单综合单价汇总表(标准设计).htm", SystemPath.EXCEL_FILE_FILTER, SystemPath.ApplicationPath);
            if (formFileOpen.ShowDialog() != DialogResult.OK)
                return;
            string filePath = formFileOpen.GetFileName();
            if (filePath == string.Empty)
            {
                return;
            }
            //读取电子表格中的数据
            ExcelFileImportInfo fileImportInfo = new ExcelFileImportInfo();
            fileImportInfo.filePath = filePath;
            fileImportInfo.endCol = 12;

            ExcelFileInfo excelInfo = ExcelUtil.GetDataFromExcel(fileImportInfo);
            if (excelInfo == null || excelInfo.SheetInfoList.Count == 0)
            {
                PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！");
                OpenModelExcelFile();
                return;
            }
            SheetInfo sheetInfo = excelInfo.SheetInfoList[0];
            DataTable table = sheetInfo.source;
            if (!checkImportExcelIsCorrect(table))
            {
                fileImportInfo.beginRow = 2;
                excelInfo = ExcelUtil.GetDataFromWorkSheet(fileImportInfo);
                if (excelInfo == null || excelInfo.SheetInfoList.Count == 0)
                {
                    PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！");
                    OpenModelExcelFile();
                    return;
                }
                sheetInfo = excelInfo.SheetInfoList[0];
                table = sheetInfo.source;
                if (!checkImportExcelIsCorrect(table))
                {
                    PopMessage.PopupMessage("选择的EXCEL文件，格式不正确！");
                    OpenModelExcelFile();
                    return;
                }
            }
            
            List<QuantityBaseEntity> list = new List<QuantityBaseEntity>();
            QuantityBaseEntity comItem = null;
            // Tracks the current section. It is true under 标准设计及清单, false under 其他工程量清单, and null
            // under 其他项目清单 or before any section heading.
            bool? isStandardDesign = null;

            //处理导入的组价文件是否带有费用编码列 
            bool isContainsCol = table.Columns.Contains("费用编码");
            bool isRemarkContainsCol = table.Columns.Contains("备注");


            foreach (DataRow dr in table.Rows)
            {

                // Section heading rows only switch isStandardDesign and never become items
                // themselves.
                if (dr["名称及说明"] != null && dr["名称及说明"].ToString().Trim() == "标准设计及清单")
                {
                    isStandardDesign = true;
                    continue;
                }
                if (dr["名称及说明"] != null && dr["名称及说明"].ToString().Trim() == "其他工程量清单")
                {
                    isStandardDesign = false;
                    continue;
                }
                if (dr["名称及说明"] != null && dr["名称及说明"].ToString().Trim() == "其他项目清单")
                {
                    isStandardDesign = null;
                    continue;
                }
                // Within a section, the 序号 value decides the row type. Rows with a non-numeric
                // sequence number are read but produce nothing.
                if (dr["清单编码"] != null )
                {
                    string code = dr["清单编码"].ToString();
                    string name = dr["名称及说明"] == null ? "" : dr["名称及说明"].ToString();
                    string character = dr["项目特征"] == null ? "" : dr["项目特征"].ToString();
                    string unit = dr["单位"] == null ? "" : dr["单位"].ToString();
                    string formula = dr["工程量"] == null ? "" : dr["工程量"].ToString();
                    string remark = isRemarkContainsCol ? (dr["备注"] == null ? "" : dr["备注"].ToString()) : "";


                    string itemCode = "";
                    if (isContainsCol)
                    {
                        itemCode = dr["费用编码"] == null ? "" : dr["费用编码"].ToString();
                    }
                    // A row becomes a combination only if its sequence number is an integer, such
                    // as "3", and it is in the standard-design section. Decimal numbers such as
                    // "3.1", and every numbered row outside the standard-design section, become
                    // bills.
                    if (dr["序号"] != null && dr["序号"].ToString().IsNumeric() && !dr["序号"].ToString().Contains(".") && isStandardDesign == true)
                    {
                        CombinationEntity com = QuantityFactory.GetInstance(QuantityType.COMBINATION, m_project) as CombinationEntity;
                        com.Code = code;
                        com.Name = name;
                        com.Formula = formula;
                        com.Unit = unit;
                        com.Remark = remark;

                        list.Add(com);
                        comItem = com;

                    }
                    else if (dr["序号"] != null && dr["序号"].ToString().IsNumeric())
                    {
                        BillEntity bill = QuantityFactory.GetInstance(QuantityType.BILL, m_project) as BillEntity;
                        bill.Code = code;
                        bill.Name = name;
                        bill.Formula = formula;
                        bill.Unit = unit;
                        bill.CharacterItemList = ChangeCharacter(character);// 特殊处理特征
                        bill.CatalogName = m_project.GetCatalogNameByItemStatusCode(itemCode);
                        bill.Remark = remark;

                        // In the standard-design section, a bill's quantity formula is rebuilt
                        // from its own formula and the current combination's formula before the
                        // bill is attached. A bill there that comes before any combination row is
                        // not kept.
                        if (isStandardDesign == true && comItem != null)
                        {
                            bill.Formula = GenBillFormula(bill.Formula, comItem.Formula);
                            comItem.AddChild(bill);
                            bill.CombinationParent = comItem;
                        }
                        // Only the other-bills section adds bills to the top-level list. Bills
                        // read while isStandardDesign is null are built but then discarded.
                        if (isStandardDesign == false)
                            list.Add(bill);
                    }

                }
            }
            //导入组价文件后，检查是否有资源文件中的标准设计，让用户选择是否加入到项目
            if (list.Find(p => p.TypeID == QuantityType.COMBINATION) != null)
            {
                // When the list holds any combination, the resource-selection form is shown first,
                // and cancelling it ends the whole import before any catalog is chosen.
                FormResourceSelect frmResourceSelect = new FormResourceSelect(list, m_project, m_ucResourceSelect);
                if (frmResourceSelect.ShowDialog() != DialogResult.OK)
                    return;

            }
            FormCombinationSelectCatalog frmCatalogSelect = new FormCombinationSelectCatalog(m_project, null, list, 0,true);
            if (frmCatalogSelect.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                int regulBillCount = frmCatalogSelect.RegulBillCount;
                int processIndex = 0;

                foreach (QuantityBaseEntity item in list)
                {
                    if (item.TypeID == QuantityType.COMBINATION)
                    {
                        // Walks the children backwards so that RemoveAt does not shift the next
                        // index to be visited. Bills without a known catalog are dropped from the
                        // combination.
                        for (int i = (item as CombinationEntity).Children.Count - 1; i >= 0; i--)
                        {
                            QuantityBaseEntity subItem = (item as CombinationEntity).Children[i];
                            if (subItem.CatalogName == "" || !m_project.CatalogNameDic.ContainsKey(subItem.CatalogName))
                            {
                                (item as CombinationEntity).Children.RemoveAt(i);
                                continue;
                            }
                            //根据当前清单编码去定额表中读取具体的数据 添加定额
                            if (frmCatalogSelect.IsImportDetail == true)
                            {
                                processIndex++;
                                importBillDetail(subItem);
                                ProgressBarExtend.UpdateStatus(100, processIndex * 95 / regulBillCount, "录入清单明细");
                            }

                            //需要判断是否重新编号，如果重新编号需要该变此清单不是标准清单，因此资源文件不需要应用定额资源，而是需要新增
                            if (subItem != null && SystemPathConfig.IsReBuildBillCode)
                            {
                                (subItem as BillEntity).IsStandard = false;
                            }

                            //定额的费用信息
                            QuantityBaseEntity catalog = m_project.CatalogNameDic[subItem.CatalogName];
                            (subItem as CatalogEntity).FeeTableID = (catalog as CatalogEntity).FeeTableID;
                            catalog.AddChild(subItem);

                        }
                        // A combination is added under Children[0] only if at least one of its
                        // bills survived, and its children are then re-sorted.
                        if ((item as CombinationEntity).Children.Count > 0)
                        {
                            m_project.CombinationQuantityTable.Children[0].Children.Add(item);
                            item.Parent = m_project.CombinationQuantityTable.Children[0];
                            item.SetChildrenSortValue();
                        }
                        continue;
                    }
                    else
                    {
                        BillEntity bill = item as BillEntity;

                        // Applies the same catalog check as in the bill import. A bill with an
                        // unknown catalog is skipped and not counted for progress.
                        if (bill.CatalogName == string.Empty || !m_project.CatalogNameDic.ContainsKey(bill.CatalogName))
                        {
                            continue;
                        }
                        if (frmCatalogSelect.IsImportDetail == true)
                        {
                            processIndex++;
                            importBillDetail(bill);
                            ProgressBarExtend.UpdateStatus(100, processIndex * 95 / regulBillCount, "录入清单明细");

                        }

                        //需要判断是否重新编号，如果重新编号需要该变此清单不是标准清单，因此资源文件不需要应用定额资源，而是需要新增
                        if (item != null && SystemPathConfig.IsReBuildBillCode)
                        {
                            (item as BillEntity).IsStandard = false;
                        }

                        //定额的费用信息
                        QuantityBaseEntity catalog = m_project.CatalogNameDic[bill.CatalogName];

                        catalog.AddChild(bill);
                        (bill as CatalogEntity).FeeTableID = (catalog as CatalogEntity).FeeTableID;

                        //需要将此清单从清单集合中移动到组价文件中来
                        bill.CombinationCatalogParent = m_project.CombinationQuantityTable.Children[1];
                        m_project.CombinationQuantityTable.Children[1].Children.Add(bill);
                    }
                }
                if (frmCatalogSelect.IsImportDetail == true)
                {
                    ProgressBarExtend.UpdateStatus(100, 95, "计算费用");
                }


                //因为一个组价文件当中有选作的工程量
                QuantityEditCommon.BatchCalcQuantityFormula(m_project.CombinationQuantityTable);
                //重新生成清单编码
                QuantityEditCommon.SetBillCode(m_project);

                //重新排序
                m_project.CombinationQuantityTable.Children[1].SetChildrenSortValue();
                //重新重新把清单集合中的数据添加到组价清单节点中
                m_project.LoadCombinationQuantity(true);
                //重新计算一下
                m_project.CalculateProject();
                m_project.CombinationQuantityTable.Calculate(m_project);


                // Formulas are evaluated once over the whole combination table, because
                // combination bills take part of their quantity from their parent combination. The
                // codes, sorting, reload and recalculation then follow in the same order as in the
                // bill import.
                m_project.IsEdit = true;


                m_c1FlexGridCombination.Populate(false,false);
                // The progress bar is finished and hidden only when detail import was chosen,
                // matching the only case in which it was updated.
                if (frmCatalogSelect.IsImportDetail == true)
                {
                    ProgressBarExtend.UpdateStatus(100, 100, "计算费用");
                    ProgressBarExtend.Hide();
                }

            }

        }

        #endregion 导入组价文件


    } //end class
} //end namespace
