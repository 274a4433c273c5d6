using System.Collections.Generic;
using System.Drawing;
using MyOA.URIResource;
using Xunit;

namespace Syvivia.Tests
{
    public class JsonTests
    {
        public class Setting
        {
            public string Name { get; set; }
            public int Count { get; set; }
            public bool On { get; set; }
            public List<Rectangle> Regions { get; set; }
            public RectangleF Area { get; set; }
        }

        [Fact]
        public void SettingsRoundTripThroughConvertAndParse()
        {
            var s = new Setting { Name = "卷一", Count = 3, On = true, Regions = new List<Rectangle> { new Rectangle(1, 2, 3, 4) }, Area = new RectangleF(0.5f, 1, 2, 3.25f) };
            var text = JsonMapper.ConvertToJsonData(s).ToJson();
            Assert.Contains("\"Regions\":[{\"X\":1,\"Y\":2,\"Width\":3,\"Height\":4}]", text);

            var back = text.ParseFromJsonData<Setting>();
            Assert.Equal("卷一", back.Name);
            Assert.Equal(3, back.Count);
            Assert.True(back.On);
            Assert.Equal(new Rectangle(1, 2, 3, 4), back.Regions[0]);
            Assert.Equal(new RectangleF(0.5f, 1, 2, 3.25f), JsonMapper.ToObject(text).ParseFromJsonData<Setting>().Area);
        }

        [Fact]
        public void MissingKeyThrowsAndInstObjectTellsWhatIsThere()
        {
            var jd = JsonMapper.ToObject("{\"status\":200,\"data\":{\"version\":\"1.2\"},\"none\":null}");
            Assert.True(jd.inst_object.ContainsKey("data"));
            Assert.False(jd.inst_object.ContainsKey("message"));
            Assert.Throws<KeyNotFoundException>(() => jd["message"]);
            Assert.Null(jd["none"]);
            Assert.Equal("1.2", jd["data"]["version"].ToString());
        }

        [Fact]
        public void NewObjectFilledAndWrittenKeepsItsOrder()
        {
            var jd = new JsonData(JsonType.Object);
            jd["OssKey"] = "a/b.txt";
            jd["n"] = 5;
            jd["ok"] = false;
            jd["w"] = 1.5f;
            var list = new JsonData(JsonType.Array);
            list.Add("x");
            jd["list"] = list;
            Assert.Equal("{\"OssKey\":\"a/b.txt\",\"n\":5,\"ok\":false,\"w\":1.5,\"list\":[\"x\"]}", jd.ToJson());
            Assert.Equal("{}", new JsonData(JsonType.JsonObject).ToJson());
            Assert.Equal("[]", new JsonData(JsonType.Array).ToJson());
        }

        [Fact]
        public void NumbersAndBoolsReadBackAsText()
        {
            var jd = JsonMapper.ToObject("{\"status\":200,\"big\":12345678901,\"f\":2.5,\"b\":true,\"t\":\"2026-01-02 03:04:05\"}");
            Assert.Equal("200", jd["status"].ToString());
            Assert.Equal("12345678901", jd["big"].ToString());
            Assert.Equal("2.5", jd["f"].ToString());
            Assert.True(System.Convert.ToBoolean(jd["b"].ToString()));
            Assert.Equal("2026-01-02 03:04:05", jd["t"].ToString());
        }
    }
}
