/*
 * Handles two replist actions, chosen by process name. For LoadRLRabbitFile it parses a RabbitMQ
 * message body as JSON and, when the message text contains "Error", saves the decoded Content as
 * replist.xml. For CreateRabbitRepListFile it saves the received PolicyPack and wraps its decoded
 * XML into a zip file set named from REPLIST/FILENAME. It then loads that set, copies the loaded
 * name and content onto the pack's attachment, and writes the file set list to the output. Any
 * other action returns without writing output.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Text;

using System.Web.Script.Serialization;

namespace ReplistProcessing
{
    internal sealed class ReplistFileHandler : ProcessHandlerBase
    {
        public override void Execute(RaldaVia.Common.Process _process, RaldaVia.Common.ProcessOutput _output)
        {
            string action = AppServices.ProcessNames.GetName(_process);

            if (AppServices.TextMatcher.Matches(action, "LoadRLRabbitFile"))
            {
                RabbitMQ.Client.BasicGetResult result = AppServices.ProcessData.GetData(_process) as RabbitMQ.Client.BasicGetResult;

                if (result != null)
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();

                    // Raises the serializer's length limit so that large message bodies can be
                    // deserialized.
                    serializer.MaxJsonLength = 20097152;

                    Encoding encoding = Encoding.UTF8;

                    ReadOnlyMemory<byte> body = result.Body;

                    // The body is decoded as UTF-8 and must be a JSON object, because the cast to
                    // a dictionary fails for arrays or scalars.
                    IDictionary<string, object> dic = (IDictionary<string, object>)serializer.DeserializeObject(encoding.GetString(body.ToArray()));

                    if (AppServices.TextMatcher.Contains(AppServices.MessageText.GetText(AppServices.MessageProperties.GetProperties(result)), "Error"))
                    {
                        AppServices.ReplistStore.SaveFile((ReplistEntity)AppServices.EntityLookup.Find("IES.REP_LIST", true), AppServices.ContentDecoder.Decode((string)dic["Content"]), false, "replist.xml");
                    }
                }

                // The Rabbit load path ends here and writes no response.
                return;
            }

            if (!AppServices.TextMatcher.Matches(action, "CreateRabbitRepListFile"))
            {
                return;
            }

            PolicyPack receivedMessage = AppServices.ProcessData.GetData(_process) as PolicyPack;

            AppServices.MessageMarker.SetMessages(receivedMessage, new MessageList((CompareOperator)PolicyPack.DefaultOperator));

            AppServices.PolicyStore.Save(receivedMessage);

            List<ReportItem> raldavia_results = new List<ReportItem>();

            // With blank content no file set is built, and an empty list is written.
            if (!string.IsNullOrWhiteSpace(AppServices.PolicyContent.GetText(receivedMessage)))
            {
                XmlDocument doc = new XmlDocument();

                doc.LoadXml(AppServices.TextDecoder.Decode(AppServices.PolicyContent.GetText(receivedMessage)));

                // The XML must contain REPLIST/FILENAME, whose text names both the zip (with a
                // .zip extension) and the single file inside it.
                XmlNode node = doc.SelectSingleNode("REPLIST/FILENAME");

                FileSet vcReport = new FileSet()
                {
                    FileName = AppServices.FileNames.WithExtension(node.InnerText, ".zip"),
                };

                // The decoded text is encoded again with code page 1251 to form the file bytes.
                ExportFile repl = new ExportFile() { Name = node.InnerText, Content = Encoding.GetEncoding(1251).GetBytes(AppServices.TextDecoder.Decode(AppServices.PolicyContent.GetText(receivedMessage))) };

                AppServices.FileSetFiles.Get(vcReport).Add(repl);

                raldavia_results.Add((ReportItem)vcReport);

                // The loader's result must supply the Name and Content keys used below for the
                // attachment.
                IDictionary<string, object> result = AppServices.ReplistLoader.Load(vcReport);

                AppServices.PolicyFiles.SetFileType(receivedMessage, (FileTypeEntity)AppServices.ContextLookup.Find(((ActEntry)receivedMessage).Context, "IES.REP_FILE_XML", true));

                AppServices.AttachmentName.Set(AppServices.AttachmentInfo.Get(AppServices.PolicyAttachment.Get(receivedMessage)), (string)result["Name"]);
                AppServices.AttachmentContent.Set(AppServices.AttachmentData.Get(AppServices.PolicyAttachment.Get(receivedMessage)), AppServices.ContentDecoder.Decode((string)result["Content"]));

                AppServices.ProcessResult.Set(_process, AppServices.PolicyResult.Get(receivedMessage));
            }

            AppServices.ResponseWriter.Write(_output, _process, raldavia_results);
        }
    }
}
