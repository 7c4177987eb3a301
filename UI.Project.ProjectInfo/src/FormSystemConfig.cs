using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1InputPanel;
using Data.DataAccess;
using IniClass;
using Model.FeeTableModel;
using Model.ResourceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tool.EarthSetTool;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 系统配置窗口
    /// </summary>
    public partial class FormSystemConfig : BaseC1From
    {
        #region Ctor

        /// <summary>
        /// 系统配置窗口
        /// </summary>
        public FormSystemConfig()
        {

            InitializeComponent();
        }
        #endregion

        #region Form Events

        private void FormSystemConfig_Load(object sender, EventArgs e)
        {
            // The designer leaves the second tab selected, so the dialog opens on the template tab
            // here.
            this.c1DockingTabConfig.SelectedIndex = 0;
            //从system文件中读取配置
            INIClass ini = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
            string isAutoReplace = ini.IniReadValue("MaterialPrice", "Replace");
            if (isAutoReplace != null && isAutoReplace != string.Empty)
            {
                // The value is compared with "True", the text that bool.ToString writes in
                // buttonOk_Click.
                checkBoxAutoReplacePrice.Checked = isAutoReplace.Equals("True");
            }
            else
            {
                checkBoxAutoReplacePrice.Checked = false;
            }

            XmlDocumentExtend doc = SystemPathConfig.LoadXml();
            // If loading fails, the handlers are never attached, so later combo changes are not
            // recorded.
            if (null == doc)
            {
                PopMessage.PopupMessage("加载配置文件失败！");
                return;
            }

            XmlNodeExtend rootNode = doc.GetRootNode();
            if (null == rootNode)
            {
                PopMessage.PopupMessage("加载配置文件读取失败！");
                return;
            }

            LoadTemplateLibConfig(rootNode);

            LoadResourceLibConfig(rootNode);

            // Handlers are attached only after every combo box is filled, so the selections made
            // while loading do not reach comboBox_TextChanged and do not rewrite any Default
            // attribute or set m_bConfigChanged.
            AddComboBoxSelectEvent();
        }

        /// <summary>
        /// 窗口句柄销毁时解除事件绑定
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // This list must mirror AddComboBoxSelectEvent and the designer's Load, Paint and
            // button handlers. Errors while detaching are swallowed.
            base.OnHandleDestroyed(e);

            try
            {
                this.comboBoxRateAdjustFolder.TextChanged -= comboBox_TextChanged;
                this.comboBoxRateAdjustFile.TextChanged -= comboBox_TextChanged;
                this.comboBoxRationBuild.TextChanged -= comboBox_TextChanged;
                this.comboBoxRationInstall.TextChanged -= comboBox_TextChanged;
                this.comboBoxRationOtherFee.TextChanged -= comboBox_TextChanged;
                this.comboBoxRationTotalFee.TextChanged -= comboBox_TextChanged;
                this.comboBoxBillBuild.TextChanged -= comboBox_TextChanged;
                this.comboBoxBillInstall.TextChanged -= comboBox_TextChanged;
                this.comboBoxBillOtherFee.TextChanged -= comboBox_TextChanged;
                this.comboBoxBillTotalFee.TextChanged -= comboBox_TextChanged;
                this.comboBoxBillTenderTotalFee.TextChanged -= comboBox_TextChanged;
                this.comboBoxRation.TextChanged -= comboBox_TextChanged;
                this.comboBoxStandardDesign.TextChanged -= comboBox_TextChanged;
                this.comboBoxCombination.TextChanged -= comboBox_TextChanged;
                this.comboBoxMaterial.TextChanged -= comboBox_TextChanged;
                this.comboBoxBillBuildComprehensive.TextChanged -= comboBox_TextChanged;
                this.comboBoxBillInstallComprehensive.TextChanged -= comboBox_TextChanged;
                this.comboBoxSingleFee.TextChanged -= comboBox_TextChanged;
                this.comboBoxMaterialPriceName.TextChanged -= comboBoxMaterialPriceName_TextChanged;

                this.buttonCancel.Click -= buttonCancel_Click;
                this.buttonOk.Click -= buttonOk_Click;
                this.Load -= FormSystemConfig_Load;
                this.Paint -= FormSystemConfig_Paint;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 加载资源库节点
        /// </summary>
        /// <param name="node"></param>
        private void LoadResourceLibConfig(XmlNodeExtend node)
        {
            XmlNodeExtend resourceFolderNode = node.GetFirstChildByName("ResourceLibFolder");
            if (null == resourceFolderNode)
            {
                PopMessage.PopupMessage("资源库节点加载失败！");
                return;
            }
            XmlNodeExtend distributeNode = resourceFolderNode.GetFirstChildByName("Distribute");
            if (null == distributeNode) return;

            List<XmlNodeExtend> items = distributeNode.GetChildrenByName("Item");
            foreach (XmlNodeExtend item in items)
            {
                // Items are matched by their Name attribute, and unknown names are ignored. A
                // repeated name refills the same combo box, so the last item wins.
                switch (item.GetAttribute("Name"))
                {
                    case "定额库":
                        FillComboBox(item, this.comboBoxRation, -1);
                        break;
                    case "标准设计库":
                        FillComboBox(item, this.comboBoxStandardDesign, -1);
                        break;
                    case "组合件库":
                        FillComboBox(item, this.comboBoxCombination, -1);
                        break;
                    case "设备材料库":
                        FillComboBox(item, this.comboBoxMaterial, -1);
                        // The TextChanged handlers are not attached yet at this point, so the
                        // price-name list for the default material library has to be filled by a
                        // direct call.
                        comboBoxMaterial_SelectedValueChanged(this.comboBoxMaterial, null);
                        break;
                    case "独立费库":
                        FillComboBox(item, this.comboBoxSingleFee, -1);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 加载模板库节点
        /// </summary>
        /// <param name="node"></param>
        private void LoadTemplateLibConfig(XmlNodeExtend node)
        {
            XmlNodeExtend templateLibFolderNode = node.GetFirstChildByName("TemplateLibFolder");
            if (null == templateLibFolderNode)
            {
                PopMessage.PopupMessage("模板库加载错误");
                return;
            }
            XmlNodeExtend distributeNode = templateLibFolderNode.GetFirstChildByName("Distribute");
            if (null == distributeNode)
            {
                return;
            }

            // The children of Distribute are the mode nodes, and "Ration" and "Bill" select which
            // set of combo boxes an item fills.
            List<XmlNodeExtend> nodeChildren = distributeNode.GetChildren();
            if (nodeChildren == null || nodeChildren.Count == 0)
            {
                return;
            }
            foreach (XmlNodeExtend node1 in nodeChildren)
            {
                string nodeName = node1.Name;
                List<XmlNodeExtend> items = node1.GetChildrenByName("Item");
                foreach (XmlNodeExtend item in items)
                {
                    switch (item.GetAttribute("Name"))
                    {
                        case "调整系数模板":
                            FillComboBoxRateAdjustFolder(item);
                            break;
                        case "安装取费模板":
                            if (nodeName.Equals("Ration")) { FillComboBox(item, this.comboBoxRationInstall, FEE_TABLE_TYPE_FEE); }
                            if (nodeName.Equals("Bill")) FillComboBox(item, this.comboBoxBillInstall, FEE_TABLE_TYPE_FEE);
                            break;
                        case "建筑取费模板":
                            if (nodeName.Equals("Ration")) { FillComboBox(item, this.comboBoxRationBuild, FEE_TABLE_TYPE_FEE); }
                            if (nodeName.Equals("Bill")) FillComboBox(item, this.comboBoxBillBuild, FEE_TABLE_TYPE_FEE);
                            break;
                        case "其他费用表模板":
                            if (nodeName.Equals("Ration")) { FillComboBox(item, this.comboBoxRationOtherFee, -1); }
                            if (nodeName.Equals("Bill")) FillComboBox(item, this.comboBoxBillOtherFee, -1);
                            break;
                        case "总算表模板":
                            if (nodeName.Equals("Ration")) { FillComboBox(item, this.comboBoxRationTotalFee, -1); }
                            if (nodeName.Equals("Bill")) FillComboBox(item, this.comboBoxBillTotalFee, -1);
                            break;
                        case "招投标总算表模板":
                            // Quota mode has no tender total combo box, so its item is skipped.
                            if (nodeName.Equals("Ration")) { break; }
                            if (nodeName.Equals("Bill")) { FillComboBox(item, this.comboBoxBillTenderTotalFee, -1); }
                            break;
                        case "建筑综合单价模板":
                            // Comprehensive-price templates fill the bill combo boxes whatever the
                            // parent node is named.
                            FillComboBox(item, this.comboBoxBillBuildComprehensive, FEE_TABLE_TYPE_COMPREHENSIVE);
                            break;
                        case "安装综合单价模板":
                            FillComboBox(item, this.comboBoxBillInstallComprehensive, FEE_TABLE_TYPE_COMPREHENSIVE);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 调整系数模板有两个，一个是文件夹，一个是里面的文件
        /// 这里主要是指文件夹
        /// </summary>
        /// <param name="node"></param>
        private void FillComboBoxRateAdjustFolder(XmlNodeExtend node)
        {
            // The folder box keeps the node in its Tag so FillComboBoxRateAdjustFile and
            // comboBox_TextChanged can read and write Default.
            this.comboBoxRateAdjustFolder.Tag = node;
            this.comboBoxRateAdjustFile.Tag = node;//tag值和comboBoxRateAdjustFolder一样，因为选中的XML值要记录，否则选择文件夹的时候文件名不会记录，设置文件名却相反
            DirectoryInfo folderInfo = new DirectoryInfo(SystemPath.ApplicationPath + node.GetAttribute("Path"));
            DirectoryInfo[] folders = folderInfo.GetDirectories();
            InputOption op = null;
            foreach (DirectoryInfo folder in folders)
            {
                op = new InputOption(folder.Name);
                op.Name = folder.FullName;
                this.comboBoxRateAdjustFolder.Items.Add(op);
            }

            if (this.comboBoxRateAdjustFolder.Items.Count > 0)
            {
                string defaultValue = node.GetAttribute("Default");
                if (!CommonFunctions.IsBlank(defaultValue))
                {
                    foreach (InputOption option in this.comboBoxRateAdjustFolder.Items)
                    {
                        // The first folder whose name appears anywhere in the combined
                        // "folder\file" Default is selected.
                        if (defaultValue.Contains(option.Text))
                        {
                            this.comboBoxRateAdjustFolder.SelectedItem = option;
                            break;
                        }
                    }
                }
                // The file list depends on the selected folder. It is filled even when no folder
                // matched Default, and it then stays empty.
                FillComboBoxRateAdjustFile();
            }
        }

        /// <summary>
        /// 调整系数模板有两个，一个是文件夹，一个是里面的文件
        /// 这里主要是指文件
        /// </summary>
        private void FillComboBoxRateAdjustFile()
        {
            InputOption option = this.comboBoxRateAdjustFolder.SelectedItem as InputOption;
            if (null == option) return;
            XmlNodeExtend node = this.comboBoxRateAdjustFolder.Tag as XmlNodeExtend;
            if (null == node) return;
            // The file list is cleared before each refill so that files from the previous folder
            // do not remain.
            this.comboBoxRateAdjustFile.Items.Clear();
            DirectoryInfo folderInfo = new DirectoryInfo(option.Name);
            FileInfo[] files = folderInfo.GetFiles("*" + SystemPath.RESOURCE_FILE_TYPE);
            InputOption op = null;
            foreach (FileInfo fi in files)
            {
                // The shown text is cut at the first dot, so "a.b" plus the extension is listed as
                // "a".
                op = new InputOption(fi.Name.Substring(0, fi.Name.IndexOf('.')));
                op.Name = fi.FullName;
                this.comboBoxRateAdjustFile.Items.Add(op);
            }

            if (this.comboBoxRateAdjustFile.Items.Count > 0)
            {
                string defaultValue = node.GetAttribute("Default");
                if (!CommonFunctions.IsBlank(defaultValue))
                {
                    foreach (InputOption opt in this.comboBoxRateAdjustFile.Items)
                    {
                        // The file is chosen the same way, by any occurrence of its text inside
                        // the combined Default.
                        if (defaultValue.Contains(opt.Text))
                        {
                            this.comboBoxRateAdjustFile.SelectedItem = opt;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 填充所有资源模板
        /// </summary>
        /// <param name="node"></param>
        private void FillComboBox(XmlNodeExtend node, InputComboBox comboBox, int collectFeeType)
        {
            string path = SystemPath.ApplicationPath + node.GetAttribute("Path");
            // An empty Path makes the result equal to the application folder. The combo box is
            // then left untouched and without a Tag, so comboBox_TextChanged ignores it.
            if (path.Equals(SystemPath.ApplicationPath)) return;

            // The folder is created first because DirectoryInfo.GetFiles throws on a missing
            // directory. A missing folder therefore gives an empty list.
            CreateFolder(path);
            DirectoryInfo dir = new DirectoryInfo(path);
            FileInfo[] fileInfos = dir.GetFiles("*" + SystemPath.RESOURCE_FILE_TYPE);
            comboBox.Items.Clear();
            comboBox.Tag = node;
            string fileName = "";
            string name = "";
            InputOption op = null;
            List<string> lsTempFileNames = new List<string>();
            foreach (FileInfo fileInfo in fileInfos)
            {
                // Only fee and comprehensive tables are filtered by FeeTableType, and -1 turns the
                // filter off. Files that fail to open or hold no CollectFeeEntity are still
                // listed.
                if (collectFeeType == FEE_TABLE_TYPE_FEE ||
                    collectFeeType == FEE_TABLE_TYPE_COMPREHENSIVE)//过滤取费类型
                {
                    FeeEntityManager feeManager = new FeeEntityManager();
                    if (feeManager.Open(fileInfo.FullName))
                    {
                        CollectFeeEntity collectFeeEntity = feeManager.FeeEntity as CollectFeeEntity;
                        if (null != collectFeeEntity)
                        {
                            if (collectFeeEntity.FeeTableType != collectFeeType)
                            {
                                continue;
                            }
                        }
                    }
                }
                lsTempFileNames.Add(fileInfo.Name);
            }
            //进行文件排序
            lsTempFileNames.Sort();
            // Entries are added in file-name order, which also decides which file wins a suffix
            // match on Default.
            foreach (var tempString in lsTempFileNames)
            {
                fileName = tempString;
                name = GetNameByRemoveSuffix(fileName);
                op = new InputOption();
                op.Text = name;
                // The name always comes from fileInfos, so First finds a match.
                op.Name = fileInfos.Where(o => o.Name.Equals(fileName)).First().FullName;
                comboBox.Items.Add(op);
            }
            if (comboBox.Items.Count > 0)
            {
                string defaultValue = node.GetAttribute("Default");
                if (!CommonFunctions.IsBlank(defaultValue))
                {
                    foreach (InputOption option in comboBox.Items)
                    {
                        // Default is matched as a file-name ending, so "X" selects the first file,
                        // in sorted order, whose full path ends with "X" plus RESOURCE_FILE_TYPE.
                        if (option.Name.EndsWith(defaultValue + SystemPath.RESOURCE_FILE_TYPE))
                        {
                            comboBox.SelectedItem = option;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 去掉后缀
        /// </summary>
        /// <param name="fullFileName"></param>
        /// <returns></returns>
        private string GetNameByRemoveSuffix(string fullFileName)
        {
            // Each pass removes only the text after the last dot, and the loop repeats while the
            // rest still ends with a listed suffix, so stacked suffixes come off one segment at a
            // time. The result is the first name that ends with none of them.
            bool flag = false;
            string result = fullFileName;
            string theFileName = result;
            while (!flag)
            {
                result = theFileName;
                if (theFileName.EndsWith(SystemPath.RESOURCE_FILE_TYPE) ||
                     theFileName.EndsWith(SystemPath.TOTAL_FEE_TENDER_FILE_TYPE) ||
                      theFileName.EndsWith(SystemPath.OTHER_FEE_FILE_TYPE) ||
                      theFileName.EndsWith(SystemPath.COLLECT_FEE_FILE_TYPE) ||
                       theFileName.EndsWith(SystemPath.TOTAL_FEE_FILE_TYPE) ||
                        theFileName.EndsWith(SystemPath.BUILD_FEE_TYPE) ||
                         theFileName.EndsWith(SystemPath.INSTALL_FEE_TYPE) ||
                          theFileName.EndsWith(SystemPath.BACKOUT_FEE_TYPE) ||
                           theFileName.EndsWith(SystemPath.CABLES_FEE_TYPE) ||
                            theFileName.EndsWith(SystemPath.OVERHEADLINES_FEE_TYPE) ||
                            theFileName.EndsWith(SystemPath.MAIN_FEE_TYPE))
                {
                    theFileName = theFileName.Substring(0, theFileName.LastIndexOf('.'));
                }
                else
                {
                    flag = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="folderName"></param>
        private void CreateFolder(string folderName)
        {
            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {//将是否替换设备材料价的配置信息保存到system.ini文件中
            // system.ini is written only if it already exists. The read-only attribute is cleared
            // first so the writes can succeed.
            if (File.Exists(SystemPath.ApplicationPath + "\\system.ini"))
            {
                File.SetAttributes(SystemPath.ApplicationPath + "\\system.ini", FileAttributes.Normal);
                INIClass ini = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
                ini.IniWriteValue("MaterialPrice", "FilePath", this.m_meterialFilePath);
                ini.IniWriteValue("MaterialPrice", "PriceName", this.m_meterialPriceName);
                ini.IniWriteValue("MaterialPrice", "PriceId", this.m_meterialPriceId);
                ini.IniWriteValue("MaterialPrice", "Replace", checkBoxAutoReplacePrice.Checked.ToString());
                // The in-memory setting is updated together with the ini value.
                SystemPathConfig.IsReplaceCombinationMeterialPrice = checkBoxAutoReplacePrice.Checked;
            }
            // The XML is written only when a handler changed a Default attribute. Those changes
            // are made on the loaded nodes as soon as a selection changes.
            if (this.m_bConfigChanged)
            {
                SystemPathConfig.SaveXml();//保存xml
            }
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 渐变色背景
        /// </summary>
        private void FormSystemConfig_Paint(object sender, PaintEventArgs e)
        {
            Form frm = sender as Form;
            ColorStyle.SetBackground(frm.ClientRectangle, LinearGradientMode.Vertical, e);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// 注意：OnHandleDestroyed
        /// </summary>
        private void AddComboBoxSelectEvent()
        {
            this.comboBoxRateAdjustFolder.TextChanged += comboBox_TextChanged;
            this.comboBoxRateAdjustFile.TextChanged += comboBox_TextChanged;
            this.comboBoxRationBuild.TextChanged += comboBox_TextChanged;
            this.comboBoxRationInstall.TextChanged += comboBox_TextChanged;
            this.comboBoxRationOtherFee.TextChanged += comboBox_TextChanged;
            this.comboBoxRationTotalFee.TextChanged += comboBox_TextChanged;
            this.comboBoxBillBuild.TextChanged += comboBox_TextChanged;
            this.comboBoxBillInstall.TextChanged += comboBox_TextChanged;
            this.comboBoxBillOtherFee.TextChanged += comboBox_TextChanged;
            this.comboBoxBillTotalFee.TextChanged += comboBox_TextChanged;
            this.comboBoxBillTenderTotalFee.TextChanged += comboBox_TextChanged;
            this.comboBoxRation.TextChanged += comboBox_TextChanged;
            this.comboBoxStandardDesign.TextChanged += comboBox_TextChanged;
            this.comboBoxCombination.TextChanged += comboBox_TextChanged;
            this.comboBoxMaterial.TextChanged += comboBox_TextChanged;
            this.comboBoxBillBuildComprehensive.TextChanged += comboBox_TextChanged;
            this.comboBoxBillInstallComprehensive.TextChanged += comboBox_TextChanged;
            this.comboBoxSingleFee.TextChanged += comboBox_TextChanged;
            this.comboBoxMaterialPriceName.TextChanged += comboBoxMaterialPriceName_TextChanged;
        }

        /// <summary>
        /// 保存选中的价格名称和价格表ID，方便保存的时候写入到配置文件
        /// </summary>
        private void comboBoxMaterialPriceName_TextChanged(object sender, EventArgs e)
        {
            InputComboBox comboBox = sender as InputComboBox;
            if (null == comboBox) return;
            InputOption option = comboBox.SelectedItem as InputOption;
            if (null == option) return;
            // A blank text or no selection keeps the stored name and id. This matters when the
            // list is cleared and its text set to "" while the material library changes.
            if (option.Text != null && option.Text.Trim() != string.Empty)
            {
                this.m_meterialPriceName = option.Text;
                this.m_meterialPriceId = option.Name;
            }
        }

        /// <summary>
        /// 根据选择的设备材料库刷新设备材料价名称
        /// </summary>
        private void comboBoxMaterial_SelectedValueChanged(object sender, EventArgs e)
        {
            InputComboBox comboBox = sender as InputComboBox;
            if (null == comboBox) return;
            InputOption option = comboBox.SelectedItem as InputOption;
            if (null == option) return;

            if (option.Name != null && option.Name.Trim() != string.Empty)
            {
                string filePath = option.Name;
                // A missing library file leaves the price list as it was.
                if (!File.Exists(filePath)) return;

                MaterialLibManager materialFileModel = MaterialLibManager.Open(filePath, false);
                if (materialFileModel == null)
                {
                    PopMessage.PopupMessage("打开" + filePath + "失败！");
                }
                else
                {
                    this.comboBoxMaterialPriceName.Items.Clear();
                    this.comboBoxMaterialPriceName.Text = "";
                    foreach (ResPriceLibEntity priceEntity in materialFileModel.priceLibEntityRoot.Children)
                    {
                        // Only price sets with Use set are offered.
                        if (priceEntity.Use)
                        {
                            string priceName = priceEntity.PriceName;
                            InputOption option2 = new InputOption();
                            option2.Name = priceEntity.PriceID;
                            option2.Text = priceName;
                            this.comboBoxMaterialPriceName.Items.Add(option2);
                        }
                    }

                    //从模板文件中读取配置，按照原有配置显示选择的项
                    this.m_meterialFilePath = Path.GetFileName(filePath);
                    // Only the file name of the material library is stored, not its full path.
                    if (this.comboBoxMaterialPriceName.Items.Count > 0)
                    {
                        //查找配置文件
                        bool isFind = false;
                        // The saved PriceName from system.ini picks the entry again. If system.ini
                        // is missing, nothing is selected and the stored name and id stay as they
                        // were.
                        if (File.Exists(SystemPath.ApplicationPath + "\\system.ini"))
                        {
                            INIClass ini = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
                            foreach (InputOption optionTemp in this.comboBoxMaterialPriceName.Items)
                            {
                                string temp = ini.IniReadValue("MaterialPrice", "PriceName");
                                if (temp != null && temp != string.Empty)
                                {
                                    // The loop does not stop at a match, so with duplicate names
                                    // the last one wins.
                                    if (optionTemp.Text.Equals(temp))
                                    {
                                        //页面显示
                                        this.comboBoxMaterialPriceName.SelectedItem = optionTemp;
                                        //文件记录
                                        this.m_meterialPriceName = optionTemp.Text;
                                        this.m_meterialPriceId = optionTemp.Name;
                                        isFind = true;
                                    }
                                }
                            }

                            if (!isFind)
                            {
                                // When the saved name is not in the list, the first price set is
                                // used.
                                this.comboBoxMaterialPriceName.SelectedIndex = 0;
                                this.m_meterialPriceName = this.comboBoxMaterialPriceName.SelectedOption.Text;
                                this.m_meterialPriceId = this.comboBoxMaterialPriceName.SelectedOption.Name;
                            }
                        }
                    }
                }
            }
        }

        private void comboBox_TextChanged(object sender, EventArgs e)
        {
            InputComboBox comboBox = sender as InputComboBox;
            if (null == comboBox) return;

            // Changing the material library also refreshes its price names before the Default
            // attribute is updated.
            if (comboBox.Equals(comboBoxMaterial)) comboBoxMaterial_SelectedValueChanged(sender, e);

            XmlNodeExtend node = comboBox.Tag as XmlNodeExtend;
            if (null == node) return;
            string defaultValue = node.GetAttribute("Default");
            // The two rate-adjust boxes are told apart from the others by control Name, so a
            // renamed control would fall into the single-file branch.
            if (comboBox.Name.Equals("comboBoxRateAdjustFolder") || comboBox.Name.Equals("comboBoxRateAdjustFile"))
            {
                // When the folder changes, the file list is refilled first, so the combined
                // Default uses the file text from the new folder.
                if (comboBox.Name.Equals("comboBoxRateAdjustFolder")) FillComboBoxRateAdjustFile();
                if (!defaultValue.Equals(
                    this.comboBoxRateAdjustFolder.Text + "\\" +
                    this.comboBoxRateAdjustFile.Text))
                {
                    // Both rate-adjust combo boxes share this node, and Default holds folder and
                    // file together, e.g. folder "A" and file "B" give "A\B". The loaders match
                    // either part with Contains against this combined value.
                    node.SetAttribute("Default", this.comboBoxRateAdjustFolder.Text + "\\" +
                                             this.comboBoxRateAdjustFile.Text);
                    this.m_bConfigChanged = true;
                }
            }
            else
            {
                if (CommonFunctions.IsBlank(defaultValue))
                {
                    InputOption option = comboBox.SelectedItem as InputOption;
                    // Default keeps the file name with every occurrence of RESOURCE_FILE_TYPE
                    // removed. FillComboBox later matches it by suffix.
                    node.SetAttribute("Default", Path.GetFileName(option.Name).Replace(SystemPath.RESOURCE_FILE_TYPE, ""));
                    this.m_bConfigChanged = true;
                }
                else if (defaultValue.Contains('.'))
                {
                    // An old Default that contains a dot is compared only up to its first dot,
                    // e.g. "abc.v2" is compared as "abc".
                    defaultValue = defaultValue.Substring(0, defaultValue.IndexOf('.'));
                    if (!defaultValue.Equals(comboBox.Text))
                    {
                        InputOption option = comboBox.SelectedItem as InputOption;
                        node.SetAttribute("Default", Path.GetFileName(option.Name).Replace(SystemPath.RESOURCE_FILE_TYPE, ""));
                        this.m_bConfigChanged = true;
                    }
                }
                else
                {
                    if (!defaultValue.Equals(comboBox.Text))
                    {
                        InputOption option = comboBox.SelectedItem as InputOption;
                        node.SetAttribute("Default", Path.GetFileName(option.Name).Replace(SystemPath.RESOURCE_FILE_TYPE, ""));
                        this.m_bConfigChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// 清理内存
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Rate Shake Hands

        /// <summary>
        /// 取费表类型：建筑、安装取费
        /// </summary>
        private const int FEE_TABLE_TYPE_FEE = 0;

        /// <summary>
        /// 取费表类型：综合单价
        /// </summary>
        private const int FEE_TABLE_TYPE_COMPREHENSIVE = 1;

        /// <summary>
        /// Set only by comboBox_TextChanged. It decides whether buttonOk_Click saves the XML.
        /// </summary>
        private bool m_bConfigChanged = false;
        private string m_meterialFilePath = string.Empty;
        private string m_meterialPriceName = string.Empty;
        private string m_meterialPriceId = string.Empty;

        #endregion
    }
}
