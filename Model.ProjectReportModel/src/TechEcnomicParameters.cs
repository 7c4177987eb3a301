/*
 * Maps the field keys of the technical-economic indicators to the names of the text controls that
 * show them, in one dictionary filled by the constructor. The entries are grouped into five
 * regions: site, overhead line, box substation, power cable line, and substation dispatch and
 * communication. The indexer overwrites on a repeated key. PROJECT_ID, the only key set more than
 * once, is assigned in every region and ends up mapped to textProjectIdRobo.
 */
using System.Collections.Generic;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// Holds nothing but the key-to-control dictionary, filled anew for each instance. The field is
    /// public and not readonly, so callers can add or replace entries, or the whole dictionary,
    /// after construction.
    /// </summary>
    public class TechEcnomicParameters
    {
        /// <summary>
        /// 技经指标分类控件名称字典
        /// </summary>
        public Dictionary<string, string> TechEcnomicNameDictionary = new Dictionary<string, string>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public TechEcnomicParameters()
        {
            #region 站址参数
            // This is the first of five PROJECT_ID assignments. Each later one replaces the value,
            // so this mapping and those of the next three regions do not survive construction.
            TechEcnomicNameDictionary["PROJECT_ID"] = "textProjectIdPower";
            // Most entries follow one pattern: the key is an upper-case field name with
            // underscores, and the value is that name in camel case behind a text prefix. For
            // example, CONSTRUCT_CAPACITY maps to textConstructCapacity.
            TechEcnomicNameDictionary["CONSTRUCT_CAPACITY"] = "textConstructCapacity";
            TechEcnomicNameDictionary["PLAN_CAPACITY"] = "textPlanCapacity";
            TechEcnomicNameDictionary["STATION_AREA"] = "textStationArea";
            TechEcnomicNameDictionary["GROUND_ENDURANCE"] = "textGroundEndurance";
            TechEcnomicNameDictionary["EARTHQUAKE_INTENSITY"] = "textEarthquakeIntensity";
            TechEcnomicNameDictionary["GROUNDWATER_LEVEL"] = "textGroundwaterLevel";
            TechEcnomicNameDictionary["LOWEST_TEMPERATURE"] = "textLowestTemperature";
            TechEcnomicNameDictionary["POLLUTION_LEVEL"] = "textPollutionLevel";
            TechEcnomicNameDictionary["BUILDING_AREA"] = "textBuildingArea";
            TechEcnomicNameDictionary["BUILDING_STRUCTURE"] = "textBuildingStructure";
            TechEcnomicNameDictionary["HEATING_MODE"] = "textHeatingMode";
            TechEcnomicNameDictionary["ROAD_AREA"] = "textRoadArea";
            TechEcnomicNameDictionary["TRANSFORMER_SPEC"] = "textTransformerSpec";
            TechEcnomicNameDictionary["TRANSFORMER_QTY_PRICE"] = "textTransformerQtyPrice";
            TechEcnomicNameDictionary["BREAKER_SPEC"] = "textBreakerSpec";
            TechEcnomicNameDictionary["BREAKER_QTY_PRICE"] = "textBreakerQtyPrice";
            TechEcnomicNameDictionary["CONSTRUCT_IN_TENKV"] = "textConstructInTenkv";
            TechEcnomicNameDictionary["PLAN_IN_TENKV"] = "textPlanInTenkv";
            TechEcnomicNameDictionary["CONSTRUCT_OUT_ONEKV"] = "textConstructOutOnekv";
            TechEcnomicNameDictionary["PLAN_OUT_ONEKV"] = "textPlanOutOnekv";
            TechEcnomicNameDictionary["STEEL"] = "textSteel";
            TechEcnomicNameDictionary["TIMBER"] = "textTimber";
            TechEcnomicNameDictionary["CEMENT"] = "textCement";
            TechEcnomicNameDictionary["IRON"] = "textIron";
            // Each region uses its own cost key names, such as AERIAL_, INTEGRATED_SUBS_ and
            // CABLE_INSTALLATION_COST_. Because of this, these two site cost entries are not
            // overwritten by later regions.
            TechEcnomicNameDictionary["SUBSTATION_CONSTRUCTION_COST"] = "textSubstationConstructionCost";
            TechEcnomicNameDictionary["SUBSTATION_INSTALLATION_COST"] = "textSubstationInstallationCost";
            #endregion
            #region 架空线路参数
            // Apart from PROJECT_ID, every key in this region is new. AERIAL_POLLUTION_LEVEL, for
            // example, is separate from the site's POLLUTION_LEVEL, so both controls keep their
            // own mapping.
            TechEcnomicNameDictionary["GALVANIZED_STEEL"] = "textGalvanizedSteel";
            TechEcnomicNameDictionary["POWER_CABLE_ONEKV"] = "textPowerCableOnekv";
            TechEcnomicNameDictionary["CONTROL_CABLE"] = "textControlCable";
            TechEcnomicNameDictionary["EQUIPMENT_COSTS"] = "textEquipmentCosts";
            TechEcnomicNameDictionary["LAND_COMPENSATION"] = "textLandCompensation";
            // This is the second PROJECT_ID assignment, and it replaces textProjectIdPower.
            TechEcnomicNameDictionary["PROJECT_ID"] = "textProjectIdWire";
            TechEcnomicNameDictionary["WIND_VELOCITY"] = "textWindVelocity";
            TechEcnomicNameDictionary["ICING_THICKNESS"] = "textIcingThickness";
            TechEcnomicNameDictionary["AVERAGE_ALTITUDE"] = "textAverageAltitude";
            TechEcnomicNameDictionary["AERIAL_POLLUTION_LEVEL"] = "textAerialPollutionLevel";
            // Line keys come in two parallel sets, one ending in TENKV and one in ONEKV, with the
            // same fourteen stems in the same order. Every lookup must include the suffix, since
            // no unsuffixed LINE_ key exists.
            TechEcnomicNameDictionary["LINE_START_TENKV"] = "textLineStartTenkv";
            TechEcnomicNameDictionary["LINE_END_TENKV"] = "textLineEndTenkv";
            TechEcnomicNameDictionary["LINE_LENGTH_TENKV"] = "textLineLengthTenkv";
            TechEcnomicNameDictionary["LINE_LOOP_TENKV"] = "textLineLoopTenkv";
            TechEcnomicNameDictionary["LINE_PLAINS_TENKV"] = "textLinePlainsTenkv";
            TechEcnomicNameDictionary["LINE_HILLY_TENKV"] = "textLineHillyTenkv";
            TechEcnomicNameDictionary["LINE_RIVERWAY_TENKV"] = "textLineRiverwayTenkv";
            TechEcnomicNameDictionary["LINE_QUAG_TENKV"] = "textLineQuagTenkv";
            TechEcnomicNameDictionary["LINE_UPLAND_TENKV"] = "textLineUplandTenkv";
            TechEcnomicNameDictionary["LINE_MOUNTAINS_TENKV"] = "textLineMountainsTenkv";
            TechEcnomicNameDictionary["LINE_CITY_TENKV"] = "textLineCityTenkv";
            TechEcnomicNameDictionary["LINE_POLES_TENKV"] = "textLinePolesTenkv";
            TechEcnomicNameDictionary["LINE_POLES_LIST_TENKV"] = "textLinePolesListTenkv";
            TechEcnomicNameDictionary["LINE_SPEC_AND_QTY_TENKV"] = "textLineSpecAndQtyTenkv";
            TechEcnomicNameDictionary["LINE_START_ONEKV"] = "textLineStartOnekv";
            TechEcnomicNameDictionary["LINE_END_ONEKV"] = "textLineEndOnekv";
            TechEcnomicNameDictionary["LINE_LENGTH_ONEKV"] = "textLineLengthOnekv";
            TechEcnomicNameDictionary["LINE_LOOP_ONEKV"] = "textLineLoopOnekv";
            TechEcnomicNameDictionary["LINE_PLAINS_ONEKV"] = "textLinePlainsOnekv";
            TechEcnomicNameDictionary["LINE_HILLY_ONEKV"] = "textLineHillyOnekv";
            TechEcnomicNameDictionary["LINE_RIVERWAY_ONEKV"] = "textLineRiverwayOnekv";
            TechEcnomicNameDictionary["LINE_QUAG_ONEKV"] = "textLineQuagOnekv";
            TechEcnomicNameDictionary["LINE_UPLAND_ONEKV"] = "textLineUplandOnekv";
            TechEcnomicNameDictionary["LINE_MOUNTAINS_ONEKV"] = "textLineMountainsOnekv";
            TechEcnomicNameDictionary["LINE_CITY_ONEKV"] = "textLineCityOnekv";
            TechEcnomicNameDictionary["LINE_POLES_ONEKV"] = "textLinePolesOnekv";
            TechEcnomicNameDictionary["LINE_POLES_LIST_ONEKV"] = "textLinePolesListOnekv";
            TechEcnomicNameDictionary["LINE_SPEC_AND_QTY_ONEKV"] = "textLineSpecAndQtyOnekv";
            // The pole keys pair a spec or type entry with a price entry for each item, and each
            // key maps to its own control.
            TechEcnomicNameDictionary["POLE_TRANSFORMER_TYPE"] = "textPoleTransformerType";
            TechEcnomicNameDictionary["POLE_TRANSFORMER_SPEC"] = "textPoleTransformerSpec";
            TechEcnomicNameDictionary["POLE_TRANSFORMER_PRICE"] = "textPoleTransformerPrice";
            TechEcnomicNameDictionary["POLE_SWITCH_SPEC"] = "textPoleSwitchSpec";
            TechEcnomicNameDictionary["POLE_SWITCH_PRICE"] = "textPoleSwitchPrice";
            TechEcnomicNameDictionary["POLE_DISTRIBUTION_SPEC"] = "textPoleDistributionSpec";
            TechEcnomicNameDictionary["POLE_DISTRIBUTION_PRICE"] = "textPoleDistributionPrice";
            // Ammeter keys end in A or B for two groups, and their control names end in a
            // lower-case a or b. For example, AMMETER_PRICEB maps to textAmmeterPriceb.
            TechEcnomicNameDictionary["AMMETER_SPECA"] = "textAmmeterSpeca";
            TechEcnomicNameDictionary["AMMETER_PRICEA"] = "textAmmeterPricea";
            TechEcnomicNameDictionary["AMMETER_SPECB"] = "textAmmeterSpecb";
            TechEcnomicNameDictionary["AMMETER_PRICEB"] = "textAmmeterPriceb";
            TechEcnomicNameDictionary["AERIAL_CONSTRUCTION_COST"] = "textAerialConstructionCost";
            TechEcnomicNameDictionary["AERIAL_INSTALLATION_COST"] = "textAerialInstallationCost";
            #endregion
            #region 箱式变电站参数
            // This is the third PROJECT_ID assignment; the cable region replaces it in turn.
            TechEcnomicNameDictionary["PROJECT_ID"] = "textProjectIdKit";
            // The A group opens with a TYPE key and the B group with a SPEC key. The remaining
            // four keys of each group share stems and differ only in the final letter.
            TechEcnomicNameDictionary["BOX_SUBSTATION_TYPEA"] = "textBoxSubstationTypea";
            TechEcnomicNameDictionary["BOX_SUBSTATION_TENKV_INA"] = "textBoxSubstationTenkvIna";
            TechEcnomicNameDictionary["BOX_SUBSTATION_ONEKV_OUTA"] = "textBoxSubstationOnekvOuta";
            TechEcnomicNameDictionary["BOX_SUBSTATION_QTYA"] = "textBoxSubstationQtya";
            TechEcnomicNameDictionary["BOX_SUBSTATION_PRICEA"] = "textBoxSubstationPricea";
            TechEcnomicNameDictionary["BOX_SUBSTATION_SPECB"] = "textBoxSubstationSpecb";
            TechEcnomicNameDictionary["BOX_SUBSTATION_TENKV_INB"] = "textBoxSubstationTenkvInb";
            TechEcnomicNameDictionary["BOX_SUBSTATION_ONEKV_OUTB"] = "textBoxSubstationOnekvOutb";
            TechEcnomicNameDictionary["BOX_SUBSTATION_QTYB"] = "textBoxSubstationQtyb";
            TechEcnomicNameDictionary["BOX_SUBSTATION_PRICEB"] = "textBoxSubstationPriceb";
            // Switchgear and cable-box keys share five stems: SPEC, IN, OUT, QTY and PRICE.
            TechEcnomicNameDictionary["SWITCHGEAR_SPEC"] = "textSwitchgearSpec";
            TechEcnomicNameDictionary["SWITCHGEAR_IN"] = "textSwitchgearIn";
            TechEcnomicNameDictionary["SWITCHGEAR_OUT"] = "textSwitchgearOut";
            TechEcnomicNameDictionary["SWITCHGEAR_QTY"] = "textSwitchgearQty";
            TechEcnomicNameDictionary["SWITCHGEAR_PRICE"] = "textSwitchgearPrice";
            TechEcnomicNameDictionary["CABLE_BOX_SPEC"] = "textCableBoxSpec";
            TechEcnomicNameDictionary["CABLE_BOX_IN"] = "textCableBoxIn";
            TechEcnomicNameDictionary["CABLE_BOX_OUT"] = "textCableBoxOut";
            TechEcnomicNameDictionary["CABLE_BOX_QTY"] = "textCableBoxQty";
            TechEcnomicNameDictionary["CABLE_BOX_PRICE"] = "textCableBoxPrice";
            TechEcnomicNameDictionary["INTEGRATED_SUBS_CONST_COST"] = "textIntegratedSubsConstCost";
            TechEcnomicNameDictionary["INTEGRATED_SUBS_EQUI_COSTS"] = "textIntegratedSubsEquiCosts";
            TechEcnomicNameDictionary["INTEGRATED_SUBS_INST_COST"] = "textIntegratedSubsInstCost";
            #endregion
            #region 电力电缆线路参数
            TechEcnomicNameDictionary["GROUNDWORK_TYPE"] = "textGroundworkType";
            // This is the fourth PROJECT_ID assignment. It comes after GROUNDWORK_TYPE, but where
            // it sits has no effect on either mapping.
            TechEcnomicNameDictionary["PROJECT_ID"] = "textProjectIdCable";
            TechEcnomicNameDictionary["CABLE_START"] = "textCableStart";
            TechEcnomicNameDictionary["CABLE_END"] = "textCableEnd";
            TechEcnomicNameDictionary["CABLE_LENGTH"] = "textCableLength";
            TechEcnomicNameDictionary["LAY_BY_EMBEDDING"] = "textLayByEmbedding";
            TechEcnomicNameDictionary["LAY_BY_CHANNEL"] = "textLayByChannel";
            TechEcnomicNameDictionary["LAY_BY_TUNNEL"] = "textLayByTunnel";
            TechEcnomicNameDictionary["LAY_BY_PIPE"] = "textLayByPipe";
            TechEcnomicNameDictionary["EMBEDDING_PUSHPIPE"] = "textEmbeddingPushpipe";
            TechEcnomicNameDictionary["EMBEDDING_PULLPIPE"] = "textEmbeddingPullpipe";
            TechEcnomicNameDictionary["EMBEDDING_CONSTRUCTION_COST"] = "textEmbeddingConstructionCost";
            // The CHANNEL_ and TUNNEL_ groups share the same seven stems in the same order, from
            // LENGTH to CONSTRUCTION_COST.
            TechEcnomicNameDictionary["CHANNEL_LENGTH"] = "textChannelLength";
            TechEcnomicNameDictionary["CHANNEL_WIDTH"] = "textChannelWidth";
            TechEcnomicNameDictionary["CHANNEL_HEIGHT"] = "textChannelHeight";
            TechEcnomicNameDictionary["CHANNEL_EARTHWORKS"] = "textChannelEarthworks";
            TechEcnomicNameDictionary["CHANNEL_CONCRETE"] = "textChannelConcrete";
            TechEcnomicNameDictionary["CHANNEL_IRON"] = "textChannelIron";
            TechEcnomicNameDictionary["CHANNEL_CONSTRUCTION_COST"] = "textChannelConstructionCost";
            TechEcnomicNameDictionary["TUNNEL_LENGTH"] = "textTunnelLength";
            TechEcnomicNameDictionary["TUNNEL_WIDTH"] = "textTunnelWidth";
            TechEcnomicNameDictionary["TUNNEL_HEIGHT"] = "textTunnelHeight";
            TechEcnomicNameDictionary["TUNNEL_EARTHWORKS"] = "textTunnelEarthworks";
            TechEcnomicNameDictionary["TUNNEL_CONCRETE"] = "textTunnelConcrete";
            TechEcnomicNameDictionary["TUNNEL_IRON"] = "textTunnelIron";
            TechEcnomicNameDictionary["TUNNEL_CONSTRUCTION_COST"] = "textTunnelConstructionCost";
            TechEcnomicNameDictionary["RACKPIPE_SPEC"] = "textRackpipeSpec";
            TechEcnomicNameDictionary["RACKPIPE_EARTHWORKS"] = "textRackpipeEarthworks";
            TechEcnomicNameDictionary["RACKPIPE_PRICE"] = "textRackpipePrice";
            TechEcnomicNameDictionary["RACKPIPE_CONSTRUCTION_COST"] = "textRackpipeConstructionCost";
            TechEcnomicNameDictionary["CABLEWELL_BEELINE"] = "textCablewellBeeline";
            TechEcnomicNameDictionary["CABLEWELL_CORNER"] = "textCablewellCorner";
            // Two cable-well values break the camel-case pattern: CABLEWELL_TEE_CORNER maps to
            // textCablewellTeecorner, and CABLEWELL_CONSTRUCTION_COST maps to
            // textCablewellConstructioncost. A control name derived from its key by rule would
            // miss both.
            TechEcnomicNameDictionary["CABLEWELL_TEE_CORNER"] = "textCablewellTeecorner";
            TechEcnomicNameDictionary["CABLEWELL_CROSS"] = "textCablewellCross";
            TechEcnomicNameDictionary["CABLEWELL_CONSTRUCTION_COST"] = "textCablewellConstructioncost";
            // The TENKV cable set has head and joint list keys that the ONEKV set lacks. Both sets
            // have spec list, bridge, bearer and installation cost keys.
            TechEcnomicNameDictionary["CABLE_SPEC_LIST_TENKV"] = "textCableSpecListTenkv";
            TechEcnomicNameDictionary["CABLE_HEAD_LIST_TENKV"] = "textCableHeadListTenkv";
            TechEcnomicNameDictionary["CABLE_JOINT_LIST_TENKV"] = "textCableJointListTenkv";
            TechEcnomicNameDictionary["CABLE_BRIDGE_TENKV"] = "textCableBridgeTenkv";
            TechEcnomicNameDictionary["CABLE_BEARER_TENKV"] = "textCableBearerTenkv";
            TechEcnomicNameDictionary["CABLE_INSTALLATION_COST_TENKV"] = "textCableInstallationCostTenkv";
            TechEcnomicNameDictionary["CABLE_SPEC_LIST_ONEKV"] = "textCableSpecListOnekv";
            TechEcnomicNameDictionary["CABLE_BRIDGE_ONEKV"] = "textCableBridgeOnekv";
            TechEcnomicNameDictionary["CABLE_BEARER_ONEKV"] = "textCableBearerOnekv";
            TechEcnomicNameDictionary["CABLE_INSTALLATION_COST_ONEKV"] = "textCableInstallationCostOnekv";
            TechEcnomicNameDictionary["ARRESTER_SPEC"] = "textArresterSpec";
            TechEcnomicNameDictionary["ARRESTER_PRICE"] = "textArresterPrice";
            TechEcnomicNameDictionary["GROUNDING_TYPE"] = "textGroundingType";
            TechEcnomicNameDictionary["GROUNDING_PART_PRICE"] = "textGroundingPartPrice";
            #endregion
            #region 变电站调度及通信系统参数
            // This is the last PROJECT_ID assignment, so after construction PROJECT_ID maps to
            // textProjectIdRobo and the four earlier values are gone.
            TechEcnomicNameDictionary["PROJECT_ID"] = "textProjectIdRobo";
            TechEcnomicNameDictionary["DISPATCHING_MODE"] = "textDispatchingMode";
            TechEcnomicNameDictionary["COMMUNICATE_MODE"] = "textCommunicateMode";
            TechEcnomicNameDictionary["COMMUNICATE_EQUIPMENT_SPEC"] = "textCommunicateEquipmentSpec";
            TechEcnomicNameDictionary["COMMUNICATE_EQUIPMENT_PRICE"] = "textCommunicateEquipmentPrice";
            TechEcnomicNameDictionary["FIBER_CABLE_SPEC"] = "textFiberCableSpec";
            TechEcnomicNameDictionary["FIBER_CABLE_PRICE"] = "textFiberCablePrice";
            // Only the keys set in this constructor exist afterwards. Reading any other key
            // through the indexer throws KeyNotFoundException, while TryGetValue returns false.
            TechEcnomicNameDictionary["METER_READING"] = "textMeterReading";
            #endregion
        }
    }
}
