/*
 * Lets the user choose which columns of a DataTable stay visible. Match columns are kept out of
 * the check list. m_offered records the listed columns in the same order as the list items, so an
 * item's index maps straight to its column. OK walks every table column and marks it visible if it
 * is a match column or its item is ticked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 勾选数据表的列. 确定返回 OK, ColumnList 依表中顺序列出每一列, 勾选的 Visable 为 true.
    /// 刷新时据以匹配的列 (MatchColumns) 不由用户取舍: 不列出, 其 Visable 总为 true
    /// </summary>
    public class FormSelectColumn : BaseC1From
    {
        private CheckedListBox m_list = new CheckedListBox { Name = "checkedListBoxColumn", Dock = DockStyle.Fill, CheckOnClick = true };
        private DataTable m_table;
        private List<DataColumn> m_offered = new List<DataColumn>();

        /// <summary>
        /// 据以匹配材料、设备的列
        /// </summary>
        private static readonly string[] MatchColumns = { "编码", "名称", "补充规格", "单位", "供应类型" };

        /// <summary>
        /// 列及其勾选状态
        /// </summary>
        public DataList<DefineColumn> ColumnList { get; private set; }

        /// <param name="table">数据表</param>
        /// <param name="caption">标题</param>
        /// <param name="isSelectAll">初始是否全部勾选</param>
        public FormSelectColumn(DataTable table, string caption, bool isSelectAll)
        {
            m_table = table;
            DialogHelper.Init(this, caption, 300, 360);
            this.Controls.Add(m_list);
            CheckBox all = new CheckBox { Name = "checkBoxAll", Text = "全选", Checked = isSelectAll, Dock = DockStyle.Top };
            // The select-all box pushes its state onto every item; unticking a single item later
            // does not change the box.
            all.CheckedChanged += (s, e) => { for (int i = 0; i < m_list.Items.Count; i++) m_list.SetItemChecked(i, all.Checked); };
            this.Controls.Add(all);
            DialogHelper.AddButtonBar(this, buttonOk_Click);
            foreach (DataColumn column in table.Columns)
            {
                // Skipping here is what keeps each index of m_offered equal to its list index.
                if (Array.IndexOf(MatchColumns, column.ColumnName) >= 0) continue;
                m_offered.Add(column);
                m_list.Items.Add(column.Caption, isSelectAll);
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ColumnList = new DataList<DefineColumn>();
            for (int i = 0; i < m_table.Columns.Count; i++)
            {
                DataColumn column = m_table.Columns[i];
                // Example: for columns 编码, 名称, 单价, only 单价 is listed, at index 0. The result has
                // all three in table order, with the first two always visible and 单价 visible only
                // if ticked.
                ColumnList.Add(new DefineColumn { Name = column.ColumnName, Caption = column.Caption, DataType = column.DataType, Visable = !m_offered.Contains(column) || m_list.GetItemChecked(m_offered.IndexOf(column)) });
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
