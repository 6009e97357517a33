using System;
using System.Collections.Generic;
using System.IO;
using BusinessDiagramModel.ServerLibrary;
using Xunit;

namespace Tests.BusinessDiagram
{
    public class MessageToolsTests
    {
        static T RoundTrip<T>(IMessage message) where T : IMessage
        {
            var back = MessageTools.Unpack(MessageTools.Pack(message));
            Assert.IsType<T>(back);
            Assert.Equal(message.MessageID, back.MessageID);
            Assert.Equal(message.MessageType, back.MessageType);
            return (T)back;
        }

        static FileMetadata Meta(string name) => new FileMetadata
        {
            ID = Guid.NewGuid(), ProcessID = Guid.NewGuid(), FileName = name, Object = new Dictionary<string, int> { ["rows"] = 3 }
        };

        [Fact]
        public void EveryRegisteredAliasRoundTrips()
        {
            var id = Guid.NewGuid();
            Assert.Equal(id, RoundTrip<WrappedID>(new WrappedID(MessageType.Start, id)).ID);
            Assert.Equal(id, RoundTrip<AckedMessage>(new AckedMessage(MessageType.Finish, id)).ID);
            Assert.False(RoundTrip<AckedMessage>(new AckedMessage(MessageType.Finish, null)).HasID());

            var meta = Meta("a.xml");
            var m = RoundTrip<FileMetadata>(meta);
            Assert.Equal(meta.ID, m.ID);
            Assert.Equal(meta.ProcessID, m.ProcessID);
            Assert.Equal("a.xml", m.FileName);
            Assert.Null(m.FilePath);
            Assert.Equal(3, (int)((Newtonsoft.Json.Linq.JToken)m.Object)["rows"]);

            var big = new byte[200000];
            big[199999] = 7;
            var w = RoundTrip<WrappedMessage>(new WrappedMessage(MessageType.Execute, meta, big));
            Assert.Equal(meta.ID, w.ID);
            Assert.Equal(big, w.File);
            var empty = RoundTrip<WrappedMessage>(new WrappedMessage(MessageType.Reset));
            Assert.Null(empty.Metadata);
            Assert.Null(empty.File);
            Assert.False(empty.TryGetID(out _));

            var list = RoundTrip<WrappedMessageList>(new WrappedMessageList(MessageType.Continue,
                new List<FileMetadata> { Meta("1"), Meta("2") }, new List<byte[]> { new byte[] { 1 }, null }));
            Assert.Equal(new[] { "1", "2" }, list.MetadataList.ConvertAll(x => x.FileName));
            Assert.Equal(new byte[] { 1 }, list.Files[0]);
            Assert.Null(list.Files[1]);

            var item = new BaseProcessItem(Guid.NewGuid(), "BufferProcessItem", null) { X = 10, Height = 40 };
            item.Parameters["ProcessCount"] = new BaseProcessItemParameter { Name = "ProcessCount", Type = "System.Int32", Value = "2" };
            var path = new BaseProcessItemPath { ID = Guid.NewGuid(), FromID = item.ID, XmlCondition = "<a/>", Priority = 2, IsActive = true };
            var scheme = new DiagramScheme();
            scheme.BaseProcessItems.Add(item);
            scheme.BaseProcessItemPaths.Add(path);
            var s = RoundTrip<DiagramScheme>(scheme);
            var i = Assert.Single(s.BaseProcessItems);
            Assert.Equal(item.ID, i.ID);
            Assert.Equal("BufferProcessItem", i.Type);
            Assert.Null(i.Description);
            Assert.Equal(new[] { 10, 40 }, new[] { i.X, i.Height });
            var p = i.Parameters["ProcessCount"];
            Assert.Equal(new[] { "ProcessCount", "System.Int32", "2" }, new[] { p.Name, p.Type, p.Value });
            Assert.Equal(MessageType.BaseProcessItemParameter, p.MessageType);
            var pp = Assert.Single(s.BaseProcessItemPaths);
            Assert.Equal(new object[] { path.ID, item.ID, Guid.Empty, "<a/>", 2, true }, new object[] { pp.ID, pp.FromID, pp.ToID, pp.XmlCondition, pp.Priority, pp.IsActive });
        }

        [Fact]
        public void UnknownAliasIsRefused()
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms)) w.Write("NoSuchMessage");
            Assert.Throws<KeyNotFoundException>(() => MessageTools.Unpack(ms.ToArray()));
        }
    }
}
