/*
 * Defines CoverEntity, a MakeDescriptionEntity that stores a name and a value in Name and Rate,
 * and TransportListEntity, a list of TransportTypeEntity items with a lookup by name.
 */
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Data.DataAccess;

namespace Model.ProjectModel
{
    #region 费用封面实体类
    public class CoverEntity : MakeDescriptionEntity
    {
        public CoverEntity() : base() { }

        public CoverEntity(string name, string value)
        {
            this.Name = name;
            this.Rate = value;
        }
    }
    #endregion

    public class TransportListEntity : List<TransportTypeEntity>
    {
        /// <summary>
        /// Returns the first entity whose Name equals name exactly, or null when none matches.
        /// </summary>
        public TransportTypeEntity this[string name]
        {
            get
            {
                foreach (TransportTypeEntity entity in this)
                {
                    if (entity.Name == name)
                    {
                        return entity;
                    }
                }
                return null;
            }
        }
    }
}
