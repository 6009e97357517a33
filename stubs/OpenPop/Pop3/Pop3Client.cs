// Stands in for OpenPop.NET's Pop3Client (not served by NuGet): a POP3 client over TcpClient (RFC 1939), SSL through SslStream.
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using OpenPop.Mime;

namespace OpenPop.Pop3
{
    public partial class Pop3Client
    {
        private TcpClient tcp;
        private StreamReader reader;
        private Stream stream;

        public bool Connected { get { return tcp != null && tcp.Connected; } }

        public void Connect(string hostname, int port, bool useSsl)
        {
            tcp = new TcpClient(hostname, port);
            stream = tcp.GetStream();
            if (useSsl)
            {
                var ssl = new SslStream(stream);
                ssl.AuthenticateAsClient(hostname);
                stream = ssl;
            }
            reader = new StreamReader(stream, Encoding.GetEncoding(28591));
            Check(reader.ReadLine());
        }

        public void Authenticate(string username, string password)
        {
            Send("USER " + username);
            Send("PASS " + password);
        }

        public int GetMessageCount()
        {
            return int.Parse(Send("STAT").Split(' ')[1]);
        }

        public Message GetMessage(int messageNumber)
        {
            Send("RETR " + messageNumber);
            var raw = new StringBuilder();
            string line;
            while ((line = reader.ReadLine()) != null && line != ".")
                raw.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
            return new Message(Encoding.GetEncoding(28591).GetBytes(raw.ToString()));
        }

        public void DeleteMessage(int messageNumber)
        {
            Send("DELE " + messageNumber);
        }

        public void Disconnect()
        {
            try { Send("QUIT"); }
            finally { tcp.Close(); tcp = null; }
        }

        private string Send(string command)
        {
            var bytes = Encoding.ASCII.GetBytes(command + "\r\n");
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
            return Check(reader.ReadLine());
        }

        private static string Check(string response)
        {
            if (response == null || !response.StartsWith("+OK"))
                throw new InvalidOperationException("POP3 server: " + response);
            return response;
        }
    }
}
