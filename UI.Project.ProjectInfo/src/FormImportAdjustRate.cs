/*
 * Lets the user pick an adjustment-rate template file for a given weave mode and preview it before
 * confirming. On load the application's path configuration is read, and the weave mode picks a
 * template-library section. Each matching item's Path attribute names a folder whose subfolders
 * fill the first drop-down. Choosing a folder lists its template files in the second drop-down.
 * Choosing a file stores its full path in AdjustRatePath and shows its rate types in an embedded,
 * disabled coefficient list. The two drop-downs share the config node through their Tag and the
 * name-to-path maps dirPaths and filePaths, so the folder list must be filled before the file list
 * can be built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using System.IO;
using Model.ProjectModel;
using Data.DataAccess;
namespace UI.Project.ProjectInfo
{
    public class FormImportAdjustRate : BaseC1From
    {
        /// <summary>
        /// Weave-mode text passed in by the caller; only the exact values listed in the load
        /// handler's switch lead to a template section.
        /// </summary>
        string m_strWeaveMode;
        private System.Windows.Forms.Label label1;
        private Base.CustomControls.ComboBoxExtend comboBoxDir;
        private System.Windows.Forms.Label label2;
        private Base.CustomControls.ComboBoxExtend comboBoxItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOk;
        /// <summary>
        /// Full path of the template file last chosen in comboBoxItem, looked up from filePaths;
        /// null until a file is selected.
        /// </summary>
        private string m_adjustRatePath;
        /// <summary>
        /// 导入模板的路径
        /// </summary>
        public string AdjustRatePath
        {
            set { m_adjustRatePath = value; }
            get { return m_adjustRatePath; }
        }


        /// <summary>
        /// Maps each folder name shown in comboBoxDir to its full path, so FillcomboBoxItem can
        /// turn the selected display name back into a directory.
        /// </summary>
        Dictionary<string, string> dirPaths = new Dictionary<string, string>();
        /// <summary>
        /// Maps each template name shown in comboBoxItem (the file name without extension) to that
        /// file's full path.
        /// </summary>
        Dictionary<string, string> filePaths = new Dictionary<string, string>();

        /// <summary>
        /// Preview list placed in the lower split panel; it is created with no project and reloaded
        /// with the chosen template's rate types.
        /// </summary>
        UserControlCofficentAdjustList m_ucCofficentAdjust = null;
        /// <summary>
        /// Holds the most recently opened template; a new instance is created for every file
        /// selection.
        /// </summary>
        AdjustRateTemplateManager m_adjustRateTemplateManager = null;
        private IContainer components = null;
        /// <summary>
        /// The preview control is built after InitializeComponent because it is parented to
        /// splitContainer1.Panel2, which only exists once the designer code has run.
        /// </summary>
        public FormImportAdjustRate(string weaveMode)
        {
            InitializeComponent();
            m_strWeaveMode = weaveMode;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Icon = SystemPath.FormIcon;

            m_ucCofficentAdjust = new UserControlCofficentAdjustList(null, true, false);
            m_ucCofficentAdjust.Dock = DockStyle.Fill;
            m_ucCofficentAdjust.Parent = splitContainer1.Panel2;
        }
        #region  加载事件
        /// <summary>
        /// 绑定目录的下拉
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormBatchSetAdjustRate_Load(object sender, EventArgs e)
        {
            // Each failed step of the config lookup (document, root, TemplateLibFolder node) shows
            // a message and leaves both drop-downs empty.
            XmlDocumentExtend doc = SystemPathConfig.LoadXml();
            if (null == doc)
            {
                PopMessage.PopupMessage("加载配置文件失败！");
                return;
            }
            XmlNodeExtend root = doc.GetRootNode();
            if (null == root)
            {
                PopMessage.PopupMessage("加载配置文件读取失败！");
                return;
            }
            XmlNodeExtend rootChild = root.GetFirstChildByName("TemplateLibFolder");
            if (null == rootChild)
            {
                PopMessage.PopupMessage("模板库加载错误");
                return;
            }
            XmlNodeExtend workWaveModeTemplateManager = null;
            // 配网 modes read the Distribute section and 技改 and 检修 modes read ImpMain; any other
            // value leaves the node null, and loading stops silently below.
            switch (m_strWeaveMode)
            {
                case "配网清单":
                case "配网定额":
                    workWaveModeTemplateManager = rootChild.GetFirstChildByName("Distribute");
                    break;
                case "技改变电":
                case "技改电缆":
                case "技改架空":
                case "技改通信":
                case "检修变电":
                case "检修电缆":
                case "检修架空":
                case "检修通信":
                    workWaveModeTemplateManager = rootChild.GetFirstChildByName("ImpMain");
                    break;
            }
            if (null == workWaveModeTemplateManager)
                return;
            List<XmlNodeExtend> groups = workWaveModeTemplateManager.GetChildren();

            if (groups == null || groups.Count == 0)
                return;

            string groupName;

            // Only Item children whose Name attribute is 调整系数模板 fill the folder list; every other
            // item is skipped.
            foreach (XmlNodeExtend group in groups)
            {
                groupName = group.Name;
                List<XmlNodeExtend> items = group.GetChildrenByName("Item");
                foreach (XmlNodeExtend item in items)
                {
                    switch (item.GetAttribute("Name"))
                    {
                        case "调整系数模板":
                            FillcomboBoxDir(item);
                            break;
                        default:
                            continue;
                    }
                }
            }
        }
        /// <summary>
        /// 某个目录下的所有模板并显示
        /// </summary>
        /// <param name="node"></param>
        private void FillcomboBoxDir(XmlNodeExtend node)
        {
            // The node is stored on both combo boxes so FillcomboBoxItem can later read its
            // Default attribute without being passed the node.
            comboBoxDir.Tag = node;
            comboBoxItem.Tag = node;
            dirPaths.Clear();
            // Only direct subfolders of the configured folder become choices; files lying in that
            // folder itself are not listed.
            DirectoryInfo dirInfo = new DirectoryInfo(SystemPath.ApplicationPath + node.GetAttribute("Path"));
            DirectoryInfo[] subDirs = dirInfo.GetDirectories();
            foreach (DirectoryInfo item in subDirs)
            {
                comboBoxDir.Items.Add(item.Name);
                dirPaths.Add(item.Name, item.FullName);
            }
            string defaultItemName;
            // A folder is preselected only when Default equals its name exactly. Setting
            // SelectedItem also raises SelectedValueChanged, and FillcomboBoxItem clears both of
            // its lists first, so the explicit call that follows does not duplicate entries.
            if (comboBoxDir.Items.Count > 0)
            {
                defaultItemName = node.GetAttribute("Default");
                if (!CommonFunctions.IsBlank(defaultItemName))
                {
                    foreach (string item in comboBoxDir.Items)
                    {
                        if (defaultItemName.Equals(item))
                        {
                            comboBoxDir.SelectedItem = item;
                            FillcomboBoxItem();
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 指定目录下的所有文件
        /// </summary>
        private void FillcomboBoxItem()
        {
            // Both the selected folder and the config node must be present; otherwise the file
            // list keeps its previous contents.
            string selectDir = comboBoxDir.SelectedItem as string;
            if (null == selectDir)
                return;
            XmlNodeExtend node = comboBoxDir.Tag as XmlNodeExtend;
            if (null == node)
                return;
            comboBoxItem.Items.Clear();
            filePaths.Clear();
            DirectoryInfo dirInfo = new DirectoryInfo(dirPaths[selectDir]);
            // Only files with the RESOURCE_FILE_TYPE extension are listed, shown without that
            // extension.
            FileInfo[] subDirs = dirInfo.GetFiles("*" + SystemPath.RESOURCE_FILE_TYPE);
            foreach (FileInfo item in subDirs)
            {
                comboBoxItem.Items.Add(Path.GetFileNameWithoutExtension(item.FullName));
                filePaths.Add(Path.GetFileNameWithoutExtension(item.FullName), item.FullName);
            }
            string defaultItemName;
            // Unlike the folder match, a file is preselected when its name occurs anywhere inside
            // Default, and the first such file in list order wins. For example, with Default
            // "Std2018" and files listed as "2018" then "Std", "2018" is chosen.
            if (comboBoxItem.Items.Count > 0)
            {
                defaultItemName = node.GetAttribute("Default");
                if (!CommonFunctions.IsBlank(defaultItemName))
                {
                    foreach (string item in comboBoxItem.Items)
                    {
                        if (defaultItemName.Contains(item))
                        {
                            comboBoxItem.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 选择目录下调整系数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxDir_SelectedValueChanged(object sender, EventArgs e)
        {
            // Every folder change rebuilds the file list; clearing it gives a null selection, so
            // the preview keeps the earlier template until a new file is picked.
            FillcomboBoxItem();
        }
        /// <summary>
        /// 加载调整系数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxItem_SelectedValueChanged(object sender, EventArgs e)
        {
            // A null selection, such as the one raised while the file list is cleared, is ignored.
            string selectItem = comboBoxItem.SelectedItem as string;
            if (null == selectItem) return;
            AdjustRatePath = filePaths[selectItem];
            // The template is opened only to preview its rate types; the list is then disabled so
            // the preview cannot be edited here.
            if (AdjustRatePath.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
            {
                m_adjustRateTemplateManager = new AdjustRateTemplateManager();
                if (!m_adjustRateTemplateManager.Open(AdjustRatePath))
                {
                    PopMessage.PopupMessage("打开文件：" + AdjustRatePath + "失败");
                    return;
                }
                m_ucCofficentAdjust.ReloadCofficentAdjust(m_adjustRateTemplateManager.RateAdjustType);
                m_ucCofficentAdjust.Enabled = false;
            }
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Only the display text of both drop-downs is checked; when either is blank the dialog
            // stays open and shows a prompt.
            if (comboBoxDir.Text.IsNotBlank() && comboBoxItem.Text.IsNotBlank())
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
                return;
            }
            PopMessage.PopupMessage("请选择要导入的模板");
        }

        #endregion
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes with Cancel, the same result the button's designer-set DialogResult gives.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Disposes the designer component container only on explicit disposal, then lets the base
        /// form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportAdjustRate));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxDir = new Base.CustomControls.ComboBoxExtend();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxItem = new Base.CustomControls.ComboBoxExtend();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "价差系数目录：";
            // 
            // comboBoxDir
            // 
            this.comboBoxDir.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDir.FormattingEnabled = true;
            this.comboBoxDir.Location = new System.Drawing.Point(115, 12);
            this.comboBoxDir.Name = "comboBoxDir";
            this.comboBoxDir.Size = new System.Drawing.Size(196, 20);
            this.comboBoxDir.TabIndex = 1;
            this.comboBoxDir.SelectedValueChanged += new System.EventHandler(this.comboBoxDir_SelectedValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(317, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "价差系数模板：";
            // 
            // comboBoxItem
            // 
            this.comboBoxItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxItem.FormattingEnabled = true;
            this.comboBoxItem.Location = new System.Drawing.Point(412, 12);
            this.comboBoxItem.Name = "comboBoxItem";
            this.comboBoxItem.Size = new System.Drawing.Size(196, 20);
            this.comboBoxItem.TabIndex = 3;
            this.comboBoxItem.SelectedValueChanged += new System.EventHandler(this.comboBoxItem_SelectedValueChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.comboBoxDir);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.comboBoxItem);
            this.splitContainer1.Size = new System.Drawing.Size(655, 386);
            this.splitContainer1.SplitterDistance = 44;
            this.splitContainer1.TabIndex = 15;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(545, 392);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "取 消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(464, 392);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 13;
            this.buttonOk.Text = "确 定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // FormImportAdjustRate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 422);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormImportAdjustRate";
            this.ShowInTaskbar = false;
            this.Text = "批量设置价差系数";
            this.Load += new System.EventHandler(this.FormBatchSetAdjustRate_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
