/*
 * Runs a dialog that lets the user pick a shape from a catalog tree, shows its picture, formula
 * and editable parameters, and computes a quantity. The catalog grid is filled at load from
 * GraphicsCatalogEntity. Selecting a row points the parameter grid at that item's
 * ParameterDiscription children and resets the picture count to 1. Edits to a parameter value or
 * to the picture count call SetResultTextBox, which stores the edited text on the entity. Once
 * every parameter and the count are non-empty, it evaluates the string built by GetFormula with
 * NetCalculator. Both grids are created in the constructor rather than the designer, so their
 * callbacks and events are attached there.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;

namespace Tool.GraphicsCalculateTool
{
    public partial class FormGraphicsCalculator : BaseC1From
    {
        /// <summary>
        /// Ends with a directory separator so that image file names can be appended to it by plain
        /// string concatenation throughout the form.
        /// </summary>
        string m_imageAddress = Path.Combine(SystemPath.ApplicationPath, "工具图元", "图形算量") + Path.DirectorySeparatorChar; // 图片由GDI+按本机路径读取
        public FormGraphicsCalculator()
        {
            InitializeComponent();

            // The catalog tree grid is built in code and docked into the left panel;
            // UpdateDataTreeNode fills each row, and selection changes drive the rest of the form.
            this.m_grahpicsCatalogTree = new C1FlexGridExtend<GraphicsCatalogEntity>(false, false, 0);
            m_grahpicsCatalogTree.Parent = this.splitContainer2.Panel1;
            m_grahpicsCatalogTree.Dock = DockStyle.Fill;
            m_grahpicsCatalogTree.UpdateDataEvent += new C1FlexGridExtend<GraphicsCatalogEntity>.UpdateDataHandle(UpdateDataTreeNode);
            this.m_grahpicsCatalogTree.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(Catalog_AfterRowColChange);
            this.m_grahpicsCatalogTree.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.Catalog_AfterCollapse);

            // The parameter grid fills the panel beside the picture; AfterEdit is where typed
            // parameter values are validated and fed into the calculation.
            this.m_parameterDiscription = new C1FlexGridExtend<GraphicsParameterDiscriptionEntity>(false, false, 0);
            m_parameterDiscription.Parent = this.panelDescribtion;
            m_parameterDiscription.UpdateDataEvent += new C1FlexGridExtend<GraphicsParameterDiscriptionEntity>.UpdateDataHandle(UpdateParameterDiscriptionNode);
            m_parameterDiscription.Dock = DockStyle.Fill;
            this.m_parameterDiscription.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.ParameterDiscription_AfterEdit);

            // Image.FromFile throws if the default bitmap is missing, so the form cannot be
            // constructed without that file.
            pictureBox1.Image = System.Drawing.Image.FromFile(m_imageAddress + "默认.bmp");
            this.lbPictureCount.Text = "图片个数";
            this.lbFormula.Text = "公式:";
            // TextChanged is already attached in InitializeComponent, so setting this text raises
            // it and runs SetResultTextBox once here.
            this.txtPictureCount.Text = "1";
            // The formula and result boxes are output only; values are entered in the parameter
            // grid and the picture-count box.
            this.rtxtFormula.ReadOnly = true;
            this.txtResult.ReadOnly = true;
        }

        private void GraphicsCalculateForm_Load(object sender, EventArgs e)
        {
            GraphicsCatalogEntity graphicsCatalogEntity = new GraphicsCatalogEntity();  
            // Open fills this root entity and its FormulaItem descendants from the catalog file;
            // the grid then uses the root as its data source.
            bool isOpen = graphicsCatalogEntity.Open("");
            this.m_grahpicsCatalogTree.CustomSource = graphicsCatalogEntity;
            this.m_grahpicsCatalogTree.ColumnList = InitCatalogColumns();
            this.m_grahpicsCatalogTree.InitialControl(false);
            this.m_grahpicsCatalogTree.Populate(true, false);
            // Column 0 is hidden, which is why the row callbacks write data from column 1 onwards.
            this.m_grahpicsCatalogTree.Cols[0].Visible = false;
            m_grahpicsCatalogTree.AutoSizeCol(1);
            

            this.m_parameterDiscription.ColumnList = InitParameterDiscriptionColumns();
            // Starts from a fresh entity with no parameters; Catalog_AfterRowColChange replaces it
            // with the selected item's parameters.
            this.m_parameterDiscription.CustomSource = new GraphicsParameterDiscriptionEntity();
            this.m_parameterDiscription.InitialControl(false);
            this.m_parameterDiscription.Populate(true, false);
            this.m_parameterDiscription.Cols[0].Visible = false;
        }

        #region 算量列表界面显示配置
        private List<DefineColumn> InitCatalogColumns()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn dColumn = null;

            dColumn = new DefineColumn();
            dColumn.Caption = "图形算量";
            dColumn.Width = 150;
            columnList.Add(dColumn);

            return columnList;
        }
        /// <summary>
        /// Only the value column is editable and typed as decimal; ParameterDiscription_AfterEdit
        /// still re-checks the text for being numeric and non-negative.
        /// </summary>
        private List<DefineColumn> InitParameterDiscriptionColumns()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn dColumn = null;
            
            dColumn = new DefineColumn();
            dColumn.Caption = "参数名称";
            dColumn.Width = 70;
            columnList.Add(dColumn);

            dColumn = new DefineColumn();
            dColumn.Caption = "参数值";
            dColumn.Width = 70;
            dColumn.Editable = true;
            dColumn.DataType = typeof(decimal);
            columnList.Add(dColumn);

            dColumn = new DefineColumn();
            dColumn.Caption = "描述";
            dColumn.Width = 70;
            columnList.Add(dColumn);

            return columnList;
        }
        #endregion

        #region 数据集合与列表联动
        /// <summary>
        /// Grid callback that renders one catalog entity into its row: the name goes into column 1,
        /// and the icon depends on state. A node with no children gets the leaf icon, an expanded
        /// parent the open icon, and a collapsed parent the closed icon.
        /// </summary>
        public bool UpdateDataTreeNode(GraphicsCatalogEntity catalogEntity, C1.Win.C1FlexGrid.Row row)
        {
            row[1] = catalogEntity.Name;
            string imageKey = catalogEntity.Children.Count == 0 ? "15-14-tree-leaf.gif" :
                              catalogEntity.Expanded ? "15-14-tree-open.gif" : "15-14-tree-close.gif";
            m_grahpicsCatalogTree.SetCellImage(row.Index, m_grahpicsCatalogTree.Tree.Column, SystemPath.ImageList1514.Images[imageKey]);
            return true;
        }
        /// <summary>
        /// Renders one parameter into columns 1 to 3; each Populate re-runs this, so a redraw shows
        /// whatever Value the entity currently holds.
        /// </summary>
        public bool UpdateParameterDiscriptionNode(GraphicsParameterDiscriptionEntity parameterDiscriptionEntity, C1.Win.C1FlexGrid.Row row)
        {
            row[1] = parameterDiscriptionEntity.Name;
            row[2] = parameterDiscriptionEntity.Value;
            row[3] = parameterDiscriptionEntity.Discription;
            return true;
        }
        #endregion 

        #region 事件
        /// <summary>
        /// 行列改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Catalog_AfterRowColChange(object sender, EventArgs e)
        {
            // Runs whenever the catalog selection moves; the parameter grid, picture, formula,
            // picture count and result are all rebuilt from the selected item.
            GraphicsCatalogEntity graphicsCatalogEntity = this.m_grahpicsCatalogTree.GetSelectItem();
            if (graphicsCatalogEntity == null)
            {
                return;
            }
            if (graphicsCatalogEntity.Children.Count > 0)
            {
                this.m_parameterDiscription.CustomSource = null;
                m_parameterDiscription.Populate(false, false);
                pictureBox1.Image = System.Drawing.Image.FromFile(m_imageAddress + "默认.bmp");
                this.lbFormula.Text = "公式:";
            }
            
            // ParameterDiscription is null for items that had no ExpressionItem node in the
            // catalog file.
            this.m_parameterDiscription.CustomSource = graphicsCatalogEntity.ParameterDiscription;
            this.m_parameterDiscription.Populate(false, false);
            this.m_parameterDiscription.AutoSizeCols();
            //显示图片
            if (graphicsCatalogEntity.ImageFile == "")
            {
                pictureBox1.Image = System.Drawing.Image.FromFile(m_imageAddress + "默认.bmp");
            }
            else
            {
                // Image names longer than 32 characters are cut to their first 32 before .bmp is
                // added, so a 40-character name keeps characters 0 to 31. If the file does not
                // exist, the default bitmap is shown instead.
                string imagePath = m_imageAddress + (graphicsCatalogEntity.ImageFile.Length > 32 ? graphicsCatalogEntity.ImageFile.Remove(32, (graphicsCatalogEntity.ImageFile.Length - 32)) : graphicsCatalogEntity.ImageFile) + ".bmp" ;
                if (File.Exists(imagePath))
                {
                    pictureBox1.Image = System.Drawing.Image.FromFile(imagePath);   
                }
                else
                {
                    pictureBox1.Image = System.Drawing.Image.FromFile(m_imageAddress +  "默认.bmp");  
                }
            }
            //显示公式
            this.rtxtFormula.Text = graphicsCatalogEntity.Formula;
            // Resetting the count raises TextChanged only if the text was different; the explicit
            // call below also covers the case where it was already 1.
            this.txtPictureCount.Text = "1";
            SetResultTextBox(null);
        }
        /// <summary>
        /// 收缩事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Catalog_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Negative row indexes are ignored; for a real row the tree grid is refreshed after
            // collapsing.
            if (e.Row < 0)
                return;
            this.m_grahpicsCatalogTree.Update(false);
        }
        /// <summary>
        /// 参数编辑后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ParameterDiscription_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Reads the cell's displayed text; blank input is left alone, and non-numeric text
            // only shows a message.
            string value = this.m_parameterDiscription.GetDataDisplay(e.Row, e.Col);
            if(StringExtend.IsBlank(value))
                return;
            if (!StringExtend.IsNumeric(value))
            {
                PopMessage.PopupMessage("请输入数字！");
                return;
            }
            if (Convert.ToDecimal(value) < 0)
            {
                PopMessage.PopupMessage("不能输入负数");
                // Repopulating redraws rows from the entities, and their Value still holds the
                // previous number because only SetResultTextBox writes an edit back, so the
                // negative entry vanishes from the grid.
                this.m_parameterDiscription.Populate(false, false);
                return;
            }
            SetResultTextBox(e);
        }
        #endregion

        #region 计算
        /// <summary>
        /// Clears the result first. When given an edit event, it copies the edited cell's text into
        /// the parameter grid's selected entity; a null argument just recalculates from the stored
        /// values.
        /// </summary>
        private void SetResultTextBox(RowColEventArgs e)
        {
            this.txtResult.Text = "";
            if (m_grahpicsCatalogTree.GetSelectItem() == null || m_grahpicsCatalogTree.GetSelectItem().ParameterDiscription == null)
                return;
            GraphicsParameterDiscriptionEntity graphicsPDEntity = m_parameterDiscription.GetSelectItem();
            if(graphicsPDEntity != null && e != null)
            {
                graphicsPDEntity.Value = m_parameterDiscription.GetDataDisplay(e.Row, e.Col);
            }
            // A result is computed only when every parameter of the selected item and the picture
            // count are non-empty; otherwise the result box stays blank.
            bool isOk = true;
            List<GraphicsParameterDiscriptionEntity> pdList = m_grahpicsCatalogTree.GetSelectItem().ParameterDiscription.Children;
            for (int i = 0; i < pdList.Count; i++)
            {
                if(pdList[i].Value == "")
                {
                    isOk = false;
                }
            }
            if (txtPictureCount.Text == "")
            {
                isOk = false;
            }
            if (isOk)
            {
                NetCalculator tempCalco = new NetCalculator();
                double result = 0;
                tempCalco.Calculate(GetFormula(), ref result);
                // Shown with three decimals, so 6 becomes 6.000.
                this.txtResult.Text = result.ToString("0.000");
                // Repopulating makes the grid show the edited Value now stored on the entity.
                m_parameterDiscription.Populate(false, false);
                GetFormula();
            }
        }
        /// <summary>
        /// Builds an expression by replacing each parameter name in the selected item's formula
        /// with its value, then multiplying by the picture count. It returns an empty string when
        /// nothing is selected, when the item has no parameter container, or when any value is
        /// empty.
        /// </summary>
        public string GetFormula()
        {
            GraphicsCatalogEntity graphicsCatalogEntity = m_grahpicsCatalogTree.GetSelectItem();

            if (null == graphicsCatalogEntity)
            {
                return "";
            }
            string formula = graphicsCatalogEntity.Formula;
            if (null == graphicsCatalogEntity.ParameterDiscription) return "";
            List<GraphicsParameterDiscriptionEntity> pdList = graphicsCatalogEntity.ParameterDiscription.Children;
            for (int i = 0; i < pdList.Count; i++)
            {
                if (pdList[i].Value == "")
                {
                    return "";
                }
            }

            int maxLen = 0;
            for (int i = 0; i < pdList.Count; i++)
            {
                if (pdList[i].Name.Length > maxLen)
                {
                    maxLen = pdList[i].Name.Length;
                }
            }
            int iTerminal = maxLen;

            // Names are replaced longest first so that a short name inside a longer one cannot
            // corrupt it. With L1=2 and L=3, "L1*L" becomes "2*L" and then "2*3"; replacing L
            // first would give "31*3".
            for (; iTerminal > 0; iTerminal--)
            {
                for (int i = 0; i < pdList.Count; i++)
                {
                    if (pdList[i].Name.Length == iTerminal)
                    {
                        formula = formula.Replace(pdList[i].Name, pdList[i].Value);
                    }
                }
            }

            // With picture count 4 the result is "((2*3)*4)"; the inner parentheses keep the whole
            // formula grouped before the multiplication.
            return "((" + formula + ")*" + txtPictureCount.Text + ")";
        }
        #endregion

        #region ok按钮
        /// <summary>
        /// Both buttons only close the form; the designer gives them DialogResult OK and Cancel for
        /// the caller to read.
        /// </summary>
        private void c1Button_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void c1Button_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtPictureCount_TextChanged(object sender, EventArgs e)
        {
            SetResultTextBox(null);
        }

        private void txtPictureCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digit characters and backspace (character code 8) are accepted, so a sign or
            // decimal point cannot be typed into the count box.
            if ((!char.IsNumber(e.KeyChar) || e.KeyChar == '.') && e.KeyChar != 8)
            { 
                e.Handled = true;
            }
        }

        #endregion

    }
}
