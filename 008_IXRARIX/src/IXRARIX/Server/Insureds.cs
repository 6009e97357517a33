/*
 * Wraps a list of Insured records as one message object. GetJsonObject nests each record's
 * dictionary under its zero-based list position as a string key ("0", "1", ...).
 */
using System.Collections.Generic;
using IXRARIX.Server.AMPQ.Extensions;

namespace IXRARIX.Server
{
    public class Insureds : IMessageObject
    {
        public List<Insured> InsuredList { get; set; }

        public string TypeName => "Insureds";

        public IDictionary<string, object> GetJsonObject()
        {
            var obj = new IXRARIX.XmlSerializers.XmlSerializableDictionary<string, object>();
            int index = 0;

            foreach (var insured in InsuredList)
                obj.Add((index++).ToString(), insured.GetJsonObject());

            return obj;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            if (this.InsuredList == null)
                this.InsuredList = new List<Insured>();

            // The keys are not used, so list order follows obj's enumeration order. Entries
            // already in InsuredList are kept and each record is appended through the
            // FillFromJsonNode extension.
            foreach (var kvp in obj)
            {
                var insured = new Insured();
                insured.FillFromJsonNode(kvp.Value);
                this.InsuredList.Add(insured);
            }
        }

        public Insureds() : base()
        {
        }
    }
}
