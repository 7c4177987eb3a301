/*
 * A dialog that asks how much of a material to enter and which of its related rations to enter
 * with it. The grid lists the RelationRationEntity children of the material's RelationRation, all
 * checked, with the unit amount editable. OK validates the material amount, writes each checked
 * row's amount back onto its entity and collects those entities in rationList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using UI.ResourceManager;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 录入带关联定额的材料(设备): 输入材料用量, 勾选一同录入的关联定额(可改单位用量).
    /// 确定后 MaterialAmount 为材料用量, rationList 为勾选的关联定额
    /// </summary>
    public class FormRelationRation : BaseC1From
    {
        /// <summary>
        /// Defaults to 1, so confirming without edits gives a MaterialAmount of 1.
        /// </summary>
        private TextBox m_textBoxAmount = new TextBox { Name = "textBoxAmount", Text = "1" };
        private C0FlexGridExtend m_gridRation = DialogLayout.Grid(
            new string[] { "Select|选择|40", "Code|定额编号|90", "Name|定额名称|220", "Unit|单位|50", "Amount|单位用量|80" },
            new Type[] { typeof(bool), null, null, null, typeof(decimal) }, "Select", "Amount");

        /// <summary>
        /// 勾选的关联定额
        /// </summary>
        public List<RelationRationEntity> rationList = new List<RelationRationEntity>();

        /// <summary>
        /// 材料用量
        /// </summary>
        public decimal MaterialAmount { get; private set; }

        /// <param name="resMaterial">资源库材料(副本, 单位用量的修改记在其上)</param>
        /// <param name="ucResource">资源面板</param>
        public FormRelationRation(ResMaterialEntity resMaterial, UserControlResourceManager ucResource)
        {
            DialogLayout.Init(this, "关联定额", 520, 320, buttonOk_Click);
            Panel top = new Panel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.Add(new Label { Text = resMaterial.MaterialCode + " " + resMaterial.MaterialName, AutoSize = true, Location = new System.Drawing.Point(8, 10) });
            top.Controls.Add(new Label { Text = "材料用量：", AutoSize = true, Location = new System.Drawing.Point(300, 10) });
            m_textBoxAmount.SetBounds(370, 6, 140, 21);
            m_textBoxAmount.KeyPress += ControlUntils.InputOnlyNumber;
            top.Controls.Add(m_textBoxAmount);
            this.Controls.Add(m_gridRation);
            this.Controls.Add(top);
            m_gridRation.BringToFront();
            foreach (ResRelationQuantityBaseEntity item in resMaterial.RelationRation.Children)
            {
                RelationRationEntity ration = item as RelationRationEntity;
                // Children of other types get no row and so can never be selected.
                if (ration == null) continue;
                Row row = m_gridRation.Rows.Add();
                row.UserData = ration;
                row["Select"] = true;
                row["Code"] = ration.Code;
                row["Name"] = ration.Name;
                row["Unit"] = ration.Unit;
                row["Amount"] = ration.Amount;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            decimal amount;
            // Zero, negative or unparsable input such as "" or "1.2.3" shows a message and keeps
            // the dialog open, leaving MaterialAmount and rationList as they were.
            if (!decimal.TryParse(m_textBoxAmount.Text.Trim(), out amount) || amount <= 0)
            {
                PopMessage.PopupMessage("请输入大于零的材料用量！");
                return;
            }
            MaterialAmount = amount;
            // The list is cleared before collecting, so it holds only the rows checked now.
            rationList.Clear();
            for (int i = 1; i < m_gridRation.Rows.Count; i++)
            {
                Row row = m_gridRation.Rows[i];
                if (!CommonFunctions.ToBool(row["Select"])) continue;
                RelationRationEntity ration = row.UserData as RelationRationEntity;
                // The edited amount is written onto the entity object itself; edits in unchecked
                // rows are not written anywhere.
                ration.Amount = CommonFunctions.ToDecimal(row["Amount"]);
                rationList.Add(ration);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
