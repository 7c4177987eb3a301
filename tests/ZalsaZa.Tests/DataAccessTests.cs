/*
 * Saves XmlDocumentExtend trees to plain files and to zip entries, reads them back, and compares
 * the results as strings. It also checks how ZipUtil lists and rebuilds entries, and how
 * XmlNodeExtend nodes are cleared. NewDocument builds the one tree that every round trip uses,
 * Describe flattens a loaded tree, and Expected is what Describe gives for NewDocument("1"). xUnit
 * creates a new instance for each test, so each test gets its own temporary folder from the
 * constructor, and Dispose deletes that folder with everything written into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Data.DataAccess;
using Xunit;

namespace ZalsaZa.Tests
{
    public class DataAccessTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps one test's files apart from every other test's; the "N"
        /// format gives digits only, so the value can go straight into a path.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "DataAccessTests_" + Guid.NewGuid().ToString("N"));

        public DataAccessTests() { Directory.CreateDirectory(m_dir); }

        public void Dispose() { Directory.Delete(m_dir, true); }

        /// <summary>
        /// Builds a root with two attributes set through SetAttribute and two CATALOG_ITEM
        /// children. The first has an attribute added straight to Attributes and holds a NOTE with
        /// text; the second is empty. Parent is assigned as well as AddChild being called. The
        /// version attribute lets a test tell an overwritten entry from the one before it.
        /// </summary>
        private static XmlDocumentExtend NewDocument(string version)
        {
            XmlNodeExtend root = new XmlNodeExtend { Name = "PROJECT" };
            root.SetAttribute("名称", "工程一");
            root.SetAttribute("版本", version);
            XmlNodeExtend catalog = new XmlNodeExtend { Name = "CATALOG_ITEM", Parent = root };
            catalog.Attributes.Add(new KeyValue { key = "类别", value = "定额" });
            // The angle brackets check that markup characters in text survive a save and a load
            // unchanged.
            catalog.AddChild(new XmlNodeExtend { Name = "NOTE", Text = "说明 <1>", Parent = catalog });
            root.AddChild(catalog);
            root.AddChild(new XmlNodeExtend { Name = "CATALOG_ITEM", Parent = root });
            XmlDocumentExtend doc = new XmlDocumentExtend();
            doc.SetRootNode(root);
            return doc;
        }

        /// <summary>
        /// Recurses as Name(Text), then each attribute as [key=value], then the children between
        /// braces joined by commas. Attribute order and child order therefore both count in a
        /// comparison, and the empty second catalog gives CATALOG_ITEM(){}.
        /// </summary>
        private static string Describe(XmlNodeExtend node)
        {
            return node.Name + "(" + node.Text + ")" + string.Join("", node.Attributes.Select(a => "[" + a.key + "=" + a.value + "]"))
                + "{" + string.Join(",", node.GetChildren().Select(Describe)) + "}";
        }

        private const string Expected = "PROJECT()[名称=工程一][版本=1]{CATALOG_ITEM()[类别=定额]{NOTE(说明 <1>){}},CATALOG_ITEM(){}}";

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DocumentSavedToFileLoadsBackWhetherCompressedOrNot(bool bCompress)
        {
            string path = Path.Combine(m_dir, "doc.binary");
            Assert.True(NewDocument("1").Save(path, bCompress, false));
            // The first byte equals 0xEF only for the uncompressed save, so the two forms can be
            // told apart by their first byte.
            Assert.Equal(bCompress, File.ReadAllBytes(path)[0] != 0xEF);

            // Read back as TempProjectManager does: compressed data is told by its header.
            XmlDocumentExtend loaded = new XmlDocumentExtend();
            Assert.True(loaded.Load(path, false));
            XmlNodeExtend root = loaded.GetRootNode();
            Assert.Equal(Expected, Describe(root));
            Assert.True(root.ContainsKey("版本"));
            Assert.False(root.ContainsKey("缺少"));
            // A missing attribute reads as an empty string, and ContainsKey is what tells a
            // missing attribute from a present one.
            Assert.Equal("", root.GetAttribute("缺少"));
            // The lookup returns the loaded child itself, and that child links back to the same
            // root, so parent links are rebuilt on load.
            Assert.Same(root.GetChildren()[0], root.GetFirstChildrenByAttribute("类别", "定额"));
            Assert.Same(root, root.GetChildren()[0].GetParent());
        }

        [Fact]
        public void ZipEntriesAreAddedReadReplacedAndListed()
        {
            string zip = Path.Combine(m_dir, "project.ctpdbprj");
            Assert.True(NewDocument("1").Save(zip, "工程量编辑.binary"));
            Assert.True(NewDocument("1").Save(zip, "报表\\报表列表.binary", "", true, false));
            Assert.True(NewDocument("2").Save(zip, "工程量编辑.binary", "", false, false));

            // Both lists are sorted before comparing, because listing order is not asserted. The
            // entry saved under a backslash folder is listed without the folder, and the second
            // save under 工程量编辑.binary left one entry, not two.
            Assert.Equal(new[] { "工程量编辑.binary", "报表列表.binary" }.OrderBy(n => n), ZipUtil.ReadFileList(zip).OrderBy(n => n));
            XmlDocumentExtend doc = new XmlDocumentExtend();
            Assert.True(doc.Load(zip, "工程量编辑.binary", 2048));
            Assert.Equal(Expected.Replace("版本=1", "版本=2"), Describe(doc.GetRootNode()));
            Assert.True(doc.Load(zip, "报表列表.binary", 2048, "", true));
            Assert.Equal(Expected, Describe(doc.GetRootNode()));
            // A missing entry makes Load return false instead of throwing.
            Assert.False(doc.Load(zip, "缺少.binary", 2048, "", false));
        }

        [Fact]
        public void ConvertedProjectEntryIsReadByTheProgramsLoad()
        {
            // FileConverter writes the binary node form, QuickLZ-compressed; the program reads the
            // entry with bCompress false.
            string zip = Path.Combine(m_dir, "converted.ctpdbprj");
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<PROJECT 名称=\"工程一\" 版本=\"1\"><CATALOG_ITEM 类别=\"定额\"><NOTE>说明 &lt;1&gt;</NOTE></CATALOG_ITEM><CATALOG_ITEM/></PROJECT>");
            // The System.Xml document holds the same tree with escaped text, so matching Expected
            // shows that the conversion keeps names, attributes, order and text.
            Assert.True(new XmlDocumentExtend().SaveToZipFile(xml, zip, "工程基本信息.binary"));

            XmlDocumentExtend doc = new XmlDocumentExtend();
            Assert.True(doc.Load(zip, "工程基本信息.binary", 2048, "", false));
            Assert.Equal(Expected, Describe(doc.GetRootNode()));
        }

        [Fact]
        public void RebuildDropsGzEntriesAndEXDropsNamedOnes()
        {
            string zip = Path.Combine(m_dir, "rebuild.ctpdbprj");
            // Each entry's content is its own name as UTF-8, so reading the content back shows
            // which entry survived.
            foreach (string name in new[] { "工程基本信息.binary", "旧数据.gz", "A系数调整模板.binary" })
                ZipUtil.WriteMemoryStream(zip, name, new MemoryStream(Encoding.UTF8.GetBytes(name)));

            // The .gz entry is dropped, and the other entries keep their order.
            Assert.True(ZipUtil.RebuildCompressFile(zip, null));
            Assert.Equal(new[] { "工程基本信息.binary", "A系数调整模板.binary" }, ZipUtil.ReadFileList(zip));
            // The listed name is only the end of the dropped entry's name, so
            // RebuildCompressFileEX does not match on whole names only.
            ZipUtil.RebuildCompressFileEX(zip, new List<string> { "系数调整模板.binary" });
            Assert.Equal(new[] { "工程基本信息.binary" }, ZipUtil.ReadFileList(zip, ""));
            Assert.Equal("工程基本信息.binary", Encoding.UTF8.GetString(ZipUtil.ReadMemoryStream(zip, "工程基本信息.binary", "").ToArray()));
            // A missing archive makes the rebuild return false.
            Assert.False(ZipUtil.RebuildCompressFile(Path.Combine(m_dir, "missing.zip")));
        }

        [Fact]
        public void ClearingNodesWhileWalkingChildrenFreesTheSubtree()
        {
            XmlNodeExtend root = NewDocument("1").GetRootNode();
            XmlNodeExtend catalog = root.GetChildren()[0];
            // ClearNode empties a child's children and attributes but leaves the child in the
            // root's list. That is why the same list can be walked while clearing, and why the
            // count stays 2.
            foreach (XmlNodeExtend child in root.GetChildren())
                root.ClearNode(child);
            Assert.Equal(2, root.GetChildren().Count);
            Assert.Empty(catalog.GetChildren());
            Assert.Empty(catalog.Attributes);

            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<A><B/><C/></A>");
            XmlNodeExtend node = new XmlNodeExtend { Name = "A", Element = xml.DocumentElement };
            // The node wraps an XmlElement that still has B and C, yet GetChildren is expected to
            // be empty after ClearChildren.
            node.ClearChildren();
            Assert.Empty(node.GetChildren());
        }
    }
}
