/*
 * Copies report template files into a project zip archive. StartConvertReport picks the template
 * folder from ProjectInfo.WeaveType. SaveReportToProjectFile then checks that folder and writes
 * its .grf files and then its .binary files into the archive under the 报表 folder, using one
 * WriteMemoryStream call per file.
 */
using System.IO;
using FileConverter;
using System.Windows.Forms;
using Base.CustomControls;
using Data.DataAccess;

namespace FileConverter
{
    /// <summary>
    /// 报表转换
    /// </summary>
    public class ReportConvert
    {
        #region Variables
        private string m_reportTemplatePath = string.Empty;
        /// <summary>
        /// The template folders are resolved beneath the folder that holds the running executable.
        /// </summary>
        private string m_applicationPath = Path.GetDirectoryName(Application.ExecutablePath);//应用程序路径
        #endregion Variables


        #region Methods
        public void StartConvertReport()
        {
            // Any other WeaveType leaves the path unchanged, which is still empty if no earlier
            // call set it.
            switch (ProjectInfo.WeaveType)
            {
                case "清单":
                    m_reportTemplatePath = m_applicationPath + "\\模板库\\报表模板\\清单报表\\清单预算";
                    break;
                case "定额":
                    m_reportTemplatePath = m_applicationPath + "\\模板库\\报表模板\\定额报表";
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 将报表存放在工程文件中
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <returns></returns>
        public bool SaveReportToProjectFile(string zipFilePath)
        {
            //检查报表模板库的配置是否正确
            if (!Directory.Exists(m_reportTemplatePath))
            {
                // If StartConvertReport has not set a path, Directory.Exists receives an empty
                // string and returns false, so this message is shown and nothing is written.
                MessageBoxExtend.Show("报表模板目录不存在: " + m_reportTemplatePath, "提示", false);
                return false;
            }

            // Each file's update opens, commits and closes the archive on its own; the results of
            // WriteMemoryStream are not checked, so errors surface only as exceptions.
            SaveGrfFileToProject(zipFilePath);
            SaveBinaryFileToProject(zipFilePath);

            return true;
        }



        private void SaveGrfFileToProject(string zipFilePath)
        {
            // Only the folder itself is searched, since GetFiles is called without a search
            // option.
            string[] fileList = Directory.GetFiles(m_reportTemplatePath, "*.grf");

            foreach (var file in fileList)
            {
                byte[] fileBuffer = File.ReadAllBytes(file);
                MemoryStream reportMemoryStream = new MemoryStream(fileBuffer);
                ZipUtil.WriteMemoryStream(zipFilePath, "报表\\" + Path.GetFileName(file), reportMemoryStream, "");
            }
        }

        private void SaveBinaryFileToProject(string zipFilePath)
        {
            string[] fileList = Directory.GetFiles(m_reportTemplatePath, "*.binary");

            foreach (var file in fileList)
            {
                byte[] fileBuffer = File.ReadAllBytes(file);
                MemoryStream reportMemoryStream = new MemoryStream(fileBuffer);
                ZipUtil.WriteMemoryStream(zipFilePath, "报表\\" + Path.GetFileName(file), reportMemoryStream, "");
            }
        }
        #endregion Methods
    }
}
