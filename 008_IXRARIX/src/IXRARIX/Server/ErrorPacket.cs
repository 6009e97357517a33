/*
 * Carries an error reply (ID, Error text and Result) as a message object whose type name depends
 * on the process that failed, and converts it to and from a string-keyed dictionary. Only ID,
 * Error and Result travel in that dictionary, while OwnerType and the routing properties are set
 * and read by callers.
 */
using IXRARIX.XmlSerializers;
using System.Collections.Generic;

namespace IXRARIX.Server
{
    public class ErrorPacket : IMessageObject, IRoutedObject
    {
        private string prefix;
        public string ID { get; set; }
        public string Error { get; set; }
        public string Result { get; set; }
        public string OwnerType { get; set; }

        /// <summary>
        /// The type-name prefix is fixed at construction. For example, "MtrSchetInImport" gives
        /// TypeName "SchetError", and "AttachmentInfo" gives "AttachmentError", or
        /// "AttachmentCancelError" when attachmentCrutch is set. Any other name gives plain
        /// "Error".
        /// </summary>
        public ErrorPacket(string processName, bool attachmentCrutch)
        {
            switch (processName)
            {
                case "OmsSchetImport":
                case "TempSchetImport":
                case "MtrSchetLpuImport":
                case "MtrSchetInImport":
                case "RequestCertificateCost":
                case "SignatureReturnedAct":
                    prefix = "Schet";
                    break;

                case "AttachmentInfo":
                    if (attachmentCrutch)
                        prefix = "AttachmentCancel";
                    else
                        prefix = "Attachment";

                    break;

                default:
                    prefix = string.Empty;
                    break;
            }
        }

        public IDictionary<string, object> GetJsonObject()
        {
            XmlSerializableDictionary<string, object> obj = new XmlSerializableDictionary<string, object>();

            obj["ID"] = ID;
            obj["Error"] = Error;
            obj["Result"] = Result;

            return obj;
        }

        /// <summary>
        /// ID and Error are read without a key check, while a missing Result becomes an empty
        /// string.
        /// </summary>
        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            ID = (string)obj["ID"];
            Error = (string)obj["Error"];

            if (obj.ContainsKey("Result"))
                Result = (string)obj["Result"];
            else
                Result = string.Empty;
        }

        public string TypeName => $"{prefix}Error";

        public string RoutingKey { get; set; }

        public string AnswerTo { get; set; }

        public string ReplyTo { get; set; }
    }
}
