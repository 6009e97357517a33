using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Web.Script.Serialization;
using RabbitMQ.Client;
using RaldaVia.Tools;
using RaldaVia.Common;
using IXRARIX.Entities;

namespace IXRARIX.Server
{
    /// <summary>
    /// Handles two queue selectors. LoadRLRabbitFile imports a register list from a message, and
    /// CreateRabbitRepListFile packs a policy pack's register XML into a zip for the queue.
    /// </summary>
    internal sealed class RepListProcessHandler : BaseHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> lResults = base.GetProcessKeys();
            lResults.Add(new ProcessKey("CreateRabbitRepListFile", null));
            lResults.Add(new ProcessKey("LoadRLRabbitFile", null));
            return lResults;
        }

        public override void Prepare(Process aProcess, ProcessOutput aProcessOutput)
        {
            string lSelector = aProcess.Name;

            if (lSelector == "LoadRLRabbitFile")
            {
                BasicGetResult lMessage = aProcess.Object as BasicGetResult;
                if (lMessage == null)
                    return;

                JavaScriptSerializer lSerializer = new JavaScriptSerializer();
                // Raises the JSON size limit above the serializer default so large Base64 file
                // content can be parsed.
                lSerializer.MaxJsonLength = 20097152;
                Encoding lEncoding = Encoding.UTF8;
                ReadOnlyMemory<byte> lBody = lMessage.Body;
                IDictionary<string, object> lContent = (IDictionary<string, object>)lSerializer.DeserializeObject(lEncoding.GetString(lBody.ToArray()));

                // Error-type messages are ignored, but only after the body has been parsed. A
                // malformed body throws even for an error message.
                if (lMessage.BasicProperties.Type == "Error")
                    return;

                REP_LIST lRepList = (REP_LIST)EntityHelper.CreateEntity("IES.REP_LIST", true);
                // Content is expected to be a Base64 string. A missing key or bad Base64 throws.
                lRepList.LoadFile(Convert.FromBase64String((string)lContent["Content"]), false, "replist.xml");
            }
            else if (lSelector == "CreateRabbitRepListFile")
            {
                POLICY_PACK lPack = aProcess.Object as POLICY_PACK;
                // Loads and refreshes siaRepXml from storage before reading it.
                lPack.LoadAttributes(new AttributeList(POLICY_PACK.siaRepXml));
                lPack.Refresh();
                List<IQueueItem> lQueueItems = new List<IQueueItem>();

                if (!(lPack.siaRepXml == null))
                {
                    XmlDocument lRepXml = new XmlDocument();
                    lRepXml.LoadXml((string)lPack.siaRepXml);
                    XmlNode lFileNameNode = lRepXml.SelectSingleNode("REPLIST/FILENAME");
                    // The XML must contain REPLIST/FILENAME. Without it the node is null and this
                    // line throws.
                    ZipModel.ZipArchive lArchive = new ZipModel.ZipArchive() { FileName = Path.ChangeExtension(lFileNameNode.InnerText, ".zip") };
                    // The XML text is stored in the archive in code page 1251.
                    lArchive.Files.Add(new FileAttachment(lFileNameNode.InnerText, Encoding.GetEncoding(1251).GetBytes((string)lPack.siaRepXml)));
                    lQueueItems.Add(lArchive);
                    IDictionary<string, object> lArchiveData = lArchive.ToDictionary();
                    lPack.siaRepFileXml = (REP_FILE_XML)EntityHelper.CreateEntity(lPack.Session, "IES.REP_FILE_XML", true);
                    lPack.siaRepFileXml.Name.Value = (string)lArchiveData["Name"];
                    lPack.siaRepFileXml.siaContent.Value = Convert.FromBase64String((string)lArchiveData["Content"]);
                    ProcessHelper.AddLogMessage(aProcess, lPack.ToString());
                }

                // When there is no register XML, an empty queue list is still set as the result.
                ProcessHelperServer.SetProcessResult(aProcessOutput, aProcess, lQueueItems);
            }
        }
    }
}
