/*
 * An options dialog for exporting the material inventory. The caller sets SeletePathMode,
 * DefaultPath and DialogTitle before showing it, then reads the chosen path and options
 * afterwards. Browse opens a folder picker or a save-file picker, depending on SeletePathMode. OK
 * returns only when a path has been entered, and each combo box always has a selection, starting
 * at its first item.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Base.BaseSetting;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 导出材料清册选项: 导出路径、导出内容(全部/材料/设备)、供应方、甲供标注列、是否按备注分列. 确定返回 OK
    /// </summary>
    public class FormBatchExportMaterialInventoryOption : BaseC1From
    {
        private TextBox m_path = new TextBox { Name = "textBoxPath" };
        /// <summary>
        /// The combo text is read back as the option value, so these item strings are what callers
        /// compare against.
        /// </summary>
        private ComboBox m_quantityType = Combo("comboBoxQuantityType", "全部", "材料", "设备");
        private ComboBox m_provider = Combo("comboBoxProvider", "全部", "甲供", "乙供");
        private ComboBox m_providerField = Combo("comboBoxProviderField", "不标注", "物资编码", "物资名称", "规格型号", "备注");
        private CheckBox m_groupbyRemark = new CheckBox { Name = "checkBoxGroupbyRemark", Text = "按备注分列", AutoSize = true };

        /// <summary>
        /// true 选择文件夹, false 选择保存的文件
        /// </summary>
        public bool SeletePathMode { get; set; }

        /// <summary>
        /// 导出路径
        /// </summary>
        public string DefaultPath
        {
            // The value is trimmed, so a path made only of spaces counts as empty when OK is
            // checked.
            get { return m_path.Text.Trim(); }
            set { m_path.Text = value; }
        }

        /// <summary>
        /// 窗体标题
        /// </summary>
        public string DialogTitle
        {
            // The setter overrides the caption that the constructor sets through
            // DialogHelper.Init.
            set { this.Text = value; }
        }

        /// <summary>
        /// 导出内容: 全部、材料、设备
        /// </summary>
        public string QuantityType { get { return m_quantityType.Text; } }

        /// <summary>
        /// 供应方: 全部、甲供、乙供
        /// </summary>
        public string Provider { get { return m_provider.Text; } }

        /// <summary>
        /// 标注“(甲)”的列名(MaterialInventory.CreateDataTable 的列), 不标注时为空
        /// </summary>
        public string ProviderField { get { return m_providerField.SelectedIndex == 0 ? "" : m_providerField.Text; } }

        /// <summary>
        /// 备注不同的材料是否分列
        /// </summary>
        public bool GroupbyRemark { get { return m_groupbyRemark.Checked; } }

        public FormBatchExportMaterialInventoryOption()
        {
            DialogHelper.Init(this, "导出材料清册", 460, 190);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            string[] labels = { "导出路径：", "导出内容：", "供应方：", "甲供标注列：" };
            // Labels are 30 pixels apart starting at y 15, lining up with the controls at y 12,
            // 42, 72 and 102.
            for (int i = 0; i < labels.Length; i++)
            {
                this.Controls.Add(new Label { Text = labels[i], AutoSize = true, Location = new System.Drawing.Point(12, 15 + i * 30) });
            }
            m_path.SetBounds(100, 12, 265, 21);
            Button browse = DialogHelper.Button("buttonBrowse", "浏览", buttonBrowse_Click);
            browse.SetBounds(371, 10, 75, 25);
            m_quantityType.SetBounds(100, 42, 150, 20);
            m_provider.SetBounds(100, 72, 150, 20);
            m_providerField.SetBounds(100, 102, 150, 20);
            // The remark check box has no label of its own and sits beside the marking combo.
            m_groupbyRemark.Location = new System.Drawing.Point(270, 104);
            this.Controls.AddRange(new Control[] { m_path, browse, m_quantityType, m_provider, m_providerField, m_groupbyRemark });
            // Added after Init so the bar is positioned against the 460-wide client area; only OK
            // gets a handler.
            DialogHelper.AddButtonBar(this, buttonOk_Click);
        }

        private static ComboBox Combo(string name, params string[] items)
        {
            ComboBox combo = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList };
            combo.Items.AddRange(items);
            // Starting at index 0 makes the first listed item each combo's default.
            combo.SelectedIndex = 0;
            return combo;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (SeletePathMode)
            {
                // The folder picker starts at the current path.
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = DefaultPath })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK) DefaultPath = dialog.SelectedPath;
                }
                return;
            }
            // The save picker is offered only the file name of the current path, not its folder,
            // and filters by SystemPath.EXCEL_FILE_TYPE.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Excel文件|*" + SystemPath.EXCEL_FILE_TYPE, FileName = Path.GetFileName(DefaultPath) })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) DefaultPath = dialog.FileName;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (DefaultPath == "")
            {
                PopMessage.PopupMessage("请选择导出路径！");
                return;
            }
            // Setting DialogResult closes a modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
