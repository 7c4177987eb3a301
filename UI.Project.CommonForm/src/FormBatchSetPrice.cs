/*
 * Lets the user tick and order the in-use prices of a material library, so the caller can apply
 * them in the listed order. The constructor opens the library and adds one row per price in use,
 * keeping its ResPriceLibEntity in UserData. InitPrice searches those rows, so it has to run after
 * construction; it ticks the prices already chosen and lifts them to the top. The up and down
 * buttons reorder rows through Swap, and OK reads the ticked rows from top to bottom into
 * PriceIDList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ResourceModel;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 批量设置材料价格: 列出材料库中启用的价格, 勾选要用的并排好先后(刷新时依次取第一个非零价).
    /// 确定返回 Yes, PriceIDList 为勾选价格的ID(按表中顺序)
    /// </summary>
    public class FormBatchSetPrice : BaseC1From
    {
        private C0FlexGridExtend m_grid = DialogHelper.Grid(new[] { "Select|选择|40", "PriceName|价格名称|200", "Remark|备注|150", "CreatTime|创建时间|120" },
            new[] { typeof(bool), null, null, null }, "Select");

        /// <summary>
        /// 打开的材料库(文件不存在时为空)
        /// </summary>
        public MaterialLibManager MaterialManager { get; private set; }

        /// <summary>
        /// 勾选的价格ID
        /// </summary>
        public List<string> PriceIDList { get; private set; }

        /// <param name="weaveMode">编制模式(配网清单、技改变电…)</param>
        /// <param name="materialLibPath">材料库文件</param>
        /// <param name="isRushRepair">是否抢修工程</param>
        public FormBatchSetPrice(string weaveMode, string materialLibPath, bool isRushRepair)
        {
            PriceIDList = new List<string>();
            DialogHelper.Init(this, "批量设置材料价格【" + weaveMode + (isRushRepair ? "·抢修" : "") + "】", 560, 360);
            m_grid.Name = "c0FlexGridPrice";
            this.Controls.Add(m_grid);
            DialogHelper.AddButtonBar(this, buttonOk_Click,
                DialogHelper.Button("buttonUp", "上移", (s, e) => MoveRow(-1)), DialogHelper.Button("buttonDown", "下移", (s, e) => MoveRow(1)));
            // When the file is missing, the grid stays empty and MaterialManager stays null, so OK
            // returns Yes with an empty list.
            if (!System.IO.File.Exists(materialLibPath))
            {
                PopMessage.PopupMessage("材料库文件不存在：" + materialLibPath);
                return;
            }
            MaterialManager = MaterialLibManager.Open(materialLibPath, false);
            foreach (ResPriceLibEntity price in MaterialManager.priceLibEntityRoot.Children)
            {
                if (!price.Use) continue;
                C1.Win.C1FlexGrid.Row row = m_grid.Rows.Add();
                row.UserData = price;
                row["Select"] = false;
                row["PriceName"] = price.PriceName;
                row["Remark"] = price.Remark;
                row["CreatTime"] = price.CreatTime;
            }
        }

        /// <summary>
        /// 勾选已用的价格并按其顺序排在前面
        /// </summary>
        public void InitPrice(List<string> priceIDList)
        {
            if (priceIDList == null) return;
            // IDs are taken from last to first and each found row is bubbled to the top, so the
            // first ID ends uppermost: for [A, B], B moves to the top, then A moves above it. IDs
            // with no matching row are ignored.
            for (int i = priceIDList.Count - 1; i >= 0; i--)
            {
                for (int r = m_grid.Rows.Fixed; r < m_grid.Rows.Count; r++)
                {
                    if (((ResPriceLibEntity)m_grid.Rows[r].UserData).PriceID != priceIDList[i]) continue;
                    m_grid.Rows[r]["Select"] = true;
                    // Swapping one step at a time keeps the other rows in their relative order,
                    // each shifting down by one.
                    for (int k = r; k > m_grid.Rows.Fixed; k--) Swap(k, k - 1);
                    break;
                }
            }
        }

        private void MoveRow(int step)
        {
            int r = m_grid.Row;
            // Row is below Fixed when no cell is current, and moves past the first or last data
            // row are ignored.
            if (r < m_grid.Rows.Fixed || r + step < m_grid.Rows.Fixed || r + step >= m_grid.Rows.Count) return;
            Swap(r, r + step);
            // Selecting the moved row keeps the cursor on it, so repeated clicks keep moving the
            // same price.
            m_grid.Select(r + step, 1);
        }

        /// <summary>
        /// 交换两行的内容
        /// </summary>
        private void Swap(int r1, int r2)
        {
            // The rows stay in place and only their UserData and non-fixed cells are exchanged,
            // which keeps each entity together with its displayed values.
            object data = m_grid.Rows[r1].UserData;
            m_grid.Rows[r1].UserData = m_grid.Rows[r2].UserData;
            m_grid.Rows[r2].UserData = data;
            for (int c = m_grid.Cols.Fixed; c < m_grid.Cols.Count; c++)
            {
                object value = m_grid[r1, c];
                m_grid[r1, c] = m_grid[r2, c];
                m_grid[r2, c] = value;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            PriceIDList = new List<string>();
            for (int r = m_grid.Rows.Fixed; r < m_grid.Rows.Count; r++)
            {
                if (true.Equals(m_grid[r, "Select"])) PriceIDList.Add(((ResPriceLibEntity)m_grid.Rows[r].UserData).PriceID);
            }
            this.DialogResult = DialogResult.Yes;
        }
    }
}
