/*
 * Tests the project lifecycle through ProjectEntityManager and its helpers: projects created from
 * shipped templates via the wizard's information and file pages, filled with quantities,
 * calculated, saved, reopened and compared byte for byte as text. Further tests cover the
 * recent-project list, the file manager, backups, files that cannot be opened, and importing old
 * projects twice. The constructor copies shipped templates and Setting.binary into the program
 * folder, keeping each file's former content in m_shipped; Dispose empties the static project list
 * and active project, then restores those files. Tests that change system.ini keep its bytes and
 * write them back, or delete it, in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using Business.Command;
using Data.DataAccess;
using Model.ProjectModel;
using Model.ProjectReportModel;
using UI.Project.ProjectInfo;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Projects through UI.ProjectManager: made from the shipped template as the new-project wizard hands it over,
    /// edited, saved and opened again; the recent-project list and the backups; projects that cannot be opened.
    /// The templates and Setting.binary shipped in ZalsaZa/app are put into the program folder for the tests.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ProjectManagerTests : IDisposable
    {
        /// <summary>
        /// A unique temp folder per instance; created projects and saved zips go here.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ProjectManagerTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each shipped file with the content it had before, which UiDriver.Restore puts back.
        /// </summary>
        private readonly List<KeyValuePair<string, byte[]>> m_shipped = new List<KeyValuePair<string, byte[]>>();   // file, former content
        private Form m_form;

        public ProjectManagerTests()
        {
            Directory.CreateDirectory(m_dir);
            UiDriver.ShipFiles(Path.Combine("模板库", "工程模板", "配网"), m_shipped);
            UiDriver.ShipFiles(Path.Combine("模板库", "报表模板"), m_shipped);
            UiDriver.ShipFiles("Setting.binary", m_shipped);
        }

        public void Dispose()
        {
            // ProjectList is static, so it is emptied to keep these projects from reaching later
            // tests.
            ProjectEntityManager.Clear();
            ProjectEntityManager.ActiveProject = null;
            if (m_form != null) m_form.Dispose();
            // Files are restored after the form is disposed.
            UiDriver.Restore(m_shipped);
            Directory.Delete(m_dir, true);
        }


        /// <summary>A distribution project of the mode, its information and file pages filled in as the wizard's are, then created.</summary>
        private ProjectEntity Create(ProjectMode mode, string name)
        {
            ProjectEntity project = new ProjectEntity(new ReportDataManager());
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = mode;
            // Only bill projects get TENDER_TYPE; ration projects keep UNKNOW_TYPE.
            project.BaseInfo.TenderType = mode == ProjectMode.BILL ? TenderType.TENDER_TYPE : TenderType.UNKNOW_TYPE;
            if (m_form != null) m_form.Dispose();
            m_form = new BaseC1From();
            // Both pages live in one form, so each reads and writes the same project before
            // CreateProject.
            ProjectInfo info = new ProjectInfo(project);
            BaseInfo file = new BaseInfo(project, m_dir);
            m_form.Controls.Add(info);
            m_form.Controls.Add(file);
            m_form.Show();
            info.Reset();
            ((ComboBox)info.Controls.Find("comboBoxProjectProperty", true)[0]).SelectedItem = "电网工程";
            Assert.Equal(string.Empty, info.CheckInputError());
            file.Reset();
            file.Controls.Find("textBoxProjectName", true)[0].Text = name;
            file.Controls.Find("textBoxProjectCode", true)[0].Text = "GC-01";
            // Both pages must validate, since CreateProject reads what their checks copied into
            // the project.
            Assert.Equal(string.Empty, file.CheckInputError());
            // The project is named and placed from the file page, m_dir plus the name, with the
            // extension of its mode.
            ProjectEntityManager.CreateProject(project);
            return project;
        }

        /// <summary>
        /// Makes a quantity of the type with the factory, gives it the same code and name, adds it
        /// under the parent by redoing an AddChildCommand, then sets its catalog name. If the
        /// factory returns another type, the cast gives null and the next line throws.
        /// </summary>
        private static T Add<T>(QuantityBaseEntity parent, QuantityType type, string code, string formula) where T : QuantityBaseEntity
        {
            T qty = QuantityFactory.GetInstance(type, parent.Project) as T;
            qty.Code = qty.Name = code;
            qty.Formula = formula;
            new AddChildCommand<QuantityBaseEntity>(new QuantityTreeOperation<QuantityBaseEntity>(), parent, qty).Redo();
            QuantityEditCommon.SetQuantityCatalogName(qty);
            return qty;
        }

        /// <summary>What a project holds, as its file's quantity and base-information entries are written.</summary>
        private string Saved(ProjectEntity project)
        {
            // A fresh zip path on each call, so the project's own file is never overwritten.
            string path = Path.Combine(m_dir, Guid.NewGuid().ToString("N") + ".zip");
            Assert.True(ProjectEntityManager.SaveProject(project, path, false));
            // Reads the quantity and base-information entries with an empty password, decodes them
            // as UTF-8 and joins them, giving one string to compare across save and reopen.
            return string.Concat(new[] { "工程量编辑.binary", "工程基本信息.binary" }.Select(entry => System.Text.Encoding.UTF8.GetString(ZipUtil.ReadMemoryStream(path, entry, "").ToArray())));
        }

        [Theory]
        [InlineData(ProjectMode.RATION, "定额计价", ".ctpdrcprj")]
        [InlineData(ProjectMode.BILL, "清单计价", ".ctpdbprj")]
        public void ProjectMadeFromTheTemplateEditedSavedAndOpenedAgainEqual(ProjectMode mode, string template, string extension)
        {
            ProjectEntity project = Create(mode, "10kV线路");
            // Backslashes in the stored path become slashes before comparing with Path.Combine.
            Assert.Equal(Path.Combine(m_dir, "10kV线路" + extension), project.BaseInfo.FilePath.Replace('\\', '/'));
            Assert.EndsWith(template + ".cymerio", project.BaseInfo.ProjectModelPath);
            // the bill template adds a tender (综合单价) table to each of its fee tables
            Assert.Equal(new object[] { "10kV线路", "GC-01", mode, "建筑工程项目", "安装工程项目", mode == ProjectMode.BILL ? 4 : 2, PasswordEntity.PassWordAuthorityType.READ_WRITE },
                new object[] { project.BaseInfo.ProjectPropertyInfo.ProjectName, project.BaseInfo.ProjectPropertyInfo.ProjectCode, project.BaseInfo.ProjectMode,
                    project.BuildQuantityTable.Name, project.InstallQuantityTable.Name, project.CollectFeeTable.Count, project.Password.Authority });
            Assert.Contains(project, ProjectEntityManager.ProjectList);

            // a catalog under 杆塔工程 (its kind taken from its parent), a bill in it holding a ration and a material
            CatalogEntity towers = project.InstallQuantityTable.Children[0].Children[0] as CatalogEntity;
            CatalogEntity catalog = Add<CatalogEntity>(towers, QuantityType.CATALOG, "混凝土杆", "");
            catalog.TypeName = towers.TypeName;
            catalog.SpecialityType = towers.SpecialityType;
            catalog.FeeTableID = towers.FeeTableID;
            BillEntity bill = Add<BillEntity>(catalog, QuantityType.BILL, "030101001", "4");
            // The bill takes its fee table from the catalog it sits in.
            QuantityEditCommon.SetBillFeeTableID(bill, catalog);
            RationEntity ration = Add<RationEntity>(bill, QuantityType.RATION, "PX1-2", "1");
            // Rates of 1 leave the labour line's 1.5 × 70 unscaled.
            ration.LaborRate = ration.StuffRate = ration.MachineRate = 1;
            ration.LsmList.Add(new LSMEntity { LsmType = LsmType.LABOR, Code = "RG0001", Name = "普通工", Unit = "工日", Amount = 1.5m, MarketPrice = 70, IsCalculated = true, RationParent = ration });
            Add<MaterialEntity>(bill, QuantityType.MATERIAL, "CL0101", "1").MatMarketPrice = 800;
            // Computes the prices asserted below.
            project.CalculateProject();
            // priced per bill in a bill project, per last catalog in a ration project
            decimal total = bill.TotalPrice + catalog.TotalPrice;
            Assert.True(total > 0);

            // Marked on the install table so the flag can be checked after reopening.
            project.CollectFeeTable.Values.First(t => t.Type == SpecialityType.INSTALL).IsContainsDiff = true;
            // as the project window saves: quantities totalled (earthwork into the template's 土石方工程), its combination view rebuilt, then the project written
            Assert.IsType<CatalogEntity>(QuantityEditCommon.GetEarthworkCatalog(project));
            QuantityEditCommon.StatProjectQuantity(project);
            project.LoadCombinationQuantity(true);
            Assert.True(ProjectEntityManager.SaveProject(project, project.BaseInfo.FilePath, false));
            string expected = Saved(project);
            // Removed from the list so OpenProject builds a new entity instead of returning this
            // one.
            ProjectEntityManager.RemoveProject(project);

            ProjectEntity opened = ProjectEntityManager.OpenProject(project.BaseInfo.FilePath, new ReportDataManager());
            Assert.NotNull(opened);
            Assert.NotSame(project, opened);
            QuantityBaseEntity reopened = opened.InstallQuantityTable.Children[0].Children[0].Children[0];
            // The catalog, its bill, the bill's two children in order, and the same total all
            // survive the round trip.
            Assert.Equal(new object[] { "混凝土杆", SpecialityType.INSTALL, "030101001", "PX1-2 CL0101", total },
                new object[] { reopened.Name, reopened.SpecialityType, reopened.Children[0].Code, string.Join(" ", reopened.Children[0].Children.Select(q => q.Code)), ((BillEntity)reopened.Children[0]).TotalPrice + ((CatalogEntity)reopened).TotalPrice });
            Assert.Equal(expected, Saved(opened));
            // A bill project also has tender tables of the install type, so the filter picks the
            // single non-tender one.
            Assert.True(opened.CollectFeeTable.Values.Single(t => t.Type == SpecialityType.INSTALL && t.TenderType != TenderType.TENDER_TYPE).IsContainsDiff);
        }

        [Fact]
        public void RecentProjectsKeepTheLatestTwentyNewestFirstInTheSettings()
        {
            // Cleared, then loaded from the shipped settings, which hold no recent projects.
            HistoryProjectManager.HistoryProjectList.Clear();
            HistoryProjectManager.LoadHistoryProject();
            Assert.Empty(HistoryProjectManager.HistoryProjectList);
            // 22 files, 工程0 to 工程21.
            string[] files = Enumerable.Range(0, 22).Select(i => Path.Combine(m_dir, "工程" + i + SystemPath.DISTRIBUTION_RATION_FILE_TYPE)).ToArray();
            foreach (string file in files)
            {
                File.WriteAllText(file, "");
                HistoryProjectManager.AddHistoryProject(file);
            }
            // Adding files[5] again moves it to the front.
            HistoryProjectManager.AddHistoryProject(files[5]);
            File.WriteAllText(Path.Combine(m_dir, "说明.txt"), "");
            // A .txt file is not listed, as the expected list leaves it out.
            HistoryProjectManager.AddHistoryProject(Path.Combine(m_dir, "说明.txt"));

            // Worked count: Reverse(files).Take(20) gives files 21 down to 2, 20 paths; dropping
            // files[5] leaves 19 and putting it first makes 20, so files 0 and 1 fall off.
            string[] expected = new[] { files[5] }.Concat(Enumerable.Reverse(files).Take(20).Where(f => f != files[5])).ToArray();
            Assert.Equal(expected, HistoryProjectManager.HistoryProjectList);
            HistoryProjectManager.RemoveHistoryProject(files[21]);
            HistoryProjectManager.HistoryProjectList.Clear();
            HistoryProjectManager.LoadHistoryProject();
            // Loading again proves the removal of files[21] was saved to the settings, leaving
            // files[5] followed by 20 down to 2 without 5, 19 paths.
            Assert.Equal(expected.Skip(1).Where(f => f != files[21]).Prepend(files[5]), HistoryProjectManager.HistoryProjectList);
        }

        [Fact]
        public void FileManagerListsTheProjectsOfTheUserProjectFolder()
        {
            string ini = Path.Combine(SystemPath.ApplicationPath, "system.ini");
            byte[] iniBefore = File.Exists(ini) ? File.ReadAllBytes(ini) : null;
            // Recorded before UserProjectPath is read, so cleanup deletes the folder only if it
            // was absent.
            bool hadFolder = Directory.Exists(Path.Combine(SystemPath.ApplicationPath, "用户工程"));
            string folder = SystemPath.UserProjectPath;
            string file = Path.Combine(folder, "文件管理示例" + SystemPath.DISTRIBUTION_BILL_FILE_TYPE);
            File.WriteAllText(file, "");
            try
            {
                using (FormProjectFileManager form = new FormProjectFileManager())
                {
                    form.Show();
                    // The folder browser is private; its single TreeView is the folder tree.
                    TreeView tree = UiDriver.Field<UserControlFolderBrowser>(form.Controls.Find("UserControlProjectFileManager", true)[0], "m_folderBrowser").Controls.OfType<TreeView>().Single();
                    Assert.Equal("用户工程", tree.Nodes[0].Text);
                    tree.SelectedNode = tree.Nodes[0];
                    C0FlexGridExtend grid = (C0FlexGridExtend)form.Controls.Find("c1FlexGridProjectList", true)[0];
                    // Skip(1) passes over the header row; the file must be listed by name, with
                    // mode 配网清单 and its full path.
                    Assert.Contains(grid.Rows.Cast<C1.Win.C1FlexGrid.Row>().Skip(1), row => row["名称"].ToString() == Path.GetFileName(file)
                        && row["编制模式"].ToString() == "配网清单" && row["路径"].ToString().Replace('\\', '/') == file.Replace('\\', '/'));
                }
            }
            finally
            {
                File.Delete(file);
                if (!hadFolder) Directory.Delete(folder.Replace('\\', '/'), true);
                if (iniBefore != null) File.WriteAllBytes(ini, iniBefore);
                else File.Delete(ini);
            }
        }

        [Fact]
        public void BackupOfAnEditedProjectIsWrittenAndFound()
        {
            ProjectEntity project = Create(ProjectMode.RATION, "备份工程");
            // The backup map must load before files are added to it.
            Assert.True(TempProjectManager.LoadTempFile());
            Assert.True(TempProjectManager.AddTempFile(project, project.BaseInfo.FilePath));
            string backup = TempProjectManager.GetTempFile(project.BaseInfo.FilePath);
            try
            {
                // The backup sits under the program's Backup folder and keeps the ration file
                // type.
                Assert.StartsWith(Path.Combine(SystemPath.ApplicationPath, "Backup"), backup.Replace('\\', '/'));
                Assert.EndsWith(SystemPath.DISTRIBUTION_RATION_FILE_TYPE, backup);
                Assert.Contains("工程基本信息.binary", ZipUtil.ReadFileList(backup));
                // Adding again reuses the same backup path instead of making a second file.
                Assert.True(TempProjectManager.AddTempFile(project, project.BaseInfo.FilePath));
                Assert.Equal(backup, TempProjectManager.GetTempFile(project.BaseInfo.FilePath));
                XmlDocumentExtend map = new XmlDocumentExtend();
                Assert.True(map.Load(Path.Combine(SystemPath.ApplicationPath, "ProjectRecover.binary")));
                // ProjectRecover.binary holds exactly one entry for this backup.
                Assert.Single(map.GetRootNode().GetChildren(), item => item.GetAttribute("TempPath") == backup);
                // Removing the entry also deletes the backup file.
                Assert.True(TempProjectManager.RemoveTempFile(project.BaseInfo.FilePath));
                Assert.False(File.Exists(backup));
            }
            finally
            {
                TempProjectManager.DeleteTempFile();
            }
        }

        [Fact]
        public void AFileThatIsNoProjectOrAWrongPasswordOpensNothing()
        {
            string text = Path.Combine(m_dir, "说明" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE);
            File.WriteAllText(text, "不是工程");
            // Plain text is not a project: nothing opens and the list stays empty.
            Assert.Null(ProjectEntityManager.OpenProject(text, new ReportDataManager()));
            Assert.Empty(ProjectEntityManager.ProjectList);

            ProjectEntity project = Create(ProjectMode.RATION, "加密工程");
            // The message box is answered with buttonCoverAll and the password form with abc123
            // and OK.
            using (UiDriver.DriveDialog<FormMessageBox>("buttonCoverAll"))
            using (UiDriver.DriveDialog<FormSetPassWord>("buttonOk", f => f.Controls.Find("txtPassWord", true)[0].Text = "abc123"))
            {
                Assert.Equal(DialogResult.OK, new FormSetPassWord("设置工程打开密码", project, true).ShowDialog());
            }
            Assert.True(ProjectEntityManager.SaveProject(project, project.BaseInfo.FilePath, false));
            ProjectEntityManager.RemoveProject(project);
            // The password is read back from the saved file after the project is removed.
            Assert.Equal("abc123", ProjectEntityManager.GetOpenPassword(project.BaseInfo.FilePath));

            // The password prompt is answered with the wrong "abc".
            using (UiDriver.DriveDialog<FormInput>("buttonOk", f => f.Controls.OfType<TextBox>().First().Text = "abc"))
            {
                Assert.Null(ProjectEntityManager.OpenProject(project.BaseInfo.FilePath, new ReportDataManager()));
            }
            Assert.Equal("输入密码不正确，打开工程" + project.BaseInfo.FilePath + "失败！", PopMessage.messageForm.ContentBox.Text);
            Assert.Empty(ProjectEntityManager.ProjectList);
        }

        [Fact]
        public void OldProjectImportedAgainBesideTheBackupOfItsEarlierImportIsImported()
        {
            string ini = Path.Combine(SystemPath.ApplicationPath, "system.ini");
            byte[] iniBefore = File.Exists(ini) ? File.ReadAllBytes(ini) : null;
            // Points the user project folder at m_dir, so imports land there and the tree's root
            // is m_dir.
            new IniClass.INIClass(ini).IniWriteValue("UserProject", "FilePath", m_dir);
            // Added to m_shipped, so Dispose restores these files too.
            UiDriver.ShipFiles(Path.Combine("模板库", "总算模板", "配网", "清单计价"), m_shipped);
            // the old projects are made by FileConverterTests' maker, in a folder of their own
            string source = Path.Combine(m_dir, "旧工程");
            Directory.CreateDirectory(source);
            // An uninitialized FileConverterTests skips its constructor; its m_dir is set by
            // reflection so OldProject writes into source.
            object maker = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(FileConverterTests));
            typeof(FileConverterTests).GetField("m_dir", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(maker, source);
            string imported = Path.Combine(m_dir, "工程" + SystemPath.DISTRIBUTION_BILL_FILE_TYPE);
            try
            {
                using (FormProjectFileManager form = new FormProjectFileManager())
                {
                    form.Show();
                    Control manager = form.Controls.Find("UserControlProjectFileManager", true)[0];
                    TreeView tree = UiDriver.Field<UserControlFolderBrowser>(manager, "m_folderBrowser").Controls.OfType<TreeView>().Single();
                    tree.SelectedNode = tree.Nodes[0];
                    // the old file is imported, then copied into its folder again and imported again
                    for (int i = 0; i < 2; i++)
                    {
                        // Each round writes the old project anew into source as 工程.ctpprj.
                        string old = (string)UiDriver.Call(maker, "OldProject", "工程.ctpprj");
                        // Each modal dialog opened during the import gets this answer: the upgrade
                        // form is left alone, and the open dialog gets the old file's path typed
                        // in and Open clicked.
                        UiDriver.Answering(modal =>
                        {
                            // the upgrade window closes by itself; the open-file dialog gets the old file typed in
                            if (modal is FileConverter.FileAutoConvertForm) return;
                            modal.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = old;
                            modal.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                        }, () => UiDriver.Call(manager, "buttonImport_Click", null, EventArgs.Empty));
                        Assert.True(File.Exists(imported));
                        // Deleted so each round starts without the imported file.
                        File.Delete(imported);
                    }
                    // The earlier import left a copy renamed with the 旧版本工程- prefix beside the old
                    // file, and the second import still went through.
                    Assert.True(File.Exists(Path.Combine(source, "旧版本工程-工程.ctpprj")));
                }
            }
            finally
            {
                if (iniBefore != null) File.WriteAllBytes(ini, iniBefore);
                else File.Delete(ini);
            }
        }
    }
}
