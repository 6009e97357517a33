using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using RaldaVia.Update.Server;
using Xunit;

namespace Tests.Update
{
    public class UpdateServerTests : IDisposable
    {
        private readonly string appName = "App" + Guid.NewGuid().ToString("N");
        private readonly string appFolder;

        public UpdateServerTests()
        {
            appFolder = Path.Combine(Configuration.VersionsFolder, appName);
            AddVersion(appFolder, "1.1", "<item handler='FileUpdate' name='a.txt'/><item handler='FileUpdate' name='b.txt'/>", "a.txt", "b.txt");
            AddVersion(appFolder, "1.2", "<item handler='FileUpdate' name='a.txt'/>", "a.txt");
        }

        public void Dispose() => Directory.Delete(appFolder, true);

        /// <summary>Writes a version folder: MANIFEST.XML with the items of part UserARM and files holding the version number.</summary>
        internal static void AddVersion(string appFolder, string number, string items, params string[] files)
        {
            string folder = Path.Combine(appFolder, number);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "MANIFEST.XML"),
                $"<manifest><version number='{number}'><part name='UserARM'>{items}</part></version></manifest>");
            foreach (string file in files)
                File.WriteAllText(Path.Combine(folder, file), number);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void HttpService_AnswersCheckUpdatesAndSendsThePackageOfTheNewerVersions()
        {
            var uri = new Uri($"http://127.0.0.1:{FreePort()}/update/");
            var http = new HttpService();
            http.StartService(uri);
            try
            {
                using (var web = new WebClient())
                {
                    Assert.Contains("<boolean>true</boolean>", web.DownloadString(uri + "checkupdates?version=1.0&appname=" + appName));
                    Assert.Contains("<boolean>false</boolean>", web.DownloadString(uri + "checkupdates?version=1.2&appname=" + appName));

                    byte[] package = web.DownloadData(uri + "getupdatefrom?version=1.0&appname=" + appName);
                    using (var zip = new ZipInputStream(new MemoryStream(package)))
                    {
                        ZipEntry entry;
                        var manifest = new XmlDocument();
                        string a = null, b = null;
                        while ((entry = zip.GetNextEntry()) != null)
                        {
                            string text = new StreamReader(zip).ReadToEnd();
                            if (entry.Name == "MANIFEST.XML") manifest.LoadXml(text);
                            else if (entry.Name == "a.txt") { Assert.Null(a); a = text; }
                            else if (entry.Name == "b.txt") b = text;
                        }
                        Assert.Equal("1.2", a);
                        Assert.Equal("1.1", b);
                        var numbers = manifest.SelectNodes("/manifest/version/@number");
                        Assert.Equal(2, numbers.Count);
                        Assert.Equal("1.1", numbers[0].Value);
                        Assert.Equal("1.2", numbers[1].Value);
                        Assert.Equal(3, manifest.SelectNodes("/manifest/version/part[@name='UserARM']/item").Count);
                    }

                    var ex = Assert.Throws<WebException>(() => web.DownloadData(uri + "getupdatefrom?version=1.2&appname=" + appName));
                    Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)ex.Response).StatusCode);
                }
            }
            finally
            {
                http.StopService();
            }
        }

        [Fact]
        public void UpdateServer_GivesThePackageInBlocksUnderItsUpdateId()
        {
            var server = new UpdateServer();
            server.BeginUpdate(appName, new Version(1, 1), out int size, out string updateId);
            byte[] package = UpdateServer.GetPackage(appName, new Version(1, 1), out string sameId);
            Assert.Equal(updateId, sameId);
            Assert.Equal(package.Length, size);
            Assert.True(server.IsUpdatePresent(updateId));
            Assert.False(server.IsUpdatePresent(appName + "_0.9_1.2"));

            var blocks = new MemoryStream();
            for (int offset = 0; offset < size; offset += 100)
                blocks.Write(server.GetUpdateBlock(updateId, offset, 100), 0, Math.Min(100, size - offset));
            Assert.Equal(package, blocks.ToArray());
            Assert.Empty(server.GetUpdateBlock(updateId, size, 100));

            server.BeginUpdate(appName, new Version(1, 2), out size, out updateId);
            Assert.Equal(0, size);
            Assert.Null(updateId);
        }
    }
}
