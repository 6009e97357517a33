using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml;
using GEst.Common;
using GEst.Processes.LowLevel;
using GEst.Server;
using WELTELIN.Entities;
using Xunit;
using Process = RaldaVia.Common.Process;

namespace Tests.WeltelinServer
{
    /// <summary>
    /// WELTELIN's loads run on the application server with the WELTELIN plug-in, as 014 starts it. The bulk
    /// copy needs SQL Server, which this machine lacks: the loads are followed up to it, the readers past it.
    /// </summary>
    [Collection("IXRARIX server")]
    public class WeltelinServerTests : IDisposable
    {
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "002_App", "Data");
        private static readonly Type Handler = typeof(WELTELIN.Server.XmlDataReader).Assembly.GetType("WELTELIN.Server.LoadWELTELINProcessHandler");
        private static readonly MethodInfo AddColumnMappings = Handler.GetMethod("AddColumnMappings", BindingFlags.Static | BindingFlags.NonPublic);

        /// <summary>
        /// The handler's SqlBulkCopy, as the load makes it (nothing connects before WriteToServer).
        /// </summary>
        private static dynamic NewBulkCopy()
        {
            return Activator.CreateInstance(AddColumnMappings.GetParameters()[1].ParameterType, Configuration.ConnectionString);
        }

        private static IEnumerable<int> SourceOrdinals(dynamic bulkCopy)
        {
            var ordinals = new List<int>();
            foreach (dynamic mapping in bulkCopy.ColumnMappings)
                ordinals.Add((int)mapping.SourceOrdinal);
            return ordinals;
        }
        private readonly ApplicationServer server = new ApplicationServer(new[] { "Weltelin.WeltelinPlugin, WELTELIN.Server" });
        private readonly string temp = Path.Combine(Path.GetTempPath(), "weltelin-" + Guid.NewGuid().ToString("N"));

        public WeltelinServerTests()
        {
            Apartment.ResetRoot();
            Configuration.ConnectionString = "Server=127.0.0.1,1;Database=IXRARIX;User Id=sa;Password=;Connect Timeout=1";
            server.Start();
            Directory.CreateDirectory(temp);
        }

        public void Dispose()
        {
            server.Stop();
            Directory.Delete(temp, true);
        }

        private static GAR_VERSION NewVersion()
        {
            var version = GAR_VERSION.GetInstance(true, null);
            version.VersionId.Value = 20210105;
            KernelInsertProcess.Create(version).Run();
            return version;
        }

        private static Process LoadGar(GAR_VERSION version, bool isFull, object paramZip, string unpackFolder = null)
        {
            var process = new Process("LoadGARFIAS", version);
            process.SetParameterValue("IsFull", isFull);
            process.SetParameterValue("VersionId", version.PrimaryKey);
            process.SetParameterValue("ParamZip", paramZip);
            process.SetParameterValue("UnpackFolder", unpackFolder);
            return process;
        }

        [Fact]
        public void LoadGarFromZipUnpacksItAndStopsAtTheBulkCopy()
        {
            var version = NewVersion();
            string zip = Path.Combine(temp, "gar.zip");
            ZipFile.CreateFromDirectory(Path.Combine(Data, "GAR"), zip);
            var process = LoadGar(version, true, File.ReadAllBytes(zip), Path.Combine(temp, "unpack"));

            var ex = Assert.ThrowsAny<Exception>(() => process.Run());

            Assert.StartsWith("При загрузке справочников ФИАС произошла ошибка", ex.Message);
            string unpacked = (string)process.GetParameterValue("ParamZip");
            Assert.Equal(13, Directory.GetFiles(unpacked, "*.xml", SearchOption.AllDirectories).Length);
            // A failed load leaves the version not loaded.
            Assert.False(version.GarLoaded.Value);
        }

        [Fact]
        public void LoadGarFromAFolderFindsFilesNamedAsTheServiceShipsThem()
        {
            var version = NewVersion();
            foreach (string file in Directory.GetFiles(Path.Combine(Data, "GAR")))
                File.Copy(file, Path.Combine(temp, Path.GetFileNameWithoutExtension(file) + ".XML"));

            var ex = Assert.ThrowsAny<Exception>(() => LoadGar(version, true, temp).Run());

            // The upper-case extension is found too: the files reach the bulk copy, which needs SQL Server.
            Assert.StartsWith("При загрузке справочников ФИАС произошла ошибка", ex.Message);
            Assert.Contains("SQL Server", ex.Message);
            Assert.False(GAR_VERSION.GetInstance(version.PrimaryKey).GarLoaded.Value);
        }

        [Fact]
        public void LoadGarReadsAFileAnotherReaderHasOpen()
        {
            string file = Path.Combine(temp, "AS_ADDR_OBJ_TYPES_20210105_1.xml");
            File.Copy(Path.Combine(Data, "GAR", Path.GetFileName(file)), file);

            // The load only reads its files: one that another reader holds open still reaches the bulk copy.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                Assert.Contains("SQL Server", Assert.ThrowsAny<Exception>(() => LoadGar(NewVersion(), true, temp).Run()).Message);
        }

        [Fact]
        public void LoadGarFromAMissingFolderIsAborted()
        {
            var process = LoadGar(NewVersion(), false, Path.Combine(temp, "none"));
            var output = process.Run();
            Assert.Equal($"Папки {Path.Combine(temp, "none")} не существует", Assert.Single(output.Errors));
        }

        [Fact]
        public void LoadGarWithoutFilesOnlyMarksTheDeltaVersionLoaded()
        {
            var version = NewVersion();
            LoadGar(version, false, null).Run();
            var stored = GAR_VERSION.GetInstance(version.PrimaryKey);
            Assert.True(stored.GarLoaded.Value);
            Assert.Equal(1, stored.GarStatus.Value);
        }

