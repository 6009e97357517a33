/*
 * Defines a diagram step that ingests a central-system response file for the message attached to
 * the account object. The message's queue text is JSON holding OutFilePath; that file is
 * deserialised into a PersonErp template. The message is then stamped with the receiving user and
 * has its state updated. The file extension selects which pack file, uprak1 or uprak2, is attached
 * and refreshed before the actual pack is changed. For uprak1, the queue text is then replaced
 * with a JSON request naming the matching uprak2 file. On history listeners the response file is
 * deleted afterwards, and a deletion failure is only logged.
 */
using System;
using System.Collections.Generic;
using System.Tools;
using System.Tools.Logging;
using BusinessDiagramModel.Core;
using System.Web.Script.Serialization;
using FOMS_HL7.XML;
using FOMS_HL7.PersonTemplate;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Entities;
using RaldaVia.Entities.Attributes;
using static IXRARIX.Entities.Attributes.StatusFOMSValues;
using BusinessDiagramModel.Core.Executable;
using IES.Enums;
using IProcessObjectWrapper = ao.IProcessObjectWrapper;
using AttributeList = a407dd9bf20f41339904d9ff5f2a29b2.AttributeList;

namespace IXRARIX.Server.ProcessDiagram
{
    [Serializable]
    public class ResponseProcessItem : ProcessItem
    {
        public ResponseProcessItem(BaseProcessItem other)
            : base(other) { }

        public ResponseProcessItem()
            : this(new BaseProcessItem())
        { }

