/*
 * Holds a list of Attachment messages and converts it to and from a dictionary whose keys are the
 * positions as text, each value being one attachment's own dictionary.
 */
using System.Collections.Generic;
using IXRARIX.Server.AMPQ.Extensions;

namespace IXRARIX.Server
{
    /// <summary>
    /// Типовой объект для описания прикреплений
    /// </summary>
    public class Attachments: IMessageObject
    {
        public List<Attachment> AttachmentsList
        {
            get; set;
        }

        #region IMessageObject
        public string TypeName {
            get { return "Attachments"; }
        }

        public IDictionary<string, object> GetJsonObject()
        {
            var result = new IXRARIX.XmlSerializers.XmlSerializableDictionary<string, object>();
            int i = 0;
            // AttachmentsList must be set before this call; with three items, the keys are "0",
            // "1" and "2".
            foreach(var atch in AttachmentsList)
            {
                result.Add((i++).ToString(), atch.GetJsonObject());
            }

            return result;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
           if (AttachmentsList == null)
                AttachmentsList = new List<Attachment>();

           // Keys are ignored. Entries are added in the dictionary's enumeration order to any list
           // already present, and each value goes through the FillFromJsonNode extension.
           foreach(var pair in obj)
           {
                var atch = new Attachment();
                atch.FillFromJsonNode(pair.Value);
                AttachmentsList.Add(atch);
           }
        }
        #endregion
    }
}
