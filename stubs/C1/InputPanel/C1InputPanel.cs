// Stand-in for ComponentOne's C1InputPanel, written from the program's callers: a flow panel showing each input item as a plain control.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    /// <summary>Hidden keeps the item's place in the flow but draws nothing.</summary>
    public enum Visibility { Visible, Hidden }

    public enum InputComboBoxStyle { DropDown, DropDownList }

    /// <summary>Items of a panel or a combo box; every change is passed to the owner.</summary>
    public class InputComponentCollection : Collection<InputComponent>
    {
        private readonly Action m_changed;

        internal InputComponentCollection(Action changed) { m_changed = changed; }

        protected override void InsertItem(int index, InputComponent item) { base.InsertItem(index, item); m_changed(); }
        protected override void SetItem(int index, InputComponent item) { base.SetItem(index, item); m_changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); m_changed(); }
        protected override void ClearItems() { base.ClearItems(); m_changed(); }
    }

    /// <summary>An item of the panel; Control is the WinForms control that shows it (none for an option).</summary>
    public class InputComponent
    {
        private string m_name;
        private string m_text;
        private string m_toolTipText;
        private Visibility m_visibility;
        private ToolTip m_toolTip;
        internal readonly Control Control;

        internal InputComponent(Control control) { Control = control; }

        public object Tag { get; set; }
        public string Name { get { return m_name; } set { m_name = value; if (Control != null) Control.Name = value; } }
        public virtual string Text { get { return m_text; } set { m_text = value; if (Control != null) Control.Text = value; } }

        public int Width
        {
            get { return Control?.Width ?? 0; }
            set { if (Control != null) { Control.AutoSize = false; Control.Width = value; } }
        }

        public string ToolTipText
        {
            get { return m_toolTipText; }
            set
            {
                m_toolTipText = value;
                if (Control == null) return;
                if (m_toolTip == null) m_toolTip = new ToolTip();
                m_toolTip.SetToolTip(Control, value);
            }
        }

        public Visibility Visibility { get { return m_visibility; } set { m_visibility = value; ShowVisibility(); } }

        internal virtual void ShowVisibility() { if (Control != null) Control.Visible = m_visibility == Visibility.Visible; }

        public override string ToString() => Text ?? string.Empty;
    }

    public class InputControlBase : InputComponent
    {
        internal InputControlBase(Control control) : base(control) { }

        public event EventHandler TextChanged;

        internal void RaiseTextChanged() { TextChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class InputLabel : InputComponent
    {
        public InputLabel() : base(new Label { AutoSize = true, TextAlign = ContentAlignment.MiddleLeft, Height = 21 }) { }
    }

    /// <summary>A line across the flow; Hidden leaves only the line break.</summary>
    public class InputSeparator : InputComponent
    {
        public InputSeparator() : base(new Label { AutoSize = false, Height = 4, BorderStyle = BorderStyle.Fixed3D }) { }

        internal override void ShowVisibility() { ((Label)Control).BorderStyle = Visibility == Visibility.Visible ? BorderStyle.Fixed3D : BorderStyle.None; }
    }

    /// <summary>A bold title across the panel; a collapsible one hides the items under it when clicked.</summary>
    public class InputGroupHeader : InputComponent
    {
        internal bool Collapsed;

        public InputGroupHeader() : base(new Label { AutoSize = false, Height = 22, TextAlign = ContentAlignment.MiddleLeft })
        {
            Control.Font = new Font(Control.Font, FontStyle.Bold);
            Control.Click += (s, e) =>
            {
                if (!Collapsible) return;
                Collapsed = !Collapsed;
                (Control.Parent as C1InputPanel)?.ShowCollapsed();
            };
        }

        public bool Collapsible { get; set; }
    }

    /// <summary>An entry of a combo box: Text is shown, Name carries the caller's key.</summary>
    public class InputOption : InputComponent
    {
        public InputOption() : base(null) { }
        public InputOption(string text) : this() { Text = text; }
    }

    public class InputCheckBox : InputControlBase
    {
        public InputCheckBox() : base(new CheckBox { AutoSize = true }) { }

        public bool Checked { get { return ((CheckBox)Control).Checked; } set { ((CheckBox)Control).Checked = value; } }
    }

    /// <summary>A combo box of InputOptions. Text is the selected option's text; TextChanged fires when it changes.</summary>
    public class InputComboBox : InputControlBase
    {
        private readonly ComboBox m_combo;
        private string m_lastText = string.Empty;

        public InputComboBox() : base(new ComboBox())
        {
            m_combo = (ComboBox)Control;
            Items = new InputComponentCollection(() =>
            {
                m_combo.Items.Clear();
                m_combo.Items.AddRange(Items.ToArray());
                CheckText();
            });
            m_combo.SelectedIndexChanged += (s, e) => CheckText();
            m_combo.TextChanged += (s, e) => CheckText();
        }

        public InputComponentCollection Items { get; }
        public int MaxDropDownItems { get { return m_combo.MaxDropDownItems; } set { m_combo.MaxDropDownItems = value; } }

        public InputComboBoxStyle DropDownStyle
        {
            get { return m_combo.DropDownStyle == ComboBoxStyle.DropDownList ? InputComboBoxStyle.DropDownList : InputComboBoxStyle.DropDown; }
            set { m_combo.DropDownStyle = value == InputComboBoxStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public InputOption SelectedItem { get { return m_combo.SelectedItem as InputOption; } set { m_combo.SelectedItem = value; CheckText(); } }
        public InputOption SelectedOption => SelectedItem;
        public int SelectedIndex { get { return m_combo.SelectedIndex; } set { m_combo.SelectedIndex = value; CheckText(); } }

        /// <summary>Setting Text selects the option of that text; other text clears the selection.</summary>
        public override string Text
        {
            get { return m_combo.SelectedItem != null ? m_combo.SelectedItem.ToString() : m_combo.Text; }
            set
            {
                InputComponent option = Items.FirstOrDefault(o => o.Text == value);
                m_combo.SelectedIndex = option == null ? -1 : m_combo.Items.IndexOf(option);
                if (option == null && m_combo.DropDownStyle != ComboBoxStyle.DropDownList) m_combo.Text = value;
                CheckText();
            }
        }

        private void CheckText()
        {
            string text = Text ?? string.Empty;
            if (text == m_lastText) return;
            m_lastText = text;
            RaiseTextChanged();
        }
    }

    /// <summary>Shows its Items left to right, wrapping where the next item no longer fits; headers span the width.</summary>
    public class C1InputPanel : FlowLayoutPanel, ISupportInitialize
    {
        public C1InputPanel()
        {
            AutoScroll = true;
            Items = new InputComponentCollection(() =>
            {
                Controls.Clear();
                foreach (InputComponent item in Items)
                {
                    if (item.Control != null) Controls.Add(item.Control);
                }
                FitHeaders();
            });
        }

        public InputComponentCollection Items { get; }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(true); }

        internal void ShowCollapsed()
        {
            bool collapsed = false;
            foreach (InputComponent item in Items)
            {
                InputGroupHeader header = item as InputGroupHeader;
                if (header != null) collapsed = header.Collapsed;
                else if (collapsed && item.Control != null) item.Control.Visible = false;
                else item.ShowVisibility();
            }
        }

        private void FitHeaders()
        {
            foreach (InputGroupHeader header in Items.OfType<InputGroupHeader>())
                header.Control.Width = Math.Max(0, ClientSize.Width - header.Control.Margin.Horizontal - SystemInformation.VerticalScrollBarWidth);
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            FitHeaders();
        }
    }
}
