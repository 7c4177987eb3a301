/*
 * Statistic-row dialog whose grid and buttons are built in code in the constructor. The grid is
 * filled from the incoming ColumnInfo list plus one blank row, and an AfterEdit handler keeps a
 * blank row at the bottom. On OK, each non-blank row is turned into a ColumnInfo linked to the
 * same-named catalogs under m_root and stored in ColumnInfoList before the dialog result is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;

namespace ProjectReview
{
    /// <summary>
    /// 设置统计行: 每行一个统计行(序号、名称、是否启用), 最后一行空行用于新增. 确定后 ColumnInfoList 为名称不空的各行,
    /// 每行汇总工程树中与其同名的目录
    /// </summary>
    public class FormSetStatisticCatalog : BaseC1From
    {
        private C0FlexGridExtend m_grid = new C0FlexGridExtend { Name = "c0FlexGridStatistic", Dock = DockStyle.Fill };
        private CatalogReview m_root;

        /// <summary>
        /// 确定后的统计行设置
        /// </summary>
        public List<ColumnInfo> ColumnInfoList = new List<ColumnInfo>();

        public FormSetStatisticCatalog(DataList<ColumnInfo> columnInfos, CatalogReview root)
        {
            m_root = root;
            this.Text = "设置统计行";
            this.ClientSize = new Size(420, 300);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            // Column 0 is not named here, so the loop names columns 1 to 3.
            m_grid.Cols.Count = 4;
            string[] names = { "Code", "CatalogName", "IsStatistic" }, captions = { "统计行序号", "统计行名称", "是否启用" };
            for (int i = 0; i < 3; i++)
            {
                m_grid.Cols[i + 1].Name = names[i];
                m_grid.Cols[i + 1].Caption = captions[i];
                m_grid.Cols[i + 1].Width = 120;
            }
            m_grid.Cols["IsStatistic"].DataType = typeof(bool);
            foreach (ColumnInfo info in columnInfos)
            {
                AddRow(info.Code, info.CatalogName, info.IsStatistic);
            }
            // The trailing blank row is where a new statistic row is typed; it starts out enabled.
            AddRow("", "", true);
            // Editing the last row so that its name is non-empty appends a fresh blank row, which
            // always leaves one empty row to type into; clearing a name never removes rows.
            m_grid.AfterEdit += (s, e) => { if (e.Row == m_grid.Rows.Count - 1 && Convert.ToString(m_grid[e.Row, "CatalogName"]) != "") AddRow("", "", true); };

            C1ButtonExtendOK ok = new C1ButtonExtendOK { Name = "buttonOk", Text = "确定", Dock = DockStyle.Right };
            ok.Click += buttonOk_Click;
            C1ButtonExtendCancel cancel = new C1ButtonExtendCancel { Name = "buttonCancel", Text = "取消", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            Panel bar = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            bar.Controls.AddRange(new Control[] { ok, cancel });
            this.Controls.Add(m_grid);
            this.Controls.Add(bar);
            this.CancelButton = cancel;
        }

        private void AddRow(string code, string name, bool isStatistic)
        {
            Row row = m_grid.Rows.Add();
            row["Code"] = code;
            row["CatalogName"] = name;
            row["IsStatistic"] = isStatistic;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ColumnInfoList.Clear();
            // Starting at Rows.Fixed keeps header rows from being read as data.
            for (int i = m_grid.Rows.Fixed; i < m_grid.Rows.Count; i++)
            {
                ColumnInfo info = new ColumnInfo();
                info.Code = Convert.ToString(m_grid[i, "Code"]).Trim();
                info.CatalogName = Convert.ToString(m_grid[i, "CatalogName"]).Trim();
                // The bool cell is read through its string form and ToBool.
                info.IsStatistic = Convert.ToString(m_grid[i, "IsStatistic"]).ToBool();
                // Blank-name rows, including the trailing blank one, are skipped, so
                // ColumnInfoList can be shorter than the grid; duplicate names become separate
                // entries.
                if ("" == info.CatalogName) continue;
                if (null != m_root)
                {
                    // Matching compares the trimmed typed name exactly with each catalog's
                    // CatalogName among the nodes GetChildrenEnumerator returns; with a null root,
                    // CatalogList is left as the new ColumnInfo created it.
                    info.CatalogList.AddRange(m_root.GetChildrenEnumerator().FindAll(p => p.TypeId == RowDataType.CATALOG && p.CatalogName == info.CatalogName).ConvertAll(p => p as CatalogReview));
                }
                ColumnInfoList.Add(info);
            }
            // The result is set only here, so Cancel never touches ColumnInfoList.
            this.DialogResult = DialogResult.OK;
        }
    }
}
