/*
 * Lists the templates a batch uses in a two-column details view: one fee-table row per key of
 * CollectFeeTable, then the other-fee table and the total table by name.
 */
using System.Windows.Forms;
using Model.ProjectModel;

namespace ZalsaZa
{
    /// <summary>
    /// 批次工程模板设置：批次所用的取费表、其他费用表和总算表模板
    /// </summary>
    public class UserControlBatchModelFee : UserControl
    {
        public UserControlBatchModelFee(BatchProject batchProject)
        {
            ListView list = new ListView();
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.Columns.Add("模板", 160);
            list.Columns.Add("名称", 320);
            // Only the dictionary keys are shown, so each fee-table row carries the key as its
            // name.
            foreach (string key in batchProject.CollectFeeTable.Keys)
            {
                list.Items.Add(new ListViewItem(new string[] { "取费表", key }));
            }
            list.Items.Add(new ListViewItem(new string[] { "其他费用表", batchProject.OtherFeeTable.Name }));
            list.Items.Add(new ListViewItem(new string[] { "总算表", batchProject.TotalFeeTable.Name }));
            Controls.Add(list);
        }
    }
}
