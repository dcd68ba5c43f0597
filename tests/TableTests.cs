/*
 * Checks the table helpers. TemplateManager loads the real level table, and LevelInfoData is built
 * from an XML string or a TextAsset and looked up by key. TemplateDict parses key=value or plain
 * lines. PluginXmlUtil round-trips XML through a string and a stream, and DictionaryEx keeps its
 * keys in insertion order.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests
{
    /// <summary>
    /// Three rows where id 1 appears twice. tipCount is filled only in the first row.
    /// </summary>
    const string Rows = "<Object><Property id=\"1\" leng=\"3\" n=\"5\" tipCount=\"1\"/><Property id=\"2\" leng=\"4\" n=\"6\" tipCount=\"\"/><Property id=\"1\" leng=\"5\" n=\"7\" tipCount=\"\"/></Object>";

    [Fact]
    public void TemplateManagerLoadsTheLevelTable()
    {
        using (Play.Scene())
        {
            bool done = false;
            TemplateManager.Init(() => done = true);
            Assert.True(done);
            LevelInfo first = TemplateManager.GetTemplateData<LevelInfoData>().GetTemplate(1);
            Assert.Equal(new object[] { 1, 3, 5, "1" }, new object[] { first.id, first.leng, first.n, first.tipCount });
        }
    }

    [Fact]
    public void BuiltRowsAreLookedUpByKeyTheFirstOfADuplicateWinning()
    {
        var table = new LevelInfoData();
        table.BuildString(Rows);
        // Init follows BuildString before any lookup. Of the two id 1 rows the first wins, so leng
        // is 3 and Visit sees only two rows.
        table.Init();
        Assert.Equal(3, table.GetTemplate(1).leng);
        Assert.True(table.HasTemplate(2));
        Assert.Null(table.GetTemplate(3));
        Assert.Equal(2, table.Query(row => row.n == 6).id);
        Assert.Equal(2, table.QueryAll(row => row.n > 4).Length);
        int visited = 0;
        table.Visit(row => visited++);
        Assert.Equal(2, visited);

        var built = new LevelInfoData();
        built.Build(new TextAsset(Rows));
        // Build from a TextAsset, without Init, is expected to keep all three raw rows in GetAll,
        // including the duplicate.
        Assert.Equal(3, built.GetAll().Length);
        Assert.Equal(3, ((TemplateData)built).GetAll().Length);
    }

    [Fact]
    public void BuildIniReadsKeyValueLinesOrPlainLines()
    {
        var pairs = new TemplateDict<string, TxtTemplate>();
        // Each line splits at its first "=", so b keeps the later "=" and its [n] becomes a
        // newline. The line with an empty key is dropped, leaving two entries.
        pairs.BuildIni("a=1\r\nb=x=y[n]z\r\n=skipped\r\n");
        Assert.Equal(2, pairs.GetData().Count());
        pairs.Init();
        Assert.Equal(new[] { "a", "b" }, pairs.GetAll().Select(t => t.Key));
        Assert.Equal("x=y\nz", pairs.GetTemplate("b").Value);

        var lines = new TemplateDict<string, TxtTemplate>();
        // Lines without "=" are expected to use the whole line as both key and value.
        lines.BuildIni("one\r\ntwo");
        lines.Init();
        Assert.Equal("two", lines.GetTemplate("two").Value);
    }

    [Fact]
    public void XmlRoundTripAndDictionaryExOrder()
    {
        var list = new MyList<LevelInfo> { new LevelInfo { id = 7, leng = 4, ch_n = "ab;cd" } };
        string xml = PluginXmlUtil.Serializer(typeof(MyList<LevelInfo>), list);
        var back = (MyList<LevelInfo>)PluginXmlUtil.Deserialize(typeof(MyList<LevelInfo>), xml);
        Assert.Equal(new object[] { 7, 4, "ab;cd" }, new object[] { back[0].id, back[0].leng, back[0].ch_n });
        using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
        {
            Assert.Equal(7, ((MyList<LevelInfo>)PluginXmlUtil.Deserialize(typeof(MyList<LevelInfo>), stream))[0].id);
        }

        var dictionary = new DictionaryEx<string, int>();
        dictionary.Add("c", 1);
        dictionary.Add("a", 2);
        dictionary["b"] = 3;
        dictionary["c"] = 4;
        dictionary.Remove("a");
        // mList is expected to keep first-insert order. Reassigning c keeps its place, b is
        // appended, and removing a drops it.
        Assert.Equal(new[] { "c", "b" }, dictionary.mList);
        Assert.Equal(4, dictionary["c"]);
    }
}
