using System.Collections.Generic;
using Model.ProjectModel;
using System.Windows.Forms;

namespace UI.Project.ProjectInfo
{
    partial class UserControlTechEcnomicIndexList
    {
        #region 组件设计器生成的代码

        /// <summary>
        /// 每类工程一页：指标的说明标签和输入框（控件名即指标名），页底一个保存按钮。
        /// </summary>
        private void InitializeComponent()
        {
            this.c1DockingTabTechEcnomic = new C1.Win.C1Command.C1DockingTab();
            this.tablypnlPowerStation = new System.Windows.Forms.TableLayoutPanel();
            this.tablypnlKitSubStation = new System.Windows.Forms.TableLayoutPanel();
            this.tablypnlTrollyWire = new System.Windows.Forms.TableLayoutPanel();
            this.tablypnlCable = new System.Windows.Forms.TableLayoutPanel();
            this.tablypnlCbmmRobo = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            Dictionary<string, TextBox> boxes = new Dictionary<string, TextBox>();
            this.AddTabPage("配电站（开关站）", this.tablypnlPowerStation, "buttonSavePowerStation", boxes, new string[] {
                "textProjectIdPower|项目ID",
                "textConstructCapacity|建设规模",
                "textPlanCapacity|规划规模",
                "textStationArea|占地面积",
                "textGroundEndurance|地质承载力",
                "textEarthquakeIntensity|地震烈度",
                "textGroundwaterLevel|地下水位（潜水形式特征）",
                "textLowestTemperature|冬季最低气温",
                "textPollutionLevel|污秽等级",
                "textBuildingArea|建筑物特征面积",
                "textBuildingStructure|建筑物结构形式",
                "textHeatingMode|采暖方式",
                "textRoadArea|道路铺面典型面积",
                "textTransformerSpec|小计-主变-规格",
                "textTransformerQtyPrice|小计-主变-数量/价格",
                "textBreakerSpec|小计-三级负荷不停电电源-规格",
                "textBreakerQtyPrice|小计-三级负荷不停电电源-数量",
                "textConstructInTenkv|建设规模-10kV-进",
                "textPlanInTenkv|规划规模-10kV-进",
                "textConstructOutOnekv|建设规模-0.4kV-出",
                "textPlanOutOnekv|规划规模-0.4kV-出",
                "textSteel|钢材",
                "textTimber|木材",
                "textCement|水泥",
                "textIron|铁件",
                "textSubstationConstructionCost|变电站-建筑工程费",
                "textSubstationInstallationCost|变电站-安装工程费(小计)",
                "textGalvanizedSteel|镀锌钢材",
                "textPowerCableOnekv|电力电缆",
                "textControlCable|控制电缆",
                "textEquipmentCosts|设备购置费",
                "textLandCompensation|小计-土地及青苗赔偿费" });
            this.AddTabPage("成套式变电站", this.tablypnlKitSubStation, "buttonSaveKitSubstation", boxes, new string[] {
                "textProjectIdKit|项目ID",
                "textBoxSubstationTypea|箱式变电站型式(一)",
                "textBoxSubstationTenkvIna|10KV进线回路数 (一)",
                "textBoxSubstationOnekvOuta|0.4KV出线回路数 (一)",
                "textBoxSubstationQtya|安装数量/价格(一)",
                "textBoxSubstationPricea|价格(一)",
                "textBoxSubstationSpecb|箱式变电站型式(二)",
                "textBoxSubstationTenkvInb|10KV进线回路数 (二)",
                "textBoxSubstationOnekvOutb|0.4KV出线回路数 (二)",
                "textBoxSubstationQtyb|安装数量/价格(二)",
                "textBoxSubstationPriceb|价格(二)",
                "textSwitchgearSpec|开关柜型式",
                "textSwitchgearIn|开关柜-10KV进线回路数",
                "textSwitchgearOut|开关柜-0.4KV出线回路数",
                "textSwitchgearQty|开关柜-安装数量",
                "textSwitchgearPrice|开关柜-价格",
                "textCableBoxSpec|电缆分支箱类型",
                "textCableBoxIn|电缆分支箱-10KV进线回路数",
                "textCableBoxOut|电缆分支箱- 0.4KV出线回路数",
                "textCableBoxQty|电缆分支箱-安装数量",
                "textCableBoxPrice|电缆分支箱- 价格",
                "textIntegratedSubsConstCost|建筑安装工程费",
                "textIntegratedSubsEquiCosts|设备购置费",
                "textIntegratedSubsInstCost|安装工程费",
                "textGroundworkType|基础型式" });
            this.AddTabPage("架空线路工程", this.tablypnlTrollyWire, "buttonSaveTrollyWire", boxes, new string[] {
                "textProjectIdWire|项目ID",
                "textWindVelocity|基本风速",
                "textIcingThickness|覆冰厚度",
                "textAverageAltitude|平均海拔高度",
                "textAerialPollutionLevel|架空配电网架设地区污秽等级",
                "textLineStartTenkv|起始点 10KV",
                "textLineEndTenkv|终止点 10KV",
                "textLineLengthTenkv|线路长度 10KV",
                "textLineLoopTenkv|线路回数 10KV",
                "textLinePlainsTenkv|线路路径分类线路长度（平原）10KV",
                "textLineHillyTenkv|线路路径分类线路长度（丘陵）10KV",
                "textLineRiverwayTenkv|线路路径分类线路长度（水网、河网）10KV",
                "textLineQuagTenkv|线路路径分类线路长度（泥沼）10KV",
                "textLineUplandTenkv|线路路径分类线路长度（岗地）10KV",
                "textLineMountainsTenkv|线路路径分类线路长度（山地）10KV",
                "textLineCityTenkv|线路路径分类线路长度（城镇）10KV",
                "textLinePolesTenkv|线路路径分类杆塔—基数10KV",
                "textLinePolesListTenkv|线路路径分类杆塔—表10KV",
                "textLineSpecAndQtyTenkv|主要设备材料表规格型号数量10KV",
                "textLineStartOnekv|起始点0.4KV",
                "textLineEndOnekv|终止点0.4KV",
                "textLineLengthOnekv|线路长度0.4KV",
                "textLineLoopOnekv|线路回数0.4KV",
                "textLinePlainsOnekv|线路路径分类线路长度（平原）0.4KV",
                "textLineHillyOnekv|线路路径分类线路长度（丘陵）0.4KV",
                "textLineRiverwayOnekv|线路路径分类线路长度（水网、河网）0.4KV",
                "textLineQuagOnekv|线路路径分类线路长度（泥沼）0.4KV",
                "textLineUplandOnekv|线路路径分类线路长度（岗地）0.4KV",
                "textLineMountainsOnekv|线路路径分类线路长度（山地）0.4KV",
                "textLineCityOnekv|线路路径分类线路长度（城镇）0.4KV",
                "textLinePolesOnekv|线路路径分类杆塔—基数0.4KV",
                "textLinePolesListOnekv|线路路径分类杆塔—表0.4KV",
                "textLineSpecAndQtyOnekv|主要设备材料表规格型号数量0.4KV",
                "textPoleTransformerType|小计-柱上变压器-型号",
                "textPoleTransformerSpec|小计-柱上变压器-规格",
                "textPoleTransformerPrice|小计-柱上变压器-安装数量/价格",
                "textPoleSwitchSpec|小计-柱上开关-规格",
                "textPoleSwitchPrice|小计-柱上开关-安装数量/价格",
                "textPoleDistributionSpec|小计-配电设备-规格",
                "textPoleDistributionPrice|小计-配电设备-安装数量/价格",
                "textAmmeterSpeca|权属电能表计类别(一)规格型号(一)",
                "textAmmeterPricea|权属电能表计类别(一)数量/价格(一)",
                "textAmmeterSpecb|权属电能表计类别(二)规格型号(二)",
                "textAmmeterPriceb|权属电能表计类别(二)数量/价格(二)",
                "textAerialConstructionCost|架空线路建筑工程费",
                "textAerialInstallationCost|架空线路安装工程费" });
            this.AddTabPage("电缆线路工程", this.tablypnlCable, "buttonSaveCable", boxes, new string[] {
                "textProjectIdCable|项目ID",
                "textCableStart|起始点",
                "textCableEnd|终止点",
                "textCableLength|电缆线路长度",
                "textLayByEmbedding|其中直埋",
                "textLayByChannel|电缆沟",
                "textLayByTunnel|电缆隧道",
                "textLayByPipe|电缆管",
                "textEmbeddingPushpipe|直埋其中顶管",
                "textEmbeddingPullpipe|直埋其中拉管",
                "textEmbeddingConstructionCost|直埋—建筑工程费",
                "textChannelLength|沟长",
                "textChannelWidth|沟宽",
                "textChannelHeight|沟高",
                "textChannelEarthworks|回填方",
                "textChannelConcrete|混凝土",
                "textChannelIron|支架",
                "textChannelConstructionCost|电缆沟—建筑工程费",
                "textTunnelLength|沟长",
                "textTunnelWidth|沟宽",
                "textTunnelHeight|沟高",
                "textTunnelEarthworks|回填方",
                "textTunnelConcrete|混凝土 管",
                "textTunnelIron|支架",
                "textTunnelConstructionCost|电缆隧道—建筑工程费",
                "textRackpipeSpec|排管型号",
                "textRackpipeEarthworks|回填方（小计）",
                "textRackpipePrice|管土方量（小计）价格",
                "textRackpipeConstructionCost|电缆排管—建筑工程费",
                "textCablewellBeeline|直线井",
                "textCablewellCorner|转角井",
                "textCablewellTeecorner|三通转角井",
                "textCablewellCross|四通转角井",
                "textCablewellConstructioncost|电缆井-建筑工程费",
                "textCableSpecListTenkv|选型表10KV",
                "textCableHeadListTenkv|电缆终端头表规格型号数量单价10KV",
                "textCableJointListTenkv|电缆中间接头表规格型号数量单价10KV",
                "textCableBridgeTenkv|电缆桥架-kg",
                "textCableBearerTenkv|电缆支架-km",
                "textCableInstallationCostTenkv|电力电缆—安装工程费10KV",
                "textCableSpecListOnekv|选型表0.4KV",
                "textCableBridgeOnekv|电缆桥架-kg",
                "textCableBearerOnekv|电缆支架-km",
                "textCableInstallationCostOnekv|电力电缆—安装工程费0.4KV",
                "textArresterSpec|避雷器规格",
                "textArresterPrice|避雷器单价",
                "textGroundingType|接地箱型式",
                "textGroundingPartPrice|部价" });
            this.AddTabPage("通信及调度自动化", this.tablypnlCbmmRobo, "buttonSaveCbmmRobo", boxes, new string[] {
                "textProjectIdRobo|项目ID",
                "textDispatchingMode|调度方式",
                "textCommunicateMode|调度通信方式",
                "textCommunicateEquipmentSpec|配套通信设备规格及主要指标",
                "textCommunicateEquipmentPrice|投资估算",
                "textFiberCableSpec|光缆规格及主要指标",
                "textFiberCablePrice|投资估算",
                "textMeterReading|计量遥抄数据传输" });
            this.textConstructCapacity = boxes["textConstructCapacity"];
            this.textPlanCapacity = boxes["textPlanCapacity"];
            this.textLineLengthTenkv = boxes["textLineLengthTenkv"];
            this.textLineLengthOnekv = boxes["textLineLengthOnekv"];
            this.textCableLength = boxes["textCableLength"];
            this.textLineLoopTenkv = boxes["textLineLoopTenkv"];
            this.textLinePolesListTenkv = boxes["textLinePolesListTenkv"];
            this.textLineSpecAndQtyTenkv = boxes["textLineSpecAndQtyTenkv"];
            this.textLinePolesListOnekv = boxes["textLinePolesListOnekv"];
            this.textLineSpecAndQtyOnekv = boxes["textLineSpecAndQtyOnekv"];
            this.textLineLoopOnekv = boxes["textLineLoopOnekv"];
            this.textCableSpecListTenkv = boxes["textCableSpecListTenkv"];
            this.textCableHeadListTenkv = boxes["textCableHeadListTenkv"];
            this.textCableJointListTenkv = boxes["textCableJointListTenkv"];
            this.textCableSpecListOnekv = boxes["textCableSpecListOnekv"];
            // 
            // c1DockingTabTechEcnomic
            // 
            this.c1DockingTabTechEcnomic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabTechEcnomic.Name = "c1DockingTabTechEcnomic";
            this.c1DockingTabTechEcnomic.TabsSpacing = 5;
            this.c1DockingTabTechEcnomic.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // UserControlTechEcnomicIndexList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1DockingTabTechEcnomic);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "UserControlTechEcnomicIndexList";
            this.Size = new System.Drawing.Size(800, 560);
            this.Load += new System.EventHandler(this.FormTechEcnomicIndexList_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormTechEcnomicIndexList_Paint);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 加一页：两组"说明|输入框"一行，items为"控件名|说明"
        /// </summary>
        private void AddTabPage(string caption, TableLayoutPanel table, string buttonName, Dictionary<string, TextBox> boxes, string[] items)
        {
            C1.Win.C1Command.C1DockingTabPage page = new C1.Win.C1Command.C1DockingTabPage();
            page.Text = caption;
            table.Name = "tablypnl" + buttonName.Substring("buttonSave".Length);
            table.Dock = DockStyle.Fill;
            table.AutoScroll = true;
            table.BackColor = System.Drawing.Color.Transparent;
            table.ColumnCount = 4;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 230F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 230F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            table.RowCount = (items.Length + 1) / 2;
            for (int i = 0; i < items.Length; i++)
            {
                string[] parts = items[i].Split('|');
                Label label = new Label();
                label.Text = parts[1] + "：";
                label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                label.Dock = DockStyle.Fill;
                TextBox box = new TextBox();
                box.Name = parts[0];
                box.Dock = DockStyle.Fill;
                boxes.Add(box.Name, box);
                table.Controls.Add(label, (i % 2) * 2, i / 2);
                table.Controls.Add(box, (i % 2) * 2 + 1, i / 2);
            }
            Button button = new Button();
            button.Name = buttonName;
            button.Text = "保存";
            button.Dock = DockStyle.Bottom;
            button.Click += new System.EventHandler(this.buttonSavePartial_Click);
            page.Controls.Add(table);
            page.Controls.Add(button);
            this.c1DockingTabTechEcnomic.Controls.Add(page);
        }

        #endregion

        private ProjectEntity m_projectEntity;
        /// <summary>
        /// 各页（按页标题）的输入框（按控件名）
        /// </summary>
        private Dictionary<string, Dictionary<string, Control>> m_techEcnomicControls;
        private C1.Win.C1Command.C1DockingTab c1DockingTabTechEcnomic;
        private TableLayoutPanel tablypnlPowerStation;
        private TableLayoutPanel tablypnlKitSubStation;
        private TableLayoutPanel tablypnlTrollyWire;
        private TableLayoutPanel tablypnlCable;
        private TableLayoutPanel tablypnlCbmmRobo;
        private TextBox textConstructCapacity;
        private TextBox textPlanCapacity;
        private TextBox textLineLengthTenkv;
        private TextBox textLineLengthOnekv;
        private TextBox textCableLength;
        private TextBox textLineLoopTenkv;
        private TextBox textLinePolesListTenkv;
        private TextBox textLineSpecAndQtyTenkv;
        private TextBox textLinePolesListOnekv;
        private TextBox textLineSpecAndQtyOnekv;
        private TextBox textLineLoopOnekv;
        private TextBox textCableSpecListTenkv;
        private TextBox textCableHeadListTenkv;
        private TextBox textCableJointListTenkv;
        private TextBox textCableSpecListOnekv;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
