/*
 * Turns a pair of XML texts, a header and a list, into entity objects for the process named
 * SIMPLE_XML_IMPORT. Prepare checks the process name and hands that one process to PrepareAndRun.
 * PrepareAndRun builds the header entity from H_FILE. It then fills existing records of that
 * header from the PERS elements of L_FILE, matching them by ID_PAC. Each fill goes through
 * ReadRaschet, which collects values keyed by attribute description and then copies them into the
 * entity's fields by name. The header entity, stamped with receipt time and date, becomes the
 * process output.
 */
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;
using GEst.Common;
using GEst.Common.XmlImport;
using GEst.Description;

namespace IXRARIX.Server.Handlers
{
    partial class SimpleXmlImportProcessHandler : BaseHandler
    {
        /// <inheritdoc />
        public override List<ProcessKey> GetProcessKeys()
        {
            // The base list is extended rather than replaced, so keys from the base class stay
            // alongside SIMPLE_XML_IMPORT.
            var innerResult = base.GetProcessKeys();
            innerResult.Add(new ProcessKey("SIMPLE_XML_IMPORT", null));
            return innerResult;
        }

        /// <summary>
        /// Records the value under the node's description only when the node carries appInfo; the
        /// return value is null on every path.
        /// </summary>
        private string setControlProperystyValue(NodeInfo element, object value, Dictionary<IAttributeDescription, object> p)
        {
            if (element.appInfo != null)
            {
                p[element.description] = value;
            }
            return null;
        }

        private void ReadRaschet(ElementInfo ga, BaseObject ins, System.Xml.XmlElement xe)
        {
            Dictionary<IAttributeDescription, object> d = new Dictionary<IAttributeDescription, object>();
            // Values are gathered into d first and written to the entity only afterwards, in
            // SetIsDefault.
            ReadElement(ga, xe, null, d, ins);
            SetIsDefault(ins, d);
        }

        private void PrepareAndRun(Process a, ProcessOutput b)
        {
            string H_FILE = (string)a.GetParameterValue("H_FILE");
            string L_FILE = (string)a.GetParameterValue("L_FILE");

            System.Xml.XmlDocument xh = new System.Xml.XmlDocument();
            xh.LoadXml(H_FILE);

            var hXsd = (ElementInfo)a.GetParameterValue("H_XSD");
            IObjectDescription hEntityClass = null;
            BaseObject hEntity = null;
            var factory = new Apartment();
            // The entity class comes from the appInfo attribute of the header XSD root; it is also
            // stored on hXsd so the following read can use it.
            if (hXsd.appInfo != null && hXsd.appInfo.Attribute != null)
            {
                hEntityClass = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(hXsd.appInfo.Attribute);
                hEntity = factory.GetInstance(hEntityClass.Index, true);
                hXsd.objectDescription = hEntityClass;
            }

            ReadRaschet(hXsd, hEntity, xh.DocumentElement);
            var h = (SCHET)hEntity;
            System.Xml.XmlDocument xl = new System.Xml.XmlDocument();
            xl.LoadXml(L_FILE);
            var lXsd = (ElementInfo)a.GetParameterValue("L_XSD");
            var lPers = xl.DocumentElement.GetElementsByTagName("PERS");
            var persXsd = lXsd.Childs["PERS"];
            // A PERS element with no mapped entity falls back to the class
            // "IES.OMS_SCHET_ZAP".
            persXsd.objectDescription = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(persXsd.appInfo == null ? "IES.OMS_SCHET_ZAP" : persXsd.appInfo.Attribute);
            // Only records already in SchetZaps are filled; a PERS with no ID_PAC element or no
            // matching record is skipped and none is added.
            IList<BaseObject> zaps = h.SchetZaps;
            foreach (System.Xml.XmlElement le in lPers)
            {
                System.Xml.XmlNode ID_PAC = le["ID_PAC"];
                if (ID_PAC != null)
                {
                    var idPac = ID_PAC.InnerText;
                    // Matching compares N_ZAP as text with the exact ID_PAC text, so an N_ZAP of 5
                    // matches "5" but not "05"; on duplicates the first record wins.
                    var z = (OMS_SCHET_ZAP)zaps.Where(zapx => Convert.ToString(((OMS_SCHET_ZAP)zapx).N_ZAP.Value) == idPac).FirstOrDefault();
                    if (z != null)
                    {
                        ReadRaschet(persXsd, z, le);
                    }
                }
            }

            // DateTime.Now gives the server's local time.
            h.ReceivedTime.Value = DateTime.Now;
            // ReceivedDate takes the receipt time with the time cut off, e.g. 14:30 on a day
            // becomes midnight of that day.
            h.ReceivedDate.Value = h.ReceivedTime.Value.Date;
            b[a] = hEntity;
        }

        /// <inheritdoc />
        public override void Prepare(Process resp, ProcessOutput finalOutput)
        {
            var type = resp.Name;
            if (type != null)
            {
                // The comparison is ordinal and case-sensitive; a null name or any other name
                // leaves the output untouched.
                if (string.Equals(type, "SIMPLE_XML_IMPORT"))
                {
                    PrepareAndRun(resp, finalOutput);
                    return;
                }
                else
                {
                    return;
                }
            }
            return;
        }

        private void SetIsDefault(BaseObject item, Dictionary<IAttributeDescription, object> p)
        {
            foreach (var kvp in p)
            {
                // The dictionary holds each description once, so each field is written once per
                // read.
                item.Fields[kvp.Key.Name].Value = kvp.Value;
            }
        }
    }
}
