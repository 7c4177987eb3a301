/*
 * A dialog for setting the TypicalCatalogType value on the quantities in a project's
 * CombinationQuantityTable, shown in a tree grid built in code. The constructor binds the grid to
 * that table with a column set in which TypicalCatalogType is the only editable column. Load
 * attaches the edit handlers, initializes the grid and removes the child rows under BILL rows.
 * BeforeEdit stores the cell value in m_oldValue, and AfterEdit compares against it before writing
 * to the entity, so the two handlers must run as a pair. A real change flags the project as
 * edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 技经参数设置, 设置工程量所属项目
    /// </summary>
    public partial class FormSetTypicalParameter : BaseC1From
    {
        /// <summary>
        /// Tree grid that holds the quantity rows; it sits in panelData, which fills the form below
        /// the menu panel.
        /// </summary>
        C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridExtendItemList;

        /// <summary>
        /// Cell value captured by BeforeEdit and compared in AfterEdit, so unchanged edits do
        /// nothing.
        /// </summary>
        object m_oldValue;

        /// <summary>
        /// Project whose IsEdit flag AfterEdit sets after a value changes.
        /// </summary>
        ProjectEntity m_project;

        public FormSetTypicalParameter(ProjectEntity projectEntity)
        {
            InitializeComponent();
            base.SetDoubleBuffered();
            m_project = projectEntity;

            // The grid is created here rather than in the designer, so its parent, data source and
            // columns are all assigned in code.
            m_c1FlexGridExtendItemList = new C1FlexGridExtend<QuantityBaseEntity>(true, false, 0);
            m_c1FlexGridExtendItemList.Parent = this.panelData;
            // Rows come from the project's combination quantity table, and each row's UserData is
            // read back as a QuantityBaseEntity.
            m_c1FlexGridExtendItemList.CustomSource = projectEntity.CombinationQuantityTable;
            m_c1FlexGridExtendItemList.ColumnList = InitTypicalParameterColumn();
            // Freezes the first four grid columns so they stay in place during horizontal
            // scrolling.
            m_c1FlexGridExtendItemList.Cols.Frozen = 4;
        }

        private void FormSpecialFee_Load(object sender, EventArgs e)
        {
            // The button icon is looked up by key in the shared 16x16 image list.
            this.c1ButtonAddSibling.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            this.m_c1FlexGridExtendItemList.BeforeEdit += new RowColEventHandler(c1FlexGridExtendItemList_BeforeEdit);
            this.m_c1FlexGridExtendItemList.AfterEdit += new RowColEventHandler(c1FlexGridExtendItemList_AfterEdit);
            // The edit handlers are attached before InitialControl, so they are in place when the
            // grid becomes editable.
            m_c1FlexGridExtendItemList.InitialControl(false);
            this.m_c1FlexGridExtendItemList.Cols[0].Visible = false;

            // Runs last because it walks and prunes the grid rows that exist at this point.
            HideBillcontent();
        }

        /// <summary>
        /// 隐藏分部分项下定额的子节点
        /// </summary>
        private void HideBillcontent()
        {
            // Starts at Rows.Fixed to skip header rows. Rows.Count is re-read on each pass, so it
            // shrinks as child rows are removed, and because a node's children follow it, the loop
            // moves on to the row after the pruned BILL.
            for (int i = m_c1FlexGridExtendItemList.Rows.Fixed; i < m_c1FlexGridExtendItemList.Rows.Count; i++)
            {
                QuantityBaseEntity qty = m_c1FlexGridExtendItemList.Rows[i].UserData as QuantityBaseEntity;
                if (qty == null)
                    continue;
                switch (qty.TypeID)
                {
                    case DefineEnum.QuantityType.CATALOG:
                        // Catalog rows stay visible but cannot be edited.
                        m_c1FlexGridExtendItemList.Rows[i].AllowEditing = false;
                        break;
                    case DefineEnum.QuantityType.COMBINATION:
                        break;
                    case DefineEnum.QuantityType.BILL:
                        Node node = m_c1FlexGridExtendItemList.Rows[i].Node;
                        Node childNode = node.FirstChild;
                        while (childNode != null)
                        {
                            // The next node is read before RemoveNode, because once a node is
                            // removed the loop could no longer step forward from it.
                            Node deleteNode = childNode;
                            childNode = childNode.NextNode;
                            deleteNode.RemoveNode();
                        }
                        break;
                    case DefineEnum.QuantityType.RATION:
                        break;
                    default:
                        break;
                }
            }
        }

        void c1FlexGridExtendItemList_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Reads the committed value, which is compared with the value captured by
                // BeforeEdit.
                object obj = this.m_c1FlexGridExtendItemList.GetData(e.Row, e.Col);
                // A cleared cell returns null from GetData, so the static comparison is used.
                if (object.Equals(obj, m_oldValue))
                    return;
                string colName = this.m_c1FlexGridExtendItemList.Cols[e.Col].Name;
                // Only the TypicalCatalogType column is handled. Edits in any other column return
                // before IsEdit is set.
                if (colName == "TypicalCatalogType")
                {
                    QuantityBaseEntity qty = m_c1FlexGridExtendItemList.Rows[e.Row].UserData as QuantityBaseEntity;
                    // Rows without a QuantityBaseEntity behind them are ignored.
                    if (null == qty)
                    {
                        return;
                    }
                    // BILL rows get the value on the entity only. COMBINATION rows also copy it
                    // into the cells of their child rows. For other types, no entity property is
                    // assigned, but IsEdit is still set below.
                    if (qty.TypeID == DefineEnum.QuantityType.BILL)
                    {
                        (qty as BillEntity).TypicalCatalogType = Convert.ToString(obj);
                    }
                    else if (qty.TypeID == DefineEnum.QuantityType.COMBINATION)
                    {
                        (qty as CombinationEntity).TypicalCatalogType = Convert.ToString(obj);
                        //读取它的下一级定额或单价措施自动生成赋值
                        Node node = m_c1FlexGridExtendItemList.Rows[e.Row].Node;
                        Node childNode = node.FirstChild;
                        while (childNode != null)
                        {
                            // Writes the text into the child row's grid cell by column name, which
                            // must match the column Name defined in InitTypicalParameterColumn.
                            childNode.Row["TypicalCatalogType"] = Convert.ToString(obj);
                            // Moves to the next sibling, so only direct children are set.
                            childNode = childNode.GetNode(NodeTypeEnum.NextSibling);
                        }
                    }
                }
                else
                {
                    return;
                }
                // Reached only after a changed TypicalCatalogType on a row that has an entity.
                m_project.IsEdit = true;
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user and logged, not rethrown, so the edit event
                // completes.
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        void c1FlexGridExtendItemList_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Saves the cell value before editing starts. AfterEdit uses it to skip edits that
            // leave the value unchanged.
            m_oldValue = this.m_c1FlexGridExtendItemList.GetData(e.Row, e.Col);
        }
        /// <summary>
        /// 初始化数据列
        /// </summary>
        private List<DefineColumn> InitTypicalParameterColumn()
        {
            // Builds ten columns in display order. The one reused variable gets a new DefineColumn
            // before each Add, so every entry is a separate instance.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn column = null;

           

            column = new DefineColumn();
            column.Caption = "编码";
            column.Name = "Code";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 120;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "名称";
            column.Name = "Name";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 250;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "所属项目划分";
            column.Name = "CatalogName";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 350;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "所属项目";
            // This Name is the key that AfterEdit compares against and writes to, so renaming it
            // here disables the edit handling.
            column.Name = "TypicalCatalogType";
            column.DataType = typeof(string);
            column.Visable = true;
            // The only column with Editable set to true.
            column.Editable = true;
            column.Width = 150;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "计算公式";
            column.Name = "Formula";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 150;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "单位";
            column.Name = "Unit";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 45;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "数量";
            column.Name = "Amount";
            // The last four columns are numeric (decimal). The ones before them hold strings.
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = false;
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "综合单价";
            column.Name = "UnitPrice";
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = false;
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "合计";
            column.Name = "TotalPrice";
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = false;
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "设备费";
            column.Name = "TotalEqument";
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = false;
            column.Width = 70;
            columnList.Add(column);
            return columnList;
        }

    }
}
