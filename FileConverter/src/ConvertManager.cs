using System;
using System.ComponentModel;
using System.Windows.Forms;
using Base.CustomControls;
namespace FileConverter
{
    /// <summary>
    /// Runs the whole conversion of one old project database into a new project file: each
    /// converter reads from the open database and later writes its own part into the same zip file.
    /// </summary>
    public class ConvertManager
    {
        private CatalogConvert m_catalogConvert = new CatalogConvert();
        private ReportConvert m_report = new ReportConvert();
        
        private BaseInfoConvert m_baseInfoConvert = new BaseInfoConvert();
        
        private ConvertFeeTemplate m_feeTemplate = new ConvertFeeTemplate();
        
        private OtherFundConvert m_otherConvert = new OtherFundConvert();
        
        private CostFeeConvert m_costfeeConvert = new CostFeeConvert();
        
        private GroupWareConvert m_groupWareConvert = new GroupWareConvert();
        
        private ProjectInfo m_projectInfo = new ProjectInfo();
        
        private string m_newProjectSavePath = string.Empty;
        private string m_newProjectFileName = string.Empty;
        private string m_dbProjectPath = string.Empty;
        /// <summary>
        /// Parts are written in this order into one zip file. The &amp;&amp; chain stops at the
        /// first part that fails, so later parts are not written and the file is left with only the
        /// parts before it.
        /// </summary>
        private bool Save(string zipFilePath)
        {
            return m_catalogConvert.SaveXml(zipFilePath)
                && m_groupWareConvert.SaveXml(zipFilePath)
                && m_baseInfoConvert.SaveXml(zipFilePath)
                && m_report.SaveReportToProjectFile(zipFilePath)
                && m_feeTemplate.SaveTemplateToProject(zipFilePath)
                && m_otherConvert.SaveXml(zipFilePath)
                && m_costfeeConvert.SaveXml(zipFilePath);
        }
        
        /// <summary>
        /// The new file name is only derived from a name ending in ".ctpprj", e.g. "a.ctpprj"
        /// becomes "a.ctpdbprj". The database stays open for the whole conversion and is closed on
        /// both the success and the failure path.
        /// </summary>
        public bool ConvertOldProjectToNewVerTion(string dbFilePath, string path,string oldProjectFileName, string newProjectFileName, BackgroundWorker worker)
        {
            if (newProjectFileName.EndsWith(".ctpprj"))
            {
                m_newProjectFileName = newProjectFileName.Substring(0,newProjectFileName.LastIndexOf(".ctpprj")) + ".ctpdbprj";
            }
            m_newProjectSavePath = path;
            m_dbProjectPath = dbFilePath;
            
            // Must be opened before GetProjectBaseInfo and ConvertProject, because both read
            // through DbSQL.
            DbSQL.Open(dbFilePath);
            
            //从数据库中得到该场景扩展名和项目结构节点
            m_projectInfo.GetProjectBaseInfo();
            bool bRet = ConvertProject(worker);
            if (bRet == false)
            {
                DbSQL.Close();
                return false;
            }

            DbSQL.Close();
            return true;
        }
        /// <summary>
        /// Progress runs 10, 20, 30, 50, 60, 70, 90. Cancellation is checked after each step.
        /// Saving happens only at the very end, so cancelling before then writes nothing.
        /// </summary>
        private bool ConvertProject(BackgroundWorker worker)
        {
            // Must be set before the catalog conversion runs, since it uses the project type read
            // by GetProjectBaseInfo.
            m_catalogConvert.CurrentProjectType = ProjectInfo.WeaveType;
            if (worker != null)
            {
                worker.ReportProgress(10);
                if (worker.CancellationPending)
                {
                    return false;
                }
            }

            m_baseInfoConvert.StartExportBaseInfo(m_dbProjectPath);
            if (worker != null)
            {
                worker.ReportProgress(20);
                if (worker.CancellationPending)
                {
                    return false;
                }
            }

            m_catalogConvert.StartConvertProjectCatalog(m_dbProjectPath);
            if (worker != null)
            {
                worker.ReportProgress(30);
                if (worker.CancellationPending)
                {
                    return false;
                }
            }
            m_groupWareConvert.StartConvertGroupWare(m_dbProjectPath);
            if (worker != null)
            {
                worker.ReportProgress(50);
                if (worker.CancellationPending)
                {
                    return false;
                }
            }
            m_report.StartConvertReport();
            if (worker != null)
            {
                worker.ReportProgress(60);
                if (worker.CancellationPending)
                {
                    return false;
                }
            }
            // The fee template and other-fund steps share the 70 progress report, so a cancel
            // request is only seen after both have finished.
            m_feeTemplate.StartConvert();

            m_otherConvert.StartExportOtherFund(m_dbProjectPath);
            if (worker != null)
            {
                worker.ReportProgress(70);
                if (worker.CancellationPending)
                {
                    return false;
                }
            }
            m_costfeeConvert.StartExportCost(m_dbProjectPath);
            if (worker != null)
            {
                worker.ReportProgress(90);
                if (worker.CancellationPending)
                {
                    return false;
                }
            }

            // The target is the save folder joined with a backslash to the derived ".ctpdbprj"
            // name.
            if (!Save(m_newProjectSavePath + "\\" + m_newProjectFileName))
            {
                MessageBoxExtend.Show(m_newProjectFileName + "转换失败", "提示", false);
                return false;
            }
            return true;
        }
    }
}
