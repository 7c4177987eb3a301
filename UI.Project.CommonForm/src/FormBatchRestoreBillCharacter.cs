/*
 * Lists the bills under one catalog in a grid so the user can tick the ones whose characters
 * should be restored. Each row shows a bill's code, name and character items joined into one text,
 * and keeps its BillEntity in UserData. The OK handler therefore reads ticked rows straight back
 * into BillList, while the select-all and select-none buttons only flip the Select cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 批量还原清单项目特征: 列出分部下的清单及其现有特征, 勾选要还原的. 确定返回 OK, BillList 为勾选的清单
    /// </summary>
    public class FormBatchRestoreBillCharacter : BaseC1From
    {
        private C0FlexGridExtend m_grid = DialogHelper.Grid(new[] { "Select|选择|40", "Code|项目编码|110", "Name|项目名称|180", "Character|项目特征|260" },
            new[] { typeof(bool), null, null, null }, "Select");

        /// <summary>
        /// 勾选的清单
        /// </summary>
        public List<BillEntity> BillList { get; private set; }

        /// <param name="catalog">分部</param>
        public FormBatchRestoreBillCharacter(CatalogEntity catalog)
        {
            BillList = new List<BillEntity>();
            DialogHelper.Init(this, "批量还原清单项目特征", 640, 400);
            m_grid.Name = "c0FlexGridBill";
            this.Controls.Add(m_grid);
            DialogHelper.AddButtonBar(this, buttonOk_Click, DialogHelper.Button("buttonAll", "全选", (s, e) => CheckAll(true)),
                DialogHelper.Button("buttonNone", "全不选", (s, e) => CheckAll(false)));
            // Only entries that are BillEntity with type BILL get a row; anything else the
            // enumerator yields is skipped.
            foreach (QuantityBaseEntity qty in catalog.GetEnumerator())
            {
                BillEntity bill = qty as BillEntity;
                if (bill == null || bill.TypeID != DefineEnum.QuantityType.BILL) continue;
                C1.Win.C1FlexGrid.Row row = m_grid.Rows.Add();
                row.UserData = bill;
                row["Select"] = false;
                row["Code"] = bill.Code;
                row["Name"] = bill.Name;
                List<string> items = new List<string>();
                foreach (BillCharacterItemEntity item in bill.CharacterItemList)
                {
                    items.Add(item.CharacterName + "：" + item.CharacterValue);
                }
                // Each item becomes name：value and the items are joined with ；, so items A=1 and
                // B=2 show as A：1；B：2, and a bill with no items shows an empty cell.
                row["Character"] = string.Join("；", items);
            }
        }

        private void CheckAll(bool check)
        {
            for (int r = m_grid.Rows.Fixed; r < m_grid.Rows.Count; r++)
            {
                m_grid[r, "Select"] = check;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The list is rebuilt on every click, so after a refused click it is empty rather than
            // holding an earlier pick.
            BillList = new List<BillEntity>();
            for (int r = m_grid.Rows.Fixed; r < m_grid.Rows.Count; r++)
            {
                // true.Equals lets null or non-boolean cells count as unticked instead of failing
                // a cast.
                if (true.Equals(m_grid[r, "Select"])) BillList.Add((BillEntity)m_grid.Rows[r].UserData);
            }
            // With nothing ticked the dialog stays open and no result is set.
            if (BillList.Count == 0)
            {
                PopMessage.PopupMessage("请选择需要还原项目特征的清单！");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
