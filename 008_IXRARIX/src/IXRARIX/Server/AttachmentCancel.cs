/*
 * Wraps a cancelled Attachment with the cancel's own ID, document date and document number as one
 * message. GetJsonObject adds the cancel's keys to the attachment's own dictionary instead of
 * nesting it, and FillFromJsonObject builds a new Attachment from that same flat dictionary before
 * reading the cancel keys.
 */
using System;
using System.Collections.Generic;

namespace IXRARIX.Server
{
    public class AttachmentCancel: IMessageObject, IRoutedObject
    {

        #region Параметры событий

        private string routingKey;

        public string AttachmentCancelID
        {
            get; set;
        }
        public Attachment CancelledAttachment
        {
            get; set;
        }
        public DateTime DocDate
        {
            get; set;
        }
        public string DocNumber
        {
            get; set;
        }

        #endregion

        public AttachmentCancel() { }

        public AttachmentCancel(string rKey):this()
        {
            routingKey = rKey;
        }

        #region IMessageObject
        public string TypeName {
            get { return "AttachmentCancel"; }
        }

        public IDictionary<string, object> GetJsonObject()
        {
            // CancelledAttachment must be set before this call. Because the cancel keys go into
            // the same dictionary, any key added here must not match one that Attachment writes.
            var result = (IXRARIX.XmlSerializers.XmlSerializableDictionary<string, object>)CancelledAttachment.GetJsonObject();
            result["AttachmentCancelID"] = AttachmentCancelID;
            // DocDate goes out as "dd.MM.yyyy", and FillFromJsonObject reads it back with the
            // same exact pattern.
            result["DocDate"] = DocDate.ToString("dd.MM.yyyy");
            // The attachment's own DocNumber is in the same dictionary, so the cancel's goes
            // under its own key.
            result["CancelDocNumber"] = DocNumber;

            return result;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            // A new Attachment is created each time, so an earlier CancelledAttachment is
            // replaced, not refilled.
            CancelledAttachment = new Attachment();
            CancelledAttachment.FillFromJsonObject(obj);
            // The as casts give null for values that are not strings, but the indexer still throws
            // KeyNotFoundException when the key is absent.
            AttachmentCancelID = obj["AttachmentCancelID"] as string;
            DocDate = DateTime.ParseExact((string)obj["DocDate"], "dd.MM.yyyy", null);
            DocNumber = obj["CancelDocNumber"] as string;
        }

        string IRoutedObject.RoutingKey
        {
            get
            {
                return routingKey;
            }
            set
            {
                routingKey = value;
            }
        }
        /// <summary>
        /// Unlike in Attachment, AnswerTo is a public property here, not an explicit interface
        /// member.
        /// </summary>
        public string AnswerTo
        {
            get; set;
        }
        public string ReplyTo
        {
            get; set;
        }

        #endregion

    }
}
