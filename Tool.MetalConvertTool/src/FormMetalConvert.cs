/*
 * Lets the user pick a hardware item from a catalog tree, enter its parameters and get a weight
 * formula with its computed value. The constructor swaps in extended grids for the tree, the
 * parameter-description table and the diagram table, and the Load handler binds the catalog.
 * Selecting a leaf in the tree rebinds the other two grids and the picture from that item's
 * entities. Editing a value in the description table runs SetTextBox, which evaluates the item's
 * formula once every input has a value and writes the result into the last description row.
 * Selecting a diagram row instead copies that row's weight cell into the text box; the public
 * GetFormula returns whichever text was set last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Data.DataAccess;
using System.IO;
using System.Drawing;
using Base.BaseSetting;
using C1.Win.C1FlexGrid;
using Base.CustomControls;
using Base.BaseData;

namespace Tool.MetalConvertTool
{
	/// <summary>
	/// Hardware conversion dialog; the shared state is the selected catalog item, the three bound
	/// grids, txtFormula and m_haveBrackets.
	/// </summary>
	public class FormMetalConvert : BaseC1From
	{
		#region 列弹框，变量定义
        #region 五金表格插 -- m_metalCatalogTree
        /// <summary>
        /// Tree grid bound to the catalog; it takes the place of the designer grid
        /// c1fgMetalCatalogueTree.
        /// </summary>
        C1FlexGridExtend<MetalCatalogEntity> m_metalCatalogTree;
        /// <summary>
        /// Ends with a directory separator, so an image file name can be appended directly.
        /// </summary>
        private string m_imageAddress = Path.Combine(SystemPath.ApplicationPath, "工具图元", "五金工具") + Path.DirectorySeparatorChar; // 图片由GDI+按本机路径读取
        #endregion

        #region 参数说明表格 -- m_parameterDiscriptions
        /// <summary>
        /// Grid of an item's named parameters, their values and descriptions. Its last child row
        /// holds the computed result.
        /// </summary>
        C1FlexGridExtend<MetalParameterDiscriptionEntity> m_parameterDiscriptions;

        #endregion

        #region 参数简图表格 -- m_parameter
        /// <summary>
        /// Diagram table whose columns come from the selected item's header tree.
        /// </summary>
        C1FlexGridExtend<MetalParameterEntity> m_parameter;
        #endregion
        #region 其他变量

        /// <summary>
        /// When true, GetFormula wraps the formula in parentheses. Calculation sets it to true;
        /// picking a diagram row sets it to false.
        /// </summary>
        private bool m_haveBrackets;
        #endregion
		#endregion

		#region 窗体加载部分
        public FormMetalConvert()
        {
            InitializeComponent();
            // Starts true so that the first formula built by calculation is returned in brackets.
            m_haveBrackets = true;

            #region 五金工具树列表部分
            // The extended grid is given the designer grid's parent and docked to fill it. The
            // designer grid is then hidden, so only the bound grid is seen.
            m_metalCatalogTree = new C1FlexGridExtend<MetalCatalogEntity>(false, false, 0);
            m_metalCatalogTree.Parent = c1fgMetalCatalogueTree.Parent;
            m_metalCatalogTree.Dock = DockStyle.Fill;

            c1fgMetalCatalogueTree.Visible = false;

            // UpdateDataEvent is raised for each bound entity to fill its row. AfterCollapse lets
            // the tree refresh its open and closed icons.
            m_metalCatalogTree.UpdateDataEvent += new C1FlexGridExtend<MetalCatalogEntity>.UpdateDataHandle(UpdateDataTreeNode);
            m_metalCatalogTree.AfterRowColChange += Catalog_AfterRowColChange;
            m_metalCatalogTree.AfterCollapse += Catalog_AfterCollapse;
            #endregion

            #region 参数说明表列表部分
            m_parameterDiscriptions = new C1FlexGridExtend<MetalParameterDiscriptionEntity>(false, false, 0);
            m_parameterDiscriptions.Parent = splitContainer3.Panel1;

            m_parameterDiscriptions.UpdateDataEvent += new C1FlexGridExtend<MetalParameterDiscriptionEntity>.UpdateDataHandle(UpdateDiscriptionTable);
            m_parameterDiscriptions.Click += ParameterDiscription_Click;
            m_parameterDiscriptions.AfterEdit += ParameterDiscription_AfterEidt;
            #endregion

            #region 简图列表部分
            m_parameter = new C1FlexGridExtend<MetalParameterEntity>(false, false, 0);
           
            m_parameter.UpdateDataEvent += new C1FlexGridExtend<MetalParameterEntity>.UpdateDataHandle(UpdateParameterTable);
            m_parameter.AfterRowColChange += Parameter_AfterRowColChange;
            m_parameter.Parent = panel1;
            #endregion

            // Placeholder picture, also used when an item has no image. Image.FromFile throws if
            // the file does not exist.
            pictureBox_metalPicture.Image = Image.FromFile(m_imageAddress + "无此图片信息.bmp");
            pictureBox_metalPicture.Dock = DockStyle.Fill;
            lbFormula.Text = "";
            lbCalculation.Text = "计算式:";
            txtFormula.ReadOnly = true;
        }

        /// <summary>
        /// 五金转换工具窗体查询加载
        /// </summary>
        private void MetalConvertForm_Load(object sender, EventArgs e)
        {
           
            #region 五金工具树列表部分
            // Only the tree gets a data source here. The two parameter grids are set up empty and
            // are bound later by SetDiscriptionCustomSource and SetParameterTable.
            MetalCatalogEntity metalCatalogEntity = new MetalCatalogEntity();
            metalCatalogEntity.Open("");
            m_metalCatalogTree.CustomSource = metalCatalogEntity;

            // The order matters: ColumnList is set before InitialControl builds the grid, and
            // Populate runs last to fill it. Column 0 is hidden on each grid, so data starts at
            // column 1.
            m_metalCatalogTree.ColumnList = InitCatalogColumns();
            m_metalCatalogTree.InitialControl(false);
            m_metalCatalogTree.Populate(true, false);

            m_metalCatalogTree.Cols[0].Visible = false;
            #endregion

            #region 参数说明表列表部分
            m_parameterDiscriptions.ColumnList = InitParameterDiscriptionColumns();
            m_parameterDiscriptions.InitialControl(false);
            m_parameterDiscriptions.Populate(true, false);
            m_parameterDiscriptions.Cols[0].Visible = false;
            m_parameterDiscriptions.AllowEditing = true;

            #endregion

            #region 简图列表部分
            // Passing a null header gives two blank placeholder columns until an item is selected.
            m_parameter.ColumnList = InitParameterColumns(null);
            m_parameter.InitialControl(false);
            m_parameter.Populate(false, false);
            m_parameter.Cols[0].Visible = false;
            #endregion
        }

        /// <summary>
        ///  初始化五金工具树列表部分
        /// </summary>
        private List<DefineColumn> InitCatalogColumns()
        {
            List<DefineColumn> columns = new List<DefineColumn>();
            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "五金数据";
            column.Width = 150;
            columns.Add(column);

            return columns;
        }

        /// <summary>
        /// 初始化参数说明表列表部分
        /// </summary>
        private List<DefineColumn> InitParameterDiscriptionColumns()
        {
            List<DefineColumn> columns = new List<DefineColumn>();

            DefineColumn column = null;

            // The grid's current width is split into three equal columns less 10 each. For
            // example, a width of 330 gives 100 per column.
            int panelWidth = m_parameterDiscriptions.Width;

            column = new DefineColumn();
            column.Caption = "名称";
            column.Width = panelWidth / 3 - 10;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "值";
            column.Width = panelWidth / 3 - 10;
            columns.Add(column);
            // The value column is typed decimal; AfterEdit checks the entered text as well.
            column.DataType = typeof(decimal);

            column = new DefineColumn();
            column.Caption = "说明";
            column.Width = panelWidth / 3 - 10;
            columns.Add(column);

            return columns;
        }

        /// <summary>
        ///  初始化简图列表部分
        /// </summary>
        private List<DefineColumn> InitParameterColumns(ParameterHeaderEntity header)
        {
            List<DefineColumn> columns = new List<DefineColumn>();
            DefineColumn column = null;
            DefineColumn subColumn = null;

            // With no header, two blank 70-pixel columns are returned so the empty grid still has
            // a shape.
            if (header == null)
            {
                column = new DefineColumn();
                column.Caption = "  ";
                column.Width = 70;
                columns.Add(column);

                column = new DefineColumn();
                column.Caption = "  ";
                column.Width = 70;
                columns.Add(column);

                return columns;
            }
            List<ParameterHeaderEntity> headerList = header.Children;

            // A top-level header with no children becomes one column. A header with children gives
            // one column per child, with ParentName linking it to the group caption. This column
            // order matches the order of RecordList values.
            foreach (ParameterHeaderEntity subHeader in headerList)
            {
                List<ParameterHeaderEntity> subheaderList = subHeader.Children;
                if (subheaderList.Count <= 0)
                {
                    column = new DefineColumn();
                    column.Caption = subHeader.CulomnName;
                    column.TextAlign = TextAlign.Center;
                    columns.Add(column);
                }
                foreach (ParameterHeaderEntity subsubHeader in subheaderList)
                {
                    subColumn = new DefineColumn();
                    subColumn.Caption = subsubHeader.CulomnName;
                    subColumn.ParentName = subsubHeader.Parent.CulomnName;
                    subColumn.TextAlign = TextAlign.Center;
                    columns.Add(subColumn);
                }
            }

            // Fewer than six columns share the grid width evenly, less 5 each. For example, a
            // width of 400 over 4 columns gives 95 each. With six or more, SetParameterTable calls
            // AutoSizeCols instead.
            if (columns.Count < 6)
            {
                for (int index = 0; index < columns.Count; index++)
                {
                    columns[index].Width = m_parameter.Width / columns.Count - 5;
                }
            }

            return columns;
        }
		#endregion
		
		#region 自定义事件

		#region UpdateDataEvent事件
        /// <summary>
        /// 树型结构更新数据事件
        /// </summary>
        public bool UpdateDataTreeNode(MetalCatalogEntity metalCatalog, Row row)
        {
            // The icon shows a leaf for an item without children, otherwise an open or closed
            // folder based on Expanded.
            row[1] = metalCatalog.MetalName;
            string imgKey = metalCatalog.Children.Count == 0 ? "15-14-tree-leaf.gif" : metalCatalog.Expanded ? "15-14-tree-open.gif" : "15-14-tree-close.gif";
            m_metalCatalogTree.SetCellImage(row.Index, m_metalCatalogTree.Tree.Column, SystemPath.ImageList1514.Images[imgKey]);
            return true;
        }

        /// <summary>
        /// 参数说明表更新数据
        /// </summary>
        public bool UpdateDiscriptionTable(MetalParameterDiscriptionEntity discription, Row row)
        {
            // Visible columns 1 to 3 match the name, value and description columns from
            // InitParameterDiscriptionColumns.
            row[1] = discription.Name;
            row[2] = discription.Value;
            row[3] = discription.Discription;

            m_parameterDiscriptions.Cols[2].Visible = discription.Parent.ShowValueColumn;

            // When the value column is hidden, name and description each take half the width less
            // 10.
            if (discription.Parent.ShowValueColumn == false)
            {
                m_parameterDiscriptions.Cols[1].Width = m_parameterDiscriptions.Width / 2 - 10;
                m_parameterDiscriptions.Cols[3].Width = m_parameterDiscriptions.Width / 2 - 10;
            }

            return true;
        }

        /// <summary>
        /// 简图列表更新数据
        /// </summary>
        public bool UpdateParameterTable(MetalParameterEntity parameter, Row row)
        {
            // Values go into the columns in RecordList order, starting at 1 because column 0 is
            // hidden.
            int i = 1;
            foreach (string t1 in parameter.RecordList)
            {
                row[i] = t1;
                i++;
            }
            return true;
        }
        #endregion

		#region AfterRowColChange 事件
        /// <summary>
        /// 树列表的AfterRowColChange事件
        /// </summary>
        private void Catalog_AfterRowColChange(object sender,EventArgs e)
        {
            MetalCatalogEntity selectEntity = m_metalCatalogTree.GetSelectItem();
            if (selectEntity == null)
            {
                return;
            }
            // A branch node has no parameters, so both grids are reset to their empty layouts and
            // the picture and formula label are left as they were.
            if (selectEntity.Children.Count != 0)
            {
                SetDiscriptionCustomSource(null);
                SetParameterTable(null, null);
                return;
            }
            // The picture is found by the item's MetalName plus ".bmp" in the tool image folder.
            string imageFile = m_imageAddress + selectEntity.MetalName + ".bmp";
            if (File.Exists(imageFile))
            {
                pictureBox_metalPicture.Image = Image.FromFile(imageFile);
            }
            else
            {
                pictureBox_metalPicture.Image = Image.FromFile(m_imageAddress + "无此图片信息.bmp");
            }
            SetDiscriptionCustomSource(selectEntity.ParameterDiscription);
            SetParameterTable(selectEntity.ParameterHeader, selectEntity.ParameterEntity);

            // Passing null recomputes from values already stored on the entities, without taking
            // any edit.
            SetTextBox(null);
            if (!selectEntity.FormulaTitle.IsBlank())
            {
                lbFormula.Text = "公式:" + selectEntity.FormulaTitle;
            }
            else
            {
                lbFormula.Text = "";
            }
        }

        /// <summary>
        /// 简图列表的AfterRowColChange事件
        /// </summary>
        private void Parameter_AfterRowColChange(object sender, EventArgs e)
        {
            MetalParameterEntity parameterEntity = m_parameter.GetSelectItem();
            if (parameterEntity == null)
            {
                return;
            }

            // Finds the record slot of the weight column, whose key is "理论重量" or "CaculateG". A
            // header with n children takes n slots instead of one, so n-1 is added for each such
            // header before the match. For example, headers A, B(b1,b2,b3), weight give i=2 and
            // index=2, which is slot 4.
            int i = 0, index = 0;
            List<ParameterHeaderEntity> headList = parameterEntity.ParameterHeader.Children;
            for (i = 0; i < headList.Count; i++)
            {
                if (headList[i].CulomnKey == "理论重量" || headList[i].CulomnKey == "CaculateG")
                {
                    break;
                }
                if (headList[i].Children.Count != 0)
                {
                    index = index + headList[i].Children.Count - 1;
                }
            }
            // No weight column means the text box is left as it is.
            if (i == headList.Count)
            {
                return;
            }
            txtFormula.Text = parameterEntity.RecordList[i + index];

            // A value picked from the table is returned without brackets.
            m_haveBrackets = false;
        }

        #endregion

		#region AfterCollapse 事件
        private void Catalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            // Negative rows are ignored. Update refreshes rows so UpdateDataTreeNode picks the
            // closed icon.
            if (e.Row < 0) return;
            m_metalCatalogTree.Update(false);
        }
        #endregion

		#region Click 事件
        /// <summary>
        /// 参数说明表格的Click事件
        /// </summary>
        private void ParameterDiscription_Click(object sender, EventArgs e)
        {
            MetalParameterDiscriptionEntity selectEntity = m_parameterDiscriptions.GetSelectItem();
            if (selectEntity == null)
            {
                return;
            }

            // The value column can be edited only on rows whose entity is marked Editable.
            m_parameterDiscriptions.Cols[2].AllowEditing = selectEntity.Editable;
            m_parameterDiscriptions.Populate(false, false);

        }

		#endregion

		#region AfterEdit 事件
        /// <summary>
        /// 参数说明表的AfterEdit事件
        /// </summary>
        private void ParameterDiscription_AfterEidt(object sender, RowColEventArgs e)
        {
            string inputValue = m_parameterDiscriptions.GetDataDisplay(e.Row, e.Col);
            // Blank input is ignored. Non-numeric or negative input shows a message and skips
            // recalculation, so the last valid result stays in place.
            if (inputValue.IsBlank())
            {
                return;
            }
            if (!inputValue.IsNumeric())
            {
                PopMessage.PopupMessage("请输入数字！");
                return;
            }
            if (Convert.ToDecimal(inputValue) < 0)
            {
                PopMessage.PopupMessage("不能输入负数");
                return;
            }
            SetTextBox(e);
        }
		#endregion

		#endregion

        #region 设置列数据
        /// <summary>
        /// 根据参数说明表实体设置数据源
        /// </summary>
        private void SetDiscriptionCustomSource(MetalParameterDiscriptionEntity source)
        {
            // A null source also resets the column list to the default three columns.
            if (source == null)
            {
                m_parameterDiscriptions.ColumnList = InitParameterDiscriptionColumns();
            }

            m_parameterDiscriptions.CustomSource = source;
            m_parameterDiscriptions.InitialControl(false);
            m_parameterDiscriptions.Populate(true, false);
        }

        /// <summary>
        /// 根据 简图 设置Column及其实体
        /// </summary>
        private void SetParameterTable(ParameterHeaderEntity header, MetalParameterEntity parameter)
        {
            // BlnFixed is changed only when both a header and data are given; clearing leaves its
            // previous value.
            if (header != null && parameter != null)
            {
                m_parameter.BlnFixed = header.IsFixed;
            }

            // The grid is cleared and its columns rebuilt before binding, because each item can
            // have a different header layout.
            m_parameter.Clear();

            m_parameter.ColumnList = InitParameterColumns(header);
            m_parameter.CustomSource = parameter;


            m_parameter.Cols[0].Visible = false;

            m_parameter.InitialControl(false);

            // Wide tables of six or more columns are sized to their content, not split evenly.
            if (header != null && parameter != null && m_parameter.ColumnList.Count >= 6)
            {
                m_parameter.AutoSizeCols();
            }


        }

        /// <summary>
        ///  根据参数说明表设置计算式文本框
        /// </summary>
        private void SetTextBox(RowColEventArgs e)
        {
            txtFormula.Text = "";
            if (m_metalCatalogTree.GetSelectItem() == null || m_metalCatalogTree.GetSelectItem().ParameterDiscription == null)
            {
                return;
            }
            MetalParameterDiscriptionEntity selectEntity = m_parameterDiscriptions.GetSelectItem();
            // With an edit event, the edited cell's text is stored into the selected entity's
            // Value before checking.
            if (selectEntity != null && e != null)
            {
                selectEntity.Value = m_parameterDiscriptions.GetDataDisplay(e.Row, e.Col);
            }

            //用来判断此时的参数列表是否全部有值
            bool haveData = true;
            List<MetalParameterDiscriptionEntity> discriptionList = m_metalCatalogTree.GetSelectItem().ParameterDiscription.Children;

            int index;
            // Every row except the last is an input; the last receives the result. After the loop,
            // index equals Count-1, so a list of zero or one row never calculates.
            for (index = 0; index < discriptionList.Count - 1; index++)
            {
                if (discriptionList[index].Value == "")
                {
                    haveData = false;
                }
            }

            //当此时的参数列表全部有值时，根据公式计算结果
            if (haveData && index != 0)
            {
                // The first Calculate call is given the formula text before any variable is set.
                // Variables are assigned only if it returns true, then the second call evaluates
                // to calValue. If evaluation fails a message is shown, but the result row is still
                // written.
                NetCalculator calculator = new NetCalculator();
                string currString = m_metalCatalogTree.GetSelectItem().Formula;
                if (calculator.Calculate(currString))
                {
                    for (int i = 0; i < discriptionList.Count - 1; i++)
                    {
                        calculator.SetVariableValue(discriptionList[i].Parameter, discriptionList[i].Value.ToDouble());
                    }
                }
                double calValue = 0d;
                if (!calculator.Calculate(currString, ref calValue, NetCalculator.KgCalcStyleEnum.eCalculateAnalyse))
                {
                    PopMessage.PopupMessage("变量设置有误！");
                }
                // The result is stored with three decimals, e.g. 7.000. The formula text then has
                // its parameter names replaced by values, giving a line such as "2*3.5 = 7.000".
                discriptionList[index].Value = calValue.ToString("0.000");
                GetFormula(ref currString, discriptionList);
                txtFormula.Text = currString + " = " + discriptionList[index].Value;
                m_parameterDiscriptions.Populate(false, false);
                m_haveBrackets = true;
            }
        }

        /// <summary>
        /// 获取杆件匹配参数
        /// </summary>
        public string GetFormula()
        {
            // With a diagram row selected, the text box holds that row's weight cell and is
            // returned as is. Otherwise only the part before the first space is kept, which is the
            // formula without " = value", wrapped in brackets when m_haveBrackets is set. For
            // example, "2*3.5 = 7.000" gives "(2*3.5)".
            if (m_parameter.GetSelectItem() != null)
            {
                return txtFormula.Text;
            }
            else if (txtFormula.Text != "")
            {
                string[] str = txtFormula.Text.Split(new char[] { ' ' });
                if (m_haveBrackets)
                {
                    return "(" + str[0] + ")";
                }
                else
                    return str[0];
            }
            return "";
        }

        /// <summary>
        /// 将公式中的参数替换为参数值，较长的参数名先替换
        /// </summary>
        private void GetFormula(ref string formula, List<MetalParameterDiscriptionEntity> discriptionList)
        {
            // Finds the longest parameter name, then replaces names from longest to shortest. This
            // keeps a short name from breaking a longer one that contains it. For example, with
            // L=2 and L1=3, "L1*L" becomes "3*2" instead of "21*2". The loop also covers the last
            // (result) row.
            int j = 0;
            for (int i = 0; i < discriptionList.Count; i++)
            {
                if (discriptionList[i].Parameter.Length > j)
                {
                    j = discriptionList[i].Parameter.Length;
                }
            }
            for (int k = j; k > 0; k--)
            {
                for (int i = 0; i < discriptionList.Count; i++)
                {
                    if (discriptionList[i].Parameter.Length == k)
                    {
                        formula = formula.Replace(discriptionList[i].Parameter, discriptionList[i].Value);
                    }
                }
            }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// Both buttons only close the form; the DialogResult set in InitializeComponent tells the
        /// caller which was pressed.
        /// </summary>
        private void c1Button_OK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void c1Button_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region 窗体设计器生成的代码
        private C1ButtonExtendOK c1btnOK;
        private C1ButtonExtendCancel c1btnCancel;
        private GroupBox groupBox1;
        private SplitContainer splitContainer2;
        private Label lbFormula;
        private TextBox txtFormula;
        private Panel panel1;
        private Label lbCalculation;
        /// <summary>
        /// Designer placeholder for the tree. The constructor hides it and puts the extended grid
        /// in its parent.
        /// </summary>
        private C1FlexGrid c1fgMetalCatalogueTree;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer3;
        private PictureBox pictureBox_metalPicture;
        private IContainer components = null;

        /// <summary>
        /// Disposes the designer component container along with the form.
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
        /// Designer layout: the catalog tree is on the left of splitContainer1. On the right, the
        /// description grid panel and picture sit above the formula label, and the diagram panel
        /// sits above the result text box.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMetalConvert));
            this.c1btnOK = new C1ButtonExtendOK();
            this.c1btnCancel = new C1ButtonExtendCancel();
            this.groupBox1 = new GroupBox();
            this.splitContainer2 = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.pictureBox_metalPicture = new PictureBox();
            this.lbFormula = new Label();
            this.txtFormula = new TextBox();
            this.panel1 = new Panel();
            this.lbCalculation = new Label();
            this.c1fgMetalCatalogueTree = new C1FlexGrid();
            this.splitContainer1 = new SplitContainer();
            ((ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox_metalPicture)).BeginInit();
            ((ISupportInitialize)(this.c1fgMetalCatalogueTree)).BeginInit();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1btnOK
            // 
            this.c1btnOK.DialogResult = DialogResult.OK;
            this.c1btnOK.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.c1btnOK.Image = ((Image)(resources.GetObject("c1btnOK.Image")));
            this.c1btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.c1btnOK.Location = new Point(500, 450);
            this.c1btnOK.Name = "c1btnOK";
            this.c1btnOK.Size = new Size(75, 23);
            this.c1btnOK.TabIndex = 7;
            this.c1btnOK.Text = "  确定";
            this.c1btnOK.UseVisualStyleBackColor = true;
            this.c1btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1btnOK.Click += new EventHandler(this.c1Button_OK_Click);
            // 
            // c1btnCancel
            // 
            this.c1btnCancel.DialogResult = DialogResult.Cancel;
            this.c1btnCancel.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.c1btnCancel.Image = ((Image)(resources.GetObject("c1btnCancel.Image")));
            this.c1btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.c1btnCancel.Location = new Point(590, 450);
            this.c1btnCancel.Name = "c1btnCancel";
            this.c1btnCancel.Size = new Size(75, 23);
            this.c1btnCancel.TabIndex = 8;
            this.c1btnCancel.Text = "  取消";
            this.c1btnCancel.UseVisualStyleBackColor = true;
            this.c1btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1btnCancel.Click += new EventHandler(this.c1Button_cancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new Point(3, 437);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(683, 2);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.AutoScroll = true;
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel1.Controls.Add(this.lbFormula);
            this.splitContainer2.Panel2.Controls.Add(this.txtFormula);
            this.splitContainer2.Panel2.Controls.Add(this.panel1);
            this.splitContainer2.Panel2.Controls.Add(this.lbCalculation);
            this.splitContainer2.Size = new Size(472, 429);
            this.splitContainer2.SplitterDistance = 122;
            this.splitContainer2.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = DockStyle.Top;
            this.splitContainer3.FixedPanel = FixedPanel.Panel2;
            this.splitContainer3.Location = new Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel2.Controls.Add(this.pictureBox_metalPicture);
            this.splitContainer3.Size = new Size(472, 102);
            this.splitContainer3.SplitterDistance = 355;
            this.splitContainer3.TabIndex = 3;
            // 
            // pictureBox_metalPicture
            // 
            this.pictureBox_metalPicture.Dock = DockStyle.Fill;
            this.pictureBox_metalPicture.Location = new Point(0, 0);
            this.pictureBox_metalPicture.Name = "pictureBox_metalPicture";
            this.pictureBox_metalPicture.Size = new Size(113, 102);
            this.pictureBox_metalPicture.TabIndex = 1;
            this.pictureBox_metalPicture.TabStop = false;
            // 
            // lbFormula
            // 
            this.lbFormula.AutoSize = true;
            this.lbFormula.Location = new Point(3, 106);
            this.lbFormula.Name = "lbFormula";
            this.lbFormula.Size = new Size(41, 12);
            this.lbFormula.TabIndex = 2;
            this.lbFormula.Text = "公式：";
            // 
            // txtFormula
            // 
            this.txtFormula.BackColor = Color.FromArgb(234, 242, 255);
            this.txtFormula.Location = new Point(62, 272);
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.Size = new Size(404, 21);
            this.txtFormula.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(472, 266);
            this.panel1.TabIndex = 0;
            // 
            // lbCalculation
            // 
            this.lbCalculation.AutoSize = true;
            this.lbCalculation.Location = new Point(3, 275);
            this.lbCalculation.Name = "lbCalculation";
            this.lbCalculation.Size = new Size(41, 12);
            this.lbCalculation.TabIndex = 1;
            this.lbCalculation.Text = "label1";
            // 
            // c1fgMetalCatalogueTree
            // 
            this.c1fgMetalCatalogueTree.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1fgMetalCatalogueTree.Dock = DockStyle.Fill;
            this.c1fgMetalCatalogueTree.Location = new Point(0, 0);
            this.c1fgMetalCatalogueTree.Name = "c1fgMetalCatalogueTree";
            this.c1fgMetalCatalogueTree.Rows.DefaultSize = 20;
            this.c1fgMetalCatalogueTree.Size = new Size(209, 429);
            this.c1fgMetalCatalogueTree.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new Point(1, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.c1fgMetalCatalogueTree);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new Size(685, 429);
            this.splitContainer1.SplitterDistance = 209;
            this.splitContainer1.TabIndex = 9;
            // 
            // FormMetalConvert
            // 
            this.ClientSize = new Size(686, 483);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.c1btnCancel);
            this.Controls.Add(this.c1btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMetalConvert";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "五金工具";
            this.Load += new EventHandler(this.MetalConvertForm_Load);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox_metalPicture)).EndInit();
            ((ISupportInitialize)(this.c1fgMetalCatalogueTree)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
