/*
 * Keeps the basic information of one project entry in a DataTreeBase tree. The information is a
 * string dictionary keyed by the names in GlobalVariables.BatchProjectColumnNameList and
 * pre-filled with default settings. ProjectName is read lazily from the dictionary and cached.
 * Clone yields a copy that gets its own storage GUID.
 */
using System;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ProjectModel
{
    public class WeaveBasicInfoEntity : DataTreeBase<WeaveBasicInfoEntity>, ICloneable
    {
        private DictionaryExtend<string, string> m_weaveBasicInfoDict;
        public DictionaryExtend<string, string> WeaveBasicInfoDict
        {
            get { return m_weaveBasicInfoDict; }
            set { m_weaveBasicInfoDict = value; }
        }
        private string m_projectName = string.Empty;
        public string ProjectName
        {
            get
            {
                // The dictionary is read only while the cached name is empty. Once a non-empty
                // name is taken, later edits to that key no longer change it, though assigning
                // ProjectName does.
                if (m_projectName == "")
                {
                    if (WeaveBasicInfoDict.ContainsKey("工程名称") == true)
                    { m_projectName = m_weaveBasicInfoDict["工程名称"]; }
                }
                return m_projectName;                
            }
            set
            {
                m_projectName = value;
            }
        }
        private string m_relativePath = string.Empty;
        public string RelativePath
        {
            get { return m_relativePath; }
            set { m_relativePath = value; }
        }

        public DictionaryExtend<string, bool> WeaveBasicInfoEditMarkDict = new DictionaryExtend<string, bool>();

        public bool Check = true;

        public WeaveBasicInfoEntity()
        {
            m_weaveBasicInfoDict = new DictionaryExtend<string, string>();
            // Every listed column starts as an empty string, and the defaults below then overwrite
            // some of them through the indexer.
            foreach (var key in GlobalVariables.BatchProjectColumnNameList)
            { WeaveBasicInfoDict.Add(key, ""); }
            WeaveBasicInfoDict["工程属性"] = "电网工程";
            WeaveBasicInfoDict["电压等级"] = "20kV";
            WeaveBasicInfoDict["工程类别"] = "城区";
            WeaveBasicInfoDict["预算类型"] = "预算";
            WeaveBasicInfoDict["建设性质"] = "新建";
            WeaveBasicInfoDict["电缆.平地"] = "100";
            WeaveBasicInfoDict["架空.平地"] = "100";
        }

        #region ICloneable 成员

        public object Clone()
        {
            // The copy shares both dictionaries with the original. Only StorageGuid is replaced,
            // so the copy is stored as a separate item.
            WeaveBasicInfoEntity c = this.MemberwiseClone() as WeaveBasicInfoEntity;
            c.StorageGuid = GuidExtend.GenGuid();
            return c;
        }

        #endregion
    }
}
