/*
 * Handles two actions for replist files. LoadRLRabbitFile takes a RabbitMQ get result, decodes its
 * JSON body and, unless the message type is "Error", loads the Base64 Content into a new REP_LIST
 * entity. CreateRabbitRepListFile builds a zip file request from a policy pack's XML, attaches a
 * matching REP_FILE_XML child to the pack and passes the requests to the output. Any other action
 * does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IXRARIX.Entities;
using System.Xml;
using RaldaVia.Expressions;
using RaldaVia.Common;
using System.Web.Script.Serialization;
using System.Text;

namespace RepList
{
    internal sealed class RepListProcess : global::ValidationCore.ProcessBase
    {
        public override void RunProcess(global::RaldaVia.Common.Process process, global::RaldaVia.Common.ProcessOutput processOutput)
        {
            string action = global::BillingServices.ProcessInfo2.GetAction(process);
            if (global::BillingServices.StringUtil.AreEqual(action, "LoadRLRabbitFile"))
            {
                // A missing argument, or one that is not a BasicGetResult, leaves this action
                // doing nothing.
                RabbitMQ.Client.BasicGetResult result = global::BillingServices.ProcessArguments.GetArgument(process) as RabbitMQ.Client.BasicGetResult;
                if (result != null)
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    // Raises the serializer's JSON length limit to 20,097,152 so that large
                    // message bodies can be deserialized.
                    global::BillingServices.SerializerSettings.SetMaxJsonLength(serializer, 20_097_152);
                    var encoding = global::BillingServices.DefaultEncoding.Get();
                    var body = global::BillingServices.RabbitResultReader.GetBody(result);
                    IDictionary<string, object> messageContent = (IDictionary<string, object>)global::BillingServices.JsonReader.DeserializeObject(serializer, 
                        global::BillingServices.TextDecoder.GetString(encoding, body.ToArray()));
                    // Messages whose type property is "Error" are skipped. For any other message,
                    // a missing "Content" key throws from the dictionary indexer.
                    if (global::BillingServices.StringUtil.AreNotEqual(global::BillingServices.MessageTypeReader.GetType(global::BillingServices.MessagePropertiesReader.GetProperties(result)), "Error"))
                    {
                        global::BillingServices.RepListLoader.Load(
                            (REP_LIST)global::BillingServices.EntityFactory.Create("IES.REP_LIST", true),
                            global::BillingServices.Base64.Decode((string)messageContent["Content"]),
                            false,
                            "replist.xml");
                    }
                }
            }
            else if (global::BillingServices.StringUtil.AreEqual(action, "CreateRabbitRepListFile"))
            {
                // Loads only the RepXml column of the pack before Prepare runs.
                POLICY_PACK policyPack = global::BillingServices.ProcessArguments.GetArgument(process) as POLICY_PACK;
                global::BillingServices.EntityLoader.Load(policyPack, 
                    new global::ColumnSet((global::FieldReference)IXRARIX.Entities.POLICY_PACK.siaRepXml));
                global::BillingServices.PolicyPackPreparer.Prepare(policyPack);
                List<global::Messaging.RequestBase> requests = new List<global::Messaging.RequestBase>();
                // When the pack has no XML, no request is built, and an empty list is still set on
                // the output.
                if (!global::BillingServices.NullChecker.IsNull(global::BillingServices.PolicyPackFields.GetRepXml(policyPack)))
                {
                    XmlDocument repListDocument = new XmlDocument();
                    global::BillingServices.XmlLoader.LoadXml(repListDocument, global::BillingServices.Stringifier.ToStringValue(global::BillingServices.PolicyPackFields.GetRepXml(policyPack)));
                    XmlNode filenameNode = global::BillingServices.XmlNodeSelector.SelectSingleNode(repListDocument, "REPLIST/FILENAME");
                    global::ProcessFileCollection files = new global::ProcessFileCollection
                    {
                        // The zip name is the FILENAME node's text with its extension changed,
                        // e.g. "RL001.xml" becomes "RL001.zip", while the packed file keeps the
                        // original name.
                        FileName = global::BillingServices.ErrorMessages.ChangeExtension(global::BillingServices.XmlNodeText.GetInnerText(filenameNode), ".zip"),
                    };
                    // The XML text is stored as bytes in code page 1251.
                    global::BillingServices.ProcessFileCollectionFiles.GetFiles(files).Add(new global::PackageFile(global::BillingServices.XmlNodeText.GetInnerText(filenameNode), global::BillingServices.TextEncoder.GetBytes(global::BillingServices.EncodingHelper.GetEncoding(1251), global::BillingServices.Stringifier.ToStringValue(global::BillingServices.PolicyPackFields.GetRepXml(policyPack)))));
                    requests.Add(files);
                    // The request is serialized to a dictionary so that the new REP_FILE_XML child
                    // can take its file name from "Name" and its content from the Base64-decoded
                    // "Content".
                    IDictionary<string, object> filesMessageContent = global::BillingServices.RequestSerializer.ToDictionary(files);
                    global::BillingServices.RepFileSetter.Set(policyPack, (global::IXRARIX.Entities.REP_FILE_XML)global::BillingServices.ChildEntityFactory.Create(global::BillingServices.EntityContextAccessor.GetContext(policyPack), "IES.REP_FILE_XML", true));
                    global::BillingServices.PropertySetter.SetValue(global::BillingServices.FileNameProperty.Get(global::BillingServices.RepFileAccessor.GetRepFile(policyPack)), (string)filesMessageContent["Name"]);
                    global::BillingServices.ContentSetter.SetValue(global::BillingServices.ContentProperty.Get(global::BillingServices.RepFileAccessor.GetRepFile(policyPack)), global::BillingServices.Base64.Decode((string)filesMessageContent["Content"]));
                    // Adds the pack to the process items as a task item.
                    global::BillingServices.ProcessItemAdder.Add(process, global::BillingServices.TaskItemConverter.Convert(policyPack));
                }
                global::BillingServices.RequestOutput.SetRequests(processOutput, process, requests);
            }
        }
    }
}
