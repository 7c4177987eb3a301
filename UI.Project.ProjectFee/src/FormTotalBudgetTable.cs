/*
 * Shows the total-budget template editor in a dialog. The constructor keeps the template path and
 * a backup path, and the Load handler initialises the formula checker from the template path, then
 * docks a UserControlTotalPriceMain built on the checker's root entity into the upper panel. The
 * bottom buttons hand import, export, restore-default and save over to that control; OK saves back
 * to the same template path after a confirmation prompt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.FeeTableModel;
using UI.Project.ProjectFee.FormulaCheck;

namespace UI.Project.ProjectFee
{
    public partial class FormTotalBudgetTable : BaseC1From
    {
        UserControlTotalPriceMain userControlTotalFee = null;

        /// <summary>
        /// Holds no data until Init runs in the Load handler, so GetTotalFeeRoot is only read after
        /// that call.
        /// </summary>
        TotalFeeFormulaChecker m_formulaChecker = new TotalFeeFormulaChecker();
        string m_filePath = "";
        string m_backupPath = "";
        public FormTotalBudgetTable(string sPath, string backupPath)
        {
            m_filePath = sPath;
            m_backupPath = backupPath;
            InitializeComponent();
            // Button icons are set after InitializeComponent because the buttons do not exist
            // before it.
            cbtExport.Image = SystemPath.ImageList1616.Images["16-16-导出.png"];
            cbtImport.Image = SystemPath.ImageList1616.Images["16-16-导入.png"];
            cbtGetDefault.Image = SystemPath.ImageList1616.Images["16-16-还原.png"];
        }
        private void FormSelectFeeTableMode_Load(object sender, EventArgs e)
        {
            // Init must come before GetTotalFeeRoot so the control is built on the entities read
            // from m_filePath.
            m_formulaChecker.Init(m_filePath);

            userControlTotalFee = new UserControlTotalPriceMain(m_formulaChecker.GetTotalFeeRoot(), m_filePath);
            this.splitContainer1.Panel1.Controls.Add(userControlTotalFee);
            userControlTotalFee.Dock = DockStyle.Fill;
            userControlTotalFee.Visible = true;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes != MessageBoxExtend.Show("确定保存模板吗？", "提示", false))
            {
                return;
            }
            if (userControlTotalFee != null)
            {
                // Saves to the same path the template was loaded from, so the file is overwritten
                // in place.
                userControlTotalFee.SaveImpl(m_filePath);
            }
            this.Close();
        }

        private void cbtImport_Click(object sender, EventArgs e)
        {
            userControlTotalFee.btnImportTemplate_Click(null, null);
        }

        private void cbtExport_Click(object sender, EventArgs e)
        {
            userControlTotalFee.btnExportTemplate_Click(null, null);
        }

        private void cbtGetDefault_Click(object sender, EventArgs e)
        {
            // The backup is reloaded into the control only when a backup path was given and the
            // file exists; otherwise the click does nothing.
            if (m_backupPath.IsNotBlank() && System.IO.File.Exists(m_backupPath))
            {
                userControlTotalFee.ImportTemplateByPath(m_backupPath);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only when the control reports edits; with no edits Cancel
            // closes at once.
            if (userControlTotalFee.CheckIsEdit())
            {
                if (DialogResult.Yes != MessageBoxExtend.Show("模板已修改，确定不保存直接退出吗？", "提示", false))
                {
                    return;
                }
            }
            this.Close();
        }
    }
}
