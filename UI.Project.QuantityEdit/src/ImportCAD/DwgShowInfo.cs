/*
 * Holds one drawing entry for CAD import: a name, a file code, a Check flag, and a list of
 * candidate standard design entities, with SelectIndex choosing the current one. LibCode and
 * CombinationName read through the selected entity and give empty strings when there is none.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Model.ResourceModel;

namespace UI.Project.QuantityEdit.ImportCAD
{
    public class DwgShowInfo 
    {

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string FileCode
        {
            get { return m_fileCode; }
            set { m_fileCode = value; }
        }


        public string LibCode
        {
            get
            {
                if (StandardDesignEntity != null)
                {
                    return  StandardDesignEntity.Code;
                }
                return "";
            }
        }

        public string CombinationName
        {
            get
            {
                if (StandardDesignEntity != null)
                {
                    return StandardDesignEntity.Name;
                }
                return "";
            }
        }

        public ResStandardDesignEntity StandardDesignEntity
        {
            get
            {
                // A null list or an out-of-range SelectIndex yields null instead of throwing; for
                // example, with 2 entries and SelectIndex 2 the getter returns null.
                if (m_standardDesignEntityList!=null && 0<= SelectIndex && SelectIndex<m_standardDesignEntityList.Count)
                {
                    return m_standardDesignEntityList[SelectIndex];
                }

                return null;
            }
            set 
            { 
                // Setting discards all other candidates, leaving value as the only and selected
                // entry; a null value is stored and then read back as null.
                m_standardDesignEntityList.Clear();
                m_standardDesignEntityList.Add(value); 
                SelectIndex = 0;
            }
        }
        public List<ResStandardDesignEntity> StandardDesignEntityList 
        {
            get { return m_standardDesignEntityList; }
            // Assigning a new list leaves SelectIndex unchanged, so it may now select a different
            // entry or none.
            set { m_standardDesignEntityList = value; }
        }

        public bool Check = true;

        private string m_name = "";
        private string m_fileCode = "";
        private List<ResStandardDesignEntity> m_standardDesignEntityList = new List<ResStandardDesignEntity>();
        public int SelectIndex = 0;
    }
}
