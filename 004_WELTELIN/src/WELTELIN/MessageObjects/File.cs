/*
 * Carries files inside JSON messages. File holds one named byte array and encodes it as base64.
 * FileZip packs a list of File objects into an in-memory zip archive and sends that archive as one
 * base64 string. In both classes FillFromJsonObject reverses GetJsonObject, and within FileZip the
 * archive is written by WriteFiles and unpacked by SetContent.
 */
using RaldaVia.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace WELTELIN.MessageObjects
{
  [Serializable]
  public class File : IMessageObject
  {
    public String Name;
    public Byte[] Content;

    public JObject GetJsonObject()
    {
      var jsonObject = new JObject();
      jsonObject["Name"] = Name;
      // Null and empty Content both leave out the key, so after a round trip an empty array comes
      // back as null.
      if ((Content != null) && (Content.Length != 0))
      {
        jsonObject["Content"] = Convert.ToBase64String(Content);
      }
      return jsonObject;
    }

    public void FillFromJsonObject(JObject obj)
    {
      Name = (string)obj["Name"];
      // If the key is missing, Content keeps whatever it held before, while a present but empty
      // string clears it.
      if (obj.ContainsKey("Content"))
      {
        String base64 = (string)obj["Content"];
        if (!String.IsNullOrEmpty(base64))
        {
          Content = Convert.FromBase64String(base64);
        }
        else if (Content != null)
        {
          Content = null;
        }
      }
    }
  }

  [Serializable]
  public class FileZip : IMessageObject
  {
    public String Name;

    private List<File> files;
    public List<File> Files
    {
      get
      {
        // A null list, even one assigned through the setter, is replaced by a new empty list on
        // the next read.
        if (files == null)
        {
          files = new List<File>();
        }
        return files;
      }
      set
      {
        files = value;
      }
    }

    public Byte[] GetContent()
    {
      using (var ms = new MemoryStream())
      {
        WriteFiles(ms);
        return ms.ToArray();
      }
    }

    public void SetContent(Byte[] content)
    {
      using (var ms = new MemoryStream(content))
      {
        var zipFile = new ZipFile(ms);
        var buffer = new byte[4096];
        foreach (ZipEntry entry in zipFile)
        {
          if (!entry.IsFile)
            continue;
          var file = new File();
          file.Name = entry.Name;
          using (Stream stream = zipFile.GetInputStream(entry))
          {
            using (var ms2 = new MemoryStream())
            {
              StreamUtils.Copy(stream, ms2, buffer);
              file.Content = ms2.ToArray();
            }
          }
          // Appends to Files without clearing it, so calling SetContent twice doubles the list;
          // FillFromJsonObject clears the list first.
          Files.Add(file);
        }
      }
    }

    public JObject GetJsonObject()
    {
      var jsonObject = new JObject();
      jsonObject["Name"] = Name;
      using (var ms = new MemoryStream())
      {
        WriteFiles(ms);
        // GetBuffer can return an array longer than the data written, so only the first ms.Length
        // bytes are encoded.
        jsonObject["Content"] = Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
      }
      return jsonObject;
    }

    public void FillFromJsonObject(JObject obj)
    {
      Name = (string)obj["Name"];
      var files = Files;
      files.Clear();
      if (obj.ContainsKey("Content"))
      {
        String base64 = (string)obj["Content"];
        if (!String.IsNullOrEmpty(base64))
        {
          var buffer = Convert.FromBase64String(base64);
          SetContent(buffer);
        }
      }
    }

    private void WriteFiles(MemoryStream ms)
    {
      using (var zipStream = new ZipOutputStream(ms))
      {
        zipStream.SetLevel(3); //0-9, 9 being the highest level of compression
        byte[] buffer = new byte[4096];
        foreach (File file in Files)
        {
          // Every file must have non-null Content, because the MemoryStream constructor throws
          // ArgumentNullException on null.
          using (var stream = new MemoryStream(file.Content))
          {
            // CleanName fits the name to zip conventions, for example turning backslashes into
            // forward slashes and dropping leading slashes.
            var entry = new ZipEntry(ZipEntry.CleanName(file.Name));
            entry.Size = stream.Length;
            zipStream.PutNextEntry(entry);
            StreamUtils.Copy(stream, zipStream, buffer);
            zipStream.CloseEntry();
          }
        }
        // Stop ZipStream.Dispose() from also Closing the underlying stream.
        zipStream.IsStreamOwner = false;
      }
    }

  }
}
