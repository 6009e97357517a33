/*
 * Loads an account header XML file and a person list XML file named by process parameters, fills a
 * header entity from the first, and updates the header's existing person records from the second.
 * Process starts the import, and ImportFiles drives it, returning the header as the process
 * result. Each entity is filled by FillEntity, which gathers values into a dictionary with
 * ReadElement and only then writes them with ApplyValues. StoreValue adds one mapped value to such
 * a dictionary. The person list never adds records: a PERS element changes only the record whose
 * ID_PAC already matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DataModel;
using EntityFactories;
using EntityMetadata;
using EntityModel;
using IXRARIX.Entities;
using ProcessCore;
using SchemaCore;
using SchemaElements;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    /// <summary>
    /// Imports an account header file and its patient list file described by XSD mappings.
    /// </summary>
    internal partial class SimpleXmlImportProcessHandler : ProcessHandlerBase
    {
        /// <summary>
        /// Records a value only when the node carries a mapping, keyed by its property, and a
        /// second value for the same property replaces the first. The return value is always null.
        /// </summary>
        private string StoreValue(SchemaNode node, object value, Dictionary<EntityProperty, object> values)
        {
            if (node.Mapping != null)
            {
                values[node.Property] = value;
            }
            return null;
        }

        private void FillEntity(SchemaElement schema, Entity entity, XmlElement element)
        {
            Dictionary<EntityProperty, object> values = new Dictionary<EntityProperty, object>();
            ReadElement(schema, element, null, values, entity);
            ApplyValues(entity, values);
        }

        private void ImportFiles(Process process, ProcessOutput output)
        {
            string headerFile = (string)process.GetParameter("H_FILE");
            string personsFile = (string)process.GetParameter("L_FILE");

            XmlDocument headerDocument = new XmlDocument();
            headerDocument.Load(headerFile);
            SchemaElement headerSchema = (SchemaElement)process.GetParameter("H_XSD");

            EntityTypeInfo entityType = null;
            Entity header = null;
            EntityFactory factory = new EntityFactory();
            if (headerSchema.Mapping != null && headerSchema.Mapping.EntityName != null)
            {
                entityType = EntityTypeRegistry.Instance.GetEntityType(headerSchema.Mapping.EntityName);
                header = factory.Create(entityType.Name, true);
                headerSchema.EntityType = entityType;
            }
            FillEntity(headerSchema, header, headerDocument.DocumentElement);
            SCHET account = (SCHET)header;

            XmlDocument personsDocument = new XmlDocument();
            personsDocument.Load(personsFile);
            SchemaElement personsSchema = (SchemaElement)process.GetParameter("L_XSD");
            XmlNodeList persons = personsDocument.DocumentElement.GetElementsByTagName("PERS");
            SchemaElement personSchema = personsSchema.Children["PERS"];
            // Without a mapping on PERS, the record type falls back to IES.OMS_SCHET_ZAP.
            personSchema.EntityType = EntityTypeRegistry.Instance.GetEntityType(personSchema.Mapping == null ? "IES.OMS_SCHET_ZAP" : personSchema.Mapping.EntityName);

            IList<Entity> records = account.ZAP;
            foreach (XmlElement person in persons)
            {
                XmlNode idNode = person.SelectSingleNode("ID_PAC");
                if (idNode != null)
                {
                    string idPac = idNode.InnerText;
                    // Matches on the text form of ID_PAC. When several records share an ID, only
                    // the first is filled, and PERS elements with no ID_PAC or no matching record
                    // are skipped.
                    OMS_SCHET_ZAP record = (OMS_SCHET_ZAP)records.Where(r => Convert.ToString(((OMS_SCHET_ZAP)r).ID_PAC) == idPac).FirstOrDefault();
                    if (record != null)
                    {
                        FillEntity(personSchema, record, person);
                    }
                }
            }

            header.SetValue(SCHET.sichSchetType, header.EntityType.Name);
            account.DATE_CREATE.Value = DateTime.Now;
            // Keeps only the day part of the creation time, so 14:35 on any day becomes midnight
            // of that same day.
            account.DATE_CREATE_DAY.Value = Convert.ToDateTime(account.DATE_CREATE.Value).Date;
            output.SetResult(process, header);
        }

        public override void Process(Process process, ProcessOutput output)
        {
            string name = process.Name;
            // Any other process name leaves the output untouched.
            if (name != null && name == "SIMPLE_XML_IMPORT")
            {
                ImportFiles(process, output);
            }
        }

        private void ApplyValues(Entity entity, Dictionary<EntityProperty, object> values)
        {
            foreach (KeyValuePair<EntityProperty, object> pair in values)
            {
                // Each property is looked up in Fields by its Name, so the entity must have a
                // field of that name.
                entity.Fields[pair.Key.Name].Value = pair.Value;
            }
        }
    }
}
