/*
 * Converts a result message to and from a flat dictionary for routed sending. The message holds a
 * SchetID and an optional Akt file, and Version is stored as a string.
 */
using IXRARIX.Server.AMPQ.Extensions;
using IXRARIX.XmlSerializers;
using System;
using System.Collections.Generic;

namespace IXRARIX.Server
{
    internal class SchetOuterResult : IMessageObject, IRoutedObject
    {
        public int Version = 1;
        public string SchetID;
        public File? Akt;
        public IDictionary<string, object> GetJsonObject()
        {
            var ret = new IXRARIX.XmlSerializers.XmlSerializableDictionary<string, object>();
            ret["Version"] = Version.ToString();
            // SchetID is always written, even when it is null.
            ret["SchetID"] = SchetID;
            if (Akt != null)
                ret["Akt"] = Akt.GetJsonObject();
            return ret;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            // Version and SchetID are read without a ContainsKey check, so both keys must be
            // present. A missing Akt key resets Akt to null.
            Version = int.Parse((string)obj["Version"]);
            SchetID = (string)obj["SchetID"];
            if (obj.ContainsKey("Akt"))
            {
                Akt = new File();
                Akt.FillFromJsonNode(obj["Akt"]);
            }
            else if (Akt != null)
                Akt = null;
        }

        public string TypeName => "SchetOuterResult";
        public string RoutingKey { get; set; }

        public string AnswerTo { get; set; }

        public string ReplyTo { get; set; }
    }
}
