/*
 * Carries a PROCESS_OBJECT entity, together with the process and item ids from BaseProcessObject,
 * as a dictionary message. GetJsonObject writes the entity as JSON limited to PathsCollection,
 * parses it into a JObject and stores it next to the two ids. FillFromJsonObject rebuilds the
 * entity from that JObject using the IES.PROCESS_OBJECT description, then parses the ids.
 */
using BusinessDiagramModel.Core;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Entities;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using RaldaVia.Expressions;

namespace IXRARIX.Server
{
    public class ProcessObject : BaseProcessObject, IMessageObject
    {
        #region Public properities

        public PROCESS_OBJECT Object { get; set; }

        public PathsCollection PathsCollection { get; set; }

        #endregion

        public override IDictionary<string, object> GetJsonObject()
        {
            var obj = new Dictionary<string, object>();

            if(this.Object != null)
            {
                var objStr = new StringBuilder();
                using (var sr = new StringWriter(objStr))
                    this.Object.WriteAsJson(sr, false, false, this.PathsCollection);

                var objJson = objStr.ToString();
                obj.Add("Object", JObject.Parse(objJson));
            }
            
            obj.Add("ProcessID", this.ProcessID);
            obj.Add("ProcessItemID", this.ProcessItemID);

            return obj;
        }

        public override void FillFromJsonObject(IDictionary<string, object> obj)
        {
            if (obj.TryGetValue("Object", out object elem))
            {
                // The value must be a JObject, as GetJsonObject stores it. It is turned back into
                // text and then UTF-8 bytes because JsonHelper.ParseJson reads from a stream.
                var objJson = ((JObject)elem).ToString();
                using (var mstream = new MemoryStream(Encoding.UTF8.GetBytes(objJson)))
                {
                    var opd = ObjectDescriptionHelper.CurrentSet["IES.PROCESS_OBJECT"];
                    var entry = JsonHelper.ParseJson(mstream, Encoding.UTF8, new BaseObject.ObjectCreator(opd, null, false));

                    this.Object = (PROCESS_OBJECT)entry;
                }
            }

            // Calling ToString before Guid.Parse accepts the value whether it arrives as a Guid, a
            // string or a JSON token; a missing key throws KeyNotFoundException.
            this.ProcessID = Guid.Parse(obj["ProcessID"].ToString());
            this.ProcessItemID = Guid.Parse(obj["ProcessItemID"].ToString());
            // Overwrites the entity's own ProcessItemID with the top-level value, so the
            // envelope's id wins over whatever the serialized object held.
            if (this.Object != null)
                this.Object.ProcessItemID.Value = this.ProcessItemID;
        }

        /// <summary>
        /// The id of the process object it carries; throws when Object is null.
        /// </summary>
        public Guid GetID() => this.Object.ProcessObjectID.Value;

        public override string ToString()
        {
            // The escaped braces produce text such as ProcessObject({guid}); like GetID, this
            // throws when Object is null.
            return $"{nameof(ProcessObject)}({{{this.Object.ProcessObjectID.Value}}})";
        }

        #region Implementation of IMessageObject

        string IMessageObject.TypeName => base.TypeName;

        #endregion 
    }
}
