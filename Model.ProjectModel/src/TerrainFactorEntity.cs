/*
 * Holds the percentage share of each terrain type and turns them into one weighted terrain rate.
 * Five shares are stored and rounded to two decimals when read. The plain share is never stored:
 * it is whatever remains of 100. TerrainRate weights the stored shares with the global terrain
 * coefficients and rounds the result with the digit count of the assigned Project, so Project must
 * be set before TerrainRate is read.
 */
using System;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ProjectModel
{
    public class TerrainFactorEntity : ICloneable
    {
        private ProjectEntity m_project;
        public ProjectEntity Project { get => m_project; set => m_project = value; }
        public decimal PlainRate
        {
            get
            {
                // Derived from the rounded shares. For example, hill 20 and mountain 30 leave 50
                // for plain. Nothing caps the other shares, so if they sum above 100 this value
                // goes negative.
                return new decimal(100) - HillRate - CountryRate - MountainRate - MarshRate - DesertRate;
            }
        }

        /// <summary>
        /// Number of decimal places applied when the five shares are read. The assigned values
        /// themselves are stored unrounded.
        /// </summary>
        private int scale = 2;
        private decimal m_hillRate = new decimal(0);
        public decimal HillRate
        {
            get
            {
                return m_hillRate.RoundAs(scale);
            }
            set
            {
                m_hillRate = value;
            }
        }
        private decimal m_countryRate = new decimal(0);
        public decimal CountryRate
        {
            get
            {
                return m_countryRate.RoundAs(scale);
            }
            set
            {
                m_countryRate = value;
            }
        }
        private decimal m_mountainRate = new decimal(0);
        public decimal MountainRate
        {
            get
            {
                return m_mountainRate.RoundAs(scale);
            }
            set
            {
                m_mountainRate = value;
            }
        }
        private decimal m_marshRate = new decimal(0);
        public decimal MarshRate
        {
            get
            {
                return m_marshRate.RoundAs(scale);
            }
            set
            {
                m_marshRate = value;
            }
        }
        private decimal m_desertRate = new decimal(0);
        public decimal DesertRate
        {
            get
            {
                return m_desertRate.RoundAs(scale);
            }
            set
            {
                m_desertRate = value;
            }
        }

        public decimal TerrainRate
        {
            get
            {
                decimal sum = new decimal(0);
                // Plain land has no term here, so it adds nothing, and the HILLYAREA coefficient
                // is paired with CountryRate. With hill 20 at coefficient a and mountain 30 at
                // coefficient b, the result is (20a + 30b) / 100 before rounding.
                sum += HillRate * GlobalVariables.TerrainCoefficient[DefineEnum.TerrainType.HILL];
                sum += CountryRate * GlobalVariables.TerrainCoefficient[DefineEnum.TerrainType.HILLYAREA];
                sum += MarshRate * GlobalVariables.TerrainCoefficient[DefineEnum.TerrainType.MARSH];
                sum += DesertRate * GlobalVariables.TerrainCoefficient[DefineEnum.TerrainType.DESERT];
                sum += MountainRate * GlobalVariables.TerrainCoefficient[DefineEnum.TerrainType.MOUNTAIN];
                return (sum / new decimal(100)).RoundAs(Project.GetModulsDigit());
            }
        }

        /// <summary>
        /// Reads accept PLAIN and return the derived share. Writes reject PLAIN with
        /// ArgumentException, because plain has no field and only follows from the other five
        /// shares.
        /// </summary>
        public decimal this[DefineEnum.TerrainType type]
        {
            get
            {
                switch (type)
                {
                    case DefineEnum.TerrainType.PLAIN:
                        return PlainRate;
                    case DefineEnum.TerrainType.HILL:
                        return HillRate;
                    case DefineEnum.TerrainType.HILLYAREA:
                        return CountryRate;
                    case DefineEnum.TerrainType.MOUNTAIN:
                        return MountainRate;
                    case DefineEnum.TerrainType.MARSH:
                        return MarshRate;
                    case DefineEnum.TerrainType.DESERT:
                        return DesertRate;
                    default:
                        throw new ArgumentException("无效参数，地形没有定义");
                }
            }
            set
            {
                switch (type)
                {
                    case DefineEnum.TerrainType.HILL:
                        HillRate = value;
                        break;
                    case DefineEnum.TerrainType.HILLYAREA:
                        CountryRate = value;
                        break;
                    case DefineEnum.TerrainType.MOUNTAIN:
                        MountainRate = value;
                        break;
                    case DefineEnum.TerrainType.MARSH:
                        MarshRate = value;
                        break;
                    case DefineEnum.TerrainType.DESERT:
                        DesertRate = value;
                        break;
                    default:
                        throw new ArgumentException("无效参数，地形没有定义");
                }
            }
        }
        /// <summary>
        /// Sets all five stored shares to one value, which leaves plain at 100 minus five times
        /// that value. The default 0 makes the terrain all plain, and 20 leaves plain at 0.
        /// </summary>
        public void Reset(decimal value = 0M)
        {
            this.DesertRate = this.MarshRate = this.MountainRate = this.CountryRate 
                = this.HillRate = value;
        }

        #region ICloneable 成员
        /// <summary>
        /// Shallow copy: the clone shares the same Project reference, while the decimal shares and
        /// the scale are copied by value.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone ();
        }

        #endregion
    }
}
