/*
 * Edits a project's per-unit quantity precision in a grid whose row 0 is the header and rows 1
 * onward hold one unit each. Load copies the project's precision list into the grid, and the check
 * box turns row editing on or off. OK rejects repeated unit names, then builds a new precision
 * entity from the grid rows and recalculates the project. Insert and delete renumber the Num
 * column so it always equals each row's grid index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using Business.CalculateQuantity;

namespace UI.Project.QuantityEdit
{
    public partial class FormQuantityPrecisionSet:BaseC1From
    {
        /// <summary>
        /// Shared with the caller: OK replaces its ProjectPrecision and sets IsEdit, so changes are
        /// visible outside this dialog.
        /// </summary>
        private ProjectEntity m_project;
        public FormQuantityPrecisionSet(ProjectEntity projectEntity)
        {
            InitializeComponent();
            SetDoubleBuffered();
            this.m_project = projectEntity;
        }
        private void FormQuantityPrecisionSet_Load(object sender, System.EventArgs e)
        {
            #region 菜单按钮(非标准化)
            c1ButtonDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            c1ButtonAddSibling.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            #endregion

            // Both precision columns share one DataMap, so their cells show the mapped labels for
            // the stored integer values.
            c0FlexGridExtend.Cols["AmountPrecision"].DataMap = GlobalVariables.Instance().GetProjectPrecisionDictionary();
            c0FlexGridExtend.Cols["UllagePrecision"].DataMap = GlobalVariables.Instance().GetProjectPrecisionDictionary();  
            LoadData();
            // Called explicitly because setting Checked in LoadData fires CheckedChanged only when
            // the value actually changes.
            SetButtonEnable();
            // Runs after SetButtonEnable so that settlement projects stay read-only whatever the
            // check box says.
            if (this.m_project.BaseInfo.IsSettlement)
            {
                c1ButtonAddSibling.Enabled = false;
                c1ButtonDelete.Enabled = false;
                c1ButtonOK.Enabled = false;
                checkBoxQuantityPrecision.Enabled = false;
                c0FlexGridExtend.AllowEditing = false;
            }
        }
        private void c1ButtonOK_Click(object sender, EventArgs e)
        {
            // Checked before the project is touched, so a rejected save leaves the existing
            // precision settings intact and keeps the PrecisionList keys unique.
            if (!this.CheckData())
            {
                PopMessage.PopupMessage("不允许存在相同的计量单位");
                return;
            }

            // A fresh entity is built, so rows deleted from the grid disappear from the saved
            // settings.
            m_project.ProjectPrecision = new ProjectPrecisionEntity();
            m_project.ProjectPrecision.IsQuantityPrecisionEnable = this.checkBoxQuantityPrecision.Checked;
            for (int i = 1; i < this.c0FlexGridExtend.Rows.Count; i++)
            {
                Row row = this.c0FlexGridExtend.Rows[i];
                m_project.ProjectPrecision.PrecisionList.Add(row["UnitName"].ToString().Trim(),
                    new QuantityPrecisionEntity(row["UnitName"].ToString().Trim(), CommonFunctions.ToInt(row["AmountPrecision"]), CommonFunctions.ToInt(row["UllagePrecision"])));
            }

            //刷新工程量和精度
            QuantityEditCommon.BatchCalcQuantityFormula(m_project.CombinationQuantityTable);
            // Recalculation runs after the new precision is stored, so results use the new
            // settings.
            this.m_project.CalculateProject();
            this.m_project.IsEdit = true;
            // Yes rather than OK is what this dialog returns on a successful save.
            this.DialogResult = DialogResult.Yes;
            PopMessage.PopupMessage("设置工程量精度成功");
            this.Close();
        }
        private void c1ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void c1ButtonAddSibling_Click(object sender, EventArgs e)
        {
            // The new row goes just below the current one. For example, with row 2 current, the
            // new row lands at 3 with Num 3, and the loop below renumbers the later rows 4, 5 and
            // so on.
            int selectRowNo = this.c0FlexGridExtend.Row + 1;

            Row newRow = this.c0FlexGridExtend.Rows.Insert(selectRowNo);
            newRow["Num"] = selectRowNo;
            newRow["UnitName"] = "<单位名称>";
            newRow["AmountPrecision"] = 4;
            newRow["UllagePrecision"] = 4;

            for (int i = selectRowNo + 1; i < this.c0FlexGridExtend.Rows.Count; i++)
            {
                this.c0FlexGridExtend.Rows[i]["Num"] = i;
            }

            this.c0FlexGridExtend.Row = selectRowNo;
            this.c0FlexGridExtend.Select(selectRowNo, 0);
        }
        private void c1ButtonDelete_Click(object sender, EventArgs e)
        {
            // A value below 1 means the header is current, so there is nothing to delete.
            if(this.c0FlexGridExtend.Row < 1)
                return;

            int selectRowNo = this.c0FlexGridExtend.Row;
            this.c0FlexGridExtend.Rows.Remove(selectRowNo);
            for(int i = selectRowNo; i < this.c0FlexGridExtend.Rows.Count; i++)
            {
                this.c0FlexGridExtend.Rows[i]["Num"] = i;
            }
            // After removing the last row the index points past the end. For example, with rows
            // 0–3, deleting row 3 leaves a count of 3, so row 2 is selected; deleting the only
            // data row falls back to the header.
            if(selectRowNo == this.c0FlexGridExtend.Rows.Count)
            {
                selectRowNo--;
            }

            this.c0FlexGridExtend.Row = selectRowNo;
            this.c0FlexGridExtend.Select(selectRowNo, 0);
        }
        private void checkBoxQuantityPrecision_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonEnable();
        }

        #region 主要方法
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            checkBoxQuantityPrecision.Checked = m_project.ProjectPrecision.IsQuantityPrecisionEnable;
            this.c0FlexGridExtend.BeginUpdate();
            // Drops all data rows while keeping the header row.
            this.c0FlexGridExtend.Rows.Count = 1;
            foreach (KeyValuePair<string, QuantityPrecisionEntity> item in m_project.ProjectPrecision.PrecisionList)
            {
                Row newRow = this.c0FlexGridExtend.Rows.Insert(this.c0FlexGridExtend.Rows.Count);
                newRow["Num"] = this.c0FlexGridExtend.Rows.Count - 1;
                newRow["UnitName"] = item.Value.UnitName;
                newRow["AmountPrecision"] = item.Value.AmountPrecision;
                newRow["UllagePrecision"] = item.Value.UllagePrecision;
            }

            c0FlexGridExtend.EndUpdate();
            // Selects the first data row when one exists; otherwise the selection stays on the
            // header.
            if(this.c0FlexGridExtend.Rows.Count >= 2)
            {
                this.c0FlexGridExtend.Row = 1;
            }
            else
            {
                this.c0FlexGridExtend.Row = 0;
            }
            
        }
        /// <summary>
        /// 校验数据
        /// </summary>
        /// <returns></returns>
        private bool CheckData()
        {
            List<string> unitNameList = new List<string>();
            for (int i = 1; i < this.c0FlexGridExtend.Rows.Count; i++)
            {
                // Names are trimmed, so "m" and "m " count as duplicates, matching the trimmed
                // keys OK stores.
                string unitName = this.c0FlexGridExtend.Rows[i]["UnitName"].ToString().Trim();
                if (unitNameList.Contains(unitName))
                {
                    return false;
                }
                unitNameList.Add(unitName);
            }
            return true;
        }
        /// <summary>
        /// 控制按钮显示
        /// </summary>
        private void SetButtonEnable()
        {
            // Unchecking locks the grid and buttons but leaves the rows in place, and OK still
            // saves them with the flag off.
            if(this.checkBoxQuantityPrecision.Checked)
            {
                c1ButtonAddSibling.Enabled = c1ButtonDelete.Enabled = true;
                this.c0FlexGridExtend.AllowEditing = true;
            }
            else
            {
                c1ButtonAddSibling.Enabled = c1ButtonDelete.Enabled = false;
                this.c0FlexGridExtend.AllowEditing = false;
            }
        }
        #endregion
    }
}
