/*
 * Edits the user settings dialog, which is backed by the CustomConfig section of the XML document
 * from SystemPathConfig.LoadXml and by four keys under ProjectParameter in system.ini. On load,
 * LoadCustomConfig finds one child node per setting and stores that node in the matching control's
 * Tag. Every change handler later takes the node back from Tag, rewrites its Default attribute and
 * sets m_bConfigChanged. A handler returns early while Tag is still null, so a control whose value
 * is set before its Tag is assigned makes no edit during loading. OK calls
 * SystemPathConfig.SaveXml only when m_bConfigChanged is set, but it always writes the INI keys;
 * Cancel writes neither.
 */
using System;
using System.Windows.Forms;
using Base.BaseSetting;
using C1.Win.C1Command;
using Data.DataAccess;
using Base.CustomControls;
using IniClass;
using Base.BaseData;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace UI.Project.ProjectInfo
{
    public partial class FormCustomConfig : BaseC1From
    {
        /// <summary>
        /// Set by each handler that edits a node, and by LoadCustomConfig when it adds a missing
        /// ProjectAmountFillZero node. buttonOk_Click calls SaveXml and SaveCheckBoxSupplyCode only
        /// while this is true.
        /// </summary>
        private bool m_bConfigChanged = false;

        public FormCustomConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If the document or its root cannot be read, a popup is shown and the method returns, so
        /// no control gets a Tag and the node-editing handlers all return early. After the XML pass
        /// it reads the INI flags. A key counts as on only when its value is exactly "1"; a null
        /// read leaves the designer state in place.
        /// </summary>
        private void FormCustomConfig_Load(object sender, EventArgs e)
        {
            XmlDocumentExtend xmlDoc = SystemPathConfig.LoadXml();
            if (null == xmlDoc)
            {
                PopMessage.PopupMessage("加载配置文件失败！");
                return;
            }
            XmlNodeExtend rootNode = xmlDoc.GetRootNode();
            if (null == rootNode)
            {
                PopMessage.PopupMessage("加载配置文件读取失败！");
                return;
            }
            LoadCustomConfig(rootNode);
            // The keys read here are the same ones buttonOk_Click writes back to this file.
            INIClass iniClass = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
            if (iniClass.IniReadValue("ProjectParameter", "AutoReplaceFileName") != null) checkBoxReplaceFileName.Checked = iniClass.IniReadValue("ProjectParameter", "AutoReplaceFileName").Equals("1");
            if (iniClass.IniReadValue("ProjectParameter", "DisplayExpression") != null) checkBoxDisplayExpression.Checked = iniClass.IniReadValue("ProjectParameter", "DisplayExpression").Equals("1");            
            // AutoHideEarth is read only for the STANDARD area version, as buttonOk_Click writes
            // it only then. On other versions checkBoxEarth keeps its designer state, unchecked.
            if (iniClass.IniReadValue("ProjectParameter", "AutoHideEarth") != null && GlobalVariables.SoftWareAreaType == DefineEnum.SoftAreaVersion.STANDARD) checkBoxEarth.Checked = iniClass.IniReadValue("ProjectParameter", "AutoHideEarth").Equals("1");
            if (iniClass.IniReadValue("ProjectParameter", "CollectFeeContainsDiff") != null) checkBoxContainDiff.Checked = iniClass.IniReadValue("ProjectParameter", "CollectFeeContainsDiff").Equals("1");
            // SystemPathConfig receives the INI values as soon as the dialog loads, whether or not
            // OK is pressed later.
            SystemPathConfig.IsHideEarth = checkBoxEarth.Checked;
            SystemPathConfig.IsCollectFeeContainsDiff = checkBoxContainDiff.Checked;
        }

        /// <summary>
        /// Detaches the handlers wired in the designer and in LoadCustomConfig once the window
        /// handle is gone. Any exception thrown while removing them is caught and ignored, after
        /// the base teardown has already run.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                // This handler is subscribed in LoadCustomConfig rather than in the designer, and
                // it is removed here along with the designer-wired ones.
                this.radioButtonGZ.CheckedChanged -= radioButtonGZ_CheckedChanged;
                this.c1ButtonExtendRation.Click -= c1ButtonExtendAll_Click;
                this.c1ButtonExtendEquipment.Click -= c1ButtonExtendAll_Click;
                this.c1ButtonExtendMaterial.Click -= c1ButtonExtendAll_Click;
                this.c1ButtonExtendBill.Click -= c1ButtonExtendAll_Click;
                this.c1ButtonExtendCombination.Click -= c1ButtonExtendAll_Click;
                this.c1ButtonExtendSingleFee.Click -= c1ButtonExtendAll_Click;
                this.c1ButtonExtendRemark.Click -= c1ButtonExtendAll_Click;
                this.c1ButtonExtendMix.Click -= c1ButtonExtendAll_Click;
                this.c1ButtonExtendBatch.Click -= c1ButtonExtendBatch_Click;
                this.c1ButtonExtendReset.Click -= c1ButtonExtendReset_Click;
                
                this.radioButtonNoAddParentAmount.CheckedChanged -= radioButtonAddParentAmount_CheckedChanged;
                this.radioButtonAddParentAmount.CheckedChanged -= radioButtonAddParentAmount_CheckedChanged;
                this.numericQuantityPrice.ValueChanged -= numericUpDown_ValueChanged;
                this.numericCostTableDigit.ValueChanged -= numericUpDown_ValueChanged;
                this.numericTotalBudgetTableDigit.ValueChanged -= numericUpDown_ValueChanged;
                this.numericOtherFeeTableDigit.ValueChanged -= numericUpDown_ValueChanged;
                this.numericTotalPriceDigit.ValueChanged -= numericUpDown_ValueChanged;
                this.radioButtonNoDivideUnit.CheckedChanged -= radioButtonDivideUnit_CheckedChanged;
                this.radioButtonDivideUnit.CheckedChanged -= radioButtonDivideUnit_CheckedChanged;
                this.comboBoxSaveRange.SelectedValueChanged -= comboBoxSaveRange_SelectedValueChanged;
                this.numericUpDownInterval.ValueChanged -= numericUpDownInterval_ValueChanged;
                this.checkBoxAutoSave.CheckedChanged -= checkBoxAutoSave_CheckedChanged;

                this.c1ButtonExtendCancel.Click -= new System.EventHandler(this.buttonCancel_Click);
                this.c1ButtonExtendOK.Click -= new System.EventHandler(this.buttonOk_Click);

                this.Load -= new System.EventHandler(this.FormCustomConfig_Load);
                this.Paint -= new PaintEventHandler(this.FormCustomConfig_Paint);
                panelColor.Paint -= new PaintEventHandler(panelColor_Paint);
                panelCalc.Paint -= new PaintEventHandler(panelCalc_Paint);
                panelBackup.Paint -= new PaintEventHandler(panelBackup_Paint);
                panelOther.Paint -= new PaintEventHandler(panelOther_Paint);
                panelProjectAmountFillZero.Paint -= new PaintEventHandler(panelProjectAmountFillZero_Paint);
            }
            catch (System.Exception)
            { }
        }

        /// <summary>
        /// The as-cast assumes the sender is a Form; only the form's own Paint event is wired here.
        /// The gradient covers the whole client area.
        /// </summary>
        private void FormCustomConfig_Paint(object sender, PaintEventArgs e)
        {
            Form form = sender as Form;
            ColorStyle.SetBackground(form.ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }
        #region 初始化控件数据
        /// <summary>
        /// Binds controls in a fixed order: calculation settings, background colours, auto-save and
        /// catalog memory, then the fill-zero flag. A missing required node shows a popup and
        /// returns, which leaves every later section unbound. ParentZero, ProjectAmountFillZero and
        /// the nodes handled by FillNumberBox are created instead when absent. A Default of exactly
        /// "false" means off, and any other value means on.
        /// </summary>
        private void LoadCustomConfig(XmlNodeExtend rootNode)
        {
            XmlNodeExtend customConfigNode = rootNode.GetFirstChildByName("CustomConfig");
            if(null == customConfigNode)
            {
                PopMessage.PopupMessage("加载用户自定义设置节点失败！");
                return;
            }
            #region 计算
            XmlNodeExtend digitNode = customConfigNode.GetFirstChildByName("DivideUnit");
            if(null == digitNode)
            {
                PopMessage.PopupMessage("加载用户自定义设置节点失败！");
                return;
            }
            // Checked is set here before Tag is assigned, so the CheckedChanged events raised now
            // find a null Tag and neither write the node nor set m_bConfigChanged.
            if (digitNode.GetAttribute("Default").Equals("false"))
            {
                radioButtonNoDivideUnit.Checked = true;
                radioButtonDivideUnit.Checked = false;
            }
            else
            {
                radioButtonNoDivideUnit.Checked = false;
                radioButtonDivideUnit.Checked = true;
            }
            // Both divide-unit buttons share this one node, which is held only on
            // radioButtonDivideUnit. The handler reads it from there whichever button raised the
            // event.
            radioButtonDivideUnit.Tag = digitNode;

            XmlNodeExtend addParentNode = customConfigNode.GetFirstChildByName("AddParentAmount");
            if (null == addParentNode)
            {
                PopMessage.PopupMessage("加载用户自定义设置节点失败！");
                return;
            }
            if (addParentNode.GetAttribute("Default").Equals("false"))
            {
                radioButtonNoAddParentAmount.Checked = true;
                radioButtonAddParentAmount.Checked = false;
            }
            else
            {
                radioButtonNoAddParentAmount.Checked = false;
                radioButtonAddParentAmount.Checked = true;
            }
            // Same arrangement as the divide-unit pair: one node, stored on
            // radioButtonAddParentAmount and read by both buttons' shared handler.
            radioButtonAddParentAmount.Tag = addParentNode;

            // An absent ParentZero node is added with Default "false" rather than treated as an
            // error. Unlike ProjectAmountFillZero below, adding it does not set m_bConfigChanged,
            // so on its own it does not make OK call SaveXml.
            XmlNodeExtend parentZeroNode = customConfigNode.GetFirstChildByName("ParentZero");
            if (null == parentZeroNode)
            {
                parentZeroNode = new XmlNodeExtend();
                parentZeroNode.Name = "ParentZero";
                parentZeroNode.SetAttribute("Default", "false");
                customConfigNode.AddChild(parentZeroNode);
            }
            if (parentZeroNode.GetAttribute("Default").Equals("false"))
            {
                cIgnoreWhenParentZero.Checked= false;
            }
            else
            {
                cIgnoreWhenParentZero.Checked = true;
            }
            cIgnoreWhenParentZero.Tag = parentZeroNode;


            // Each call binds one NumericUpDown to the CustomConfig child with the given name. For
            // example, numericQuantityPrice reads and, through numericUpDown_ValueChanged, later
            // writes the QuantityPrice node.
            FillNumberBox(customConfigNode, numericTotalPriceDigit, "TotalPriceDigit");
            FillNumberBox(customConfigNode, numericCostTableDigit, "CostTableDigit");
            FillNumberBox(customConfigNode, numericOtherFeeTableDigit, "OtherFeeTableDigit");
            FillNumberBox(customConfigNode, numericTotalBudgetTableDigit, "TotalBudgetTableDigit");
            FillNumberBox(customConfigNode, numericQuantityPrice, "QuantityPrice");
            FillNumberBox(customConfigNode, numericModulsDigit, "ModulsDigit");
            // The GZ button is checked when IsReBuildBillCode is true, and Standard when it is
            // false. radioButtonGZ_CheckedChanged is attached only after these assignments, so
            // loading does not mark the configuration changed.
            radioButtonGZ.Checked = SystemPathConfig.IsReBuildBillCode;
            radioButtonStandard.Checked = !SystemPathConfig.IsReBuildBillCode;
            // This visibility later decides, through checkBoxEarth.Visible, whether
            // SaveCheckBoxSupplyCode may set IsHideEarth.
            groupBoxEarth.Visible = GlobalVariables.SoftWareAreaType == DefineEnum.SoftAreaVersion.STANDARD;
            radioButtonGZ.CheckedChanged += radioButtonGZ_CheckedChanged;

            #endregion


            #region 颜色
            XmlNodeExtend backgroupDefineNode = customConfigNode.GetFirstChildByName("BackgroundColor");
            if (null == backgroupDefineNode)
            {
                PopMessage.PopupMessage("加载用户自定义设置节点失败！");
                return;
            }

            List<XmlNodeExtend> backgroupList = backgroupDefineNode.GetChildren();
            // Each child is matched on its Name attribute against the eight category labels, and
            // children with other names are skipped. A category with no child leaves its button
            // without a Tag, so clicking that button, batch setting and reset all do nothing for
            // it.
            foreach (XmlNodeExtend backgroupNode in backgroupList)
            {
                switch (backgroupNode.GetAttribute("Name"))
                {
                    case "定额":
                        FillButton(backgroupNode, c1ButtonExtendRation); break;
                    case "设备":
                        FillButton(backgroupNode, c1ButtonExtendEquipment); break;
                    case "材料":
                        FillButton(backgroupNode, c1ButtonExtendMaterial); break;
                    case "清单":
                        FillButton(backgroupNode, c1ButtonExtendBill); break;
                    case "注释":
                        FillButton(backgroupNode, c1ButtonExtendRemark); break;
                    case "独立费":
                        FillButton(backgroupNode, c1ButtonExtendSingleFee); break;
                    case "配合比":
                        FillButton(backgroupNode, c1ButtonExtendMix); break;
                    case "组合件":
                        FillButton(backgroupNode, c1ButtonExtendCombination); break;
                }
            }
            #endregion

            #region 保存
            //自动保存
            XmlNodeExtend autoSaveNode = customConfigNode.GetFirstChildByName("AutoSaveProject");
            if (null == autoSaveNode)
            {
                PopMessage.PopupMessage("加载用户自定义设置节点失败！");
                return;
            }
            // Here Tag is assigned before Checked. When the stored value differs from the current
            // check state, checkBoxAutoSave_CheckedChanged runs during loading, writes the same
            // value back and sets m_bConfigChanged.
            checkBoxAutoSave.Tag = autoSaveNode;
            // The range combo box and the interval box are enabled only when auto-save is on,
            // which is the same rule the handler applies on later toggles.
            if (autoSaveNode.GetAttribute("Default").Equals("false"))
            {
                checkBoxAutoSave.Checked = false;
                comboBoxSaveRange.Enabled = false;
                numericUpDownInterval.Enabled = false;
            }
            else
            {
                checkBoxAutoSave.Checked = true;
                comboBoxSaveRange.Enabled = true;
                numericUpDownInterval.Enabled = true;
            }

            XmlNodeExtend useBelogCatalogMemoryNode = customConfigNode.GetFirstChildByName("UseBelogCatalogMemory");
            if (null == useBelogCatalogMemoryNode)
            {
                PopMessage.PopupMessage("加载用户自定义设置节点失败！");
                return;
            }
            // Tag is set before Checked here too. The designer wires this box to
            // checkBoxAutoSave_CheckedChanged, which writes this node but also sets Enabled on the
            // save-range and interval controls.
            checkBoxUseBelongMemory.Tag = useBelogCatalogMemoryNode;
            if (useBelogCatalogMemoryNode.GetAttribute("Default").Equals("false"))
            {
                checkBoxUseBelongMemory.Checked = false;
            }
            else
            {
                checkBoxUseBelongMemory.Checked = true;
            }
            //保存范围
            XmlNodeExtend saveRangeNode = customConfigNode.GetFirstChildByName("AutoSaveRange");
            if (null == saveRangeNode)
            {
                PopMessage.PopupMessage("加载用户自定义设置节点失败！");
                return;
            }
            // FillComboBox assigns Text before Tag, so the SelectedValueChanged raised by that
            // assignment returns early.
            FillComboBox(saveRangeNode, comboBoxSaveRange);
            // AutoSaveInterval is a child of CustomConfig, not of AutoSaveRange, which is why
            // customConfigNode is passed here rather than saveRangeNode.
            FillNumberBox(customConfigNode, numericUpDownInterval, "AutoSaveInterval");
            #endregion

            #region 工程量
            //工程量数量是否用0填充小数位
            XmlNodeExtend projectAmountNode = customConfigNode.GetFirstChildByName("ProjectAmountFillZero");
            //如果没有添加一个
            if (null == projectAmountNode)
            {
                // A missing fill-zero node defaults to "true" and marks the configuration changed,
                // so pressing OK runs SaveXml even when the user edited nothing.
                projectAmountNode = new XmlNodeExtend();
                projectAmountNode.Name = "ProjectAmountFillZero";
                projectAmountNode.SetAttribute("Default", "true");
                customConfigNode.AddChild(projectAmountNode);
                m_bConfigChanged = true;
            }
            // Tag is set before Checked. When the box starts unchecked and the node says on, the
            // handler fires during loading and rewrites "true".
            checkBoxProjectAmountFillZero.Tag = projectAmountNode;
            if (projectAmountNode.GetAttribute("Default").Equals("false"))
            {
                checkBoxProjectAmountFillZero.Checked = false;
            }
            else
            {
                checkBoxProjectAmountFillZero.Checked = true;
            }
            #endregion
        }
        #region 基礎方法

        /// <summary>
        /// When the child exists, a missing Default is first added as "2" and then parsed into the
        /// box. A value that does not parse leaves the box at its designer value while the node
        /// keeps its text. When the child is missing, an empty node with no Default is appended,
        /// and the box keeps its designer value: 2 for numericQuantityPrice, 0 for the others. Tag
        /// is assigned last in both cases, so the ValueChanged caused here is ignored.
        /// </summary>
        private void FillNumberBox(XmlNodeExtend node, NumericUpDown numeric, string xmlName)
        {
            XmlNodeExtend xmlNode = node.GetFirstChildByName(xmlName);
            if (null != xmlNode)
            {
                int result = 2;
                if (!xmlNode.ContainsKey("Default"))
                {
                    // Added directly to the Attributes list, so the TryParse below reads back this
                    // same "2".
                    xmlNode.Attributes.Add(new KeyValue() { key = "Default", value = result.ToString() });
                }
                if (int.TryParse(xmlNode.GetAttribute("Default"), out result))
                {
                    numeric.Value = result;
                }
                numeric.Tag = xmlNode;
            }
            else
            {
                XmlNodeExtend digitNode = new XmlNodeExtend();
                digitNode.Name = xmlName;
                node.AddChild(digitNode);
                numeric.Tag = digitNode;
            }
        }
        private void FillComboBox(XmlNodeExtend node, ComboBoxColor comboBox)
        {
            comboBox.Text = node.GetAttribute("Default");
            comboBox.Tag = node;
        }
        /// <summary>
        /// Copies Default into Text before binding the node to Tag. The text is the item text
        /// itself, not an index.
        /// </summary>
        private void FillComboBox(XmlNodeExtend node, ComboBox comboBox)
        {
            comboBox.Text = node.GetAttribute("Default");
            comboBox.Tag = node;
        }
        /// <summary>
        /// The text box is found from the button name: "c1ButtonExtendBill" minus the prefix gives
        /// "Bill", and GetTextBoxExtend returns textBoxBill. ColorTranslator.FromHtml accepts both
        /// "#RRGGBB" strings and colour names.
        /// </summary>
        private void FillButton(XmlNodeExtend node, C1ButtonExtend button)
        {
            TextBox textBoxExtend = GetTextBoxExtend(button.Name.Replace("c1ButtonExtend", ""));
            string value = node.GetAttribute("Default");
            Color color = ColorTranslator.FromHtml(value);
            textBoxExtend.BackColor = color;
            button.Tag = node;
        }
        #endregion

        #endregion

        #region 计算

        /// <summary>
        /// Shared by both divide-unit buttons. The value written depends only on the sender's name:
        /// radioButtonDivideUnit writes "true" and any other sender writes "false", always into the
        /// node held on radioButtonDivideUnit.Tag.
        /// </summary>
        private void radioButtonDivideUnit_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            XmlNodeExtend node = radioButtonDivideUnit.Tag as XmlNodeExtend;
            if (null == node)
                return;
            // change the value
            if (radio.Name.Equals("radioButtonDivideUnit"))
            {
                node.SetAttribute("Default", "true");
            }
            else
            {
                node.SetAttribute("Default", "false");
            }
            m_bConfigChanged = true;
        }

        /// <summary>
        /// Shared by all six digit boxes, and accepts 0 to 15. An out-of-range value is replaced by
        /// the node's stored Default and a popup is shown. Example: with "4" stored and 20 entered,
        /// Value is reset to 4. That raises this handler again with an in-range value, so the node
        /// is rewritten as "4" and m_bConfigChanged is set.
        /// </summary>
        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown numeric = sender as NumericUpDown;
            if (null != numeric)
            {
                XmlNodeExtend node = numeric.Tag as XmlNodeExtend;

                if (null == node)
                    return;
                decimal returnDecimal = StringExtend.ToDecimal(node.GetAttribute("Default"));
                if (numeric.Value > 15 || numeric.Value < 0)
                {
                    numeric.Value = returnDecimal;
                    PopMessage.PopupMessage("小数位的范围为：0-15");
                }
                else
                {
                    // An integral decimal such as 3 is stored as "3", which int.TryParse in
                    // FillNumberBox reads back on the next load.
                    node.SetAttribute("Default", numeric.Value.ToString());
                    m_bConfigChanged = true;
                }

            }
        }
        #endregion

        #region 颜色
        private void comboBoxColor_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBoxColor combo = sender as ComboBoxColor;
            XmlNodeExtend node = combo.Tag as XmlNodeExtend;
            if (null == node)
                return;
            string oldValue = node.GetAttribute("Default");
            if (!oldValue.Equals(combo.Text))
            {
                node.SetAttribute("Default", combo.Text);
                m_bConfigChanged = true;
            }
        }
        #endregion

        #region 其他

        /// <summary>
        /// Writes "true" or "false" into the sender's Tag node to match its check state. The two
        /// auto-save inputs follow whichever box raised the event.
        /// </summary>
        private void checkBoxAutoSave_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = sender as CheckBox;
            if (check != null)
            {
                XmlNodeExtend node = check.Tag as XmlNodeExtend;
                if (null == node)
                    return;
                if (check.Checked)
                {
                    node.SetAttribute("Default", "true");
                    comboBoxSaveRange.Enabled = true;
                    numericUpDownInterval.Enabled = true;
                }
                else
                {
                    node.SetAttribute("Default", "false");
                    comboBoxSaveRange.Enabled = false;
                    numericUpDownInterval.Enabled = false;
                }
                m_bConfigChanged = true;
            }
        }

        /// <summary>
        /// Writes only when the displayed text differs from the stored Default, so choosing the
        /// same entry again leaves m_bConfigChanged untouched.
        /// </summary>
        private void comboBoxSaveRange_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            XmlNodeExtend node = combo.Tag as XmlNodeExtend;
            if (null == node)
                return;
            string oldValue = node.GetAttribute("Default");
            if (!oldValue.Equals(combo.Text))
            {
                node.SetAttribute("Default", combo.Text);
                m_bConfigChanged = true;
            }
        }

        /// <summary>
        /// Follows the same revert-and-popup rule as numericUpDown_ValueChanged, but the bounds
        /// here are 0 and 100. An in-range value is stored as its decimal text and marks the
        /// change.
        /// </summary>
        private void numericUpDownInterval_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown numeric = sender as NumericUpDown;
            if (null != numeric)
            {
                XmlNodeExtend node = numeric.Tag as XmlNodeExtend;

                if (null == node)
                    return;
                decimal returnDecimal = StringExtend.ToDecimal(node.GetAttribute("Default"));
                if (numeric.Value > 100 || numeric.Value < 0)
                {
                    numeric.Value = returnDecimal;
                    PopMessage.PopupMessage("时间间隔的范围为：0-100");
                }
                else
                {
                    node.SetAttribute("Default", numeric.Value.ToString());
                    m_bConfigChanged = true;
                }
            }
        }

        #endregion

        #region 工程量
        /// <summary>
        /// Maps the check state directly to "true" or "false" and marks the change.
        /// </summary>
        private void checkBoxProjectAmountFillZero_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = sender as CheckBox;
            if (check != null)
            {
                XmlNodeExtend node = check.Tag as XmlNodeExtend;
                if (null == node)
                    return;
                if (check.Checked)
                {
                    node.SetAttribute("Default", "true");
                }
                else
                {
                    node.SetAttribute("Default", "false");
                }
                m_bConfigChanged = true;
            }
        }
        #endregion      

        /// <summary>
        /// The XML save and the bill-code settings run only when something marked the configuration
        /// changed. The INI keys are written every time, and AutoHideEarth is written only for the
        /// STANDARD version. The dialog then closes with OK.
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            if (m_bConfigChanged)
            {
                SystemPathConfig.SaveXml();
                SaveCheckBoxSupplyCode();
            }
            INIClass iniClass = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
            if (checkBoxReplaceFileName.Checked) iniClass.IniWriteValue("ProjectParameter", "AutoReplaceFileName", "1");
            else iniClass.IniWriteValue("ProjectParameter", "AutoReplaceFileName", "0");
            if (checkBoxDisplayExpression.Checked) iniClass.IniWriteValue("ProjectParameter", "DisplayExpression", "1");
            else iniClass.IniWriteValue("ProjectParameter", "DisplayExpression", "0");
            if (GlobalVariables.SoftWareAreaType == DefineEnum.SoftAreaVersion.STANDARD)
            {
                if (checkBoxEarth.Checked)
                {
                    iniClass.IniWriteValue("ProjectParameter", "AutoHideEarth", "1");
                }
                else
                {
                    iniClass.IniWriteValue("ProjectParameter", "AutoHideEarth", "0");
                }
            }
            if (checkBoxContainDiff.Checked)
            {
                iniClass.IniWriteValue("ProjectParameter", "CollectFeeContainsDiff", "1");
            }
            else
            {
                iniClass.IniWriteValue("ProjectParameter", "CollectFeeContainsDiff", "0");
            }
            // Assigned after SaveCheckBoxSupplyCode, so these are the values IsHideEarth and
            // IsCollectFeeContainsDiff hold once OK has finished.
            SystemPathConfig.IsHideEarth = checkBoxEarth.Checked;
            SystemPathConfig.IsCollectFeeContainsDiff = checkBoxContainDiff.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();  //关闭此窗体
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();     //关闭此窗体
        }

        /// <summary>
        /// 保存重新生成清单
        /// </summary>
        private void SaveCheckBoxSupplyCode()
        {
            // IsReBuildBillCode follows radioButtonGZ. IsHideEarth is true only when checkBoxEarth
            // is both visible and checked; it reads as not visible whenever LoadCustomConfig hid
            // groupBoxEarth outside the STANDARD version. SetINIClassInfo is called after both
            // values are set.
            bool isRebuildCode = radioButtonGZ.Checked;
            SystemPathConfig.IsReBuildBillCode = isRebuildCode;
            SystemPathConfig.IsHideEarth = this.checkBoxEarth.Visible && this.checkBoxEarth.Checked;
            
            SystemPathConfig.SetINIClassInfo();
        }
        /// <summary>
        /// Only marks the change. The choice itself is read from radioButtonGZ.Checked in
        /// SaveCheckBoxSupplyCode when OK is pressed.
        /// </summary>
        private void radioButtonGZ_CheckedChanged(object sender, EventArgs e)
        {
            m_bConfigChanged = true;
        }
        /// <summary>
        /// 乘上级数量改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonAddParentAmount_CheckedChanged(object sender, EventArgs e)
        {
            // Follows the same name-based rule as the divide-unit handler.
            // radioButtonAddParentAmount writes "true" and the other button writes "false", into
            // the node on radioButtonAddParentAmount.Tag.
            RadioButton radio = sender as RadioButton;
            XmlNodeExtend node = radioButtonAddParentAmount.Tag as XmlNodeExtend;
            if (null == node)
                return;
            // change the value
            if (radio.Name.Equals("radioButtonAddParentAmount"))
            {
                node.SetAttribute("Default", "true");
            }
            else
            {
                node.SetAttribute("Default", "false");
            }
            m_bConfigChanged = true;
        }

        /// <summary>
        /// 上级为0，强制子级为0
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cIgnoreWhenParentZero_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the node and sets m_bConfigChanged, so this choice is saved on OK.
            XmlNodeExtend node = cIgnoreWhenParentZero.Tag as XmlNodeExtend;
            if (null == node)
                return;
            if (cIgnoreWhenParentZero.Checked)
            {
                node.SetAttribute("Default", "true");
            }
            else
            {
                node.SetAttribute("Default", "false");
            }
            m_bConfigChanged = true;
        }

        /// <summary>
        /// This handler and the four below it differ only in which panel they serve. Each returns
        /// on a non-Panel sender and otherwise hands the panel to PaintThePanel.
        /// </summary>
        private void panelColor_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            if (null == panel)
                return;
            PaintThePanel(panel, e);
        }

        private void panelCalc_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            if (null == panel)
                return;
            PaintThePanel(panel, e);
        }

        private void panelBackup_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            if (null == panel)
                return;
            PaintThePanel(panel, e);
        }

        private void panelProjectAmountFillZero_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            if (null == panel)
                return;
            PaintThePanel(panel, e);
        }

        private void panelOther_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            if (null == panel)
                return;
            PaintThePanel(panel, e);
        }
        /// <summary>
        /// Fills the panel's client rectangle with a vertical gradient from white at the top to a
        /// light blue at the bottom. The group boxes on the calculation, backup, other and edit
        /// pages have a Transparent BackColor in the designer, so the gradient shows through them.
        /// </summary>
        private void PaintThePanel(Panel panel, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            LinearGradientBrush brush = new LinearGradientBrush(panel.ClientRectangle, Color.White, Color.FromArgb(185, 211, 238), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            graphics.FillRectangle(brush, panel.ClientRectangle);
        }

        /// <summary>
        /// 字体和颜色选取框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonExtendAll_Click(object sender, EventArgs e)
        {
            // The clicked button's Tag node supplies the current colour that seeds the dialog, and
            // cancelling the dialog returns with nothing changed. The category name is taken from
            // the button name in the same way as in FillButton.
            C1ButtonExtend button = sender as C1ButtonExtend;
            XmlNodeExtend node = button.Tag as XmlNodeExtend;
            if (null == node)
                return;
            string value = node.GetAttribute("Default");
            Color color = ColorTranslator.FromHtml(value);
            backColorDialog.Color = color;
            if (DialogResult.OK != backColorDialog.ShowDialog(this))
            {
                return;
            }
            Color selectedColorTemp = backColorDialog.Color;
            SaveBackColor(selectedColorTemp, button.Name.Replace("c1ButtonExtend", ""), node);
        }
        /// <summary>
        /// 保存颜色
        /// </summary>
        /// <param name="selectColor">颜色</param>
        /// <param name="name">类别名称</param>
        private void SaveBackColor(Color selectColor, string name, XmlNodeExtend node)
        {
            // Compares the stored Default string with ColorTranslator.ToHtml of the chosen colour,
            // and writes and recolours only when the strings differ. A named colour such as Wheat
            // comes out as its name, while other colours come out as "#RRGGBB", so a stored
            // "#F5DEB3" and Wheat compare unequal and the node is rewritten.
            if (null == node)
                return;
            string backgroundColorValue = node.GetAttribute("Default");
            string selectedColor = ColorTranslator.ToHtml(selectColor);

            TextBox textBoxExtend = GetTextBoxExtend(name);
            if (!backgroundColorValue.Equals(selectedColor))
            {
                node.SetAttribute("Default", selectedColor);
                textBoxExtend.BackColor = selectColor;
                m_bConfigChanged = true;
            }
        }

        /// <summary>
        /// Any name not listed, "Mix" included, falls through to the default and returns
        /// textBoxMix, so a misspelt category name recolours the Mix box.
        /// </summary>
        private TextBox GetTextBoxExtend(string name)
        {
            switch (name)
            {
                case "Ration":
                    return textBoxRation;

                case "Equipment":
                    return textBoxEquipment;

                case "Material":
                    return textBoxMaterial;

                case "Remark":
                    return textBoxRemark;

                case "Bill":
                    return textBoxBill;

                case "Combination":
                    return textBoxCombination;                    

                case "SingleFee":
                    return textBoxSingleFee;
   
                default:
                    return textBoxMix;
            }
        }

        /// <summary>
        /// Builds two parallel lists in the same order, so index i pairs each category name with
        /// its button. checkBoxRemark is hidden and starts unchecked in the designer. Example: with
        /// only Ration and Bill ticked, one dialog is shown and SaveBackColor runs twice with the
        /// same colour, skipping any node that already holds it. This dialog has no owner and
        /// starts from whatever colour it last held.
        /// </summary>
        private void c1ButtonExtendBatch_Click(object sender, EventArgs e)
        {
            List<string> nameList = new List<string>();
            List<C1ButtonExtend> buttonList = new List<C1ButtonExtend>();
            if (checkBoxRation.Checked)
            {
                nameList.Add("Ration");
                buttonList.Add(c1ButtonExtendRation);
            }
            if (checkBoxEquipment.Checked)
            {
                nameList.Add("Equipment");
                buttonList.Add(c1ButtonExtendEquipment);
            }
            if (checkBoxMaterial.Checked)
            {
                nameList.Add("Material");
                buttonList.Add(c1ButtonExtendMaterial);
            }
            if (checkBoxBill.Checked)
            {
                nameList.Add("Bill");
                buttonList.Add(c1ButtonExtendBill);
            }
            if (checkBoxCombination.Checked)
            {
                nameList.Add("Combination");
                buttonList.Add(c1ButtonExtendCombination);
            }
            if (checkBoxMix.Checked)
            {
                nameList.Add("Mix");
                buttonList.Add(c1ButtonExtendMix);
            }
            if (checkBoxSingleFee.Checked)
            {
                nameList.Add("SingleFee");
                buttonList.Add(c1ButtonExtendSingleFee);
            }
            if (checkBoxRemark.Checked)
            {
                nameList.Add("Remark");
                buttonList.Add(c1ButtonExtendRemark);
            }
            
            if (nameList.Count == 0)
            {
                PopMessage.PopupMessage("请先勾选要批量设置的工程量");
                return;
            }
            if (DialogResult.OK != backColorDialog.ShowDialog())
            {
                return;
            }
            Color selectedColorTemp = backColorDialog.Color;
            for (int i = 0; i < nameList.Count; i++)
            {
                XmlNodeExtend node = buttonList[i].Tag as XmlNodeExtend;
                SaveBackColor(selectedColorTemp, nameList[i], node);
            }
        }

        /// <summary>
        /// Continues only on a Yes answer, then writes a fixed named colour for each category
        /// through SaveBackColor. Categories whose stored string already matches are skipped, so
        /// m_bConfigChanged is set only if at least one differs. Ration and SingleFee both reset to
        /// AliceBlue.
        /// </summary>
        private void c1ButtonExtendReset_Click(object sender, EventArgs e)
        {
            if (MessageBoxExtend.Show("确认要还原默认设置吗？", "还原默认设置", false) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            SaveBackColor(ColorTranslator.FromHtml("AliceBlue"), "Ration", c1ButtonExtendRation.Tag as XmlNodeExtend);
            SaveBackColor(ColorTranslator.FromHtml("LightCyan"), "Equipment", c1ButtonExtendEquipment.Tag as XmlNodeExtend);
            SaveBackColor(ColorTranslator.FromHtml("Lavender"), "Material", c1ButtonExtendMaterial.Tag as XmlNodeExtend);
            SaveBackColor(ColorTranslator.FromHtml("Wheat"), "Bill", c1ButtonExtendBill.Tag as XmlNodeExtend);
            SaveBackColor(ColorTranslator.FromHtml("BurlyWood"), "Combination", c1ButtonExtendCombination.Tag as XmlNodeExtend);
            SaveBackColor(ColorTranslator.FromHtml("Pink"), "Mix", c1ButtonExtendMix.Tag as XmlNodeExtend);
            SaveBackColor(ColorTranslator.FromHtml("AliceBlue"), "SingleFee", c1ButtonExtendSingleFee.Tag as XmlNodeExtend);
            SaveBackColor(ColorTranslator.FromHtml("ActiveBorder"), "Remark", c1ButtonExtendRemark.Tag as XmlNodeExtend);
        }
    }
}
