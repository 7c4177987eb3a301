/*
 * Holds the editable state of a main-project amount audit: a string dictionary of form fields
 * keyed by names from MainProjectAmountAuditParameters, and an ordered list of
 * MainProjectContentEntity rows. The constructor seeds every field key. LoadXmlStorage then
 * overwrites fields from ITEM children and appends rows from CONTENT children, and falls back to a
 * fixed set of twelve rows when none are stored. SaveXmlStorage writes the same two kinds of
 * children back under one node, so a saved node can be reloaded. Clone and Recover copy the rows
 * and fields, so an edited copy can be thrown away or written back without sharing rows with its
 * source.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Base.BaseSetting;
using DataAccess = Data.DataAccess;

namespace Model.ProjectModel
{
    public class MainProjectAmountAuditEntity : Base.BaseData.XmlStorageBase,ICloneable
    {
        /// <summary>
        /// Built per instance, and only its key set is used here, to seed MainAuditDictionary in
        /// the constructor. Clone copies this reference, so a clone and its source share one
        /// parameters object.
        /// </summary>
        public MainProjectAmountAuditParameters AmountAuditParas = new MainProjectAmountAuditParameters();

        /// <summary>
        /// Maps a field key to its text value. Keys starting with "numericEdit" hold numbers as
        /// strings and default to "0".
        /// </summary>
        private Dictionary<string, string> m_mainAuditDictionary = new Dictionary<string, string>();
        public Dictionary<string, string> MainAuditDictionary
        {
            get { return m_mainAuditDictionary; }
            set { m_mainAuditDictionary = value; }
        }

        private List<MainProjectContentEntity> m_itemList = new List<MainProjectContentEntity>();
        public List<MainProjectContentEntity> MainProjectContentItemList
        {
            get { return m_itemList; }
            set { m_itemList = value; }
        }
        public MainProjectAmountAuditEntity()
        {
            // Seeds all known keys before any load, so a key missing from a stored node still
            // exists with a default value.
            InitialAmountAuditBaseParam();
        }

        public Object Clone()
        {
            // MemberwiseClone copies references only. Both collections are replaced below so that
            // edits to the copy do not reach this instance.
            MainProjectAmountAuditEntity tmpObject = this.MemberwiseClone() as MainProjectAmountAuditEntity;
            tmpObject.MainProjectContentItemList = new List<MainProjectContentEntity>();
            foreach (MainProjectContentEntity tmpEntity in this.MainProjectContentItemList)
            {
                // Each row is cloned too. Rows hold only values and strings, so the row clones are
                // independent of the originals.
                tmpObject.MainProjectContentItemList.Add(tmpEntity.Clone() as MainProjectContentEntity);
            }
            tmpObject.MainAuditDictionary = new Dictionary<string, string>();
            foreach(KeyValuePair<string,string> tmp in this.MainAuditDictionary)
            {
                tmpObject.MainAuditDictionary[tmp.Key] = tmp.Value;
            }
            return tmpObject;
        }

        /// <summary>
        /// Reverts this instance to the rows and field values of orignalEntity. Both collections
        /// are rebuilt rather than pointed at the source's ones, and AmountAuditParas is left as it
        /// is.
        /// </summary>
        public void Recover(MainProjectAmountAuditEntity orignalEntity)
        {
            this.MainProjectContentItemList = new List<MainProjectContentEntity>();
            foreach (MainProjectContentEntity tmpEntity in orignalEntity.MainProjectContentItemList)
            {
                this.MainProjectContentItemList.Add(tmpEntity.Clone() as MainProjectContentEntity);
            }
            this.MainAuditDictionary = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> tmp in orignalEntity.MainAuditDictionary)
            {
                this.MainAuditDictionary[tmp.Key] = tmp.Value;
            }
            return;
        }

        public override bool LoadXmlStorage(DataAccess.XmlNodeExtend node)
        {
            // A missing or empty node means nothing was stored. The default rows are used, and the
            // field dictionary keeps its constructor defaults.
            if (null == node || 0 == node.GetChildren().Count)
            {
                InitialProjectContent();
            }
            else
            {
                List<DataAccess.XmlNodeExtend> tmpNodeList = node.GetChildrenByName("ITEM");
                if (tmpNodeList.Count > 0)
                {
                    string tmpName = "";
                    string tmpValue = "";
                    foreach (DataAccess.XmlNodeExtend tmp in tmpNodeList)
                    {
                        DataAccess.XmlNodeExtend tmpSubNode = tmp;

                        tmpName = tmpSubNode.GetAttribute("名称");
                        tmpValue = tmpSubNode.GetAttribute("值");
                        // A numeric field whose stored text is blank or not numeric is forced to
                        // "0"; for example, a stored "abc" for numericEditConstructionHard is read
                        // back as "0". Text fields keep whatever was stored.
                        if (tmpName.StartsWith("numericEdit") && (CommonFunctions.IsBlank(tmpValue) || !CommonFunctions.IsNumeric(tmpValue)))
                        {
                            tmpValue = "0";
                        }

                        // The indexer assignment overwrites the seeded default, and it also
                        // accepts keys that are not in the parameter list.
                        MainAuditDictionary[tmpName] = tmpValue;
                    }
                }

                List<DataAccess.XmlNodeExtend> tmpContentNodeList = node.GetChildrenByName("CONTENT");
                if (tmpContentNodeList.Count == 0)
                {
                    // Children exist but none is a content row, so the twelve default rows are
                    // used.
                    InitialProjectContent();
                }
                else
                {
                    foreach (DataAccess.XmlNodeExtend tmp in tmpContentNodeList)
                    {
                        DataAccess.XmlNodeExtend tmpSubNode = tmp;
                        // Rows are added to whatever the list already holds. They load with
                        // IsCombina false because that flag is not part of a stored row.
                        MainProjectContentEntity tmpEntity = new MainProjectContentEntity(false);
                        if (tmpEntity.LoadXmlStorage(tmpSubNode))
                        {
                            MainProjectContentItemList.Add(tmpEntity);
                        }
                    }
                }
            }
            return true;
        }

        public override bool SaveXmlStorage(DataAccess.XmlNodeExtend node)
        {
            DataAccess.XmlNodeExtend tmpNode = null;

            foreach (KeyValuePair<string,string> tmp in MainAuditDictionary)
            {
                tmpNode = new DataAccess.XmlNodeExtend();
                tmpNode.Name = "ITEM";
                tmpNode.SetAttribute("名称", tmp.Key);
                tmpNode.SetAttribute("值", tmp.Value);
                node.AddChild(tmpNode);
            }
            foreach (MainProjectContentEntity tmp in MainProjectContentItemList)
            {
                // Each row appends its own CONTENT child to node, as a sibling of the ITEM
                // children written above, which is the layout LoadXmlStorage reads.
                tmp.SaveXmlStorage(node);
            }

            return true;
        }

        private void InitialAmountAuditBaseParam()
        {
            foreach (KeyValuePair<string, string> tmp in AmountAuditParas.AmountAuditNameDictionary)
            {
                // Uses the same prefix rule as LoadXmlStorage, so a numeric field never starts out
                // blank.
                if (tmp.Key.StartsWith("numericEdit"))
                {
                    MainAuditDictionary[tmp.Key] = "0";
                }
                else
                {
                    MainAuditDictionary[tmp.Key] = "";
                }
            }
        }

        private void InitialProjectContent()
        {
            // Default rows are numbered 1 to 12, each with a content text and a unit. All six
            // amounts start at zero, so IsVisible returns false for every one of them until
            // amounts are entered.
            MainProjectContentEntity tmpEntity = null;
            tmpEntity = new MainProjectContentEntity(1, "敷设YJV22-15KV-3×300M㎡电缆", "米");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(2, "户内冷缩头", "套");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(3, "户外冷缩头", "套");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(4, "中间冷缩头", "套");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(5, "户外四单元环网柜", "台");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(6, "杆上隔离开关", "组");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(7, "避雷器", "组");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(8, "制作安装设备接地装置", "组");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(9, "保护性拆除杆上真空开关", "台");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(10, "破坏性拆除隔离开关", "组");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(11, "破坏性拆除避雷器", "组");
            MainProjectContentItemList.Add(tmpEntity);
            tmpEntity = new MainProjectContentEntity(12, "保护性拆除YJV22-15KV-3×300M㎡电缆", "米");
            MainProjectContentItemList.Add(tmpEntity);
        }
    }
}
