/*
 * A string-to-string dictionary keyed by a material's GetMaterialRuleValue result, giving an index
 * type name. Lookup by material first checks a fixed transport-type table and only then falls back
 * to the stored entries. When neither matches, it returns an empty string.
 */
using System.Collections.Generic;

namespace Model.ProjectModel
{
    /// <summary>
    /// 指标名称对应关系
    /// </summary>
    public class RuleDictionary : Dictionary<string, string>
    {
        /// <summary>
        /// Because the fixed table is checked first, AddItem entries never override the result for
        /// those transport types.
        /// </summary>
        public string this[MaterialEntity material]
        {
            get
            {
                string sTemp = GetIndexType(material.TransportType);
                if (sTemp != "")
                {
                    return sTemp;
                }
                else
                {
                    string value = material.GetMaterialRuleValue();
                    if (this.ContainsKey(value))
                    {
                        return this[value];
                    }
                    else
                    {
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// The two tower-material labels share one result. Any unlisted text, and also null (which
        /// a string switch sends to default), falls through to the empty result.
        /// </summary>
        public static string GetIndexType(string transportType)
        {
            switch (transportType)
            {
                case "混凝土杆": return "砼杆";
                case "钢管杆": return "钢管杆";
                case "塔材":
                case "钢筋、型钢(成品、半成品)(用于塔材)":
                    return "角钢塔";
                case "钢筋(加工制作)": return "基础钢材";
                default:
                    return "";
            }
        }


        /// <summary>
        /// Inserts the entry, or overwrites an existing one, so adding the same material twice
        /// keeps only the latest index type.
        /// </summary>
        public void AddItem(MaterialEntity material, string indexType)
        {
                string value = material.GetMaterialRuleValue();
                if (this.ContainsKey(value))
                {
                    this[value] = indexType;
                }
                else
                {
                    this.Add(value, indexType);
                }            
        }
        /// <summary>
        /// Removing a material that has no entry does nothing.
        /// </summary>
        public void RemoveItem(MaterialEntity material)
        {
            string value = material.GetMaterialRuleValue();
            if (this.ContainsKey(value))
            {
                this.Remove(value);
            }
        }

        /// <summary>
        /// Builds a new dictionary with the same pairs, so adding to or removing from the copy
        /// leaves the original unchanged.
        /// </summary>
        public RuleDictionary Clone()
        {
            RuleDictionary tempRule = new RuleDictionary();
            foreach (KeyValuePair<string,string> pair in this)
            {
                tempRule.Add(pair.Key , pair.Value);
            }
            return tempRule;
        }


    }
}
