/*
 * Runs every upgrade step in a fixed order of ascending target version, then stamps the project
 * with the running software version. Each step is an UpdateManager that decides for itself, from
 * the project's SoftVersion, whether to do anything. A project saved at an older version therefore
 * passes through every step whose target is newer. Step results are not inspected, so a step
 * returning false does not stop the later ones.
 */
using System;
using Model.ProjectModel;
using Base.BaseSetting;

namespace Business.UpdateProject
{
    public class UpdateProject
    {
        public bool Execute(ProjectEntity project)
        {
            try
            {
                // One variable is reused for every step; each step object is created fresh and
                // used once.
                IUpdateProject updateManager = null;
                //由2.0.0.1升级
                updateManager = new UpdateProjectV2_0_0_1();
                // UpdateManager.Execute leaves SoftVersion alone, so each later step still
                // compares against the version the project was saved with, unless a step changes
                // it itself.
                updateManager.Execute(project);

                //由2.0.2.4升级
                updateManager = new UpdateProjectV2_0_2_4();
                updateManager.Execute(project);

                //由2.0.4.2低版本升级
                updateManager = new UpdateProjectV2_0_4_2();
                updateManager.Execute(project);

                //由2.0.5.0低版本升级
                updateManager = new UpdateProjectV2_0_5_0();
                updateManager.Execute(project);


                updateManager = new UpdateProjectV3_0_0_3();
                updateManager.Execute(project);

                //由3.1.0.0以下升级到3.1.0.0
                updateManager = new UpdateProjectV3_1_0_0();
                updateManager.Execute(project);

                //由3.1.0.1以下升级到3.1.0.1
                updateManager = new UpdateProjectV3_1_0_1();
                updateManager.Execute(project);

                //由3.1.1.0以下升级到3.1.1.0
                updateManager = new UpdateProjectV3_1_1_0();
                updateManager.Execute(project);

                //由3.2.0.0以下升级到3.2.0.0
                updateManager = new UpdateProjectV3_2_0_0();
                updateManager.Execute(project);

                //由3.2.0.1以下升级到3.2.0.1
                updateManager = new UpdateProjectV3_2_0_1();
                updateManager.Execute(project);

                //由3.3.0.1以下升级到3.3.0.1
                updateManager = new UpdateProjectV3_3_0_1();
                updateManager.Execute(project);

                //由3.3.0.2以下升级到3.3.0.2
                updateManager = new UpdateProjectV3_3_0_2();
                updateManager.Execute(project);

                //由3.3.0.3以下升级到3.3.0.3
                updateManager = new UpdateProjectV3_3_0_3();
                updateManager.Execute(project);

                //由3.3.0.4以下升级到3.3.0.4
                updateManager = new UpdateProjectV3_3_0_4();
                updateManager.Execute(project);

                //由3.4.0.0以下升级到3.4.0.0
                updateManager = new UpdateProjectV3_4_0_0();
                updateManager.Execute(project);

                //由3.4.1.1以下升级到3.4.1.1
                updateManager = new UpdateProjectV3_4_1_1();
                updateManager.Execute(project);

                //由3.4.7.0以下升级到3.4.7.0
                updateManager = new UpdateProjectV3_4_7_0();
                updateManager.Execute(project);

                //由3.4.7.1以下升级到3.4.7.1
                updateManager = new UpdateProjectV3_4_7_1();
                updateManager.Execute(project);

                //由3.4.7.4以下升级到3.4.7.4
                updateManager = new UpdateProjectV3_4_7_4();
                updateManager.Execute(project);

                //由3.4.7.5以下升级到3.4.7.5
                updateManager = new UpdateProjectV3_4_7_5();
                updateManager.Execute(project);

                //由3.5.0.0以下升级到3.5.0.0
                updateManager = new UpdateProjectV3_5_0_0();
                updateManager.Execute(project);

                // Stamped only after all steps, so the comparison in every step above sees the
                // saved version. If anything above throws, this line is skipped and the project
                // keeps its old version.
                project.BaseInfo.SoftVersion = SystemPathConfig.SoftVersion;
                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                // Exceptions are only logged here; no message is shown to the user.
                return false;
            }
        }
    }
}
