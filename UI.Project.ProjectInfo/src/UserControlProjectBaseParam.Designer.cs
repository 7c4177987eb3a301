namespace UI.Project.ProjectInfo
{
    partial class UserControlProjectBaseParam
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary>
        /// 四个区：工程信息、价费率、地形比例（架空/电缆）、建设贷款利息，每区一个标题栏和一个两列的内容面板。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelInfoTitle = new System.Windows.Forms.Panel();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.panelRateTitle = new System.Windows.Forms.Panel();
            this.panelRate = new System.Windows.Forms.Panel();
            this.panelTerrianTitle = new System.Windows.Forms.Panel();
            this.panelTerrian = new System.Windows.Forms.Panel();
            this.panelAccrualTitle = new System.Windows.Forms.Panel();
            this.panelAccrual = new System.Windows.Forms.Panel();
            this.textBoxProjectName = new C1.Win.C1Input.C1TextBox();
            this.textBoxProjectCode = new C1.Win.C1Input.C1TextBox();
            this.textBoxAccrualTotalTime = new C1.Win.C1Input.C1TextBox();
            this.textBoxAccrualTotal = new C1.Win.C1Input.C1TextBox();
            this.comboBoxTaxRate = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxBudgetType = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxProjectAttribute = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxVoltageLevel = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxProjectCategory = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxConstructionType = new Base.CustomControls.ComboBoxExtend();
            this.numericEditCurrentUnitNumber = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditSingleCapacity = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditCurrentCapacity = new Base.CustomControls.C1NumericEditExtend();
            this.numericEdit10kVSkyLineLength = new Base.CustomControls.C1NumericEditExtend();
            this.numericEdit1kVSkyLineLength = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditCableLineLength = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditMaterialCustodyRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditMaterialTransportRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditEquipmentTransportMixRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditEquipmentSafekeepingRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditMaterialSafekeepingRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditPlainRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditHillRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditCountryRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditMountainRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditMarshRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditDesertRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditCablePlainRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditCableHillRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditCableCountryRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditCableMountainRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditCableMarshRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditCableDesertRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditAccrualYearRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditAccrualRate = new Base.CustomControls.C1NumericEditExtend();
            this.terrainResult = new System.Windows.Forms.Label();
            this.cableTerrainResult = new System.Windows.Forms.Label();
            this.radioButtonAccrualTypeA = new System.Windows.Forms.RadioButton();
            this.radioButtonAccrualTypeB = new System.Windows.Forms.RadioButton();
            this.labelConstructionType = new System.Windows.Forms.Label();
            this.labelCurrentUnitNumber = new System.Windows.Forms.Label();
            this.labelSingleCapacity = new System.Windows.Forms.Label();
            this.labelCurrentCapacity = new System.Windows.Forms.Label();
            this.label10kVSkyLineLength = new System.Windows.Forms.Label();
            this.label1kVSkyLineLength = new System.Windows.Forms.Label();
            this.labelCableLineLength = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // 下拉框的可选项
            // 
            this.comboBoxBudgetType.Items.AddRange(new object[] { "估算", "概算", "预算", "结算" });
            this.comboBoxProjectAttribute.Items.AddRange(new object[] { "电网工程", "用户工程" });
            this.comboBoxVoltageLevel.Items.AddRange(new object[] { "20kV", "10kV", "6kV", "1kV", "0.4kV", "0.22kV及以下" });
            this.comboBoxProjectCategory.Items.AddRange(new object[] { "城区", "郊区", "乡村" });
            this.comboBoxConstructionType.Items.AddRange(new object[] { "新建", "扩建", "改造" });
            this.numericEditPlainRate.ReadOnly = true;
            this.numericEditCablePlainRate.ReadOnly = true;
            // 
            // 工程信息
            // 
            int top = this.AddSection(this.panelInfoTitle, this.panelInfo, "工程信息", 0, 7);
            this.AddField(this.panelInfo, 0, 0, new System.Windows.Forms.Label(), "工程名称：", this.textBoxProjectName, "textBoxProjectName");
            this.AddField(this.panelInfo, 0, 1, new System.Windows.Forms.Label(), "工程编号：", this.textBoxProjectCode, "textBoxProjectCode");
            this.AddField(this.panelInfo, 1, 0, new System.Windows.Forms.Label(), "工程税率(%)：", this.comboBoxTaxRate, "comboBoxTaxRate");
            this.AddField(this.panelInfo, 1, 1, new System.Windows.Forms.Label(), "预算类型：", this.comboBoxBudgetType, "comboBoxBudgetType");
            this.AddField(this.panelInfo, 2, 0, new System.Windows.Forms.Label(), "工程属性：", this.comboBoxProjectAttribute, "comboBoxProjectAttribute");
            this.AddField(this.panelInfo, 2, 1, new System.Windows.Forms.Label(), "电压等级：", this.comboBoxVoltageLevel, "comboBoxVoltageLevel");
            this.AddField(this.panelInfo, 3, 0, new System.Windows.Forms.Label(), "工程类别：", this.comboBoxProjectCategory, "comboBoxProjectCategory");
            this.AddField(this.panelInfo, 3, 1, this.labelConstructionType, "建设性质：", this.comboBoxConstructionType, "comboBoxConstructionType");
            this.AddField(this.panelInfo, 4, 0, this.labelCurrentUnitNumber, "当期台数：", this.numericEditCurrentUnitNumber, "numericEditCurrentUnitNumber");
            this.AddField(this.panelInfo, 4, 1, this.labelSingleCapacity, "单台容量(kVA)：", this.numericEditSingleCapacity, "numericEditSingleCapacity");
            this.AddField(this.panelInfo, 5, 0, this.labelCurrentCapacity, "当期容量(kVA)：", this.numericEditCurrentCapacity, "numericEditCurrentCapacity");
            this.AddField(this.panelInfo, 5, 1, this.label10kVSkyLineLength, "10kV架空线路长度(km)：", this.numericEdit10kVSkyLineLength, "numericEdit10kVSkyLineLength");
            this.AddField(this.panelInfo, 6, 0, this.label1kVSkyLineLength, "0.4kV架空线路长度(km)：", this.numericEdit1kVSkyLineLength, "numericEdit1kVSkyLineLength");
            this.AddField(this.panelInfo, 6, 1, this.labelCableLineLength, "电缆线路长度(km)：", this.numericEditCableLineLength, "numericEditCableLineLength");
            // 
            // 价费率
            // 
            top = this.AddSection(this.panelRateTitle, this.panelRate, "价费率", top, 3);
            this.AddField(this.panelRate, 0, 0, new System.Windows.Forms.Label(), "装材采保费率(%)：", this.numericEditMaterialCustodyRate, "numericEditMaterialCustodyRate");
            this.AddField(this.panelRate, 0, 1, new System.Windows.Forms.Label(), "装材配送费率(%)：", this.numericEditMaterialTransportRate, "numericEditMaterialTransportRate");
            this.AddField(this.panelRate, 1, 0, new System.Windows.Forms.Label(), "设备运杂费率(%)：", this.numericEditEquipmentTransportMixRate, "numericEditEquipmentTransportMixRate");
            this.AddField(this.panelRate, 1, 1, new System.Windows.Forms.Label(), "设备卸车保管费率(%)：", this.numericEditEquipmentSafekeepingRate, "numericEditEquipmentSafekeepingRate");
            this.AddField(this.panelRate, 2, 0, new System.Windows.Forms.Label(), "装材卸车保管费率(%)：", this.numericEditMaterialSafekeepingRate, "numericEditMaterialSafekeepingRate");
            // 
            // 地形比例：左列架空线路，右列电缆线路
            // 
            top = this.AddSection(this.panelTerrianTitle, this.panelTerrian, "地形比例(%)　　左：架空线路　　右：电缆线路", top, 7);
            this.AddField(this.panelTerrian, 0, 0, new System.Windows.Forms.Label(), "平地：", this.numericEditPlainRate, "numericEditPlainRate");
            this.AddField(this.panelTerrian, 0, 1, new System.Windows.Forms.Label(), "平地：", this.numericEditCablePlainRate, "numericEditCablePlainRate");
            this.AddField(this.panelTerrian, 1, 0, new System.Windows.Forms.Label(), "丘陵：", this.numericEditHillRate, "numericEditHillRate");
            this.AddField(this.panelTerrian, 1, 1, new System.Windows.Forms.Label(), "丘陵：", this.numericEditCableHillRate, "numericEditCableHillRate");
            this.AddField(this.panelTerrian, 2, 0, new System.Windows.Forms.Label(), "一般山地：", this.numericEditCountryRate, "numericEditCountryRate");
            this.AddField(this.panelTerrian, 2, 1, new System.Windows.Forms.Label(), "一般山地：", this.numericEditCableCountryRate, "numericEditCableCountryRate");
            this.AddField(this.panelTerrian, 3, 0, new System.Windows.Forms.Label(), "高山：", this.numericEditMountainRate, "numericEditMountainRate");
            this.AddField(this.panelTerrian, 3, 1, new System.Windows.Forms.Label(), "高山：", this.numericEditCableMountainRate, "numericEditCableMountainRate");
            this.AddField(this.panelTerrian, 4, 0, new System.Windows.Forms.Label(), "泥沼：", this.numericEditMarshRate, "numericEditMarshRate");
            this.AddField(this.panelTerrian, 4, 1, new System.Windows.Forms.Label(), "泥沼：", this.numericEditCableMarshRate, "numericEditCableMarshRate");
            this.AddField(this.panelTerrian, 5, 0, new System.Windows.Forms.Label(), "沙漠：", this.numericEditDesertRate, "numericEditDesertRate");
            this.AddField(this.panelTerrian, 5, 1, new System.Windows.Forms.Label(), "沙漠：", this.numericEditCableDesertRate, "numericEditCableDesertRate");
            this.AddField(this.panelTerrian, 6, 0, new System.Windows.Forms.Label(), "地形增加系数：", this.terrainResult, "terrainResult");
            this.AddField(this.panelTerrian, 6, 1, new System.Windows.Forms.Label(), "地形增加系数：", this.cableTerrainResult, "cableTerrainResult");
            // 
            // 建设贷款利息
            // 
            top = this.AddSection(this.panelAccrualTitle, this.panelAccrual, "建设贷款利息", top, 3);
            this.AddField(this.panelAccrual, 0, 0, null, null, this.radioButtonAccrualTypeA, "radioButtonAccrualTypeA");
            this.AddField(this.panelAccrual, 0, 1, null, null, this.radioButtonAccrualTypeB, "radioButtonAccrualTypeB");
            this.radioButtonAccrualTypeA.Text = "按参数计算";
            this.radioButtonAccrualTypeB.Text = "一笔性建贷利息";
            this.AddField(this.panelAccrual, 1, 0, new System.Windows.Forms.Label(), "年利率(%)：", this.numericEditAccrualYearRate, "numericEditAccrualYearRate");
            this.AddField(this.panelAccrual, 1, 1, new System.Windows.Forms.Label(), "贷款比例(%)：", this.numericEditAccrualRate, "numericEditAccrualRate");
            this.AddField(this.panelAccrual, 2, 0, new System.Windows.Forms.Label(), "贷款时间(月)：", this.textBoxAccrualTotalTime, "textBoxAccrualTotalTime");
            this.AddField(this.panelAccrual, 2, 1, new System.Windows.Forms.Label(), "建贷利息(元)：", this.textBoxAccrualTotal, "textBoxAccrualTotal");
            // 
            // 事件
            // 
            this.textBoxProjectName.Leave += new System.EventHandler(this.textBox_Leave);
            this.textBoxProjectCode.Leave += new System.EventHandler(this.textBox_Leave);
            this.textBoxAccrualTotalTime.Leave += new System.EventHandler(this.textBox_Leave);
            this.textBoxAccrualTotal.Leave += new System.EventHandler(this.textBox_Leave);
            this.numericEditMaterialCustodyRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            this.numericEditMaterialTransportRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            this.numericEditEquipmentTransportMixRate.Enter += new System.EventHandler(this.c1NumericEdit_Enter);
            this.numericEditEquipmentTransportMixRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            this.numericEditEquipmentSafekeepingRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            this.numericEditMaterialSafekeepingRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            this.numericEditAccrualYearRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            this.numericEditAccrualRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            this.panelInfoTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoTitle_Paint);
            this.panelRateTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRateTitle_Paint);
            this.panelTerrianTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTerrianTitle_Paint);
            this.panelAccrualTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.panelAccrualTitle_Paint);
            this.panelInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfo_Paint);
            this.panelRate.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRate_Paint);
            this.panelTerrian.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTerrian_Paint);
            this.panelAccrual.Paint += new System.Windows.Forms.PaintEventHandler(this.panelAccrual_Paint);
            // 
            // UserControlProjectBaseParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "UserControlProjectBaseParam";
            this.Size = new System.Drawing.Size(740, top + 10);
            this.Load += new System.EventHandler(this.UserControlProjectBaseParam_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 放置一个区的标题栏和内容面板，返回下一区的起始位置
        /// </summary>
        private int AddSection(System.Windows.Forms.Panel title, System.Windows.Forms.Panel content, string caption, int top, int rows)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.BackColor = System.Drawing.Color.Transparent;
            label.ForeColor = System.Drawing.Color.White;
            label.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            label.Location = new System.Drawing.Point(8, 6);
            label.Text = caption;
            title.Controls.Add(label);
            title.Anchor = content.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            title.Bounds = new System.Drawing.Rectangle(5, top + 5, 720, 24);
            content.Bounds = new System.Drawing.Rectangle(5, top + 29, 720, rows * 28 + 8);
            this.Controls.Add(title);
            this.Controls.Add(content);
            return content.Bottom;
        }

        /// <summary>
        /// 在内容面板的第row行、第col列（0左 1右）放一个说明标签和输入控件
        /// </summary>
        private void AddField(System.Windows.Forms.Panel panel, int row, int col, System.Windows.Forms.Label label, string caption, System.Windows.Forms.Control edit, string name)
        {
            int x = 10 + col * 360, y = 8 + row * 28;
            if (label != null)
            {
                label.AutoSize = false;
                label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                label.Bounds = new System.Drawing.Rectangle(x, y, 150, 21);
                label.Text = caption;
                panel.Controls.Add(label);
            }
            edit.Name = name;
            edit.Bounds = label == null ? new System.Drawing.Rectangle(x + 20, y, 300, 21) : new System.Drawing.Rectangle(x + 155, y, 180, 21);
            panel.Controls.Add(edit);
        }

        #endregion

        private System.Windows.Forms.Panel panelInfoTitle;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Panel panelRateTitle;
        private System.Windows.Forms.Panel panelRate;
        private System.Windows.Forms.Panel panelTerrianTitle;
        private System.Windows.Forms.Panel panelTerrian;
        private System.Windows.Forms.Panel panelAccrualTitle;
        private System.Windows.Forms.Panel panelAccrual;
        private C1.Win.C1Input.C1TextBox textBoxProjectName;
        private C1.Win.C1Input.C1TextBox textBoxProjectCode;
        private C1.Win.C1Input.C1TextBox textBoxAccrualTotalTime;
        private C1.Win.C1Input.C1TextBox textBoxAccrualTotal;
        private Base.CustomControls.ComboBoxExtend comboBoxTaxRate;
        private Base.CustomControls.ComboBoxExtend comboBoxBudgetType;
        private Base.CustomControls.ComboBoxExtend comboBoxProjectAttribute;
        private Base.CustomControls.ComboBoxExtend comboBoxVoltageLevel;
        private Base.CustomControls.ComboBoxExtend comboBoxProjectCategory;
        private Base.CustomControls.ComboBoxExtend comboBoxConstructionType;
        private Base.CustomControls.C1NumericEditExtend numericEditCurrentUnitNumber;
        private Base.CustomControls.C1NumericEditExtend numericEditSingleCapacity;
        private Base.CustomControls.C1NumericEditExtend numericEditCurrentCapacity;
        private Base.CustomControls.C1NumericEditExtend numericEdit10kVSkyLineLength;
        private Base.CustomControls.C1NumericEditExtend numericEdit1kVSkyLineLength;
        private Base.CustomControls.C1NumericEditExtend numericEditCableLineLength;
        private Base.CustomControls.C1NumericEditExtend numericEditMaterialCustodyRate;
        private Base.CustomControls.C1NumericEditExtend numericEditMaterialTransportRate;
        private Base.CustomControls.C1NumericEditExtend numericEditEquipmentTransportMixRate;
        private Base.CustomControls.C1NumericEditExtend numericEditEquipmentSafekeepingRate;
        private Base.CustomControls.C1NumericEditExtend numericEditMaterialSafekeepingRate;
        private Base.CustomControls.C1NumericEditExtend numericEditPlainRate;
        private Base.CustomControls.C1NumericEditExtend numericEditHillRate;
        private Base.CustomControls.C1NumericEditExtend numericEditCountryRate;
        private Base.CustomControls.C1NumericEditExtend numericEditMountainRate;
        private Base.CustomControls.C1NumericEditExtend numericEditMarshRate;
        private Base.CustomControls.C1NumericEditExtend numericEditDesertRate;
        private Base.CustomControls.C1NumericEditExtend numericEditCablePlainRate;
        private Base.CustomControls.C1NumericEditExtend numericEditCableHillRate;
        private Base.CustomControls.C1NumericEditExtend numericEditCableCountryRate;
        private Base.CustomControls.C1NumericEditExtend numericEditCableMountainRate;
        private Base.CustomControls.C1NumericEditExtend numericEditCableMarshRate;
        private Base.CustomControls.C1NumericEditExtend numericEditCableDesertRate;
        private Base.CustomControls.C1NumericEditExtend numericEditAccrualYearRate;
        private Base.CustomControls.C1NumericEditExtend numericEditAccrualRate;
        private System.Windows.Forms.Label terrainResult;
        private System.Windows.Forms.Label cableTerrainResult;
        private System.Windows.Forms.RadioButton radioButtonAccrualTypeA;
        private System.Windows.Forms.RadioButton radioButtonAccrualTypeB;
        private System.Windows.Forms.Label labelConstructionType;
        private System.Windows.Forms.Label labelCurrentUnitNumber;
        private System.Windows.Forms.Label labelSingleCapacity;
        private System.Windows.Forms.Label labelCurrentCapacity;
        private System.Windows.Forms.Label label10kVSkyLineLength;
        private System.Windows.Forms.Label label1kVSkyLineLength;
        private System.Windows.Forms.Label labelCableLineLength;
    }
}
