/*
 * Handles two report-list processes, choosing the branch from the process name; any other name
 * does nothing. LoadRLRabbitFile parses the JSON body of a RabbitMQ message and loads the Base64
 * file it carries into a REP_LIST. CreateRabbitRepListFile packs a policy pack's report XML into a
 * zip archive, stores that archive on the pack, and returns it as the item to queue.
 */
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
using GEst.Expression;

namespace IXRARIX.Server
{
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
                // Caps the JSON text at 20097152 characters; a larger body makes DeserializeObject
                // throw.
                lSerializer.MaxJsonLength = 20097152;
                Encoding lEncoding = Encoding.UTF8;
                ReadOnlyMemory<byte> lBody = lMessage.Body;
                // The body is parsed before the Type check, so an Error message with invalid JSON
                // still throws here.
                IDictionary<string, object> lContent = (IDictionary<string, object>)lSerializer.DeserializeObject(lEncoding.GetString(lBody.ToArray()));

                if (lMessage.BasicProperties.Type == "Error")
                    return;

                REP_LIST lRepList = REP_LIST.GetInstance(true);
                // Content must be a Base64 string; it is decoded and loaded under the name
                // replist.xml.
                lRepList.LoadFile(Convert.FromBase64String((string)lContent["Content"]), false, "replist.xml");
            }
            else if (lSelector == "CreateRabbitRepListFile")
            {
                POLICY_PACK lPack = aProcess.Object as POLICY_PACK;
                // Only RepXml is fetched, since that is the only attribute read below.
                lPack.FetchAttributes = new PathsCollection(POLICY_PACK.siaRepXml);
                lPack.Fetch(true);
                List<IMessageObject> lQueueItems = new List<IMessageObject>();

                if (!lPack.RepXml.IsNull)
                {
                    XmlDocument lRepXml = new XmlDocument();
                    lRepXml.LoadXml(lPack.RepXml.Value);
                    // The zip takes the FILENAME text with its extension changed, e.g. "rep.xml"
                    // becomes "rep.zip"; its single entry keeps the original name and holds the
                    // XML in code page 1251, and a missing FILENAME node throws here.
                    XmlNode lFileNameNode = lRepXml.SelectSingleNode("REPLIST/FILENAME");
                    FileZip lArchive = new FileZip() { Name = System.IO.Path.ChangeExtension(lFileNameNode.InnerText, ".zip") };
                    lArchive.Files.Add(new File(lFileNameNode.InnerText, Encoding.GetEncoding(1251).GetBytes(lPack.RepXml.Value)));
                    lQueueItems.Add(lArchive);
                    // The archive's JSON form supplies the name and the Base64 content copied into
                    // a new REP_FILE_XML on the pack.
                    IDictionary<string, object> lArchiveData = lArchive.GetJsonObject();
                    lPack.RepFileXml = (REP_FILE_XML)BaseObject.GetInstance("IES.REP_FILE_XML", true);
                    lPack.RepFileXml.Name.Value = (string)lArchiveData["Name"];
                    lPack.RepFileXml.Content.Value = Convert.FromBase64String((string)lArchiveData["Content"]);
                    TraceWrapper.WriteLine(lPack.ToString(), aProcess.Name);
                }

                // The output is an empty list when RepXml is null; otherwise it holds the single
                // archive.
                aProcessOutput[aProcess] = lQueueItems;
            }
        }
    }
}
