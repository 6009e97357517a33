using System;
using System.IO;
using System.Xml;
using RaldaVia.Update.Client;
using Xunit;

namespace Tests.Update
{
    public class HandlerTests : IDisposable
    {
        private readonly string app = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "app");
        private readonly string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "tmp");

        public HandlerTests()
        {
            Directory.CreateDirectory(app);
            Directory.CreateDirectory(tmp);
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(app), true);
            Directory.Delete(Path.GetDirectoryName(tmp), true);
        }

        private static XmlElement Item(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        private string Read(string name) => File.ReadAllText(Path.Combine(app, name));

        [Fact]
        public void FileUpdate_ReplacesTheFileAndRollbackRestoresOrRemovesIt()
        {
            File.WriteAllText(Path.Combine(app, "a.txt"), "old");
            File.WriteAllText(Path.Combine(tmp, "a.txt"), "new");
            Directory.CreateDirectory(Path.Combine(tmp, "sub"));
            File.WriteAllText(Path.Combine(tmp, "sub", "added.txt"), "added");
            var handler = new FileUpdateHandler();
            var replaced = Item("<item handler='FileUpdate' name='a.txt'/>");
            var added = Item("<item handler='FileUpdate' src='sub/added.txt' dst='b.txt'/>");

            handler.ApplyItem(app, tmp, replaced);
            handler.ApplyItem(app, tmp, added);
            Assert.Equal("new", Read("a.txt"));
            Assert.Equal("added", Read("b.txt"));

            handler.RollbackItem(app, tmp, added);
            handler.RollbackItem(app, tmp, replaced);
            Assert.Equal("old", Read("a.txt"));
            Assert.False(File.Exists(Path.Combine(app, "b.txt")));
        }

        [Fact]
        public void FileUpdate_KeepsTheOldestBackupWhenTwoVersionsReplaceTheSameFile()
        {
            File.WriteAllText(Path.Combine(app, "a.txt"), "1.0");
            File.WriteAllText(Path.Combine(tmp, "a.txt"), "1.2");
            var handler = new FileUpdateHandler();
            var item = Item("<item handler='FileUpdate' name='a.txt'/>");

            handler.ApplyItem(app, tmp, item);
            handler.ApplyItem(app, tmp, item);
            handler.RollbackItem(app, tmp, item);
            handler.RollbackItem(app, tmp, item);

            Assert.Equal("1.0", Read("a.txt"));
        }

        [Fact]
        public void FileDelete_DeletesTheFileAndRollbackBringsItBack()
        {
            File.WriteAllText(Path.Combine(app, "old.txt"), "old");
            var handler = new FileDeleteHandler();
            var item = Item("<item handler='FileDelete' name='old.txt'/>");

            handler.ApplyItem(app, tmp, item);
            Assert.False(File.Exists(Path.Combine(app, "old.txt")));

            handler.RollbackItem(app, tmp, item);
            Assert.Equal("old", Read("old.txt"));
        }

        [Fact]
        public void XmlUpdate_ChangesInsertsAndDeletesByXPathAndRollbackRestoresTheFile()
        {
            const string config = "<configuration><appSettings><add key='Server' value='a'/><add key='Old' value='x'/></appSettings></configuration>";
            File.WriteAllText(Path.Combine(app, "app.config"), config);
            var handler = new XmlUpdateHandler();
            var items = new[] {
                Item("<item handler='XmlUpdate' file='app.config' xpath=\"//add[@key='Server']/@value\" action='UpdateAttribute' value='b'/>"),
                Item("<item handler='XmlUpdate' file='app.config' xpath='/configuration/appSettings' action='InsertElement'><add key='New' value='n'/></item>"),
                Item("<item handler='XmlUpdate' file='app.config' xpath=\"//add[@key='Old']\" action='DeleteNode'/>"),
            };

            foreach (var item in items)
                handler.ApplyItem(app, tmp, item);
            var doc = new XmlDocument();
            doc.Load(Path.Combine(app, "app.config"));
            Assert.Equal("b", doc.SelectSingleNode("//add[@key='Server']/@value").Value);
            Assert.Equal("n", doc.SelectSingleNode("//add[@key='New']/@value").Value);
            Assert.Null(doc.SelectSingleNode("//add[@key='Old']"));

            for (int i = items.Length - 1; i >= 0; i--)
                handler.RollbackItem(app, tmp, items[i]);
            Assert.Equal(config, Read("app.config"));

            Assert.Throws<ArgumentException>(() => handler.ApplyItem(app, tmp, Item("<item file='app.config' xpath='/' action='Bogus'/>")));
        }

        [Fact]
        public void XmlUpdate_BacksUpAndRestoresAFileInASubfolder()
        {
            const string config = "<configuration><add key='Server' value='a'/></configuration>";
            Directory.CreateDirectory(Path.Combine(app, "conf"));
            File.WriteAllText(Path.Combine(app, "conf", "app.config"), config);
            var handler = new XmlUpdateHandler();
            var item = Item("<item handler='XmlUpdate' file='conf/app.config' xpath=\"//add[@key='Server']/@value\" action='UpdateAttribute' value='b'/>");

            handler.ApplyItem(app, tmp, item);
            Assert.Contains("value=\"b\"", Read("conf/app.config"));

            handler.RollbackItem(app, tmp, item);
            Assert.Equal(config, Read("conf/app.config"));
        }

        [Fact]
        public void DBUpdate_WithoutItsScriptAttributeFailsBeforeConnecting()
        {
            var handler = new DBUpdateHandler();
            var item = Item("<item handler='DBUpdate' name='schema'/>");

            var ex = Assert.Throws<UpdateException>(() => handler.ApplyItem(app, tmp, item));
            Assert.Contains("not defined for update item", ex.Message);
            Assert.Throws<UpdateException>(() => handler.RollbackItem(app, tmp, item));
        }
    }
}
