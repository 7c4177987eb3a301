using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// 资源库管理 (the main window's 资源库 button, F7) with the progress window's thread started as Program.Main starts
    /// it: 打开资源库 shows the progress window while the manager is modal, and the library opens in the main window.
    /// The window's one-second timer (the licence check among its jobs) is stopped.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ResourceLibManageTests : IDisposable
    {
        private readonly List<KeyValuePair<string, byte[]>> m_shipped = new List<KeyValuePair<string, byte[]>>();
        private readonly FormMain m_main;

        public ResourceLibManageTests()
        {
            UiDriver.ShipFiles("Setting.binary", m_shipped);
            UiDriver.ShipFiles("system.ini", m_shipped);
            UiDriver.ShipFiles("资源库", m_shipped);
            ProgressBarExtend.Init();
            while (!ProgressBarExtend.IsRunning) Thread.Sleep(100);
            ProgressBarExtend.Hide();
            // the main windows of earlier tests, disposed, still take the opened library from this static event
            typeof(TransferForm).GetField("postFormEvent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            m_main = new FormMain();
            UiDriver.Field<System.Windows.Forms.Timer>(m_main, "timerSystem").Enabled = false;
            m_main.Show();
        }

        public void Dispose()
        {
            foreach (Form child in m_main.MdiChildren) child.Dispose();
            m_main.Dispose();
            ProgressBarExtend.Close();
            UiDriver.Restore(m_shipped);
        }

        [Fact]
        public void OpeningALibraryShowsTheProgressAndPutsTheLibraryInTheMainWindow()
        {
            string opened = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form manager = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is FromResourceManager && f.Visible);
                    if (manager == null) return;
                    timer.Stop();
                    C1OutBar bar = UiDriver.Field<C1OutBar>(manager, "c1OutBarResourceLib");
                    bar.SelectedIndex = bar.Controls.OfType<C1OutPage>().ToList().FindIndex(p => p.Text == "设备材料库");
                    C1FlexGridBase list = UiDriver.Field<C1FlexGridBase>(manager, "c1FlexGridLibList");
                    opened = list.Rows[1]["FilePath"].ToString();
                    list.Select(1, 2);
                    UiDriver.Field<ToolStripButton>(manager, "toolStripButtonOpen").PerformClick();
                };
                timer.Start();
                UiDriver.Call(m_main, "ribbonButtonResourceLib_Click", null, EventArgs.Empty);
            }
            Application.DoEvents();   // the main window's loop takes the window system's answers to the new window
            Assert.NotNull(opened);
            Form library = m_main.MdiChildren.Single();
            Assert.Equal("FormMaterialMain", library.Name);
            Assert.Equal(opened, library.Text);
            Assert.False(Application.OpenForms.Cast<Form>().Any(f => f is FromResourceManager && f.Visible));
            Assert.True(ProgressBarExtend.IsRunning);
        }
    }
}
