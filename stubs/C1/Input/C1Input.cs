// Stand-in for ComponentOne's C1Input controls, written from the program's callers: plain TextBox, Button (painting its own caption) and CheckBox with a typed Value.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public enum VisualStyle { Custom, Flat, Office2003, Office2007Blue, Office2010Blue, Office2016DarkGray, OfficeXP }

    /// <summary>
    /// A push button that paints its caption itself, at TextAlign over the whole face: Mono's own button leaves
    /// out a caption taller than the face less its margins (宋体 9pt on a button 21 or 23 pixels high).
    /// </summary>
    public class C1Button : Button
    {
        private bool m_paintingFace;

        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBaseStyle { get; set; }

        /// <summary>Empty while the base paints the face and image, so the caption is drawn once.</summary>
        public override string Text { get { return m_paintingFace ? string.Empty : base.Text; } set { base.Text = value; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            m_paintingFace = true;
            try { base.OnPaint(e); }
            finally { m_paintingFace = false; }
            int align = (int)TextAlign;
            TextFormatFlags flags = TextFormatFlags.SingleLine
                | ((align & 0x444) != 0 ? TextFormatFlags.Right : (align & 0x222) != 0 ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left)
                | ((align & 0x700) != 0 ? TextFormatFlags.Bottom : (align & 0x070) != 0 ? TextFormatFlags.VerticalCenter : TextFormatFlags.Top);
            Rectangle bounds = ClientRectangle;
            bounds.Inflate(-3, -1);
            TextRenderer.DrawText(e.Graphics, Text, Font, bounds, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }
    }

    /// <summary>A check box whose Value is its Checked state.</summary>
    public class C1CheckBox : CheckBox
    {
        public BorderStyle BorderStyle { get; set; }
        public object Value { get { return Checked; } set { Checked = Convert.ToBoolean(value); } }
    }

    /// <summary>
    /// A text box holding a Value of its DataType. Setting Value shows it as text; typed text that
    /// converts to DataType becomes the Value unless TextDetached is set. Empty text is DBNull for
    /// any DataType but string.
    /// </summary>
    public class C1TextBox : TextBox, ISupportInitialize
    {
        private Type m_dataType = typeof(string);
        private object m_value = DBNull.Value;
        private bool m_showingValue;

        public event EventHandler ValueChanged;

        public Color BorderColor { get; set; }
        public bool TextDetached { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBaseStyle { get; set; }

        public Type DataType
        {
            get { return m_dataType; }
            set { m_dataType = value ?? typeof(string); TakeText(); }
        }

        public object Value
        {
            get { return m_value; }
            set
            {
                object v = ToDataType(value);
                m_showingValue = true;
                try { Text = v is IFormattable ? ((IFormattable)v).ToString(null, CultureInfo.CurrentCulture) : Convert.ToString(v); }
                finally { m_showingValue = false; }
                SetValue(v);
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        private object ToDataType(object value)
        {
            Type type = Nullable.GetUnderlyingType(m_dataType) ?? m_dataType;
            if (value == null || value == DBNull.Value || (value is string && type != typeof(string) && ((string)value).Trim().Length == 0))
                return type == typeof(string) ? (object)string.Empty : DBNull.Value;
            if (value is string && type != typeof(string)) value = ((string)value).Trim();
            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }

        private void SetValue(object v)
        {
            if (Equals(v, m_value)) return;
            m_value = v;
            OnValueChanged(EventArgs.Empty);
        }

        protected virtual void OnValueChanged(EventArgs e) { ValueChanged?.Invoke(this, e); }

        /// <summary>Text that does not convert leaves the Value as it was.</summary>
        private void TakeText()
        {
            try { SetValue(ToDataType(Text)); }
            catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException || ex is OverflowException || ex is InvalidCastException) { }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_showingValue && !TextDetached) TakeText();
            base.OnTextChanged(e);
        }
    }

    /// <summary>The look of a numeric edit's drop-down calculator.</summary>
    public class NumericEditCalculator
    {
        public Color BackColor { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBaseStyle { get; set; }
    }

    /// <summary>A C1TextBox for decimal values that takes only digits, a sign and the decimal separator.</summary>
    public class C1NumericEdit : C1TextBox
    {
        public C1NumericEdit() { DataType = typeof(decimal); }

        public NumericEditCalculator Calculator { get; } = new NumericEditCalculator();
        public bool AcceptsEscape { get; set; } = true;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            NumberFormatInfo nf = CultureInfo.CurrentCulture.NumberFormat;
            string c = e.KeyChar.ToString();
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && c != nf.NumberDecimalSeparator && c != nf.NegativeSign)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
