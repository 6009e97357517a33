/*
 * Converts a routed message between typed fields and a flat key/value dictionary. The message
 * carries a SchetID, an optional zip file, an optional signed file, result and error text, an ID,
 * and the SchetInfo values. GetJsonObject writes only the fields that are set, and it stores
 * Version as a string. FillFromJsonObject reads the same keys back. Reading does not fully reset
 * the object: File, SignedFile and Result are cleared or emptied when their keys are absent, but
 * SchetID, Error, ID and the SchetInfo members keep their earlier values.
 */
using IXRARIX.XmlSerializers;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using IXRARIX.Server.AMPQ.Extensions;

namespace IXRARIX.Server
{
    internal class RabbitMessageObject : IMessageObject, IRoutedObject
    {
        public string SchetID;
        public FileZip File;
        public File SignedFile;
        public string Result;
        public string Error;
        public string ID;

        public int Version = 1;

        /// <summary>
        /// Groups the five SCHET_INFO values. Because it is a struct held in a field, not a
        /// property, its members can be assigned in place, as FillFromJsonObject does.
        /// </summary>
        public struct SCHET_INFO
        {
            public String NSCHET;
            public String CODE;
            public int YEAR;
            public String CODE_MO;
            public String PLAT;
            /// <summary>
            /// Returns all five keys, including any that are null, only when NSCHET is non-empty;
            /// otherwise the dictionary is empty.
            /// </summary>
            public Dictionary<string, Object> GetDictionary()
            {
                Dictionary<string, Object> ret = new Dictionary<string, object>();
                if(!String.IsNullOrEmpty(NSCHET))
                {
                    ret.Add("NSCHET", NSCHET);
                    ret.Add("CODE", CODE);
                    ret.Add("YEAR", YEAR);
                    ret.Add("CODE_MO", CODE_MO);
                    ret.Add("PLAT", PLAT);
                }

                return ret;
            }
        }

        public SCHET_INFO SchetInfo = new SCHET_INFO();

        /// <summary>
        /// Each SchetInfo member is written on its own, not gated by NSCHET as in GetDictionary.
        /// YEAR is skipped when it is 0, so a zero year does not come back after a round trip.
        /// </summary>
        public IDictionary<string, object> GetJsonObject()
        {
            var ret = new IXRARIX.XmlSerializers.XmlSerializableDictionary<string, object>();
            ret["Version"] = Version.ToString();
            if(SchetID != null)
                ret["SchetID"] = SchetID;
            if (Result != null)
                ret["Result"] = Result;
            if (File != null)
                ret["File"] = File.GetJsonObject();
            if (SignedFile != null)
                ret["SignedFile"] = SignedFile.GetJsonObject();
            if (ID != null)
                ret["ID"] = ID;
            if (Error != null)
                ret["Error"] = Error;
            if(SchetInfo.NSCHET!=null)
                ret["NSCHET"] = SchetInfo.NSCHET;
            if (SchetInfo.CODE != null)
                ret["CODE"] = SchetInfo.CODE;
            if (SchetInfo.YEAR != 0)
                ret["YEAR"] = SchetInfo.YEAR;
            if (SchetInfo.CODE_MO != null)
                ret["CODE_MO"] = SchetInfo.CODE_MO;
            if (SchetInfo.PLAT != null)
                ret["PLAT"] = SchetInfo.PLAT;
            return ret;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            // Version is expected in the string form that GetJsonObject writes, and it is parsed
            // back to an int.
            if (obj.ContainsKey("Version"))
                Version = int.Parse((string)obj["Version"]);
            if (obj.ContainsKey("SchetID"))
                SchetID = (string)obj["SchetID"];
            // A missing Result becomes an empty string, not null, so a null Result does not
            // survive a round trip.
            if (obj.ContainsKey("Result"))
                Result = (string)obj["Result"];
            else
                Result = string.Empty;
            if (obj.ContainsKey("File"))
            {
                File = new FileZip();
                File.FillFromJsonNode(obj["File"]);
            }
            else if (File != null)
                File = null;
            if (obj.ContainsKey("SignedFile"))
            {
                SignedFile = new File();
                SignedFile.FillFromJsonNode(obj["SignedFile"]);
            }
            else if (SignedFile != null)
                SignedFile = null;
            // Error and ID, like SchetID and the SchetInfo members, keep their previous values
            // when their keys are absent.
            if (obj.ContainsKey("Error"))
                Error = (string)obj["Error"];

            if (obj.ContainsKey("ID"))
                ID = (string)obj["ID"];
            if (obj.ContainsKey("NSCHET"))
                SchetInfo.NSCHET = (string)obj["NSCHET"];
            if (obj.ContainsKey("CODE"))
                SchetInfo.CODE = (string)obj["CODE"];
            if (obj.ContainsKey("YEAR"))
                SchetInfo.YEAR = (int)obj["YEAR"];
            if (obj.ContainsKey("CODE_MO"))
                SchetInfo.CODE_MO = (string)obj["CODE_MO"];
            if (obj.ContainsKey("PLAT"))
                SchetInfo.PLAT = (string)obj["PLAT"];
        }

        /// <summary>
        /// TypeName and the routing properties are not written into the dictionary.
        /// </summary>
        public string TypeName => "RabbitMessageObject";
        public string RoutingKey { get; set; }

        public string AnswerTo { get; set; }

        public string ReplyTo { get; set; }
    }
}
