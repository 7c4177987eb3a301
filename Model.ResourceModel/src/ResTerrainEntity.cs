/*
 * Stores costs per terrain type. ResTerrainEntity pairs a DefineEnum.TerrainType with a decimal
 * cost, and ResTerrainData is a list of those entries that can be indexed by terrain type and
 * copied entry by entry.
 */
using System;
using System.Collections.Generic;

using Base.BaseData;

namespace Model.ResourceModel
{
    /// <summary>
    /// 带类型的ResTerrainEntity集合
    /// </summary>
    public class ResTerrainData : List<ResTerrainEntity>,ICloneable
    {
        /// <summary>
        /// 按定义类型索引
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public ResTerrainEntity this[DefineEnum.TerrainType type]
        {
            // Returns the first entry with the given type, or null when no entry has it. Later
            // entries of the same type cannot be reached through this indexer.
            get { return this.Find(p => p.TerrainType == type); }
        }

        #region ICloneable 成员

        public object Clone()
        {
            // Every entry is cloned, so edits to the copy do not reach this collection. The result
            // is a ResTerrainData.
            ResTerrainData lst = new ResTerrainData();
            foreach (ResTerrainEntity entity in this)
            {
                lst.Add(entity.Clone() as ResTerrainEntity);
            }
            return lst;
        }

        #endregion
    }
    /// <summary>
    ///  ResTerrainEntity记录的是，某个地形类型下的地形费用
    /// </summary>
    public class ResTerrainEntity : ICloneable
    {
        private DefineEnum.TerrainType m_terrainType;
        private decimal m_terrainCost;

        public DefineEnum.TerrainType TerrainType
        {
            get { return m_terrainType; }
            set { m_terrainType = value; }
        }
        public Decimal TerrainCost
        {
            get { return m_terrainCost; }
            set { m_terrainCost = value; }
        }

        public ResTerrainEntity()
        {
        }
        public ResTerrainEntity(DefineEnum.TerrainType type, decimal cost)
        {
            this.TerrainType = type;
            this.TerrainCost = cost;
        }

        #region ICloneable 成员

        public object Clone()
        {
            // Both fields are value types, so the memberwise copy shares nothing with the source.
            ResTerrainEntity entity = MemberwiseClone() as ResTerrainEntity;
            return entity;
        }

        #endregion
    }
}
