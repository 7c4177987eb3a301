/*
 * Each test opens a real window and reads back what it shows or returns. The message box, input
 * box and timed message run through ShowDialog; the progress and splash windows run on threads of
 * their own. The numeric edit's length limit is checked, as are the tree grid's inserts, moves,
 * edits and deletes on a DataTreeBase tree. Modal dialogs are answered by DriveDialog's timer,
 * whose returned timer the caller must dispose. Windows owned by other threads are found through
 * Application.OpenForms by type name and polled until they are disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Base.BaseData;
using Base.CustomControls;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Base.CustomControls' dialogs, the start's splash and progress windows, and the tree grid's edit operations.
    /// Dialogs are driven from a timer on the test's own thread, which keeps ticking inside ShowDialog.
    /// PopMessage's window belongs to the thread that first used it, so these run with the other tests that use it.
    /// </summary>
    [Collection("ProgramFolder")]
    public class CustomControlsTests
    {
        /// <summary>Once a visible TForm is open: set it up, then click the named button (on the dialog's thread).</summary>
        private static System.Windows.Forms.Timer DriveDialog<TForm>(string button, Action<TForm> setUp = null) where TForm : Form
        {
            // A Windows Forms timer ticks on the thread that started it, here the test thread,
            // where ShowDialog's modal loop dispatches the ticks.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Until the dialog is visible, a tick does nothing and the timer tries again 50 ms
                // later.
                TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Stopped first, so the dialog is set up and clicked only once.
                timer.Stop();
                setUp?.Invoke(form);
                ((Button)form.Controls.Find(button, true)[0]).PerformClick();
            };
            timer.Start();
            // Returned so the caller can dispose it; if no such dialog ever shows, it keeps
            // ticking until then.
            return timer;
        }

        private static Form OpenForm(string typeName)
        {
            // Matches by type name alone and gives null when no such form is open.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName);
        }

        private static string TextOf(Form form)
        {
            // Reads only the form's direct controls, joining each Text with |; nested controls are
            // not read.
            return string.Join("|", form.Controls.Cast<Control>().Select(c => c.Text));
        }

        [Theory]
        [InlineData("buttonCoverAll", DialogResult.Yes)]
        [InlineData("buttonCover", DialogResult.No)]
        [InlineData("c1ButtonExtendCancel", DialogResult.Cancel)]
        public void MessageBoxExtendReturnsTheButtonPressed(string button, DialogResult expected)
        {
            string shown = null;
            using (DriveDialog<FormMessageBox>(button, f => shown = TextOf(f)))
            {
                // Blocks in ShowDialog until the timer clicks; the button pressed decides the
                // result.
                Assert.Equal(expected, MessageBoxExtend.Show("确定要删除吗？", "删除", true));
            }
            // The texts, captured before the click closed the dialog, include 是 in all three
            // cases.
            Assert.Contains("是", shown);
        }

        [Fact]
        public void TimedMessageClosesByItself()
        {
            DateTime start = DateTime.Now;
            // With a number in place of the flag, the message closes on its own and returns Cancel
            // without any click.
            Assert.Equal(DialogResult.Cancel, MessageBoxExtend.Show("正在重新加载", "温馨提示", 1));
            // At least 0.9 s shows it did not close at once; the 10 s upper bound leaves room for
            // a slow machine.
            Assert.InRange((DateTime.Now - start).TotalSeconds, 0.9, 10);
        }

        [Fact]
        public void FormInputReturnsTheTypedTextOrCancel()
        {
            FormInput input = new FormInput("重命名", "请输入名称:", "旧名", true);
            // The first TextBox among the dialog's direct controls gets the text, padded with
            // spaces.
            using (DriveDialog<FormInput>("buttonOk", f => f.Controls.OfType<TextBox>().First().Text = " 新名 "))
            {
                Assert.Equal(DialogResult.OK, input.ShowDialog());
            }
            // GetText trims, so the spaces are gone.
            Assert.Equal("新名", input.GetText());

            // A char in place of the flag selects the other constructor; Cancel is returned
            // whatever was typed.
            FormInput password = new FormInput("验证密码", "请输入密码", "", '*');
            using (DriveDialog<FormInput>("buttonCancel", f => f.Controls.OfType<TextBox>().First().Text = "secret"))
            {
                Assert.Equal(DialogResult.Cancel, password.ShowDialog());
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("a/b")]
        public void FormInputRefusesAnUnusableName(string name)
        {
            FormInput input = new FormInput("创建资源库", "", "", true);
            bool stayedOpen = false;
            // OK is clicked with the refused name about 50 ms after the dialog shows.
            using (DriveDialog<FormInput>("buttonOk", f => f.Controls.OfType<TextBox>().First().Text = name))
            using (System.Windows.Forms.Timer later = new System.Windows.Forms.Timer { Interval = 500 })
            {
                // Half a second later the dialog's visibility is recorded and the dialog is closed
                // with Cancel, so ShowDialog returns even though OK was refused.
                later.Tick += (s, e) => { later.Stop(); stayedOpen = input.Visible; ((Button)input.Controls.Find("buttonCancel", true)[0]).PerformClick(); };
                later.Start();
                Assert.Equal(DialogResult.Cancel, input.ShowDialog());
            }
            // Still visible after OK means the name was refused.
            Assert.True(stayedOpen);
        }

        [Fact]
        public void ProgressWindowRunsOnItsOwnThreadAndCloses()
        {
            ProgressBarExtend.Init();
            // Init starts the window on another thread; IsRunning is polled for up to 100 × 50 ms
            // = 5 s.
            for (int i = 0; i < 100 && !ProgressBarExtend.IsRunning; i++) Thread.Sleep(50);
            Assert.True(ProgressBarExtend.IsRunning);

            ProgressBarExtend.Show(true);
            // A total of 100 and a current value of 40, which the progress bar shows as 40.
            ProgressBarExtend.UpdateStatus(100, 40, "初始化工程实体", true);
            Form window = OpenForm("FormProgressBar");
            Assert.NotNull(window);
            // the calling thread pumps no messages here, yet the window has taken the text and value
            Assert.Contains("初始化工程实体", TextOf(window));
            Assert.Equal(40, window.Controls.OfType<ProgressBar>().First().Value);
            Assert.True(window.Visible && window.TopMost);

            // hidden, it still takes the next status
            ProgressBarExtend.Hide();
            Assert.False(window.Visible);
            ProgressBarExtend.UpdateStatus(100, 60, "加载定额库", true);
            Assert.Equal("加载定额库", window.Controls.OfType<Label>().First().Text);

            // IsRunning drops as soon as Close returns, while the window is disposed on its own
            // thread a little later, so disposal is polled for up to 100 × 20 ms = 2 s.
            ProgressBarExtend.Close();
            Assert.False(ProgressBarExtend.IsRunning);
            for (int i = 0; i < 100 && !window.IsDisposed; i++) Thread.Sleep(20);
            Assert.True(window.IsDisposed);
        }

        [Fact]
        public void ShownProgressWindowHandlesItsMessagesOnlyWhileACallerWaits()
        {
            ProgressBarExtend.Show(true);
            Form window = OpenForm("FormProgressBar");
            // under Mono two threads handling messages at once corrupt the shared display state: while the calling
            // thread works on, a message posted to the shown window waits for the next call
            IAsyncResult posted = window.BeginInvoke((Action)(() => { }));
            // 300 ms is long enough for any thread that is pumping messages to have run the empty
            // delegate.
            Thread.Sleep(300);
            Assert.False(posted.IsCompleted);
            // A status update is a call the caller waits on, and the posted delegate runs during
            // it.
            ProgressBarExtend.UpdateStatus(100, 50, "加载设备材料库", true);
            Assert.True(posted.IsCompleted);

            // Closed so that later tests start with no progress window.
            ProgressBarExtend.Close();
        }

        [Fact]
        public void SplashShowsStatusAndCloses()
        {
            // Opens the given form type as the splash.
            Splasher.Show(typeof(FormSplashScreen));
            Splasher.Status = "正在初始化窗体...";
            Form splash = OpenForm("FormSplashScreen");
            Assert.NotNull(splash);
            Assert.True(splash.Visible);
            Assert.Contains("正在初始化窗体...", TextOf(splash));

            Splasher.Close();
            // The splash is disposed on its own thread, so disposal is polled for up to 100 × 20
            // ms = 2 s.
            for (int i = 0; i < 100 && !splash.IsDisposed; i++) Thread.Sleep(20);
            Assert.True(splash.IsDisposed);
            Splasher.Status = "初始化完毕";   // after closing, setting the status does nothing
        }

        [Fact]
        public void NumericEditKeepsItsValueWithinItsLength()
        {
            C1NumericEditExtend edit = new C1NumericEditExtend();
            // Limits the number's length; 12.5 fits.
            edit.SetMaxLength(5);
            edit.Value = 12.5m;
            Assert.Equal(12.5m, edit.Value);

            // Seven digits exceed 5, so the value is refused and the old 12.5 stays, in Text as
            // well.
            edit.Value = 1234567m;
            Assert.Equal(12.5m, edit.Value);
            Assert.Equal("12.5", edit.Text);

            edit.Text = "123456";   // typed or pasted
            // Six characters are refused in the same way.
            Assert.Equal(12.5m, edit.Value);
            edit.Text = "99";
            // Two digits fit and replace the value.
            Assert.Equal(99m, edit.Value);
        }

        /// <summary>
        /// A minimal tree node whose property names match the grid's column names.
        /// </summary>
        private class Item : DataTreeBase<Item>
        {
            public string Name { get; set; }
            public decimal Amount { get; set; }
            public Item(string name) { Name = name; }
        }

        private static string Shown(C1FlexGridExtend<Item> grid)
        {
            List<string> rows = new List<string>();
            // Row 0 is the header; each data row is indented one space per tree level and shows
            // column 1, the name.
            for (int r = 1; r < grid.Rows.Count; r++) rows.Add(new string(' ', grid.Rows[r].Node.Level) + grid[r, 1]);
            return string.Join(",", rows);
        }

        [Fact]
        public void TreeGridEditsTheDataTreeAndFollowsTheItem()
        {
            Item root = new Item("root");
            Item a = new Item("a"), b = new Item("b"), c = new Item("c");
            root.AddChild(a); root.AddChild(b); root.AddChild(c);
            // ColumnList defines the columns, and UpdateDataEvent fills a row from its item: the
            // name in column 1 and the amount in column 2.
            C1FlexGridExtend<Item> grid = new C1FlexGridExtend<Item>(false, false, 0);
            grid.ColumnList = new List<DefineColumn> { new DefineColumn { Name = "Name", Caption = "名称", Editable = true }, new DefineColumn { Name = "Amount", Caption = "数量" } };
            grid.UpdateDataEvent += (item, row) => { row[1] = item.Name; row[2] = item.Amount; return true; };
            // The root itself is not shown; its children are the level-0 rows.
            grid.CustomSource = root;
            grid.InitialControl(false);
            Assert.Equal("a,b,c", Shown(grid));

            grid.Select(1, 1);
            Item d = new Item("d");
            // Inserted as the next sibling of a, in row 1, and then selected.
            Assert.True(grid.InsertItem(d, true));
            Assert.Equal("a,d,b,c", Shown(grid));
            Assert.Same(d, grid.GetSelectItem());

            Item e = new Item("e");
            // Becomes a child of the selected d, shown indented under it, and is then selected.
            Assert.True(grid.InsertChildItem(e, true));
            Assert.Same(d, e.Parent);
            Assert.Equal("a,d, e,b,c", Shown(grid));
            Assert.Same(e, grid.GetSelectItem());

            // in place, without rebuilding: the rows go right after the item's own rows
            grid.Select(2, 1);
            // Row 2 is d, so f lands after e, d's child.
            Assert.True(grid.InsertItem(new Item("f"), false));
            Assert.Equal("a,d, e,f,b,c", Shown(grid));

            // moving takes the item's children along and the cursor follows it
            grid.Select(2, 1);
            Assert.True(grid.MoveDown());
            // d and its child e swap places with f.
            Assert.Equal("a,f,d, e,b,c", Shown(grid));
            Assert.Same(d, grid.GetSelectItem());
            Assert.True(grid.MoveUp());
            // The second MoveUp passes a, which brings d to the top; a third MoveUp has nowhere to
            // go.
            Assert.True(grid.MoveUp());
            Assert.Equal("d, e,a,f,b,c", Shown(grid));
            Assert.False(grid.MoveUp());

            // an edited cell is written to the item's property of the column's name
            grid.Select(4, 2);
            // Row 4 is f, and column 2 is its Amount.
            Assert.True(grid.SetItemText("2.5", 2));
            Assert.Equal(2.5m, grid.GetSelectItem().Amount);
            // Text that does not parse as a decimal is refused.
            Assert.False(grid.SetItemText("not a number", 2));

            // rows of different levels are not deleted together
            grid.Rows[1].Selected = true;
            // Row 1 is d at level 0 and row 2 is its child e at level 1.
            grid.Rows[2].Selected = true;
            Assert.False(grid.DeleteSamLevelItems());
            Assert.Equal("d, e,a,f,b,c", Shown(grid));

            grid.Select(1, 1);
            // Selecting row 1 replaces the earlier selection, so adding row 3 gives only d and a.
            grid.Rows[3].Selected = true;
            Assert.Equal(new[] { d, a }, grid.GetSelectItemList());
            // Deletes from the data tree as well, with e going along with its parent d.
            Assert.True(grid.DeleteSamLevelItems());
            Assert.Equal("f,b,c", Shown(grid));
            Assert.Equal("f,b,c", string.Join(",", root.Children.Select(x => x.Name)));

            // collapsing is kept on the item, so a rebuild keeps it
            grid.Select(1, 1);
            // Adding g under f gives row 1 a node that can collapse.
            Assert.True(grid.InsertChildItem(new Item("g"), true));
            grid.Rows[1].Node.Expanded = false;
            // Collapsing the grid node writes Expanded as false onto f.
            Assert.False(grid.Rows[1].UserData is Item f && f.Expanded);
            // Populate rebuilds the rows from the tree, and the collapse comes back from f.
            grid.Populate();
            Assert.False(grid.Rows[1].Node.Expanded);
        }
    }
}
