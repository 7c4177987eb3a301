/*
 * Turns a typed keyword into a short list of matching resources for display.
 * GetResourceDataByKeyWord rebuilds a three-column DataTable (GUID, Code, Name) and pulls the full
 * list for the chosen quantity type from the resource control. It keeps up to ten matches by code
 * or by name, writes one row per match through the FillData overload for that entity type, and
 * returns the matched entities through a ref parameter. Name matching also tries a string of
 * pinyin initials built by GetShortString and GetShortChar. searchEntity maps a GUID from the
 * table back to its entity in that returned list.
 */
using Base.BaseData;
using Base.CustomControls;
using Model.ResourceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace UI.ResourceManager
{
    public class ResourceQuery
    {
        #region 常量

        /// <summary>
        /// Upper bound on matches kept per search; each scan loop breaks once its match count
        /// reaches it, and the combination search passes it on as the limit.
        /// </summary>
        private const int QUERY_LIST_COUNT = 10;
        #endregion


        /// <summary>
        /// Returns the table m_queryData filled with the matches, or null when the control has no
        /// list for the type. resultList receives the typed list of matched entities, so a chosen
        /// row's GUID can be resolved with searchEntity using the same quantityType. Matches keep
        /// source-list order and are not ranked.
        /// </summary>
        public DataTable GetResourceDataByKeyWord(string inputStr, DefineEnum.QuantityType quantityType, UserControlResourceManager ucResourceSelect, InputType inputType, ref object resultList)
        {
            // The table is rebuilt first, so every call starts empty, and even a null return
            // leaves an empty table in the field.
            InitQueryData();
            // The input is folded to upper case once, so comparisons against uppercased candidates
            // below ignore case; a null input throws here.
            inputStr = inputStr.ToUpper();
            switch (quantityType)
            {

                case DefineEnum.QuantityType.RATION:
                    List<ResRationEntity> ResRationList = ucResourceSelect.GetAllRation();
                    // With no source list there is nothing to search: null is returned and
                    // resultList keeps whatever it held before.
                    if (ResRationList == null)
                    {
                        return null;
                    }
                    resultList = new List<ResRationEntity>();
                    List<ResRationEntity> rationResultList = resultList as List<ResRationEntity>;
                    ResRationEntity ResRationEntityTemp = null;
                    ResMaterialEntity ResMaterialEntityTemp = null;
                    if (inputType == InputType.CODE)
                    {
                        // j walks the source list while k counts matches; with 50 rations matching
                        // at several indexes, the loop stops right after the tenth match is added
                        // and leaves the rest unscanned.
                        for (int j = 0, k = 0; j < ResRationList.Count; j++)
                        {
                            ResRationEntityTemp = ResRationList[j];
                            // This is a substring match anywhere in the code; the stored Code is
                            // not uppercased here, so only its uppercase letters can match the
                            // folded input.
                            if (ResRationEntityTemp.Code.IndexOf(inputStr) >= 0)
                            {
                                rationResultList.Add(ResRationEntityTemp);
                                k++;
                            }
                            if (k >= QUERY_LIST_COUNT) break;

                        }
                    }
                    else
                    {
                        for (int j = 0, k = 0; j < ResRationList.Count; j++)
                        {
                            ResRationEntityTemp = ResRationList[j];
                            // A name matches if the input occurs in the trimmed, uppercased name
                            // or in its initials string. For a name of two Chinese characters
                            // whose initials come out as g and j, GetShortString yields "gj",
                            // uppercased to "GJ", so typing "gj" finds it.
                            if (ResRationEntityTemp.Name.Trim().ToUpper().IndexOf(inputStr.ToUpper()) >= 0 || GetShortString(ResRationEntityTemp.Name.Trim()).ToUpper().IndexOf(inputStr) >= 0)
                            {
                                rationResultList.Add(ResRationEntityTemp);
                                k++;
                            }
                            if (k >= QUERY_LIST_COUNT) break;

                        }
                    }
                    FillData(rationResultList);
                    resultList = rationResultList;
                    break;
                case DefineEnum.QuantityType.MATERIAL:
                // Equipment shares the material library and matching, and searchEntity treats it
                // the same way.
                case DefineEnum.QuantityType.EQUIPMENT:

                    List<ResMaterialEntity> ResMaterialList = ucResourceSelect.GetAllMaterial();
                    if (ResMaterialList == null)
                    {
                        return null;
                    }
                    resultList = new List<ResMaterialEntity>();
                    List<ResMaterialEntity> materialResultList = resultList as List<ResMaterialEntity>;
                    if (inputType == InputType.CODE)
                    {
                        for (int j = 0, k = 0; j < ResMaterialList.Count; j++)
                        {
                            ResMaterialEntityTemp = ResMaterialList[j];
                            // Here both the material code and the input are uppercased, so the
                            // code match ignores case.
                            if (ResMaterialEntityTemp.MaterialCode.ToUpper().IndexOf(inputStr) >= 0)
                            {
                                materialResultList.Add(ResMaterialEntityTemp);
                                k++;
                            }
                            if (k >= QUERY_LIST_COUNT) break;
                        }
                    }
                    else
                    {
                        for (int j = 0, k = 0; j < ResMaterialList.Count; j++)
                        {
                            ResMaterialEntityTemp = ResMaterialList[j];
                            // Name and spec are joined with a space and trimmed, the same text
                            // FillData writes to the Name column, so the search matches what the
                            // user sees. When ItemSpec is empty, the trailing space is trimmed
                            // away.
                            if ((ResMaterialEntityTemp.MaterialName + " " + ResMaterialEntityTemp.ItemSpec).Trim().ToUpper().IndexOf(inputStr) >= 0 || GetShortString((ResMaterialEntityTemp.MaterialName + " " + ResMaterialEntityTemp.ItemSpec).Trim()).ToUpper().IndexOf(inputStr) >= 0)
                            {
                                materialResultList.Add(ResMaterialEntityTemp);
                                k++;
                            }
                            if (k >= QUERY_LIST_COUNT) break;
                        }
                    }
                    FillData(materialResultList);
                    resultList = materialResultList;
                    break;
                case DefineEnum.QuantityType.MIXTURERATIO:
                    // Mixture ratios come from GetALLMIXLSM and are matched like materials, with
                    // SpecType in place of ItemSpec.
                    List<ResLSMEntity> ResLSMEntityList = ucResourceSelect.GetALLMIXLSM();
                    if (ResLSMEntityList == null)
                    {
                        return null;
                    }
                    resultList = new List<ResLSMEntity>();
                    List<ResLSMEntity> resLSMResultList = resultList as List<ResLSMEntity>;
                    ResLSMEntity ResLSMEntityTemp;
                    if (inputType == InputType.CODE)
                    {
                        for (int j = 0, k = 0; j < ResLSMEntityList.Count; j++)
                        {
                            ResLSMEntityTemp = ResLSMEntityList[j];
                            if (ResLSMEntityTemp.Code.ToUpper().IndexOf(inputStr) >= 0)
                            {
                                resLSMResultList.Add(ResLSMEntityTemp);
                                k++;
                            }
                            if (k >= QUERY_LIST_COUNT) break;

                        }
                    }
                    else
                    {
                        for (int j = 0, k = 0; j < ResLSMEntityList.Count; j++)
                        {
                            ResLSMEntityTemp = ResLSMEntityList[j];
                            if ((ResLSMEntityTemp.Name + " " + ResLSMEntityTemp.SpecType).Trim().ToUpper().IndexOf(inputStr) >= 0 || GetShortString((ResLSMEntityTemp.Name + " " + ResLSMEntityTemp.SpecType).Trim()).ToUpper().IndexOf(inputStr) >= 0)
                            {
                                resLSMResultList.Add(ResLSMEntityTemp);
                                k++;
                            }
                            if (k >= QUERY_LIST_COUNT) break;
                        }
                    }
                    FillData(resLSMResultList);
                    resultList = resLSMResultList;
                    break;
                // Single fees follow the ration pattern: a substring match on Code as stored, or a
                // name match on the trimmed Name or its initials.
                case DefineEnum.QuantityType.SINGLEFEE:
                    List<ResSingleFeeEntity> resSingleFeeGroupList = ucResourceSelect.GetAllSingleFee();
                    if (resSingleFeeGroupList == null)
                    {
                        return null;
                    }
                    resultList = new List<ResSingleFeeEntity>();
                    List<ResSingleFeeEntity> resSingleFeeResultList = resultList as List<ResSingleFeeEntity>;
                    ResSingleFeeEntity ResSingleFeeEntityTemp;
                    if (inputType == InputType.CODE)
                    {
                        for (int j = 0, k = 0; j < resSingleFeeGroupList.Count; j++)
                        {
                            ResSingleFeeEntityTemp = resSingleFeeGroupList[j];
                            if (ResSingleFeeEntityTemp.Code.IndexOf(inputStr.ToUpper()) >= 0)
                            {
                                resSingleFeeResultList.Add(ResSingleFeeEntityTemp);
                                k++;
                            }
                            if (k >= QUERY_LIST_COUNT) break;
                        }
                    }
                    else
                    {
                        for (int j = 0, k = 0; j < resSingleFeeGroupList.Count; j++)
                        {
                            ResSingleFeeEntityTemp = resSingleFeeGroupList[j];
                            if (ResSingleFeeEntityTemp.Name.Trim().ToUpper().IndexOf(inputStr) >= 0 || GetShortString(ResSingleFeeEntityTemp.Name.Trim()).ToUpper().IndexOf(inputStr) >= 0)
                            {
                                resSingleFeeResultList.Add(ResSingleFeeEntityTemp);
                                k++;
                            }
                            if (k >= QUERY_LIST_COUNT) break;
                        }
                    }
                    FillData(resSingleFeeResultList);
                    resultList = resSingleFeeResultList;
                    break;
                // Standard designs are searched by the control rather than scanned here; 0 is
                // passed for code input and 1 otherwise, with QUERY_LIST_COUNT as the limit.
                case DefineEnum.QuantityType.COMBINATION:
                    List<ResStandardDesignEntity> standardResultList = new List<ResStandardDesignEntity>();
                    if (inputType == InputType.CODE)
                    {
                        standardResultList = ucResourceSelect.FindStandardDesignListByCodeName(0, inputStr.ToUpper(), QUERY_LIST_COUNT);
                    }
                    else
                    {
                        standardResultList = ucResourceSelect.FindStandardDesignListByCodeName(1, inputStr.ToUpper(), QUERY_LIST_COUNT);
                    }
                    // The control's result may be null. FillData then adds nothing, resultList
                    // becomes null and the empty table is still returned.
                    FillData(standardResultList);
                    resultList = standardResultList;
                    break;
            }
            // The returned object stays in m_queryData until the next call replaces it with a new
            // table, so a table already handed out is not changed by later searches.
            return m_queryData;
        }

        #region 设置datatable结构
        /// <summary>
        /// Replaces m_queryData with a new, empty table of three string columns; the FillData
        /// overloads depend on these column names.
        /// </summary>
        private void InitQueryData()
        {
            m_queryData = new System.Data.DataTable();
            // GUID gets no caption, so its caption stays the column name; it carries the
            // StorageGuid that searchEntity matches on.
            System.Data.DataColumn GUIDColumn = m_queryData.Columns.Add("GUID", System.Type.GetType("System.String"));
            System.Data.DataColumn CodeColumn = m_queryData.Columns.Add("Code", System.Type.GetType("System.String"));
            CodeColumn.Caption = "编号";
            System.Data.DataColumn NameColumn = m_queryData.Columns.Add("Name", System.Type.GetType("System.String"));
            NameColumn.Caption = "名称";
        }
        #endregion

        #region 获取汉字首字母
        /// <summary>
        /// Builds an initials string by copying printable ASCII (codes 32 to 126) unchanged and
        /// passing every other character to GetShortChar. So "A1" followed by two Chinese
        /// characters yields "A1" plus two letters, or the characters themselves where no range
        /// matches.
        /// </summary>
        public string GetShortString(string strOld)
        {
            string strNew = "";
            try
            {
                // A null strOld throws here and the catch returns an empty string; a later
                // exception, such as from the encoding lookup, returns the prefix built so far.
                char[] cs = strOld.ToCharArray();
                foreach (char c in cs)
                {
                    //编码区位号：01-09、10-15 、88-94、16-55 、56-87  
                    //编码 0xA1A1-A9FE、B0A1-B0F7、F7FE-FEFE、B8A1-D7F9、D8A1-F7FE  
                    //编码范围&偏移量区间 0xA1A1--0xA9FE
                    if (c >= 32 && c <= 126)
                    { strNew += c; }
                    else
                    {
                        strNew += GetShortChar(c.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                return strNew;
            }
            return strNew;
        }

        //部分汉字提取拼音码首位
        public string GetShortChar(string c)
        {
            // The ranges below are GB2312 code values, so the character is encoded as GB2312 (code
            // page 936; not the system code page, which is UTF-8 under Mono).
            byte[] array = new byte[2];
            array = System.Text.Encoding.GetEncoding(936).GetBytes(c);
            // A character that encodes to a single byte is returned unchanged.
            if (array.Length < 2) return c;
            // The first two bytes form one big-endian value; bytes 200 and 10 give 200*256+10 =
            // 51210, which falls in the 50906 to 51386 branch and returns "q".
            int i = array[0] * 256 + array[1];
            // The ranges are tested in ascending order and do not overlap. No branch returns i, u
            // or v, and any value outside 45217 to 55289 returns the input character. Results are
            // lowercase, and callers uppercase them before comparing.
            if (i >= 45217 && i <= 45252) { return "a"; }
            else if (i >= 45253 && i <= 45760) { return "b"; }
            else if (i >= 45761 && i <= 46317) { return "c"; }
            else if (i >= 46318 && i <= 46825) { return "d"; }
            else if (i >= 46826 && i <= 47009) { return "e"; }
            else if (i >= 47010 && i <= 47296) { return "f"; }
            else if (i >= 47297 && i <= 47613) { return "g"; }
            else if (i >= 47614 && i <= 48118) { return "h"; }
            else if (i >= 48119 && i <= 49061) { return "j"; }
            else if (i >= 49062 && i <= 49323) { return "k"; }
            else if (i >= 49324 && i <= 49895) { return "l"; }
            else if (i >= 49896 && i <= 50370) { return "m"; }
            else if (i >= 50371 && i <= 50613) { return "n"; }
            else if (i >= 50614 && i <= 50621) { return "o"; }
            else if (i >= 50622 && i <= 50905) { return "p"; }
            else if (i >= 50906 && i <= 51386) { return "q"; }
            else if (i >= 51387 && i <= 51445) { return "r"; }
            else if (i >= 51446 && i <= 52217) { return "s"; }
            else if (i >= 52218 && i <= 52697) { return "t"; }
            else if (i >= 52698 && i <= 52979) { return "w"; }
            else if (i >= 52980 && i <= 53688) { return "x"; }
            else if (i >= 53689 && i <= 54480) { return "y"; }
            else if (i >= 54481 && i <= 55289) { return "z"; }
            else return c;
        }

        #endregion

        #region 设置各种查询信息
        /// <summary>
        /// Each FillData overload appends to the current m_queryData, so InitQueryData must have
        /// run first; on a new instance the field is still null and this throws. Rows are only
        /// added, so calling twice duplicates them.
        /// </summary>
        public void FillData(List<ResRationEntity> rationResultList)
        {
            for (int i = 0; i < rationResultList.Count; i++)
            {
                System.Data.DataRow row = m_queryData.NewRow();
                row.SetField("GUID", rationResultList[i].StorageGuid);
                row.SetField("Code", rationResultList[i].Code);
                row.SetField("Name", rationResultList[i].Name);
                m_queryData.Rows.Add(row);
            }
        }
        /// <summary>
        /// Name and spec are joined with a space and trimmed, the same text the name search matches
        /// against.
        /// </summary>
        public void FillData(List<ResMaterialEntity> materialResultList)
        {
            for (int i = 0; i < materialResultList.Count; i++)
            {
                System.Data.DataRow row = m_queryData.NewRow();
                row.SetField("GUID", materialResultList[i].StorageGuid);
                row.SetField("Code", materialResultList[i].MaterialCode);
                row.SetField("Name", (materialResultList[i].MaterialName + " " + materialResultList[i].ItemSpec).Trim());
                m_queryData.Rows.Add(row);
            }
        }
        public void FillData(List<ResLSMEntity> resLSMResultList)
        {
            for (int i = 0; i < resLSMResultList.Count; i++)
            {
                System.Data.DataRow row = m_queryData.NewRow();
                row.SetField("GUID", resLSMResultList[i].StorageGuid);
                row.SetField("Code", resLSMResultList[i].Code);
                row.SetField("Name", (resLSMResultList[i].Name + " " + resLSMResultList[i].SpecType).Trim());
                m_queryData.Rows.Add(row);
            }
        }
        /// <summary>
        /// The Name column takes the trimmed Name; a null Name throws here.
        /// </summary>
        public void FillData(List<ResSingleFeeEntity> singleFeeResultList)
        {
            for (int i = 0; i < singleFeeResultList.Count; i++)
            {
                System.Data.DataRow row = m_queryData.NewRow();
                row.SetField("GUID", singleFeeResultList[i].StorageGuid);
                row.SetField("Code", singleFeeResultList[i].Code);
                row.SetField("Name", singleFeeResultList[i].Name.Trim());
                m_queryData.Rows.Add(row);
            }
        }
        public void FillData(List<ResStandardDesignEntity> standardResultList) {
            // Only this overload accepts null, because the control's search result can be null.
            if (null == standardResultList) return;
            for (int i = 0; i < standardResultList.Count; i++) {
                System.Data.DataRow row = m_queryData.NewRow();
                row.SetField("GUID", standardResultList[i].StorageGuid);
                row.SetField("Code", standardResultList[i].Code);
                row.SetField("Name", standardResultList[i].Name.Trim());
                m_queryData.Rows.Add(row);
            }
        }
        #endregion

        /// <summary>
        /// 获取guid对应的数据项
        /// </summary>
        /// <param name="strGuid"></param>
        /// <param name="dataList"></param>
        /// <param name="quantityType"></param>
        /// <returns></returns>
        public static object searchEntity(string strGuid, object dataList, DefineEnum.QuantityType quantityType)
        {
            // Returns null for a null list, for a list whose element type does not fit
            // quantityType (the as cast yields null), for a GUID that is not found, and for types
            // with no case.
            if (dataList == null)
            {
                return null;
            }

            switch (quantityType)
            {
                case DefineEnum.QuantityType.RATION:
                    List<ResRationEntity> rationList = dataList as List<ResRationEntity>;
                    if (rationList == null)
                    {
                        return null;
                    }
                    // Find returns the first entity whose StorageGuid equals strGuid under ordinal
                    // string comparison, or null.
                    return rationList.Find(delegate (Model.ResourceModel.ResRationEntity p) { return p.StorageGuid == strGuid; });

                case DefineEnum.QuantityType.MATERIAL:
                case DefineEnum.QuantityType.EQUIPMENT:
                    List<ResMaterialEntity> materialList = dataList as List<ResMaterialEntity>;
                    if (materialList == null)
                    {
                        return null;
                    }
                    return materialList.Find(delegate (Model.ResourceModel.ResMaterialEntity p) { return p.StorageGuid == strGuid; });

                case DefineEnum.QuantityType.MIXTURERATIO:
                    List<ResLSMEntity> lsmList = dataList as List<ResLSMEntity>;
                    if (lsmList == null)
                    {
                        return null;
                    }
                    return lsmList.Find(delegate (Model.ResourceModel.ResLSMEntity p) { return p.StorageGuid == strGuid; });

                case DefineEnum.QuantityType.SINGLEFEE:
                    List<ResSingleFeeEntity> singleFeeList = dataList as List<ResSingleFeeEntity>;
                    if (singleFeeList == null)
                    {
                        return null;
                    }
                    return singleFeeList.Find(delegate (Model.ResourceModel.ResSingleFeeEntity p) { return p.StorageGuid == strGuid; });
                case DefineEnum.QuantityType.COMBINATION:
                    List<ResStandardDesignEntity> standardDesignList = dataList as List<ResStandardDesignEntity>;
                    if (standardDesignList == null)
                    {
                        return null;
                    }
                    return standardDesignList.Find(delegate (Model.ResourceModel.ResStandardDesignEntity p) { return p.StorageGuid == strGuid; });
            }
            return null;
        }

        #region 字段定义

        /// <summary>
        /// Holds the result table of the latest search; it is null until GetResourceDataByKeyWord
        /// first calls InitQueryData.
        /// </summary>
        private DataTable m_queryData = null;
        #endregion


    }
}
