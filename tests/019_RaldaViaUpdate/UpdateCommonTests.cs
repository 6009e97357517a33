using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using RaldaVia.Update;
using RaldaVia.Update.Common.Logging;
using Xunit;

namespace Tests.Update
{
    public class UpdateCommonTests
    {
        [Fact]
        public void Versions_GivesTheNewerVersionsInAscendingOrder()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<versions><version number='1.10'/><version number='1.2'/><version number='1.9.1'/><version number='1.0'/></versions>");
            var versions = new Versions(doc.DocumentElement);

            Assert.Equal(new object[] { new Version(1, 9, 1), new Version(1, 10) }, versions.GetNewer(new Version(1, 2)).ToArray());
            Assert.Equal(new Version(1, 10), versions.GetMax());
            Assert.Empty(versions.GetNewer(new Version(1, 10)));
            Assert.Equal(new Version(0, 0), new Versions(doc.CreateElement("versions")).GetMax());
            Assert.Throws<ArgumentException>(() => versions.Add((XmlElement)doc.DocumentElement.FirstChild));
        }

        [Fact]
        public void AddToZip_StoresTheFileUnderItsRelativeNameWithForwardSlashes()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "a.txt"), "content");
            var data = new MemoryStream();
            using (var zip = new ZipOutputStream(data))
                Utils.AddToZip(zip, dir, Path.Combine("sub", "a.txt"));

            using (var zip = new ZipInputStream(new MemoryStream(data.ToArray())))
            {
                Assert.Equal("sub/a.txt", zip.GetNextEntry().Name);
                Assert.Equal("content", new StreamReader(zip).ReadToEnd());
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TraceLogger_DropsWhatIsBelowWarning()
        {
            var output = new StringWriter();
            var listener = new TextWriterTraceListener(output);
            Trace.Listeners.Add(listener);
            try
            {
                var logger = new TraceLogger();
                logger.WriteLine("info line", "Update", LogLevel.Information);
                logger.WriteLine("warning line", "Update", LogLevel.Warning);
                logger.WriteToTrace("Cat{0}", new object[] { 1 }, "value of {0}", new object[] { "x" }, 42);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            string text = output.ToString();
            Assert.DoesNotContain("info line", text);
            Assert.Contains("Update: ", text);
            Assert.Contains("warning line", text);
            Assert.Contains("Cat1: ", text);
            Assert.Contains("value of x", text);
        }
    }
}
