/*
 * Maps six control names to property names for a settlement form, in the same key-to-property form
 * that ProjectCostAuditParameters uses.
 */
using System.Collections.Generic;

namespace Model.ProjectModel
{
    public class CompletionSettlementParameters
    {
        //存储的时候用Key-->绑定的住的字符串，Value-->窗体局部类的属性名称
        public Dictionary<string, string> SettlementNameDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Each instance builds its own dictionary, so changing one instance's map does not affect
        /// any other.
        /// </summary>
        public CompletionSettlementParameters()
        {
            SettlementNameDictionary["labelProjectCode"] = "ProjectCode";
            SettlementNameDictionary["labelProjectName"] = "ProjectName";

            SettlementNameDictionary["textBoxConstructionUnitInChargePerson"] = "ConstructionUnitInChargePerson";
            SettlementNameDictionary["textBoxConstructionDescription"] = "ConstructionDescription";
            SettlementNameDictionary["textBoxProjectManagerPerson"] = "ProjectManagerPerson";
            SettlementNameDictionary["textBoxDirectorPerson"] = "DirectorPerson";
        }

    }
}
