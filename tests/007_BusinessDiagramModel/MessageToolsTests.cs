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
            var metaBack = RoundTrip<FileMetadata>(meta);
            Assert.Equal(meta.ID, metaBack.ID);
            Assert.Equal(meta.ProcessID, metaBack.ProcessID);
            Assert.Equal("a.xml", metaBack.FileName);
            Assert.Null(metaBack.FilePath);
            Assert.Equal(3, (int)((Newtonsoft.Json.Linq.JToken)metaBack.Object)["rows"]);

            var big = new byte[200000];
            big[199999] = 7;
            var wrappedBack = RoundTrip<WrappedMessage>(new WrappedMessage(MessageType.Execute, meta, big));
            Assert.Equal(meta.ID, wrappedBack.ID);
            Assert.Equal(big, wrappedBack.File);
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
            var schemeBack = RoundTrip<DiagramScheme>(scheme);
            var itemBack = Assert.Single(schemeBack.BaseProcessItems);
            Assert.Equal(item.ID, itemBack.ID);
            Assert.Equal("BufferProcessItem", itemBack.Type);
            Assert.Null(itemBack.Description);
            Assert.Equal(new[] { 10, 40 }, new[] { itemBack.X, itemBack.Height });
            var parameter = itemBack.Parameters["ProcessCount"];
            Assert.Equal(new[] { "ProcessCount", "System.Int32", "2" }, new[] { parameter.Name, parameter.Type, parameter.Value });
            Assert.Equal(MessageType.BaseProcessItemParameter, parameter.MessageType);
            var pathBack = Assert.Single(schemeBack.BaseProcessItemPaths);
            Assert.Equal(new object[] { path.ID, item.ID, Guid.Empty, "<a/>", 2, true }, new object[] { pathBack.ID, pathBack.FromID, pathBack.ToID, pathBack.XmlCondition, pathBack.Priority, pathBack.IsActive });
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
