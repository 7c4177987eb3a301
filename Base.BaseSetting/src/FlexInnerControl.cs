/*
 * Hosts one Control inside a C1FlexGrid cell. The constructor adds the control to the grid's
 * Controls and keeps the cell's Row and Column objects rather than indices, so later updates
 * follow rows or columns that have moved. Nothing in the class moves the control by itself: the
 * caller calls UpdatePosition or UpdatePositionDockRight, for example after scrolling or resizing,
 * to fit the control to the cell's current rectangle or hide it. Dispose detaches the control from
 * the grid and drops all references.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Base.BaseSetting
{
    /// <summary>
    /// 表格内部嵌入控件
    /// </summary>
    public class FlexInnerControl : IDisposable
    {
        //单元所在的C1表格
        internal C1.Win.C1FlexGrid.C1FlexGrid m_flexGrid;
        //嵌入的空间
        internal Control m_uc;
        //所在单元格的行
        internal C1.Win.C1FlexGrid.Row m_row;
        //所在单元格的列
        internal C1.Win.C1FlexGrid.Column m_col;

        /// <summary>
        /// 获取内部嵌入的控件
        /// </summary>
        /// <returns></returns>
        public Control GetControl()
        {
            return m_uc;
        }

        /// <summary>
        /// 获取控件所在表格的行
        /// </summary>
        /// <returns></returns>
        public C1.Win.C1FlexGrid.Row GetRow()
        {
            return m_row;
        }

        /// <summary>
        /// 获取控件所在表格的列
        /// </summary>
        /// <returns></returns>
        public C1.Win.C1FlexGrid.Column GetColumn()
        {
            return m_col;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="flex">表格</param>
        /// <param name="hosted">内嵌的控件</param>
        /// <param name="row">行</param>
        /// <param name="col">列</param>
        public FlexInnerControl(C1.Win.C1FlexGrid.C1FlexGrid flex, Control hosted, int row, int col)
        {
            m_flexGrid = flex;
            m_uc = hosted;
            // The indexers throw if row or col is out of range, before the control is added.
            m_row = flex.Rows[row];
            m_col = flex.Cols[col];
            m_flexGrid.Controls.Add(m_uc);
        }
        /// <summary>
        /// 资源释放方法
        /// </summary>
        public void Dispose()
        {
            if (m_flexGrid != null)
            {
                // The control is only removed from the grid, not disposed; its owner still has to
                // dispose it.
                m_flexGrid.Controls.Remove(m_uc);
                this.m_flexGrid = null;
            }
            if (m_uc != null)
            {
                m_uc = null;
            }
            if (m_row != null)
            {
                m_row = null;
            }
            if (m_col != null)
            {
                m_col = null;
            }
        }
        /// <summary>
        /// 更新控件位置
        /// </summary>
        /// <returns></returns>
        public bool UpdatePosition()
        {
            int row = m_row.Index;
            int col = m_col.Index;
            // Indices are read each time, so a negative index makes the call return false without
            // changing the control.
            if (row < 0 || col < 0) return false;

            Rectangle rc = m_flexGrid.GetCellRect(row, col, false);
            // A cell of zero size or one scrolled outside the client area hides the control; this
            // still counts as success.
            if (rc.Width <= 0 || rc.Height <= 0 || rc.IntersectsWith(m_flexGrid.ClientRectangle) == false)
            {
                m_uc.Visible = false;
                return true;
            }

            int nShifting = 1;
            // Inset by 1 at top left and by 2 at bottom right: a cell at (100,20) of size 80×22
            // gives bounds (101,21) of size 77×19.
            Rectangle rcNew = new Rectangle(rc.X + nShifting, rc.Y + nShifting, rc.Width - nShifting * 3, rc.Height - nShifting * 3);
            m_uc.Bounds = rcNew;
            m_uc.Visible = true;

            return true;
        }
        /// <summary>
        /// 更新控件位置,解决空间与右边列靠齐的问题
        /// </summary>
        /// <returns></returns>
        public bool UpdatePositionDockRight()
        {
            int row = m_row.Index;
            int col = m_col.Index;
            if (row < 0 || col < 0) return false;

            Rectangle rc = m_flexGrid.GetCellRect(row, col, false);
            if (rc.Width <= 0 || rc.Height <= 0 || rc.IntersectsWith(m_flexGrid.ClientRectangle) == false)
            {
                m_uc.Visible = false;
                return true;
            }

            int nShifting = 1;
            // The control keeps its own width and is right-aligned: a cell at X=100 of width 80
            // with a 20-wide control gives X=158, so the right edge is at 178, 2 pixels inside the
            // cell's edge.
            Rectangle rcNew = new Rectangle(rc.X + nShifting + (rc.Width - 3 - m_uc.Width), rc.Y + nShifting, m_uc.Width, rc.Height - nShifting * 3);
            m_uc.Bounds = rcNew;
            m_uc.Visible = true;

            return true;
        }
    }
}
