/*
 * Holds a fixed table, filled in the constructor, from upper-case field keys to the names of text
 * box controls. It has two groups: three project information fields and eighteen project overview
 * fields. Lookups go through the public ConstructDictionary field, which is the class's only
 * member besides the constructor.
 */
using System.Collections.Generic;

namespace FileConverter
{
    class ConstructScaleDictionary
    {
        /// <summary>
        /// Public and writable, so callers can add or replace entries; keys use the default
        /// comparer and are case-sensitive.
        /// </summary>
        public Dictionary<string, string> ConstructDictionary = new Dictionary<string, string>();
        public ConstructScaleDictionary() 
        {
            #region 工程信息
            // Entries are set through the indexer, so assigning a key twice keeps the last value
            // instead of throwing as Add would.
            ConstructDictionary["COMMENTS"] = "textBoxProjectComment";   //备注
            ConstructDictionary["WORK_CONTENT"] = "textBoxProjectScheme";//工程方案		
            ConstructDictionary["NECESSARY"] = "textBoxProjectFoundation";//必要性
            #endregion 工程信息

            #region 工程概况
            ConstructDictionary["POWER_ROOM"] = "textBoxDistributionRoom";     //配电间
            ConstructDictionary["ELECTRIC_METER"] = "textBoxMeasure";          //计量
            ConstructDictionary["LOW_POWER_SWITCH_BANK"] = "textBoxFeederBreaker";//馈线开关箱
            ConstructDictionary["LOW_POWER_LENGTH"] = "textBoxFeederLength";   //馈线长度
            ConstructDictionary["DAIS"] = "textBoxDeskArea";                   //操作区
            ConstructDictionary["SWITCH_ROOM"] = "textBoxBreakerRoom";         //开关间
            ConstructDictionary["CABLE_DRAW"] = "textBoxCablesChimb";          //电缆攀楼
            ConstructDictionary["POLE_SWITCH"] = "textBoxBreaker";             //杆上开关
            ConstructDictionary["CABLE_BRANCH_BANK"] = "textBoxCablesBox";     //电缆分支箱 
            ConstructDictionary["SWITCH_BANK"] = "textBoxBreakerCupboard";     //开关柜
            ConstructDictionary["TOTAL_LENGTH"] = "textBoxFeederTotal";        //总长度       
            ConstructDictionary["TROLLY_WIRE_LENGTH"] = "textBoxOverheadLineLength";//架空线长度   
            ConstructDictionary["TROLLY_WIRE_SIZE"] = "textBoxOverheadLineSpecification";//架空线规格
            ConstructDictionary["CABLE_LENGTH"] = "textBoxCablesLength";       //电缆长度
            ConstructDictionary["CABLE_SIZE"] = "textBoxCablesSpecification";  //电缆规格
            ConstructDictionary["DISTRIBUTION_TRANSFORMER"] = "textBoxDistribution";//配电变压器
            ConstructDictionary["CAPABILITY"] = "textBoxDistributionCapacity"; //变压器容量
            ConstructDictionary["CHANNEL_CONCRETE"] = "textBoxFeederKvar";     //馈线无功补偿容量
            #endregion 工程概况
        }
    }
}
