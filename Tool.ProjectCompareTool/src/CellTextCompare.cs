/*
 * Marks differences between two C1FlexGrid views of project data by comparing the text the cells
 * show. Each source row is paired with a destination row whose key columns (m_headList) have equal
 * text. The combination pass also needs the same QuantityBaseEntity type. Paired rows get per-cell
 * diff styling from SetCellTextStyle, and source rows with no partner get the unknown style.
 * SetCellTextStyle always gives column 0 of a paired destination row CompareStyle.
 * CompareCombination and CompareBill skip any destination row whose column-0 fore color already
 * equals CompareStyle's, so a row paired earlier in those passes is not reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using Base.BaseData;
using System.Drawing;

namespace Tool.ProjectCompareTool
{
    public class CellTextCompare
    {
        private C1CellStyle m_cellStyle = null;
        /// <summary>
        /// Key columns whose text must match for two rows to count as the same item; the
        /// constructor stores the caller's list reference.
        /// </summary>
        private List<string> m_headList = new List<string>();

        /// <summary>
        /// Stores the key column list and the style set used by every compare pass.
        /// </summary>
        public CellTextCompare(List<string> headList, C1CellStyle cellStyle)
        {
            m_headList = headList;
            m_cellStyle = cellStyle;
        }

        /// <summary>
        /// Pairs each source row with the first destination row whose key columns have equal text
        /// (see Check), with no type test and no test on whether that destination row was already
        /// paired.
        /// </summary>
        public void Compare(C1FlexGrid srcflexGrid, C1FlexGrid dstflexGrid)
        {
            //比较文字而不是数据
            foreach (Row leftRow in srcflexGrid.Rows)
            {
                // Set when a destination row with equal key text is found.
                bool bHas = false;
                foreach (Row rightRow in dstflexGrid.Rows)
                {
                    if (Check(m_headList, leftRow, rightRow))
                    {
                        bHas = true;
                        SetCellTextStyle(srcflexGrid, dstflexGrid, leftRow, rightRow);
                        // Only the first matching destination row is styled against this source
                        // row.
                        break;
                    }
                }
                if (!bHas)
                {
                    // Starts at 1, so column 0 of the source row keeps its style.
                    for (int j = 1; j < srcflexGrid.Cols.Count; j++)
                    {
                        srcflexGrid.SetCellStyle(leftRow.Index, j, m_cellStyle.UnKnownColorStyle);
                        leftRow.StyleNew.BackColor = Color.FromArgb(180, 220, 224);
                    }
                }
            }
        }

        /// <summary>
        /// Like Compare, but only QuantityBaseEntity rows take part. A pair also needs equal TypeID
        /// (CheckQuantity). When the matched destination row is a combination, the rows of its
        /// children are compared as well.
        /// </summary>
        public void CompareCombination(C1FlexGrid srcflexGrid, C1FlexGrid dstflexGrid)
        {
            foreach (Row leftCombineRow in srcflexGrid.Rows)
            {
                bool bHas = false;
                // Rows without an entity and bills owned by a combination are skipped here; owned
                // bills are handled through their parent in CompareBill.
                if (IsCombinationBill(leftCombineRow))
                {
                    continue;
                }
                foreach (Row rightRow in dstflexGrid.Rows)
                {
                    QuantityBaseEntity combineQtyEntity = rightRow.UserData as QuantityBaseEntity;
                    if (IsCombinationBill(rightRow))
                    {
                        continue;
                    }
                    if (!CheckQuantity(m_headList, leftCombineRow, rightRow))
                        continue;
                    // SetCellTextStyle sets CompareStyle on column 0 as its last step, so a
                    // matching fore color marks a destination row already paired in this pass.
                    // Skipping it stops one destination row from absorbing several source rows
                    // with identical keys.
                    CellStyle colorStyle = dstflexGrid.GetCellStyle(rightRow.Index, 0);
                    if (null != colorStyle && m_cellStyle.CompareStyle.ForeColor == colorStyle.ForeColor)
                    {
                        continue; ;
                    }
                    //比较文字而不是数据
                    SetCellTextStyle(srcflexGrid, dstflexGrid, leftCombineRow, rightRow);

                    if (combineQtyEntity.TypeID == DefineEnum.QuantityType.COMBINATION)
                    {
                        CompareBill(srcflexGrid, dstflexGrid, leftCombineRow, rightRow);
                    }
                    bHas = true;
                    break;
                }
                if (!bHas)
                {
                    SetRowCellStyle(srcflexGrid, leftCombineRow, m_cellStyle.UnKnownColorStyle);
                    QuantityBaseEntity QtyModel = leftCombineRow.UserData as QuantityBaseEntity;
                    if (null != QtyModel && QtyModel.TypeID == DefineEnum.QuantityType.COMBINATION)
                    {
                        // Children are expected to sit directly below the combination row. With
                        // the combination at row 5 and 3 children, rows 6, 7 and 8 are checked,
                        // and each is styled only if its entity is one of those children. The loop
                        // stops at the grid end.
                        for (int i = 1; i <= QtyModel.Children.Count; i++)
                        {
                            if (leftCombineRow.Index + i >= srcflexGrid.Rows.Count)
                                break;
                            QuantityBaseEntity qtyChildModel = srcflexGrid.Rows[leftCombineRow.Index + i].UserData as QuantityBaseEntity;
                            if (null != qtyChildModel && QtyModel.Children.Contains(qtyChildModel))
                            {
                                SetRowCellStyle(srcflexGrid, srcflexGrid.Rows[leftCombineRow.Index + i], m_cellStyle.UnKnownColorStyle);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one style to columns 1 onward and gives the row the fixed background color;
        /// column 0 is left as it is.
        /// </summary>
        private void SetRowCellStyle(C1FlexGrid flexGrid, Row row, CellStyle colorStyle)
        {
            for (int i = 1; i < flexGrid.Cols.Count; i++)
            {
                flexGrid.SetCellStyle(row.Index, i, colorStyle);
                row.StyleNew.BackColor = Color.FromArgb(180, 220, 224);
            }
        }
        /// <summary>
        /// 重新组价的清单
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private bool IsCombinationBill(Row row)
        {
            QuantityBaseEntity model = row.UserData as QuantityBaseEntity;
            // Rows without a QuantityBaseEntity count as skipped rows too, so callers that pass
            // this test can read the entity without a null check.
            if (null == model) return true;
            if (model.TypeID == DefineEnum.QuantityType.BILL && null != model.CombinationParent)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 比较组价清单下单位工程
        /// </summary>
        /// <param name="srcflexGrid"></param>
        /// <param name="dstflexGrid"></param>
        /// <param name="srcCombinRow"></param>
        /// <param name="dstCombinRow"></param>
        private void CompareBill(C1FlexGrid srcflexGrid, C1FlexGrid dstflexGrid, Row srcCombinRow, Row dstCombinRow)
        {
            // Child i of a combination is taken to be the grid row at the combination's Index + i.
            // Matching mirrors CompareCombination (same skips, same TypeID and key check, same
            // already-paired test), but only within the two child blocks.
            QuantityBaseEntity srcCombinModel = srcCombinRow.UserData as QuantityBaseEntity;
            QuantityBaseEntity dstCombinModel = dstCombinRow.UserData as QuantityBaseEntity;
            if (null == srcCombinModel || null == dstCombinModel)
                return;

            // With 2 source children and 3 destination children, each of the 2 source rows is
            // tried against destination rows Index+1 to Index+3 in order.
            for (int i = 1; i <= srcCombinModel.Children.Count; i++)
            {
                bool bHas = false;
                Row srcBillRow = srcflexGrid.Rows[srcCombinRow.Index + i];
                if (IsCombinationBill(srcBillRow))
                {
                    continue;
                }
                for (int j = 1; j <= dstCombinModel.Children.Count; j++)
                {
                    Row dstBillRow = dstflexGrid.Rows[dstCombinRow.Index + j];
                    if (IsCombinationBill(dstBillRow))
                    {
                        continue;
                    }
                    if (!CheckQuantity(m_headList, srcBillRow, dstBillRow))
                        continue;
                    CellStyle colorStyle = dstflexGrid.GetCellStyle(dstBillRow.Index, 0);
                    if (null != colorStyle && m_cellStyle.CompareStyle.ForeColor == colorStyle.ForeColor)
                    {
                        continue; ;
                    }
                    //比较文字而不是数据
                    SetCellTextStyle(srcflexGrid, dstflexGrid, srcBillRow, dstBillRow);
                    bHas = true;
                    break;
                }
                if (!bHas && null != srcBillRow)
                {
                    for (int j = 1; j < srcflexGrid.Cols.Count; j++)
                    {
                        srcflexGrid.SetCellStyle(srcBillRow.Index, j, m_cellStyle.UnKnownColorStyle);
                        srcBillRow.StyleNew.BackColor = Color.FromArgb(180, 220, 224);
                    }
                }
            }
        }
        
        /// <summary>
        /// Compares trimmed text column by column from 1 and skips a column hidden in either grid;
        /// a null cell reads as empty. The destination column count bounds the loop for both grids,
        /// so both must share one column layout. Differing cells get DiffColorStyle in both grids,
        /// and both rows get a shared background color if any cell differs.
        /// </summary>
        private void SetCellTextStyle(C1FlexGrid srcflexGrid, C1FlexGrid dstflexGrid, Row srcRow, Row dstRow)
        {
            bool bIsCellDiff = false;
            for (int j = 1; j < dstflexGrid.Cols.Count; j++)
            {
                if (!srcflexGrid.Cols[j].Visible || !dstflexGrid.Cols[j].Visible)
                    continue;
                string strLeftText = null == srcRow[j] ? "" : Convert.ToString(srcRow[j]).Trim();
                string strRightText = null == dstRow[j] ? "" : Convert.ToString(dstRow[j]).Trim();
                if (!strLeftText.Equals(strRightText))
                {
                    dstflexGrid.SetCellStyle(dstRow.Index, j, m_cellStyle.DiffColorStyle);
                    srcflexGrid.SetCellStyle(srcRow.Index, j, m_cellStyle.DiffColorStyle);
                    bIsCellDiff = true;
                }
            }
            if (bIsCellDiff)
            {
                dstRow.StyleNew.BackColor = Color.FromArgb(254, 226, 233);
                srcRow.StyleNew.BackColor = Color.FromArgb(254, 226, 233);
            }
          // Always set, even when nothing differs; the combination passes read this as the
          // "already paired" mark.
          dstflexGrid.SetCellStyle(dstRow.Index, 0, m_cellStyle.CompareStyle);
        }
		
        /// <summary>
        /// Rows match when every key column has the same text, compared without trimming and
        /// case-sensitively. An empty headList makes any two rows match.
        /// </summary>
        public bool Check(List<string> headList, Row srcRow, Row dstRow)
        {
            foreach (var item in headList)
            {
                string strLeftText = null == srcRow[item] ? "" : Convert.ToString(srcRow[item]);
                string strRightText = null == dstRow[item] ? "" : Convert.ToString(dstRow[item]);
                if (!strLeftText.Equals(strRightText))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds to Check the rule that both rows carry a QuantityBaseEntity of the same TypeID, so
        /// rows of different types are never paired even with equal keys.
        /// </summary>
        public bool CheckQuantity(List<string> headList, Row srcRow, Row dstRow)
        {
            QuantityBaseEntity srcQuantityObj = srcRow.UserData as QuantityBaseEntity;
            QuantityBaseEntity dstQuantityObj = dstRow.UserData as QuantityBaseEntity;
            if (null == srcQuantityObj || null == dstQuantityObj)
                return false;
            if (srcQuantityObj.TypeID != dstQuantityObj.TypeID)
                return false;
            return Check(headList, srcRow, dstRow);
        }
    }
}
