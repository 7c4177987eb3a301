/*
 * Edits the written explanation of a project estimate. The control holds four section text boxes,
 * two read-only investment figures and one free-form box, and each is bound through its Tag to a
 * MakeDescriptionEntity in the project's MakeDescriptionList. Load fills the controls while their
 * change handlers are detached, then reattaches them, so every later edit writes straight back
 * into the bound entity and marks the project edited. A check box switches between section mode
 * and free-form mode: UpdateBillView rearranges panels and tabs for the mode, and the enabled
 * states follow the user's authority and the settlement lock. The free-form box takes variables
 * from a menu, and both modes import and export, as plain text or as a one-row Excel sheet whose
 * four column names must match. Lengths are counted in GB2312 bytes, against 2000 per section and
 * 6000 for the free-form text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using C1.Win.C1Command;
using C1.Win.C1Input;
using Model.ProjectModel;
using Base.CustomControls;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 编制说明用户控件
    /// </summary>
    public class UserControlWeaveIntroduceList : BaseUserControl
    {
        /// <summary>
        /// Builds the edit panel for the estimate's written explanation, which is held in the
        /// project's MakeDescriptionList entries keyed by Name. The project entity must not be
        /// null, because its BaseInfo is read here.
        /// </summary>
        public UserControlWeaveIntroduceList(ProjectEntity projectEntity)
        {
            // The project is stored before InitializeComponent so that every later step that reads
            // it can find it.
            m_projectEntity = projectEntity;
            // InitializeComponent creates the controls and wires the first handlers. The designer
            // attaches textBox_TextChanged to the four section boxes and numericEdit_ValueChanged
            // to both investment edits. The free-form box is wired only later, in AddEventBinding.
            InitializeComponent();
            SetDoubleBuffered();
            //短路版隐藏静态投资（本身没有保存这个数据，不用考虑数据丢失问题）
            if (projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.UNKNOW_TYPE)
            {
                // When SoftType is UNKNOW_TYPE, the static-investment label and edit are hidden
                // and the dynamic label is retitled as total investment. Load still binds and
                // fills the hidden edit if a matching entry exists.
                labelStaticInvest.Visible = false;
                c1NumericEditStaticInvest.Visible = false;
                labelDynamicInvest.Text = "工程投资总额：";
            }
           

            //初始化菜单
            textBoxDesignFoundation.MaxByteLength = m_iTextBoxMaxLength;
            // Like the design-foundation box just above, the summary, foundation and method boxes
            // take MaxByteLength from m_iTextBoxMaxLength (2000), replacing the designer's 0. The
            // remaining-count labels are computed from the same field, so one change moves both.
            textBoxProjectSummary.MaxByteLength = m_iTextBoxMaxLength;
            textBoxWeaveFoundation.MaxByteLength = m_iTextBoxMaxLength;
            textBoxWeaveMethod.MaxByteLength = m_iTextBoxMaxLength;

            // This shows the full free-form allowance until Load fills in the real remainder.
            labelCustomCount.Text = m_iCustomMaxLength.ToString();
            // The free-form box uses the separate 6000-byte allowance. Load, textBox_TextChanged,
            // item_Click and the text import all measure against this same field.
            textBoxCustom.MaxByteLength = m_iCustomMaxLength;
            // The check box is set here and again in Load. Because checkBoxCustorm_Click listens
            // to Click and not to CheckedChanged, these programmatic assignments neither mark the
            // project edited nor redraw the layout.
            checkBoxCustom.Checked = m_projectEntity.CustomMakeDescription;
            // Images are looked up by key in the shared 16x16 image list. A key that is not there
            // gives no image rather than an error.
            buttonImport.Image = SystemPath.ImageList1616.Images["16-16-导入.png"];
            buttonExport.Image = SystemPath.ImageList1616.Images["16-16-导出.png"];
            
            //工程变量
            InitVariable();

        }

        /// <summary>
        /// 初始化菜单项
        /// </summary>
        void InitVariable()
        {
            //基本变量
            toolStripMenuItemSystem.DropDownItems.Clear();
            // Basic variables are fixed names. When clicked they are inserted as "[#name#]"
            // placeholders, not as values, because none of them is a key in ParameterDictionary.
            List<FormulaInfo> customWeaveFormulaLists=GetCustomWeaveFormulaList();
            // The 18 fixed names from GetCustomWeaveFormulaList go under one submenu. InitMenuInfo
            // clears a submenu before filling it, so rebuilding replaces entries instead of
            // appending to them.
            ToolStripMenuItem toolStripMenuItemBasicVariable = new ToolStripMenuItem("基本变量");
            InitMenuInfo(toolStripMenuItemBasicVariable, customWeaveFormulaLists);

            //工程变量
            ToolStripMenuItem toolStripMenuItemProjectVariable = new ToolStripMenuItem("工程变量");
            // The project variables depend on both the software type and the project type, so the
            // menu differs between projects.
            List<SystemParameteInfo> projectFormulaInfoList =
                SystemParameters.GetProjectParameters(m_projectEntity.BaseInfo.SoftType, 
                    m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType);
            // This overload turns parameters that have children into nested submenus, so the
            // project-variable menu can be two levels deep, while the basic list is always flat.
            InitMenuInfo(toolStripMenuItemProjectVariable, projectFormulaInfoList);

         

            // The order of these adds fixes the menu order: basic variables, then project
            // variables, then report data when it is present.
            toolStripMenuItemSystem.DropDownItems.Add(toolStripMenuItemBasicVariable);
            toolStripMenuItemSystem.DropDownItems.Add(toolStripMenuItemProjectVariable);           

            //报表数据
            if (GlobalVariables.SoftWareAreaType==DefineEnum.SoftAreaVersion.UNKNOW_AREAR)
            {
                // Report data appears only for the UNKNOW_AREAR area version.
                // GetReportDataMenuInfo is also the only place that fills ParameterDictionary, so
                // in every other area version the dictionary stays empty and every menu click
                // inserts a "[#name#]" placeholder.
                List<FormulaInfo> reportDataMenuInfo=GetReportDataMenuInfo();
                ToolStripMenuItem toolStripMenuItemReportData = new ToolStripMenuItem("报表数据");
                InitMenuInfo(toolStripMenuItemReportData, reportDataMenuInfo);
                toolStripMenuItemSystem.DropDownItems.Add(toolStripMenuItemReportData);
            }
        }

        /// <summary>
        /// Each formula becomes a menu entry. Its Text is what item_Click uses as the variable
        /// name.
        /// </summary>
        void InitMenuInfo(ToolStripMenuItem menuItem, List<FormulaInfo> formulaInfoList)
        {
            // Clearing first lets the same submenu be rebuilt without duplicate entries. Visible
            // is forced on in case it was hidden earlier.
            menuItem.DropDownItems.Clear();
            menuItem.Visible = true;         

            ToolStripMenuItem item ;
            foreach (FormulaInfo p in formulaInfoList)
            {
                // The shown text is Formula, and item_Click reads Text, not Tag, so Formula is the
                // string that gets inserted or looked up. The FormulaName stored in Tag is not
                // read by the click handler.
                item = new ToolStripMenuItem(p.Formula);
                item.Tag = p.FormulaName;
                // Every entry in this overload is a leaf and clickable. There is no nesting here.
                item.Click += item_Click;
                menuItem.DropDownItems.Add(item);
            }
        }
        /// <summary>
        /// A parameter that has children becomes a submenu, and only its leaf entries are
        /// clickable. A parameter with no children is clickable itself.
        /// </summary>
        void InitMenuInfo(ToolStripMenuItem menuItem, List<SystemParameteInfo> formulaInfoList)
        {
            // Cleared and made visible for the same reasons as in the FormulaInfo overload.
            menuItem.DropDownItems.Clear();
            menuItem.Visible = true;
            
            ToolStripMenuItem item,subItem;
            foreach (SystemParameteInfo pp in formulaInfoList)
            {
                item = new ToolStripMenuItem(pp.Name);
                item.Tag = pp.Name;
                menuItem.DropDownItems.Add(item);
                // Only one level of children is walked. Children of a child are not added to the
                // menu.
                if (pp.Child.Count==0)
                {
                    // A leaf parameter is clickable itself and inserts its own Name.
                    item.Click += item_Click;
                }
                else
                {
                    // A parent gets no Click handler, so clicking it only opens its submenu and
                    // inserts nothing.
                    foreach (SystemParameteInfo child in pp.Child)
                    {
                        subItem = new ToolStripMenuItem(child.Name);
                        // Tag repeats the Name, but item_Click goes by Text, which holds the same
                        // string.
                        subItem.Tag = child.Name;
                        item.DropDownItems.Add(subItem);
                        subItem.Click += item_Click;
                    } 
                }
            }
        }
        /// <summary>
        /// Returns the two report-data entries, with Formula and FormulaName equal. Only "工程量审核内容"
        /// is mapped to a property, so clicking "组合件内容" inserts "[#组合件内容#]" while the other inserts
        /// the computed content itself. The mapping is set through the indexer rather than Add, so
        /// running this again for a rebuilt menu overwrites the entry instead of throwing on a
        /// duplicate key.
        /// </summary>
        List<FormulaInfo> GetReportDataMenuInfo()
        {
            string[] reportDataMenuName = new[]
                                              {
                                                  "组合件内容",
                                                  "工程量审核内容"
                                              };
            List<string> lists = new List<string>(reportDataMenuName);
            // This is the only entry ParameterDictionary ever receives. It maps the menu text to
            // the name of the property read by reflection in GetParameterValueByName, so renaming
            // MainProjectContent silently turns the insert into an empty string.
            ParameterDictionary["工程量审核内容"] = "MainProjectContent";

            List<FormulaInfo> items = new List<FormulaInfo>();
            FormulaInfo info;
            foreach (string strValue in lists)
            {
                info = new FormulaInfo();
                info.FormulaName = strValue;
                info.Formula = strValue;
                items.Add(info);
            }
            return items;
        }
        /// <summary>
        /// Builds the basic-variable list from eighteen fixed names, ranging from project identity
        /// and investment figures to soil, terrain and transport proportions. Each becomes a
        /// FormulaInfo whose Formula and FormulaName are the same string.
        /// </summary>
        List<FormulaInfo> GetCustomWeaveFormulaList()
        {
            string[] customMake = new[]
                                              {
                                                  "工程名称",
                                                  "工程编号",
                                                  "电压等级",
                                                  "预算类型",
                                                  "工程静态投资",
                                                  "工程动态投资",
                                                  "工程总投资",
                                                  "工程概况",
                                                  "编制依据",
                                                  "编制方法",
                                                  "设计依据",
                                                  "土质比例",
                                                  "架空地形比例",
                                                  "电缆地形比例",
                                                  "架空人力运输",
                                                  "架空汽车运输",
                                                  "电缆人力运输",
                                                  "电缆汽车运输"
                                              };
            List<string> lists = new List<string>(customMake);
            List<FormulaInfo> items = new List<FormulaInfo>();
            FormulaInfo info;
            foreach (string strValue in lists)
            {
                info = new FormulaInfo();
                info.FormulaName = strValue;
                info.Formula = strValue;
                items.Add(info);
            }
            return items;
        }
          
        /// <summary>
        /// Lists the main project contents and the combinations as "content + amount + unit；"
        /// lines, each ending in CRLF. An empty list yields an empty string.
        /// </summary>
        public string MainProjectContent
        {
            get
            {
                // The text is built by appending one line per item with a nonzero amount: main
                // contents first, combinations after.
                string weaveText = string.Empty;

                //独立主材                
                List<MainProjectContentEntity> mainProjectContentItemList = m_projectEntity.MainProjectAmountAuditInfo.MainProjectContentItemList;
                MainProjectContentEntity mainProject = new MainProjectContentEntity(false);
                for (int i = 0; i < mainProjectContentItemList.Count; i++)
                {
                    mainProject = mainProjectContentItemList[i];
                    // Null entries in the main-content list are skipped rather than read.
                    if (null == mainProject)
                    {
                        continue;
                    }
                    // Zero amounts are skipped. The "#.######" format would print nothing for them
                    // anyway.
                    if (mainProject.MainProjectContentAmount == 0)
                    {
                        continue ;
                    }
                    // "#.######" keeps up to six decimals and drops a leading zero. For example,
                    // 0.5 becomes ".5", 12.30 becomes "12.3", and 1.23456789 becomes "1.234568".
                    weaveText += mainProject.ProjectContent + mainProject.MainProjectContentAmount.ToString("#.######") + mainProject.Unit + "；\r\n";
                }

                //组合件
                List<CombinationEntity> combinationEntityList = m_projectEntity.GetAllCombination();
                // Combinations follow the same rule as main contents: a zero amount is skipped,
                // and the combination's Name and Unit take the place of ProjectContent and the
                // item unit.
                foreach (CombinationEntity combination in combinationEntityList)
                {
                    if (combination.MainProjectContent.MainProjectContentAmount == 0)
                    {
                        continue;
                    }
                    // For example, a combination named "A" with amount 3 and unit "m" adds
                    // "A3m；\r\n". A negative amount is not skipped, and -0.5 prints as "-.5".
                    weaveText += combination.Name + combination.MainProjectContent.MainProjectContentAmount.ToString("#.######") +
                        combination.Unit + "；\r\n";
                }
                // When both lists are empty or every amount is zero, this is empty, and clicking
                // the mapped menu entry then inserts nothing while still setting the text again.
                return weaveText;
            }
        }

        /// <summary>
        /// Inserts the clicked variable at the caret. A name in ParameterDictionary is inserted as
        /// its current value, and any other name is inserted as a "[#name#]" placeholder.
        /// </summary>
        void item_Click(object sender, EventArgs e)
        {
            // The clicked menu item's Text drives both the dictionary lookup and the placeholder
            // text.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            string strValue = "";
            // Only a name found in ParameterDictionary is resolved to a value. Every other name,
            // basic or project variable alike, stays a placeholder.
            if (ParameterDictionary.ContainsKey(item.Text))
            {
                strValue = GetParameterValueByName(item.Text);
            }
            else
            {
                // For example, clicking 工程名称 gives "[#工程名称#]": 8 characters, of which 4 are ASCII
                // (1 byte each in GB2312) and 4 are Chinese (2 bytes each), so 12 bytes.
                strValue = "[#" + item.Text + "#]";
            }
            string desc = textBoxCustom.Text + strValue;
            //判断插入后，直接转换是否长度有效
            int residualCount = m_iCustomMaxLength - Encoding.GetEncoding("GB2312").GetByteCount(desc);
            // The check counts the text as if appended at the end, which gives the same byte total
            // wherever the insertion lands. For example, with the box at 5990 bytes, adding 12
            // leaves 6000 − 6002 = −2, so the insert is refused. At 5988 bytes the remainder is
            // exactly 0 and the insert is allowed.
            if (residualCount<0)
            {
                PopMessage.PopupMessage("自定义编制说明有长度限制", "插入变量失败");
                // A refused insert leaves both the text and the caret unchanged.
                return;
            }
            //光标在当前位置插入文字           
            int iIndex = textBoxCustom.SelectionStart;
            // Replacing Text fires textBox_TextChanged once Load has attached it, which stores the
            // text in the custom entity, recounts labelCustomCount and sets IsEdit. The caret
            // position that follows counts UTF-16 characters, not bytes. With the caret at 3,
            // inserting "[#工程名称#]" (8 characters, 12 bytes) puts it back at 11.
            textBoxCustom.Text = textBoxCustom.Text.Insert(iIndex, strValue);
            //光标自动定位插入数据的后面
            textBoxCustom.SelectionStart = iIndex + strValue.Length;
        }

        /// <summary>
        /// 根据变量名称取得变量当前值
        /// </summary>
        /// <param name="parameterName">变量名称</param>
        /// <returns>变量值</returns>
        public string GetParameterValueByName(string parameterName)
        {
            string strValue = "";
            // A name not in the dictionary gives an empty string, and so does a mapped name whose
            // property is not found on this type.
            if (ParameterDictionary.Keys.Contains(parameterName))
            {                
                // GetProperty searches the runtime type's public instance properties by exact
                // name. MainProjectContent is public, so the dictionary value must match its
                // spelling exactly.
                PropertyInfo info = GetType().GetProperty(ParameterDictionary[parameterName]);
                if (null != info)
                {
                    // The property is read from this control with no index arguments and turned
                    // into text.
                    strValue = info.GetValue(this,null).ToString();
                }                
            }
            return strValue;
        }

        /// <summary>
        /// Re-runs the full load, so callers can refresh after the project data changes outside
        /// this control.
        /// </summary>
        public void RefreshUI()
        {
            // Load detaches and reattaches the text and value handlers itself, so repeated
            // refreshes leave one TextChanged and one ValueChanged handler on each bound control.
            UserControlWeaveIntroduceList_Load(null, null);
        }
        /// <summary>
        /// 绑定用户界面数据
        /// </summary>
        private void UserControlWeaveIntroduceList_Load(object sender, EventArgs e)
        {
            // Every step below sits inside this try, so one failing entry stops the rest of the
            // binding, the permission pass and the layout update.
            try
            {
                //删除绑定事件
                RemoveEventBinding();
                string name = "";
                string rate = "";
                string residualCount = "";
                // A "自定义" entry is always guaranteed to exist, so the free-form box always has a
                // model to bind to. A project that lacks one gains it here.
                MakeDescriptionEntity customEntity = m_projectEntity.MakeDescriptionList.Find(p => "自定义".Equals(p.Name));
                // Find matches Name exactly. When the entry is missing, an empty one is appended
                // to the project's own list, so loading alone can add data to the project.
                if (null==customEntity)
                {
                    customEntity = new MakeDescriptionEntity("自定义", "");
                    m_projectEntity.MakeDescriptionList.Add(customEntity);
                }
                // Each entry is routed by Name. Names not listed in the switch are ignored, and if
                // two entries share a name, the later one wins the Tag and the shown text.
                foreach (MakeDescriptionEntity model in m_projectEntity.MakeDescriptionList)
                {
                    name = model.Name;
                    rate = model.Rate;
                    // The remaining count is in GB2312 bytes. For example, a Rate of "工程ABC" is 4
                    // + 3 = 7 bytes, leaving 2000 - 7 = 1993.
                    int iTextBoxValueByteCount = m_iTextBoxMaxLength - Encoding.GetEncoding("GB2312").GetByteCount(rate);
                    residualCount = iTextBoxValueByteCount.ToString();
                    switch (name)
                    {
                        case "设计依据":
                            textBoxDesignFoundation.Tag = model;
                            textBoxDesignFoundation.Text = rate;
                            labelDesignFoundation.Text = residualCount;
                            break;
                        case "工程动态投资":
                            // The numeric edit is enabled only for the moment its value is set and
                            // is disabled again afterwards, so the investment totals stay
                            // read-only and always come from the project.
                            c1NumericEditDynamicInvest.Enabled = true;
                            // The Tag is set before the value is written, so
                            // numericEdit_ValueChanged, once reattached, writes into this same
                            // entry.
                            c1NumericEditDynamicInvest.Tag = model;
                            // Rate is overwritten with the current project variable, so a stale
                            // saved value is replaced on every load.
                            model.Rate = m_projectEntity.GetVariable(model.Name).ToString();
                            // The value is assigned only when the displayed text differs, which
                            // avoids needless ValueChanged churn.
                            if (!c1NumericEditDynamicInvest.Text.Equals(model.Rate))
                            {
                                c1NumericEditDynamicInvest.Value = model.Rate;
                            }                           
                            c1NumericEditDynamicInvest.Enabled = false;                           
                            break;
                        case "工程静态投资":
                            c1NumericEditStaticInvest.Enabled = true;
                            c1NumericEditStaticInvest.Tag = model;
                            // Same read-only refresh as the dynamic figure: the project variable
                            // replaces the saved Rate, and the edit is enabled only while its
                            // value is set.
                            model.Rate = m_projectEntity.GetVariable(model.Name).ToString();
                            if (!c1NumericEditStaticInvest.Text.Equals(model.Rate))
                            {
                                c1NumericEditStaticInvest.Value = model.Rate;
                            }
                            c1NumericEditStaticInvest.Enabled = false;                           
                            break;
                        case "工程概况":
                            textBoxProjectSummary.Tag = model;
                            textBoxProjectSummary.Text = rate;
                            labelProjectSummary.Text = residualCount;
                            break;
                        case "编制依据":
                            textBoxWeaveFoundation.Tag = model;
                            textBoxWeaveFoundation.Text = rate;
                            labelWeaveFoundation.Text = residualCount;
                            break;
                        case "编制方法":
                            textBoxWeaveMethod.Tag = model;
                            textBoxWeaveMethod.Text = rate;
                            labelWeaveMethod.Text = residualCount;
                            break;
                        case "自定义":
                            // The free-form entry is measured against the 6000-byte limit instead
                            // of the 2000-byte one.
                            int iCostomByteCount = m_iCustomMaxLength - Encoding.GetEncoding("GB2312").GetByteCount(rate);
                            // For example, a text of 10 Chinese characters is 20 bytes and shows
                            // 6000 − 20 = 5980.
                            residualCount = iCostomByteCount.ToString();
                            textBoxCustom.Tag = model;
                            textBoxCustom.Text = rate;
                            // The flag is reapplied from the project on every load, so a refresh
                            // picks up a mode change made elsewhere without raising Click.
                            checkBoxCustom.Checked = m_projectEntity.CustomMakeDescription;

                            labelCustomCount.Text = residualCount;
                            break;
                    }
                }
                //使用指针匹配绑定事件
                AddEventBinding();
                // Permissions and the settlement lock are applied after binding, so the enabled
                // states reflect the loaded mode.
                UserControlWeaveIntroduceList_Enter(null, null);
                // UpdateBillView runs after the permission pass, so where the two disagree its
                // mode-specific states win. For example, section mode always leaves the variable
                // menu disabled.
                UpdateBillView();

            }
            catch (Exception ex)
            {
                // Load errors are only logged, so a partly filled panel can remain without any
                // prompt.
                PopMessage.WriteLog(ex);
            }
        }
        /// <summary>
        /// Switches between free-form mode and section mode. Free-form mode shows only the custom
        /// tab, with text import and export. Section mode shows the four sections, with Excel
        /// import and export.
        /// </summary>
        public void UpdateBillView()
        {
            // This reads the check box, not the project flag. Load and checkBoxCustorm_Click keep
            // the two equal before calling here.
            if (checkBoxCustom.Checked)
            {
                // In free-form mode the first panel fills the control and the other four are
                // hidden, so the tab control inside it takes all the space.
                panelDesignFoundation.Dock = DockStyle.Fill;
                panelInvest.Visible = false;
                panelProjectSummary.Visible = false;
                panelWeaveFoundation.Visible = false;
                panelWeaveMethod.Visible = false;
                // The variable menu and text import and export are enabled only for power users
                // on a project that is not a locked settlement. Others keep them disabled even in
                // free-form mode.
                if (m_projectEntity.Password.Authority==PasswordEntity.PassWordAuthorityType.READ_WRITE
                    && !m_projectEntity.BaseInfo.IsLockSettlementProject())
                {
                    // When the condition fails, nothing here disables them. They keep whatever
                    // state the permission pass left.
                    menuStripTool.Enabled = true;
                    buttonImport.Enabled = true;
                    buttonExport.Enabled = true;
                }
                buttonImport.Text = "文本导入";
                buttonExport.Text = "文本导出";

                // Only the free-form page remains in the tab control. Section mode puts page 1
                // back.
                ShowTab(c1DockingTabPage6);
            }
            else
            {
                // Section mode disables the variable menu whatever the user's rights, because
                // item_Click inserts only into the free-form box, which is hidden in this mode.
                menuStripTool.Enabled = false;
                buttonImport.Text = "Excel导入";
                buttonExport.Text = "Excel导出";
                
                // (0,0) marks that the summary panel has not been moved into the investment slot.
                // Any other value is its saved original location, and while it is set the
                // investment and method panels stay hidden.
                if (m_panelProjectSummaryLocation.Equals(new Point(0,0)))
                {
                    // This choice is made before the style checks below, which may flip both
                    // panels again.
                    panelInvest.Visible = true;
                    panelWeaveMethod.Visible = true;
                }
                else
                {
                    panelInvest.Visible = false;
                    panelWeaveMethod.Visible = false;
                }
                
                // The first panel goes back to Top docking so the section panels stack below it
                // again.
                panelDesignFoundation.Dock = DockStyle.Top;
                panelProjectSummary.Visible = true;
                panelWeaveFoundation.Visible = true;
                if (m_projectEntity.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE
                    && !m_projectEntity.BaseInfo.IsLockSettlementProject())
                {
                    buttonImport.Enabled = true;
                    buttonExport.Enabled = true;
                }
                // Only the section page remains. The free-form page is removed until free-form
                // mode is chosen again.
                ShowTab(c1DockingTabPage1);

                //单独版加压接线的时候让概况的高度增加，整合后，现在单独版对应技术版，删掉概况这一块
                if (m_projectEntity.BaseInfo.ProjectMode==DefineEnum.ProjectMode.BILL
                    && !m_projectEntity.BaseInfo.IsSettlement)
                {
                    //显示样式1
                    if (SystemPathConfig.DisplayViewType==DefineEnum.DisplayViewType.DIST_BILL_VIEW)
                    {
                        // Style 1 hides the investment and method tab controls and renumbers the
                        // remaining pages as three sections.
                        c1DockingTab2.Visible = false;
                        c1DockingTab5.Visible = false;
                        // The summary panel is grown and moved into the investment slot only once.
                        // Afterwards panelInvest is hidden, so a repeat call does not grow it
                        // twice.
                        if (panelInvest.Visible)
                        {
                            // With the designer heights, the summary grows from 147 to 147 + 76 =
                            // 223, and its old location is kept as the marker for undoing the
                            // move.
                            panelProjectSummary.Height += panelInvest.Height;
                            m_panelProjectSummaryLocation = panelProjectSummary.Location;
                            panelProjectSummary.Location = panelInvest.Location;
                            // The foundation panel fills the space left by the hidden method
                            // panel.
                            panelWeaveFoundation.Dock = DockStyle.Fill;
                        }
                        panelInvest.Visible =false;
                        panelWeaveMethod.Visible = false;
                        
                        c1DockingTabPage1.Text = "1.计价依据";
                        c1DockingTabPage3.Text = "2.其他概况";
                        c1DockingTabPage4.Text = "3.计价规范";
                    }
                    else //默认样式
                    {
                        // This undoes the move made in style 1: it restores the location, shrinks
                        // the height back, and resets the marker to (0,0). The order matters,
                        // because the saved location is read before the marker is cleared.
                        if (!panelInvest.Visible)
                        {
                            //大于0就是单独版,等于0的时候是一键加压接线
                            panelProjectSummary.Location = m_panelProjectSummaryLocation;
                            // Subtracting panelInvest.Height reverses the earlier addition when
                            // that height matches the one used then. With the designer values, 223
                            // − 76 = 147.
                            panelProjectSummary.Height -= panelInvest.Height;
                            panelWeaveFoundation.Dock = DockStyle.Top;
                            m_panelProjectSummaryLocation = new Point(0, 0);
                        }

                        // The default style shows all five sections again with their original
                        // numbering. When the project is not a bill, or is a settlement, neither
                        // style branch runs and the marker stays as it was.
                        c1DockingTab2.Visible = true;
                        c1DockingTab5.Visible = true;
                        panelInvest.Visible = true;
                        panelWeaveMethod.Visible = true;
                     
                        c1DockingTabPage1.Text = "1.设计依据";
                        c1DockingTabPage3.Text = "3.工程概况";
                        c1DockingTabPage4.Text = "4.编制依据";
                    } 
                }
            }
        }

        /// <summary>
        /// 添加事件绑定
        /// </summary>
        private void AddEventBinding()
        {
            // This mirrors RemoveEventBinding, with VisibleChanged added. Load always removes the
            // handlers before it adds them.
            textBoxDesignFoundation.TextChanged += textBox_TextChanged;   
            textBoxProjectSummary.TextChanged += textBox_TextChanged;
            textBoxWeaveFoundation.TextChanged += textBox_TextChanged;
            textBoxWeaveMethod.TextChanged += textBox_TextChanged;
            c1NumericEditDynamicInvest.ValueChanged += numericEdit_ValueChanged;
            c1NumericEditStaticInvest.ValueChanged += numericEdit_ValueChanged;
            textBoxCustom.TextChanged += textBox_TextChanged;
            // Visibility changes rerun the permission pass, so the enabled states are refreshed
            // whenever the control is shown or hidden.
            VisibleChanged += UserControlWeaveIntroduceList_Enter;
        
        }

        /// <summary>
        /// Enter事件加载
        /// </summary>
        void UserControlWeaveIntroduceList_Enter(object sender, EventArgs e)
        {
            // This guards calls made before the project is set.
            if (null == m_projectEntity)
            {
                return;   
            }
            // Any authority other than READ_WRITE disables all editing, both buttons, the mode
            // switch and the variable menu.
            if (m_projectEntity.Password.Authority!=PasswordEntity.PassWordAuthorityType.READ_WRITE)
            {
                buttonImport.Enabled = false;
                buttonExport.Enabled = false;
                textBoxDesignFoundation.Enabled = false;
                textBoxProjectSummary.Enabled = false;
                textBoxWeaveMethod.Enabled = false;
                textBoxWeaveFoundation.Enabled = false;
                textBoxCustom.Enabled = false;
                checkBoxCustom.Enabled = false;
                menuStripTool.Enabled = false;
            }
            else
            {
                // The two branches differ only in the button captions, which must match the format
                // buttonImport_Click and buttonExport_Click pick by mode.
                if (checkBoxCustom.Checked)
                {
                    buttonImport.Enabled = true;
                    buttonExport.Enabled = true;
                    buttonImport.Text = "文本导入";
                    buttonExport.Text = "文本导出";
                }
                else
                {
                    buttonImport.Enabled = true;
                    buttonExport.Enabled = true;
                    buttonImport.Text = "Excel导入";
                    buttonExport.Text = "Excel导出";
                }

                // Only the four section boxes and the check box are enabled here. textBoxCustom
                // and the menu keep their earlier state, and UpdateBillView handles the menu.
                checkBoxCustom.Enabled = true;
                textBoxDesignFoundation.Enabled = true;
                textBoxWeaveFoundation.Enabled = true;
                textBoxProjectSummary.Enabled = true;
                textBoxWeaveMethod.Enabled = true;
            }
            
            //旧结算工程不能修改
            if(m_projectEntity.BaseInfo.IsSettlement &&
               !m_projectEntity.BaseInfo.IsNewSettlementProject)
            {
                // This check runs after the authority branch, so an old settlement project stays
                // locked even for READ_WRITE users.
                buttonImport.Enabled = false;
                buttonExport.Enabled = false;
                textBoxDesignFoundation.Enabled = false;
                textBoxProjectSummary.Enabled = false;
                textBoxWeaveMethod.Enabled = false;
                textBoxWeaveFoundation.Enabled = false;
                textBoxCustom.Enabled = false;
                checkBoxCustom.Enabled = false;
                menuStripTool.Enabled = false;
            }
        }

        /// <summary>
        /// 删除事件绑定
        /// </summary>
        private void RemoveEventBinding()
        {
            // Removing a handler that is not attached does nothing. On the first load this
            // detaches the designer's handlers, so setting the controls below does not write
            // entities or set IsEdit.
            textBoxDesignFoundation.TextChanged -= textBox_TextChanged;    
            textBoxProjectSummary.TextChanged -= textBox_TextChanged;
            textBoxWeaveFoundation.TextChanged -= textBox_TextChanged;
            textBoxWeaveMethod.TextChanged -= textBox_TextChanged;
            c1NumericEditDynamicInvest.ValueChanged -= numericEdit_ValueChanged;
            c1NumericEditStaticInvest.ValueChanged -= numericEdit_ValueChanged;
            textBoxCustom.TextChanged -= textBox_TextChanged;
        }
        /// <summary>
        /// 文本框内容改变时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Writes the text straight into the bound entity, so the Tag must already hold a
            // MakeDescriptionEntity. Load sets it before handlers are attached.
            TextBox textBox = sender as TextBox;
            MakeDescriptionEntity entity = textBox.Tag as MakeDescriptionEntity;
            entity.Rate = textBox.Text;
            //计算文本框的字节长度
            string residualCount=(m_iTextBoxMaxLength - Encoding.GetEncoding("GB2312").GetByteCount(textBox.Text)).ToString();
            // The dispatch goes by the control's Name string, so renaming a text box in the
            // designer breaks the counter update.
            switch (textBox.Name)
            {
                // Each case updates only its own counter. A box whose Name is not listed still
                // writes its entity and sets IsEdit.
                case "textBoxDesignFoundation":
                    labelDesignFoundation.Text = residualCount;   
                    break;
                case "textBoxProjectSummary":
                    labelProjectSummary.Text = residualCount;
                    break;
                case "textBoxWeaveFoundation":
                    labelWeaveFoundation.Text = residualCount;
                    break;
                case "textBoxWeaveMethod":
                    labelWeaveMethod.Text = residualCount;
                    break;
                case "textBoxCustom":
                    //计算自定义长度
                    residualCount = (m_iCustomMaxLength - Encoding.GetEncoding("GB2312").GetByteCount(textBox.Text)).ToString();
                    // This is recomputed because the value above used the 2000 limit. For example,
                    // 100 Chinese characters leave 6000 − 200 = 5800.
                    labelCustomCount.Text = residualCount;

                    break;
            }
            // Any change, even one that restores the old text, marks the project edited.
            m_projectEntity.IsEdit = true;

        }
        /// <summary>
        /// TextChanged用来获取文本域的改变
        /// ValueChanged用来获取数值编辑控件的改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void numericEdit_ValueChanged(object sender, EventArgs e)
        {
            // The entity's Rate stores the value as a string.
            C1NumericEdit c1NumericEdit = sender as C1NumericEdit;
            MakeDescriptionEntity entity = c1NumericEdit.Tag as MakeDescriptionEntity;
            // Rate keeps the numeric value as text, in the default string form of the edit's
            // Value.
            entity.Rate = c1NumericEdit.Value.ToString();
            // Load detaches this handler while it sets the values, so only changes made after
            // binding set IsEdit.
            m_projectEntity.IsEdit = true;
        }

        /// <summary>
        /// 用户控件窗体自身改变时重绘
        /// </summary>
        void UserControlWeaveIntroduceList_Resize(object sender, EventArgs e)
        {
            //Top和Bottom占比20%
            panelDesignFoundation.Height= Convert.ToInt32(panelInvest.Parent.Height * 0.20);
            // panelInvest.Parent is this control, because the designer adds panelInvest directly
            // to Controls. Each of these three panels takes 20% of the control height.
            panelProjectSummary.Height = Convert.ToInt32(panelInvest.Parent.Height * 0.20);
            panelWeaveFoundation.Height = Convert.ToInt32(panelInvest.Parent.Height * 0.20);
            // The method panel takes what is left. With a control 672 high and panelInvest at 76,
            // each 20% panel is 134 (134.4 rounded), leaving 672 − 76 − 3 × 134 = 194.
            panelWeaveMethod.Height = panelInvest.Parent.Height - panelInvest.Height - panelDesignFoundation.Height - panelProjectSummary.Height - panelWeaveFoundation.Height;

        }
               
        /// <summary>
        /// 导入编制说明
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            // The mode chooses the format: plain text for the free-form box, Excel for the four
            // sections.
            if (checkBoxCustom.Checked)
            {
                ImportTxtWeaveInstruction();
            }
            else
            {
                ImportExcelWeaveInstruction();
            }
        }
        /// <summary>
        /// Reads a text file as GB2312 and rejects it whole if it exceeds the free-form byte limit.
        /// Nothing is partly imported.
        /// </summary>
        private void ImportTxtWeaveInstruction()
        {
            // The dialog starts in the template folder, and RestoreDirectory puts the process's
            // current directory back afterwards.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = SystemPath.WeaveIntroduceTemplatePath;
            dialog.Title = "导入自定义编制说明";
            dialog.Filter = "编制说明(编制说明文件(*.txt)|*.txt";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The whole file is read into memory before any length check is made.
                StreamReader sr = new StreamReader(dialog.FileName, Encoding.GetEncoding("gb2312"));
                string rates = sr.ReadToEnd();
                // The length check uses the system default encoding, while the file was read as
                // GB2312.
                int iByteLength = Encoding.Default.GetByteCount(rates);
                sr.Close();
                // Exactly 6000 bytes is accepted. Only a larger count is refused, and then the box
                // is left untouched.
                if (iByteLength > m_iCustomMaxLength)
                {
                    PopMessage.PopupMessage("导入自定义编制说明失败，字符字数超过" + m_iCustomMaxLength + "个，请更改编制说明模板！");
                    return;
                }
                else
                {
                    //计算自定义长度
                    labelCustomCount.Text = (m_iCustomMaxLength - iByteLength).ToString();
                    // Setting Text fires textBox_TextChanged, which stores the text in the entity
                    // and recounts the remainder.
                    textBoxCustom.Text = rates;
                }
            }
        }
        /// <summary>
        /// 从Excel导入编制说明
        /// </summary>
        private void ImportExcelWeaveInstruction()
        {
            //打开文件窗体
            FormFileOpen formFileOpen = new FormFileOpen(SystemPath.ApplicationPath + @"\Help\基本信息-编制说明.htm",SystemPath.EXCEL_FILE_FILTER, SystemPath.ApplicationPath);
            //模板导入路径在构造函数中赋值
            if (formFileOpen.ShowDialog() != DialogResult.OK)
            {
                // Cancelling the file dialog changes nothing.
                return;
            }

            string sFilePath = formFileOpen.GetFileName();
            // An empty path from the dialog is treated like a cancel.
            if (sFilePath==string.Empty)
            {
                return;
            }
            //确认是否替换
            if (DialogResult.Yes != MessageBoxExtend.Show("确定将编制说明信息替换为Excel模板中的数据？", "提示", false))
            {
                // The user confirms before the file is read. A rejection below therefore follows a
                // confirmed replace but still changes nothing.
                return;
            }

            // This reads sheet "编制说明导入模板", rows 2–3 and columns 0–3. The result must then be
            // exactly the four named columns and one data row, or the import is rejected.
            DictionaryExtend<string, string> source = new DictionaryExtend<string, string>();
            // The sheet name must match exactly; the export writes the same name.
            source[ExcelUtil.SHEET_NAME_KEY] = "编制说明导入模板";
            source[ExcelUtil.BEGIN_ROW_KEY] = "2";
            source[ExcelUtil.END_ROW_KEY] = "3";
            source[ExcelUtil.BEGIN_COL_KEY] = "0";
            source[ExcelUtil.END_COL_KEY] = "3";
            source[ExcelUtil.SOURCE_FILE_KEY] = sFilePath;
            // A null table means nothing usable was read, and no box is changed.
            DataTable dataTable = ExcelUtil.GetDataTableFromExcel(source);
            if (null == dataTable)
            {
                PopMessage.PopupMessage("导入编制说明失败，没有取得有效数据！");
                return;
            }
            
            //判断是否字段一致              
            if (dataTable.Columns.Count != dataTableColumns ||
                !designFoundationColumn.Equals(dataTable.Columns[0].ColumnName)
                || !projectSummaryColumn.Equals(dataTable.Columns[1].ColumnName)
                || !weaveFoundationColumn.Equals(dataTable.Columns[2].ColumnName)
                || !weaveMethodColumn.Equals(dataTable.Columns[3].ColumnName)
                || dataTable.Rows.Count != dataTableRows)
            {
                // A wrong template changes no box.
                PopMessage.PopupMessage("导入编制说明失败，不是标准编制说明模板！");
                return;
            }


            // Only the first data row is used. The row-count check above has already required
            // exactly one.
            DataRow dataRow = dataTable.Rows[0];
            string designFoundation = (string)dataRow[designFoundationColumn];
            string projectSummary = (string)dataRow[projectSummaryColumn];
            string weaveFoundation = (string)dataRow[weaveFoundationColumn];
            string weaveMethod = (string)dataRow[weaveMethodColumn];
            //校验数据合法性
            if (Encoding.GetEncoding("GB2312").GetByteCount(designFoundation) > m_iTextBoxMaxLength)
            {
                // All four limits are checked before any box changes, so one oversized section
                // rejects the whole import. Exactly 2000 bytes passes.
                PopMessage.PopupMessage("导入编制说明失败，设计依据超过最大字节长度！");
                return;
            }          
            if (Encoding.GetEncoding("GB2312").GetByteCount(projectSummary) > m_iTextBoxMaxLength)
            {
                PopMessage.PopupMessage("导入编制说明失败，工程概况超过最大字节长度！");
                return;
            }          
            if (Encoding.GetEncoding("GB2312").GetByteCount(weaveFoundation) > m_iTextBoxMaxLength)
            {
                PopMessage.PopupMessage("导入编制说明失败，编制依据超过最大字节长度！");
                return;
            }           
            if (Encoding.GetEncoding("GB2312").GetByteCount(weaveMethod) > m_iTextBoxMaxLength)
            {
                PopMessage.PopupMessage("导入编制说明失败，编制方法超过最大字节长度！");
                return;
            }         
            //给编制说明赋值
            textBoxDesignFoundation.Text = designFoundation;
            // Each assignment fires textBox_TextChanged, which writes its entity, updates its
            // counter and sets IsEdit.
            textBoxProjectSummary.Text = projectSummary;
            textBoxWeaveFoundation.Text = weaveFoundation;
            textBoxWeaveMethod.Text = weaveMethod;
        }

        /// <summary>
        /// 导出编制说明
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            // As with import, the check box chooses text or Excel.
            if (checkBoxCustom.Checked)
            {
                EportTxtWeaveInstruction();
            }
            else
            {
                ExportExcelWeaveInstruction();
            }
        }
        /// <summary>
        ///导出自定义编制说明
        /// </summary>
        private void EportTxtWeaveInstruction()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "导出编制说明";
            dialog.Filter = "Txt文档(*.txt)|*.txt";
            // Only .txt is offered, so FilterIndex 1 selects it.
            dialog.FilterIndex = 1;
            //当前工程名为默认文本名。
            dialog.FileName = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName.Replace("\\", " ＼") + "编制说明.txt";
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            dialog.RestoreDirectory = true;
            if (DialogResult.OK == dialog.ShowDialog())
            {
                // Written in GB2312, matching the encoding used by the text import.
                File.WriteAllText(dialog.FileName, textBoxCustom.Text, Encoding.GetEncoding("gb2312"));
                // The prompt appears only after the file has been written.
                if (DialogResult.Yes == MessageBoxExtend.Show("导出已经完成，是否要打开导出的文件？", "导出完成", false))
                {
                    try
                    {
                        // Process.Start opens the file with its associated program. Any failure is
                        // caught and reported instead of being thrown.
                        Process.Start(dialog.FileName);
                    }
                    catch
                    {
                        PopMessage.PopupMessage("打开文件失败,请确认该文件是否存在！");
                    }
                }
            }
        }
        /// <summary>
        /// 导出Excel编制说明
        /// </summary>
        private void ExportExcelWeaveInstruction()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "导出编制说明";
            dialog.Filter = "Excel文档(" + SystemPath.EXCEL_FILE_FILTER + ")|" + SystemPath.EXCEL_FILE_FILTER;
            dialog.FilterIndex = 1;
            //当前工程名为默认文本名。
            dialog.FileName = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName.Replace("\\", " ＼") + "编制说明" + SystemPath.EXCEL_FILE_TYPE;
            dialog.RestoreDirectory = true;

            // Cancelling the dialog writes nothing.
            if (DialogResult.OK != dialog.ShowDialog())
            {
                return;
            }
            

            // The data comes from the text boxes, not the entities. The two match once the
            // handlers are attached.
            DataTable dataTable = GetWeaveData();

            DictionaryExtend<string, string> destination = new DictionaryExtend<string, string>();
            // Export copies a template chosen by project type and fills one row starting at row 3.
            destination[ExcelUtil.SOURCE_FILE_KEY] = GetTemplateFilePath();
            // The template is copied to the chosen file and then filled, so the template itself is
            // not changed.
            destination[ExcelUtil.DESTINATION_FILE_KEY] = dialog.FileName;
            destination[ExcelUtil.SHEET_NAME_KEY] = "编制说明导入模板";
            destination[ExcelUtil.TITLE_NAME_KEY] = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName + "_编制说明";
            destination[ExcelUtil.BEGIN_ROW_KEY] = "3";
            destination[ExcelUtil.BEGIN_COL_KEY] = "0";
            // The flag is passed as the string form of true.
            destination[ExcelUtil.SET_STYLE_KEY] = true.ToString();

            // The boolean result chooses between the open prompt and the failure branch.
            if (ExcelUtil.FillDataTableToExcel(dataTable, destination))
            {
                if (DialogResult.Yes == MessageBoxExtend.Show("导出已经完成，是否要打开导出的文件？", "导出完成", false))
                {
                    try
                    {
                        // The file is opened with its associated program, and a failure is
                        // reported instead of thrown.
                        Process.Start(dialog.FileName);
                    }
                    catch
                    {
                        PopMessage.PopupMessage("打开文件失败，请确认系统已经正确安装了OFFICE EXCEL软件。");
                    }
                }
            }
            else
            {
                // A failed fill over an existing file is reported as that file probably being
                // open. Other failures give no message.
                if (File.Exists(dialog.FileName))
                {
                    // A failed fill with no file at that path shows no message at all.
                    PopMessage.PopupMessage("替换失败，请确认该文件是否已经打开！");
                }
            }
        }

        /// <summary>
        /// 根据工程类型获取编制说明模板
        /// </summary>
        /// <returns></returns>
        string GetTemplateFilePath()
        {
            // Main-network and other projects share one template, and every other type uses the
            // EDE template folder.
            switch (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                case DefineEnum.ProjectType.IMP:
                case DefineEnum.ProjectType.MAIN:
                    return SystemPath.MainImpExcelExportTemplatePath + @"\编制说明导出模板" + SystemPath.EXCEL_FILE_TYPE;
                // Every project type other than IMP and MAIN uses the EDE template folder.
                default:
                    return SystemPath.EDEExcelExportTemplatePath + @"\编制说明导出模板" + SystemPath.EXCEL_FILE_TYPE;
            }
        }
        /// <summary>
        /// Builds one row whose columns match the names the Excel import requires, so an exported
        /// file can be imported again.
        /// </summary>
        public DataTable GetWeaveData()
        {
            // The column names come from the same constants the Excel import checks, in the same
            // order.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(designFoundationColumn, typeof(string));
            dataTable.Columns.Add(projectSummaryColumn, typeof(string));
            dataTable.Columns.Add(weaveFoundationColumn, typeof(string));
            dataTable.Columns.Add(weaveMethodColumn, typeof(string));

            DataRow dataRow;
            //逐行生成信息
            dataRow = dataTable.NewRow();
            dataRow[designFoundationColumn] = textBoxDesignFoundation.Text;
            dataRow[projectSummaryColumn] = textBoxProjectSummary.Text;
            dataRow[weaveFoundationColumn] = textBoxWeaveFoundation.Text;
            dataRow[weaveMethodColumn] = textBoxWeaveMethod.Text;
            // Exactly one row is added, matching the dataTableRows count the import requires.
            dataTable.Rows.Add(dataRow);
            return dataTable;
        }


        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer creates one, so the check skips disposing
            // it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Lays out five panels that are added to Controls in reverse order, so Top docking stacks
        /// them from the design-foundation panel at y 0 through investment (147), summary (223) and
        /// foundation (370), down to the method panel at 520, which fills the rest. The first panel
        /// also carries the import and export buttons, the mode check box and the variable menu. It
        /// holds one tab control with both the section page and the free-form page; ShowTab later
        /// keeps only one of them.
        /// </summary>
        private void InitializeComponent()
        {
            panelDesignFoundation = new Panel();
            buttonImport = new GradientButton();
            buttonExport = new GradientButton();
            c1DockingTabCustorm = new C1DockingTab();
            c1DockingTabPage1 = new C1DockingTabPage();
            panel2 = new Panel();
            textBoxDesignFoundation = new TextBoxExtend();
            panel1 = new Panel();
            label1 = new Label();
            labelDesignFoundation = new Label();
            label2 = new Label();
            panelInvest = new Panel();
            c1DockingTab2 = new C1DockingTab();
            c1DockingTabPage2 = new C1DockingTabPage();
            c1NumericEditStaticInvest = new C1NumericEditExtend();
            c1NumericEditDynamicInvest = new C1NumericEditExtend();
            labelDynamicInvest = new Label();
            labelStaticInvest = new Label();
            panelProjectSummary = new Panel();
            c1DockingTab3 = new C1DockingTab();
            c1DockingTabPage3 = new C1DockingTabPage();
            panel3 = new Panel();
            textBoxProjectSummary = new TextBoxExtend();
            panel4 = new Panel();
            label3 = new Label();
            labelProjectSummary = new Label();
            label5 = new Label();
            panelWeaveFoundation = new Panel();
            c1DockingTab4 = new C1DockingTab();
            c1DockingTabPage4 = new C1DockingTabPage();
            panel5 = new Panel();
            textBoxWeaveFoundation = new TextBoxExtend();
            panel6 = new Panel();
            label6 = new Label();
            labelWeaveFoundation = new Label();
            label8 = new Label();
            panelWeaveMethod = new Panel();
            c1DockingTab5 = new C1DockingTab();
            c1DockingTabPage5 = new C1DockingTabPage();
            panel7 = new Panel();
            textBoxWeaveMethod = new TextBoxExtend();
            panel8 = new Panel();
            label9 = new Label();
            labelWeaveMethod = new Label();
            label11 = new Label();
            checkBoxCustom = new CheckBox();
            c1DockingTabPage6 = new C1DockingTabPage();
            textBoxCustom = new TextBoxExtend();
            panel9 = new Panel();
            label4 = new Label();
            labelCustomCount = new Label();
            label10 = new Label();
            menuStripTool = new System.Windows.Forms.MenuStrip();
            toolStripMenuItemSystem = new ToolStripMenuItem();
            panelDesignFoundation.SuspendLayout();
            ((ISupportInitialize)c1DockingTabCustorm).BeginInit();
            c1DockingTabCustorm.SuspendLayout();
            c1DockingTabPage1.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            panelInvest.SuspendLayout();
            ((ISupportInitialize)c1DockingTab2).BeginInit();
            c1DockingTab2.SuspendLayout();
            c1DockingTabPage2.SuspendLayout();
            ((ISupportInitialize)c1NumericEditStaticInvest).BeginInit();
            ((ISupportInitialize)c1NumericEditDynamicInvest).BeginInit();
            panelProjectSummary.SuspendLayout();
            ((ISupportInitialize)c1DockingTab3).BeginInit();
            c1DockingTab3.SuspendLayout();
            c1DockingTabPage3.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            panelWeaveFoundation.SuspendLayout();
            ((ISupportInitialize)c1DockingTab4).BeginInit();
            c1DockingTab4.SuspendLayout();
            c1DockingTabPage4.SuspendLayout();
            panel5.SuspendLayout();
            panel6.SuspendLayout();
            panelWeaveMethod.SuspendLayout();
            ((ISupportInitialize)c1DockingTab5).BeginInit();
            c1DockingTab5.SuspendLayout();
            c1DockingTabPage5.SuspendLayout();
            panel7.SuspendLayout();
            panel8.SuspendLayout();
            c1DockingTabPage6.SuspendLayout();
            panel9.SuspendLayout();
            menuStripTool.SuspendLayout();
            SuspendLayout();
            // 
            // panelDesignFoundation
            // 
            panelDesignFoundation.BackColor = Color.FromArgb(226, 230, 240);
            panelDesignFoundation.Controls.Add(buttonImport);
            panelDesignFoundation.Controls.Add(buttonExport);
            panelDesignFoundation.Controls.Add(checkBoxCustom);
            panelDesignFoundation.Controls.Add(menuStripTool);
            panelDesignFoundation.Controls.Add(c1DockingTabCustorm);
            panelDesignFoundation.Dock = DockStyle.Top;
            panelDesignFoundation.Location = new Point(0, 0);
            panelDesignFoundation.Name = "panelDesignFoundation";
            panelDesignFoundation.Size = new Size(725, 147);
            panelDesignFoundation.TabIndex = 1;
            // 
            // buttonImport
            // 
            buttonImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonImport.BackColor = Color.FromArgb(187, 206, 230);
            buttonImport.Cursor = Cursors.Hand;
            buttonImport.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            buttonImport.GradientColor = Color.FromArgb(192, 211, 235);
            buttonImport.ImageAlign = ContentAlignment.TopLeft;
            buttonImport.Location = new Point(625, 1);
            buttonImport.Margin = new Padding(3, 1, 3, 3);
            buttonImport.Name = "buttonImport";
            buttonImport.Size = new Size(83, 23);
            buttonImport.TabIndex = 0;
            buttonImport.Text = "Excel导入";
            buttonImport.TextAlign = ContentAlignment.TopRight;
            buttonImport.UseVisualStyleBackColor = false;
            buttonImport.Click += buttonImport_Click;
            // 
            // buttonExport
            // 
            buttonExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonExport.BackColor = Color.FromArgb(187, 206, 230);
            buttonExport.Cursor = Cursors.Hand;
            buttonExport.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            buttonExport.GradientColor = Color.FromArgb(192, 211, 235);
            buttonExport.ImageAlign = ContentAlignment.TopLeft;
            buttonExport.Location = new Point(537, 1);
            buttonExport.Margin = new Padding(3, 1, 3, 3);
            buttonExport.Name = "buttonExport";
            buttonExport.Size = new Size(83, 23);
            buttonExport.TabIndex = 1;
            buttonExport.Text = "Excel导出";
            buttonExport.TextAlign = ContentAlignment.TopRight;
            buttonExport.UseVisualStyleBackColor = false;
            buttonExport.Click += buttonExport_Click;
            // 
            // c1DockingTabCustorm
            // 
            c1DockingTabCustorm.Controls.Add(c1DockingTabPage1);
            c1DockingTabCustorm.Controls.Add(c1DockingTabPage6);
            c1DockingTabCustorm.Dock = DockStyle.Fill;
            c1DockingTabCustorm.Location = new Point(0, 0);
            c1DockingTabCustorm.Name = "c1DockingTabCustorm";
            c1DockingTabCustorm.SelectedIndex = 1;
            c1DockingTabCustorm.Size = new Size(725, 147);
            c1DockingTabCustorm.TabIndex = 0;
            c1DockingTabCustorm.TabsSpacing = 5;
            c1DockingTabCustorm.TabStyle = TabStyleEnum.Office2007;
            c1DockingTabCustorm.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            c1DockingTabCustorm.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage1
            // 
            c1DockingTabPage1.Controls.Add(panel2);
            c1DockingTabPage1.Controls.Add(panel1);
            c1DockingTabPage1.Location = new Point(1, 25);
            c1DockingTabPage1.Name = "c1DockingTabPage1";
            c1DockingTabPage1.Size = new Size(723, 121);
            c1DockingTabPage1.TabIndex = 0;
            c1DockingTabPage1.Text = "1.设计依据";
            // 
            // panel2
            // 
            panel2.BackColor = Color.Transparent;
            panel2.Controls.Add(textBoxDesignFoundation);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 22);
            panel2.Name = "panel2";
            panel2.Size = new Size(723, 99);
            panel2.TabIndex = 7;
            // 
            // textBoxDesignFoundation
            // 
            textBoxDesignFoundation.AcceptsReturn = true;
            textBoxDesignFoundation.BackColor = Color.White;
            textBoxDesignFoundation.Dock = DockStyle.Fill;
            textBoxDesignFoundation.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            textBoxDesignFoundation.Location = new Point(0, 0);
            textBoxDesignFoundation.MaxByteLength = 0;
            textBoxDesignFoundation.Multiline = true;
            textBoxDesignFoundation.Name = "textBoxDesignFoundation";
            textBoxDesignFoundation.ScrollBars = ScrollBars.Vertical;
            textBoxDesignFoundation.Size = new Size(723, 99);
            textBoxDesignFoundation.TabIndex = 0;
            textBoxDesignFoundation.TextChanged += textBox_TextChanged;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Transparent;
            panel1.Controls.Add(label1);
            panel1.Controls.Add(labelDesignFoundation);
            panel1.Controls.Add(label2);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(723, 22);
            panel1.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Location = new Point(18, 7);
            label1.Name = "label1";
            label1.Size = new Size(53, 12);
            label1.TabIndex = 0;
            label1.Text = "尚能输入";
            // 
            // labelDesignFoundation
            // 
            labelDesignFoundation.AutoSize = true;
            labelDesignFoundation.BackColor = Color.Transparent;
            labelDesignFoundation.ForeColor = Color.Red;
            labelDesignFoundation.Location = new Point(71, 7);
            labelDesignFoundation.Name = "labelDesignFoundation";
            labelDesignFoundation.Size = new Size(29, 12);
            labelDesignFoundation.TabIndex = 1;
            labelDesignFoundation.Text = "2000";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = Color.Transparent;
            label2.Location = new Point(100, 7);
            label2.Name = "label2";
            label2.Size = new Size(41, 12);
            label2.TabIndex = 2;
            label2.Text = "个字符";
            // 
            // panelInvest
            // 
            panelInvest.BackColor = Color.FromArgb(226, 230, 240);
            panelInvest.Controls.Add(c1DockingTab2);
            panelInvest.Dock = DockStyle.Top;
            panelInvest.Location = new Point(0, 147);
            panelInvest.Name = "panelInvest";
            panelInvest.Size = new Size(725, 76);
            panelInvest.TabIndex = 2;
            // 
            // c1DockingTab2
            // 
            c1DockingTab2.Controls.Add(c1DockingTabPage2);
            c1DockingTab2.Dock = DockStyle.Fill;
            c1DockingTab2.Location = new Point(0, 0);
            c1DockingTab2.Name = "c1DockingTab2";
            c1DockingTab2.Size = new Size(725, 76);
            c1DockingTab2.TabIndex = 0;
            c1DockingTab2.TabsSpacing = 5;
            c1DockingTab2.TabStyle = TabStyleEnum.Office2007;
            c1DockingTab2.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            c1DockingTab2.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage2
            // 
            c1DockingTabPage2.Controls.Add(c1NumericEditStaticInvest);
            c1DockingTabPage2.Controls.Add(c1NumericEditDynamicInvest);
            c1DockingTabPage2.Controls.Add(labelDynamicInvest);
            c1DockingTabPage2.Controls.Add(labelStaticInvest);
            c1DockingTabPage2.Location = new Point(1, 25);
            c1DockingTabPage2.Name = "c1DockingTabPage2";
            c1DockingTabPage2.Size = new Size(723, 50);
            c1DockingTabPage2.TabIndex = 0;
            c1DockingTabPage2.Text = "2.工程投资";
            // 
            // c1NumericEditStaticInvest
            // 
            c1NumericEditStaticInvest.BorderColor = Color.FromArgb(177, 187, 214);
            c1NumericEditStaticInvest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            c1NumericEditStaticInvest.Calculator.BackColor = Color.FromArgb(227, 239, 255);
            c1NumericEditStaticInvest.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1NumericEditStaticInvest.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1NumericEditStaticInvest.Location = new Point(405, 14);
            c1NumericEditStaticInvest.Name = "c1NumericEditStaticInvest";
            c1NumericEditStaticInvest.Size = new Size(140, 19);
            c1NumericEditStaticInvest.TabIndex = 3;
            c1NumericEditStaticInvest.Tag = null;
            c1NumericEditStaticInvest.ValueChanged += numericEdit_ValueChanged;
            // 
            // c1NumericEditDynamicInvest
            // 
            c1NumericEditDynamicInvest.BorderColor = Color.FromArgb(177, 187, 214);
            c1NumericEditDynamicInvest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            c1NumericEditDynamicInvest.Calculator.BackColor = Color.FromArgb(227, 239, 255);
            c1NumericEditDynamicInvest.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1NumericEditDynamicInvest.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1NumericEditDynamicInvest.Location = new Point(113, 14);
            c1NumericEditDynamicInvest.Name = "c1NumericEditDynamicInvest";
            c1NumericEditDynamicInvest.Size = new Size(140, 19);
            c1NumericEditDynamicInvest.TabIndex = 1;
            c1NumericEditDynamicInvest.Tag = null;
            c1NumericEditDynamicInvest.ValueChanged += numericEdit_ValueChanged;
            // 
            // labelDynamicInvest
            // 
            labelDynamicInvest.BackColor = Color.Transparent;
            labelDynamicInvest.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            labelDynamicInvest.Location = new Point(18, 18);
            labelDynamicInvest.Name = "labelDynamicInvest";
            labelDynamicInvest.Size = new Size(105, 16);
            labelDynamicInvest.TabIndex = 0;
            labelDynamicInvest.Text = "工程动态投资：";
            // 
            // labelStaticInvest
            // 
            labelStaticInvest.BackColor = Color.Transparent;
            labelStaticInvest.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            labelStaticInvest.Location = new Point(263, 17);
            labelStaticInvest.Name = "labelStaticInvest";
            labelStaticInvest.Size = new Size(126, 14);
            labelStaticInvest.TabIndex = 2;
            labelStaticInvest.Text = "其中，工程静态投资：";
            // 
            // panelProjectSummary
            // 
            panelProjectSummary.BackColor = Color.FromArgb(226, 230, 240);
            panelProjectSummary.Controls.Add(c1DockingTab3);
            panelProjectSummary.Dock = DockStyle.Top;
            panelProjectSummary.Location = new Point(0, 223);
            panelProjectSummary.Name = "panelProjectSummary";
            panelProjectSummary.Size = new Size(725, 147);
            panelProjectSummary.TabIndex = 3;
            // 
            // c1DockingTab3
            // 
            c1DockingTab3.Controls.Add(c1DockingTabPage3);
            c1DockingTab3.Dock = DockStyle.Fill;
            c1DockingTab3.Location = new Point(0, 0);
            c1DockingTab3.Name = "c1DockingTab3";
            c1DockingTab3.Size = new Size(725, 147);
            c1DockingTab3.TabIndex = 0;
            c1DockingTab3.TabsSpacing = 5;
            c1DockingTab3.TabStyle = TabStyleEnum.Office2007;
            c1DockingTab3.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            c1DockingTab3.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage3
            // 
            c1DockingTabPage3.Controls.Add(panel3);
            c1DockingTabPage3.Controls.Add(panel4);
            c1DockingTabPage3.Location = new Point(1, 25);
            c1DockingTabPage3.Name = "c1DockingTabPage3";
            c1DockingTabPage3.Size = new Size(723, 121);
            c1DockingTabPage3.TabIndex = 0;
            c1DockingTabPage3.Text = "3.工程概况";
            // 
            // panel3
            // 
            panel3.BackColor = Color.Transparent;
            panel3.Controls.Add(textBoxProjectSummary);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 22);
            panel3.Name = "panel3";
            panel3.Size = new Size(723, 99);
            panel3.TabIndex = 9;
            // 
            // textBoxProjectSummary
            // 
            textBoxProjectSummary.AcceptsReturn = true;
            textBoxProjectSummary.BackColor = Color.White;
            textBoxProjectSummary.Dock = DockStyle.Fill;
            textBoxProjectSummary.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            textBoxProjectSummary.Location = new Point(0, 0);
            textBoxProjectSummary.MaxByteLength = 0;
            textBoxProjectSummary.Multiline = true;
            textBoxProjectSummary.Name = "textBoxProjectSummary";
            textBoxProjectSummary.ScrollBars = ScrollBars.Vertical;
            textBoxProjectSummary.Size = new Size(723, 99);
            textBoxProjectSummary.TabIndex = 0;
            textBoxProjectSummary.TextChanged += textBox_TextChanged;
            // 
            // panel4
            // 
            panel4.BackColor = Color.Transparent;
            panel4.Controls.Add(label3);
            panel4.Controls.Add(labelProjectSummary);
            panel4.Controls.Add(label5);
            panel4.Dock = DockStyle.Top;
            panel4.Location = new Point(0, 0);
            panel4.Name = "panel4";
            panel4.Size = new Size(723, 22);
            panel4.TabIndex = 0;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = Color.Transparent;
            label3.Location = new Point(18, 7);
            label3.Name = "label3";
            label3.Size = new Size(53, 12);
            label3.TabIndex = 0;
            label3.Text = "尚能输入";
            // 
            // labelProjectSummary
            // 
            labelProjectSummary.AutoSize = true;
            labelProjectSummary.BackColor = Color.Transparent;
            labelProjectSummary.ForeColor = Color.Red;
            labelProjectSummary.Location = new Point(71, 7);
            labelProjectSummary.Name = "labelProjectSummary";
            labelProjectSummary.Size = new Size(29, 12);
            labelProjectSummary.TabIndex = 1;
            labelProjectSummary.Text = "2000";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Location = new Point(100, 7);
            label5.Name = "label5";
            label5.Size = new Size(41, 12);
            label5.TabIndex = 2;
            label5.Text = "个字符";
            // 
            // panelWeaveFoundation
            // 
            panelWeaveFoundation.BackColor = Color.FromArgb(226, 230, 240);
            panelWeaveFoundation.Controls.Add(c1DockingTab4);
            panelWeaveFoundation.Dock = DockStyle.Top;
            panelWeaveFoundation.Location = new Point(0, 370);
            panelWeaveFoundation.Name = "panelWeaveFoundation";
            panelWeaveFoundation.Size = new Size(725, 150);
            panelWeaveFoundation.TabIndex = 4;
            // 
            // c1DockingTab4
            // 
            c1DockingTab4.Controls.Add(c1DockingTabPage4);
            c1DockingTab4.Dock = DockStyle.Fill;
            c1DockingTab4.Location = new Point(0, 0);
            c1DockingTab4.Name = "c1DockingTab4";
            c1DockingTab4.Size = new Size(725, 150);
            c1DockingTab4.TabIndex = 0;
            c1DockingTab4.TabsSpacing = 5;
            c1DockingTab4.TabStyle = TabStyleEnum.Office2007;
            c1DockingTab4.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            c1DockingTab4.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage4
            // 
            c1DockingTabPage4.Controls.Add(panel5);
            c1DockingTabPage4.Controls.Add(panel6);
            c1DockingTabPage4.Location = new Point(1, 25);
            c1DockingTabPage4.Name = "c1DockingTabPage4";
            c1DockingTabPage4.Size = new Size(723, 124);
            c1DockingTabPage4.TabIndex = 0;
            c1DockingTabPage4.Text = "4.编制依据";
            // 
            // panel5
            // 
            panel5.BackColor = Color.Transparent;
            panel5.Controls.Add(textBoxWeaveFoundation);
            panel5.Dock = DockStyle.Fill;
            panel5.Location = new Point(0, 22);
            panel5.Name = "panel5";
            panel5.Size = new Size(723, 102);
            panel5.TabIndex = 9;
            // 
            // textBoxWeaveFoundation
            // 
            textBoxWeaveFoundation.AcceptsReturn = true;
            textBoxWeaveFoundation.BackColor = Color.White;
            textBoxWeaveFoundation.Dock = DockStyle.Fill;
            textBoxWeaveFoundation.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            textBoxWeaveFoundation.Location = new Point(0, 0);
            textBoxWeaveFoundation.MaxByteLength = 0;
            textBoxWeaveFoundation.Multiline = true;
            textBoxWeaveFoundation.Name = "textBoxWeaveFoundation";
            textBoxWeaveFoundation.ScrollBars = ScrollBars.Vertical;
            textBoxWeaveFoundation.Size = new Size(723, 102);
            textBoxWeaveFoundation.TabIndex = 0;
            textBoxWeaveFoundation.TextChanged += textBox_TextChanged;
            // 
            // panel6
            // 
            panel6.BackColor = Color.Transparent;
            panel6.Controls.Add(label6);
            panel6.Controls.Add(labelWeaveFoundation);
            panel6.Controls.Add(label8);
            panel6.Dock = DockStyle.Top;
            panel6.Location = new Point(0, 0);
            panel6.Name = "panel6";
            panel6.Size = new Size(723, 22);
            panel6.TabIndex = 0;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = Color.Transparent;
            label6.Location = new Point(18, 7);
            label6.Name = "label6";
            label6.Size = new Size(53, 12);
            label6.TabIndex = 0;
            label6.Text = "尚能输入";
            // 
            // labelWeaveFoundation
            // 
            labelWeaveFoundation.AutoSize = true;
            labelWeaveFoundation.BackColor = Color.Transparent;
            labelWeaveFoundation.ForeColor = Color.Red;
            labelWeaveFoundation.Location = new Point(71, 7);
            labelWeaveFoundation.Name = "labelWeaveFoundation";
            labelWeaveFoundation.Size = new Size(29, 12);
            labelWeaveFoundation.TabIndex = 5;
            labelWeaveFoundation.Text = "2000";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.BackColor = Color.Transparent;
            label8.Location = new Point(100, 7);
            label8.Name = "label8";
            label8.Size = new Size(41, 12);
            label8.TabIndex = 1;
            label8.Text = "个字符";
            // 
            // panelWeaveMethod
            // 
            panelWeaveMethod.BackColor = Color.FromArgb(226, 230, 240);
            panelWeaveMethod.Controls.Add(c1DockingTab5);
            panelWeaveMethod.Dock = DockStyle.Fill;
            panelWeaveMethod.Location = new Point(0, 520);
            panelWeaveMethod.Name = "panelWeaveMethod";
            panelWeaveMethod.Size = new Size(725, 152);
            panelWeaveMethod.TabIndex = 5;
            // 
            // c1DockingTab5
            // 
            c1DockingTab5.Controls.Add(c1DockingTabPage5);
            c1DockingTab5.Dock = DockStyle.Fill;
            c1DockingTab5.Location = new Point(0, 0);
            c1DockingTab5.Name = "c1DockingTab5";
            c1DockingTab5.Size = new Size(725, 152);
            c1DockingTab5.TabIndex = 0;
            c1DockingTab5.TabsSpacing = 5;
            c1DockingTab5.TabStyle = TabStyleEnum.Office2007;
            c1DockingTab5.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            c1DockingTab5.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage5
            // 
            c1DockingTabPage5.Controls.Add(panel7);
            c1DockingTabPage5.Controls.Add(panel8);
            c1DockingTabPage5.Location = new Point(1, 25);
            c1DockingTabPage5.Name = "c1DockingTabPage5";
            c1DockingTabPage5.Size = new Size(723, 126);
            c1DockingTabPage5.TabIndex = 0;
            c1DockingTabPage5.Text = "5.编制方法";
            // 
            // panel7
            // 
            panel7.BackColor = Color.Transparent;
            panel7.Controls.Add(textBoxWeaveMethod);
            panel7.Dock = DockStyle.Fill;
            panel7.Location = new Point(0, 22);
            panel7.Name = "panel7";
            panel7.Size = new Size(723, 104);
            panel7.TabIndex = 9;
            // 
            // textBoxWeaveMethod
            // 
            textBoxWeaveMethod.AcceptsReturn = true;
            textBoxWeaveMethod.BackColor = Color.White;
            textBoxWeaveMethod.Dock = DockStyle.Fill;
            textBoxWeaveMethod.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            textBoxWeaveMethod.Location = new Point(0, 0);
            textBoxWeaveMethod.MaxByteLength = 0;
            textBoxWeaveMethod.Multiline = true;
            textBoxWeaveMethod.Name = "textBoxWeaveMethod";
            textBoxWeaveMethod.ScrollBars = ScrollBars.Vertical;
            textBoxWeaveMethod.Size = new Size(723, 104);
            textBoxWeaveMethod.TabIndex = 0;
            textBoxWeaveMethod.TextChanged += textBox_TextChanged;
            // 
            // panel8
            // 
            panel8.BackColor = Color.Transparent;
            panel8.Controls.Add(label9);
            panel8.Controls.Add(labelWeaveMethod);
            panel8.Controls.Add(label11);
            panel8.Dock = DockStyle.Top;
            panel8.Location = new Point(0, 0);
            panel8.Name = "panel8";
            panel8.Size = new Size(723, 22);
            panel8.TabIndex = 0;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.BackColor = Color.Transparent;
            label9.Location = new Point(18, 7);
            label9.Name = "label9";
            label9.Size = new Size(53, 12);
            label9.TabIndex = 0;
            label9.Text = "尚能输入";
            // 
            // labelWeaveMethod
            // 
            labelWeaveMethod.AutoSize = true;
            labelWeaveMethod.BackColor = Color.Transparent;
            labelWeaveMethod.ForeColor = Color.Red;
            labelWeaveMethod.Location = new Point(71, 7);
            labelWeaveMethod.Name = "labelWeaveMethod";
            labelWeaveMethod.Size = new Size(29, 12);
            labelWeaveMethod.TabIndex = 1;
            labelWeaveMethod.Text = "2000";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.BackColor = Color.Transparent;
            label11.Location = new Point(100, 7);
            label11.Name = "label11";
            label11.Size = new Size(41, 12);
            label11.TabIndex = 2;
            label11.Text = "个字符";
            // 
            // checkBoxCustom
            // 
            checkBoxCustom.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            checkBoxCustom.AutoSize = true;
            checkBoxCustom.BackColor = Color.FromArgb(187, 206, 230);
            checkBoxCustom.Location = new Point(370, 5);
            checkBoxCustom.Margin = new Padding(3, 5, 3, 3);
            checkBoxCustom.Name = "checkBoxCustorm";
            checkBoxCustom.Size = new Size(84, 16);
            checkBoxCustom.TabIndex = 2;
            checkBoxCustom.Text = "自定义格式";
            checkBoxCustom.UseVisualStyleBackColor = false;
            checkBoxCustom.Click += checkBoxCustorm_Click;
            // 
            // c1DockingTabPage6
            // 
            c1DockingTabPage6.Controls.Add(textBoxCustom);
            c1DockingTabPage6.Controls.Add(panel9);
            c1DockingTabPage6.Location = new Point(1, 25);
            c1DockingTabPage6.Name = "c1DockingTabPage6";
            c1DockingTabPage6.Size = new Size(723, 121);
            c1DockingTabPage6.TabIndex = 1;
            c1DockingTabPage6.Text = "编制说明";
            // 
            // textBoxCustom
            // 
            textBoxCustom.AcceptsReturn = true;
            textBoxCustom.BackColor = Color.White;
            textBoxCustom.Dock = DockStyle.Fill;
            textBoxCustom.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            textBoxCustom.Location = new Point(0, 22);
            textBoxCustom.MaxByteLength = 0;
            textBoxCustom.Multiline = true;
            textBoxCustom.Name = "textBoxCustom";
            textBoxCustom.ScrollBars = ScrollBars.Vertical;
            textBoxCustom.Size = new Size(723, 99);
            textBoxCustom.TabIndex = 2;
            // 
            // panel9
            // 
            panel9.BackColor = Color.Transparent;
            panel9.Controls.Add(label4);
            panel9.Controls.Add(labelCustomCount);
            panel9.Controls.Add(label10);
            panel9.Dock = DockStyle.Top;
            panel9.Location = new Point(0, 0);
            panel9.Name = "panel9";
            panel9.Size = new Size(723, 22);
            panel9.TabIndex = 1;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = Color.Transparent;
            label4.Location = new Point(18, 7);
            label4.Name = "label4";
            label4.Size = new Size(53, 12);
            label4.TabIndex = 0;
            label4.Text = "尚能输入";
            // 
            // labelCustomCount
            // 
            labelCustomCount.AutoSize = true;
            labelCustomCount.BackColor = Color.Transparent;
            labelCustomCount.ForeColor = Color.Red;
            labelCustomCount.Location = new Point(71, 7);
            labelCustomCount.Name = "labelCustormCount";
            labelCustomCount.Size = new Size(29, 12);
            labelCustomCount.TabIndex = 1;
            labelCustomCount.Text = "2000";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.BackColor = Color.Transparent;
            label10.Location = new Point(100, 7);
            label10.Name = "label10";
            label10.Size = new Size(41, 12);
            label10.TabIndex = 2;
            label10.Text = "个字符";
            // 
            // menuStripTool
            // 
            menuStripTool.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            menuStripTool.BackColor = Color.FromArgb(187, 206, 230);
            menuStripTool.Dock = DockStyle.None;
            menuStripTool.Items.AddRange(new ToolStripItem[] { toolStripMenuItemSystem });
            menuStripTool.Location = new Point(459, 1);
            menuStripTool.Name = "menuStripTool";
            menuStripTool.Size = new Size(73, 24);
            menuStripTool.TabIndex = 3;
            menuStripTool.Text = "menuStrip1";
            // 
            // toolStripMenuItemSystem
            // 
            toolStripMenuItemSystem.Name = "toolStripMenuItemSystem";
            toolStripMenuItemSystem.Size = new Size(65, 20);
            toolStripMenuItemSystem.Text = "插入变量";
            // 
            // UserControlWeaveIntroduceList
            // 
            AutoScaleMode = AutoScaleMode.None;
            AutoScroll = true;
            BackColor = Color.Transparent;
            Controls.Add(panelWeaveMethod);
            Controls.Add(panelWeaveFoundation);
            Controls.Add(panelProjectSummary);
            Controls.Add(panelInvest);
            Controls.Add(panelDesignFoundation);
            Name = "UserControlWeaveIntroduceList";
            Size = new Size(725, 672);
            Load += UserControlWeaveIntroduceList_Load;
            Resize += UserControlWeaveIntroduceList_Resize;
            panelDesignFoundation.ResumeLayout(false);
            panelDesignFoundation.PerformLayout();
            ((ISupportInitialize)c1DockingTabCustorm).EndInit();
            c1DockingTabCustorm.ResumeLayout(false);
            c1DockingTabPage1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panelInvest.ResumeLayout(false);
            ((ISupportInitialize)c1DockingTab2).EndInit();
            c1DockingTab2.ResumeLayout(false);
            c1DockingTabPage2.ResumeLayout(false);
            ((ISupportInitialize)c1NumericEditStaticInvest).EndInit();
            ((ISupportInitialize)c1NumericEditDynamicInvest).EndInit();
            panelProjectSummary.ResumeLayout(false);
            ((ISupportInitialize)c1DockingTab3).EndInit();
            c1DockingTab3.ResumeLayout(false);
            c1DockingTabPage3.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panelWeaveFoundation.ResumeLayout(false);
            ((ISupportInitialize)c1DockingTab4).EndInit();
            c1DockingTab4.ResumeLayout(false);
            c1DockingTabPage4.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panelWeaveMethod.ResumeLayout(false);
            ((ISupportInitialize)c1DockingTab5).EndInit();
            c1DockingTab5.ResumeLayout(false);
            c1DockingTabPage5.ResumeLayout(false);
            panel7.ResumeLayout(false);
            panel7.PerformLayout();
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            c1DockingTabPage6.ResumeLayout(false);
            c1DockingTabPage6.PerformLayout();
            panel9.ResumeLayout(false);
            panel9.PerformLayout();
            menuStripTool.ResumeLayout(false);
            menuStripTool.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// 点击关闭按钮执行
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base handler runs first, and the detaching follows.
            base.OnHandleDestroyed(e);
            // Every exception from the teardown below is swallowed, so closing never fails here.
            try
            {
                // The button, load and resize handlers are detached so nothing in this control
                // runs after its handle is gone.
                buttonImport.Click -= buttonImport_Click;
                buttonExport.Click -= buttonExport_Click;
                textBoxDesignFoundation.TextChanged -= textBox_TextChanged;
                c1NumericEditStaticInvest.ValueChanged -= numericEdit_ValueChanged;
                c1NumericEditDynamicInvest.ValueChanged -= numericEdit_ValueChanged;
                textBoxProjectSummary.TextChanged -= textBox_TextChanged;
                textBoxWeaveFoundation.TextChanged -= textBox_TextChanged;
                textBoxWeaveMethod.TextChanged -= textBox_TextChanged;
                textBoxCustom.TextChanged -= textBox_TextChanged;
                // Load and Resize are detached too, so a later handle creation does not rebind.
                Load -= UserControlWeaveIntroduceList_Load;
                Resize -= UserControlWeaveIntroduceList_Resize;

                // This reverses the height added to the summary panel in the style 1 layout.
                panelProjectSummary.Height -= panelInvest.Height;

                // These repeat removals made just above. A second removal of a handler that is
                // already gone does nothing.
                textBoxDesignFoundation.TextChanged -= textBox_TextChanged;
                textBoxProjectSummary.TextChanged -= textBox_TextChanged;
                textBoxWeaveFoundation.TextChanged -= textBox_TextChanged;
                textBoxWeaveMethod.TextChanged -= textBox_TextChanged;
                c1NumericEditDynamicInvest.ValueChanged -= numericEdit_ValueChanged;
                c1NumericEditStaticInvest.ValueChanged -= numericEdit_ValueChanged;
                // VisibleChanged is detached last.
                VisibleChanged -= UserControlWeaveIntroduceList_Enter;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// The check state is saved to the project at once and the layout is redrawn.
        /// </summary>
        private void checkBoxCustorm_Click(object sender, EventArgs e)
        {
            // For a CheckBox, Click is raised after the state toggles, so Checked already holds
            // the new value here.
            m_projectEntity.CustomMakeDescription = checkBoxCustom.Checked ;
            m_projectEntity.IsEdit = true;
            // The layout is redrawn at once, so the mode change takes effect without reloading.
            UpdateBillView();
        }

        /// <summary>
        /// Leaves exactly the given pages in the tab control, in the order given, and keeps the
        /// current selection if it survives. Otherwise the first tab is selected.
        /// </summary>
        private void ShowTab(params C1DockingTabPage[] pages)
        {
            // BeginUpdate and EndUpdate wrap the changes so the tab control redraws once.
            c1DockingTabCustorm.BeginUpdate();
            // The selection is captured before any removal, which may change it.
            C1DockingTabPage selectPage = c1DockingTabCustorm.SelectedTab;

            // Removal goes backwards, so the indexes of pages not yet visited do not shift.
            for (int i = c1DockingTabCustorm.TabPages.Count - 1; i >= 0; i--)
            {
                C1DockingTabPage page = c1DockingTabCustorm.TabPages[i];
                if (!pages.Contains(page))
                {
                    c1DockingTabCustorm.TabPages.Remove(page);
                }
            }

            // For example, switching to free-form mode passes page 6 only. Page 1 is removed
            // above, and page 6, already present, stays.
            InsertTab(pages);

            if (c1DockingTabCustorm.SelectedTab != selectPage)
            {
                if (pages.Contains(selectPage))
                {
                    c1DockingTabCustorm.SelectedTab = selectPage;
                }
                else
                {
                    // For example, leaving free-form mode removes the selected page 6, so the
                    // first remaining tab, page 1, is selected.
                    c1DockingTabCustorm.SelectedIndex = 0;
                }
            }
            c1DockingTabCustorm.EndUpdate();
        }

        /// <summary>
        /// Removes each given page that is present. Pages not in the tab control are skipped.
        /// </summary>
        private void RemoveTab(params C1DockingTabPage[] pages)
        {
            foreach (C1DockingTabPage page in pages)
            {
                if (c1DockingTabCustorm.TabPages.Contains(page))
                    c1DockingTabCustorm.TabPages.Remove(page);
            }
        }

        /// <summary>
        /// Each missing page is inserted at its position in the argument list. This relies on the
        /// pages already present keeping that relative order.
        /// </summary>
        private void InsertTab(params C1DockingTabPage[] pages)
        {
            for (int i = 0; i < pages.Length; i++)
            {
                C1DockingTabPage page = pages[i];
                if (!c1DockingTabCustorm.TabPages.Contains(page))
                {
                    // For example, ShowTab(page1) on a tab control that holds nothing inserts page
                    // 1 at index 0.
                    c1DockingTabCustorm.TabPages.Insert(i, page);
                }
            }
        }

                 
        /// <summary>
        /// components stays null unless the designer creates one, and Dispose checks for that.
        /// </summary>
        private IContainer components = null;
        #region 组件声明
     
        /// <summary>
        /// The five top-level panels stack vertically. UpdateBillView and Resize change their
        /// sizes, docking and visibility.
        /// </summary>
        private Panel panelDesignFoundation;
        private Panel panelInvest;
        private Panel panelProjectSummary;
        private Panel panelWeaveFoundation;
        private Panel panelWeaveMethod;       
        private C1DockingTab c1DockingTabCustorm;
        private C1DockingTabPage c1DockingTabPage1;
        private C1DockingTab c1DockingTab2;
        private C1DockingTabPage c1DockingTabPage2;
        private C1NumericEditExtend c1NumericEditStaticInvest;
        private C1NumericEditExtend c1NumericEditDynamicInvest;
        private Label labelDynamicInvest;
        private Label labelStaticInvest;
        private TextBoxExtend textBoxDesignFoundation;
        private C1DockingTab c1DockingTab3;
        private C1DockingTab c1DockingTab4;
        private C1DockingTabPage c1DockingTabPage4;
        private C1DockingTab c1DockingTab5;
        private C1DockingTabPage c1DockingTabPage5;
        private Label labelDesignFoundation;
        private Label label2;
        private Label label1;
        private Panel panel1;
        private Panel panel2;
        private C1DockingTabPage c1DockingTabPage3;
        private Panel panel3;
        private TextBoxExtend textBoxProjectSummary;
        private Panel panel4;
        private Label label3;
        private Label labelProjectSummary;
        private Label label5;
        private Panel panel5;
        private TextBoxExtend textBoxWeaveFoundation;
        private Panel panel6;
        private Label label6;
        private Label labelWeaveFoundation;
        private Label label8;
        private Panel panel7;
        private TextBoxExtend textBoxWeaveMethod;
        private Panel panel8;
        private Label label9;
        private Label labelWeaveMethod;
        private Label label11;
        private GradientButton buttonImport;
        private GradientButton buttonExport;
        private CheckBox checkBoxCustom;
        private C1DockingTabPage c1DockingTabPage6;
        private TextBoxExtend textBoxCustom;
        private Panel panel9;
        private Label label4;
        private Label labelCustomCount;
        private Label label10;
        private System.Windows.Forms.MenuStrip menuStripTool;
        private ToolStripMenuItem toolStripMenuItemSystem;


        #endregion
        #region 常量变量
        /// <summary>
        /// 编制说明文本框最大长度
        /// </summary>
        private int m_iTextBoxMaxLength = 2000;
        /// <summary>
        /// 编制说明自定义说明长度
        /// </summary>
        private int m_iCustomMaxLength = 6000;
        /// <summary>
        /// (0,0) means the summary panel is in its designer position. See UpdateBillView.
        /// </summary>
        private Point m_panelProjectSummaryLocation = new Point(0, 0);
        /// <summary>
        /// This is set once in the constructor and read by nearly every method. Only the permission
        /// pass checks it for null.
        /// </summary>
        private ProjectEntity m_projectEntity;

        #endregion
        #region 列名称限制
        /// <summary>
        /// These names double as the MakeDescriptionList entry names handled in Load and as the
        /// Excel column headers for import and export.
        /// </summary>
        private const string designFoundationColumn = "设计依据";
        private const string projectSummaryColumn = "工程概况";
        private const string weaveFoundationColumn = "编制依据";
        private const string weaveMethodColumn = "编制方法";
        /// <summary>
        /// An imported sheet must have exactly this many columns and rows, and the columns must
        /// carry the names above.
        /// </summary>
        private const int dataTableColumns = 4;
        /// <summary>
        /// GetWeaveData also produces exactly one row, so an exported sheet meets this count.
        /// </summary>
        private const int dataTableRows = 1;
        //参数到参数中文属性的转换        
        /// <summary>
        /// 参数名称对应字典
        /// </summary>
        Dictionary<string, string> ParameterDictionary = new Dictionary<string, string>();
        #endregion
        
       
    }
}
