/*
 * Holds one name/value description pair and stores it as two attributes of an XML node. Reading
 * Rate may rewrite the stored value, and SaveXmlStorage writes m_value directly. So whatever was
 * saved depends on whether Rate was read first.
 */
using System;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.CommonModel;
using Model.ResourceModel;
namespace Model.ProjectModel
{
    public class MakeDescriptionEntity : XmlStorageBase
    {
        #region 数据表

        private string m_name = string.Empty;
        private string m_value = string.Empty;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Rate
        {
            get
            {
                // For the creation-time name, or any name containing the date word, a value that
                // parses as a date is replaced in the field by its yyyy-MM-dd form. A value that
                // does not parse but is longer than ten characters is cut to its first ten. Blank
                // values are returned untouched.
                if ((Name.Equals("创建时间") || Name.Contains("日期"))&&!StringExtend.IsBlank(m_value))
                {
                    DateTime date;
                    bool success = DateTime.TryParse(m_value, out date);
                    if (success)
                    {
                        m_value = date.ToString("yyyy-MM-dd");
                    }
                    else if (m_value.Length > 10)
                    {
                        m_value = m_value.Substring(0,10);
                    }
                }
                return m_value;
            }
            set { m_value = value; }
        } 
        #endregion 数据表

        public MakeDescriptionEntity()
        {

        }
        public MakeDescriptionEntity(string name,string value)
        {
            Name = name;
            Rate = value;
        }

        #region 自定义扩展方法

        /// <summary>
        /// Reads straight into the fields and skips the Rate getter, so date values stay exactly as
        /// stored until Rate is first read.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            m_name = node.GetAttribute("名称");
            m_value = node.GetAttribute("值");
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.SetAttribute("名称", m_name);
            node.SetAttribute("值", m_value);
         
            return true;
        } 

        #endregion 自定义扩展方法
    }
}