        /// <summary>
        /// Builds paths from the message pack into its messages, covering message type, policy-pack
        /// status, insured person and account link, plus the three pack file links.
        /// </summary>
        private static AttributeList requiredAttributes()
        {
            AttributeList requiredAttributes = new AttributeList();
            requiredAttributes.Add(new Path(new ExpressionCore.PathSegment[] { FOMS_MESSAGE_PACK.sicFomsMessages, FOMS_MESSAGE.sichMessageType }));
            requiredAttributes.Add(new Path(new ExpressionCore.PathSegment[] { FOMS_MESSAGE_PACK.sicFomsMessages, new EntityTypeLookup.EntityReference("IES.FOMS_MESSAGE_TYPE_A"), FOMS_MESSAGE_TYPE_A.sipPackedPolicyLink, PACKED_POLICY_LINK.sipPolicyPack, POLICY_PACK.sichStatusFOMS }));
            requiredAttributes.Add(new Path(new ExpressionCore.PathSegment[] { FOMS_MESSAGE_PACK.sicFomsMessages, new EntityTypeLookup.EntityReference("IES.FOMS_MESSAGE_TYPE_ZP"), FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipPolicyPack, POLICY_PACK.sichStatusFOMS }));
            requiredAttributes.Add(new Path(new ExpressionCore.PathSegment[] { FOMS_MESSAGE_PACK.sicFomsMessages, new EntityTypeLookup.EntityReference("IES.FOMS_MESSAGE_TYPE_A"), FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured }));
            requiredAttributes.Add(new Path(new ExpressionCore.PathSegment[] { FOMS_MESSAGE_PACK.sicFomsMessages, new EntityTypeLookup.EntityReference("IES.FOMS_MESSAGE_TYPE_ZP"), FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured }));
            requiredAttributes.Add(new Path(new ExpressionCore.PathSegment[] { FOMS_MESSAGE_PACK.sicFomsMessages, new EntityTypeLookup.EntityReference("IES.FOMS_MESSAGE_TYPE_ZP"), FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sipSchet }));
            requiredAttributes.Add(new Path((ExpressionRoot.PathSegment)FOMS_MESSAGE_PACK.silMessagePackUprmesFile));
            requiredAttributes.Add(new Path((ExpressionRoot.PathSegment)FOMS_MESSAGE_PACK.silMessagePackUprak1File));
            requiredAttributes.Add(new Path((ExpressionRoot.PathSegment)FOMS_MESSAGE_PACK.silMessagePackUprak2File));
            return requiredAttributes;
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            PROCESS_OBJECT_SCHET po = (PROCESS_OBJECT_SCHET)(IProcessObjectWrapper)basePo;

            // With no message attached, the step does nothing.
            if (po.Message != null)
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // Raising the cap to int.MaxValue lets large queue texts deserialise and serialise
                // without hitting the serializer's length limit.
                serializer.MaxJsonLength = int.MaxValue;
                string request = po.Message.MqMessageText;
                var data = serializer.Deserialize<Dictionary<string, object>>(request);
                // A missing OutFilePath key throws here, before anything on the message is
                // changed.
                string outFilePath = (string)data["OutFilePath"];
                FOMS_HL7.PersonTemplate.PersonErp t_message = XmlStreamer.Deserialize<FOMS_HL7.PersonTemplate.PersonErp>(outFilePath);

                po.Message.ReceivingSystemName = SystemHelper.GetUserName();
                po.Message.UpdateState();

                // The extension check is case-insensitive, so 'resp.UPRAK1' takes this branch; any
                // other extension, including none, is handled as an uprak2 file.
                if (string.Compare(System.IO.Path.GetExtension(outFilePath), ".uprak1", true) == 0)
                {
                    po.Message.MessagePackUprak1File = t_message.EntityHelper.RootEntity("IES.MESSAGE_PACK_UPRAK1_FILE") as MESSAGE_PACK_UPRAK1_FILE;
                    po.Message.UpdateMessagePackUprak1FileInfo(t_message, po.Message.MessagePack, true);

                    po.Message.ChangeActualMessagePack();

                    Dictionary<string, object> send = new Dictionary<string, object>();
                    // The new name is the response file name with .uprak2 appended: 'a.uprak1'
                    // becomes 'a.uprak1.uprak2'. The directory is taken from the pack's existing
                    // uprak2 file path.
                    send.Add("Filename", System.IO.Path.GetFileName(outFilePath + ".uprak2"));
                    send.Add("Path", System.IO.Path.GetDirectoryName(po.Message.MessagePack.MessagePackUprak2File.FilePath));
                    send.Add("ListiningType", ((ListeningType)po.Message.MqListener.ListeningType));
                    send.Add("CurrentDate", DateTime.Now.Date);
                    // This overwrites the incoming request text, so OutFilePath can no longer be
                    // read from the message after this point.
                    po.Message.MqMessageText = serializer.Serialize(send);

                    // The file is deleted only after the update, so a failure earlier in the step
                    // leaves it on disk.
                    if (po.Message.HistoryMessageListener.IsHistoryMessageListener(po.Message.MqListener))
                    {
                        try
                        {
                            System.IO.File.Delete(outFilePath);
                        }
                        catch (Exception ex)
                        {
                            IesContext.Logger.AddToLog(string.Format("Ошибка при удалении файла ответа ЦС {0}: {1}", outFilePath, ex.ToString()));
                        }
                    }
                }
                else
                {
                    po.Message.MessagePackUprak2File = t_message.EntityHelper.RootEntity("IES.MESSAGE_PACK_UPRAK2_FILE") as MESSAGE_PACK_UPRAK2_FILE;
                    // Unlike the uprak1 branch, the last argument here is false and the queue text
                    // is left unchanged.
                    po.Message.UpdateMessagePackUprak2FileInfo(t_message, po.Message.MessagePack, false);

                    po.Message.ChangeActualMessagePack();

                    if (po.Message.HistoryMessageListener.IsHistoryMessageListener(po.Message.MqListener))
                    {
                        try
                        {
                            System.IO.File.Delete(outFilePath);
                        }
                        catch (Exception ex)
                        {
                            IesContext.Logger.AddToLog(string.Format("Ошибка при удалении файла ответа ЦС {0}: {1}", outFilePath, ex.ToString()));
                        }
                    }
                }
            }
        }
    }
}
