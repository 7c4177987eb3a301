/*
 * Upgrade step for projects older than 3.4.0.0. It adds a visible, read-only bool column captioned
 * 计算运杂费, under the parent 设备, to the combination and quantity-edit column layouts. The column is
 * placed right after the 运杂费(%) column. The mode hooks do nothing.
 */
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using System;

namespace Business.UpdateProject
{
    public class UpdateProjectV3_4_0_0 : UpdateManager
    {
        protected override bool ExecuteCommonUpdate(Model.ProjectModel.ProjectEntity project)
        {
            try
            {
                var col = new DefineColumn();
                col.Caption = "计算运杂费";
                col.Name = "IsNeedTransportMix";
                col.ParentName = "设备";
                col.DataType = typeof(bool);
                col.Visable = true;
                col.Editable = false;
                col.Width = 80;

                // An empty layout list is left empty. If the caption already exists in a list, the
                // method returns true at once, so running the step again adds nothing.
                if (project.CombinationColumnFoumatList.Count > 0)
                {
                    if (project.CombinationColumnFoumatList.Exists(p => p.Caption == "计算运杂费"))
                    {
                        return true;
                    }
                    // When no 运杂费(%) column is found, FindIndex gives -1 and the column is
                    // inserted at position 0.
                    int index = project.CombinationColumnFoumatList.FindIndex(p => p.Caption == "运杂费(%)");
                    project.CombinationColumnFoumatList.Insert(index + 1, col);
                }

                if (project.QuantityEditColumnFoumatList.Count > 0)
                {
                    if (project.QuantityEditColumnFoumatList.Exists(p => p.Caption == "计算运杂费"))
                    {
                        return true;
                    }
                    int index = project.QuantityEditColumnFoumatList.FindIndex(p => p.Caption == "运杂费(%)");
                    project.QuantityEditColumnFoumatList.Insert(index + 1, col);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are handled here, so the base Execute sees false and returns false
                // without showing its popup.
                PopMessage.WriteLog(ex);
                return false;
            }

            return true;
        }
        protected override bool ExecuteBillVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }
        protected override bool ExecuteRationVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }
        protected override bool ExecuteImpMainVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }
        public override string Version
        {
            get { return m_version; }
        }
        private string m_version = "3.4.0.0";
    }
}
