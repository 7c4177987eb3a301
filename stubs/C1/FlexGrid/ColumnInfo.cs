// Stand-in for the ComponentOne grid (C1.Win.C1FlexGrid), written from the program's callers: column layouts from ColumnInfo strings, DataSource, ReadXml.
//
// ColumnInfo format (the strings in the designer files and the .resx entries "<grid>.ColumnInfo" use it):
//   <count>,<fixed>[,<number>...],Columns:<entry>\t<entry>\t...
//     <count>  = Cols.Count; <fixed> = Cols.Fixed (header columns); further numbers before "Columns:" are ignored.
//     <entry>  = <index>{Key:Value;Key:Value;...} sets column <index>; keys not given keep the column's defaults.
//   Keys:
//     Name:"Code"            the name for Cols["Code"], Row["Code"]          Caption:"编号"   the header text (row 0)
//     Width:80               pixels                                           Visible / AllowEditing / AllowSorting /
//     DataType:System.Decimal   a .NET type name ("Decimal" also works)         AllowDragging / AllowMerging: True or False
//     Format:"0.00"          display format                                   ComboList:"a|b|c"  editor list ("|" first: free text too,
//     TextAlign:RightCenter  LeftCenter, CenterCenter or RightCenter                                "..." a cell button)
//     Style:"TextAlign:LeftCenter;"  a style body as in StyleInfo (BackColor, ForeColor, Font, TextAlign, DataType, Format)
//   Values holding ';' or ':' are written in double quotes. Entries are separated by a tab (\t in C# source).
//   Example: 5,1,0,0,0,100,Columns:0{Width:28;}\t1{Width:50;Name:"Code";Caption:"编号";}\t2{Name:"Price";DataType:System.Decimal;Format:"0.00";}\t
//
// ReadXml format (a file of this stand-in's own; nothing in the program writes the original's):
//   <Grid><Column Name="Code" DataType="System.String"/>...<Row><Cell>text</Cell>...</Row>...</Grid>
//   Column elements give the columns in order (no fixed column; one fixed row holds the names);
//   each Row element is one row, its Cell elements in column order, the text converted to the column's DataType.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase
    {
        private string m_columnInfo;
        private DataTable m_dataSource;

        public string ColumnInfo
        {
            get { return m_columnInfo; }
            set { m_columnInfo = value; ParseColumnInfo(value); }
        }

        private void ParseColumnInfo(string info)
        {
            if (string.IsNullOrEmpty(info)) return;
            int at = info.IndexOf("Columns:", StringComparison.Ordinal);
            string[] numbers = (at < 0 ? info : info.Substring(0, at)).Split(',');
            int value;
            if (int.TryParse(numbers[0], out value)) m_cols.Count = value;
            if (numbers.Length > 1 && int.TryParse(numbers[1], out value)) m_cols.Fixed = value;
            if (at < 0) return;
            foreach (string entry in info.Substring(at + 8).Split('\t'))
            {
                int open = entry.IndexOf('{'), close = entry.LastIndexOf('}');
                if (open <= 0 || close < open || !int.TryParse(entry.Substring(0, open), out value) || value >= m_cols.Count) continue;
                Column col = m_cols[value];
                foreach (KeyValuePair<string, string> kv in StyleText.Pairs(entry.Substring(open + 1, close - open - 1)))
                {
                    switch (kv.Key)
                    {
                        case "Name": col.Name = kv.Value; break;
                        case "Caption": col.Caption = kv.Value; break;
                        case "Width": col.Width = int.Parse(kv.Value); break;
                        case "Visible": col.Visible = bool.Parse(kv.Value); break;
                        case "AllowEditing": col.AllowEditing = bool.Parse(kv.Value); break;
                        case "AllowSorting": col.AllowSorting = bool.Parse(kv.Value); break;
                        case "AllowDragging": col.AllowDragging = bool.Parse(kv.Value); break;
                        case "AllowMerging": col.AllowMerging = bool.Parse(kv.Value); break;
                        case "DataType": col.DataType = StyleText.ToType(kv.Value); break;
                        case "Format": col.StyleNew.Format = kv.Value; break;
                        case "ComboList": col.ComboList = kv.Value; break;
                        case "TextAlign": col.StyleNew.Parse("TextAlign:" + kv.Value); break;
                        case "Style": col.StyleNew.Parse(kv.Value); break;
                    }
                }
            }
        }

        /// <summary>
        /// A DataTable copied into the grid: after the fixed columns one column per table column
        /// (Name and caption = ColumnName, its DataType), after the fixed rows one row per table row.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value as DataTable;
                BeginUpdate();
                m_rows.Count = m_rows.Fixed;
                if (m_dataSource != null)
                {
                    int first = m_cols.Fixed;
                    m_cols.Count = first;
                    m_cols.Count = first + m_dataSource.Columns.Count;
                    for (int i = 0; i < m_dataSource.Columns.Count; i++)
                    {
                        Column col = m_cols[first + i];
                        col.Name = col.Caption = m_dataSource.Columns[i].ColumnName;
                        col.DataType = m_dataSource.Columns[i].DataType;
                    }
                    foreach (DataRow dr in m_dataSource.Rows)
                    {
                        Row row = m_rows.Add();
                        for (int i = 0; i < m_dataSource.Columns.Count; i++) row[first + i] = dr[i];
                    }
                }
                EndUpdate();
            }
        }

        /// <summary>Replaces columns and rows with those of the XML (format at the top of this file).</summary>
        public void ReadXml(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            XmlNodeList columns = doc.DocumentElement.SelectNodes("Column");
            BeginUpdate();
            m_rows.Count = 0;
            m_cols.Count = 0;
            m_cols.Fixed = 0;
            m_cols.Count = columns.Count;
            m_rows.Count = 1;
            m_rows.Fixed = 1;
            for (int i = 0; i < columns.Count; i++)
            {
                XmlElement e = (XmlElement)columns[i];
                m_cols[i].Name = m_cols[i].Caption = e.GetAttribute("Name");
                m_cols[i].DataType = e.HasAttribute("DataType") ? StyleText.ToType(e.GetAttribute("DataType")) : typeof(string);
            }
            foreach (XmlElement r in doc.DocumentElement.SelectNodes("Row"))
            {
                Row row = m_rows.Add();
                XmlNodeList cells = r.SelectNodes("Cell");
                for (int i = 0; i < cells.Count && i < columns.Count; i++) row[i] = cells[i].InnerText;
            }
            EndUpdate();
        }
    }
}
