/*
 * Lets the user tick, for each catalog row of a project's build and install quantity tables, which
 * cost components count toward either the fee base or the rate base. The constructor binds one
 * extended grid per tab to the project's two tables and attaches shared edit and row-fill
 * handlers. Load then hides the other mode's columns and populates the grids. Ticking a cell
 * copies the value to all descendant rows and may change ancestor rows. OK writes the current
 * mode's three flags from every row back onto its CatalogEntity and sets IsSaved, while Cancel
 * closes without writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.FeeTableModel;
using Base.CustomControls;
using C1.Win.C1Command;
using UI.Project.CommonForm;
using Business.CalculateQuantity;
using UI.Project.QuantityEdit;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 分部选择界面
    /// </summary>
    public class FormSubseChoosen : BaseC1From
    {
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// AfterEdit reads the Text of this control's selected tab to decide which of the two grids
        /// was edited.
        /// </summary>
        private C1DockingTab c1DockingTabType;
        private C1DockingTabPage c1DockingTabPageBuild;
        private C1DockingTabPage c1DockingTabPageInstall;
        private C1ButtonExtendCancel c1ButtonCancel;
        private C1ButtonExtendOK c1ButtonOK;
        /// <summary>
        /// Stays null, because InitializeComponent never assigns it, so Dispose skips disposing it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Supplies BuildQuantityTable and InstallQuantityTable as the row sources of the two
        /// grids.
        /// </summary>
        private ProjectEntity m_project;//当前项目  
        /// <summary>
        /// Fixed at construction; it picks which three flag columns Load leaves visible and which
        /// three entity flags SaveData writes.
        /// </summary>
        private bool m_isPlanFee;//是否是计费额计算，false为费率计算 
        /// <summary>
        /// Only the OK handler sets this to true.
        /// </summary>
        private bool m_isSaved = false;//是否保存过
        #region 实例对象

        /// <summary>
        /// Grid shown on the build tab; the install grid below is built the same way with its own
        /// column list.
        /// </summary>
        public C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridExtendBuild = null;//数据列表
        public C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridExtendInstall = null;//数据列表
        #endregion

        #region 属性事件
        /// <summary>
        /// 返回外面
        /// </summary>
        public bool IsSaved
        {
            // Stays false if the dialog is cancelled or closed any other way than through OK.
            get { return m_isSaved; }
        }
        #endregion

        #region 构造方法
        /// <summary>
        /// InitializeComponent must run first, because the tab pages used as grid parents are
        /// created there.
        /// </summary>
        public FormSubseChoosen(ProjectEntity projectEntity,bool isPlanFee)
        {
            InitializeComponent();
            m_project = projectEntity;
            m_isPlanFee = isPlanFee;
            //建筑
            m_c1FlexGridExtendBuild = new C1FlexGridExtend<QuantityBaseEntity>(false, false, 1);
            m_c1FlexGridExtendBuild.Parent = c1DockingTabPageBuild;
            m_c1FlexGridExtendBuild.CustomSource = m_project.BuildQuantityTable;
            // InitColumn returns a new list on each call, so the two grids never share
            // DefineColumn objects.
            m_c1FlexGridExtendBuild.ColumnList = InitColumn();
            // Both grids share one AfterEdit handler, which tells them apart by the selected tab
            // rather than by sender.
            m_c1FlexGridExtendBuild.AfterEdit += new RowColEventHandler(c1FlexGridExtend_AfterEdit);
            // This handler fills each grid row from its catalog entity when rows are built.
            m_c1FlexGridExtendBuild.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridExtendCatalog_UpdateDataEvent);
            //安装
            m_c1FlexGridExtendInstall = new C1FlexGridExtend<QuantityBaseEntity>(false, false, 1);
            m_c1FlexGridExtendInstall.Parent = c1DockingTabPageInstall;
            m_c1FlexGridExtendInstall.CustomSource = m_project.InstallQuantityTable;
            m_c1FlexGridExtendInstall.ColumnList = InitColumn();
            m_c1FlexGridExtendInstall.AfterEdit += new RowColEventHandler(c1FlexGridExtend_AfterEdit);           
            m_c1FlexGridExtendInstall.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridExtendCatalog_UpdateDataEvent); 
        }
        #endregion

        /// <summary>
        /// Unhooks the handlers after base handling; any exception is swallowed so teardown
        /// continues.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                RemoveAllEvent();
            }
            catch (Exception)
            {

            }
        }

        //释放资源
        private void RemoveAllEvent()
        {
            // Unsubscribing with a newly created delegate works because delegates for the same
            // method and target compare equal.
            m_c1FlexGridExtendBuild.AfterEdit -= new RowColEventHandler(c1FlexGridExtend_AfterEdit);
            m_c1FlexGridExtendBuild.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridExtendCatalog_UpdateDataEvent);
            m_c1FlexGridExtendInstall.AfterEdit -= new RowColEventHandler(c1FlexGridExtend_AfterEdit);
            m_c1FlexGridExtendInstall.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridExtendCatalog_UpdateDataEvent);
            // Also detaches the button and Load handlers that the designer code attached.
            this.c1ButtonCancel.Click -= new System.EventHandler(this.c1BtnCancel_Click);
            this.c1ButtonOK.Click -= new System.EventHandler(this.c1BtnOk_Click);
            this.Load -= new System.EventHandler(this.FormSubseChoosen_Load);
        }

        /// <summary>
        /// 载入加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSubseChoosen_Load(object sender, EventArgs e)
        {
            // Both grids are initialised and their columns configured before Populate loads rows
            // at the end of this method.
            m_c1FlexGridExtendBuild.InitialControl(true);
            m_c1FlexGridExtendInstall.InitialControl(true);
            //隐藏不需要的列
            if (m_isPlanFee)
            {
                this.Text = "分部列表/设置本体工程计费额";
                m_c1FlexGridExtendBuild.Cols["IsEquipmentCalculateFee"].Visible = false;
                m_c1FlexGridExtendBuild.Cols["IsInstallCalculateRatio"].Visible = false;
                m_c1FlexGridExtendBuild.Cols["IsEquipmentCalculateRatio"].Visible = false;
                m_c1FlexGridExtendBuild.Cols["IsDifferenceCalculateRatio"].Visible = false;

                m_c1FlexGridExtendInstall.Cols["IsInstallCalculateRatio"].Visible = false;
                m_c1FlexGridExtendInstall.Cols["IsEquipmentCalculateRatio"].Visible = false;
                m_c1FlexGridExtendInstall.Cols["IsDifferenceCalculateRatio"].Visible = false;
                //绿色建筑的特别显示   ！！！！！
                if (GlobalVariables.GetFeatures(DefineEnum.Features.LockDesignFee))
                {
                    // When this feature is on, the install equipment-fee column stays visible but
                    // becomes read-only.
                    m_c1FlexGridExtendInstall.Cols["IsEquipmentCalculateFee"].AllowEditing = false;
                }
            }
            else
            {
                // Rate mode hides all Fee columns, and the build grid also hides its
                // equipment-rate column.
                this.Text = "分部分项/设计费费率计费额设置";
                m_c1FlexGridExtendBuild.Cols["IsEquipmentCalculateRatio"].Visible = false;
                m_c1FlexGridExtendBuild.Cols["IsInstallCalculateFee"].Visible = false;
                m_c1FlexGridExtendBuild.Cols["IsEquipmentCalculateFee"].Visible = false;
                m_c1FlexGridExtendBuild.Cols["IsDifferenceCalculateFee"].Visible = false;

                m_c1FlexGridExtendInstall.Cols["IsInstallCalculateFee"].Visible = false;
                m_c1FlexGridExtendInstall.Cols["IsEquipmentCalculateFee"].Visible = false;
                m_c1FlexGridExtendInstall.Cols["IsDifferenceCalculateFee"].Visible = false;
            }

            m_c1FlexGridExtendBuild.Populate(false, true);
            m_c1FlexGridExtendInstall.Populate(false, true);
        }

        /// <summary>
        /// 数据刷新事件
        /// </summary>
        /// <param name="curQty"></param>
        /// <param name="newRow"></param>
        /// <returns></returns>
        private bool m_c1FlexGridExtendCatalog_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            if (curQty == null || newRow == null) return false;
            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG) return false;
            // Any entity whose TypeID is CATALOG must be a CatalogEntity, because the cast result
            // is used without a null check.
            CatalogEntity catalogEntity = curQty as CatalogEntity;
            newRow["Code"] = catalogEntity.Code;
            newRow["Name"] = catalogEntity.Name;
            newRow["IsInstallCalculateFee"] = catalogEntity.IsInstallCalculateFee;
            newRow["IsEquipmentCalculateFee"] = catalogEntity.IsEquipmentCalculateFee;
            newRow["IsDifferenceCalculateFee"] = catalogEntity.IsDifferenceCalculateFee;
            newRow["IsInstallCalculateRatio"] = catalogEntity.IsInstallCalculateRatio;
            newRow["IsEquipmentCalculateRatio"] = catalogEntity.IsEquipmentCalculateRatio;
            newRow["IsDifferenceCalculateRatio"] = catalogEntity.IsDifferenceCalculateRatio;
            return true;
        }

        /// <summary>
        /// 点击确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1BtnOk_Click(object sender, EventArgs e)
        {           
            // Both grids are written, not only the visible tab, so edits made on either tab are
            // kept.
            SaveData(m_c1FlexGridExtendBuild);
            SaveData(m_c1FlexGridExtendInstall);          
            m_isSaved = true;
            // DialogResult is set before Close so the caller sees OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 点击取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 表格编辑后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridExtend_AfterEdit(object sender, RowColEventArgs e)
        {
            Row row;
            if (c1DockingTabType.SelectedTab.Text.Equals("建筑"))
            {
                row = m_c1FlexGridExtendBuild.Rows[e.Row];
                RecursionSetChildValue(row, m_c1FlexGridExtendBuild.Cols[e.Col].Name, StringExtend.ToBool(row[e.Col].ToString()));
                RecursionSetParentValue(row, m_c1FlexGridExtendBuild.Cols[e.Col].Name, StringExtend.ToBool(row[e.Col].ToString()));
            }
            else
            {
                row = m_c1FlexGridExtendInstall.Rows[e.Row];
                RecursionSetChildValue(row, m_c1FlexGridExtendInstall.Cols[e.Col].Name, StringExtend.ToBool(row[e.Col].ToString()));
                RecursionSetParentValue(row, m_c1FlexGridExtendInstall.Cols[e.Col].Name, StringExtend.ToBool(row[e.Col].ToString()));
            }           
        }
        /// <summary>
        /// 初始化列头
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitColumn()
        {
            // Builds eight columns: code, name, then three Fee flags and three Ratio flags with
            // the same captions. Load hides one set, so the user sees only one set of captions.
            // Code and Name are not marked editable.
            List<DefineColumn> list = new List<DefineColumn>();

            DefineColumn defineColumn = null;

            defineColumn = new DefineColumn();
            defineColumn.Caption = "项目编码";
            defineColumn.Name = "Code";
            defineColumn.Width = 70;
            list.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "项目名称";
            defineColumn.Name = "Name";
            defineColumn.Width = 200;
            list.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "工程费";
            // Fee-mode flags start here; the three Ratio columns below are their rate-mode
            // counterparts.
            defineColumn.Name = "IsInstallCalculateFee";
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumn.Width = 50;
            list.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "设备费";
            defineColumn.Name = "IsEquipmentCalculateFee";
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumn.Width = 50;
            list.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "编制年价差";
            defineColumn.Name = "IsDifferenceCalculateFee";
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumn.Width = 80;
            list.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "工程费";
            defineColumn.Name = "IsInstallCalculateRatio";
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumn.Width = 50;
            list.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "设备费";
            defineColumn.Name = "IsEquipmentCalculateRatio";
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumn.Width = 50;
            list.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "编制年价差";
            defineColumn.Name = "IsDifferenceCalculateRatio";
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumn.Width = 80;
            list.Add(defineColumn);

            return list;
        }        

        /// <summary>
        /// Rows whose UserData is not a CatalogEntity are skipped. Only the current mode's three
        /// flags are assigned, and the other three keep their values on the entity. Each cell is
        /// converted through its text with Convert.ToBoolean.
        /// </summary>
        private void SaveData(C1FlexGridExtend<QuantityBaseEntity> flexGrid)
        {            
            CatalogEntity catalogEntity;
            foreach (Row row in flexGrid.Rows)
            {
                catalogEntity = row.UserData as CatalogEntity;
                if (catalogEntity == null) continue;

                if (m_isPlanFee)
                {
                    //设置计费额
                    catalogEntity.IsInstallCalculateFee = Convert.ToBoolean(row["IsInstallCalculateFee"].ToString());
                    // Written only in fee mode; in rate mode this entity flag is left unchanged.
                    catalogEntity.IsEquipmentCalculateFee = Convert.ToBoolean(row["IsEquipmentCalculateFee"].ToString());
                    catalogEntity.IsDifferenceCalculateFee = Convert.ToBoolean(row["IsDifferenceCalculateFee"].ToString());
                }
                else
                {
                    //设置费率计费额
                    catalogEntity.IsInstallCalculateRatio = Convert.ToBoolean(row["IsInstallCalculateRatio"].ToString());
                    // Written only in rate mode; in fee mode this entity flag is left unchanged.
                    catalogEntity.IsEquipmentCalculateRatio = Convert.ToBoolean(row["IsEquipmentCalculateRatio"].ToString());
                    catalogEntity.IsDifferenceCalculateRatio = Convert.ToBoolean(row["IsDifferenceCalculateRatio"].ToString());
                }
            }           
        }

        /// <summary>
        /// 递归设置子级数据
        /// </summary>
        /// <param name="row"></param>
        /// <param name="colName"></param>
        /// <param name="isChecked"></param>
        private void RecursionSetChildValue(Row row, string colName, bool isChecked)
        {
            foreach (Node chilNode in row.Node.Nodes)
            {
                chilNode.Row[colName] = isChecked;

                RecursionSetChildValue(chilNode.Row, colName, isChecked);
            }
        }

        /// <summary>
        /// 递归设置父级数据
        /// </summary>
        /// <param name="row"></param>
        /// <param name="colName"></param>
        /// <param name="isChecked"></param>
        private void RecursionSetParentValue(Row row, string colName, bool isChecked)
        {
            // A top-level row has no parent node, which ends the recursion.
            if (row.Node.Parent != null)
            {
                //如果只选中一个，判断同级子节点是否都选中
                if (isChecked)
                {
                    foreach (Node chilNode in row.Node.Parent.Nodes)
                    {
                        if (StringExtend.ToBool(chilNode.Row[colName].ToString()) != isChecked)
                            return;
                    }
                }
                row.Node.Parent.Row[colName] = isChecked;

                // Repeats the same rule one level up, using the parent row as the changed row.
                RecursionSetParentValue(row.Node.Parent.Row, colName, isChecked);
            }
        }

        #region 自动生成代码

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // With components left null, this only forwards to the base Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSubseChoosen));
			this.panel1 = new System.Windows.Forms.Panel();
			this.c1DockingTabType = new C1.Win.C1Command.C1DockingTab();
			this.c1DockingTabPageBuild = new C1.Win.C1Command.C1DockingTabPage();
			this.c1DockingTabPageInstall = new C1.Win.C1Command.C1DockingTabPage();
			this.c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
			this.c1ButtonOK = new Base.CustomControls.C1ButtonExtendOK();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTabType)).BeginInit();
			this.c1DockingTabType.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.c1DockingTabType);
			this.panel1.Location = new System.Drawing.Point(-2, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(588, 418);
			this.panel1.TabIndex = 0;
			// 
			// c1DockingTabType
			// 
			this.c1DockingTabType.Controls.Add(this.c1DockingTabPageBuild);
			this.c1DockingTabType.Controls.Add(this.c1DockingTabPageInstall);
			this.c1DockingTabType.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1DockingTabType.Location = new System.Drawing.Point(0, 0);
			this.c1DockingTabType.Name = "c1DockingTabType";
			this.c1DockingTabType.Size = new System.Drawing.Size(588, 418);
			this.c1DockingTabType.TabIndex = 2;
			this.c1DockingTabType.TabsSpacing = 5;
			this.c1DockingTabType.TabStyle = C1.Win.C1Command.TabStyleEnum.OutlookNavigator;
			this.c1DockingTabType.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
			this.c1DockingTabType.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
			// 
			// c1DockingTabPageBuild
			// 
			this.c1DockingTabPageBuild.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageBuild.Image")));
			this.c1DockingTabPageBuild.Location = new System.Drawing.Point(1, 25);
			this.c1DockingTabPageBuild.Name = "c1DockingTabPageBuild";
			this.c1DockingTabPageBuild.Size = new System.Drawing.Size(586, 392);
			this.c1DockingTabPageBuild.TabIndex = 0;
			this.c1DockingTabPageBuild.Text = "建筑";
			// 
			// c1DockingTabPageInstall
			// 
			this.c1DockingTabPageInstall.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageInstall.Image")));
			this.c1DockingTabPageInstall.Location = new System.Drawing.Point(1, 25);
			this.c1DockingTabPageInstall.Name = "c1DockingTabPageInstall";
			this.c1DockingTabPageInstall.Size = new System.Drawing.Size(586, 392);
			this.c1DockingTabPageInstall.TabIndex = 1;
			this.c1DockingTabPageInstall.Text = "安装";
			// 
			// c1ButtonCancel
			// 
			this.c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.c1ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCancel.Image")));
			this.c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonCancel.Location = new System.Drawing.Point(476, 433);
			this.c1ButtonCancel.Name = "c1ButtonCancel";
			this.c1ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.c1ButtonCancel.TabIndex = 4;
			this.c1ButtonCancel.Text = "取消";
			this.c1ButtonCancel.UseVisualStyleBackColor = true;
			this.c1ButtonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonCancel.Click += new System.EventHandler(this.c1BtnCancel_Click);
			// 
			// c1ButtonOK
			// 
			this.c1ButtonOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.c1ButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonOK.Image")));
			this.c1ButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonOK.Location = new System.Drawing.Point(393, 433);
			this.c1ButtonOK.Name = "c1ButtonOK";
			this.c1ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.c1ButtonOK.TabIndex = 3;
			this.c1ButtonOK.Text = "确定";
			this.c1ButtonOK.UseVisualStyleBackColor = true;
			this.c1ButtonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonOK.Click += new System.EventHandler(this.c1BtnOk_Click);
			// 
			// FormSubseChoosen
			// 
			this.AcceptButton = this.c1ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.c1ButtonCancel;
			this.ClientSize = new System.Drawing.Size(586, 468);
			this.Controls.Add(this.c1ButtonCancel);
			this.Controls.Add(this.c1ButtonOK);
			this.Controls.Add(this.panel1);
			this.Icon = global::Base.BaseSetting.SystemPath.FormIcon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSubseChoosen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.FormSubseChoosen_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTabType)).EndInit();
			this.c1DockingTabType.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion
    }
}
