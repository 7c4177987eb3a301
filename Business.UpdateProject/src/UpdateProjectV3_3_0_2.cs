using System;
using System.Collections.Generic;
using Base.BaseSetting;
using Base.BaseData;
using Model.ProjectReportModel;
using Model.ProjectModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 更新报表的页码内容
    /// </summary>
    public class UpdateProjectV3_3_0_2 : UpdateManager
    {
        private string m_version = "3.3.0.2";
        public override string Version
        {
            get { return m_version; }
        }

        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            ReportDataManager manager = project.ReportRoot as ReportDataManager;

            // A project without a report manager or a root report has nothing to rewrite and still
            // counts as updated.
            if (manager == null) return true;

            ReportData root = manager.rootReport;

            if (root == null) return true;

            List<ReportData> reportList = root.GetEnumerator().FindAll(p => p.IsLeaf && p.ShowPage && !p.IsAutoReport);

            string oldStr = "[#BeginPage+PageID-StartPageNum+BeginPageNo-1#]";
            string newStr = "&[页码]";
            for (int i = 0; i < reportList.Count; i++)
            {
                reportList[i].LeftPageFooter = reportList[i].LeftPageFooter.Replace(oldStr, newStr);
                reportList[i].MiddlePageFooter = reportList[i].MiddlePageFooter.Replace(oldStr, newStr);
                reportList[i].RightPageFooter = reportList[i].RightPageFooter.Replace(oldStr, newStr);
            }
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            return CorrectWrongWord(project);
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
           return CorrectWrongWord(project);
        }

        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        /// <summary>
        /// 矫正相关错别字
        /// 主要是两处：站内道路与地坪|站内辅助设施变成站区道路及地坪|站区辅助设施
        /// 变压站安装|接电装置安装|调试与实验变成变压器安装|接地装置安装|调试与试验
        /// 1、项目的清单相关章节名称
        /// 2、清单计算表、定额计算表的相关章节名称
        /// 3、单位工程项目列表里的单位工程名称
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private bool CorrectWrongWord(ProjectEntity project)
        {
            bool isUpdate = true;

            string strBuildWrong = "站内道路与地坪|站内辅助设施";
            // Each list is split on '|' and paired by index, so the n-th wrong name is replaced by
            // the n-th correct name. Build and install lists are kept apart because each
            // dictionary entry is checked only against the list for its speciality.
            string[] BuildWrongs = strBuildWrong.Split('|');
            string strBuildCorrect = "站区道路及地坪|站区辅助设施";
            string[] BuildCorrects = strBuildCorrect.Split('|');

            string strInstallWrong = "变压站安装|接电装置安装|调试与实验";
            string[] InstallWrongs = strInstallWrong.Split('|');
            string strInstallCorrect = "变压器安装|接地装置安装|调试与试验";
            string[] InstallCorrects = strInstallCorrect.Split('|');

            // Because of &&, the install table is corrected only when the build table's correction
            // returned true.
            isUpdate = isUpdate && CorrectWrongWord(project.BuildQuantityTable, strBuildWrong, strBuildCorrect);
            isUpdate = isUpdate && CorrectWrongWord(project.InstallQuantityTable, strInstallWrong, strInstallCorrect);

            if (project.CatalogNameDic == null) return true;
            DictionaryExtend<string, QuantityBaseEntity> dicCatalog = new DictionaryExtend<string, QuantityBaseEntity>();
            foreach (string key in project.CatalogNameDic.Keys)
            {
                QuantityBaseEntity q = project.CatalogNameDic[key];
                if (q == null) continue;

                if (q.SpecialityType == DefineEnum.SpecialityType.BUILD)
                {
                    for (int index = 0; index < BuildWrongs.Length; index++)
                    {
                        // The break means only the first wrong name found in a key is replaced.
                        // Any speciality other than build is checked against the install list.
                        if (key.Contains(BuildWrongs[index]))
                        {
                            dicCatalog[key.Replace(BuildWrongs[index], BuildCorrects[index])] = q;
                            break;
                        }
                    }
                }
                else
                {
                    for (int index = 0; index < InstallWrongs.Length; index++)
                    {
                        if (key.Contains(InstallWrongs[index]))
                        {
                            dicCatalog[key.Replace(InstallWrongs[index], InstallCorrects[index])] = q;
                            break;
                        }
                    }
                }
            }

            // New keys are gathered first and added after enumeration of the keys ends, so the
            // dictionary is not changed while it is being enumerated. The misspelt keys are kept,
            // so each corrected entity is reachable under both names.
            foreach (string key in dicCatalog.Keys)
            {
                project.CatalogNameDic.Add(key, dicCatalog[key]);
            }
            return true;
        }

        /// <summary>
        /// 矫正章节名称中的错别字
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="strWrong">错误的名称，用'|'分割</param>
        /// <param name="strCorrect">正确的名称，用'|'分割</param>
        /// <returns></returns>
        private bool CorrectWrongWord(CatalogEntity catalog, string strWrong, string strCorrect)
        {
            string[] wrongs = strWrong.Split('|');
            string[] corrects = strCorrect.Split('|');
            for (int i = 0; i < wrongs.Length; i++)
            {
                // Catalog nodes are renamed only on an exact name match, so a name that merely
                // contains a wrong word is left as it is.
                List<QuantityBaseEntity> list = catalog.GetEnumerator().FindAll(p => p.TypeID == DefineEnum.QuantityType.CATALOG && p.Name == wrongs[i]);
                if (list == null) continue;
                for (int j = 0; j < list.Count; j++)
                {
                    list[j].Name = corrects[i];
                }
            }

            // For non-catalog entries the stored catalog name is fixed by substring replacement
            // with every pair in turn, so a name containing several wrong words has all of them
            // corrected.
            List<QuantityBaseEntity> listOthers = catalog.GetEnumerator().FindAll(p => p.TypeID != DefineEnum.QuantityType.CATALOG && StringExtend.IsNotBlank(p.CatalogName));
            if (listOthers != null)
            {
                for (int i = 0; i < listOthers.Count; i++)
                {
                    for (int j = 0; j < wrongs.Length; j++)
                    {
                        listOthers[i].CatalogName = listOthers[i].CatalogName.Replace(wrongs[j], corrects[j]);
                    }
                }
            }
            return true;
        }
    }
}
