/*
 * A dialog that edits one earthwork entry: the user picks an earthwork type read from the base
 * parameter XML, which loads a picture, a default formula, a grid of formula variables and the
 * list of pit options. A second grid holds percentages per soil type taken from the same XML, with
 * remarks that depend on the pit depth summed from the variable grid. The constructor creates a
 * fresh result entity whose lists are the same instances as this form's list fields, so clearing
 * or filling a field changes the entity directly. Calling SetEarthWorkEntity before the Load event
 * switches Load from project defaults to the saved entity's values. Confirming validates the
 * formula and the percentages, copies both grids into the result entity, sets DialogResult to OK
 * and closes; callers read the result through EarthWork.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using Data.DataAccess;
using Model.ProjectModel;

namespace Tool.EarthSetTool
{
    /// <summary>
    /// 编辑土方参数窗体
    /// </summary>
    public partial class FormEarthWorkListEdit : BaseC1From
    {
        /// <summary>
        /// Maps each earthwork type name shown in the combo box to its EARTHWORK_ITEM node. It is
        /// filled in Load, keeping only the first node for each name. Selection, restore-default,
        /// formula text change and formula validation all look up the current combo text here.
        /// </summary>
        private Dictionary<string, XmlNodeExtend> m_selectMap = new Dictionary<string, XmlNodeExtend>();
        /// <summary>
        /// Display text of the cell about to be edited, captured by the BeforeEdit handler of
        /// either grid. The matching AfterEdit handler writes it back when the new value is
        /// rejected. Both grids share it, so it is only meaningful for the edit in progress.
        /// </summary>
        private string m_oldText = "";

        /// <summary>
        /// 土方信息列表
        /// </summary>
        private List<SoilPercent> m_soilpercentList = null;
        /// <summary>
        /// 坑道节点列表
        /// </summary>
        private List<string> m_holeList = null;

        /// <summary>
        /// Filled together with m_holeList by GetHoleList, one name and 清单编号 per TUNNEL_OPTIONAL
        /// item. It is the same list object as m_earthWorkEntity.HoleOptionList.
        /// </summary>
        private List<HoleOptionType> m_holeOptionList = null;

        /// <summary>
        /// Same list object as m_earthWorkEntity.HoleVariableList; AddHoleVarialbleList rebuilds it
        /// from the variable grid on confirm.
        /// </summary>
        private List<HoleVariable> m_holeVariableList = null;

        /// <summary>
        /// Entity passed to the constructor. When no entity is being edited,
        /// LoadDefaultSoilTypeList takes its soil percentages as the starting values.
        /// </summary>
        private EarthWorkEntity m_projectEarthWorkRoot = null;
        ///土方信息实体

        public EarthWorkEntity m_earthWorkEntity = null;

        /// <summary>
        /// Entity supplied through SetEarthWorkEntity. During Load its name, formula, variables,
        /// soil percentages and Holetype are used to fill the form.
        /// </summary>
        private EarthWorkEntity m_updateearthWorkEntity = null;

        /// <summary>
        /// Set only by SetEarthWorkEntity. Load reads it to choose between LoadEarthWorkEntityData
        /// and LoadDefaultSoilTypeList, so SetEarthWorkEntity has no effect unless it is called
        /// before the form loads.
        /// </summary>
        private bool bUpdateEarthEntity = false;
        /// <summary>
        /// Stays true until LoadEarthWorkEntityData has run its first selection. While it is true
        /// and an entity is being edited, the selection handler shows the saved formula; after
        /// that, every selection shows the XML default formula.
        /// </summary>
        private bool bFirstLoad = true;
        /// <summary>
        /// 获取土方信息实体
        /// </summary>
        public EarthWorkEntity EarthWork
        {
            get
            {
                // Returns the instance created in the constructor. Its variable and soil lists are
                // filled only when confirmation passes validation.
                return m_earthWorkEntity;
            }
        }

        /// <summary>
        /// 设置土方信息实体
        /// </summary>
        /// <param name="earthWorkEntity"></param>
        public void SetEarthWorkEntity(EarthWorkEntity earthWorkEntity)
        {
            // Dereferences m_earthWorkEntity, so it needs the constructor to have run. The four
            // values copied here are not edited on this form and pass straight into the result.
            // Name, formula, variables and soil percentages are read from m_updateearthWorkEntity
            // later, in Load.
            m_updateearthWorkEntity = earthWorkEntity;
            bUpdateEarthEntity = true;

            m_earthWorkEntity.EarthFormula = earthWorkEntity.EarthFormula;
            m_earthWorkEntity.IsRelation = earthWorkEntity.IsRelation;
            m_earthWorkEntity.Amount = earthWorkEntity.Amount;
            m_earthWorkEntity.IsBridle = earthWorkEntity.IsBridle;



        }

        /// <summary>
        /// The OK and update buttons sit in almost the same place and run the same confirmation
        /// logic. This chooses which one is visible; true shows the OK button.
        /// </summary>
        public void ShowButtonState(bool bShow)
        {
            if (bShow)
            {
                c1ButtonCalculate.Visible = true;
                c1ButtonExtendUpdate.Visible = false;

            }
            else
            {
                c1ButtonCalculate.Visible = false;
                c1ButtonExtendUpdate.Visible = true;
            }
        }

        public FormEarthWorkListEdit(EarthWorkEntity earthWorkEntity)
        {
            // Must run first, because every later line uses controls created here.
            InitializeComponent();

            m_projectEarthWorkRoot = earthWorkEntity;

            //设置样式
            C0FlexGridExtend.SetStyle(c1FlexGridRate);
            C0FlexGridExtend.SetStyle(c1FlexGridEarthworkMount);

            // Creates the result entity and its shared lists. It has to exist before a caller can
            // use SetEarthWorkEntity.
            InitEarthWorkEntity();

            // The rate grid's BeforeEdit is wired in the designer, but this grid's is wired here.
            // OnHandleDestroyed removes it again, along with the formula box and checkbox handlers
            // added below.
            c1FlexGridEarthworkMount.BeforeEdit += new RowColEventHandler(c1FlexGridEarthworkMount_BeforeEdit);

            // Restore-default starts disabled. The selection and TextChanged handlers enable it
            // only when the formula text differs from the XML default.
            c1ButtonExtendDefault.Enabled = false;
            c1TextBoxFormula.LostFocus += new EventHandler(c1TextBoxFormula_LostFocus);
            c1TextBoxFormula.TextChanged += new EventHandler(c1TextBoxFormula_TextChanged);

            checkBoxTotalRatio.CheckedChanged += new EventHandler(checkBoxTotalRatio_CheckedChanged);

            // The designer gives the OK button DialogResult.OK. Resetting it to None stops a click
            // from closing the form by itself, so the click handler closes the form only after
            // validation passes. The cancel button still closes with Cancel.
            this.DialogResult = DialogResult.None;
            c1ButtonCalculate.DialogResult = DialogResult.None;
            c1ButtonExtendUpdate.DialogResult = DialogResult.None;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

        }

        /// <summary>
        /// 窗体销毁方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A new delegate for the same method and target removes the subscription made earlier.
            c1FlexGridEarthworkMount.BeforeEdit -= new RowColEventHandler(c1FlexGridEarthworkMount_BeforeEdit);

            c1TextBoxFormula.LostFocus -= new EventHandler(c1TextBoxFormula_LostFocus);
            c1TextBoxFormula.TextChanged -= new EventHandler(c1TextBoxFormula_TextChanged);
            checkBoxTotalRatio.CheckedChanged -= new EventHandler(checkBoxTotalRatio_CheckedChanged);
        }

        private void checkBoxTotalRatio_CheckedChanged(object sender, EventArgs e)
        {
            // Locks the 普通土 row while the checkbox is checked, because that row then holds the
            // remainder computed by GetResidualNum; unchecking lets the user type it. Only the
            // first row with that name is changed. Load also calls this directly with null
            // arguments.
            string strSoilName = "";

            for (int i = 1; i < this.c1FlexGridRate.Rows.Count; i++)
            {
                strSoilName = this.c1FlexGridRate[i, 1].ToString();
                if (strSoilName.Equals("普通土"))
                {
                    if (this.checkBoxTotalRatio.Checked)
                    {
                        this.c1FlexGridRate.Rows[i].AllowEditing = false;
                    }
                    else
                    {
                        this.c1FlexGridRate.Rows[i].AllowEditing = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 初始化土方数据
        /// </summary>
        private void InitEarthWorkEntity()
        {
            // Each list is stored both in a field and in the new entity. The fields can then be
            // cleared and refilled later while the entity still sees the same lists.
            m_soilpercentList = new List<SoilPercent>();
            m_holeList = new List<string>();
            m_holeVariableList = new List<HoleVariable>();

            m_earthWorkEntity = new EarthWorkEntity();
            m_holeOptionList = new List<HoleOptionType>();

            m_earthWorkEntity.SoilPercentList = m_soilpercentList;
            m_earthWorkEntity.TunnelOptionalNodeList = m_holeList;
            m_earthWorkEntity.HoleOptionList = m_holeOptionList;
            m_earthWorkEntity.HoleVariableList = m_holeVariableList;
        }

        /// <summary>
        /// 窗体绘图方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormEarthWorkListEdit_Paint(object sender, PaintEventArgs e)
        {
            // Paints a vertical gradient across the whole client area on every repaint.
            ColorStyle.SetBackground(this.ClientRectangle,
                System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }

        private void FormEarthWorkListEdit_Load(object sender, EventArgs e)
        {
            //读取土方配置信息
            XmlDocumentExtend parameterXML = new XmlDocumentExtend();
            // Any early return here leaves the combo box and grids empty and skips loading the
            // entity or default values.
            if (!parameterXML.Load(SystemPath.BaseParameterPath, false)) return;
            XmlNodeExtend root = parameterXML.GetRootNode();
            if (root == null) return;

            XmlNodeExtend earthworkConfigNode = root.GetFirstChildByName("EARTHWORK_CONFIG");

            if (earthworkConfigNode == null) return;

            // Items without a 名称 attribute are skipped. A repeated name keeps its first node, both
            // in the combo and in m_selectMap.
            List<XmlNodeExtend> earthworkConfigChildNodeList = earthworkConfigNode.GetChildrenByName("EARTHWORK_ITEM");
            if (earthworkConfigChildNodeList.Count > 0)
            {
                foreach (XmlNodeExtend node in earthworkConfigChildNodeList)
                {
                    string data = null;
                    data = node.GetAttribute("名称"); ;
                    if (data == null)
                    {
                        continue;
                    }
                    if (!this.comboBoxConfig.Items.Contains(data))
                    {
                        this.comboBoxConfig.Items.Add(data);
                        this.m_selectMap.Add(data, node);
                    }
                }
            }

            //土的类型
            XmlNodeExtend soilTypeNode = root.GetFirstChildByName("SOIL_TYPE");
            if (soilTypeNode == null) return;

            List<XmlNodeExtend> soilChildNodeList = soilTypeNode.GetChildrenByName("ITEM");
            if (soilChildNodeList.Count > 0)
            {
                this.c1FlexGridRate.BeginUpdate();
                // Clears the grid down to its header rows, then adds one row per soil ITEM: name
                // in column 1, percent in column 2 and remarks in column 3.
                this.c1FlexGridRate.Rows.Count = this.c1FlexGridRate.Rows.Fixed;
                this.c1FlexGridRate.Cols.Fixed = 1;
                int j = this.c1FlexGridRate.Rows.Count;
                foreach (XmlNodeExtend node in soilChildNodeList)
                {
                    string data = null;
                    data = node.GetAttribute("名称"); ;
                    if (data == null)
                    {
                        continue;
                    }

                    this.c1FlexGridRate.Rows.Count = j + 1;
                    this.c1FlexGridRate[j, 1] = data;

                    // The 普通土 row is locked and gets no initial "0", since its value is the
                    // remainder. Every other row starts at "0".
                    if (data.Equals("普通土"))
                    {
                        this.c1FlexGridRate.Rows[j].AllowEditing = false;
                    }
                    else
                    {
                        this.c1FlexGridRate[j, 2] = "0";
                    }
                    this.c1FlexGridRate[j, 3] = "";
                    j++;
                }
                this.c1FlexGridRate.EndUpdate();
            }

            // With an entity being edited, the saved values fill the form; otherwise the soil
            // percentages come from the project entity.
            if (bUpdateEarthEntity)
            {
                LoadEarthWorkEntityData();
            }
            else
            {
                LoadDefaultSoilTypeList();
            }
            // The load methods set Checked, but CheckedChanged fires only when the value actually
            // changes. This direct call makes sure the 普通土 row lock matches the final checkbox
            // state, including when it stays at its designer default of checked.
            checkBoxTotalRatio_CheckedChanged(null, null);

            // Both value columns are typed as decimal only after the rows are filled.
            this.c1FlexGridEarthworkMount.Cols[2].DataType = typeof(decimal);
            this.c1FlexGridRate.Cols[2].DataType = typeof(decimal);
        }

        private void LoadEarthWorkEntityData()
        {
            // Order matters. Setting the combo text and running the selection handler loads the
            // picture and the saved formula (bFirstLoad is still true) and builds the variable
            // grid from XML defaults. Clearing bFirstLoad afterwards makes later selections use
            // XML formulas. LoadFormulaGridFromEntity then replaces the default variable rows with
            // the saved ones.
            if (null == m_updateearthWorkEntity) return;

            //土方类型
            this.comboBoxConfig.Text = m_updateearthWorkEntity.Name;
            comboBoxConfig_SelectionChangeCommitted(null, null);
            bFirstLoad = false;

            //土质比例
            LoadFormulaGridFromEntity();
            LoadSoilTypeList();

            // Depth comes from the variable rows just loaded, so the remarks match the saved
            // values.
            decimal dDepth = Convert.ToDecimal(ComputeHoleDepth());
            LoadRateComment(dDepth);
        }
        /// <summary>
        /// 计算坑的深度
        /// </summary>
        /// <returns></returns>
        private double ComputeHoleDepth()
        {
            // Adds up the value of every variable whose code contains "h" anywhere. For example,
            // codes h = 1.5 and h1 = 0.8 give 2.3, while fy and fb are ignored. Values are parsed
            // from the grid's display text.
            double dDepth = 0;
            for (int i = 1; i < this.c1FlexGridEarthworkMount.Rows.Count; i++)
            {
                string code = this.c1FlexGridEarthworkMount.GetDataDisplay(i, 1);
                if (code.IndexOf("h") < 0) continue;
                dDepth += double.Parse(this.c1FlexGridEarthworkMount.GetDataDisplay(i, 2));
            }
            return dDepth;
        }

        private void AddHoleVarialbleList()
        {
            // Rebuilds the shared variable list with one entry per grid row, in grid order. Blank
            // or non-numeric values go through CommonFunctions.ToDecimal.
            m_holeVariableList.Clear();
            for (int i = 1; i < this.c1FlexGridEarthworkMount.Rows.Count; i++)
            {
                HoleVariable holeVariable = new HoleVariable();
                string code = this.c1FlexGridEarthworkMount.GetDataDisplay(i, 1);
                string value = this.c1FlexGridEarthworkMount.GetDataDisplay(i, 2);
                string name = this.c1FlexGridEarthworkMount.GetDataDisplay(i, 3);

                holeVariable.Code = code;
                holeVariable.Name = name;
                holeVariable.Value = CommonFunctions.ToDecimal(value);
                this.m_holeVariableList.Add(holeVariable);
            }

        }

        private void LoadFormulaGrid(XmlNodeExtend node)
        {
            // Builds one row per VARIABLE child of the selected type, each with value "0.00".
            // Every selection calls this, so switching types discards values the user typed.
            if (node == null) return;

            this.c1FlexGridEarthworkMount.BeginUpdate();
            this.c1FlexGridEarthworkMount.Rows.Count = this.c1FlexGridEarthworkMount.Rows.Fixed;
            this.c1FlexGridEarthworkMount.Cols.Fixed = 1;
            //变量
            List<XmlNodeExtend> vaList = node.GetChildrenByName("VARIABLE");

            int j = this.c1FlexGridEarthworkMount.Rows.Count;
            foreach (XmlNodeExtend v in vaList)
            {
                this.c1FlexGridEarthworkMount.Rows.Count = j + 1;
                this.c1FlexGridEarthworkMount[j, 1] = v.GetAttribute("代号");
                this.c1FlexGridEarthworkMount[j, 2] = "0.00";
                this.c1FlexGridEarthworkMount[j, 3] = v.GetAttribute("名称");
                j++;
            }

            this.c1FlexGridEarthworkMount.EndUpdate();
        }

        private void LoadFormulaGridFromEntity()
        {
            if (null == m_updateearthWorkEntity) return;

            this.c1FlexGridEarthworkMount.BeginUpdate();
            // Same layout as LoadFormulaGrid, but it takes codes, names and decimal values from
            // the saved entity instead of the XML.
            this.c1FlexGridEarthworkMount.Rows.Count = this.c1FlexGridEarthworkMount.Rows.Fixed;
            this.c1FlexGridEarthworkMount.Cols.Fixed = 1;
            //变量
            int j = this.c1FlexGridEarthworkMount.Rows.Count;
            foreach (HoleVariable v in m_updateearthWorkEntity.HoleVariableList)
            {
                this.c1FlexGridEarthworkMount.Rows.Count = j + 1;
                this.c1FlexGridEarthworkMount[j, 1] = v.Code;
                this.c1FlexGridEarthworkMount[j, 2] = v.Value;
                this.c1FlexGridEarthworkMount[j, 3] = v.Name;
                j++;
            }

            this.c1FlexGridEarthworkMount.EndUpdate();
        }


        /// <summary>
        /// 重新加载图片，及加载对应的坑道节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxConfig_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // The text "请选择" disables confirming and clears the formula. Any other text must
                // be found in m_selectMap; otherwise the method returns with the controls already
                // enabled.
                if (this.comboBoxConfig.Text != "请选择")
                {
                    this.c1ButtonCalculate.Enabled = true;
                    this.c1TextBoxFormula.Enabled = true;

                    if (!this.m_selectMap.ContainsKey(this.comboBoxConfig.Text)) return;

                    XmlNodeExtend node = m_selectMap[this.comboBoxConfig.Text];
                    if (node == null) return;
                    //加载图片
                    this.pictureBoxEarthwork.Load(System.IO.Path.Combine(Application.StartupPath, "Images", "EarthWork", node.GetAttribute("图片")));


                    //加载公式

                    if (m_updateearthWorkEntity != null && bFirstLoad)
                    {
                        this.c1TextBoxFormula.Text = m_updateearthWorkEntity.Formula;
                    }
                    else
                    {
                        this.c1TextBoxFormula.Text = node.GetAttribute("公式");
                    }

                    // Compares the trimmed formula with the XML default. Setting the text above
                    // also raises TextChanged, which makes the same comparison.
                    if (this.c1TextBoxFormula.Text.Trim().Equals(node.GetAttribute("公式")))
                    {
                        this.c1ButtonExtendDefault.Enabled = false;
                    }
                    else
                    {
                        this.c1ButtonExtendDefault.Enabled = true;
                    }

                    //加载计算公式中变量表格
                    m_earthWorkEntity.Name = this.comboBoxConfig.Text;
                    m_earthWorkEntity.Formula = this.c1TextBoxFormula.Text;
                    m_earthWorkEntity.Picture = node.GetAttribute("图片");

                    // GetHoleList runs after this and refills the pit lists from the same node.
                    LoadFormulaGrid(node);

                    GetHoleList(node);
                    // The saved pit type is kept only while the same earthwork type is selected.
                    // Otherwise the first TUNNEL_OPTIONAL item is used; if there is none, the
                    // index throws and the catch below reports it.
                    if(m_updateearthWorkEntity!=null && m_updateearthWorkEntity.Name == m_earthWorkEntity.Name )
                    {
                        m_earthWorkEntity.Holetype = m_updateearthWorkEntity.Holetype;
                    }
                    else
                    {
                        m_earthWorkEntity.Holetype = m_holeList[0];
                    }
                }
                else
                {
                    this.c1ButtonCalculate.Enabled = false;                     

                    this.c1TextBoxFormula.Text = "";
                    this.c1TextBoxFormula.Enabled = false;

                    // Shows the placeholder image from the same folder used for configured
                    // pictures.
                    this.pictureBoxEarthwork.Load(System.IO.Path.Combine(Application.StartupPath, "Images", "EarthWork", "暂无图片.jpg"));

                }


            }
            catch (Exception ex)
            {
                // Any failure, such as a missing image file, shows one message and writes the
                // exception to the log. Steps after the failing one are skipped.
                PopMessage.PopupMessage("修改图型下拉框失败", true);
                PopMessage.WriteLog(ex);
                return;
            }
        }

        private void GetHoleList(XmlNodeExtend node)
        {
            // Both lists are cleared first, so a node without TUNNEL_OPTIONAL leaves them empty.
            m_holeList.Clear();
            m_holeOptionList.Clear();
            if (node == null || null == node.Attributes) return;

            XmlNodeExtend tunnelOptional = node.GetFirstChildByName("TUNNEL_OPTIONAL");
            if (null == tunnelOptional) return;

            List<XmlNodeExtend> chilList = tunnelOptional.GetChildrenByName("ITEM");

            string strName = "";
            HoleOptionType holeOptionType;
            foreach (XmlNodeExtend chil in chilList)
            {
                strName = chil.GetAttribute("名称");
                this.m_holeList.Add(strName);

                holeOptionType = new HoleOptionType();
                holeOptionType.Name = strName;
                holeOptionType.BillID = chil.GetAttribute("清单编号");
                this.m_holeOptionList.Add(holeOptionType);
            }
        }


        /// <summary>
        /// 计算土方工程量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonCalculate_Click(object sender, EventArgs e)
        {
            // Checks run in order: a type is chosen, the formula is valid, and the percentages are
            // valid. In confirm mode the percentages must total exactly 100 when the checkbox is
            // checked. A blank type is caught here; a type not in m_selectMap is caught by
            // CheckEarthWorkFormula.
            if (StringExtend.IsBlank(this.comboBoxConfig.Text.Trim()))
            {
                PopMessage.PopupMessage("请选择土方类型！");
                return;
            }

            if (!CheckEarthWorkFormula())
            {
                return;
            }

            if (!CheckInputValue(true)) return;
            //加载变量
            AddHoleVarialbleList();

            //加载土方土的种类列表
            AddSoidPercentEntity();


            m_earthWorkEntity.HoleDepth = Convert.ToDecimal(ComputeHoleDepth());

            m_earthWorkEntity.Formula = c1TextBoxFormula.Text.Trim();

            // Set explicitly because the button's own DialogResult was reset to None in the
            // constructor.
            this.DialogResult = DialogResult.OK;

            this.Close();
        }

        private void c1ButtonExtendDefault_Click(object sender, EventArgs e)
        {
            // Asks the user to confirm and then writes the XML default back into the formula box.
            // The resulting TextChanged disables this button again.
            if (StringExtend.IsBlank(this.comboBoxConfig.Text.Trim()) || this.comboBoxConfig.Text.Trim().Equals("请选择"))
            {
                PopMessage.PopupMessage("请选择土方类型！");
                return;
            }
            
            DialogResult result=MessageBoxExtend.Show("确定恢复默认的土方公式吗？", "提示", false);
            if (result != DialogResult.Yes) return;
            
            
            if (!m_selectMap.ContainsKey(this.comboBoxConfig.Text))
            {
               PopMessage.PopupMessage("土方类型不存在！");
                return;
            }

            XmlNodeExtend node = m_selectMap[this.comboBoxConfig.Text];
            if (node == null)
            {
                PopMessage.PopupMessage("不存在该土方类型！");
                return;
            }
            this.c1TextBoxFormula.Text = node.GetAttribute("公式");
            m_earthWorkEntity.Formula = this.c1TextBoxFormula.Text;
        }

        private void c1TextBoxFormula_LostFocus(object sender, EventArgs e)
        {
            // Shows the validation message when focus leaves the box. It does not revert the text
            // or keep the focus there.
            if (!CheckEarthWorkFormula())
            {
                return;
            }


        }

        private void c1TextBoxFormula_TextChanged(object sender, EventArgs e)
        {
            // Keeps restore-default enabled only while the trimmed formula differs from the
            // selected type's XML default. The method does nothing when no configured type is
            // selected.
            string strName = this.comboBoxConfig.Text;

            if (StringExtend.IsBlank(strName) || strName.Equals("请选择"))
            {
                return;
            }

            if (!m_selectMap.ContainsKey(strName))
            {
                return;
            }

            XmlNodeExtend node = m_selectMap[strName];
            if (node == null)
            {
                return;
            }

            string strFormula = node.GetAttribute("公式");
            if (this.c1TextBoxFormula.Text.Trim().Equals(strFormula))
            {
                this.c1ButtonExtendDefault.Enabled = false;
            }
            else
            {
                this.c1ButtonExtendDefault.Enabled = true;
            }
        }

        private void c1ButtonExtendUpdate_Click(object sender, EventArgs e)
        {
            // Runs the same validation and saving as the OK button.
            c1ButtonCalculate_Click(null, null);
        }

        private void c1ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void c1FlexGridEarthworkMount_AfterEdit(object sender, RowColEventArgs e)
        {
            // Blank input is accepted. A negative value is replaced by the text captured in
            // BeforeEdit. Any accepted edit recomputes the pit depth and refreshes the soil
            // remarks, because a variable whose code contains "h" may have changed.
            string strValue = c1FlexGridEarthworkMount.GetDataDisplay(e.Row, e.Col);
            if (StringExtend.IsBlank(strValue)) return;

            if (Convert.ToDecimal(strValue) < 0)
            {
                PopMessage.PopupMessage("不能输入负数");
                this.c1FlexGridEarthworkMount[e.Row, e.Col] = m_oldText;
                return;
            }

            decimal dHoleDepth = Convert.ToDecimal(ComputeHoleDepth());
            LoadRateComment(dHoleDepth);
        }

        private void c1FlexGridEarthworkMount_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldText = this.c1FlexGridEarthworkMount.GetDataDisplay(e.Row, e.Col);
        }

        private void c1FlexGridRate_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldText = this.c1FlexGridRate.GetDataDisplay(e.Row, e.Col);
        }

        private void c1FlexGridRate_AfterEdit(object sender, RowColEventArgs e)
        {
            // Returns early when the display text did not change. Otherwise the whole grid is
            // validated in edit mode: with the checkbox unchecked the total may not exceed 100,
            // and in both modes the remainder must stay between 0 and 100. A rejected edit is
            // reverted.
            string strValue = c1FlexGridRate.GetDataDisplay(e.Row, e.Col);

           if (m_oldText.Equals(strValue)) return;

            if (!CheckInputValue(false))
            {
                this.c1FlexGridRate[e.Row, e.Col] = m_oldText;
                return;
            }

            // Blank or negative input becomes 0. Any other value is rounded to two decimals away
            // from zero, so 33.333 becomes 33.33.
            if (StringExtend.IsBlank(strValue) || Convert.ToDecimal(strValue) < 0)
            {
                strValue = "0";
            }

            if (CommonFunctions.ToDouble(strValue) == 0)
            {
                this.c1FlexGridRate[e.Row, e.Col] = "0";
            }
            else
            {
                this.c1FlexGridRate[e.Row, e.Col] = Math.Round(Convert.ToDouble(strValue), 2, MidpointRounding.AwayFromZero);
            }
            //修改土质比例的剩余百分比值
            if (this.checkBoxTotalRatio.Checked)
            {
                // Writes the remainder into the first data row, the one whose lock is set by the
                // checkbox. For example, rows 2 and 3 at 30 and 25 put 45 in row 1.
                this.c1FlexGridRate[1, 2] = GetResidualNum();
            }

        }

        private void LoadSoilTypeList()
        {
            // Fills the percent for each grid row whose name appears in the saved soil list, then
            // unchecks the checkbox when the loaded total is below 100. Rows with no saved entry
            // keep the values set during Load.
            if (null == m_updateearthWorkEntity) return;
            decimal dPercent = 0;
            SoilPercent soilpercent = null;
            decimal dTemp;
            for (int i = 1; i < this.c1FlexGridRate.Rows.Count; i++)
            {
                string strSoidName = this.c1FlexGridRate.GetDataDisplay(i, 1);

                if (null != this.m_updateearthWorkEntity.SoilPercentList.Find(p => p.Name == strSoidName))
                {
                    soilpercent = this.m_updateearthWorkEntity.SoilPercentList.Find(p => p.Name == strSoidName);
                    dTemp = soilpercent.Percent;
                    this.c1FlexGridRate[i, 2] = dTemp.ToString();

                    dPercent = dPercent + dTemp;
                }

            }

            // Setting Checked here raises CheckedChanged when the value changes, which updates the
            // 普通土 row lock.
            if (dPercent < 100)
            {
                checkBoxTotalRatio.Checked = false;
            }
            else
            {
                checkBoxTotalRatio.Checked = true;
            }
        }

        private void LoadDefaultSoilTypeList()
        {
            // Same as LoadSoilTypeList, but the values come from the project entity passed to the
            // constructor. Nothing is filled when that entity is null, and the checkbox is then
            // unchecked because the total stays 0.
            decimal dPercent = 0;
            SoilPercent soilpercent = null;
            decimal dTemp;
            for (int i = 1; i < this.c1FlexGridRate.Rows.Count; i++)
            {
                string strSoidName = this.c1FlexGridRate.GetDataDisplay(i, 1);

                if (null != this.m_projectEarthWorkRoot && null != this.m_projectEarthWorkRoot.SoilPercentList.Find(p => p.Name == strSoidName))
                {
                    soilpercent = this.m_projectEarthWorkRoot.SoilPercentList.Find(p => p.Name == strSoidName);
                    dTemp = soilpercent.Percent;
                    this.c1FlexGridRate[i, 2] = dTemp.ToString();

                    dPercent = dPercent + dTemp;
                }

            }

            if (dPercent < 100)
            {
                checkBoxTotalRatio.Checked = false;
            }
            else
            {
                checkBoxTotalRatio.Checked = true;
            }
        }

        /// <summary>
        /// 增加当前土质实体
        /// </summary>
        private void AddSoidPercentEntity()
        {
            // Adds one entry per grid row with a positive percent. Blank, zero and negative rows
            // are left out, so a 普通土 row at 0 is not stored.
            string strSoidName = "";
            string strSoidPercent = "";

            for (int i = 1; i < this.c1FlexGridRate.Rows.Count; i++)
            {
                strSoidName = this.c1FlexGridRate.GetDataDisplay(i, 1);


                strSoidPercent = this.c1FlexGridRate.GetDataDisplay(i, 2);

                if (strSoidPercent == "")
                {
                    continue;
                }

                if (Convert.ToDecimal(strSoidPercent) <= 0)
                {
                    continue;
                }

                SoilPercent soilPercent = new SoilPercent();
                soilPercent.Name = strSoidName;
                soilPercent.Percent = Convert.ToDecimal(strSoidPercent);

                m_soilpercentList.Add(soilPercent);
            }
        }

        /// <summary>
        /// Reloads the parameter XML on every call and rewrites column 3 of every soil row that has
        /// a matching ITEM.
        /// </summary>
        private void LoadRateComment(decimal dDepth)
        {
            //读取
            XmlDocumentExtend parameterXML = new XmlDocumentExtend();
            if (!parameterXML.Load(SystemPath.BaseParameterPath, false)) return;

            XmlNodeExtend root = parameterXML.GetRootNode();
            if (root == null) return;

            XmlNodeExtend soilTypeNode = root.GetFirstChildByName("SOIL_TYPE");

            IList<XmlNodeExtend> typeNodeList = soilTypeNode.GetChildrenByName("ITEM");


            //判断当前坑深在什么范围内
            string strKengDepth = "";
            // Chooses which depth-range attribute supplies the slope coefficient. Depth 2 or less
            // uses 坑深2以下, above 2 up to 3 uses 坑深3以下, and above 3 uses 坑深3以上; for example, 2.5
            // falls in the middle range.
            if (dDepth <= 2)
            {
                strKengDepth = "坑深2以下";
            }
            else if (dDepth > 2 && dDepth <= 3)
            {
                strKengDepth = "坑深3以下";
            }
            else
            {
                strKengDepth = "坑深3以上";
            }

            List<XmlNodeExtend> typeNodeRateList;

            for (int i = this.c1FlexGridRate.Rows.Fixed; i < this.c1FlexGridRate.Rows.Count; i++)
            {

                // Uses the first ITEM whose 名称 equals the row's soil name. Rows without a match
                // keep their current remarks.
                typeNodeRateList = typeNodeList.Where(p => p.GetAttribute("名称") == this.c1FlexGridRate[i, 1].ToString()).ToList();
                if (typeNodeRateList.Count() == 0)
                {
                    continue;
                }

                //加载操作裕度和边坡系数
                this.c1FlexGridRate[i, 3] = "";
                this.c1FlexGridRate[i, 3] += "操作裕度:" + typeNodeRateList[0].GetAttribute("操作裕度");
                this.c1FlexGridRate[i, 3] += "边坡系数:" + typeNodeRateList[0].GetAttribute(strKengDepth);

            }

        }

        private string GetResidualNum()
        {
            // Starts at row 2 because row 1 holds the remainder itself. Blank and negative values
            // are skipped. For example, 30 + 25 returns "45", and 70 + 40 returns "-10".
            decimal dNum = 0;
            for (int i = 2; i < this.c1FlexGridRate.Rows.Count; i++)
            {
                string strSoidName = this.c1FlexGridRate.GetDataDisplay(i, 2);
                if (StringExtend.IsBlank(strSoidName) || Convert.ToDecimal(strSoidName) < 0)
                {
                    continue;
                }
                dNum = dNum + Convert.ToDecimal(strSoidName);
            }

            return (100 - dNum).ToString();
        }

        /// <summary>
        /// 检查输入值
        /// </summary>
        /// <returns></returns>
        private bool CheckInputValue(bool bOK)
        {
            // Sums column 2 over all data rows, including the remainder row. It fails with a
            // message on non-numeric or negative text. With bOK true (confirm), the total must be
            // exactly 100 when the checkbox is checked. With bOK false (cell edit), the total may
            // not exceed 100 when it is unchecked.
            decimal dAll = 0;
            string input = "";
            for (int i = 1; i < this.c1FlexGridRate.Rows.Count; i++)
            {
                input = this.c1FlexGridRate.GetDataDisplay(i, 2);
                if (StringExtend.IsBlank(input))
                {
                    continue;
                }

                if (!StringExtend.IsNumeric(input))
                {
                    PopMessage.PopupMessage("请输入数字！");
                    return false;
                }

                if (Convert.ToDecimal(input) < 0)
                {
                    PopMessage.PopupMessage("不能输入负数");
                    return false;
                }

                dAll = dAll + Convert.ToDecimal(input);
            }
            if (bOK)
            {
                if (!(dAll == 100) && this.checkBoxTotalRatio.Checked)
                {
                    PopMessage.PopupMessage("各项比例之和不等于100！");
                    return false;
                }
            }
            else {
                if (!this.checkBoxTotalRatio.Checked)
                {
                    if (dAll > 100)
                    {
                        PopMessage.PopupMessage("土质比例和超过了100！");
                        return false;
                    }
                }
                    
            }
            // Applies in both modes and fails without a message when the rows after the first
            // total more than 100, since the remainder is then negative.
            string strRemain = this.GetResidualNum();
            if (Convert.ToDecimal(strRemain) < 0 || CommonFunctions.ToDouble(strRemain) > 100)
                return false;

            return true;
        }

        private bool CheckEarthWorkFormula()
        {
            // The allowed variable names are those in the selected type's XML default formula,
            // plus fy and fb. The user's formula must parse, use only allowed names and evaluate
            // with every variable set to 1. A bare negative number such as "-5" is also rejected.
            if (!m_selectMap.ContainsKey(this.comboBoxConfig.Text))
            {
                PopMessage.PopupMessage("土方类型不存在！");
                return false;
            }

            XmlNodeExtend node = m_selectMap[this.comboBoxConfig.Text];
            if (node == null)
            {
                PopMessage.PopupMessage("不存在该土方类型！");
                return false;
            }
            string strDefaultFormula = node.GetAttribute("公式");
            NetCalculator calculator = new NetCalculator();
            Double value = 0;

            //计算公式
            if (!calculator.Calculate(strDefaultFormula))
            {
                PopMessage.PopupMessage("默认的土方公式错误！");
                return false;
            }

            int varCount = calculator.GetVariableCount();
            List<string> varList = new List<string>();

            for (int i = 0; i < varCount; i++)
            {
                // Variable indexes passed to GetVariableName are 1-based, hence i + 1.
                varList.Add(calculator.GetVariableName(i + 1));
            }

            if (!varList.Contains("fy"))
            {
                varList.Add("fy");
            }
            if (!varList.Contains("fb"))
            {
                varList.Add("fb");
            }
            string strFormula = this.c1TextBoxFormula.Text.Trim();

            //计算公式
            if (calculator.Calculate(strFormula))
            {
                varCount = calculator.GetVariableCount();
                List<string> readVarList = new List<string>();
                for (int i = 0; i < varCount; i++)
                {
                    readVarList.Add(calculator.GetVariableName(i + 1));
                }

                for (int i = 0; i < readVarList.Count; i++)
                {
                    if (!varList.Contains(readVarList[i]))
                    {
                        PopMessage.PopupMessage("存在未知变量，请重新输入！");
                        return false;
                    }
                    calculator.SetVariableValue(readVarList[i], 1);
                }

                if (!calculator.Calculate(strFormula, ref value, NetCalculator.KgCalcStyleEnum.eFullCalculate))
                {
                    PopMessage.PopupMessage("土方公式错误，请重新输入！");
                    return false;
                }

                decimal dValue = 0;
                // Only text that reads back identically as a decimal counts as a bare number. A
                // formula such as "-h" fails the parse, leaves dValue at 0 and passes.
                decimal.TryParse(strFormula, out dValue);
                if (dValue.ToString() == strFormula && dValue<0)
                {
                    PopMessage.PopupMessage("土方公式不能为纯负数，请重新输入！");
                    return false;
                }

            }
            else
            {
                PopMessage.PopupMessage("土方公式错误，请重新输入！");
                return false;
            }
            return true;
        }
    }
}
