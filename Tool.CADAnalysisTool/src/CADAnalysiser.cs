/*
 * Drives a hidden AutoCAD COM instance to pull a drawing number out of drawing files. Init must
 * succeed before GetChartNumber, which opens a file, gathers the distinct strings of its
 * single-line and multi-line text entities, and returns the first one that matches a
 * dash-separated code pattern. UnInit quits the instance. The application object is held in one
 * static field shared by all three methods, so every caller in the process uses the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Runtime;
using Microsoft.Win32;

namespace Tool.CADAnalysisTool
{
    public class CADAnalysiser
    {
        //CAD应用程序实例
        public static bool IsInit = false;
        /// <summary>
        /// Set by Init and cleared by UnInit; GetChartNumber checks it for null rather than reading
        /// IsInit.
        /// </summary>
        private static AcadApplication m_acadApp;

        /// <summary>
        /// 开始初始化
        /// </summary>
        public static bool Init()
        {
            // Any failure while checking the registry or creating the COM object is swallowed and
            // reported as false, leaving IsInit unchanged.
            try
            {
                //查询CAD应用程序是否已经注册CLSID（未注册时不创建实例，没有COM的系统上创建会使运行时中止）
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"CLSID\{28b7aa99-c0f9-4c47-995e-8a8d729603a1}"))
                {
                    // A missing CLSID key means the COM class is not registered, so Init returns
                    // false without attempting to create the object.
                    if (key == null)
                    {
                        return false;
                    }
                }
                Type tAcadApplication = Type.GetTypeFromCLSID(new Guid("{28b7aa99-c0f9-4c47-995e-8a8d729603a1}"));
                //创建应用程序实例
                m_acadApp = Activator.CreateInstance(tAcadApplication) as AcadApplication;
                if (m_acadApp == null)
                {
                    return false;
                }

                // The instance runs hidden, so documents opened later are not shown to the user.
                m_acadApp.Application.Visible = false;          // 设置为不可见
                IsInit = true;

                return true;
            }
            catch (Exception)
            {             
               return false;
            }
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public static void UnInit()
        {
            // The null guard makes UnInit a no-op when Init never succeeded or UnInit already ran.
            if (m_acadApp == null)
            {
                return ;
            }

            m_acadApp.Quit();
            m_acadApp = null;         
            IsInit = false;
        }

        /// <summary>
        /// 获取图号
        /// </summary>
        /// <param name="fileName">路径</param>
        /// <returns>文件中存在的图号列表</returns>
        public static List<string> GetChartNumber(string fileName)
        {
            List<string> listResult = new List<string>();
            // Returns null, not an empty list, when Init has not succeeded; an empty list means
            // the file had no matching text.
            if(m_acadApp == null)
            {
                return null;
            }
            
            // 打开指定路径文件
            AcadDocument doc = m_acadApp.Documents.Open(fileName, null, null);
            AcadSelectionSet ss = doc.SelectionSets.Add("NewSelectionSet");

            // 对文件中所有元素进行枚举
            short[] FilterType = new short[1];
            object[] FilterData = new object[1];
            // DXF group code 0 filters on entity type, and the wildcard admits every type, so the
            // set holds all entities in the drawing.
            FilterType[0] = 0;
            FilterData[0] = "*";
            ss.Select(AcSelect.acSelectionSetAll, new Double[] { 0, 0, 0 }, new Double[] { 1000, 1000, 0 }, FilterType, FilterData);
     
            #region 正则表达式： 类似 1099999-9999-JK-132-8000026-0068-00-004
            string rg_case_1 = @"\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}";    // 0000000-0000000-0000000-0000000-0000000-0000000-0000000-0000000
            string rg_case_2 = @"\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}";            // 0000000-0000000-0000000-0000000-0000000-0000000-0000000
            string rg_case_3 = @"\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}";                    // 0000000-0000000-0000000-0000000-0000000-0000000
            string rg_case_4 = @"\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}";                            // 0000000-0000000-0000000-0000000-0000000
            string rg_case_5 = @"\w{1,7}-\w{1,7}-\w{1,7}-\w{1,7}";                                    // 0000000-0000000-0000000-0000000
            string rg_case_6 = @"\w{1,7}-\w{1,7}-\w{1,7}";                                            // 0000000-0000000-0000000
            #endregion
            
            // Distinct strings in first-seen order; each text is compared whole, so two entities
            // with identical text count once.
            List<string> TextList = new List<string>();
            foreach (AcadEntity ent in ss)
            {
                if (ent == null)
                {
                    continue;
                }

                String Text = "";
                if (ent as AcadText != null)
                {
                    AcadText tText = ent as AcadText;
                    if (tText == null)
                    {
                        continue;
                    }

                    Text = tText.TextString;
                    if (!TextList.Contains(Text))
                    {
                        TextList.Add(Text);
                    }
                }

                if (ent as AcadMText != null)
                {
                    AcadMText tmText = ent as AcadMText; 
                    if (tmText == null)
                    {
                        continue;
                    }

                    Text = tmText.TextString;
                    if (!TextList.Contains(Text))
                    {
                        TextList.Add(Text);
                    }
                }
            }

            string regRet = string.Empty;
            #region  匹配操作
            foreach (String rgText in TextList)
            {
                // The do-while(false) runs once and lets each break skip the remaining patterns.
                // Longer patterns go first because a shorter one also matches a prefix: for
                // 1099999-9999-JK-132-8000026-0068-00-004, rg_case_6 alone would return only
                // 1099999-9999-JK, while rg_case_1 returns all eight segments.
                do
                {
                    regRet = RegexSuccess(rgText, rg_case_1);
                    if (!regRet.Equals(string.Empty))
                    {
                        break;
                    }

                    regRet = RegexSuccess(rgText, rg_case_2);
                    if (!regRet.Equals(string.Empty))
                    {
                        break;
                    }

                    regRet = RegexSuccess(rgText, rg_case_3);
                    if (!regRet.Equals(string.Empty))
                    {
                        break;
                    }

                    regRet = RegexSuccess(rgText, rg_case_4);
                    if (!regRet.Equals(string.Empty))
                    {
                        break;
                    }

                    regRet = RegexSuccess(rgText, rg_case_5);
                    if (!regRet.Equals(string.Empty))
                    {
                        break;
                    }

                    regRet = RegexSuccess(rgText, rg_case_6);
                    if (!regRet.Equals(String.Empty))
                    {
                        break;
                    }
                }
                while (false);

                // Scanning stops at the first text with any match, so the result list holds at
                // most one drawing number.
                if (!regRet.Equals(string.Empty))
                {
                    break;
                }
            }
            #endregion

            // 校验匹配的图号
            if (!regRet.Equals(string.Empty))     
            {
                listResult.Add(regRet);            
            }
            
            // 关闭文档
            doc.Close(false, fileName);
            m_acadApp.Documents.Close();

            return listResult;
        }

        /// <summary>
        /// 正则匹配
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="regex">正则表达式</param>
        /// <returns>匹配结果</returns>
        private static string RegexSuccess(string text ,string regex)
        {
            // Groups[0] is the whole match; an empty string is the sentinel that callers compare
            // against for no match.
            Match regMatch = Regex.Match(text, regex);
            if (regMatch.Success)
            {
                return regMatch.Groups[0].Value;
            }

            return string.Empty;
        }

    }
}