        [Fact]
        public void EachGarFileGoesToItsKindsReaderAndMappings()
        {
            var keys = ((Dictionary<string, List<string>>)Handler.GetMethod("GetGarDictionary", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Activator.CreateInstance(Handler, true), null)).Keys;
            var rows = new Dictionary<string, int>();
            foreach (string file in Directory.GetFiles(Path.Combine(Data, "GAR"), "*.xml", SearchOption.AllDirectories))
            {
                string key = keys.First(k => file.Contains(k));
                Assert.StartsWith("AS" + key + "_2", Path.GetFileName(file));
                using (var xml = new XmlTextReader(file))
                using (var bulkCopy = NewBulkCopy())
                {
                    var reader = (System.Data.IDataReader)AddColumnMappings.Invoke(null, new object[] { key, bulkCopy, xml });
                    rows[key] = ReadAll(reader, SourceOrdinals(bulkCopy));
                }
            }
            Assert.Equal(new[] { 1, 2, 2, 2, 2, 1, 1, 2, 1, 1, 2, 1, 2 }, keys.Select(k => rows[k]));
        }

        [Fact]
        public void EachFiasFileGoesToItsReaderAndMappings()
        {
            var handler = Activator.CreateInstance(Handler, true);
            var kinds = new Dictionary<string, Type>
            {
                { "NormDoc", typeof(WELTELIN.Server.NormDocDataReader) }, { "Stead", typeof(WELTELIN.Server.SteadDataReader) },
                { "House", typeof(WELTELIN.Server.HouseDataReader) }, { "Room", typeof(WELTELIN.Server.RoomDataReader) },
                { "AddrObj", typeof(WELTELIN.Server.AddrObjDataReader) }
            };
            var rows = new List<int>();
            foreach (var kind in kinds)
            {
                string file = Directory.GetFiles(Path.Combine(Data, "FIAS"), "AS_" + kind.Key.ToUpper() + "_*").Single();
                using (var xml = new XmlTextReader(file))
                using (var bulkCopy = NewBulkCopy())
                {
                    Handler.GetMethod("SqlBulkCopyAdd" + kind.Key, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(handler, new object[] { bulkCopy });
                    var reader = (System.Data.IDataReader)Activator.CreateInstance(kind.Value, xml);
                    rows.Add(ReadAll(reader, SourceOrdinals(bulkCopy)));
                }
            }
            Assert.Equal(new[] { 1, 1, 2, 1, 1 }, rows);
        }

        /// <summary>
        /// Reads every row as the bulk copy does: each mapped ordinal of each row.
        /// </summary>
        private static int ReadAll(System.Data.IDataReader reader, IEnumerable<int> ordinals)
        {
            Assert.All(ordinals, o => Assert.InRange(o, 0, reader.FieldCount - 1));
            int count = 0;
            while (reader.Read())
            {
                foreach (int ordinal in ordinals)
                    reader.GetValue(ordinal);
                Assert.NotNull(reader.GetValue(0));
                count++;
            }
            return count;
        }

        [Fact]
        public void VersionsUpdateWithoutTheServiceAddressFails()
        {
            // The tests' settings have no GAR_URI: the handler's client was not made at start.
            var ex = Assert.ThrowsAny<Exception>(() => new Process("WeltelinVersionsUpdate").Run());
            Assert.StartsWith("LoadWELTELINProcessHandler - Не удалось создать подключение к сервису", ex.Message);
        }

        [Fact]
        public void LoadWeltelinFilesSkipsFilesAlreadyRecorded()
        {
            foreach (string file in Directory.GetFiles(Path.Combine(Data, "FIAS")))
                File.Copy(file, Path.Combine(temp, Path.GetFileName(file)));

            // NORMDOC, first in key order, is recorded and then copied, which needs SQL Server: the failed run keeps
            // its record, so the next run skips it and goes on to STEAD.
            foreach (string name in new[] { "AS_NORMDOC_20180105_1.XML", "AS_STEAD_20180105_1.XML" })
            {
                var process = new Process("LoadWELTELINFiles");
                process.SetParameterValue("ParamZip", temp);
                var ex = Assert.ThrowsAny<Exception>(() => process.Run());
                Assert.StartsWith("При загрузке справочников ФИАС произошла ошибка", ex.Message);
                Assert.Equal("Обработка XML-файла " + name + "...", process.StatusText);
            }
            var names = Apartment.Root.GetObjects(WELTELIN_FILE._Entity).Cast<WELTELIN_FILE>().Select(f => f.FileName.Value);
            Assert.Equal(new[] { "AS_NORMDOC_20180105_1.XML", "AS_STEAD_20180105_1.XML" }, names);
        }

        [Fact]
        public void LoadWeltelinFilesOpensAFileUnderItsOwnName()
        {
            // The old FIAS files' names end in a lower-case GUID; the name is compared upper-cased, the file opened under its own.
            string name = "AS_ADDROBJ_20240105_" + Guid.NewGuid() + ".XML";
            File.Copy(Path.Combine(Data, "FIAS", "AS_ADDROBJ_20180105_1.XML"), Path.Combine(temp, name));

            var process = new Process("LoadWELTELINFiles");
            process.SetParameterValue("ParamZip", temp);
            var ex = Assert.ThrowsAny<Exception>(() => process.Run());

            Assert.StartsWith("При загрузке справочников ФИАС произошла ошибка", ex.Message);
            Assert.Contains("SQL Server", ex.Message);
            Assert.Equal("Обработка XML-файла " + name.ToUpper() + "...", process.StatusText);
        }
    }
}
