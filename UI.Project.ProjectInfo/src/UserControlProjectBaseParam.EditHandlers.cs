/*
 * Event handlers that turn edits on the project base-parameter control into changes on
 * m_projectEntity. Each handler reads the sender's text, rounds and range-checks it according to
 * the control's name, and on rejection shows a popup and restores the last accepted text kept in
 * BaseInfoUserControlDictionary under that control name. On acceptance it stores the new text in
 * that dictionary, copies it into the matching entity field and sets IsEdit. TextChanged handlers
 * detach themselves while rewriting the box text. Tax-rate and budget-type changes are pushed into
 * the fee tables, and numeric edits also refresh the overhead and cable terrain-factor displays.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using Model.ProjectModel;
using Model.FeeTableModel;
using Base.BaseSetting;
using Base.BaseData;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Base.CustomControls;
using Business.CalculateQuantity;
using Business.Command;
using IniClass;

namespace UI.Project.ProjectInfo
{
    public partial class UserControlProjectBaseParam : BaseUserControl
    {
        #region UI处理

        /// <summary>
        /// Final validation when a text box loses focus; it reuses the trimmed text, so leading or
        /// trailing spaces never reach the dictionary or the entity.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            var textBox = sender as C1TextBox;
            string newValue = textBox.Text.Trim();

            // The trimmed text is written straight back, so any early return below still leaves
            // the box trimmed.
            textBox.TextDetached = true;
            textBox.Text = newValue;

            // Accrual period: the popup text gives the accepted range as 0 to 99. On rejection the
            // box shows the dictionary's last accepted value, or "0" if none was stored or it is
            // blank, and nothing is committed.
            if (textBox.Name.Equals(textBoxAccrualTotalTime.Name))
            {
                if (!newValue.ToDecimal().CheckRange(99))
                {
                    PopMessage.PopupMessage("请输入0-99之间的数字", "输入错误");
                    string tempOldValue =
                        m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(textBox.Name)
                            ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name]
                            : "0";
                    textBox.Text = tempOldValue.IsBlank() ? "0" : tempOldValue;

                    return;
                }

                // Accepted periods are rounded to whole numbers before they are committed, so 12.6
                // is stored and shown as 13.
                newValue = newValue.ToDecimal().RoundAs(0).ToString();
                textBox.Text = newValue;
            }

            // Accrual total uses the same restore-on-reject pattern with a 10^15 limit; accepted
            // values keep two decimals, so 3.14159 becomes 3.14.
            if (textBox.Name.Equals(textBoxAccrualTotal.Name))
            {
                if (!newValue.ToDecimal().CheckRange(1000000000000000))
                {
                    PopMessage.PopupMessage("请输入0-" + 1000000000000000 + "之间的数字", "输入错误");
                    string tempOldValue =
                        m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(textBox.Name)
                            ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name]
                            : "0";
                    textBox.Text = tempOldValue.IsBlank() ? "0" : tempOldValue;

                    return;
                }

                newValue = newValue.ToDecimal().RoundAs(2).ToString();
                textBox.Text = newValue;
            }

            // The project code must pass IsLegalFileName, and the popup lists the characters it
            // forbids. On failure the box falls back to the code stored on ProjectPropertyInfo
            // rather than to the dictionary.
            if (textBox.Name.Equals(textBoxProjectCode.Name))
            {
                if (!CommonFunctions.IsLegalFileName(newValue))
                {
                    textBoxProjectCode.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode;
                    PopMessage.PopupMessage("工程编号不能包含下列任何字符之一：\\ / : * ? \" < > |");
                    return;
                }
            }
            // A project name must be non-blank and a legal file name, because it may become the
            // project file's name when AutoReplaceFileName is on.
            if (textBox.Name.Equals(textBoxProjectName.Name))
            {
                if (newValue.IsBlank())
                {
                    textBoxProjectName.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                    PopMessage.PopupMessage("工程名称不能为空");
                    return;
                }

                if (!CommonFunctions.IsLegalFileName(newValue))
                {
                    textBoxProjectName.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                    PopMessage.PopupMessage("工程名不能包含下列任何字符之一：\\ / : * ? \" < > |");
                    return;
                }
                // system.ini is read from the application directory on every name edit, so a
                // change to the setting takes effect without a restart.
                INIClass iniClass = new INIClass(SystemPath.ApplicationPath + @"\system.ini");

                if (iniClass.IniReadValue("ProjectParameter", "AutoReplaceFileName") != null &&
                    (iniClass.IniReadValue("ProjectParameter", "AutoReplaceFileName")).Equals("1"))
                {
                    // The candidate path keeps the current file's directory and extension and
                    // swaps in only the new name, for example a file called Old in some folder
                    // becomes NewName with the same extension in that folder.
                    string newUrl = Path.GetDirectoryName(m_projectEntity.BaseInfo.FilePath) + @"\" + newValue + Path.GetExtension(m_projectEntity.BaseInfo.FilePath);
                    // A clash with an existing file is allowed only when that file is the
                    // project's own TempFilePath; any other existing file rejects the name and
                    // restores the stored one.
                    if (File.Exists(newUrl) &&
                        !CommonFunctions.FilePathEquals(newUrl, m_projectEntity.BaseInfo.TempFilePath))
                    {
                        textBoxProjectName.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                        PopMessage.PopupMessage(newUrl+"工程文件已经存在，请重新输入！");
                        return;
                    }

                }
            }

            // Reached only after every check above has passed; the dictionary entry becomes the
            // fallback value for later rejected edits of this box.
            m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name] = newValue;
            m_projectEntity.IsEdit = true;
            // The cases compare against literal control names, so renaming a text box in the
            // designer silently stops its value from reaching the entity.
            switch (textBox.Name)
            {
                case ("textBoxProjectCode"):
                    m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode = newValue;
                    // In BILL mode the code is copied to the cost-audit and completion-settlement
                    // records as well, keeping all three in step.
                    if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                    {
                        m_projectEntity.ProjectCostAuditInfo.Code = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode;
                        m_projectEntity.ProjectCompletionSettlementEntityInfo.ProjectCode = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode;
                    }
                    break;
                case ("textBoxProjectName"):
                    m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName = newValue;

                    // The same ini setting is read again here; only the exact value "1" turns on
                    // renaming of the project file.
                    bool isNameChange = false;
                    INIClass iniClassTemp = new INIClass(SystemPath.ApplicationPath + @"\system.ini");

                    if (iniClassTemp.IniReadValue("ProjectParameter", "AutoReplaceFileName") != null)
                        isNameChange = iniClassTemp.IniReadValue("ProjectParameter", "AutoReplaceFileName").Equals("1");

                    if (isNameChange)
                    {
                        // NewFilePath records the intended file name, built the same way as the
                        // existing-file check above, and a posted UpdateProjectName message
                        // carries the new file name with its extension.
                        m_projectEntity.BaseInfo.NewFilePath = (Path.GetDirectoryName(m_projectEntity.BaseInfo.FilePath) + @"\" + newValue + Path.GetExtension(m_projectEntity.BaseInfo.FilePath)).FormatPath();
                        PopMessage.PostMessageEvent("UpdateProjectName:" + newValue + Path.GetExtension(m_projectEntity.BaseInfo.FilePath));
                    }

                    // The cover sheet entry for the project name, looked up by its label text,
                    // gets the new name in its Rate field; if the entry is absent the name is
                    // simply not shown on the cover.
                    CoverEntity cover = m_projectEntity.CoverList.Find(p => p.Name.Equals("工程名称"));
                    if (null != cover)
                    {
                        cover.Rate = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                    }
                    // As with the code, BILL mode also mirrors the name onto the cost-audit and
                    // completion-settlement records.
                    if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                    {
                        m_projectEntity.ProjectCostAuditInfo.EngineeName = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                        m_projectEntity.ProjectCompletionSettlementEntityInfo.ProjectName = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                    }
                    break;
                case ("textBoxAccrualTotal"):
                    m_projectEntity.BaseInfo.CreditInfo.AccrualTotal = newValue;
                    break;
                case ("textBoxAccrualTotalTime"):
                    m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime = newValue;
                    break;
            }

        }

        /// <summary>
        /// Live validation while typing in the accrual boxes; it rewrites the text to the rounded
        /// value and moves the caret to the end so typing can continue.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            var textBox = sender as C1TextBox;
            string newValue = textBox.Text;

            // Blank text is left alone, so clearing a box is allowed until focus leaves it.
            if (newValue.IsBlank())
            {
                return;
            }

            //去掉输入框的textChanged事件，用于处理输入框的失去焦点及ToDecimal时间
            textBox.TextChanged -= m_textBoxChangeEventHandler;

            // Only the two accrual boxes assign value; for any other sender it stays 0, and that
            // is what gets written back.
            decimal value = 0;

            if (textBox.Name.Equals(textBoxAccrualTotalTime.Name))
            {
                // The period is rounded to an integer as it is typed, so entering 7.5 immediately
                // shows a whole number.
                value = newValue.ToDecimal().RoundAs(0);

                if (!value.CheckRange(99))
                {
                    PopMessage.PopupMessage("请输入0-99之间的数字", "输入错误");
                    string tempOldValue =
                        m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(textBox.Name)
                            ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name]
                            : "0";
                    // On rejection the handler must reattach itself before returning; leaving it
                    // detached would stop all later live checks on this box.
                    textBox.Text = tempOldValue.IsBlank() ? "0" : tempOldValue.ToDecimal().RoundAs(0).ToString();
                    textBox.SelectionStart = textBox.Text.Length;
                    textBox.TextChanged += m_textBoxChangeEventHandler;
                    return;
                }
            }
            else if (textBox.Name.Equals(textBoxAccrualTotal.Name))
            {
                // The total is kept to two decimals while typing, for example 10.456 is shown as
                // 10.46.
                value = newValue.ToDecimal().RoundAs(2);

                if (!newValue.ToDecimal().CheckRange(1000000000000000))
                {
                    PopMessage.PopupMessage("请输入0-" + 1000000000000000 + "之间的数字", "输入错误");
                    string tempOldValue =
                        m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(textBox.Name)
                            ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name]
                            : "0";
                    textBox.Text = tempOldValue.IsBlank() ? "0" : tempOldValue.ToDecimal().RoundAs(0).ToString();
                    textBox.SelectionStart = textBox.Text.Length;
                    textBox.TextChanged += m_textBoxChangeEventHandler;
                    return;
                }
            }


            // Setting Text raises TextChanged again, which is why the handler is detached until
            // the caret has been moved.
            newValue = value.ToString();

            textBox.Text = newValue;
            textBox.SelectionStart = newValue.Length;
            textBox.TextChanged += m_textBoxChangeEventHandler;


            // Live edits are committed straight away, so the Leave handler later sees the rounded
            // text, not the raw keystrokes.
            m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name] = newValue;
            m_projectEntity.IsEdit = true;

            switch (textBox.Name)
            {
                case ("textBoxAccrualTotal"):
                    m_projectEntity.BaseInfo.CreditInfo.AccrualTotal = newValue;
                    break;
                case ("textBoxAccrualTotalTime"):
                    m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime = newValue;
                    break;
            }
        }

        /// <summary>
        /// Handles typed or selected budget types; the dictionary and both BaseInfo.BudgetType and
        /// ProjectCostAuditInfo.BudgetType receive the raw combo text.
        /// </summary>
        private void comboBoxBudgetType_TextChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;

            var newValue = comboBox.Text;

            // A combo with no Name is ignored entirely, because its text could not be keyed into
            // the dictionary.
            if (comboBox.Name.IsBlank())
            {
                return;
            }

            m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[comboBox.Name] = newValue;

            switch (comboBox.Name)
            {
                case ("comboBoxBudgetType"):
                    m_projectEntity.BaseInfo.BudgetType = newValue;
                    m_projectEntity.ProjectCostAuditInfo.BudgetType = newValue;
                    // For rush-repair projects the user may rebuild the fee tables from the
                    // templates of the new budget type.
                    if (m_projectEntity.IsRushRepair())
                    {
                        var result = MessageBoxExtend.Show("是否更新预算类型对应的费用表模板?", "提示", false);
                        if (result == System.Windows.Forms.DialogResult.Yes)
                        {
                            m_projectEntity.UpdateCollectFeeTableByBudgetType();
                            m_projectEntity.UpdateOtherFeeTableByBudgetType();
                            m_projectEntity.UpdateTotalFeeTableByBudgetType();
                            // The tax rate is placed in GlobalVariables.TaxRate only for the
                            // fee-table tax update and reset to 0 right after; the same set, call,
                            // reset order appears in the tax-rate handlers and should be kept
                            // together.
                            GlobalVariables.TaxRate = m_projectEntity.BaseInfo.TaxRate;
                            m_projectEntity.UpdateCollectFeeTableTaxRate();
                            GlobalVariables.TaxRate = 0;
                            m_projectEntity.IsEdit = true;
                            PopMessage.PopupMessage("费用表已更新！", "提示");
                            // Accepting the template update returns early, so the basic
                            // reserve-rate update and its popup below are skipped in that case.
                            return;
                        }
                        
                    }
                    // Every other budget-type change, including declining the template prompt,
                    // recalculates the basic reserve rate in the other-fee table.
                    m_projectEntity.UpdateOtherFeeTableBasicReserveRate();
                    // The reserve-rate notice is suppressed for settlement projects, although the
                    // rate is still updated.
                    if (!m_projectEntity.BaseInfo.IsSettlement)
                    {
                        PopMessage.PopupMessage("工程其他费用表的基本预备费已变更！", "提示");
                    }
                    break;
            }


            m_projectEntity.IsEdit = true;

        }

        /// <summary>
        /// Validates a hand-typed tax rate when focus leaves the combo; text matching an entry of
        /// GlobalVariables.TaxList is left to the SelectedIndexChanged handler.
        /// </summary>
        private void comboBoxTaxRate_Leave(object sender, EventArgs e)
        {
            var newValue = comboBoxTaxRate.Text;

            if (GlobalVariables.TaxList.Contains(newValue))
            {
            }
            else
            {
                // Blank input only shows a popup and returns; the text is not restored and the
                // stored rate stays unchanged.
                if (newValue.IsBlank())
                {
                    PopMessage.PopupMessage("工程税率不能为空，请输入0-100之间的数字", "工程税率不合法");
                    return;
                }

                decimal value = newValue.ToDecimal();

                // A zero value is rejected; the IsNumeric check separates a typed zero from text
                // that is not a number, and each gets its own message.
                if (value == 0)
                {
                    if (newValue.IsNumeric())
                        PopMessage.PopupMessage("工程税率应大于0，请输入0-100之间的数字！", "工程税率不合法");
                    else
                        PopMessage.PopupMessage("除下拉项外，手动输入时请输入数字！", "工程税率不合法");
                    return;
                }

                // Out-of-range values are replaced by the stored BaseInfo.TaxRate, with the caret
                // moved to the end.
                if (!value.CheckRange(100))
                {
                    PopMessage.PopupMessage("请输入0-100之间的数字", "工程税率不合法");
                    comboBoxTaxRate.Text = m_projectEntity.BaseInfo.TaxRate.ToString();
                    comboBoxTaxRate.SelectionStart = comboBoxTaxRate.Text.Length;
                    return;
                }

                // Text ending in "." is kept as typed, so "9." is not rewritten to "9", but the
                // numeric value is still applied below.
                if (!newValue.EndsWith("."))
                {
                    comboBoxTaxRate.Text = value.ToString();
                    comboBoxTaxRate.SelectionStart = comboBoxTaxRate.Text.Length;
                }

                // The rate is stored, applied to the collect fee table through the temporary
                // global and announced, then the global is cleared.
                m_projectEntity.BaseInfo.TaxRate = value;
                GlobalVariables.TaxRate = value;
                m_projectEntity.UpdateCollectFeeTableTaxRate();
                PopMessage.PopupMessage("工程取费表的税金费率已变更！", "提示");
                GlobalVariables.TaxRate = 0;
                m_projectEntity.IsEdit = true;
            }
        }

        /// <summary>
        /// Applies a rate chosen from the drop-down list; only the part before the first '(' is
        /// parsed, so an item such as "9(label)" gives 9.
        /// </summary>
        private void comboBoxTaxRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;

            var newValue = comboBox.Text;

            var newValueList = newValue.Split('(');

            decimal value = newValueList[0].ToDecimal();
            // Reselecting the current rate returns early, so no fee-table update or popup happens
            // when nothing changed.
            if (value == m_projectEntity.BaseInfo.TaxRate)
                return;
            m_projectEntity.BaseInfo.TaxRate = value;
            GlobalVariables.TaxRate = m_projectEntity.BaseInfo.TaxRate;
            m_projectEntity.UpdateCollectFeeTableTaxRate();
            PopMessage.PopupMessage("工程取费表的税金费率已变更！", "提示");
            GlobalVariables.TaxRate = 0;
            m_projectEntity.IsEdit = true;
        }

        /// <summary>
        /// Stores the chosen project attribute and marks the project edited only when it differs
        /// from the stored value, so reselecting the same item leaves IsEdit untouched.
        /// </summary>
        private void comboBoxProjectAttribute_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;

            var newValue = comboBox.Text;

            if (newValue.Equals(m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectAttribute))
            {
                return;
            }

            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectAttribute = newValue;


            m_projectEntity.IsEdit = true;
        }

        /// <summary>
        /// Same compare-then-store pattern for the voltage level.
        /// </summary>
        private void comboBoxVoltageLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;

            var newValue = comboBox.Text;

            if (newValue.Equals(m_projectEntity.BaseInfo.ProjectPropertyInfo.VoltageLevel))
            {
                return;
            }

            m_projectEntity.BaseInfo.ProjectPropertyInfo.VoltageLevel = newValue;


            m_projectEntity.IsEdit = true;
        }

        //工程分类改变
        void comboBoxProjectCategory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same compare-then-store pattern for the project category.
            var comboBox = sender as ComboBox;

            var newValue = comboBox.Text;

            if (newValue.Equals(m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCategory))
            {
                return;
            }

            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCategory = newValue;


            m_projectEntity.IsEdit = true;
        }

        /// <summary>
        /// Same compare-then-store pattern for the construction type, which lives directly on
        /// BaseInfo rather than on ProjectPropertyInfo.
        /// </summary>
        private void comboBoxConstructionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;

            var newValue = comboBox.Text;

            if (newValue.Equals(m_projectEntity.BaseInfo.ConstructionType))
            {
                return;
            }
            m_projectEntity.BaseInfo.ConstructionType = newValue;


            m_projectEntity.IsEdit = true;
        }

        /// <summary>
        /// Final check for numeric edits on leaving focus. Precision depends on the name: the three
        /// line lengths keep 3 decimals, unit number and capacities are integers, and every other
        /// edit keeps 2 decimals.
        /// </summary>
        private void c1NumericEdit_Leave(object sender, EventArgs e)
        {
            var c1Edit = sender as C1NumericEdit;
            var name = c1Edit.Name;
            var textValue = c1Edit.Text;
            decimal value = 0;

            if (c1Edit.Name.Equals("numericEdit10kVSkyLineLength") || name.Equals("numericEdit1kVSkyLineLength") || c1Edit.Name.Equals("numericEditCableLineLength"))
            {
                value = textValue.ToDecimal().RoundAs(3);
            }
            else if (c1Edit.Name.Equals("numericEditCurrentUnitNumber") || c1Edit.Name.Equals("numericEditSingleCapacity") || c1Edit.Name.Equals("numericEditCurrentCapacity"))
            {
                value = textValue.ToDecimal().RoundAs(0);
            }
            else
            {
                value = textValue.ToDecimal().RoundAs(2);
            }
            // The six length and capacity edits share the 10^15 limit; all remaining edits, such
            // as the rates, must pass CheckRange(100). A rejected value is replaced by the
            // dictionary's last accepted value, or 0 if none is stored.
            if (name.Equals("numericEdit10kVSkyLineLength") || name.Equals("numericEdit1kVSkyLineLength") || name.Equals("numericEditCableLineLength") || name.Equals("numericEditCurrentUnitNumber") || name.Equals("numericEditSingleCapacity") || name.Equals("numericEditCurrentCapacity"))
            {
                if (!value.CheckRange(1000000000000000))
                {
                    PopMessage.PopupMessage("请输入0-" + 1000000000000000 + "之间的数字", "输入错误");
                    string tempOldValue =
                        m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(name)
                            ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[name]
                            : "0";
                    c1Edit.Value = tempOldValue.ToDecimal();
                    return;
                }
            }
            else
            {
                if (!value.CheckRange(100))
                {
                    PopMessage.PopupMessage("请输入0-100之间的数字", "输入错误");
                    //强行修改为上一个合法值
                    string tempOldValue =
                        m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(c1Edit.Name)
                            ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[c1Edit.Name]
                            : "0";
                    c1Edit.Value = tempOldValue.ToDecimal();
                    return;
                }
            }


            UpdateNumericEdit(c1Edit, value, true);
            
            // m_oldValue is captured in the Enter handler, so the transport-mix prompt appears
            // only when the rate text actually changed during this focus.
            if (c1Edit.Name == this.numericEditEquipmentTransportMixRate.Name && c1Edit.Text.Trim() != m_oldValue)
            {
                DialogResult result = MessageBoxExtend.Show("是否将设置的运杂费率更新到所有设备中？", "提示", false);

                if (result != System.Windows.Forms.DialogResult.Yes)
                    return;
                // On Yes the new rate is pushed to every equipment quantity whose
                // IsNeedTransportMix is set; other quantity types and equipment without transport
                // mix are skipped.
                List<QuantityBaseEntity> quantityList = m_projectEntity.GetAllQuantity();

                foreach (var quantity in quantityList)
                {
                    if (quantity.TypeID != DefineEnum.QuantityType.EQUIPMENT)
                        continue;

                    EquipmentEntity tempEquip = quantity as EquipmentEntity;

                    if (!tempEquip.IsNeedTransportMix)
                        continue;

                    tempEquip.EquipmentTransportMixRate = value;
                }

                PopMessage.PopupMessage("所有设备运杂费率已更新为" + value.ToString());
                
            }
        }

        /// <summary>
        /// Remembers the trimmed text on entry so the Leave handler can tell whether the
        /// transport-mix rate changed.
        /// </summary>
        private void c1NumericEdit_Enter(object sender, EventArgs e)
        {
            var c1Edit = sender as C1NumericEdit;
            m_oldValue = c1Edit.Text.Trim();
        }

        /// <summary>
        /// Live version of the numeric-edit checks, using the same precision and range groups as
        /// the Leave handler. The handler is detached while values are rewritten so its own changes
        /// do not re-enter it.
        /// </summary>
        private void c1NumericEdit_TextChanged(object sender, EventArgs e)
        {
            var c1Edit = sender as C1NumericEdit;

            var textbox = c1Edit.Name;

            var textValue = c1Edit.Text;

            // Blank text returns before the handler is detached, so no reattachment is needed on
            // this path.
            if (textValue.IsBlank())
            {
                return;
            }

            //去掉输入框的textChanged事件，用于处理输入框的失去焦点及ToDecimal时间
            c1Edit.TextChanged -= m_c1NumbericEditChangeEventHandler;

            decimal value = 0;

            if (textbox.Equals("numericEdit10kVSkyLineLength") || textbox.Equals("numericEdit1kVSkyLineLength") || textbox.Equals("numericEditCableLineLength"))
            {
                value = textValue.ToDecimal().RoundAs(3);
            }
            else if (textbox.Equals("numericEditCurrentUnitNumber") || textbox.Equals("numericEditSingleCapacity") || textbox.Equals("numericEditCurrentCapacity"))
            {
                value = textValue.ToDecimal().RoundAs(0);
            }
            else
            {
                value = textValue.ToDecimal().RoundAs(2);
            }
            if (textbox.Equals("numericEdit10kVSkyLineLength")
                                    || textbox.Equals("numericEdit1kVSkyLineLength")
                || textbox.Equals("numericEditCableLineLength")
                                    || textbox.Equals("numericEditCurrentUnitNumber") || textbox.Equals("numericEditSingleCapacity") || textbox.Equals("numericEditCurrentCapacity"))
            {
                if (!value.CheckRange(1000000000000000))
                {
                    PopMessage.PopupMessage("请输入0-" + 1000000000000000 + "之间的数字", "输入错误");
                    string tempOldValue =
                        m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(textbox)
                            ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textbox]
                            : "0";
                    c1Edit.Value = tempOldValue.ToDecimal();
                    c1Edit.TextChanged += m_c1NumbericEditChangeEventHandler;
                    return;
                }

                // Text ending in "." passes false as the last argument of UpdateNumericEdit, while
                // complete numbers pass true, as the Leave handler always does.
                if (c1Edit.Text.EndsWith("."))
                {
                    UpdateNumericEdit(c1Edit, value, false);
                }
                else
                {
                    UpdateNumericEdit(c1Edit, value, true);
                }
            }
            else
            {
                if (!value.CheckRange(100))
                {
                    PopMessage.PopupMessage("请输入0-100之间的数字", "输入错误");
                    string tempOldValue =
                        m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(c1Edit.Name)
                            ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[c1Edit.Name]
                            : "0";
                    c1Edit.Value = tempOldValue.ToDecimal();
                    c1Edit.TextChanged += m_c1NumbericEditChangeEventHandler;
                    return;
                }
                // The ten overhead and cable terrain-rate edits are not passed to
                // UpdateNumericEdit here; their values go through the terrain-factor calculations
                // below instead.
                if (!textbox.Equals("numericEditHillRate") && !textbox.Equals("numericEditCountryRate") && !textbox.Equals("numericEditMountainRate") && !textbox.Equals("numericEditMarshRate") && !textbox.Equals("numericEditDesertRate")
                            && !textbox.Equals("numericEditCableHillRate") && !textbox.Equals("numericEditCableCountryRate") && !textbox.Equals("numericEditCableMountainRate") && !textbox.Equals("numericEditCableMarshRate") && !textbox.Equals("numericEditCableDesertRate"))
                {
                    if (c1Edit.Text.EndsWith("."))
                    {
                        UpdateNumericEdit(c1Edit, value, false);
                    }
                    else
                    {
                        UpdateNumericEdit(c1Edit, value, true);
                    }
                }
            }
            // Both terrain calculations run for every numeric edit, so their result displays
            // refresh whichever edit changed.
            CalcTerrainFactor(c1Edit, value);
            CalcCableTerrainFactor(c1Edit, value);
            c1Edit.TextChanged += m_c1NumbericEditChangeEventHandler;
            // Current capacity is recomputed from the displayed unit number and single capacity
            // and rounded to an integer, for example 4 units of 315 give 1260; this runs after the
            // handler is reattached.
            if (textbox.Equals("numericEditCurrentUnitNumber") || textbox.Equals("numericEditSingleCapacity"))
            {
                decimal currentCapacity = (numericEditCurrentUnitNumber.Text.ToDecimal() * numericEditSingleCapacity.Text.ToDecimal()).RoundAs(0);
                numericEditCurrentCapacity.Value = currentCapacity;
            }
        }

    private void CalcTerrainFactor(C1NumericEdit numericEdit, decimal newValue)
    {
        // The check runs before TerrainRate and PlainRate are read, so the display below reflects
        // whatever the check left in BaseInfo.TerrainFactor.
        var useOldRate = CheckTerrainFactor(numericEdit, newValue);

        // The displayed result is the stored TerrainRate plus one; for example, a stored 0.15
        // shows as 1.15.
        terrainResult.Text = (m_projectEntity.BaseInfo.TerrainFactor.TerrainRate + 1).ToString();
        // The plain rate is read back from the entity into its edit rather than typed by the user.
        numericEditPlainRate.Value = m_projectEntity.BaseInfo.TerrainFactor.PlainRate;

    }

        private void CalcCableTerrainFactor(C1NumericEdit numericEdit, decimal newValue)
        {
            var textValue = numericEdit.Text;
            // The cable check mirrors the overhead one and works on BaseInfo.CableTerrainFactor;
            // the result display and cable plain-rate edit are refreshed from it afterwards.
            var useOldRate = CheckCableTerrainFactor(numericEdit, newValue);
           
            // Same rule as the overhead terrain factor: the stored cable TerrainRate is shown
            // plus one, so a stored 0.2 shows as 1.2.
            cableTerrainResult.Text = (m_projectEntity.BaseInfo.CableTerrainFactor.TerrainRate + 1).ToString();
            numericEditCablePlainRate.Value = m_projectEntity.BaseInfo.CableTerrainFactor.PlainRate;

        }
        #endregion
    }
}
