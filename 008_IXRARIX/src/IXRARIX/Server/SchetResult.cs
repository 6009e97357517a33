/*
 * Converts a result for a SchetID to and from a flat dictionary for routed sending. Version,
 * SchetID and Result are always written; Flk, the XML Akt file, the zipped XLS Akt and the signed
 * file appear only when set. FillFromJsonObject rebuilds each nested object through its
 * FillFromJsonNode and sets it to null when its key is missing, so every serialized field is
 * replaced on each read.
 */
using IXRARIX.Server.AMPQ.Extensions;
using IXRARIX.XmlSerializers;
using System;
using System.Collections.Generic;

namespace IXRARIX.Server
{
    internal class SchetResult : IMessageObject, IRoutedObject
    {
        public int Version = 1;
        public string SchetID;
        public Flk Flk;
        public File? AktXml;
        public FileZip? AktXls;
        public File? SignedFile;

        public string Result
        {
            get;
            set;
        }
        public IDictionary<string, object> GetJsonObject()
        {
            var ret = new IXRARIX.XmlSerializers.XmlSerializableDictionary<string, object>();
            ret["Version"] = Version.ToString();
            ret["SchetID"] = SchetID;
            // Result is written even when it is null.
            ret["Result"] = Result;
            if (Flk != null)
                ret["Flk"] = Flk.GetJsonObject();
            if (AktXml != null)
                ret["AktXml"] = AktXml.GetJsonObject();
            if (AktXls != null)
                ret["AktXls"] = AktXls.GetJsonObject();
            if (SignedFile != null)
                ret["SignedFile"] = SignedFile.GetJsonObject();
            return ret;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            // Version and SchetID must be present. Version is parsed from the string form that
            // GetJsonObject writes.
            Version = int.Parse((string)obj["Version"]);
            SchetID = (string)obj["SchetID"];
            if (obj.ContainsKey("Flk"))
            {
                Flk = new Flk();
                Flk.FillFromJsonNode(obj["Flk"]);
            }
            else if (Flk != null)
                Flk = null;
            if (obj.ContainsKey("AktXml"))
            {
                AktXml = new File();
                AktXml.FillFromJsonNode(obj["AktXml"]);
            }
            else if (AktXml != null)
                AktXml = null;
            if (obj.ContainsKey("AktXls"))
            {
                AktXls = new FileZip();
                AktXls.FillFromJsonNode(obj["AktXls"]);
            }
            else if (AktXls != null)
                AktXls = null;
            if (obj.ContainsKey("SignedFile"))
            {
                SignedFile = new File();
                SignedFile.FillFromJsonNode(obj["SignedFile"]);
            }
            else if (SignedFile != null)
                SignedFile = null;
            // A missing Result becomes an empty string rather than null.
            if (obj.ContainsKey("Result"))
                Result = (string)obj["Result"];
            else
                Result = string.Empty;
        }

        /// <summary>
        /// TypeName and the routing properties are not part of the dictionary.
        /// </summary>
        public string TypeName => "SchetResult";
        public string RoutingKey { get; set; }

        public string AnswerTo { get; set; }

        public string ReplyTo { get; set; }
    }
}
