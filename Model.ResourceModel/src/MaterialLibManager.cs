/*
 * Manages one material library loaded from an XML resource file. It sorts chapters under three
 * fixed top-level catalogs, keeps an upper-cased code-to-materials index, and holds a list of
 * price libraries with a current price ID. Open reuses a manager already held by
 * ResourceContainerSingleton; otherwise it parses the file, starts a background thread that loads
 * chapter children, and then links the related libraries named in the file in both directions.
 * Code lookups wait on a mutex until that one-time load is done. Save writes the chapters and
 * price types back through SaveXmlStorage, optionally into a compressed package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.CommonModel;
using Base.BaseInterface;

using Base.CustomControls;

namespace Model.ResourceModel
{
    /// <summary>
    /// Inherits the XML load/save contract: LoadXmlStorage reads the root node's attributes, price
    /// types and chapters, and SaveXmlStorage writes them back in the same shape.
    /// </summary>
    public class MaterialLibManager : XmlStorageBase
    {
        private string m_materialLibName;
        private string m_MaterialLibPath;
        private string m_priceLibRemark;
        /// <summary>
        /// Other managers linked to this one; lookups, price setting and the full material list all
        /// extend over them. Entries are unique by file path, and a manager never lists itself.
        /// </summary>
        public List<MaterialLibManager> m_relationManagerList = new List<MaterialLibManager>();
        /// <summary>
        /// Guards bInit so that the background loader and the synchronous calls from
        /// FindMaterialList run the one-time chapter load only once. Other threads wait on it until
        /// the load is done.
        /// </summary>
        private Mutex m_mutex = new Mutex();
        /// <summary>
        /// Holds no price data itself; its Children are the price libraries, in file order, which
        /// the price lookups below scan.
        /// </summary>
        public ResPriceLibEntity priceLibEntityRoot = null;
        private bool bUserDefined = false;
        /// <summary>
        /// Raw value of the root's 关联库 attribute: library names separated by '|', written back
        /// unchanged on save.
        /// </summary>
        private string m_relationLibName = "";
        private bool bInit = false;
        /// <summary>
        /// Static, so the value last passed to Open applies to every later file load, including the
        /// related libraries opened during that Open call.
        /// </summary>
        private static bool m_zipFile = false;

        private MaterialLibManager()
        {
            // The three catalogs are created before any file is read so that InitMaterialLib and
            // the A/B list methods can index the dictionary by these fixed keys without checking
            // whether they exist.
            m_materialDictionary = new Dictionary<string, List<ResMaterialEntity>>();
            MaterialCataLogDictionary = new Dictionary<string, ResMaterialCatalogEntity>();
            ResMaterialCatalogEntity catalogA = new ResMaterialCatalogEntity();
            catalogA.Manager = this;
            catalogA.CatalogName = "甲供";
            catalogA.ChapterType = "甲供";
            ResMaterialCatalogEntity catalogB = new ResMaterialCatalogEntity();
            catalogB.Manager = this;
            catalogB.CatalogName = "乙供";
            catalogB.ChapterType = "乙供";
            ResMaterialCatalogEntity catalogCustom = new ResMaterialCatalogEntity();
            catalogCustom.Manager = this;
            catalogCustom.CatalogName = "自定义";
            catalogCustom.ChapterType = "自定义";
            MaterialCataLogDictionary["甲供"] = catalogA;
            MaterialCataLogDictionary["乙供"] = catalogB;
            MaterialCataLogDictionary["自定义"] = catalogCustom;
            priceLibEntityRoot = new ResPriceLibEntity();
        }

        //是否有子关联库
        public bool HasRelationManager
        {
            get
            {
                // True once AddRelationManager has linked at least one other library, and false
                // again after ClearRelationManager removes them all.
                return m_relationManagerList.Count != 0;
            }
        }

        #region 字典数据: 章节类别  编码  价格类型

        /// <summary>
        /// 字典：章节类型 章节
        /// </summary>
        private Dictionary<string, ResMaterialCatalogEntity> m_materialCataLogDictionary;
        public Dictionary<string, ResMaterialCatalogEntity> MaterialCataLogDictionary
        {
            get { return m_materialCataLogDictionary; }
            set { m_materialCataLogDictionary = value; }
        }


        //对应章节类型包含的所有材料
        private Dictionary<string, List<ResMaterialEntity>> m_materialDictionary = null;
        /// <summary>
        /// Keys are material codes upper-cased by the add, update and remove methods, so "a1" and
        /// "A1" share one bucket. One code can map to several materials.
        /// </summary>
        public Dictionary<string, List<ResMaterialEntity>> MaterialCodeDictionary
        {
            get { return m_materialDictionary; }
        }
        //价格的类型，可能有多个价格类型，比如：预算价 市场价等等
        private Dictionary<string, string> m_priceDictionary = new Dictionary<string, string>();
        public Dictionary<string, string> PriceDictionary
        {
            get { return m_priceDictionary; }
        }


        #endregion

        #region CarrayResource 接口数据
        /// <summary>
        /// 材料对应的价格类型，可能有多个价格类型，比如：预算价 市场价
        /// </summary>
        public Dictionary<string, string> MaterialPriceDictionary
        {
            get
            {
                // Built fresh on each read, so changes to the result do not reach the manager.
                // Price libraries with Use false are left out, and a later entry with the same
                // PriceID overwrites an earlier one.
                Dictionary<string, string> priceDic = new Dictionary<string, string>();
                foreach (ResPriceLibEntity entity in priceLibEntityRoot.Children)
                {
                    if (entity.Use == false)
                    {
                        continue;
                    }
                    priceDic[entity.PriceID] = entity.PriceName;
                }
                return priceDic;
            }
        }

        //当前价格库
        public string CurrentPriceID = "";

        // 材料库所拥有的章节
        public List<ResMaterialCatalogEntity> GetMaterialCatalogList
        {
            get
            {
                List<ResMaterialCatalogEntity> retLst = new List<ResMaterialCatalogEntity>();

                // Each top-level catalog's GetEnumerator list is appended in turn, which gives a
                // flat list of chapters across the fixed catalogs.
                foreach (ResMaterialCatalogEntity resMaterialCatalog in m_materialCataLogDictionary.Values)//获取甲乙供将材料库
                {
                    if (null != resMaterialCatalog)
                    {
                        retLst.AddRange(resMaterialCatalog.GetEnumerator());//为了实现其迭代器扩展
                    }
                }
                return retLst;
            }
        }

        /// <summary>
        /// 获取所以的材料
        /// </summary>
        public List<ResMaterialEntity> GetAllMaterialList
        {
            get
            {
                List<ResMaterialEntity> retMaterialList = new List<ResMaterialEntity>();
                // Collects the direct material children of each chapter in the flattened list.
                // Materials of related libraries are not included; GetManagerMaterialList adds
                // those.
                List <ResMaterialCatalogEntity> materialCatalogLst = GetMaterialCatalogList;
                foreach (ResMaterialCatalogEntity entity in materialCatalogLst)
                {
                    if (null != entity)
                    {
                        retMaterialList.AddRange(entity.MaterialEntityParent.Children);
                    }
                }
                return retMaterialList;
            }
        }

        public List<ResMaterialEntity> GetAllMaterialBList()
        {
            List<ResMaterialEntity> retMaterialList = new List<ResMaterialEntity>();
            // Same flattening as GetAllMaterialList, restricted to the 乙供 catalog;
            // GetAllMaterialAList below does the same for 甲供.
            List<ResMaterialCatalogEntity> materialCatalogLst = MaterialCataLogDictionary["乙供"].GetEnumerator();
            foreach (ResMaterialCatalogEntity entity in materialCatalogLst)
            {
                if (null != entity)
                {
                    retMaterialList.AddRange(entity.MaterialEntityParent.Children);
                }
            }
            return retMaterialList;
        }
        public List<ResMaterialEntity> GetAllMaterialAList()
        {
            List<ResMaterialEntity> retMaterialList = new List<ResMaterialEntity>();
            List<ResMaterialCatalogEntity> materialCatalogLst = MaterialCataLogDictionary["甲供"].GetEnumerator();
            foreach (ResMaterialCatalogEntity entity in materialCatalogLst)
            {
                if (null != entity)
                {
                    retMaterialList.AddRange(entity.MaterialEntityParent.Children);
                }
            }
            return retMaterialList;
        }
        /// <summary>
        /// 工程的所有材料，包括项目关联的材料
        /// </summary>
        /// <returns></returns>
        public List<ResMaterialEntity> GetManagerMaterialList()
        {
            // Appends this library's materials and then each related library's, with no removal of
            // duplicates, so a material present in two libraries appears twice.
            List<ResMaterialEntity> ret = new List<ResMaterialEntity>();
            ret.AddRange(GetAllMaterialList);
            foreach (MaterialLibManager manager in m_relationManagerList)
            {
                ret.AddRange(manager.GetAllMaterialList);
            }
            return ret;
        }

        #endregion

#region

        /// <summary>
        /// 材料中包含的两种材料库名
        /// </summary>
        public string MaterialLibName
        {
            get { return m_materialLibName; }
            set { m_materialLibName = value; }
        }
        /// <summary>
        /// 材料库所在路径
        /// </summary>
        public string MaterialLibPath
        {
            get { return m_MaterialLibPath; }
            set { m_MaterialLibPath = value; }
        }
        /// <summary>
        /// 价格库介绍
        /// </summary>
        public string PriceLibRemark
        {
            get { return m_priceLibRemark; }
            set { m_priceLibRemark = value; }
        }
        /// <summary>
        /// 将某一个材料添加入材料字典
        /// </summary>
        public void AddDictionaryMaterial(ResMaterialEntity material)
        {
            // A material whose code is already in the index is appended to that bucket. Adding the
            // same material twice therefore lists it twice.
            if (!MaterialCodeDictionary.ContainsKey(material.MaterialCode.ToUpper()))
            {
                List<ResMaterialEntity> tempLst = new List<ResMaterialEntity>();
                tempLst.Add(material);
                MaterialCodeDictionary[material.MaterialCode.ToUpper()] = tempLst;
            }
            else
            {
                MaterialCodeDictionary[material.MaterialCode.ToUpper()].Add(material);
            }
        }
        /// <summary>
        /// 从材料字典项中清除指定材料
        /// </summary>
        /// <param name="material"></param>
        public void RemoveDictionaryMaterial(List<ResMaterialEntity> selmaterialLst)
        {
            if (null == selmaterialLst)
                return;
            foreach (ResMaterialEntity material in selmaterialLst)
            {
                // Materials with a blank code were never indexed under a real key, so they are
                // skipped.
                if (material.MaterialCode.IsBlank())
                {
                    continue;
                }
                if (!MaterialCodeDictionary.ContainsKey(material.MaterialCode.ToUpper()))
                {
                    continue;
                }
                List<ResMaterialEntity> tempLst = MaterialCodeDictionary[material.MaterialCode.ToUpper()];
                // Walks backward so that RemoveAt does not shift entries that are still to be
                // checked. Every entry with the material's StorageGuid is removed, not just the
                // first.
                for (int index = tempLst.Count - 1; index >= 0; --index)
                {
                    if (tempLst[index].StorageGuid != material.StorageGuid)
                    {
                        continue;
                    }
                    tempLst.RemoveAt(index);
                }
                // An emptied bucket is dropped, so ContainsKey in FindMaterialList only finds
                // codes that still have materials.
                if (tempLst.Count == 0)
                {
                    MaterialCodeDictionary.Remove(material.MaterialCode.ToUpper());
                }
            }
        }
        /// <summary>
        /// 修改材料的时候，如果材料的编号修改了，那么要修改字典项对应数组
        /// </summary>
        /// <param name="material"></param>
        public void UpdateDictionaryMaterial(ResMaterialEntity material)
        {
            // The clone carries the edited code and keeps the original StorageGuid, so old and new
            // index entries can be matched. Example: an edit from code "A1" to "b2" adds the clone
            // under "B2", then removes the guid's entry from "A1", drops "A1" if it is left empty,
            // and finally copies the clone back into the material.
            ResMaterialEntity newMaterial = material.Clone() as ResMaterialEntity;
            newMaterial.StorageGuid = material.StorageGuid;
            //首先添加到字典项
            if (!MaterialCodeDictionary.ContainsKey(material.MaterialCode.ToUpper()))
            {
                List<ResMaterialEntity> tempLst = new List<ResMaterialEntity>();
                tempLst.Add(newMaterial);
                MaterialCodeDictionary[newMaterial.MaterialCode.ToUpper()] = tempLst;
            }
            else
            {
                MaterialCodeDictionary[newMaterial.MaterialCode.ToUpper()].Add(newMaterial);
            }
            //然后再删除对应的以前的数据
            // The clone just added shares the guid, so it is kept when the code is unchanged.
            if (MaterialCodeDictionary.ContainsKey(material.MaterialSourceCode.ToUpper()))
            {
                // MaterialSourceCode is the code the material was indexed under before this edit.
                List<ResMaterialEntity> tempLst = MaterialCodeDictionary[material.MaterialSourceCode.ToUpper()];
                for (int index = tempLst.Count - 1; index >= 0; --index)
                {
                    if (tempLst[index].StorageGuid != material.StorageGuid || tempLst[index] == newMaterial)
                    {
                        continue;
                    }
                    tempLst.RemoveAt(index);
                }
                if (tempLst.Count == 0)
                {
                    MaterialCodeDictionary.Remove(material.MaterialSourceCode.ToUpper());
                }
            }
            //最后修改对应键值对
            material.Replace(newMaterial);
        }
        /// <summary>
        /// 获取材料价格库名字和ID
        /// </summary>
        /// <param name="priceName"></param>
        /// <returns></returns>
        public string GetMaterialPriceLibID(string priceName)
        {
            // Returns the ID of the first price library in use whose name matches exactly.
            foreach (ResPriceLibEntity lib in priceLibEntityRoot.Children)
            {               
                
                if (lib.Use == false)
                {
                    continue;
                }

                if (lib.PriceName == priceName)
                {
                    return lib.PriceID;
                }
            }
            // 如果可以有序遍历树，不能用排序方式，否则存的价格不一定是跟当前相匹配的ID是一样的（因为用的是当前需要最新的价格名称匹配，而id可能已存储在对象中了，所以不能有序，否则会找错价格）
            if (priceLibEntityRoot.Children.Count > 0)
            {
                return priceLibEntityRoot.Children[0].PriceID;
            }

            return "";
        }
        public string GetMaterialPriceLibName(string priceid)
        {
            // Unused libraries are skipped, so an ID that belongs only to an unused library gives
            // "" just as an unknown ID does.
            foreach (ResPriceLibEntity lib in priceLibEntityRoot.Children)
            {               
                
                if (lib.Use == false)
                {
                    continue;
                }

                if (lib.PriceID == priceid)
                {
                    return lib.PriceName;
                }
            }
            return "";
        }
        /// <summary>
        /// 清空材料价格表
        /// </summary>
        public void ClearMaterialPrice(string priceId)
        {
            // Covers this library's materials only. Each matching price entry is removed, walking
            // backward, and null entries are left in place.
            foreach (ResMaterialEntity entity in GetAllMaterialList)
            {
                for (int index = entity.MaterialPriceList.Count - 1; index >= 0; --index)
                {
                    if (null == entity.MaterialPriceList[index])
                    {
                        continue;
                    }
                    ResPriceEntity priceEntity = entity.MaterialPriceList[index];
                    if (priceEntity.PriceID == priceId)
                    {
                        entity.MaterialPriceList.RemoveAt(index);
                    }
                }
            }
        }
        /// <summary>
        /// 清空价格库的所有空名称
        /// </summary>
        public void ClearPriceLibNullName()
        {
            // Runs backward because price libraries are removed from the list while it is being
            // walked. The removed library's prices are cleared from all materials first so that no
            // price keeps its ID.
            for (int index = priceLibEntityRoot.Children.Count - 1; index >= 0; --index)
            {
                ResPriceLibEntity priceLib = priceLibEntityRoot.Children[index];
                if (priceLib.PriceName.IsBlank())
                {
                    ClearMaterialPrice(priceLib.PriceID);
                    priceLibEntityRoot.Children.RemoveAt(index);
                }
            }
        }
        /// <summary>
        /// 获取新的价格库，
        /// 注意：
        /// 1）价格库的存储顺序和之前的价格项时间是按升序排列的
        /// 2）如果创建的时间相同，我们的处理是先创建者优先
        /// </summary>
        /// <returns></returns>
        public ResPriceLibEntity GetNewPriceLibEntity()
        {
            ResPriceLibEntity retEntity = null;
            // Result depends on the list: empty gives null, a single entry is returned as is, and
            // otherwise the entry with the latest CreatTime is chosen. A blank time on any
            // compared entry makes the whole result null, and a time string that
            // Convert.ToDateTime cannot parse throws a FormatException.
            if (priceLibEntityRoot.Children.Count <= 0)
                return null;
            if (priceLibEntityRoot.Children.Count == 1)
            {
                return priceLibEntityRoot.Children[0];
            }
            //如果已经不是第一次了
            retEntity = priceLibEntityRoot.Children[priceLibEntityRoot.Children.Count - 1];
            if (retEntity.CreatTime.IsBlank())
                return null;
            DateTime maxTime = Convert.ToDateTime(retEntity.CreatTime);
            // Scans backward and replaces the current pick on equal times as well, so the lowest
            // index wins a tie. Example: times [10:00, 11:00, 11:00] start at index 2, switch to
            // index 1 on the tie, skip index 0, and return index 1.
            for (int index = priceLibEntityRoot.Children.Count - 2; index >= 0; --index)
            {
                ResPriceLibEntity entity = priceLibEntityRoot.Children[index];
                if (entity.CreatTime.IsBlank())
                    return null;
                DateTime createTime = Convert.ToDateTime(entity.CreatTime);
                if (DateTime.Compare(createTime, maxTime) < 0)
                {
                    continue;
                }
                retEntity = entity;
                maxTime = Convert.ToDateTime(retEntity.CreatTime);
            }
            return retEntity;
        }

        public List<ResMaterialEntity> GetMaterialByCode(string strCode)
        {
            return GetMaterialListByCode(strCode);
        }
        #endregion
        private void LoadAllNodes()
        {
            // Starts the one-time chapter load on a separate thread and returns at once. Any
            // lookup that reaches InitAllNodes before the load is done blocks on the mutex until
            // it finishes.
            Thread threadLoadAllNodes = new Thread(InitAllNodes);
            threadLoadAllNodes.Start();
        }

        private void InitAllNodes()
        {
            m_mutex.WaitOne();

            // After a successful load this returns at once, so later lookups only pay for taking
            // the mutex.
            if (bInit == true)
            {
                m_mutex.ReleaseMutex();
                return;
            }

            try
            {


                if (bInit == false)
                {
                    //初始化未赋值的Manager
                    foreach (ResMaterialCatalogEntity entity in MaterialCataLogDictionary.Values)
                    {
                        List<ResMaterialCatalogEntity> catalogEntityLst = entity.GetEnumerator();
                        for (int index = 0; index < catalogEntityLst.Count; index++)
                        {
                            ResMaterialCatalogEntity childEntity = catalogEntityLst[index];
                            // Each chapter loads its children here. The chapters themselves were
                            // already added to the catalogs by InitMaterialLib during file load.
                            childEntity.LoadChildrenAyns();
                        }
                    }
                    bInit = true;
                }

            }
            catch (Exception)
            {
                // A failed load leaves bInit false, so the next call to InitAllNodes tries the
                // whole load again.
                bInit = false;
            }
            m_mutex.ReleaseMutex();

            // Runs after the mutex has been released, so threads waiting for the load are not held
            // up by the collection.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
        }
        /// <summary>
        /// 通过名字或编号取出若干材料
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public List<ResMaterialEntity> GetMaterialListByCode(string code)
        {
            List<ResMaterialEntity> materialLst = new List<ResMaterialEntity>();
            // The result is a new list holding this library's bucket followed by each related
            // library's bucket for the same code.
            materialLst.AddRange(FindMaterialList(code));
            foreach (MaterialLibManager managerItme in m_relationManagerList)
            {
                materialLst.AddRange(managerItme.FindMaterialList(code));
            }
            return materialLst;
        }
        /// <summary>
        /// 查询材料列表对应code的材料
        /// </summary>
        /// <param name="code"></param>
        public List<ResMaterialEntity> FindMaterialList(string code)
        {
            //查找本地的
            InitAllNodes();
            if (m_materialDictionary.ContainsKey(code.ToUpper()))
            {
                // Returns the dictionary's own bucket list, not a copy, so a caller that changes
                // it changes the index.
                return m_materialDictionary[code.ToUpper()];
            }
            return new List<ResMaterialEntity>();
        }
        /// <summary>
        /// 返回材料章节下的所有材料
        /// </summary>
        /// <param name="materialCatalog"></param>
        /// <returns></returns>
        public List<ResMaterialEntity> GetCatalogMateriallst( ResMaterialCatalogEntity materialCatalog)
        {
            if (null == materialCatalog)
                return null;
            // Gathers the material children of every chapter in the given catalog's GetEnumerator
            // list. A null catalog or a null list gives null, not an empty list.
            List<ResMaterialCatalogEntity> childLst = materialCatalog.GetEnumerator();
            if (null == childLst)
                return null;
            List<ResMaterialEntity> retMaterialLst = new List<ResMaterialEntity>();
            foreach (ResMaterialCatalogEntity cataLog in childLst)
            {
                if (null == cataLog)
                {
                    continue;
                }
                retMaterialLst.AddRange(cataLog.MaterialEntityParent.Children);
            }
            return retMaterialLst;
        }
        /// <summary>
        /// 通过名字或编号取出若干材料
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public List<ResMaterialEntity> GetMaterialList(string findText)
        {
            // Searches this library and all related libraries. A blank search text gives null
            // instead of an empty list.
            if (findText.IsBlank())
                return null;

            List<ResMaterialEntity> managerMaterialLst = GetManagerMaterialList();
            if (null == managerMaterialLst)
                return null;
            List<ResMaterialEntity> retMaterialLst = new List<ResMaterialEntity>();
            foreach (ResMaterialEntity entity in managerMaterialLst)
            {
                FindMaterialEntity(retMaterialLst, entity, findText);
            }
            return retMaterialLst;
        }
        private void FindMaterialEntity(List<ResMaterialEntity> materialList, ResMaterialEntity materialEntity, string findText)
        {
            if (materialList == null || null == materialEntity)
                return;
            // Matching is case-insensitive and by substring on code, name or spec. Example: "ab"
            // matches the code "XAB1".
            if (materialEntity.MaterialCode.ToUpper().Contains(findText.ToUpper()) || materialEntity.MaterialName.ToUpper().Contains(findText.ToUpper())
                || materialEntity.ItemSpec.ToUpper().Contains(findText.ToUpper()))
            {
                // Once the list holds 4000 entries, later matches are silently dropped, so a broad
                // search returns at most 4000 materials.
                if (materialList.Count < 4000)//限制4000条
                {
                    materialList.Add(materialEntity);
                }
            }
        }
        /// <summary>
        /// 查找单个章节下的材料，可以通过名字或编号
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public List<ResMaterialEntity> GetMaterialList(ResMaterialCatalogEntity materialCatalog, string strCode = "", string strName = "")
        {
            // Searches a single catalog and not the related libraries. Null is returned when the
            // catalog is null or when both the code and the name are blank.
            if (null == materialCatalog || (strCode.IsBlank() && strName.IsBlank()))
                return null;
            List<ResMaterialEntity> managerMaterialLst = GetCatalogMateriallst(materialCatalog);
            if (null == managerMaterialLst)
                return null;
            List<ResMaterialEntity> retMaterialLst = new List<ResMaterialEntity>();
            foreach (ResMaterialEntity entity in managerMaterialLst)
            {
                ResMaterialEntity materialEntity = entity;
                // The first pass uses the code when one is given and the name otherwise.
                // FindMaterialEntity still matches that text against code, name and spec alike.
                string code = strCode.IsBlank() ? strName : strCode;
                FindMaterialEntity(retMaterialLst, materialEntity, code);
            }

            // 不存在，直接将存在编号的材料返回即可
            if (strName.IsBlank() || strCode.IsBlank())
                return retMaterialLst;

            // 名称以及编号都存在，则剔除，编号存在，名称是空的材料
            for (int index = retMaterialLst.Count - 1; index >= 0; --index)
            {
                ResMaterialEntity materialEntity = retMaterialLst[index];
                if (null == materialEntity)
                {
                    continue;
                }
                if (!materialEntity.MaterialName.ToUpper().Contains(strName.ToUpper()))//名字不为空时,只加入在编号和名称都匹配的材料,如果名称为空,都加入编号匹配的材料
                {
                    retMaterialLst.RemoveAt(index);// 清除编号存在，名称是空的材料，上层代码需求引起的。
                }
            }

            return retMaterialLst;
        }

        public List<MaterialLibManager> GetRelationManagerList()
        {
            return m_relationManagerList;
        }

        public void ClearRelationManager()
        {
            // Links to libraries that ResourceContainerSingleton no longer reports as in use are
            // dropped. Walking backward keeps RemoveAt from skipping entries.
            for (int index = m_relationManagerList.Count - 1; index >= 0; --index)
            {
                if (!ResourceContainerSingleton.getInstance().IsUsingResourceLib(m_relationManagerList[index].MaterialLibPath))
                {
                    m_relationManagerList[index] = null;
                    m_relationManagerList.RemoveAt(index);
                }
            }
        }

        //判断关联库是否是已知的
        private bool IsRelation(string path)
        {
            foreach (MaterialLibManager manager in m_relationManagerList)
            {
                if (CommonFunctions.FilePathEquals(manager.MaterialLibPath, path))
                {
                    return true;
                }
            }
            return false;
        }

        private void AddRelationManager(MaterialLibManager manager)
        {
            // Ignores the manager itself and any manager whose file path equals one already linked
            // according to CommonFunctions.FilePathEquals.
            if (this == manager)
                return;
            bool bHas = false;
            foreach (MaterialLibManager inListManager in m_relationManagerList)
            {
                if (CommonFunctions.FilePathEquals(inListManager.MaterialLibPath, manager.MaterialLibPath))
                {
                    bHas = true;
                }
            }
            if (!bHas)
            {
                m_relationManagerList.Add(manager);
            }
        }
        //添加关联库
        public void AddRelationManager(string relationFilePath)
        {
            //判断是否是已知的
            if (IsRelation(relationFilePath)) return;

            bool bOpen = false;
            // Returns the manager already held by the resource container for this path, or loads a
            // new one from the file.
            MaterialLibManager managerRelation = OpenRelationLib(relationFilePath, ref bOpen);

            AddRelationManager(managerRelation);
            // The link is made in both directions, so each library's lookups and price setting
            // reach the other.
            managerRelation.AddRelationManager(this);
        }
        //初始化关联库
        public void InitRelationManager(string relationName)
        {
            if (relationName.IsBlank()) return;
            // Each '|'-separated name is turned into a full path under SystemPath.MeterialLib with
            // the resource file extension. Names whose file does not exist are skipped.
            string[] fileNames = relationName.Split('|');
            foreach (string file in fileNames)
            {
                string relationFilePath = SystemPath.MeterialLib + file + SystemPath.RESOURCE_FILE_TYPE;
                if (File.Exists(relationFilePath))
                {
                    AddRelationManager(relationFilePath);
                }
            }
        }

        private static MaterialLibManager OpenRelationLib(string relationPath, ref bool open)
        {
            // A manager already held by the container is reused as is, and open is set to true so
            // that Open does not load its relations again.
            object obj = ResourceContainerSingleton.getInstance().GetResourceByPath(relationPath);
            if (obj != null)
            {
                MaterialLibManager managerRelationNew = obj as MaterialLibManager;
                if (managerRelationNew != null)
                {
                    open = true;
                    return managerRelationNew;
                }
            }

            // A new manager parses the file and then starts the background chapter load. The open
            // flag stays false in this case.
            MaterialLibManager managerRelation = new MaterialLibManager();
            managerRelation.OpenMaterialLibFile(relationPath);
            managerRelation.LoadAllNodes();
            return managerRelation;
        }
        /// <summary>
        /// 打开材料库文件
        /// </summary>
        public static MaterialLibManager Open(string path, bool bZipFile = false)
        {
            // Sets the static zip flag before any loading, so the main file and every related file
            // opened during this call are read the same way.
            m_zipFile = bZipFile;
            bool bOpen = false;
            MaterialLibManager manager = OpenRelationLib(path, ref bOpen);
            if (!bOpen)
            {
                // Relations are set up only for a newly loaded library, because a reused manager
                // already has its links.
                manager.InitRelationManager(manager.m_relationLibName);
            }

            return manager;
        }
        /// <summary>
        /// 保存材料库文件
        /// </summary>
        public bool Save(string strLibPath = "", bool bZipFile = false)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            // An empty or whitespace-only path saves back to the path the library was loaded from
            // or created with.
            if (strLibPath.Trim().Equals(""))
            {
                strLibPath = MaterialLibPath;
            }
            XmlNodeExtend rootNode = doc.GetRootNode();
            if (null == rootNode)
            {
                rootNode = new XmlNodeExtend();
                rootNode.Name = "MATERIAL_LIB";
                doc.SetRootNode(rootNode);
            }
            // Nothing is written when SaveXmlStorage fails. Otherwise the result of the document
            // save is returned.
            if (!SaveXmlStorage(rootNode))
                return false;
            bool bReturn = false; 
            if (bZipFile)//保存压缩文件包库
            {
                // The compressed form stores the XML under a fixed entry name, the same one
                // OpenMaterialLibFile reads when the zip flag is set.
                bReturn = doc.Save(strLibPath, "关联库" + SystemPath.RESOURCE_FILE_TYPE, "", false, false);
            }
            else
            {
                bReturn = doc.Save(strLibPath, false, false);
            }
            ProgressBarExtend.UpdateStatus(100, 100, "正在写入库文件中", true);
            ProgressBarExtend.Hide();
            doc.Unload();
            doc = null;
            return bReturn;
        }
        public bool SaveUserDefineLib(string filePath)
        {
            bool oldStatus = bUserDefined;
            // The flag is set only for this save, so the written file is marked as user-defined
            // while this manager keeps its own state. The return value of Save is passed back.
            bUserDefined = true;
            bool bReturn = Save(filePath);
            bUserDefined = oldStatus;
            ProgressBarExtend.Hide();
            return bReturn;
        }
        public bool IsUserDefine()
        {
            return bUserDefined;
        }

        /// <summary>
        /// 根据名称获取章节类型libentity，
        /// </summary>
        /// <param name="strGuid"></param>
        /// <returns></returns>
        public ResMaterialCatalogEntity GetCataLogType(string strCatalogType)
        {
            ResMaterialCatalogEntity retEntity = null;
            // Null is returned for any name other than the three fixed catalog keys.
            if (MaterialCataLogDictionary.ContainsKey(strCatalogType))
            {
                retEntity = MaterialCataLogDictionary[strCatalogType];
            }
            return retEntity;
        }

        public bool InitMaterialLib(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            List<XmlNodeExtend> elementChildrenLit = node.GetChildrenByName("MATERIAL_CHAPTER");
            foreach (XmlNodeExtend child in elementChildrenLit)
            {
                // The chapter is attached to the first fixed catalog whose name is contained in
                // its 类别 attribute, checked in the order 甲供, 乙供, 自定义. A chapter whose type
                // contains none of them is still loaded but attached to no catalog.
                ResMaterialCatalogEntity entity = new ResMaterialCatalogEntity();
                string strChapter = child.GetAttribute("名称");
                string strType = child.GetAttribute("类别");
                if (strType.Contains("甲供"))
                {
                    MaterialCataLogDictionary["甲供"].AddChild(entity, -1);
                }
                else if (strType.Contains("乙供"))
                {
                    MaterialCataLogDictionary["乙供"].AddChild(entity, -1);
                }
                else if (strType.Contains("自定义"))
                {
                    MaterialCataLogDictionary["自定义"].AddChild(entity, -1);
                }
                //每个章节下的材料不在这里创建
                if (!entity.LoadXmlStorage(child))
                    return false;
            }
            return true;
        }

        public bool SetPriceList(List<string> priceList)
        {
            SetPrice(priceList);
            // Each manager applies the list against its own price dictionary, so each one can end
            // up with a different current price ID.
            foreach (MaterialLibManager manager in m_relationManagerList)
            {
                manager.SetPrice(priceList);
            }
            return true;
        }
        public List<string> GetPriceList()
        {
            List<string> ret = new List<string>();
            // One entry per manager, this one first. A null ID is skipped, but an empty ID is
            // still added.
            if (CurrentPriceID != null)
            {
                ret.Add(CurrentPriceID);
            }
            foreach (MaterialLibManager manager in m_relationManagerList)
            {
                if (manager.CurrentPriceID != null)
                {
                    ret.Add(manager.CurrentPriceID);
                }
            }
            return ret;
        }
        private bool SetPrice(List<string> priceList)
        {
            //需要设置新的价格类型
            foreach (string code in priceList)
            {
                // IDs that this library does not know are ignored. When several IDs match, the
                // last one in the list wins; for example ["P1","P2"] with both known leaves "P2".
                if (m_priceDictionary.ContainsKey(code))
                {
                    CurrentPriceID = code;
                }
            }
            return true;
        }

        public bool InitPriceList(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes)
                return false;
            XmlNodeExtend valueRoot = node.GetFirstChildByName("MATERIAL_PRICE_TYPE");
            if (null == valueRoot)
                return false;
            PriceLibRemark = valueRoot.GetAttribute("注释");
            foreach (XmlNodeExtend element in valueRoot.GetChildren())
            {
                ResPriceLibEntity entity = new ResPriceLibEntity();
                // A price library is added to the list only if it loads, but its ID and name go
                // into m_priceDictionary in any case.
                if (entity.LoadXmlStorage(element))
                {
                    priceLibEntityRoot.AddChild(entity, -1);
                }
                string strKey = element.GetAttribute("ID");
                string strValue = element.GetAttribute("名称");
                m_priceDictionary[strKey] = strValue;
                // The first ID read becomes the current price, unless a current ID was already
                // set.
                if (CurrentPriceID == "")//默认价格信息，第一个
                {
                    CurrentPriceID = strKey;
                }
            }
            return true;
        }
        /// <summary>
        /// 根据材料库的路径创建材料库
        /// </summary>
        /// <param name="strLibFullPath"></param>
        /// <returns></returns>
        public static MaterialLibManager CreatMaterialLib(string strLibFullPath)
        {
            // The new library is marked user-defined and written to disk at once, so the file
            // exists as soon as the manager is returned.
            MaterialLibManager retManager = new MaterialLibManager();
            retManager.bUserDefined = true;
            retManager.MaterialLibPath = strLibFullPath;
            retManager.Save(strLibFullPath);
            return retManager;
        }
        /// <summary>
        /// 判断该材料库是否已打开
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsResourceFileOpen(string filePath)
        {
            // Open state is taken from ResourceContainerSingleton, not from any field of this
            // class.
            if (ResourceContainerSingleton.getInstance().IsUsingResourceLib(filePath))
            {
                return true;
            }
            return false;
        }
        private bool OpenMaterialLibFile(string path)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            // The zip flag set by the last Open decides whether the path is read as a compressed
            // package with the fixed entry name or as a plain XML file.
            if (m_zipFile)//用压缩文件包加载，需要加密，并需指定压缩文件包名
            {
                if (!doc.Load(path, "关联库" + SystemPath.RESOURCE_FILE_TYPE))
                    return false;
            }
            else
            {
                if (!doc.Load(path))
                    return false;
            }
            // The path is recorded only after the document loads, so a file that cannot be read
            // leaves MaterialLibPath unchanged.
            MaterialLibPath = path;

            XmlNodeExtend rootNode = doc.GetRootNode();
            if (null ==  rootNode)
                return false;
            if (LoadXmlStorage(rootNode))
            {
                doc.Unload();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据章节存储材料数据
        /// </summary>
        private void SaveResourceCatalogData( XmlNodeExtend node)
        {
            // Only the direct children of each fixed catalog are written, each as one
            // MATERIAL_CHAPTER node carrying its ChapterType. A chapter is added only when its own
            // SaveXmlStorage succeeds.
            foreach (ResMaterialCatalogEntity entityLib in m_materialCataLogDictionary.Values)
            {
                foreach (ResMaterialCatalogEntity entity in entityLib.Children)
                {
                   //创建节点
                    XmlNodeExtend leaf = new XmlNodeExtend();
                    leaf.Name = "MATERIAL_CHAPTER";
                    leaf.SetAttribute("类别", entity.ChapterType);

                    if (entity.SaveXmlStorage(leaf))
                    {
                        node.AddChild(leaf);
                    }
                }
            }
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes)
                return false;
            // Attributes are read under the same names that SaveXmlStorage writes. Price types are
            // read before chapters, and true is returned even if either step fails.
            MaterialLibName = node.GetAttribute("名称");
            bUserDefined = node.GetAttribute("是否自定义").ToBool();
            m_relationLibName = node.GetAttribute("关联库");
            InitPriceList(node);
            InitMaterialLib(node);
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("名称", MaterialLibName);
            node.SetAttribute("是否自定义", bUserDefined.ToString());
            node.SetAttribute("关联库", m_relationLibName.ToString());
            ProgressBarExtend.UpdateStatus(100, 50, "正在保存材料库节点", true);
            SaveResourceCatalogData(node);
            // Chapters are written before the price types. The price node is reused if the node
            // already has one and created otherwise, and each price library becomes an ITEM child
            // that InitPriceList reads back.
            XmlNodeExtend itemRoot = node.GetFirstChildByName("MATERIAL_PRICE_TYPE");
            if (null == itemRoot)
            {
                itemRoot = new XmlNodeExtend();
                itemRoot.Name = "MATERIAL_PRICE_TYPE";
            }
            itemRoot.SetAttribute("注释", PriceLibRemark);
            node.AddChild(itemRoot);
            foreach (ResPriceLibEntity libEntity in priceLibEntityRoot.Children)
            {
                XmlNodeExtend element = new XmlNodeExtend();
                element.Name = "ITEM";
                if (libEntity.SaveXmlStorage(element))
                {
                    itemRoot.AddChild(element);
                }
            }
            ProgressBarExtend.UpdateStatus(100, 70, "正在保存材料库价格", true);
            return true;
        }
    }
}
