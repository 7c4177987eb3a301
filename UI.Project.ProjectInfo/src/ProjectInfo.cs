/*
 * Backs a WinForms user control that collects a new project's basic settings and writes each
 * choice straight into the ProjectEntity given to the constructor, plus some GlobalVariables
 * fields. The constructor wires tax-rate input handling and swaps in global tax and, under one
 * feature condition, budget-type lists. Load then calls Reset, which rebuilds lists for the
 * software type and project mode and picks default selections. Those selections raise
 * comboBox_SelectedIndexChanged, the handler every combo shares, which maps the combo's text onto
 * entity fields, so defaults reach the entity with no separate save step. The tax-rate box also
 * takes typed numbers, checked while typing, on leaving the box and in CheckInputError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Model.FeeTableModel;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Business.CalculateQuantity;
using IniClass;
using UI.Project.CommonForm;
using Model.ResourceModel;
using Model.ProjectModel;
using Tool.EarthSetTool;
using Base.CustomControls;
namespace UI.Project.ProjectInfo
{
    public partial class ProjectInfo : UserControl, IProjectInfo
    {
        /// <summary>
        /// Stores the entity that every handler below writes the user's choices into.
        /// </summary>
        public ProjectInfo(ProjectEntity projectEntity)
        {
            // Creates the controls used below, so it has to come before any access to them.
            InitializeComponent();

            m_projectEntity = projectEntity;

             // The tax box is the only combo without DropDownList style, so it alone accepts free
             // text, filtered here by the shared KeyPress handler.
             comboBoxTaxRate.KeyPress += new KeyPressEventHandler(ControlUntils.ComboBoxInputOnlyNumberNoMinus);

             // Leave normalizes or reverts typed text once focus moves away; the designer-wired
             // TextChanged handles each edit as it happens.
             comboBoxTaxRate.Leave += new EventHandler(comboBoxTaxRate_Leave);

            // For RATION projects or those where IsBillRushRepair() holds, in PROJECT_EDE with the
            // 隐藏预决算类型 feature on, the designer's four budget types give way to
            // GlobalVariables.BudgetTypeList and the advanced-options button is hidden;
            // SetBudgetTypeList applies similar rules when the property changes.
            if ((m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION || m_projectEntity.IsBillRushRepair()) 
                && m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE
                && GlobalVariables.GetFeatures(DefineEnum.Features.隐藏预决算类型))
            {
                comboBoxBudgetType.Items.Clear();
                comboBoxBudgetType.Items.AddRange(GlobalVariables.BudgetTypeList);
                c1ButtonExtendConfig.Visible = false;

            }

            // The designer's tax items are replaced by GlobalVariables.TaxList; text equal to an
            // entry of that list counts as valid everywhere below without range checks.
            this.comboBoxTaxRate.Items.Clear();
            foreach (var tax in GlobalVariables.TaxList)
            {
                this.comboBoxTaxRate.Items.Add(tax);
            }

        }

        /// <summary>
        /// Repurposes the shared combos for PROJECT_IMPMAIN: relabels two captions and replaces the
        /// property, type, voltage and city lists, leaving tax, budget and construction lists
        /// untouched.
        /// </summary>
        private void InitMaintenanceSoftType()
        {
            labelProjectProperty.Text = "工程类型";
            labelProjectType.Text = "项目类型";

            comboBoxProjectProperty.Items.Clear();
            // Each flag is tested with a bitwise AND, so a value carrying both IMP and MAIN yields
            // both entries, in that order.
            var dogType = Verify.getDogType();
            // 软件锁上有哪个版本，才可新建哪种工程
            if ((dogType & DefineEnum.DogType.IMP) == DefineEnum.DogType.IMP) comboBoxProjectProperty.Items.Add("技改工程");
            if ((dogType & DefineEnum.DogType.MAIN) == DefineEnum.DogType.MAIN) comboBoxProjectProperty.Items.Add("检修工程");
            // Selecting here raises comboBox_SelectedIndexChanged at once, storing the project
            // type before Reset reaches LoadDefaultSelection.
            comboBoxProjectProperty.SelectedIndex = 0;


            comboBoxProjectType.Items.Clear();
            comboBoxProjectType.Items.Add("变电站");
            comboBoxProjectType.Items.Add("通信工程");
            comboBoxProjectType.Items.Add("架空线路");
            comboBoxProjectType.Items.Add("电缆线路");

            // 35kV is added last, so the default index 0 chosen later picks 110kV.
            comboBoxVoltageLevel.Items.Clear();
            comboBoxVoltageLevel.Items.Add("110kV");
            comboBoxVoltageLevel.Items.Add("220kV");
            comboBoxVoltageLevel.Items.Add("330kV");
            comboBoxVoltageLevel.Items.Add("500kV");
            comboBoxVoltageLevel.Items.Add("750kV");
            comboBoxVoltageLevel.Items.Add("±800kV");
            comboBoxVoltageLevel.Items.Add("35kV");

            labelCityType.Text = "地区类别";
            comboBoxCity.Width = comboBoxVoltageLevel.Width;
            comboBoxCity.Items.Clear();
            comboBoxCity.Items.Add("Ⅰ类");
            comboBoxCity.Items.Add("Ⅱ类");
            comboBoxCity.Items.Add("Ⅲ类");
            comboBoxCity.Items.Add("Ⅳ类");
            comboBoxCity.Items.Add("Ⅴ类");

        }

        /// <summary>
        /// Defaults are applied on Load, after the constructor has swapped in the global tax and
        /// budget lists.
        /// </summary>
        private void ProjectInfo_Load(object sender, EventArgs e)
        {
            Reset();
        }

        #region IProjectInfo 成员
        /// <summary>
        /// Public through IProjectInfo, so it can run more than once; the Contains checks keep the
        /// rush-repair entry from being duplicated or left behind on repeat calls.
        /// </summary>
        public void Reset()
        {

            if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                InitMaintenanceSoftType();
            }
            else
            {
                // Outside PROJECT_IMPMAIN the city box is hidden but keeps its designer item
                // "深圳市", which LoadDefaultSelection still selects; that text matches none of the
                // Ⅰ–Ⅴ prefixes, so AreaType is left as is.
                labelCityType.Visible = false;
                comboBoxCity.Visible = false;
            }
            // Only the STANDARD area version in BILL mode offers "抢修工程" as a project property; any
            // other combination removes it if an earlier call added it.
            if (GlobalVariables.SoftWareAreaType == DefineEnum.SoftAreaVersion.STANDARD
                && m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
            {


                if (!this.comboBoxProjectProperty.Items.Contains("抢修工程"))
                {
                    this.comboBoxProjectProperty.Items.Add("抢修工程");
                }
            }
            else
            {
                if (this.comboBoxProjectProperty.Items.Contains("抢修工程"))
                {
                    this.comboBoxProjectProperty.Items.Remove("抢修工程");
                }
            }
            // Runs after the property list is final, so a remembered "抢修工程" attribute is restored
            // only when it was just kept or added.
            LoadDefaultSelection();

            // The construction-type box shows only for RATION projects with the
            // ConstructionTypeOption feature; LoadDefaultSelection has already selected its first
            // item, so that value reaches the entity even while hidden.
            if ((m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                && GlobalVariables.GetFeatures(DefineEnum.Features.ConstructionTypeOption))
            {
                comboBoxConstructionType.Visible = true;
                labelConstructionType.Visible = true;
            }
            else
            {
                comboBoxConstructionType.Visible = false;
                labelConstructionType.Visible = false;
            }
        }


        /// <summary>
        /// 检查输入无错误，返回string.empty；
        /// 检查输入有错误，返回错误描述字符串；
        /// </summary>
        /// <returns></returns>
        public string CheckInputError()
        {
            // Exact list entries pass untouched; other text is parsed with ToDecimal and must be
            // above zero and pass CheckRange against 100, so "0" or a negative value returns the
            // message.
            string strTaxRate = comboBoxTaxRate.Text;

            if (GlobalVariables.TaxList.Contains(strTaxRate))
            {
                return string.Empty;
            }
            else
            {
                decimal taxRate = CommonFunctions.ToDecimal(strTaxRate);

                if (taxRate <= 0 || !CommonFunctions.CheckRange(taxRate, 100))
                    return "请输入数字范围为：0-100，且大于0的工程税率！";
                else
                    return string.Empty;
            }
        }
        #endregion
      
        #region private method

    

        /// <summary>
        /// Sets each combo's default in turn; each assignment that changes the index raises
        /// comboBox_SelectedIndexChanged, which copies the text into the entity.
        /// </summary>
        private void LoadDefaultSelection()
        {

                // For PROJECT_EDE the property last chosen for this ProjectMode, kept in
                // GlobalVariables.ProjectAttribute by the selection handler, is restored if the
                // list still holds it; otherwise the first entry is used.
                if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
                {
                    string attribute = GlobalVariables.ProjectAttribute[m_projectEntity.BaseInfo.ProjectMode];

                    if (attribute.IsNotBlank()&&comboBoxProjectProperty.Items.Contains(attribute))
                    {
                        comboBoxProjectProperty.Text = GlobalVariables.ProjectAttribute[m_projectEntity.BaseInfo.ProjectMode];
                    }
                    else
                    {
                        comboBoxProjectProperty.SelectedIndex = 0;
                    }
                }
                else if (0 < comboBoxProjectProperty.Items.Count)
                    comboBoxProjectProperty.SelectedIndex = 0;


            // Order matters: selecting a property other than 技改/检修 calls SetBudgetTypeList, which
            // may replace the budget list, and the budget index below then applies to that new
            // list.
            if (0 < comboBoxProjectType.Items.Count)
                comboBoxProjectType.SelectedIndex = 0;

            if (0 < comboBoxTaxRate.Items.Count)
                comboBoxTaxRate.SelectedIndex = 0;
            if (0 < comboBoxVoltageLevel.Items.Count)
                comboBoxVoltageLevel.SelectedIndex = 0;
            // Index 2 is the third entry of whichever budget list is current; in the designer's
            // list that is "预算".
            if (0 < comboBoxBudgetType.Items.Count)
                comboBoxBudgetType.SelectedIndex = 2;

            if (0 < comboBoxCity.Items.Count)
                comboBoxCity.SelectedIndex = 0;

            if (0 < comboBoxConstructionType.Items.Count)
                comboBoxConstructionType.SelectedIndex = 0;

        }

        /// <summary>
        /// Validates each edit of the tax box and stores the rate only when typed text parses above
        /// zero and passes CheckRange against 100; list entries are skipped because
        /// comboBox_SelectedIndexChanged stores those.
        /// </summary>
        private void comboBoxTaxRate_TextChanged(object sender, EventArgs e)
        {
            string currentText = comboBoxTaxRate.Text;
            if (GlobalVariables.TaxList.Contains(currentText))
            {
                
            }
            else if (currentText.IsBlank())
            {
                PopMessage.PopupMessage("工程税率不能为空，请输入0-100之间的数字", "工程税率不合法");
            }
            else
            {
                // A zero result is split by IsNumeric: numeric text such as "0" gets the
                // above-zero message, other text gets the digits-only message.
                decimal taxRate = CommonFunctions.ToDecimal(currentText);

                if (0 == taxRate)
                {
                    if (CommonFunctions.IsNumeric(currentText))
                    {
                        PopMessage.PopupMessage("工程税率应大于0，请输入0-100之间的数字！", "工程税率不合法");
                    }
                    else
                    {
                        PopMessage.PopupMessage("除下拉项外，手动输入时请输入数字！", "工程税率不合法");
                    }
                }
                else if (!CommonFunctions.CheckRange(taxRate, 100))
                {
                    PopMessage.PopupMessage("请输入0-100之间的数字", "工程税率不合法");
                }
                else
                {
                    // Valid typed rates go to the entity and to GlobalVariables.TaxRate, the same
                    // pair the selection handler writes for list entries.
                    m_projectEntity.BaseInfo.TaxRate = taxRate;

                    GlobalVariables.TaxRate = taxRate;


                }
            }
        }

        /// <summary>
        /// On leaving, invalid typed text is replaced by the entity's TaxRate, the last accepted
        /// value; valid text is rewritten as its RoundAs(3) result when that prints differently,
        /// and the rewrite raises TextChanged again, which stores it.
        /// </summary>
        private void comboBoxTaxRate_Leave(object sender, EventArgs e)
        {
            string currentText = comboBoxTaxRate.Text;

            if (GlobalVariables.TaxList.Contains(currentText))
            {
                return;
            }
            else
            {
                decimal taxRate = CommonFunctions.ToDecimal(currentText).RoundAs(3);

                if (taxRate <= 0 || !CommonFunctions.CheckRange(taxRate, 100))
                {
                    comboBoxTaxRate.Text = m_projectEntity.BaseInfo.TaxRate.ToString();
                }
                else
                {
                    if (!currentText.Equals(taxRate.ToString()))
                    {
                        comboBoxTaxRate.Text = taxRate.ToString();
                    }
                }
            
            }
        }

        /// <summary>
        /// Dispatches on the control's Name, so renaming a combo in the designer silently sends it
        /// to the default case.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            string strText = comboBox.Text;
            switch (comboBox.Name)
            {
                // Entries carry a parenthesised note; splitting at '(' keeps the number, e.g.
                // "3.41(城镇)" gives "3.41" and 3.41. Text without '(' is parsed whole.
                case "comboBoxTaxRate":
                    //性质要求去掉文本(3.41)
                    string[] taxRate = strText.Split('(');
                    m_projectEntity.BaseInfo.TaxRate = taxRate[0].ToDecimal();

                    GlobalVariables.TaxRate = m_projectEntity.BaseInfo.TaxRate;
                    break;
                case "comboBoxVoltageLevel":
                    m_projectEntity.BaseInfo.ProjectPropertyInfo.VoltageLevel = comboBox.Text;
                    break;
                // Recognized prefixes set SubProjectType; other text, such as the designer's "城区",
                // is stored as ProjectCategory and SubProjectType stays unchanged.
                case "comboBoxProjectType":
                    {
                        if (strText.StartsWith("变电"))
                        {
                            m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType = DefineEnum.SubProjectType.SUBSTATION;
                        }
                        else if (strText.StartsWith("电缆"))
                        {
                            m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType = DefineEnum.SubProjectType.CABLES;
                        }
                        else if (strText.StartsWith("架空"))
                        {
                            m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType = DefineEnum.SubProjectType.OVERHEADLINES;
                        }
                        else if (strText.StartsWith("通信"))
                        {
                            m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType = DefineEnum.SubProjectType.COMMUNICATION;
                        }
                        else
                        {
                            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCategory = strText;
                        }
                        break;
                    }
                case "comboBoxProjectProperty":
                    {
                        // "技改" is recorded as ProjectType.IMP and "检修" as MajorRepair. Other
                        // properties are stored as text and also refresh the budget-type list.
                        if (strText.StartsWith("技改"))
                        {
                            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType = DefineEnum.ProjectType.IMP;
                        }
                        else if (strText.StartsWith("检修"))
                        {
                            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType = DefineEnum.ProjectType.MAIN;
                        }
                        else
                        {
                            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectAttribute = strText;
                            SetBudgetTypeList();
                        }

                        // Remembered per ProjectMode so LoadDefaultSelection can preselect the
                        // same property on a later Reset or a new control for that mode.
                        GlobalVariables.ProjectAttribute[m_projectEntity.BaseInfo.ProjectMode] = strText;
                            
                        break;
                    }
                case "comboBoxBudgetType":
                    m_projectEntity.BaseInfo.BudgetType = comboBox.Text;
                    break;
                case "comboBoxConstructionType":
                    m_projectEntity.BaseInfo.ConstructionType = comboBox.Text;
                    break;
                // Text matching none of the five prefixes leaves AreaType as it was.
                case "comboBoxCity":
                    if (strText.StartsWith("Ⅰ类"))
                    {
                        m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType = DefineEnum.AreaType.ONE;
                    }
                    else if (strText.StartsWith("Ⅱ类"))
                    {
                        m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType = DefineEnum.AreaType.TWO;
                    }
                    else if (strText.StartsWith("Ⅲ类"))
                    {
                        m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType = DefineEnum.AreaType.THREE;
                    }
                    else if (strText.StartsWith("Ⅳ类"))
                    {
                        m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType = DefineEnum.AreaType.FOUR;
                    }
                    else if (strText.StartsWith("Ⅴ类"))
                    {
                        m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType = DefineEnum.AreaType.FIVE;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Picks the budget list for the current mode, software type, feature flag and property,
        /// then tries to keep an equivalent budget type selected.
        /// </summary>
        private void SetBudgetTypeList()
        {
            // Read before Items.Clear, which empties a DropDownList's text.
            string curBudgetType = comboBoxBudgetType.Text;
            // The first two branches load GlobalVariables.BudgetTypeList and hide the
            // advanced-options button; every other case loads BudgetTypeListA and shows it.
            if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL
                && m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE
                && GlobalVariables.GetFeatures(DefineEnum.Features.隐藏预决算类型)
                && comboBoxProjectProperty.Text == "抢修工程")
            {
                comboBoxBudgetType.Items.Clear();
                comboBoxBudgetType.Items.AddRange(GlobalVariables.BudgetTypeList);
                c1ButtonExtendConfig.Visible = false;

            }
            else if ((m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                && m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE
                && GlobalVariables.GetFeatures(DefineEnum.Features.隐藏预决算类型))
            {
                comboBoxBudgetType.Items.Clear();
                comboBoxBudgetType.Items.AddRange(GlobalVariables.BudgetTypeList);
                c1ButtonExtendConfig.Visible = false;

            }
            else
            {
                comboBoxBudgetType.Items.Clear();
                comboBoxBudgetType.Items.AddRange(GlobalVariables.BudgetTypeListA);
                c1ButtonExtendConfig.Visible = true;
            }

            // Maps the old choice to its counterpart in the other list: "预算" to "施工图预算", and
            // "施工图预算" or "无图纸预算" to "预算". E.g. old "预算" with a new list holding "施工图预算" but not
            // "预算" ends with "施工图预算" in box and entity.
            List<string> defaultBudgetTypeList = new List<string>();

            if (curBudgetType == "预算")
            {
               defaultBudgetTypeList.Add("施工图预算");
            }
            else if (curBudgetType == "施工图预算" || curBudgetType == "无图纸预算" )
            {
                defaultBudgetTypeList.Add("预算");
            }


            for (int i = 0; i < defaultBudgetTypeList.Count; i++)
            {
                if (comboBoxBudgetType.Items.Contains(defaultBudgetTypeList[i]))
                {
                    comboBoxBudgetType.Text = defaultBudgetTypeList[i];
                    m_projectEntity.BaseInfo.BudgetType = defaultBudgetTypeList[i];
                }
            }

            // An exact match of the old text wins over the counterpart; the entity gets it through
            // SelectedIndexChanged when the index changes.
            if (comboBoxBudgetType.Items.Contains(curBudgetType))
            {
                comboBoxBudgetType.Text = curBudgetType;
               
            }


        }

      


        /// <summary>
        /// Opens the advanced settings dialog modally: FormSystemConfig4ImpMain for
        /// PROJECT_IMPMAIN, FormSystemConfig otherwise.
        /// </summary>
        private void c1ButtonExtendConfig_Click(object sender, EventArgs e)
        {
            if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                FormSystemConfig4ImpMain formSystemConfig4Imp = new FormSystemConfig4ImpMain();
                formSystemConfig4Imp.ShowDialog();
            }
            else
            {
                FormSystemConfig formSystemConfig = new FormSystemConfig();
                formSystemConfig.ShowDialog();
            }

        }
      
      

      

      

        #endregion

        
    }
}
