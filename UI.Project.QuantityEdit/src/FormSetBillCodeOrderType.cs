/*
 * A dialog for choosing how bill sequence codes are filled for a project. On load, the project's
 * current CodeFillType is shown as one of three radio buttons. OK writes the chosen value back to
 * the same project object, marks it edited, shows a confirmation message and closes with
 * DialogResult.OK. Cancel closes without touching the project.
 */
using System;
using System.Windows.Forms;
using Base.BaseData;
using Base.CustomControls;
using Model.ProjectModel;
using Base.BaseSetting;

namespace UI.Project.QuantityEdit
{
    public partial class FormSetBillCodeOrderType : BaseC1From
    {
        private ProjectEntity m_project = null;

        public FormSetBillCodeOrderType(ProjectEntity projectEntity)
        {
            InitializeComponent();
            m_project = projectEntity;
        }

        private void FormSetBillCodeOrderType_Load(object sender, EventArgs e)
        {
            // Each button matches one enum value, so if CodeFillType holds any other value, no
            // button starts checked.
            radioButtonQuantityEdit.Checked = m_project.CodeFillType == DefineEnum.BillCodeFillType.QuantityEdit ? true : false;
            radioButtonCombin.Checked = m_project.CodeFillType == DefineEnum.BillCodeFillType.Combination ? true : false;
            radioButtonNotReFreshBillCode.Checked = m_project.CodeFillType == DefineEnum.BillCodeFillType.UnFill ? true : false;
        }

        private void c1ButtonOK_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so the caller of ShowDialog sees OK.
            this.DialogResult = DialogResult.OK;
            if (radioButtonQuantityEdit.Checked)
            {
                m_project.CodeFillType = DefineEnum.BillCodeFillType.QuantityEdit;
            }
            else if (radioButtonCombin.Checked)
            {
                m_project.CodeFillType = DefineEnum.BillCodeFillType.Combination;
            }
            else 
            {
                // The fallback also covers the case where no button is checked, which stores
                // UnFill.
                m_project.CodeFillType = DefineEnum.BillCodeFillType.UnFill;
            }
            // The project is flagged as edited even when the chosen type equals the previous one.
            m_project.IsEdit = true;

            PopMessage.PopupMessage("设置清单顺序码成功");
            this.Close();
        }

        private void c1ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
