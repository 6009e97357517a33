using ProcessCore;
using ProcessModel;
using Evaluation;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Handles "SIMPLE_XML_IMPORT": builds an invoice entity from a header XML file and a
    /// personal-data XML file.
    /// </summary>
    class SimpleXmlImportProcessHandler : BaseHandler
    {
        /// <inheritdoc />
        public override List<ProcessKey> GetProcessKeys()
        {
            var innerResult = base.GetProcessKeys();
            innerResult.Add(new ProcessKey("SIMPLE_XML_IMPORT", null));
            return innerResult;
        }

        /// <summary>
        /// Only elements mapped to an entity store their value in p; the return value is always
        /// null.
        /// </summary>
        private string setControlProperystyValue(SchemaElement element, object value, Dictionary<FieldKey, object> p)
        {
            if (element.Entity != null)
            {
                p[element.Key] = value;
            }
            return null;
        }

        /// <summary>
        /// Values are collected first and written to the entity only after the whole element has
        /// been read.
        /// </summary>
        private void ReadRaschet(SchemaDefinition ga, EntityItem ins, System.Xml.XmlElement xe)
        {
            Dictionary<FieldKey, object> d = new Dictionary<FieldKey, object>();
            ReadElement(ga, xe, null, d, ins);
            SetIsDefault(ins, d);
        }

        private void PrepareAndRun(Process a, ProcessOutput b)
        {
            string H_FILE = (string)a.GetParameterValue("H_FILE");
            string L_FILE = (string)a.GetParameterValue("L_FILE");

            System.Xml.XmlDocument xh = new System.Xml.XmlDocument();
            xh.LoadXml(H_FILE);

            var hXsd = (SchemaDefinition)a.GetParameterValue("H_XSD");
            ImportContext hEntityClass = null;
            EntityItem hEntity = null;
            var factory = new EntityFactory();
            // Without an entity class on the header schema hEntity stays null and the cast to
            // SCHET below has nothing to fill.
            if (hXsd.Entity != null && hXsd.Entity.ClassName != null)
            {
                hEntityClass = EntityModel.Current.ResolveClass(hXsd.Entity.ClassName);
                hEntity = factory.Create(hEntityClass.Id, true);
                hXsd.EntityClass = hEntityClass;
            }

            ReadRaschet(hXsd, hEntity, xh.DocumentElement);
            var h = (SCHET)hEntity;
            System.Xml.XmlDocument xl = new System.Xml.XmlDocument();
            xl.LoadXml(L_FILE);
            var lXsd = (SchemaDefinition)a.GetParameterValue("L_XSD");
            var lPers = xl.DocumentElement.GetElementsByTagName("PERS");
            var persXsd = lXsd.Children["PERS"];
            // A PERS element with no mapped entity falls back to the class
            // "IES.OMS_SCHET_ZAP".
            persXsd.EntityClass = EntityModel.Current.ResolveClass(persXsd.Entity == null ? "IES.OMS_SCHET_ZAP" : persXsd.Entity.ClassName);
            IList<EntityItem> zaps = h.LIST_SCHET_ZAP;
            foreach (System.Xml.XmlElement le in lPers)
            {
                System.Xml.XmlNode ID_PAC = le["ID_PAC"];
                if (ID_PAC != null)
                {
                    var idPac = ID_PAC.InnerText;
                    // PERS elements are matched to records already read from the header by ID_PAC
                    // equal to N_ZAP as text; the first match wins.
                    var z = (OMS_SCHET_ZAP)zaps.Where(zapx => Convert.ToString(((OMS_SCHET_ZAP)zapx).N_ZAP) == idPac).FirstOrDefault();
                    // A PERS with no matching record, or without ID_PAC, is skipped silently.
                    if (z != null)
                    {
                        ReadRaschet(persXsd, z, le);
                    }
                }
            }

            hEntity.SetValue(SCHET.sichSchetType, hEntity.EntityClass.Id);

            h.D_REGISTR.Value = DateTime.Now;
            // SEND_TIME takes the registration date with the time cut off, e.g. 14:30 on a day
            // becomes midnight of that day.
            h.SEND_TIME.Value = h.D_REGISTR.Value.Date;
            b.setIndexedFields(a, hEntity);
        }

        /// <inheritdoc />
        public override void Prepare(Process resp, ProcessOutput finalOutput)
        {
            var type = resp.Name;
            if (type != null)
            {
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

        /// <summary>
        /// Copies collected values onto the item by field id, overwriting existing values.
        /// </summary>
        private void SetIsDefault(EntityItem item, Dictionary<FieldKey, object> p)
        {
            foreach (var kvp in p)
            {
                item.Fields[kvp.Key.FieldId].Value = kvp.Value;
            }
        }
    }
}
