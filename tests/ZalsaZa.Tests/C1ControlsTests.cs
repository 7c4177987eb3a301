/*
 * Checks how the C1 ribbon, docking tab, numeric edit, text box and input combo box behave on
 * forms built in code. RibbonForm puts the given ribbon items into one tab and group and shows the
 * form. Views then walks the control tree for the ToolStripItem that displays each ribbon item,
 * found by Name, so a test can click or inspect what a user sees. The remaining tests set a
 * property and check the events raised and the values kept.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Input;
using C1.Win.C1InputPanel;
using C1.Win.C1Ribbon;
using Xunit;

namespace ZalsaZa.Tests
{
    public class C1ControlsTests
    {
        /// <summary>
        /// Collects the items of every ToolStrip in the control and its descendants, depth first,
        /// taking a strip's own items before its children's; a control without strips gives an
        /// empty sequence.
        /// </summary>
        private static IEnumerable<ToolStripItem> Views(Control control)
        {
            ToolStrip strip = control as ToolStrip;
            IEnumerable<ToolStripItem> own = strip == null ? Enumerable.Empty<ToolStripItem>() : strip.Items.Cast<ToolStripItem>();
            return own.Concat(control.Controls.Cast<Control>().SelectMany(Views));
        }

        /// <summary>
        /// Returns the form as well as the ribbon so the test can dispose the form and search the
        /// ribbon. The form is shown before returning, and the views are searched only after that.
        /// </summary>
        private static (Form, C1Ribbon) RibbonForm(params RibbonItem[] items)
        {
            C1Ribbon ribbon = new C1Ribbon();
            RibbonTab tab = new RibbonTab { Text = "文件" };
            RibbonGroup group = new RibbonGroup { Text = "工程" };
            ribbon.Tabs.Add(tab);
            tab.Groups.Add(group);
            foreach (RibbonItem item in items) group.Items.Add(item);
            Form form = new C1RibbonForm();
            form.Controls.Add(ribbon);
            form.Show();
            return (form, ribbon);
        }

        [Fact]
        public void RibbonButtonClickOnTheFormReachesItsHandler()
        {
            RibbonButton button = new RibbonButton { Name = "ribbonButtonNewProject", Text = "新建" };
            object sender = null;
            button.Click += (s, e) => sender = s;
            (Form form, C1Ribbon ribbon) = RibbonForm(button);
            using (form)
            {
                // Single fails the test if no view, or more than one, carries the name.
                ToolStripItem view = Views(ribbon).Single(v => v.Name == "ribbonButtonNewProject");
                Assert.Equal("新建", view.Text);
                view.PerformClick();
                // The handler receives the RibbonButton itself as sender, not the ToolStripItem
                // that was clicked.
                Assert.Same(button, sender);

                button.Enabled = false;
                // Disabling the ribbon item carries through to its view.
                Assert.False(view.Enabled);
            }
        }

        [Fact]
        public void RibbonCheckBoxIsTurnedOverBeforeItsClickHandlerRuns()
        {
            RibbonCheckBox box = new RibbonCheckBox { Name = "ribbonCheckBoxTypicalView", Text = "典型设计" };
            bool seen = false;
            // Records Checked as it stands when the handler runs, so seen is true only if the box
            // was turned over before Click.
            box.Click += (s, e) => seen = box.Checked;
            (Form form, C1Ribbon ribbon) = RibbonForm(box);
            using (form)
            {
                // A mouse click on the check box ends in its OnClick.
                Control check = ((ToolStripControlHost)Views(ribbon).Single(v => v.Name == "ribbonCheckBoxTypicalView")).Control;
                // OnClick is protected on Control, so it is reached by reflection with the
                // NonPublic and Instance flags.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(check, new object[] { EventArgs.Empty });
                Assert.True(seen);
                Assert.True(box.Checked);
            }
        }

        [Fact]
        public void RibbonMenuRebuildsItsDropDownAndRemovesByCaption()
        {
            RibbonMenu menu = new RibbonMenu { Name = "ribbonMenuSelectWindow" };
            (Form form, C1Ribbon ribbon) = RibbonForm(menu);
            using (form)
            {
                menu.Items.Add(new RibbonButton { Name = "FormA", Text = @"C:\a.prj" });
                menu.Items.Add(new RibbonButton { Name = "FormB", Text = @"C:\b.prj" });
                // Remove is given the caption text rather than an item, and takes out the button
                // that shows it.
                menu.Items.Remove(@"C:\a.prj");
                ToolStripDropDownItem view = (ToolStripDropDownItem)Views(ribbon).Single(v => v.Name == "ribbonMenuSelectWindow");
                // The drop-down is rebuilt from the menu's items, so only the remaining button
                // shows.
                Assert.Equal(new[] { @"C:\b.prj" }, view.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void DockingTabShowsTheSelectedPageAndRaisesItsEvent()
        {
            using (Form form = new Form())
            {
                C1DockingTab tab = new C1DockingTab { Dock = DockStyle.Fill };
                C1DockingTabPage info = new C1DockingTabPage { Text = "基本信息" };
                C1DockingTabPage edit = new C1DockingTabPage { Text = "工程量编辑" };
                C1DockingTabPage fee = new C1DockingTabPage { Text = "取费汇总" };
                tab.Controls.Add(info);
                tab.Controls.Add(edit);
                tab.Controls.Add(fee);
                form.Controls.Add(tab);
                form.Show();
                List<string> events = new List<string>();
                // Records the selected page's text at the moment each event is raised.
                tab.SelectedIndexChanged += (s, e) => events.Add(tab.SelectedTab.Text);

                tab.SelectedIndex = 1;
                Assert.Equal(new[] { "工程量编辑" }, events);
                Assert.True(edit.Visible);
                Assert.False(info.Visible);
                Assert.True(edit.Top > 0, "the page lies below the tab headers");
                Assert.Equal(tab.ClientSize.Width, edit.Width);

                // As in CommonFunctions.ShowTab: pages removed and put back inside one update,
                // which raises one event for the page selected at its end.
                tab.BeginUpdate();
                tab.TabPages.Remove(edit);
                // Removing the selected page moves the selection to the page after it.
                Assert.Same(fee, tab.SelectedTab);
                tab.TabPages.Remove(fee);
                tab.TabPages.Insert(1, fee);
                tab.EndUpdate();
                // Although fee was selected during the update, the selection ends on info once fee
                // is reinserted at index 1.
                Assert.Same(info, tab.SelectedTab);
                Assert.Equal(new[] { "工程量编辑", "基本信息" }, events);
                // edit is no longer a page; the final order is info, then fee.
                Assert.Equal(new[] { info, fee }, tab.TabPages.Cast<C1DockingTabPage>());
                Assert.True(info.Visible);
                Assert.False(fee.Visible);
            }
        }

        [Fact]
        public void NumericEditKeepsItsValueAndFormat()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // InvariantCulture makes the decimal point a period for the strings below; finally
            // restores the previous culture even if an assert fails.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                C1NumericEdit edit = new C1NumericEdit();
                int changes = 0;
                edit.ValueChanged += (s, e) => changes++;

                // A string assigned to Value is stored as a decimal, and Text keeps the input's
                // two decimals.
                edit.Value = "1.50";
                Assert.Equal(1.50m, edit.Value);
                Assert.Equal("1.50", edit.Text);

                edit.Text = "2.125";
                Assert.Equal(2.125m, edit.Value);
                // Text that does not parse leaves Value at 2.125 and raises no change.
                edit.Text = "2.1x";
                Assert.Equal(2.125m, edit.Value);
                edit.Text = "";
                // Empty text sets Value to DBNull.Value, not to null or zero.
                Assert.Equal(DBNull.Value, edit.Value);
                // Three changes are counted: 1.50, 2.125 and the empty text.
                Assert.Equal(3, changes);

                // With TextDetached set, Text does not reach Value, which stays DBNull.
                C1TextBox box = new C1TextBox { DataType = typeof(decimal?), TextDetached = true };
                box.Text = "7";
                Assert.Equal(DBNull.Value, box.Value);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void InputComboBoxSelectionSetsItsTextAndRaisesTextChanged()
        {
            InputComboBox combo = new InputComboBox { DropDownStyle = InputComboBoxStyle.DropDownList };
            C1InputPanel panel = new C1InputPanel();
            panel.Items.Add(combo);
            // Each option carries a caption and a Name, here a file path; Text shows the caption
            // and the test reads the path from Name.
            combo.Items.Add(new InputOption("建筑") { Name = @"C:\lib\建筑.xml" });
            combo.Items.Add(new InputOption("安装") { Name = @"C:\lib\安装.xml" });
            List<string> texts = new List<string>();
            combo.TextChanged += (s, e) => texts.Add(((InputComboBox)s).Text);

            // Selecting index 1 sets Text to the caption 安装 and raises TextChanged.
            combo.SelectedIndex = 1;
            Assert.Equal(@"C:\lib\安装.xml", combo.SelectedOption.Name);
            combo.Items.Clear();
            combo.Text = "";
            // Only two TextChanged events: one for the selection and one for the emptied text.
            Assert.Equal(new[] { "安装", "" }, texts);
            Assert.Null(combo.SelectedItem);
        }
    }
}
