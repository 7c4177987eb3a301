/*
 * Both tests drive EarthWorkEntity's XML storage through XmlDocumentExtend and XmlNodeExtend. The
 * first loads two items from a temp file and recalculates them; the second saves an item to a node
 * and loads it back.
 */
using System;
using System.IO;
using Data.DataAccess;
using Model.ProjectModel;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Model.CommonModel's earthwork item: read from its XML node, its quantity from its formula.
    /// </summary>
    public class CommonModelTests
    {
        [Fact]
        public void EarthWorkLoadsAndTakesItsAmountFromTheFormula()
        {
            string path = Path.Combine(Path.GetTempPath(), "CommonModelTests_" + Guid.NewGuid().ToString("N") + ".binary");
            // The pit stores only a quantity, 2.5, and offers two tunnel options; the trench
            // stores a formula and a quantity of 0.
            File.WriteAllText(path, "<EARTHWORK_LIST><EARTHWORK_ITEM 名称=\"基坑\" 数量=\"2.5\" 坑类型=\"甲\" 马道=\"True\">"
                + "<TUNNEL_OPTIONAL><ITEM 名称=\"乙\" 清单编号=\"B02\"/><ITEM 名称=\"甲\" 清单编号=\"B01\"/></TUNNEL_OPTIONAL>"
                + "<SOIL_PERCENT><SOIL_TYPE 名称=\"普通土\" 所占比例=\"70\"/><SOIL_TYPE 名称=\"坚土\" 所占比例=\"30\"/></SOIL_PERCENT></EARTHWORK_ITEM>"
                + "<EARTHWORK_ITEM 名称=\"沟槽\" 土方数量=\"(1.2+0.8)*3\" 数量=\"0\"/></EARTHWORK_LIST>");
            XmlDocumentExtend doc = new XmlDocumentExtend();
            Assert.True(doc.Load(path, false));
            // The file is deleted once loaded, while the parsed nodes stay in memory.
            File.Delete(path);
            EarthWorkEntity pit = new EarthWorkEntity(), trench = new EarthWorkEntity();
            Assert.True(pit.LoadXmlStorage(doc.GetRootNode().GetChildren()[0]));
            Assert.True(trench.LoadXmlStorage(doc.GetRootNode().GetChildren()[1]));

            // Only a quantity stored: it becomes the formula, so recalculating keeps it.
            Assert.Equal("2.5", pit.EarthFormula);
            // Cleared so that CalcAmount has to rebuild the 2.5 from the formula.
            pit.Amount = 0;
            Assert.True(pit.CalcAmount());
            Assert.Equal(2.5m, pit.Amount);
            Assert.True(pit.IsBridle);
            // The option whose name matches the pit type 甲 gives B01, even though it is listed
            // second.
            Assert.Equal("B01", pit.BillCode);
            // Soil names and percentages, joined in file order.
            Assert.Equal("普通土:70,坚土:30", pit.EarthRate);

            Assert.True(trench.CalcAmount());
            // The amount comes from the formula, not the stored 0: (1.2 + 0.8) × 3 = 6.
            Assert.Equal(6m, trench.Amount);
        }

        [Fact]
        public void AnEarthWorkWhosePitTypeWasNeverSetIsSavedAndReadBack()
        {
            EarthWorkEntity trench = new EarthWorkEntity { Name = "沟槽", EarthFormula = "6" };
            // A node in memory that belongs to no document.
            XmlNodeExtend node = new XmlNodeExtend { Name = "EARTHWORK_ITEM" };
            Assert.True(trench.SaveXmlStorage(node));

            EarthWorkEntity read = new EarthWorkEntity();
            Assert.True(read.LoadXmlStorage(node));
            // The pit type that was never set reads back as empty.
            Assert.Equal(new[] { "沟槽", "6", "" }, new[] { read.Name, read.EarthFormula, read.Holetype });
        }
    }
}
