/*
 * Generic holder for one fee table template: the fee entity of type T with its speciality and
 * tender type, display name, file name, price-difference flag and a map of area rates. Each
 * property only stores and returns its field, and nothing is loaded or checked here.
 */
using System;
using System.Collections.Generic;
using UI.Project.ProjectBatch;
using Base.BaseData;

namespace Model.FeeTableModel
{
    /// <summary>
    /// T has no constraint, so FeeEntity may be a value type, or null when T is a reference type.
    /// </summary>
    public class FeeTableTemplate<T> : XmlStorageBase
    {
        private T feeEntity;
        private DefineEnum.SpecialityType type;
        private DefineEnum.TenderType tenderType;
        private string name;
        private string fileName;
        private bool isContainsDiff;

        public T FeeEntity
        {
            get
            {
                return feeEntity;
            }
            set
            {
                feeEntity = value;
            }
        }

        public DefineEnum.SpecialityType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public DefineEnum.TenderType TenderType
        {
            get
            {
                return tenderType;
            }
            set
            {
                tenderType = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        public bool IsContainsDiff
        {
            get
            {
                return isContainsDiff;
            }
            set
            {
                isContainsDiff = value;
            }
        }

        /// <summary>
        /// Has the same key and value types as the rate map that UpdateCollectFeeEntity applies,
        /// and starts empty for each instance rather than null.
        /// </summary>
        public Dictionary<string, decimal> AreaRatesMap = new Dictionary<string, decimal>();
    }
}
