/*
 * Shows a project's VAT adjustment catalog in a read-only grid and lets a checkbox switch the
 * adjustment on or off. The constructor builds the layout and sets the checkbox from the project's
 * saved flag. It then binds the grid to the project's VAT catalog root and supplies the
 * row-filling callback. Whenever the control becomes visible, the checkbox is enabled or disabled
 * according to the project's password authority and settlement state. Toggling the box stores the
 * flag, runs the project's VAT adjustment and a full recalculation, and marks the project edited;
 * the handlers are detached when the window handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.BaseData;
using Model.ProjectModel;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Data.DataAccess;
using Business.Command;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 营业税改增值税的定额系数调整
    /// </summary>
    public class UserControlVatAjust : BaseUserControl
    {
        private Panel panelFlex;
        private CheckBox chkVatAjustEnable;
        private C1HelperButton c1HelperButton;

        private SplitContainer splitContainer1;

        /// <summary>
        /// 当前工程实体
        /// </summary>
        private ProjectEntity m_projectEntity;

        private C1FlexGridExtend<VatCatalogEntity> m_c1FlexGridVat;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkVatAjustEnable = new System.Windows.Forms.CheckBox();
            this.panelFlex = new System.Windows.Forms.Panel();
            this.c1HelperButton = new Base.CustomControls.C1HelperButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkVatAjustEnable
            // 
            this.chkVatAjustEnable.AutoSize = true;
            this.chkVatAjustEnable.Location = new System.Drawing.Point(3, 18);
            this.chkVatAjustEnable.Name = "chkVatAjustEnable";
            this.chkVatAjustEnable.Size = new System.Drawing.Size(216, 16);
            this.chkVatAjustEnable.TabIndex = 0;
            this.chkVatAjustEnable.Text = "启用营业税改增值税的定额系数调整";
            this.chkVatAjustEnable.UseVisualStyleBackColor = true;
            // 
            // panelFlex
            // 
            this.panelFlex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFlex.Location = new System.Drawing.Point(0, 0);
            this.panelFlex.Name = "panelFlex";
            this.panelFlex.Size = new System.Drawing.Size(654, 525);
            this.panelFlex.TabIndex = 5;
            // 
            // c1HelperButton
            // 
            this.c1HelperButton.AutoSize = true;
            this.c1HelperButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1HelperButton.Location = new System.Drawing.Point(225, 20);
            this.c1HelperButton.ModuleName = "VatAjust";
            this.c1HelperButton.Name = "c1HelperButton";
            this.c1HelperButton.Size = new System.Drawing.Size(53, 12);
            this.c1HelperButton.TabIndex = 1;
            this.c1HelperButton.TabStop = true;
            this.c1HelperButton.Text = "使用说明";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.splitContainer1.Panel1.Controls.Add(this.c1HelperButton);
            this.splitContainer1.Panel1.Controls.Add(this.chkVatAjustEnable);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelFlex);
            this.splitContainer1.Size = new System.Drawing.Size(654, 566);
            this.splitContainer1.SplitterDistance = 37;
            this.splitContainer1.TabIndex = 6;
            // 
            // UserControlVatAjust
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UserControlVatAjust";
            this.Size = new System.Drawing.Size(654, 566);
            this.Load += new System.EventHandler(this.UserControlTransportParameterList_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;

        public UserControlVatAjust(ProjectEntity projectEntity)
        {
            InitializeComponent();
            SetDoubleBuffered();
            this.m_projectEntity = projectEntity;
            // Checked is set before the CheckedChanged handler is attached on the next line, so
            // loading the saved state does not run the adjustment and recalculation.
            this.chkVatAjustEnable.Checked = projectEntity.BaseInfo.VatAjust.CalcEnable;
            this.chkVatAjustEnable.CheckedChanged += chkVatAjustEnable_CheckedChanged;

            m_c1FlexGridVat = new C1FlexGridExtend<VatCatalogEntity>(false, true, 1);
            this.m_c1FlexGridVat.Parent = panelFlex;
            this.m_c1FlexGridVat.UpdateDataEvent += m_c1FlexGridVat_UpdateDataEvent;
            // The grid reads its rows from the project's VAT catalog root; each entry is turned
            // into a row by m_c1FlexGridVat_UpdateDataEvent.
            this.m_c1FlexGridVat.CustomSource = projectEntity.BaseInfo.VatAjust.VatCatalogRoot;
            this.m_c1FlexGridVat.ColumnList = InitialColumn();
            this.m_c1FlexGridVat.InitialControl(false);
        }

        /// <summary>
        /// Each column's Name is the key that m_c1FlexGridVat_UpdateDataEvent writes to, so
        /// renaming one here means renaming it there. Every column has Editable set to false, which
        /// leaves the grid display-only.
        /// </summary>
        private List<DefineColumn> InitialColumn()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn defineColumn = null;

            defineColumn = new DefineColumn();
            defineColumn.Caption = "序号";
            defineColumn.Name = "ChapterCode";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 40;
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "定额名称";
            defineColumn.Name = "ChapterName";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 180;
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "材料调整系数";
            defineColumn.Name = "StuffCoeff";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Editable = false;
            defineColumn.Visable = true;
            defineColumn.Width = 100;
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "机械调整系数";
            defineColumn.Name = "MachineCoeff";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Editable = false;
            defineColumn.Visable = true;
            defineColumn.Width = 100;
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "定额范围";
            defineColumn.Name = "RationRange";
            defineColumn.DataType = typeof(string);
            defineColumn.Editable = false;
            defineColumn.Visable = true;
            defineColumn.Width = 300;
            columnList.Add(defineColumn);

            return columnList;
        }

        /// <summary>
        /// Row-filling callback called by the grid for a catalog entry; it returns false when the
        /// entry or the row is null. Every entry gets a code and a name. Only VatCoefficientEntity
        /// entries also fill the material and machine coefficients and the ration range, so the
        /// other entries leave those cells empty.
        /// </summary>
        private bool m_c1FlexGridVat_UpdateDataEvent(VatCatalogEntity curentData, Row newRow)
        {
            if (curentData == null || newRow == null) return false;

            // Column 0 receives the grid's row count minus one at the moment this row is filled.
            newRow[0] = this.m_c1FlexGridVat.Rows.Count - 1;
            newRow["ChapterCode"] = curentData.ChapterCode;
            newRow["ChapterName"] = curentData.ChapterName;

            VatCoefficientEntity currentCoefficientEntity = curentData as VatCoefficientEntity;
            if (currentCoefficientEntity != null)
            {
                newRow["StuffCoeff"] = currentCoefficientEntity.StuffCoeff;
                newRow["MachineCoeff"] = currentCoefficientEntity.MachineCoeff;
                newRow["RationRange"] = GetRationRange(currentCoefficientEntity.Code, currentCoefficientEntity.StartIndex, currentCoefficientEntity.EndIndex, currentCoefficientEntity.ContainCode);
            }

            return true;
        }

        /// <summary>
        /// 获取定额范围
        /// </summary>
        /// <param name="rationPrefix"></param>
        /// <param name="startNo"></param>
        /// <param name="endNo"></param>
        /// <param name="containCode"></param>
        /// <returns></returns>
        private string GetRationRange(string rationPrefix, int startNo, int endNo, string containCode)
        {
            // Example: prefix "A", start 3, end 7 and containCode "10,12" give
            // "A-3～A-7,A-10,A-12"; start and end both 5 give "A-5". When start and end are both 0
            // the range part is skipped.
            string result = "";
            if (startNo != 0 || endNo != 0)
            {
                if (startNo == endNo)
                {
                    result += rationPrefix + "-" + startNo.ToString();
                }
                else
                {
                    result += rationPrefix + "-" + startNo.ToString() + "～" + rationPrefix + "-" + endNo.ToString();
                }
            }
            // A blank containCode adds nothing, so the result can stay empty when the start and
            // end numbers are also zero.
            if (containCode.IsNotBlank())
            {
                // Replacing each comma with a comma plus the prefix puts the prefix in front of
                // every listed code, not only the first.
                string strNmber = rationPrefix + "-" + containCode.Replace(",", "," + rationPrefix + "-");
                // A separating comma is added only when a range was already written.
                result += (result.IsBlank()) ? strNmber : "," + strNmber;
            }
            return result;
        }

        private void UserControlTransportParameterList_Load(object sender, EventArgs e)
        {
            // VisibleChanged re-checks the permissions each time the control is shown or hidden.
            // The direct call that follows applies them on the first load.
            this.VisibleChanged += UserControlTransportParameterList_Enter;
            UserControlTransportParameterList_Enter(null, null);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            //当调整营改增前后工程且基础属性增值税未调整时，控件会触发两次changed，故取消相关调用避免重复计算
            try
            {
                // All three handlers are detached, so a destroyed control no longer reacts to
                // check or visibility changes. Any exception from the removal is ignored.
                chkVatAjustEnable.CheckedChanged -= chkVatAjustEnable_CheckedChanged;
                this.Load -= UserControlTransportParameterList_Load;
                this.VisibleChanged -= UserControlTransportParameterList_Enter;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 进入页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlTransportParameterList_Enter(object sender, EventArgs e)
        {
            if (m_projectEntity == null) return;
            // Only READ_WRITE authority enables the checkbox.
            if (m_projectEntity.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE)
            {
                chkVatAjustEnable.Enabled = false;
            }
            else
            {
                chkVatAjustEnable.Enabled = true;
            }

            // This check runs after the authority check and overrides it: a settlement project
            // that is not a new settlement project stays locked even with READ_WRITE authority.
            if (m_projectEntity.BaseInfo.IsSettlement && !m_projectEntity.BaseInfo.IsNewSettlementProject)
            {
                chkVatAjustEnable.Enabled = false;
            }
        }

        /// <summary>
        /// The steps run in a fixed order. The flag is stored on the project first, then
        /// VatAjustProject applies or removes the adjustment. The project is recalculated next, and
        /// only then is it marked edited. The user is told the operation is finished and pointed to
        /// the usage tip for its scope.
        /// </summary>
        private void chkVatAjustEnable_CheckedChanged(object sender, EventArgs e)
        {
            //锁定该属性勾选状态
            m_projectEntity.BaseInfo.VatAjust.CalcEnable = chkVatAjustEnable.Checked;
            //营改增调整
            m_projectEntity.VatAjustProject(chkVatAjustEnable.Checked);
            m_projectEntity.CalculateProject();
            this.m_projectEntity.IsEdit = true;
            MessageBox.Show("操作已完成，影响范围请查看上方的使用说明。", "系统提示");
            // Opens the help button's tip right after the message box closes, so the user sees the
            // usage notes the message refers to.
            this.c1HelperButton.ShowTip();
        }
    }
}
