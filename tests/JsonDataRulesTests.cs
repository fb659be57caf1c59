/*
 * Checks the JsonData behaviour that the RPC code relies on: integer versus double values, JSON
 * null versus a missing key, kept key order when writing, and the output of empty objects and
 * arrays.
 */
using System.Collections.Generic;
using LitJson.Solleren;
using Xunit;

namespace FennoRo.Tests
{
    // The JsonData rules that the generated RPC code rests on.
    public class JsonDataRulesTests
    {
        [Fact]
        public void JsonDataKeepsTheRulesTheGeneratedCodeReadsBy()
        {
            var data = JsonMapper.ToObject("{\"b\":1,\"a\":1.5,\"n\":null,\"s\":\"x\",\"l\":[1,2]}");
            Assert.False(data["b"].IsDouble);
            Assert.True(data["a"].IsDouble);
            Assert.Equal(1.5, (double)data["a"]);

            JsonData value;
            // A key that holds JSON null is found by TryGetValue but yields a null JsonData, and
            // every nullable or string cast of it is null. A missing key returns false from
            // TryGetValue and throws from the indexer.
            Assert.True(data.TryGetValue("n", out value));
            Assert.Null(value);
            Assert.Null((int?)value);
            Assert.Null((bool?)value);
            Assert.Null((double?)value);
            Assert.Null((string)value);
            Assert.False(data.TryGetValue("missing", out value));
            Assert.Throws<KeyNotFoundException>(() => data["missing"]);
            Assert.True(data["l"].IsArray);
            Assert.Equal(2, (int)data["l"][1]);

            Assert.Equal("{\"b\":1,\"a\":1.5,\"n\":null,\"s\":\"x\",\"l\":[1,2]}", data.ToJson());
            // A JsonData that has never been set writes an empty string. Setting a key makes it an
            // object, and adding an item makes it an array, which it stays after Clear.
            Assert.Equal("", new JsonData().ToJson());

            var args = new JsonData();
            args["z"] = 3;
            args["y"] = "text";
            Assert.True(args.IsObject);
            Assert.Equal("{\"z\":3,\"y\":\"text\"}", args.ToJson());

            var list = new JsonData();
            list.Add(0);
            list.Clear();
            Assert.True(list.IsArray);
            Assert.Equal("[]", list.ToJson());

            Assert.Throws<JsonException>(() => JsonMapper.ToObject("{\"a\":"));
        }
    }
}
