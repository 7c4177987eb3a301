// Stand-in for the ComponentOne grid (C1.Win.C1FlexGrid), written from the program's callers: cell styles and StyleInfo strings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace C1.Win.C1FlexGrid
{
    public class CellBorder
    {
        public Color Color { get; set; }
    }

    /// <summary>
    /// Display attributes of cells. An attribute not set here (null) comes from the style below it:
    /// cell style over row style over column style over Normal/Fixed.
    /// </summary>
    public class CellStyle
    {
        internal CellStyle() { Border = new CellBorder(); }

        internal Color? m_backColor, m_foreColor;
        internal TextAlignEnum? m_textAlign;

        public Color BackColor { get { return m_backColor ?? Color.Empty; } set { m_backColor = value; } }
        public Color ForeColor { get { return m_foreColor ?? Color.Empty; } set { m_foreColor = value; } }
        public Font Font { get; set; }
        public TextAlignEnum TextAlign { get { return m_textAlign ?? TextAlignEnum.LeftCenter; } set { m_textAlign = value; } }
        public Type DataType { get; set; }
        public string Format { get; set; }
        public ImageAlignEnum ImageAlign { get; set; }
        public CellBorder Border { get; private set; }

        /// <summary>Forgets every attribute, so the style shows what lies below it.</summary>
        public void Clear()
        {
            m_backColor = m_foreColor = null;
            m_textAlign = null;
            Font = null; DataType = null; Format = null;
            ImageAlign = ImageAlignEnum.LeftCenter;
        }

        /// <summary>Reads "Key:Value;Key:Value;" (the body of a StyleInfo entry or a ColumnInfo Style value).</summary>
        internal void Parse(string body)
        {
            foreach (KeyValuePair<string, string> kv in StyleText.Pairs(body))
            {
                try
                {
                    switch (kv.Key)
                    {
                        case "BackColor": BackColor = StyleText.ToColor(kv.Value); break;
                        case "ForeColor": ForeColor = StyleText.ToColor(kv.Value); break;
                        case "Font": Font = StyleText.ToFont(kv.Value); break;
                        case "TextAlign": TextAlign = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), kv.Value, true); break;
                        case "ImageAlign": ImageAlign = (ImageAlignEnum)Enum.Parse(typeof(ImageAlignEnum), kv.Value, true); break;
                        case "DataType": DataType = StyleText.ToType(kv.Value); break;
                        case "Format": Format = kv.Value; break;
                    }
                }
                catch (Exception) { } // an attribute this stand-in can't read is left unset
            }
        }
    }

    /// <summary>
    /// The grid's named styles. Normal, Fixed, Highlight and Focus always exist; StyleInfo strings
    /// ("Name{Key:Value;...}\tName{...}\t") set named styles in place, so references stay valid.
    /// </summary>
    public class CellStyleCollection : IEnumerable
    {
        private readonly Dictionary<string, CellStyle> m_styles = new Dictionary<string, CellStyle>();

        internal CellStyleCollection()
        {
            Normal = Add("Normal");
            Fixed = Add("Fixed");
            Fixed.BackColor = SystemColors.Control;
            Highlight = Add("Highlight");
            Highlight.BackColor = SystemColors.Highlight;
            Highlight.ForeColor = SystemColors.HighlightText;
            Focus = Add("Focus");
        }

        public CellStyle Normal { get; private set; }
        public CellStyle Fixed { get; private set; }
        public CellStyle Highlight { get; private set; }
        public CellStyle Focus { get; private set; }

        /// <summary>A new style under the name; one already under it is replaced.</summary>
        public CellStyle Add(string name)
        {
            CellStyle style = new CellStyle();
            m_styles[name] = style;
            return style;
        }

        public bool Contains(string name) { return m_styles.ContainsKey(name); }
        public void Remove(string name) { m_styles.Remove(name); }

        /// <summary>The style of that name, or null.</summary>
        public CellStyle this[string name]
        {
            get { CellStyle s; return m_styles.TryGetValue(name, out s) ? s : null; }
        }

        public IEnumerator GetEnumerator() { return m_styles.Values.GetEnumerator(); }

        internal void ParseStyleInfo(string info)
        {
            if (string.IsNullOrEmpty(info)) return;
            foreach (string entry in info.Split('\t'))
            {
                int open = entry.IndexOf('{');
                int close = entry.LastIndexOf('}');
                if (open <= 0 || close < open) continue;
                string name = entry.Substring(0, open).Trim();
                CellStyle style = this[name] ?? Add(name);
                style.Clear();
                style.Parse(entry.Substring(open + 1, close - open - 1));
            }
        }
    }

    /// <summary>Reading the "Key:Value;" text of StyleInfo and ColumnInfo strings.</summary>
    internal static class StyleText
    {
        /// <summary>Splits on ';' outside double quotes, each part at its first ':'; quotes around a value are removed.</summary>
        internal static IEnumerable<KeyValuePair<string, string>> Pairs(string body)
        {
            List<string> parts = new List<string>();
            int start = 0;
            bool quoted = false;
            for (int i = 0; i < body.Length; i++)
            {
                if (body[i] == '"') quoted = !quoted;
                else if (body[i] == ';' && !quoted) { parts.Add(body.Substring(start, i - start)); start = i + 1; }
            }
            parts.Add(body.Substring(start));
            foreach (string part in parts)
            {
                int colon = part.IndexOf(':');
                if (colon <= 0) continue;
                string value = part.Substring(colon + 1).Trim();
                if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                    value = value.Substring(1, value.Length - 2);
                yield return new KeyValuePair<string, string>(part.Substring(0, colon).Trim(), value);
            }
        }

        /// <summary>"173, 200, 235", "255,173,200,235" or a colour name ("White", "ControlText").</summary>
        internal static Color ToColor(string text)
        {
            string[] parts = text.Split(',');
            if (parts.Length == 3)
                return Color.FromArgb(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
            if (parts.Length == 4)
                return Color.FromArgb(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
            Color c = Color.FromName(text.Trim());
            if (!c.IsKnownColor) throw new FormatException(text);
            return c;
        }

        /// <summary>"宋体, 9pt" or "宋体, 9pt, style=Bold".</summary>
        internal static Font ToFont(string text)
        {
            string[] parts = text.Split(',');
            float size = float.Parse(parts[1].Trim().Replace("pt", ""), CultureInfo.InvariantCulture);
            FontStyle style = FontStyle.Regular;
            for (int i = 2; i < parts.Length; i++)
            {
                string p = parts[i].Trim();
                if (p.StartsWith("style=")) p = p.Substring(6);
                style |= (FontStyle)Enum.Parse(typeof(FontStyle), p, true);
            }
            return new Font(parts[0].Trim(), size, style);
        }

        /// <summary>"System.Decimal", "Decimal", "System.Nullable`1[System.Decimal]" …</summary>
        internal static Type ToType(string text)
        {
            return Type.GetType(text) ?? Type.GetType("System." + text);
        }
    }
}
