using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using Xunit;

namespace Tests.BusinessDiagram
{
    // The host (008) hands MessageTools its Converter; this one names types by their assembly-qualified names.
    class TypeNameConverter : Converter
    {
        public override Type LexemType => typeof(string);

        public override bool TryDeserializeType(string type, out Type result)
        {
            result = Type.GetType(type);
            return result != null;
        }

        public override bool TrySerializeType(Type type, out string result)
        {
            result = type.AssemblyQualifiedName;
            return true;
        }
    }

    class Info : BaseProcessInfo { }

    class Po : BaseProcessObject
    {
        public override IDictionary<string, object> GetJsonObject() => new Dictionary<string, object>();
        public override void FillFromJsonObject(IDictionary<string, object> obj) { }
    }

    class FailingStart : StartProcessItem
    {
        public FailingStart(BaseProcessItem other) : base(other) { }
        protected override void DoProcess(BaseProcessInfo info, BaseProcessObject po) => throw new InvalidOperationException("step failed");
    }

    public class SchemeTests
    {
        public SchemeTests()
        {
            MessageTools.Converter = new TypeNameConverter();
            ProcessItem.RegistredTypes = new Dictionary<Type, string>
            {
                [typeof(StartProcessItem)] = "Старт",
                [typeof(BufferProcessItem)] = "Буфер",
                [typeof(FailingStart)] = "Сбой",
            };
        }

        static BaseDiagramScheme<BaseProcessItem, BaseProcessItemPath<string>, string> Scheme(string version)
        {
            var start = new BaseProcessItem(new StartProcessItem { ID = Guid.NewGuid(), X = 5 });
            var buffer = new BaseProcessItem(new BufferProcessItem { ID = Guid.NewGuid() });
            buffer.Parameters["ProcessCount"].Value = 4;
            buffer.Parameters["Files"] = new ProcessItemParameter
            {
                Name = "Files", SystemType = typeof(Dictionary<string, int>), Value = new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 }
            };
            var scheme = new BaseDiagramScheme<BaseProcessItem, BaseProcessItemPath<string>, string> { Version = Version.Parse(version) };
            scheme.ProcessItems.Add(start);
            scheme.ProcessItems.Add(buffer);
            scheme.ProcessItemPaths.Add(new BaseProcessItemPath<string> { ID = Guid.NewGuid(), From = start, To = buffer, Condition = "count > 0", Priority = 1, IsActive = true });
            return scheme;
        }

        [Theory]
        [InlineData("json", "1.2")]
        [InlineData("xml", "1.2")]
        public void SchemeRoundTrips(string format, string version)
        {
            IModelSerializer serializer = format == "json" ? new JsonModelSerializer() : new XmlModelSerializer();
            var scheme = Scheme(version);
            var bytes = MessageTools.Pack(scheme, serializer);
            var back = MessageTools.Unpack<BaseDiagramScheme<BaseProcessItem, BaseProcessItemPath<string>, string>>(bytes, serializer);

            Assert.Equal(Version.Parse(version), back.Version);
            Assert.Equal(Version.Parse(version), MessageTools.Unpack<BaseDiagramSchemeOnlyVersion>(bytes, serializer).Version);
            Assert.Equal(new[] { "StartProcessItem", "BufferProcessItem" }, back.ProcessItems.ConvertAll(x => x.Type));
            Assert.Equal(5, back.ProcessItems[0].X);
            var p = back.ProcessItems[1].Parameters;
            Assert.Equal(4, p["ProcessCount"].Value);
            Assert.Equal(typeof(string), p["OrderLexem"].SystemType);
            Assert.Null(p["OrderLexem"].Value);
            Assert.Equal(false, p["UserFinished"].Value);
            Assert.Equal(new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 }, p["Files"].Value);
            var path = Assert.Single(back.ProcessItemPaths);
            Assert.Equal(new object[] { scheme.ProcessItems[0].ID, scheme.ProcessItems[1].ID, "count > 0", 1, true },
                new object[] { path.FromID, path.ToID, path.Condition, path.Priority, path.IsActive });
        }

        [Fact]
        public void RawXmlKeepsEveryChildAndText()
        {
            var raw = new RawXml();
            using (var reader = System.Xml.XmlReader.Create(new StringReader("<condition><a/><b/>c</condition>")))
            {
                reader.MoveToContent();
                raw.ReadXml(reader);
            }
            Assert.Equal("<a /><b />c", raw.Xml);
        }

        [Fact]
        public void ParameterWithUnknownTypeFailsToLoad()
        {
            var item = new BaseProcessItem { SharedParameters = { new ProcessItemParameter { Name = "X", SharedSystemType = "No.Such.Type" } } };
            var bytes = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(item));
            Assert.Throws<InvalidCastException>(() => MessageTools.Unpack<BaseProcessItem>(bytes));
        }

        [Fact]
        public void CreatedItemRunsItsProcess()
        {
            var template = new BaseProcessItem { ID = Guid.NewGuid(), Type = "BufferProcessItem" };
            template.Parameters["UserFinished"] = new ProcessItemParameter { Name = "UserFinished", SystemType = typeof(bool), Value = true };
            var item = ProcessItem.Create(template);

            Assert.IsType<BufferProcessItem>(item);
            Assert.Equal(template.ID, item.ID);
            Assert.Equal(true, item.Parameters["UserFinished"].Value);
            Assert.Equal(1, item.Parameters["ProcessCount"].Value);

            var statuses = new List<string>();
            ProcessItem.OnSetProcessStatus = (percent, answer) => statuses.Add($"{percent}:{answer}");
            ProcessItem.OnStatusServiceAnswer = (pi, po) => pi.Type;
            var info = new Info { WorkingPercent = 30 };
            item.RunProcess(info, new Po());
            Assert.True(info.IsUserFinished);
            Assert.Equal(new[] { "30:BufferProcessItem" }, statuses);

            var start = ProcessItem.Create(new BaseProcessItem { Type = "StartProcessItem" });
            Assert.IsType<StartProcessItem>(start);
            info.IsUserFinished = true;
            start.RunProcess(info, new Po());
            Assert.False(info.IsUserFinished);
            ProcessItem.OnSetProcessStatus = null;
            ProcessItem.OnStatusServiceAnswer = null;
        }

        [Fact]
        public void FailedStepStillHandsBackAndUnknownTypeIsRefused()
        {
            var template = new BaseProcessItem { Type = "FailingStart" };
            template.Parameters["UserFinished"] = new ProcessItemParameter { Name = "UserFinished", SystemType = typeof(bool), Value = true };
            var info = new Info();
            Assert.Throws<InvalidOperationException>(() => ProcessItem.Create(template).RunProcess(info, new Po()));
            Assert.True(info.IsUserFinished);

            var e = Assert.Throws<Exception>(() => ProcessItem.Create(new BaseProcessItem { Type = "NoSuchItem" }));
            Assert.IsType<InvalidOperationException>(e.InnerException);
        }
    }
}
