/*
 * Defines message objects for file payloads, each turning itself into a string-keyed dictionary
 * and back, with binary data carried as Base64 strings. File holds one named byte array with a
 * signed flag, and FilesPacket holds a name-to-bytes map. FileZip packs a list of File objects
 * into a single zip archive and unpacks it again, and Flk nests up to two File objects under the
 * keys H and L. Reading mirrors writing, so keys left out on write (empty content, a false Signed
 * flag, a null H or L) are treated as absent on read.
 */
using IXRARIX.Server.AMPQ.Extensions;
using IXRARIX.XmlSerializers;
using System;
using System.Collections.Generic;
using System.IO;

namespace IXRARIX.Server
{
    class File : IMessageObject
    {
        public string Name;
        public bool Signed;
        public byte[] Content;

        public File()
        {
        }

        public File(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public File(string name, byte[] content, bool isSign)
        {
            Name = name;
            Content = content;
            Signed = isSign;
        }

        /// <summary>
        /// Reads the whole stream into Content. Disposing the StreamReader also disposes the
        /// stream, so the caller hands the stream over here.
        /// </summary>
        public File(string name, Stream stream)
        {
            Name = name;

            using (var reader = new StreamReader(stream))
            using (var memory = new MemoryStream())
            {
                reader.BaseStream.CopyTo(memory, 4096);
                Content = memory.ToArray();
            }
        }

        public IDictionary<string, object> GetJsonObject()
        {
            XmlSerializableDictionary<string, object> obj = new XmlSerializableDictionary<string, object>();

            obj["Name"] = Name;

            // Null or empty content is left out entirely, and Signed is written only when true, as
            // the string "1".
            if (Content != null && Content.Length > 0)
                obj["Content"] = Convert.ToBase64String(Content);

            if (Signed)
                obj["Signed"] = "1";

            return obj;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            Name = (string)obj["Name"];

            // A missing Content key keeps whatever Content already holds, while an empty string
            // clears it to null. Likewise, a missing Signed key leaves the flag unchanged.
            if (obj.ContainsKey("Content"))
            {
                string content = (string)obj["Content"];

                if (!String.IsNullOrEmpty(content))
                    Content = Convert.FromBase64String(content);
                else
                {
                    if (Content != null)
                        Content = null;
                }
            }

            if (obj.ContainsKey("Signed"))
                Signed = ((string)obj["Signed"] == "1");
        }

        public string TypeName => "File";
    }

    [Serializable]
    public class FilesPacket : IMessageObject
    {
        public string Type { get; set; }
        /// <summary>
        /// Exposes the live dictionary with no setter, so callers add entries to it directly and
        /// FillFromJsonObject refills the same instance.
        /// </summary>
        public Dictionary<string, byte[]> Files { get => files; }

        private Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

        public IDictionary<string, object> GetJsonObject()
        {
            XmlSerializableDictionary<string, object> obj = new XmlSerializableDictionary<string, object>();

            obj.Add("Type", Type);

            XmlSerializableDictionary<string, object> filesDict = new XmlSerializableDictionary<string, object>();
            foreach (var file in Files)
                filesDict.Add(file.Key, Convert.ToBase64String(file.Value));

            obj.Add("Files", filesDict);

            return obj;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            Type = (string)obj["Type"];

            // The nested Files value must be a Dictionary<string, object> whose values are Base64
            // strings. The map is cleared first, so it ends up holding only the incoming entries.
            Dictionary<string, object> filesDict = (Dictionary<string, object>)obj["Files"];

            Files.Clear();
            foreach (KeyValuePair<string, object> item in filesDict)
                Files.Add(item.Key, Convert.FromBase64String((string)item.Value));
        }

        public string TypeName => "Files";
    }

    class FileZip : IMessageObject
    {
        public string Name;
        private List<File> files;
        /// <summary>
        /// Never returns null: a null list, including one assigned through the setter, is replaced
        /// by a new empty list on read.
        /// </summary>
        public List<File> Files
        {
            get
            {
                if (files == null)
                    files = new List<File>();

                return files;
            }

            set
            {
                files = value;
            }
        }

