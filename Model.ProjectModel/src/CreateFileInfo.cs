/*
 * Holds the settings used when project files are created: the template and output paths, the Excel
 * directory, the batch name, software version and business type. The constructor fills in the
 * default template file and catalog path, and BatchProjectModelPath is built from SystemPath each
 * time it is read.
 */
using Base.BaseData;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工程文件创建信息
    /// </summary>
    public class CreateFileInfo
    {
        /// <summary>
        /// 软件版本
        /// </summary>
        public string SoftVersion { get { return m_softVersion; } set { m_softVersion = value; } }
        private string m_softVersion = string.Empty;

       //目录名，工程名，文件保存路径
        public string CatalogInfo = "";
        public string ExcelDirPath = "";
        public string TemplateProjectFilePath = "";
        public string outputFilePath = "";
        public string FilePath = "";
        public string BatchProjectName = "";

        /// <summary>
        /// 批次文件默认模板路径文件名称
        /// </summary>
        public string BatchProjectModelPath
        {
            get
            {
                // Rebuilt on every read from SystemPath.ProjectTemplatePath and
                // PROJECT_INNER_FILE_TYPE, so later changes to those values are picked up.
                string filename = Base.BaseSetting.SystemPath.ProjectTemplatePath + "\\配网\\定额计价\\批次文件" + Base.BaseSetting.SystemPath.PROJECT_INNER_FILE_TYPE;
                return filename;
            }
        }

        //批次文件模板路径
        private string m_batchProjectModelPath = string.Empty;
        /// <summary>
        /// 批次文件工作路径
        /// </summary>
        public string BatchTempFilePath { get { return m_batchTempFilePath; } set { m_batchTempFilePath = value; } }
        private string m_batchTempFilePath = string.Empty;

        /// <summary>
        /// 软件业务类型
        /// </summary>
        public SoftType SoftType { get { return m_softType; } set { m_softType = value; } }
        /// <summary>
        /// PROJECT_EDE is the business type until a caller sets another.
        /// </summary>
        private SoftType m_softType = SoftType.PROJECT_EDE;

        public CreateFileInfo()
        {
            TemplateProjectFilePath = Base.BaseSetting.SystemPath.ProjectTemplatePath + "\\配网\\定额计价\\默认模板\\默认模板.ctpdrcprj";
            // Catalog path with three levels joined by dots, from the top catalog down to the
            // leaf.
            CatalogInfo = "安装工程项目.架空线路工程.杆塔工程";
        }
    }
}
