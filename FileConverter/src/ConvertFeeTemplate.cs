/*
 * Chooses the total-table template folder under the application's 模板库 from ProjectInfo.WeaveType,
 * then copies one *.tfee.binary template from it into a project zip. StartConvert must run before
 * SaveTemplateToProject. Otherwise m_templatePath keeps its previous value or stays empty, the
 * existence check fails and a message is shown.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.CustomControls;
using Data.DataAccess;

namespace FileConverter
{
    /// <summary>
    /// 费用模板转换：取费表和其他费用表由旧工程库转换，总算表按编制方式取模板库中的总算表模板放入新工程
    /// </summary>
    public class ConvertFeeTemplate
    {
        private string m_templatePath = string.Empty;
        private string m_applicationPath = Path.GetDirectoryName(Application.ExecutablePath);//应用程序路径

        /// <summary>
        /// Picks the total-table template folder from the estimate type, as ReportConvert picks its
        /// report folder. Any other value keeps the previous path, which starts empty.
        /// </summary>
        public void StartConvert()
        {
            switch (ProjectInfo.WeaveType)
            {
                case "清单":
                    m_templatePath = m_applicationPath + "\\模板库\\总算模板\\配网\\清单计价";
                    break;
                case "定额":
                    m_templatePath = m_applicationPath + "\\模板库\\总算模板\\配网\\定额计价";
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 将总算表模板存放在工程文件中：取文件名含预算类型的模板（同主程序改预算类型时的取法），没有则取第一个
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <returns></returns>
        public bool SaveTemplateToProject(string zipFilePath)
        {
            if (!Directory.Exists(m_templatePath))
            {
                MessageBoxExtend.Show("总算表模板目录不存在: " + m_templatePath, "提示", false);
                return false;
            }
            string[] fileList = Directory.GetFiles(m_templatePath, "*.tfee.binary", SearchOption.AllDirectories);
            // A template whose file name contains ProjectInfo.State wins. Otherwise the first file
            // found is used, in the order GetFiles returns them, subfolders included. An empty
            // folder tree leaves file null.
            string file = fileList.FirstOrDefault(f => Path.GetFileName(f).Contains(ProjectInfo.State)) ?? fileList.FirstOrDefault();
            if (file == null)
            {
                MessageBoxExtend.Show("总算表模板不存在: " + m_templatePath, "提示", false);
                return false;
            }
            // The whole template is read into memory and stored under its bare file name. The
            // result of ZipUtil.WriteMemoryStream is returned unchanged.
            return ZipUtil.WriteMemoryStream(zipFilePath, Path.GetFileName(file), new MemoryStream(File.ReadAllBytes(file)), "");
        }
    }
}
