/*
 * Checks the spreadsheet and ini calls the program makes, from the calling side. An Aspose.Cells
 * workbook is written as .xls and .xlsx, then read back by Aspose, with NPOI reading the merged
 * range. The kernel32 profile functions, declared as the program declares them, are checked for
 * defaults, case-insensitive lookups, NUL-separated listings and edits to an existing file. Each
 * test works in its own temporary folder, which Dispose deletes.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Aspose.Cells;
using NPOI.SS.UserModel;
using Xunit;

namespace ZalsaZa.Tests
{
    public class OutsideStubsTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "OutsideStubsTests_" + Guid.NewGuid().ToString("N"));

        public OutsideStubsTests() { Directory.CreateDirectory(m_dir); }

        public void Dispose() { Directory.Delete(m_dir, true); }

        // Declared as Base.BaseSetting/src/Setting.cs declares them.
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileStringA(string lpApplicationName, string lpKeyName, string lpDefault, byte[] lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSectionNamesA(byte[] lpszReturnBuffer, int nSize, string lpFileName);

        [Theory]
        [InlineData(".xls")]
        [InlineData(".xlsx")]
        public void SheetWrittenIsReadBackWithTextNumbersBordersAndMergedRange(string extension)
        {
            string file = Path.Combine(m_dir, "导出" + extension);
            Workbook wb = new Workbook();
            Worksheet sheet = wb.Worksheets.Add("材料清册");
            wb.Worksheets.RemoveAt("Sheet1");
            Style st = wb.Styles[wb.Styles.Add()];
            st.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            sheet.Cells[0, 0].PutValue("名称");
            sheet.Cells[0, 0].SetStyle(st);
            sheet.Cells[1, 0].PutValue("导线");
            sheet.Cells[2, 0].PutValue("导线");
            sheet.Cells[1, 1].PutValue(12.5);
            // Merge(1, 0, 2, 1) spans two rows from row 1 in column 0, which NPOI reports as
            // A2:A3.
            sheet.Cells.Merge(1, 0, 2, 1);
            wb.Save(file);

            Workbook read = new Workbook();
            read.Open(file);
            Assert.Equal(1, read.Worksheets.Count);
            Worksheet ws = read.Worksheets["材料清册"];
            Assert.Equal("名称", ws.Cells[0, 0].Value);
            Assert.Equal(12.5, ws.Cells[1, 1].Value);
            // Row 3 was never written, so its Value is null, and GetCell returns null for a cell
            // that was never created.
            Assert.Null(ws.Cells[3, 0].Value);
            Assert.Null(ws.Cells.GetCell(5, 5));
            Assert.Equal(1, ws.Cells.MaxColumn);
            Assert.Equal(CellBorderType.Thin, ws.Cells[0, 0].GetStyle().Borders[BorderType.TopBorder].LineStyle);
            Assert.Equal(CellBorderType.None, ws.Cells[1, 0].GetStyle().Borders[BorderType.TopBorder].LineStyle);
            using (FileStream fs = File.OpenRead(file))
            {
                Assert.Equal("A2:A3", WorkbookFactory.Create(fs).GetSheetAt(0).GetMergedRegion(0).FormatAsString());
            }
        }

        private static string Get(string section, string key, string def, string file, out int length)
        {
            StringBuilder temp = new StringBuilder(500);
            // length receives the function's return value, which the tests compare with the UTF-8
            // byte count of the value.
            length = GetPrivateProfileString(section, key, def, temp, 500, file);
            return temp.ToString();
        }

        private static string List(byte[] buf, int length)
        {
            // Only the first length bytes are decoded, so the NULs separating names stay in the
            // string.
            return Encoding.UTF8.GetString(buf, 0, length);
        }

        [Fact]
        public void IniValuesWrittenAreReadBackAndMissingOnesGiveTheDefault()
        {
            // The code builds its ini paths with backslashes.
            string file = m_dir + "\\system.ini";
            int length;
            // When there is no file, the default comes back with its trailing spaces removed: "无
            // " gives "无".
            Assert.Equal("无", Get("ReadOnlyLib", "StandardDesign", "无  ", file, out length));
            Assert.Equal(Encoding.UTF8.GetByteCount("无"), length);

            WritePrivateProfileString("ReadOnlyLib", "StandardDesign", "库甲|库乙", file);
            WritePrivateProfileString("Other", "Key", "1", file);
            WritePrivateProfileString("ReadOnlyLib", "Combination", "x", file);
            WritePrivateProfileString("ReadOnlyLib", "Combination", "y", file);

            Assert.Equal(new[] { "[ReadOnlyLib]", "StandardDesign=库甲|库乙", "Combination=y", "[Other]", "Key=1" }, File.ReadAllLines(Path.Combine(m_dir, "system.ini")));
            Assert.Equal("库甲|库乙", Get("readonlylib", "standarddesign", "", file, out length));
            Assert.Equal(Encoding.UTF8.GetByteCount("库甲|库乙"), length);
            Assert.Equal("", Get("ReadOnlyLib", "Missing", "", file, out length));
            Assert.Equal("", Get("Missing", "Key", null, file, out length));

            byte[] buf = new byte[100];
            Assert.Equal("ReadOnlyLib\0Other\0", List(buf, GetPrivateProfileSectionNamesA(buf, 100, file)));
            // buf[18], just past the 18 counted bytes, holds the closing NUL of the list.
            Assert.Equal(0, buf[18]);
            // A null key lists the section's key names in file order, in the same NUL-separated
            // form.
            Assert.Equal("StandardDesign\0Combination\0", List(buf, GetPrivateProfileStringA("ReadOnlyLib", null, "", buf, 100, file)));
            // Cut short, a list still ends in two NULs and gives the size less two.
            Assert.Equal(8, GetPrivateProfileSectionNamesA(buf, 10, file));
            // Ten bytes fit the eight name bytes "ReadOnly" followed by the two NULs.
            Assert.Equal("ReadOnly\0\0", Encoding.UTF8.GetString(buf, 0, 10));
        }

        [Fact]
        public void IniWritesKeepTheRestOfAHandWrittenFileAndNullDeletes()
        {
            string file = Path.Combine(m_dir, "hand.ini");
            File.WriteAllText(file, "; settings\r\n[A]\r\n  Name = \"quoted\"  \r\nOld=1\r\n\r\n[B]\r\nK=2\r\n[C]\r\nZ=3");
            // The spaces around the key and value are dropped, and so are the quotes.
            Assert.Equal("quoted", Get("A", "Name", "", file, out int length));

            WritePrivateProfileString("A", "New", "n", file);
            // A null value removes only that key's line.
            WritePrivateProfileString("A", "Old", null, file);
            // A null key removes section B together with its keys.
            WritePrivateProfileString("B", null, null, file);
            WritePrivateProfileString("C", "Y", "4", file);

            // New=n went after Old=1 and stays ahead of the blank line once Old=1 is gone. Y=4
            // joins the last section, and the file now ends in CRLF.
            Assert.Equal("; settings\r\n[A]\r\n  Name = \"quoted\"  \r\nNew=n\r\n\r\n[C]\r\nZ=3\r\nY=4\r\n", File.ReadAllText(file));
        }
    }
}
