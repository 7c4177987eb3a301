/*
 * Edits one module's overhead-line material index: three line lengths at the top and a grid of
 * index items below. Each grid row holds its MaterialIndexTypeEntity in UserData. Editing is
 * allowed only when the caller permits it and the module's index is found, and BeforeEdit enforces
 * this cell by cell. OK writes the lengths, the editable real values and the remarks straight back
 * into those entities.
 */
using System;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 架空线路模块的材料指标: 典型与实际指标对照, 可改各杆塔的线路长度、非统计得出的实际指标和差异原因.
    /// 确定写回工程的材料指标并返回 OK; 不可编辑时只能查看
    /// </summary>
    public class FormMaterialIndex : BaseC1From
    {
        /// <summary>
        /// 由工程材料统计得出的指标, 实际值不可手改
        /// </summary>
        private static readonly string[] CALCULATED_ITEMS = { "砼杆", "钢管杆", "角钢塔", "基础钢材", "基础混凝土" };

        /// <summary>
        /// Null when the project has no index data or none matches the module; the form then shows
        /// zeros and an empty grid.
        /// </summary>
        private MaterialIndexTypeEntity m_index;
        private bool m_uiEnable;
        private TextBox[] m_lengths = new TextBox[3];
        private C0FlexGridExtend m_grid = DialogHelper.Grid(new[] { "Name|指标名称|100", "Unit|单位|60", "Typical|典型指标|100", "Real|实际指标|100", "Diff|差异|80", "Remark|差异原因|160" },
            new Type[6], "Real", "Remark");

        /// <param name="project">工程</param>
        /// <param name="moduleId">关联的模块ID</param>
        /// <param name="uiEnable">是否可编辑</param>
        public FormMaterialIndex(ProjectEntity project, string moduleId, bool uiEnable)
        {
            m_index = project.MaterialIndexType == null ? null : project.MaterialIndexType.FindDataByModuleId(moduleId);
            // Folding the null check in here lets the rest of the form test only this flag.
            m_uiEnable = uiEnable && m_index != null;
            DialogHelper.Init(this, "架空指标计算", 640, 400);
            m_grid.Name = "c0FlexGridIndex";
            this.Controls.Add(m_grid);
            Panel top = new Panel { Dock = DockStyle.Top, Height = 34 };
            string[] captions = { "砼杆线路(km)：", "钢管杆线路(km)：", "角钢塔线路(km)：" };
            decimal[] values = m_index == null ? new decimal[3] : new[] { m_index.ConcretePoleLength, m_index.SteelPoleLength, m_index.AngleSteelTowerLength };
            for (int i = 0; i < 3; i++)
            {
                // Each label and box pair sits 210 pixels right of the previous one; for i = 1 the
                // label starts at x 218 and the box at 328.
                top.Controls.Add(new Label { Text = captions[i], AutoSize = true, Location = new System.Drawing.Point(8 + i * 210, 10) });
                m_lengths[i] = new TextBox { Name = "textBoxLength" + i, Text = values[i].ToString(), Enabled = m_uiEnable };
                m_lengths[i].SetBounds(118 + i * 210, 6, 90, 21);
                m_lengths[i].KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumber);
                top.Controls.Add(m_lengths[i]);
            }
            this.Controls.Add(top);
            DialogHelper.AddButtonBar(this, buttonOk_Click);
            // Edits are cancelled when the form is read-only, on header rows, and in the Real
            // column for items in CALCULATED_ITEMS, whose values come from statistics.
            m_grid.BeforeEdit += (s, e) => e.Cancel = !m_uiEnable || e.Row < m_grid.Rows.Fixed
                || (m_grid.Cols[e.Col].Name == "Real" && Array.IndexOf(CALCULATED_ITEMS, m_grid[e.Row, "Name"]) >= 0);
            if (m_index == null) return;
            foreach (MaterialIndexTypeEntity item in m_index.Children)
            {
                C1.Win.C1FlexGrid.Row row = m_grid.Rows.Add();
                row.UserData = item;
                // An empty unit marks a text item: its typical and real values are shown as
                // strings and its difference is left blank.
                bool isText = item.Unit == "";
                row["Name"] = item.Name;
                row["Unit"] = item.Unit;
                row["Typical"] = isText ? item.TypicalString : item.TypicalCost.ToString();
                row["Real"] = isText ? item.RealString : item.RealCost.ToString();
                row["Diff"] = isText ? "" : item.TypicalDiff.ToString();
                row["Remark"] = item.Remark;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Read-only use closes with Cancel and writes nothing, even though OK was pressed.
            if (!m_uiEnable)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            m_index.ConcretePoleLength = m_lengths[0].Text.ToDecimal();
            m_index.SteelPoleLength = m_lengths[1].Text.ToDecimal();
            m_index.AngleSteelTowerLength = m_lengths[2].Text.ToDecimal();
            for (int r = m_grid.Rows.Fixed; r < m_grid.Rows.Count; r++)
            {
                MaterialIndexTypeEntity item = (MaterialIndexTypeEntity)m_grid.Rows[r].UserData;
                string real = Convert.ToString(m_grid[r, "Real"]);
                // Text items take the cell as it is, and numeric items are parsed only when they
                // are not calculated, so calculated real values are never overwritten.
                // Convert.ToString turns an empty cell into an empty string.
                if (item.Unit == "") item.RealString = real;
                else if (Array.IndexOf(CALCULATED_ITEMS, item.Name) < 0) item.RealCost = real.ToDecimal();
                item.Remark = Convert.ToString(m_grid[r, "Remark"]);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
