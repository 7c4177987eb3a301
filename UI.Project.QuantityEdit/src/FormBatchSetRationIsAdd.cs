/*
 * A dialog that toggles the increase flag for many rations under one catalog at once. The
 * constructor adds one grid row per listed ration and keeps the entity in UserData. The select-all
 * and select-none buttons change only grid cells. On OK, each row whose check differs from its
 * entity becomes a ChangeValueCommand, and all of them reach the command manager as one batch, so
 * entities change only at that point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Business.Command;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using static Base.BaseData.DefineEnum;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 批量调增定额: 列出项目划分下的定额(统计生成的除外)及其“调增”, 改动的调增一次写入(可撤销)
    /// </summary>
    public class FormBatchSetRationIsAdd : BaseC1From
    {
        private CatalogEntity m_catalog = null;
        private CommandManager m_commandManager = null;
        /// <summary>
        /// This field initializer runs before the constructor body, so the grid already exists when
        /// rows are added; only the IsAdd column is editable.
        /// </summary>
        private C0FlexGridExtend m_gridRation = DialogLayout.Grid(
            new string[] { "IsAdd|调增|40", "Catalog|项目划分|120", "Code|定额编号|90", "Name|定额名称|200", "Unit|单位|50", "Amount|工程量|70" },
            new Type[] { typeof(bool), null, null, null, null, typeof(decimal) }, "IsAdd");

        public FormBatchSetRationIsAdd(CatalogEntity catalog, CommandManager manager)
        {
            m_catalog = catalog;
            m_commandManager = manager;
            DialogLayout.Init(this, "批量调增定额", 600, 360, buttonOk_Click);
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.Add(NewButton("全选", true));
            top.Controls.Add(NewButton("全不选", false));
            this.Controls.Add(m_gridRation);
            this.Controls.Add(top);
            // Docking follows z-order. Bringing the grid to front makes it dock last, so it takes
            // the space left by the top and bottom bars.
            m_gridRation.BringToFront();
            foreach (QuantityBaseEntity item in m_catalog.GetChildrenByType(QuantityType.RATION))
            {
                RationEntity ration = item as RationEntity;
                // Only rations whose StatType is UNKNOW_TYPE get a row; the others are never shown
                // or changed here.
                if (ration.StatType != StatisticsType.UNKNOW_TYPE) continue;
                Row row = m_gridRation.Rows.Add();
                row.UserData = ration;
                row["IsAdd"] = ration.IsAdd;
                row["Catalog"] = ration.GetCatalogName();
                row["Code"] = ration.Code;
                row["Name"] = ration.Name;
                row["Unit"] = ration.Unit;
                row["Amount"] = ration.Amount;
            }
        }

        /// <summary>
        /// 把所有行的调增设为 isAdd 的按钮
        /// </summary>
        private C1ButtonExtend NewButton(string text, bool isAdd)
        {
            C1ButtonExtend button = new C1ButtonExtend { Text = text, Width = 75 };
            button.Click += (s, e) =>
            {
                // Row 0 is the header, so i starts at 1; the lambda captures the isAdd passed to
                // this call.
                for (int i = 1; i < m_gridRation.Rows.Count; i++) m_gridRation.Rows[i]["IsAdd"] = isAdd;
            };
            return button;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            List<ICommand> commands = new List<ICommand>();
            for (int i = 1; i < m_gridRation.Rows.Count; i++)
            {
                RationEntity ration = m_gridRation.Rows[i].UserData as RationEntity;
                bool isAdd = CommonFunctions.ToBool(m_gridRation.Rows[i]["IsAdd"]);
                // Unchanged rows add no command, so pressing OK without edits records nothing and
                // leaves IsEdit untouched.
                if (ration.IsAdd == isAdd) continue;
                ChangeValueCommand command = new ChangeValueCommand(new ChangeFormulaOperation(), ration, "IsAdd", ration.IsAdd, isAdd);
                command.RefreshData = ration;
                commands.Add(command);
            }
            if (commands.Count > 0)
            {
                BatchOperationCommand batch = new BatchOperationCommand(commands, true);
                batch.RefreshData = m_catalog;
                m_commandManager.AddCommand(batch);
                m_catalog.Project.IsEdit = true;
            }
            // OK closes the dialog whether or not any commands were added.
            this.DialogResult = DialogResult.OK;
        }
    }
}