        public IDictionary<string, object> GetJsonObject()
        {
            XmlSerializableDictionary<string, object> obj = new XmlSerializableDictionary<string, object>();

            obj["Name"] = Name;

            // The archive is opened with leaveOpen set so the memory stream survives its disposal.
            // The archive has to be disposed first, because disposal finishes writing the zip, and
            // only then is the buffer encoded.
            using (MemoryStream msZip = new MemoryStream())
            {
                using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(msZip, System.IO.Compression.ZipArchiveMode.Create, true))
                {
                    foreach (File f in Files)
                    {
                        System.IO.Compression.ZipArchiveEntry entry = archive.CreateEntry(f.Name, System.IO.Compression.CompressionLevel.Optimal);
                        using (Stream stream = entry.Open())
                        using (MemoryStream msInput = new MemoryStream(f.Content))
                            msInput.CopyTo(stream, 4096);
                    }
                }

                // GetBuffer can return more bytes than were written, so only the first Length
                // bytes are encoded.
                obj["Content"] = Convert.ToBase64String(msZip.GetBuffer(), 0, (Int32)msZip.Length);
            }

            return obj;
        }

        /// <summary>
        /// Builds the same archive as GetJsonObject but returns the raw zip bytes instead of Base64
        /// text. File names and contents go in, but the Signed flag does not.
        /// </summary>
        public byte[] GetContent()
        {
            using var ms = new MemoryStream();

            using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(ms, System.IO.Compression.ZipArchiveMode.Create, true))
            {
                foreach (File f in Files)
                {
                    System.IO.Compression.ZipArchiveEntry entry = archive.CreateEntry(f.Name, System.IO.Compression.CompressionLevel.Optimal);
                    using (Stream stream = entry.Open())
                    using (MemoryStream msInput = new MemoryStream(f.Content))
                        msInput.CopyTo(stream, 4096);
                }
            }

            ms.Position = 0;
            return ms.ToArray();
        }

        /// <summary>
        /// Adds the archive's files to the current list without clearing it, so calling it twice
        /// doubles the entries.
        /// </summary>
        public void SetContent(byte[] content)
        {
            using (MemoryStream msZip = new MemoryStream(content))
            using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(msZip, System.IO.Compression.ZipArchiveMode.Read))
                foreach (System.IO.Compression.ZipArchiveEntry entry in archive.Entries)
                {
                    // Entries whose full name ends in a slash are directory entries and carry no
                    // content.
                    if (entry.FullName.EndsWith("/"))
                        continue;

                    // entry.Name drops the folder path, so "in/a.xml" is stored as "a.xml", and
                    // every file read back has Signed false.
                    Files.Add(new File(entry.Name, entry.Open()));
                }
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            Name = (string)obj["Name"];

            // Unlike SetContent, this clears the list first, so a missing or empty Content leaves
            // Files empty.
            Files.Clear();

            if (obj.ContainsKey("Content"))
            {
                string content = (string)obj["Content"];
                if (!String.IsNullOrEmpty(content))
                {
                    byte[] stream = System.Convert.FromBase64String(content);
                    using (MemoryStream msZip = new MemoryStream(stream))
                    using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(msZip, System.IO.Compression.ZipArchiveMode.Read))
                        foreach (System.IO.Compression.ZipArchiveEntry entry in archive.Entries)
                        {
                            if (entry.FullName.EndsWith("/"))
                                continue;

                            Files.Add(new File(entry.Name, entry.Open()));
                        }
                }
            }
        }

        public string TypeName => "FileZip";
    }

    class Flk : IMessageObject
    {
        public File H;

        public File L;
        public IDictionary<string, object> GetJsonObject()
        {
            XmlSerializableDictionary<string, object> obj = new XmlSerializableDictionary<string, object>();

            if (H != null)
                obj["H"] = H.GetJsonObject();

            if (L != null)
                obj["L"] = L.GetJsonObject();

            return obj;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            // Each present key yields a fresh File filled from the nested value, and each absent
            // key sets the field to null, so earlier values never carry over.
            if (obj.ContainsKey("H"))
            {
                H = new File();
                H.FillFromJsonNode(obj["H"]);
            }
            else
            {
                if (H != null)
                    H = null;
            }


            if (obj.ContainsKey("L"))
            {
                L = new File();
                L.FillFromJsonNode(obj["L"]);
            }
            else
            {
                if (L != null)
                    L = null;
            }
        }

        public string TypeName => "Flk";
    }
}
