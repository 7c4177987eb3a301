/*
 * Grid for choosing which child rows of a total-fee entity are shown, with one grid row per child
 * and a visibility checkbox in column 1. The rows are filled on the Load event from the root
 * passed to the constructor, and each row carries its entity in UserData. Checkbox edits write
 * IsRowVisble straight back to those entities. The header row's checkbox acts as select-all:
 * editing it sets every row, and after any edit it is recomputed to be checked only when all rows
 * are. A second LoadTotalFee overload and a column-definition builder set up the separate generic
 * grid field from a given root.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Base.CustomControls;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 调整工程总表取费表明细显示行
    /// </summary>
    public partial class UserControlTotalFeePrintRow : UserControl
    {
        /// <summary>
        /// Source whose Children become the rows; when it is null, the grid is left as the designer
        /// built it.
        /// </summary>
        private Model.FeeTableModel.TotalFeeEntity m_totalFeeRoot = null;

        public UserControlTotalFeePrintRow(Model.FeeTableModel.TotalFeeEntity totalFeeRoot)
        {
            // 窗体上控件的创建
            InitializeComponent();

            // Only stored here; the rows are built later in the Load handler.
            m_totalFeeRoot = totalFeeRoot;

            // 设置表格显示风格
            C0FlexGridExtend.SetStyle(c1FlexGridExtendRow);
            // 修改表格数据
            c1FlexGridExtendRow.AfterEdit += new RowColEventHandler(m_c1FlexGridExtendTotalFeeList_AfterEdit);
            // 调整界面显示
            this.c1FlexGridExtendRow.Visible = true;
        }

        /// <summary>
        /// 修改行的显示状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridExtendTotalFeeList_AfterEdit(object sender, RowColEventArgs e)
        {
            // Reacts only to the column named IsRowVisble. The value is compared as display text,
            // so only "True" counts as visible.
            if (c1FlexGridExtendRow.Cols[e.Col].Name.CompareTo("IsRowVisble") == 0)
            {
                string isVisible = c1FlexGridExtendRow.GetDataDisplay(e.Row, "IsRowVisble");

                Model.FeeTableModel.TotalFeeEntity totalFee = c1FlexGridExtendRow.Rows[e.Row].UserData as Model.FeeTableModel.TotalFeeEntity;
                // Rows without an entity in UserData skip the write-back.
                if (null != totalFee)
                {
                    totalFee.IsRowVisble = totalFee.IsRowVisble = (isVisible == "True");
                }

                bool checkState = c1FlexGridExtendRow.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
                // 修改表头时同步所有行状态
                if (e.Row == 0)
                {
                    // Editing header row 0 copies its state to every data row, to both the cell in
                    // column 1 and the entity, and skips rows with no entity.
                    for (int i = 1; i < c1FlexGridExtendRow.Rows.Count; i++)
                    {
                        Model.FeeTableModel.TotalFeeEntity totalFeeItem = c1FlexGridExtendRow.Rows[i].UserData as Model.FeeTableModel.TotalFeeEntity;
                        if (null == totalFeeItem)
                        {
                            continue;
                        }

                        CheckEnum checkValue = checkState ? CheckEnum.Checked : CheckEnum.Unchecked;
                        c1FlexGridExtendRow.SetCellCheck(i, 1, checkValue);
                        totalFeeItem.IsRowVisble = checkState;

                    }
                }

                // Recomputed after any edit, so unchecking one row clears the header, while a
                // header edit leaves it matching all rows.
                this.SetHeadCheckState();
            }
        }

        /// <summary>
        /// 根据列表状态设置表头状态
        /// </summary>
        private void SetHeadCheckState()
        {
            // The first data row whose column 1 text is not "True" unchecks the header and stops
            // the scan; for example, rows True, False, True uncheck it at the second row. With no
            // data rows, the header ends up checked.
            for (int i = 1; i < c1FlexGridExtendRow.Rows.Count; i++)
            {
                string cellCheck = c1FlexGridExtendRow.GetDataDisplay(i, 1).ToString();
                if (cellCheck != "True")
                {
                    c1FlexGridExtendRow.SetCellCheck(0, 1, CheckEnum.Unchecked);
                    return;
                }
            }
            c1FlexGridExtendRow.SetCellCheck(0, 1, CheckEnum.Checked);
        }
        private void UserControlTotalFeePrintRow_Load(object sender, EventArgs e)
        {
            if (null != m_totalFeeRoot)
            {
                LoadTotalFee();
            }
        }

        private void LoadTotalFee()
        {
            c1FlexGridExtendRow.BeginUpdate();
            // A count of 1 keeps only header row 0 and drops the designer's placeholder rows
            // before one row is appended per child. BeginUpdate and EndUpdate hold repainting
            // until all rows are added.
            c1FlexGridExtendRow.Rows.Count = 1;
            foreach (Model.FeeTableModel.TotalFeeEntity item in m_totalFeeRoot.Children)
            {
                Row row = c1FlexGridExtendRow.Rows.Insert(c1FlexGridExtendRow.Rows.Count);
                row.UserData = item;
                // Cells 1 to 4 hold visibility, order id, name and code; SetHeadCheckState and the
                // header sync rely on visibility being in column 1.
                row[1] = item.IsRowVisble;
                row[2] = item.OrderId;
                row[3] = item.Name;
                row[4] = item.Code;
            }
            c1FlexGridExtendRow.EndUpdate();

            // 设置表头状态
            SetHeadCheckState();
        }

        private void LoadTotalFee(Model.FeeTableModel.TotalFeeEntity totalFeeRoot)
        {
            // Takes its columns from InitProjectTotalFeeTableColumn and binds the root as
            // CustomSource, then hides column 0 once InitialControl(false) has built the grid.
            m_c1FlexGridExtendTotalFeeList.ColumnList = InitProjectTotalFeeTableColumn();
            m_c1FlexGridExtendTotalFeeList.CustomSource = totalFeeRoot;
            // 加载实物量数据
            m_c1FlexGridExtendTotalFeeList.InitialControl(false);

            m_c1FlexGridExtendTotalFeeList.Cols[0].Visible = false;
        }

        /// <summary>
        /// 窗体销毁
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            try
            {
                // Unsubscribes both the AfterEdit handler and the designer's Load handler after
                // the base handling; exceptions are swallowed so teardown continues.
                c1FlexGridExtendRow.AfterEdit -= new RowColEventHandler(m_c1FlexGridExtendTotalFeeList_AfterEdit);
                this.Load -= new System.EventHandler(this.UserControlTotalFeePrintRow_Load);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 初始化列定义
        /// </summary>
        /// <returns>列定义</returns>
        private List<DefineColumn> InitProjectTotalFeeTableColumn()
        {
            // The definition order (visibility, order id, name, code) matches the cell order
            // LoadTotalFee writes. Only the bool visibility column is editable, and widths are set
            // for the other three.
            List<DefineColumn> columnList = new List<DefineColumn>();

            DefineColumn column = null;

            // 是否显示行
            column = new DefineColumn();
            column.Caption = "是否隐藏";
            column.Name = "IsRowVisble";
            column.Editable = true;
            column.DataType = typeof(bool);
            columnList.Add(column);

            // 序号
            column = new DefineColumn();
            column.Caption = "序号";
            column.Name = "OrderId";
            column.Width = 40;
            columnList.Add(column);

            // 名称
            column = new DefineColumn();
            column.Caption = "工程费用名称";
            column.Name = "Name";
            column.Width = 170;
            columnList.Add(column);

            // 代号
            column = new DefineColumn();
            column.Caption = "代号";
            column.Name = "Code";
            column.Width = 100;
            columnList.Add(column);

            return columnList;
        }
    }
}
