/*
 * Builds two string lookup tables in the constructor for a technical-economic parameter page.
 * TechEcnomicNameDictionary pairs upper-case field keys with text-box control names across five
 * sections: power/配电站, overhead lines, kit substations, cable lines, and communication/dispatch
 * automation. ProjectIdNameDictionary has five entries, one per section, each pairing a Chinese
 * category label with that section's project-ID control. Both are public instance fields with no
 * static state, so every new instance rebuilds the same tables, and callers may add or replace
 * entries afterwards. No key is assigned twice in either table, so the order of the writes does
 * not change the final contents.
 */
using System.Collections.Generic;

namespace FileConverter
{
    /// <summary>
    /// 保存技术经济的参数
    /// </summary>
    public class TechEcnomicParameters
    {
        /// <summary>
        /// 名称与编号的字典
        /// </summary>
        public Dictionary<string, string> TechEcnomicNameDictionary = new Dictionary<string, string>();
        /// <summary>
        /// 工程类别与项目ID编号的字典: 各类工程都有PROJECT_ID字段, 各自对应本页的项目ID
        /// </summary>
        public Dictionary<string, string> ProjectIdNameDictionary = new Dictionary<string, string>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public TechEcnomicParameters()
        {
            // 电源参数
            TechEcnomicNameDictionary["PROJECT_ID"]= "textProjectIdPower"; // 项目ID
            // The power section's project-ID control, textProjectIdPower, can be reached two ways:
            // by the PROJECT_ID field key above and by the category label here. Both dictionaries
            // use the default comparer, which is ordinal and case-sensitive. A lookup must
            // therefore give the label with the same full-width parentheses, e.g. 配电站（开关站） and not
            // 配电站(开关站).
            ProjectIdNameDictionary["配电站（开关站）"] = "textProjectIdPower";
            // Keys are database field names and values are input-control names. The indexer
            // overwrites rather than throws, so a key repeated in a later section replaces the
            // earlier control; PROJECT_ID, in every section, takes its control from
            // ProjectIdNameDictionary instead.
            TechEcnomicNameDictionary["CONSTRUCT_CAPACITY"]= "textConstructCapacity"; // 建设规模
            // Control names mostly follow "text" plus the key in Pascal case with underscores
            // dropped, e.g. PLAN_CAPACITY gives textPlanCapacity. The pattern has exceptions
            // further down, so each value must still match the real control name.
            TechEcnomicNameDictionary["PLAN_CAPACITY"]= "textPlanCapacity"; // 规划规模
            TechEcnomicNameDictionary["STATION_AREA"]= "textStationArea"; // 占地面积
            TechEcnomicNameDictionary["GROUND_ENDURANCE"]= "textGroundEndurance"; // 地质承载力
            TechEcnomicNameDictionary["EARTHQUAKE_INTENSITY"]= "textEarthquakeIntensity"; // 地震烈度
            TechEcnomicNameDictionary["GROUNDWATER_LEVEL"]= "textGroundwaterLevel"; // 地下水位（潜水形式特征）
            TechEcnomicNameDictionary["LOWEST_TEMPERATURE"]= "textLowestTemperature"; // 冬季最低气温
            TechEcnomicNameDictionary["POLLUTION_LEVEL"]= "textPollutionLevel"; // 污秽等级
            TechEcnomicNameDictionary["BUILDING_AREA"]= "textBuildingArea"; // 建筑物特征面积
            TechEcnomicNameDictionary["BUILDING_STRUCTURE"]= "textBuildingStructure"; // 建筑物结构形式
            TechEcnomicNameDictionary["HEATING_MODE"]= "textHeatingMode"; // 采暖方式
            TechEcnomicNameDictionary["ROAD_AREA"]= "textRoadArea"; // 道路铺面典型面积
            TechEcnomicNameDictionary["TRANSFORMER_SPEC"]= "textTransformerSpec"; // 小计-主变-规格
            // A single key holds what the label calls quantity/price, so one control carries both
            // values rather than two separate entries.
            TechEcnomicNameDictionary["TRANSFORMER_QTY_PRICE"]= "textTransformerQtyPrice"; // 小计-主变-数量/价格
            TechEcnomicNameDictionary["BREAKER_SPEC"]= "textBreakerSpec"; // 小计-三级负荷不停电电源-规格
            TechEcnomicNameDictionary["BREAKER_QTY_PRICE"]= "textBreakerQtyPrice"; // 小计-三级负荷不停电电源-数量
            // These four keys split the capacity fields two ways: construct versus plan, and the
            // 10kV in-lines versus the 0.4kV out-lines named in the labels.
            TechEcnomicNameDictionary["CONSTRUCT_IN_TENKV"]= "textConstructInTenkv"; // 建设规模 - 10kV - 进
            TechEcnomicNameDictionary["PLAN_IN_TENKV"]= "textPlanInTenkv"; // 规划规模 - 10kV - 进
            TechEcnomicNameDictionary["CONSTRUCT_OUT_ONEKV"]= "textConstructOutOnekv"; // 建设规模 - 0.4kV - 出
            TechEcnomicNameDictionary["PLAN_OUT_ONEKV"]= "textPlanOutOnekv"; // 规划规模 - 0.4kV - 出
            // STEEL, TIMBER, CEMENT and IRON are plain material keys. IRON stays distinct from the
            // later CHANNEL_IRON and TUNNEL_IRON keys, so none of them replaces another.
            TechEcnomicNameDictionary["STEEL"]= "textSteel"; // 钢材
            TechEcnomicNameDictionary["TIMBER"]= "textTimber"; // 木材
            TechEcnomicNameDictionary["CEMENT"]= "textCement"; // 水泥
            TechEcnomicNameDictionary["IRON"]= "textIron"; // 铁件
            TechEcnomicNameDictionary["SUBSTATION_CONSTRUCTION_COST"]= "textSubstationConstructionCost"; // 变电站--建筑工程费
            TechEcnomicNameDictionary["SUBSTATION_INSTALLATION_COST"]= "textSubstationInstallationCost"; // 变电站--安装工程费(小计)
            TechEcnomicNameDictionary["GALVANIZED_STEEL"]= "textGalvanizedSteel"; // 镀锌钢材
            TechEcnomicNameDictionary["POWER_CABLE_ONEKV"]= "textPowerCableOnekv"; // 电力电缆
            TechEcnomicNameDictionary["CONTROL_CABLE"]= "textControlCable"; // 控制电缆
            // EQUIPMENT_COSTS here is separate from INTEGRATED_SUBS_EQUI_COSTS in the
            // kit-substation section, although both labels read 设备购置费.
            TechEcnomicNameDictionary["EQUIPMENT_COSTS"]= "textEquipmentCosts"; // 设备购置费
            TechEcnomicNameDictionary["LAND_COMPENSATION"]= "textLandCompensation"; // 小计-土地及青苗赔偿费
            // 架空线路参数
            ProjectIdNameDictionary["架空线路工程"] = "textProjectIdWire"; // 项目ID
            // From here on, no section adds a PROJECT_ID entry, so
            // TechEcnomicNameDictionary["PROJECT_ID"] stays textProjectIdPower whatever category
            // is being edited. The project-ID control for each category is found only through
            // ProjectIdNameDictionary.
            TechEcnomicNameDictionary["WIND_VELOCITY"] = "textWindVelocity"; // 基本风速
            TechEcnomicNameDictionary["ICING_THICKNESS"] = "textIcingThickness"; // 覆冰厚度
            TechEcnomicNameDictionary["AVERAGE_ALTITUDE"] = "textAverageAltitude"; // 平均海拔高度
            // This overhead-line field needs its own key, distinct from POLLUTION_LEVEL, or it
            // would overwrite the power-source mapping.
            TechEcnomicNameDictionary["AERIAL_POLLUTION_LEVEL"] = "textAerialPollutionLevel"; // 架空配电网架设地区污秽等级
            // The 10KV line group has fourteen keys. The 0.4KV group below repeats the same
            // fourteen stems with _ONEKV in place of _TENKV, and the distinct suffix keeps the two
            // voltage levels from overwriting each other.
            TechEcnomicNameDictionary["LINE_START_TENKV"] = "textLineStartTenkv"; // 线路--起始点 10KV
            TechEcnomicNameDictionary["LINE_END_TENKV"] = "textLineEndTenkv"; // 线路--终止点 10KV
            TechEcnomicNameDictionary["LINE_LENGTH_TENKV"] = "textLineLengthTenkv"; // 线路--线路长度 10KV
            TechEcnomicNameDictionary["LINE_LOOP_TENKV"] = "textLineLoopTenkv"; // 线路--线路回数 10KV
            TechEcnomicNameDictionary["LINE_PLAINS_TENKV"] = "textLinePlainsTenkv"; // 线路--线路路径分类线路长度（平原）10KV
            TechEcnomicNameDictionary["LINE_HILLY_TENKV"] = "textLineHillyTenkv"; // 线路--线路路径分类线路长度（丘陵）10KV
            TechEcnomicNameDictionary["LINE_RIVERWAY_TENKV"] = "textLineRiverwayTenkv"; // 线路--线路路径分类线路长度（水网、河网）10KV
            TechEcnomicNameDictionary["LINE_QUAG_TENKV"] = "textLineQuagTenkv"; // 线路--线路路径分类线路长度（泥沼）10KV
            TechEcnomicNameDictionary["LINE_UPLAND_TENKV"] = "textLineUplandTenkv"; // 线路--线路路径分类线路长度（岗地）10KV
            TechEcnomicNameDictionary["LINE_MOUNTAINS_TENKV"] = "textLineMountainsTenkv"; // 线路--线路路径分类线路长度（山地）10KV
            TechEcnomicNameDictionary["LINE_CITY_TENKV"] = "textLineCityTenkv"; // 线路--线路路径分类线路长度（城镇）10KV
            TechEcnomicNameDictionary["LINE_POLES_TENKV"] = "textLinePolesTenkv"; // 线路--线路路径分类杆塔—基数10KV
            // POLES_LIST and SPEC_AND_QTY map table-like labels, a tower list and a main-material
            // spec-and-quantity table, to one control name each.
            TechEcnomicNameDictionary["LINE_POLES_LIST_TENKV"] = "textLinePolesListTenkv"; // 线路--线路路径分类杆塔—表10KV
            TechEcnomicNameDictionary["LINE_SPEC_AND_QTY_TENKV"] = "textLineSpecAndQtyTenkv"; // 线路--主要设备材料表规格型号数量10KV
            // These keys follow the fourteen _TENKV keys above in the same order, which makes a
            // missing counterpart easy to spot when a field is added to one voltage level.
            TechEcnomicNameDictionary["LINE_START_ONEKV"] = "textLineStartOnekv"; // 线路--起始点0.4KV
            TechEcnomicNameDictionary["LINE_END_ONEKV"] = "textLineEndOnekv"; // 线路--终止点0.4KV
            TechEcnomicNameDictionary["LINE_LENGTH_ONEKV"] = "textLineLengthOnekv"; // 线路--线路长度0.4KV
            TechEcnomicNameDictionary["LINE_LOOP_ONEKV"] = "textLineLoopOnekv"; // 线路--线路回数0.4KV
            TechEcnomicNameDictionary["LINE_PLAINS_ONEKV"] = "textLinePlainsOnekv"; // 线路--线路路径分类线路长度（平原）0.4KV
            TechEcnomicNameDictionary["LINE_HILLY_ONEKV"] = "textLineHillyOnekv"; // 线路--线路路径分类线路长度（丘陵）0.4KV
            TechEcnomicNameDictionary["LINE_RIVERWAY_ONEKV"] = "textLineRiverwayOnekv"; // 线路--线路路径分类线路长度（水网、河网）0.4KV
            TechEcnomicNameDictionary["LINE_QUAG_ONEKV"] = "textLineQuagOnekv"; // 线路--线路路径分类线路长度（泥沼）0.4KV
            TechEcnomicNameDictionary["LINE_UPLAND_ONEKV"] = "textLineUplandOnekv"; // 线路--线路路径分类线路长度（岗地）0.4KV
            TechEcnomicNameDictionary["LINE_MOUNTAINS_ONEKV"] = "textLineMountainsOnekv"; // 线路--线路路径分类线路长度（山地）0.4KV
            TechEcnomicNameDictionary["LINE_CITY_ONEKV"] = "textLineCityOnekv"; // 线路--线路路径分类线路长度（城镇）0.4KV
            TechEcnomicNameDictionary["LINE_POLES_ONEKV"] = "textLinePolesOnekv"; // 线路--线路路径分类杆塔—基数0.4KV
            TechEcnomicNameDictionary["LINE_POLES_LIST_ONEKV"] = "textLinePolesListOnekv"; // 线路--线路路径分类杆塔—表0.4KV
            TechEcnomicNameDictionary["LINE_SPEC_AND_QTY_ONEKV"] = "textLineSpecAndQtyOnekv"; // 线路--主要设备材料表规格型号数量0.4KV
            // Each pole-mounted group pairs a spec key with a price key. Only the transformer
            // group also has a TYPE key, so it has three entries against two for the switch and
            // distribution groups.
            TechEcnomicNameDictionary["POLE_TRANSFORMER_TYPE"] = "textPoleTransformerType"; // 小计-柱上变压器-型号
            TechEcnomicNameDictionary["POLE_TRANSFORMER_SPEC"] = "textPoleTransformerSpec"; // 小计-柱上变压器-规格
            TechEcnomicNameDictionary["POLE_TRANSFORMER_PRICE"] = "textPoleTransformerPrice"; // 小计-柱上变压器-安装数量/价格
            TechEcnomicNameDictionary["POLE_SWITCH_SPEC"] = "textPoleSwitchSpec"; // 小计-柱上开关-规格
            TechEcnomicNameDictionary["POLE_SWITCH_PRICE"] = "textPoleSwitchPrice"; // 小计-柱上开关-安装数量/价格
            TechEcnomicNameDictionary["POLE_DISTRIBUTION_SPEC"] = "textPoleDistributionSpec"; // 小计-配电设备-规格
            TechEcnomicNameDictionary["POLE_DISTRIBUTION_PRICE"] = "textPoleDistributionPrice"; // 小计-配电设备-安装数量/价格
            // The trailing A and B on the AMMETER keys match the (一) and (二) slots in the labels.
            // This gives two meter categories, each with a spec entry and a quantity/price entry.
            TechEcnomicNameDictionary["AMMETER_SPECA"] = "textAmmeterSpeca"; // 权属电能表计类别(一)规格型号(一)
            TechEcnomicNameDictionary["AMMETER_PRICEA"] = "textAmmeterPricea"; // 权属电能表计类别(一)数量/价格(一)
            TechEcnomicNameDictionary["AMMETER_SPECB"] = "textAmmeterSpecb"; // 权属电能表计类别(二)规格型号(二)
            TechEcnomicNameDictionary["AMMETER_PRICEB"] = "textAmmeterPriceb"; // 权属电能表计类别(二)数量/价格(二)
            // These two overhead-line cost keys carry the AERIAL_ prefix, as the pollution key
            // does, which keeps them apart from the SUBSTATION_ cost keys in the power section.
            TechEcnomicNameDictionary["AERIAL_CONSTRUCTION_COST"] = "textAerialConstructionCost"; // 架空线路建筑工程费
            TechEcnomicNameDictionary["AERIAL_INSTALLATION_COST"] = "textAerialInstallationCost"; // 架空线路安装工程费
            // 箱式变电站
            ProjectIdNameDictionary["成套式变电站"] = "textProjectIdKit"; // 项目ID
            // The two box-substation slots are not keyed the same way: slot (一) uses
            // BOX_SUBSTATION_TYPEA for the form, while slot (二) uses BOX_SUBSTATION_SPECB. Lookups
            // must use these exact keys rather than build them from a common stem.
            TechEcnomicNameDictionary["BOX_SUBSTATION_TYPEA"] = "textBoxSubstationTypea"; // 箱式变电站型式(一)
            TechEcnomicNameDictionary["BOX_SUBSTATION_TENKV_INA"] = "textBoxSubstationTenkvIna"; // 10KV进线回路数 (一)
            TechEcnomicNameDictionary["BOX_SUBSTATION_ONEKV_OUTA"] = "textBoxSubstationOnekvOuta"; // 0.4KV出线回路数 (一)
            TechEcnomicNameDictionary["BOX_SUBSTATION_QTYA"] = "textBoxSubstationQtya"; // 安装数量/价格(一)
            TechEcnomicNameDictionary["BOX_SUBSTATION_PRICEA"] = "textBoxSubstationPricea"; // 价格(一)
            TechEcnomicNameDictionary["BOX_SUBSTATION_SPECB"] = "textBoxSubstationSpecb"; // 箱式变电站型式(二)
            TechEcnomicNameDictionary["BOX_SUBSTATION_TENKV_INB"] = "textBoxSubstationTenkvInb"; // 10KV进线回路数 (二)
            TechEcnomicNameDictionary["BOX_SUBSTATION_ONEKV_OUTB"] = "textBoxSubstationOnekvOutb"; // 0.4KV出线回路数 (二)
            TechEcnomicNameDictionary["BOX_SUBSTATION_QTYB"] = "textBoxSubstationQtyb"; // 安装数量/价格(二)
            TechEcnomicNameDictionary["BOX_SUBSTATION_PRICEB"] = "textBoxSubstationPriceb"; // 价格(二)
            // SWITCHGEAR_* and CABLE_BOX_* each have the same five fields (form, in, out,
            // quantity, price) under separate prefixes. CABLE_BOX_* also stays distinct from the
            // CABLE_* keys of the cable-line section.
            TechEcnomicNameDictionary["SWITCHGEAR_SPEC"] = "textSwitchgearSpec"; // 开关柜型式
            TechEcnomicNameDictionary["SWITCHGEAR_IN"] = "textSwitchgearIn"; // 开关柜 - 10KV进线回路数
            TechEcnomicNameDictionary["SWITCHGEAR_OUT"] = "textSwitchgearOut"; // 开关柜 - 0.4KV出线回路数
            TechEcnomicNameDictionary["SWITCHGEAR_QTY"] = "textSwitchgearQty"; // 开关柜 - 安装数量
            TechEcnomicNameDictionary["SWITCHGEAR_PRICE"] = "textSwitchgearPrice"; // 开关柜 - 价格
            TechEcnomicNameDictionary["CABLE_BOX_SPEC"] = "textCableBoxSpec"; // 电缆分支箱类型
            TechEcnomicNameDictionary["CABLE_BOX_IN"] = "textCableBoxIn"; // 电缆分支箱 - 10KV进线回路数
            TechEcnomicNameDictionary["CABLE_BOX_OUT"] = "textCableBoxOut"; // 电缆分支箱- 0.4KV出线回路数
            TechEcnomicNameDictionary["CABLE_BOX_QTY"] = "textCableBoxQty"; // 电缆分支箱 - 安装数量
            TechEcnomicNameDictionary["CABLE_BOX_PRICE"] = "textCableBoxPrice"; // 电缆分支箱- 价格
            // The INTEGRATED_SUBS_ keys split the kit-substation cost into three entries:
            // construction-and-installation, equipment, and installation.
            TechEcnomicNameDictionary["INTEGRATED_SUBS_CONST_COST"] = "textIntegratedSubsConstCost"; // 建筑安装工程费
            TechEcnomicNameDictionary["INTEGRATED_SUBS_EQUI_COSTS"] = "textIntegratedSubsEquiCosts"; // 设备购置费
            TechEcnomicNameDictionary["INTEGRATED_SUBS_INST_COST"] = "textIntegratedSubsInstCost"; // 安装工程费
            TechEcnomicNameDictionary["GROUNDWORK_TYPE"] = "textGroundworkType"; // 基础型式
            // 配电电缆线路
            ProjectIdNameDictionary["电缆线路工程"] = "textProjectIdCable"; // 项目ID
            // CABLE_START, CABLE_END and CABLE_LENGTH carry no voltage suffix, unlike the LINE_*
            // keys of the overhead section.
            TechEcnomicNameDictionary["CABLE_START"] = "textCableStart"; // 起始点
            TechEcnomicNameDictionary["CABLE_END"] = "textCableEnd"; // 终止点
            TechEcnomicNameDictionary["CABLE_LENGTH"] = "textCableLength"; // 电缆线路长度
            // The four LAY_BY_ keys cover the laying methods. The EMBEDDING_ keys that follow
            // break the direct-burial part down further and give its construction cost.
            TechEcnomicNameDictionary["LAY_BY_EMBEDDING"] = "textLayByEmbedding"; // 其中直埋
            TechEcnomicNameDictionary["LAY_BY_CHANNEL"] = "textLayByChannel"; // 电缆沟
            TechEcnomicNameDictionary["LAY_BY_TUNNEL"] = "textLayByTunnel"; // 电缆隧道
            TechEcnomicNameDictionary["LAY_BY_PIPE"] = "textLayByPipe"; // 电缆管
            TechEcnomicNameDictionary["EMBEDDING_PUSHPIPE"] = "textEmbeddingPushpipe"; // 直埋其中顶管
            TechEcnomicNameDictionary["EMBEDDING_PULLPIPE"] = "textEmbeddingPullpipe"; // 直埋其中拉管
            TechEcnomicNameDictionary["EMBEDDING_CONSTRUCTION_COST"] = "textEmbeddingConstructionCost"; // 直埋—建筑工程费
            // CHANNEL_* and TUNNEL_* share the same labels but are separate keys, so both sets
            // survive.
            TechEcnomicNameDictionary["CHANNEL_LENGTH"] = "textChannelLength"; // 沟长
            TechEcnomicNameDictionary["CHANNEL_WIDTH"] = "textChannelWidth"; // 沟宽
            TechEcnomicNameDictionary["CHANNEL_HEIGHT"] = "textChannelHeight"; // 沟高
            TechEcnomicNameDictionary["CHANNEL_EARTHWORKS"] = "textChannelEarthworks"; // 回填方
            TechEcnomicNameDictionary["CHANNEL_CONCRETE"] = "textChannelConcrete"; // 混凝土
            TechEcnomicNameDictionary["CHANNEL_IRON"] = "textChannelIron"; // 支架
            TechEcnomicNameDictionary["CHANNEL_CONSTRUCTION_COST"] = "textChannelConstructionCost"; // 电缆沟—建筑工程费
            TechEcnomicNameDictionary["TUNNEL_LENGTH"] = "textTunnelLength"; // 沟长
            TechEcnomicNameDictionary["TUNNEL_WIDTH"] = "textTunnelWidth"; // 沟宽
            TechEcnomicNameDictionary["TUNNEL_HEIGHT"] = "textTunnelHeight"; // 沟高
            TechEcnomicNameDictionary["TUNNEL_EARTHWORKS"] = "textTunnelEarthworks"; // 回填方
            TechEcnomicNameDictionary["TUNNEL_CONCRETE"] = "textTunnelConcrete"; // 混凝土 管
            TechEcnomicNameDictionary["TUNNEL_IRON"] = "textTunnelIron"; // 支架
            TechEcnomicNameDictionary["TUNNEL_CONSTRUCTION_COST"] = "textTunnelConstructionCost"; // 电缆隧道—建筑工程费
            // The RACKPIPE group has four keys and no length, width or height entries, unlike the
            // CHANNEL_ and TUNNEL_ groups above.
            TechEcnomicNameDictionary["RACKPIPE_SPEC"] = "textRackpipeSpec"; // 排管型号
            TechEcnomicNameDictionary["RACKPIPE_EARTHWORKS"] = "textRackpipeEarthworks"; // 回填方（小计）
            TechEcnomicNameDictionary["RACKPIPE_PRICE"] = "textRackpipePrice"; // 管土方量（小计）价格
            TechEcnomicNameDictionary["RACKPIPE_CONSTRUCTION_COST"] = "textRackpipeConstructionCost"; // 电缆排管—建筑工程费
            // Each of the four cable-well kinds is a separate key, followed by one
            // construction-cost key for the whole group.
            TechEcnomicNameDictionary["CABLEWELL_BEELINE"] = "textCablewellBeeline"; // 直线井
            TechEcnomicNameDictionary["CABLEWELL_CORNER"] = "textCablewellCorner"; // 转角井
            // TEE_CORNER becomes Teecorner in the control name, not TeeCorner. This departs from
            // the usual Pascal-case pattern, so the value must be kept exactly as the control is
            // named.
            TechEcnomicNameDictionary["CABLEWELL_TEE_CORNER"] = "textCablewellTeecorner"; // 三通转角井
            TechEcnomicNameDictionary["CABLEWELL_CROSS"] = "textCablewellCross"; // 四通转角井
            // The control name uses "Constructioncost" in lower case, unlike the other
            // *_CONSTRUCTION_COST entries. It must match the control exactly.
            TechEcnomicNameDictionary["CABLEWELL_CONSTRUCTION_COST"] = "textCablewellConstructioncost"; // 电缆井-建筑工程费
            // The 10KV cable group has six keys. The 0.4KV group below has four, with no
            // terminal-head or joint-list entries.
            TechEcnomicNameDictionary["CABLE_SPEC_LIST_TENKV"] = "textCableSpecListTenkv"; // 选型表10KV
            TechEcnomicNameDictionary["CABLE_HEAD_LIST_TENKV"] = "textCableHeadListTenkv"; // 电缆终端头表规格型号数量单价10KV
            TechEcnomicNameDictionary["CABLE_JOINT_LIST_TENKV"] = "textCableJointListTenkv"; // 电缆中间接头表规格型号数量单价10KV
            TechEcnomicNameDictionary["CABLE_BRIDGE_TENKV"] = "textCableBridgeTenkv"; // 电缆桥架 - kg
            TechEcnomicNameDictionary["CABLE_BEARER_TENKV"] = "textCableBearerTenkv"; // 电缆支架 - km
            TechEcnomicNameDictionary["CABLE_INSTALLATION_COST_TENKV"] = "textCableInstallationCostTenkv"; // 电力电缆—安装工程费10KV
            TechEcnomicNameDictionary["CABLE_SPEC_LIST_ONEKV"] = "textCableSpecListOnekv"; // 选型表0.4KV
            TechEcnomicNameDictionary["CABLE_BRIDGE_ONEKV"] = "textCableBridgeOnekv"; // 电缆桥架 - kg
            TechEcnomicNameDictionary["CABLE_BEARER_ONEKV"] = "textCableBearerOnekv"; // 电缆支架 - km
            TechEcnomicNameDictionary["CABLE_INSTALLATION_COST_ONEKV"] = "textCableInstallationCostOnekv"; // 电力电缆—安装工程费0.4KV
            // The arrester and grounding-box keys close the cable section, each a spec or type key
            // paired with a price key.
            TechEcnomicNameDictionary["ARRESTER_SPEC"] = "textArresterSpec"; // 避雷器规格
            TechEcnomicNameDictionary["ARRESTER_PRICE"] = "textArresterPrice"; // 避雷器单价
            TechEcnomicNameDictionary["GROUNDING_TYPE"] = "textGroundingType"; // 接地箱型式
            TechEcnomicNameDictionary["GROUNDING_PART_PRICE"] = "textGroundingPartPrice"; // 部价
            // 变电站远动系统参数
            ProjectIdNameDictionary["通信及调度自动化"] = "textProjectIdRobo"; // 项目ID
            // Communication and dispatch automation is the last section. Its project-ID control is
            // registered only in ProjectIdNameDictionary, under the category label just above.
            TechEcnomicNameDictionary["DISPATCHING_MODE"] = "textDispatchingMode"; // 调度方式
            TechEcnomicNameDictionary["COMMUNICATE_MODE"] = "textCommunicateMode"; // 调度通信方式
            TechEcnomicNameDictionary["COMMUNICATE_EQUIPMENT_SPEC"] = "textCommunicateEquipmentSpec"; // 配套通信设备规格及主要指标 
            TechEcnomicNameDictionary["COMMUNICATE_EQUIPMENT_PRICE"] = "textCommunicateEquipmentPrice"; // 投资估算
            // COMMUNICATE_EQUIPMENT_PRICE and FIBER_CABLE_PRICE share the 投资估算 label but are
            // separate keys, so each keeps its own control.
            TechEcnomicNameDictionary["FIBER_CABLE_SPEC"] = "textFiberCableSpec"; // 光缆规格及主要指标
            TechEcnomicNameDictionary["FIBER_CABLE_PRICE"] = "textFiberCablePrice"; // 投资估算
            // METER_READING is the last entry. The constructor ends here with every key set once
            // and no validation of the names.
            TechEcnomicNameDictionary["METER_READING"] = "textMeterReading"; // 计量遥抄数据传输
        }

    }

}
