/*
 * Reads and writes a three-part resource document, made of a base-info record, a rate-adjustment
 * record and a list of transport types, to a zipped or plain XML file. Open loads the document and
 * passes its root to LoadXmlStorage, which runs the three section loaders in turn. Save builds a
 * PROJECT_BASE_INFO root, lets SaveXmlStorage append the three sections, and then writes the file.
 * The three properties are the state both directions share: loaders replace them with fresh
 * objects, and savers read them. BaseInfo and RateAdjustType must be set before saving, because
 * their savers call into them directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    public class LibBaseInfoEntityManager : XmlStorageBase
    {
        private LibBaseInfoEntity m_baseInfo = null;
        private LibRateAdjustTypeEntity m_rateAdjustType = null;
        private List<LibTransportTypeEntity> m_transportTypeList = null;

        /// <summary>
        /// 基本信息
        /// </summary>
        public LibBaseInfoEntity BaseInfo
        {
            get { return m_baseInfo; }
            set { m_baseInfo = value; }
        }

        /// <summary>
        /// 调价方式
        /// </summary>
        public LibRateAdjustTypeEntity RateAdjustType
        {
            get { return m_rateAdjustType; }
            set { m_rateAdjustType = value; }
        }

        /// <summary>
        /// 运距类型
        /// </summary>
        public List<LibTransportTypeEntity> TransportTypeList
        {
            get { return m_transportTypeList; }
            set { m_transportTypeList = value; }
        }

        public LibBaseInfoEntityManager()
        {
        }

        /// <summary>
        /// With bZipFile set, the path is opened as an archive and the XML is read from the entry
        /// named by the base-info title plus SystemPath.RESOURCE_FILE_TYPE; otherwise the path is
        /// read as plain XML. Returns false when the file fails to load or has no root; otherwise
        /// it unloads the document and returns whatever LoadXmlStorage reported.
        /// </summary>
        public bool Open(string path,bool bZipFile)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            if (bZipFile)
            {
                if(false == xmlDoc.Load(path,"典造基本信息"+
                        SystemPath.RESOURCE_FILE_TYPE,2048,"",false))
                    return false;
            }
            else
            {
                if (false == xmlDoc.Load(path, false))
                    return false;
            }
            XmlNodeExtend rootNode = xmlDoc.GetRootNode();
            if (null == rootNode) return false;

            bool bSuccess = LoadXmlStorage(rootNode);
            xmlDoc.Unload();
            xmlDoc = null;
            return bSuccess;
        }

        /// <summary>
        /// The sections are serialized into a fresh in-memory document before the file is touched,
        /// so if any section fails, nothing is written and false is returned. The zipped form uses
        /// the same entry name that Open reads, so a file must be opened with the same bZipFile
        /// flag it was saved with.
        /// </summary>
        public bool Save(string path,bool bZipFile)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            XmlNodeExtend newRootNode = new XmlNodeExtend();
            newRootNode.Name = "PROJECT_BASE_INFO";
            xmlDoc.SetRootNode(newRootNode);
            if (false == SaveXmlStorage(newRootNode)) return false;
            bool bSuccess = false;
            if (bZipFile)
            {
                bSuccess = xmlDoc.Save(path, "典造基本信息" +
                    SystemPath.RESOURCE_FILE_TYPE, "",false,false);
            }
            else
            {
                bSuccess = xmlDoc.Save(path, false, false);
            }

            xmlDoc.Unload();
            xmlDoc = null;
            return bSuccess;
        }

        public override bool LoadXmlStorage(XmlNodeExtend rootNode)
        {
            // The non-short-circuit &= runs all three loaders even after one fails, so one missing
            // section still leaves the others loaded; the result is true only if every loader
            // returned true.
            bool bSuccess = true;
            bSuccess &= LoadBaseInfo(rootNode);
            bSuccess &= LoadRateAdjustItem(rootNode);
            bSuccess &= LoadTransportItem(rootNode);

            return bSuccess;
        }

        public override bool SaveXmlStorage(XmlNodeExtend rootNode)
        {
            // All three sections are attempted and appended in the fixed order BASE_INFO,
            // RATE_ADJUST, TRANSPORT_CONFIG, and the result is true only if each saver succeeded.
            bool bSuccess = true;
            bSuccess &= SaveBaseInfo(rootNode);
            bSuccess &= SaveRateAdjustItem(rootNode);
            bSuccess &= SaveTransportItem(rootNode);

            return bSuccess;
        }


        /// <summary>
        /// Fails only when there is no BASE_INFO child. With several, each is loaded into the same
        /// new entity until one succeeds; if none succeeds the method still returns true, and
        /// BaseInfo keeps whatever those attempts left in it.
        /// </summary>
        private bool LoadBaseInfo(XmlNodeExtend rootNode)
        {
            if (null == rootNode) return false;
            List<XmlNodeExtend> nodeList = rootNode.GetChildrenByName("BASE_INFO");
            if (nodeList.Count == 0) return false;

            BaseInfo = new LibBaseInfoEntity();
            foreach (XmlNodeExtend childNode in nodeList)
            {
                if (BaseInfo.LoadXmlStorage(childNode))
                {
                    return true;
                }
            }
            return true;
        }

        private bool SaveBaseInfo(XmlNodeExtend rootNode)
        {
            if (null == rootNode) return false;

            XmlNodeExtend childNode = new XmlNodeExtend();
            childNode.Name = "BASE_INFO";
            // The parent link is set before the entity writes into the node, but the node joins
            // the root's children only after a successful save; on failure no BASE_INFO element is
            // added and false is returned.
            childNode.Parent = rootNode;

            if (BaseInfo.SaveXmlStorage(childNode))
            {
                rootNode.AddChild(childNode);
                return true;
            }
            return false;
        }

        private bool LoadRateAdjustItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode) return false;
            // Only the first RATE_ADJUST child is read, and a missing one fails this section.
            XmlNodeExtend childNode = rootNode.GetFirstChildByName("RATE_ADJUST");
            if (null == childNode) return false;

            RateAdjustType = new LibRateAdjustTypeEntity();
            if (RateAdjustType.LoadXmlStorage(childNode))
            {
                return true;
            }
            return false;
        }

        private bool SaveRateAdjustItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode) return false;

            XmlNodeExtend childNode = new XmlNodeExtend();
            childNode.Name = "RATE_ADJUST";
            // The node is attached before the entity writes into it, so an empty RATE_ADJUST
            // element stays in the tree even when the entity's save fails.
            rootNode.AddChild(childNode);

            if (RateAdjustType.SaveXmlStorage(childNode))
                return true;
            return false;
        }

        private bool LoadTransportItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode) return false;

            XmlNodeExtend transportRootNode = rootNode.GetFirstChildByName("TRANSPORT_CONFIG");
            if (null == transportRootNode) return false;

            // Every child is tried whatever its element name; entries whose load fails are
            // skipped, and the method returns true as long as TRANSPORT_CONFIG exists.
            List<XmlNodeExtend> transTypeNodeList = transportRootNode.GetChildren();
            // An empty TRANSPORT_CONFIG, as saving writes when the list is empty or null, loads as
            // an empty list.
            TransportTypeList = new List<LibTransportTypeEntity>();
            LibTransportTypeEntity transType;
            foreach (XmlNodeExtend curNode in transTypeNodeList)
            {
                transType = new LibTransportTypeEntity();
                if (transType.LoadXmlStorage(curNode))
                {
                    TransportTypeList.Add(transType);
                }
            }
            return true;
        }

        private bool SaveTransportItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode) return false;

            XmlNodeExtend transportNode = new XmlNodeExtend();
            transportNode.Name = "TRANSPORT_CONFIG";
            // Types that fail to save are left out instead of failing the whole section, so this
            // saver returns true whenever the root node is present.
            rootNode.AddChild(transportNode);

            if (TransportTypeList == null) return true;

            XmlNodeExtend transportTypeNode;
            foreach (LibTransportTypeEntity transType in TransportTypeList)
            {
                transportTypeNode = new XmlNodeExtend();
                transportTypeNode.Name = "TRANSPORT_TYPE";
                if (transType.SaveXmlStorage(transportTypeNode))
                {
                    transportNode.AddChild(transportTypeNode);
                }
            }
            return true;

        }
    }
}
