// Stands in for OpenPop.NET's Message, MessageHeader and MessagePart: a small MIME reader (headers, multipart, base64/quoted-printable, encoded words).
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;

namespace OpenPop.Mime
{
    public partial class Message
    {
        private readonly MessagePart root;
        public MessageHeader Headers { get; private set; }

        public Message(byte[] rawMessageContent)
        {
            root = new MessagePart(Encoding.GetEncoding(28591).GetString(rawMessageContent));
            Headers = new MessageHeader(root.RawHeaders);
        }

        public List<MessagePart> FindAllAttachments()
        {
            var found = new List<MessagePart>();
            root.Collect(found);
            return found;
        }
    }

    public partial class MessageHeader
    {
        public MailAddress From { get; private set; }
        public string Subject { get; private set; }

        internal MessageHeader(Dictionary<string, string> headers)
        {
            string value;
            if (headers.TryGetValue("from", out value))
                From = new MailAddress(MessagePart.DecodeWords(value));
            if (headers.TryGetValue("subject", out value))
                Subject = MessagePart.DecodeWords(value);
        }
    }

    public partial class MessagePart
    {
        internal readonly Dictionary<string, string> RawHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<MessagePart> parts = new List<MessagePart>();
        public string FileName { get; private set; }
        public byte[] Body { get; private set; }

        internal MessagePart(string raw)
        {
            var split = raw.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            var head = split < 0 ? raw : raw.Substring(0, split);
            var body = split < 0 ? "" : raw.Substring(split + 4);
            foreach (Match h in Regex.Matches(Regex.Replace(head, "\r\n[ \t]+", " "), @"^([^:\r\n]+):[ \t]*(.*)$", RegexOptions.Multiline))
                RawHeaders[h.Groups[1].Value.Trim()] = h.Groups[2].Value.TrimEnd('\r');
            string type, disposition, encoding;
            RawHeaders.TryGetValue("content-type", out type);
            RawHeaders.TryGetValue("content-disposition", out disposition);
            RawHeaders.TryGetValue("content-transfer-encoding", out encoding);
            var boundary = Parameter(type, "boundary");
            if (type != null && type.TrimStart().StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && boundary != null)
            {
                var chunks = body.Split(new[] { "--" + boundary }, StringSplitOptions.None);
                for (var i = 1; i < chunks.Length && !chunks[i].StartsWith("--"); i++)
                    parts.Add(new MessagePart(chunks[i].Substring(chunks[i].IndexOf('\n') + 1).TrimEnd('\r', '\n')));
                return;
            }
            var name = Parameter(disposition, "filename") ?? Parameter(type, "name");
            FileName = name == null ? null : DecodeWords(name);
            var enc = (encoding ?? "").Trim().ToLowerInvariant();
            Body = enc == "base64" ? Convert.FromBase64String(Regex.Replace(body, @"\s", ""))
                : enc == "quoted-printable" ? QuotedPrintable(body)
                : Encoding.GetEncoding(28591).GetBytes(body);
        }

        internal void Collect(List<MessagePart> found)
        {
            if (parts.Count == 0 && FileName != null) found.Add(this);
            foreach (var part in parts) part.Collect(found);
        }

        private static string Parameter(string header, string name)
        {
            if (header == null) return null;
            var m = Regex.Match(header, ";\\s*" + name + "\\s*=\\s*(\"([^\"]*)\"|[^;\\s]+)", RegexOptions.IgnoreCase);
            return !m.Success ? null : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[1].Value;
        }

        private static byte[] QuotedPrintable(string text)
        {
            text = text.Replace("=\r\n", "");
            var bytes = new List<byte>();
            for (var i = 0; i < text.Length; i++)
                if (text[i] == '=' && i + 2 < text.Length) { bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16)); i += 2; }
                else bytes.Add((byte)text[i]);
            return bytes.ToArray();
        }

        internal static string DecodeWords(string value)
        {
            return Regex.Replace(value, @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=\s*", m =>
            {
                var bytes = m.Groups[2].Value.ToUpperInvariant() == "B" ? Convert.FromBase64String(m.Groups[3].Value)
                    : QuotedPrintable(m.Groups[3].Value.Replace('_', ' '));
                return Encoding.GetEncoding(m.Groups[1].Value).GetString(bytes);
            });
        }
    }
}
