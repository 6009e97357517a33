using System;
using System.IO;
using System.Net;
using System.Text;
using BusinessDiagramModel.ServerLibrary;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// Client of the BusinessDiagram server, which moves the process objects along the diagram (an outside program,
    /// not part of this project), written from ComponentsDiagram's calls: each call is an HTTP request to
    /// &lt;ServerPath&gt;/&lt;SettingsID&gt;/&lt;call&gt; carrying 007's packed ServerLibrary messages; the server's own messages
    /// come over the web socket that BusinessMonitor opens on the same path.
    /// </summary>
    internal class BusinessClient
    {
        public BusinessClient(string serverPath, Guid settingsID, ComponentsDiagram diagram)
        {
            RootUri = serverPath.TrimEnd('/') + "/" + settingsID;
        }

        public string RootUri { get; }

        /// <summary>The server's version, null when it does not answer.</summary>
        public Version ServerVersion
        {
            get
            {
                try
                {
                    return Version.Parse(Encoding.UTF8.GetString(Send("GET", "version", null)));
                }
                catch (WebException)
                {
                    return null;
                }
            }
        }

        public DiagramScheme GetScheme()
        {
            return (DiagramScheme)MessageTools.Unpack(Send("GET", "scheme", null));
        }

        public void SaveScheme(DiagramScheme scheme)
        {
            Send("PUT", "scheme", MessageTools.Pack(scheme));
        }

        public void Connect()
        {
            Send("POST", "connect", null);
        }

        /// <summary>The process object's state (the object as JSON, its item) under its ID.</summary>
        public void Upload(ProcessObject po, Guid id)
        {
            FileMetadata meta = new FileMetadata
            {
                ID = id,
                ProcessID = po.ProcessID,
                ProcessItemID = po.ProcessItemID,
                TypeName = po.TypeName,
                DataName = po.Object.DataName,
                Object = po.GetJsonObject()["Object"]
            };
            Send("PUT", "objects/" + id, MessageTools.Pack(new WrappedMessage(MessageType.FileMetadata, meta)));
        }

        /// <summary>Asks the server to move the process object on from the item it stands at.</summary>
        public void RequestMove(ProcessObject po, Guid id)
        {
            Send("POST", "objects/" + id + "/move", MessageTools.Pack(new WrappedID(MessageType.Continue, po.ProcessItemID)));
        }

        public void LoadFile(Guid id, Stream stream)
        {
            byte[] bytes = Send("GET", "files/" + id, null);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Acknowledge(MessageType type, Guid? id)
        {
            Send("POST", "ack", MessageTools.Pack(new AckedMessage(type, id)));
        }

        public void ReleaseProcessObject(Guid id)
        {
            Send("DELETE", "objects/" + id, null);
        }

        byte[] Send(string method, string call, byte[] body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(RootUri + "/" + call);
            request.Method = method;
            if (method != "GET")
            {
                request.ContentType = "application/octet-stream";
                request.ContentLength = body?.Length ?? 0;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body ?? new byte[0], 0, body?.Length ?? 0);
            }
            using (WebResponse response = request.GetResponse())
            using (MemoryStream memory = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
