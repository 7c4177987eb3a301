using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级V3.1.1.0
    /// 设备材料表新增图号
    /// </summary>
    public class UpdateProjectV3_1_1_0 : UpdateManager
    {
        private string m_version = "3.1.1.0";

        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            // The helper's boolean is not used, so this hook returns true even when the helper
            // logged an exception.
            UpdateMaterialPictureID(project);
            return true;
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
            UpdateMaterialPictureID(project);
            return true;
        }

        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        public override string Version { get { return m_version; } }

        private bool UpdateMaterialPictureID(ProjectEntity project)
        {
            try
            {
                // The column is built up front, even when the list turns out to be empty or
                // already holds it.
                DefineColumn newColumn = new DefineColumn();
                newColumn.Caption = "图号";
                newColumn.Name = "PictureID";
                newColumn.ParentName = "主要材料";
                newColumn.DataType = typeof(string);
                newColumn.Visable = true;
                newColumn.Editable = false;
                newColumn.Width = 100;
                // An empty format list stays empty; the column is only added to an existing
                // layout.
                if ( project.CombinationColumnFoumatList.Count > 0)
                {
                    if (project.CombinationColumnFoumatList.Exists(p => p.Caption == "图号"))
                    {
                        return true;
                    }
                    else
                    {
                        // The column is inserted right after the first entry whose ParentName is
                        // 主要材料. If no entry matches, FindIndex returns -1, so index+1 is 0 and the
                        // column goes first.
                        int index = project.CombinationColumnFoumatList.FindIndex(p => p.ParentName == "主要材料");
                        project.CombinationColumnFoumatList.Insert(index+1, newColumn);
                    }
                    
                }
                
            }
            catch (System.Exception e)
            {
                // Exceptions are logged and reported as false instead of propagating to the
                // caller.
                PopMessage.WriteLog(e); 
                return false;
            }

            return true;
        }
    }
}
