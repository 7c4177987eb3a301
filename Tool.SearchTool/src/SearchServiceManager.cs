/*
 * Searches a project's quantity entities for a keyword and returns the matches as children of a
 * result root. SearchProjectDetail clears the root, SearchQuantity chooses which category lists to
 * gather based on the requested QuantityType, and each Get*List method passes every candidate
 * through FindQuantityEntity, which keeps case-insensitive substring matches on code, name or, for
 * materials, specification. Bills and combinations come from the project's own getters, while the
 * other categories are collected by walking a temporary root built over six quantity tables. The
 * result root is one instance kept by the manager and reused across searches, so a reference
 * returned earlier shows the contents of the latest search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Model.ProjectModel;

namespace Tool.SearchTool
{
    /// <summary>
    /// 查询服务管理
    /// </summary>
   public class SearchServiceManager
    {
       /// <summary>
       /// 工程文件监视列表,在列表中的，可以觉得公程是否被更改
       /// </summary>
       private List<string> m_projectList = new List<string>();

       private List<string> ProjectList
       {
           get { return m_projectList; }
           set { value=m_projectList; }
       }

       /// <summary>
       /// 当前工程列表,宏观成功查看的工程
       /// </summary>
       public List<string> LocalProjectList = new List<string>();

       public SearchServiceManager()
       {
           ProjectList.Clear();
       }

       /// <summary>
       /// Shared result root; each SearchProjectDetail call with a project clears its children and
       /// refills them, so callers holding it see the new results.
       /// </summary>
       SearchDetailResultEntity SearchQuantityRoot = new SearchDetailResultEntity(null);

       /// <summary>
       /// 查找
       /// </summary>
       /// <param name="searchDetail"></param>
       /// <returns></returns>
       public bool FindQuantity(SearchDetailEntity searchDetail)
       {
           // Returns true when at least one entity matches; a missing project gives false without
           // searching.
           if (null == searchDetail.Project)
               return false;

           List<QuantityBaseEntity> quantityList = SearchQuantity(searchDetail.Project,searchDetail);
           if (quantityList.Count > 0)
           {
               return true;
           }
           return false;
           
       }

       /// <summary>
       /// 工程级的搜索
       /// </summary>
       /// <param name="searchDetail"></param>
       /// <returns></returns>
       public SearchDetailResultEntity SearchProjectDetail(SearchDetailEntity searchDetail)
       {
           // With no project the root is returned untouched, still holding the children from any
           // previous search.
           if (null == searchDetail.Project)
               return SearchQuantityRoot;

           SearchQuantityRoot.Children.Clear();
           List<QuantityBaseEntity> quantityList=  SearchQuantity(searchDetail.Project, searchDetail);
           if (quantityList.Count > 0)
           {
               // Each match becomes one child result whose ProjectPath is copied from
               // searchDetail.SearchPath.
               InitSearDetailInfo(quantityList, searchDetail.SearchPath, SearchQuantityRoot);
           }
           return SearchQuantityRoot;           
       }

       private void InitSearDetailInfo(List<QuantityBaseEntity> quantityList, string filePath, SearchDetailResultEntity quantityRoot)
       {
           foreach (QuantityBaseEntity var in quantityList)
           {
               SearchDetailResultEntity child = new SearchDetailResultEntity(var);
               child.ProjectPath = filePath;
               quantityRoot.AddChild(child);
           }
       }

       private List<QuantityBaseEntity> SearchQuantity(ProjectEntity project, SearchDetailEntity searchDetail)
       {
           List<QuantityBaseEntity> quantityList = new List<QuantityBaseEntity>();
           // Any QuantityType not named in these branches returns the empty list created above;
           // MIXTURERATIO is reachable only through an explicit request, since the all-types
           // search does not call GetMixTureRatioList.
           if (searchDetail.QuantityType == DefineEnum.QuantityType.BILL)
           {
                quantityList = GetBillList(project, searchDetail.keyWord);
           }
           else if (searchDetail.QuantityType == DefineEnum.QuantityType.COMBINATION)
           {
               quantityList = GetCombinationList(project, searchDetail.keyWord);
           }
           else if (searchDetail.QuantityType == DefineEnum.QuantityType.RATION)
           {
               quantityList = GetRationList(project, searchDetail.keyWord);
           }
           else if (searchDetail.QuantityType == DefineEnum.QuantityType.MATERIAL)
           {
               quantityList = GetMaterialList(project, searchDetail.keyWord);
           }
           else if (searchDetail.QuantityType == DefineEnum.QuantityType.MIXTURERATIO)
           {
               quantityList = GetMixTureRatioList(project, searchDetail.keyWord);
           }
           else if (searchDetail.QuantityType == DefineEnum.QuantityType.EQUIPMENT)
           {
               quantityList = GetEquipmentList(project, searchDetail.keyWord);
           }
           else if (searchDetail.QuantityType == DefineEnum.QuantityType.SINGLEFEE)
           {
               quantityList = GetOnlyFeeList(project, searchDetail.keyWord);
           }
           else if (searchDetail.QuantityType == DefineEnum.QuantityType.UNKNOW_TYPE)
           {
               quantityList = SearchAllQuantity(project, searchDetail);
           }
           return quantityList;
       }

       /// <summary>
       /// 查询全部工程量
       /// </summary>
       /// <param name="project"></param>
       /// <param name="searchDetail"></param>
       /// <returns></returns>
       private List<QuantityBaseEntity> SearchAllQuantity(ProjectEntity project, SearchDetailEntity searchDetail)
       {
           // Results are concatenated in the order combinations, bills, single fees, rations,
           // materials, equipment; each category list is capped separately at 8000, so the total
           // can reach 6 × 8000 = 48000 entries.
           List<QuantityBaseEntity> quantityList = new List<QuantityBaseEntity>();

           List<QuantityBaseEntity> list = null;
    
           list = GetCombinationList(project,searchDetail.keyWord);
           quantityList.AddRange(list);

           list = GetBillList(project, searchDetail.keyWord);
           quantityList.AddRange(list);

           list = GetOnlyFeeList(project, searchDetail.keyWord);
           quantityList.AddRange(list);

           list = GetRationList(project, searchDetail.keyWord);
           quantityList.AddRange(list);

           list = GetMaterialList(project, searchDetail.keyWord);
           quantityList.AddRange(list);

           list = GetEquipmentList(project, searchDetail.keyWord);
           quantityList.AddRange(list);
        
           return quantityList;
       }

       private List<QuantityBaseEntity> GetCombinationList(ProjectEntity projectEntity, string findText)
       {
           List<CombinationEntity> combList = projectEntity.GetAllCombination();

           // This returns an empty list when the project has no combination list.
           if (null==combList)
           {
               return new List<QuantityBaseEntity>();
           }

           List<QuantityBaseEntity> combinationable = new List<QuantityBaseEntity>();
           foreach (CombinationEntity item in combList )
           {
               FindQuantityEntity(combinationable, item, findText);
           }
           return combinationable;
       }

       private List<QuantityBaseEntity> GetBillList(ProjectEntity projectEntity, string findText)
       {
           List<BillEntity> billList = projectEntity.GetAllBill(true);

           // A project with no bill list gives an empty result instead of failing in the loop
           // below.
           if (null == billList)
           {
               return new List<QuantityBaseEntity>();
           }

           List<QuantityBaseEntity> billequipables = new List<QuantityBaseEntity>();
           foreach (BillEntity item in billList)
           {
               FindQuantityEntity(billequipables, item, findText);
           }

           return billequipables;
       }

       /// <summary>
       /// Material, mixture ratio, equipment, single fee and ration searches share one pattern:
       /// collect that type from the quantity tables, then keep the keyword matches.
       /// </summary>
       private List<QuantityBaseEntity> GetMaterialList(ProjectEntity projectEntity, string findText)
       {
           List<QuantityBaseEntity> quantityList = GetQuantityList(projectEntity, DefineEnum.QuantityType.MATERIAL);
           List<QuantityBaseEntity> equipables = new List<QuantityBaseEntity>();
           foreach (QuantityBaseEntity item in quantityList)
           {
               FindQuantityEntity(equipables, item, findText);
           }
           return equipables;
       }

       private List<QuantityBaseEntity> GetMixTureRatioList(ProjectEntity projectEntity, string findText)
       {
           List<QuantityBaseEntity> quantityList = GetQuantityList(projectEntity, DefineEnum.QuantityType.MIXTURERATIO);
           List<QuantityBaseEntity> equipables = new List<QuantityBaseEntity>();
           foreach (QuantityBaseEntity item in quantityList)
           {
               FindQuantityEntity(equipables, item, findText);
           }
           return equipables;
       }

       private List<QuantityBaseEntity> GetEquipmentList(ProjectEntity projectEntity, string findText)
       {
           List<QuantityBaseEntity> quantityList = GetQuantityList(projectEntity, DefineEnum.QuantityType.EQUIPMENT);
           List<QuantityBaseEntity> equipables = new List<QuantityBaseEntity>();
           foreach (QuantityBaseEntity item in quantityList)
           {
               FindQuantityEntity(equipables, item, findText);
           }
           return equipables;
       }

       private List<QuantityBaseEntity> GetOnlyFeeList(ProjectEntity projectEntity, string findText)
       {
           List<QuantityBaseEntity> quantityList = GetQuantityList(projectEntity, DefineEnum.QuantityType.SINGLEFEE);
           List<QuantityBaseEntity> equipables = new List<QuantityBaseEntity>();
           foreach (QuantityBaseEntity item in quantityList)
           {
               FindQuantityEntity(equipables, item, findText);
           }
           return equipables;
       }
       private List<QuantityBaseEntity> GetRationList(ProjectEntity projectEntity, string findText)
       {
           List<QuantityBaseEntity> quantityList = GetQuantityList(projectEntity, DefineEnum.QuantityType.RATION);
           List<QuantityBaseEntity> equipables = new List<QuantityBaseEntity>();
           foreach (QuantityBaseEntity item in quantityList)
           {
               FindQuantityEntity(equipables, item, findText);
           }
           return equipables;
       }

       /// <summary>
       /// 工具查找功能
       /// </summary>
       /// <param name="quantityList">查找结果列表</param>
       /// <param name="quantityEntity">工程量实体</param>
       /// <param name="findText">查找字符</param>
       private void FindQuantityEntity(List<QuantityBaseEntity> quantityList, 
           QuantityBaseEntity quantityEntity, string findText)
       {
           // A null list, entity or keyword adds nothing; an empty keyword matches every entity,
           // since every string contains the empty string.
           if (quantityList == null || quantityEntity == null || null == findText)
           {
               return;
           }
           // Both sides are upper-cased so matching ignores case, for example keyword "ab" matches
           // code "XAB1"; the && ensures the MaterialEntity cast is made only when TypeID is
           // MATERIAL.
           if (quantityEntity.Code.ToUpper().Contains(findText.ToUpper()) 
               || quantityEntity.Name.ToUpper().Contains(findText.ToUpper())
               || (quantityEntity.TypeID == DefineEnum.QuantityType.MATERIAL 
               && (quantityEntity as MaterialEntity).Specification.ToUpper().Contains(findText.ToUpper())))
           {
               // Once a list holds 8000 entries further matches are silently dropped, although the
               // remaining candidates are still checked.
               if (quantityList.Count < 8000)
               {
                   quantityList.Add(quantityEntity);
               }
           }
       }

       /// <summary>
       /// Builds a fresh TOP root from the factory, attaches the project's six quantity tables as
       /// its children, then enumerates the tree and keeps only entities of the requested type
       /// whose IsAuto flag is false.
       /// </summary>
       private List<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity, DefineEnum.QuantityType type)
       {
           QuantityBaseEntity quantityRootEntity = QuantityFactory.GetInstance(DefineEnum.QuantityType.TOP, projectEntity);
           quantityRootEntity.Children.Add(projectEntity.BuildQuantityTable);
           quantityRootEntity.Children.Add(projectEntity.InstallQuantityTable);
           quantityRootEntity.Children.Add(projectEntity.BackoutQuantityTable);
           quantityRootEntity.Children.Add(projectEntity.MainQuantityTable);
           quantityRootEntity.Children.Add(projectEntity.OverheadLinesQuantityTable);
           quantityRootEntity.Children.Add(projectEntity.CablesQuantityTable);

           List<QuantityBaseEntity> tmpList = new List<QuantityBaseEntity>();
           foreach (QuantityBaseEntity item in quantityRootEntity.GetEnumerator())
           {
               if (item.TypeID == type && !item.IsAuto)
               {
                     tmpList.Add(item);
               }
           }
           return tmpList;
       }
    }
}
