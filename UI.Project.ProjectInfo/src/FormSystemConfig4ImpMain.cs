/*
 * Lets the user pick default files for the maintenance and upgrade configuration: the resource
 * library under ResourceLibFolder/ImpMain, and each specialty's template under
 * TemplateLibFolder/TechImprovement and Maintenance. The rows are built when the form loads. Each
 * combo box is kept in m_items with its XML Item node, so OK can write the chosen name back to
 * that node's Default attribute. The file is saved only if some value changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Base.BaseSetting;
using Data.DataAccess;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 系统配置窗口（技改检修）：技改检修的默认资源库和各专业的默认模板。
    /// 每个配置项（有Path的Item）列出其目录下的文件，选中的文件名（不含后缀）写回Default。
    /// </summary>
    public class FormSystemConfig4ImpMain : BaseC1From
    {
        /// <summary>
        /// Each combo box is keyed to the Item node it edits.
        /// </summary>
        private Dictionary<ComboBox, XmlNodeExtend> m_items = new Dictionary<ComboBox, XmlNodeExtend>();

        public FormSystemConfig4ImpMain()
        {
            DialogLayout.Init(this, "系统配置（技改检修）", 520, 460, buttonOk_Click);
            // The rows are built in Load, not in the constructor, so the configuration is read
            // when the form is shown.
            this.Load += new EventHandler(FormSystemConfig4ImpMain_Load);
        }

        private void FormSystemConfig4ImpMain_Load(object sender, EventArgs e)
        {
            XmlDocumentExtend doc = SystemPathConfig.LoadXml();
            // When the configuration cannot be read, no rows are added. m_items stays empty, and
            // OK then closes without saving.
            if (null == doc || null == doc.GetRootNode())
            {
                PopMessage.PopupMessage("加载配置文件失败！");
                return;
            }
            Panel panel = new Panel();
            panel.Name = "panelItems";
            panel.AutoScroll = true;
            panel.Bounds = new Rectangle(5, 5, 510, 405);
            Controls.Add(panel);
            XmlNodeExtend root = doc.GetRootNode();
            // y is the running top of the next row; every AddItems call continues from it and
            // returns the new value.
            int y = 10;
            XmlNodeExtend resource = root.GetFirstChildByName("ResourceLibFolder");
            XmlNodeExtend impMain = resource == null ? null : resource.GetFirstChildByName("ImpMain");
            if (impMain != null)
            {
                y = AddItems(panel, "资源库", impMain, y);
            }
            XmlNodeExtend template = root.GetFirstChildByName("TemplateLibFolder");
            if (template != null)
            {
                foreach (string kind in new string[] { "TechImprovement|技改", "Maintenance|检修" })
                {
                    // Each entry is "node name|caption": the first part is looked up in the XML,
                    // the second prefixes the row captions, followed by the specialty node's name.
                    string[] parts = kind.Split('|');
                    XmlNodeExtend kindNode = template.GetFirstChildByName(parts[0]);
                    if (kindNode == null) continue;
                    foreach (XmlNodeExtend professional in kindNode.GetChildren())
                    {
                        y = AddItems(panel, parts[1] + professional.Name, professional, y);
                    }
                }
            }
        }

        /// <summary>
        /// 为节点下每个Item加一行：说明为"分组 名称"，下拉框为其目录下的文件
        /// </summary>
        private int AddItems(Panel panel, string group, XmlNodeExtend node, int y)
        {
            foreach (XmlNodeExtend item in node.GetChildrenByName("Item"))
            {
                // Items without a Path get no row, so they can never be changed here.
                if (item.GetAttribute("Path").IsBlank()) continue;
                ComboBox comboBox = new ComboBox();
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                string folder = SystemPath.ApplicationPath + item.GetAttribute("Path");
                if (Directory.Exists(folder))
                {
                    // Only files with RESOURCE_FILE_TYPE are listed, shown without their
                    // extension, which is the form the Default attribute is compared in. A missing
                    // folder leaves the list empty.
                    foreach (string file in Directory.GetFiles(folder, "*" + SystemPath.RESOURCE_FILE_TYPE))
                    {
                        comboBox.Items.Add(Path.GetFileNameWithoutExtension(file));
                    }
                }
                // If Default is not one of the listed names, the combo box stays unselected.
                comboBox.SelectedItem = item.GetAttribute("Default");
                m_items[comboBox] = item;
                DialogLayout.Add(panel, group + " " + item.GetAttribute("Name") + "：", comboBox, 5, y, 210, 260);
                y += 28;
            }
            return y;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            bool changed = false;
            foreach (KeyValuePair<ComboBox, XmlNodeExtend> pair in m_items)
            {
                // A combo box with no selection, or with the current Default, is skipped, so an
                // unselected row never clears Default.
                string value = pair.Key.SelectedItem as string;
                if (value == null || value == pair.Value.GetAttribute("Default")) continue;
                pair.Value.SetAttribute("Default", value);
                changed = true;
            }
            if (changed)
            {
                // The configuration is written once, and only when at least one Default changed.
                SystemPathConfig.SaveXml();
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
