/*
 * Imports a header XML file and a register XML file into one account entity for the
 * SIMPLE_XML_IMPORT process operation. ProcessOutputRegister dispatches on the operation name.
 * Each file is read together with its XSD model, which comes from the process parameters. The
 * header is traversed first to build the root entity, and then each PERS element of the register
 * fills in the already existing record whose IdPac matches its ID_PAC. The filled entity is
 * stamped with type and import time and then registered as the process output.
 */
namespace IXRARIX.Server
{
    using IXRARIX.Entities;
    using IXRARIX.Entities.Converters;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.SDProcessing;

    internal class SimpleXmlImportProcessHandler : ProcessCatalogBase
    {
        /// <summary>
        /// Extends the base descriptor list, so the catalog advertises this operation alongside the
        /// inherited ones.
        /// </summary>
        public override List<ProcessOperation> GetProcessDescriptors()
        {
            var res = base.GetProcessDescriptors();
            res.Add(new ProcessOperation("SIMPLE_XML_IMPORT", null));
            return res;
        }

        private void SimpleXmlImportProcess(Process op, ProcessOutput po)
        {
            string fileH = (string)GetProcessParameterByName(op, "H_FILE");
            string fileL = (string)GetProcessParameterByName(op, "L_FILE");

            var xmlSchetDoc = new XmlDocument();
            xmlSchetDoc.Load(fileH);
            XmlDocumentModelXsdValidator modelSchet = (XmlDocumentModelXsdValidator)GetProcessParameterByName(op, "H_XSD");
            EntityClassInfo schetClass = null;
            Entity rootEntity = null;

            SimpleImportEntityAdapter rootImportEntityAdapter = new SimpleImportEntityAdapter();

            // The root entity and the model's entity class are set only when the header model
            // names an entity class.
            if (modelSchet.FieldCorrespondence != null && modelSchet.FieldCorrespondence.EntityClassName != null)
            {
                schetClass = EntityClassRegistry.Instance.GetEntityClass(modelSchet.FieldCorrespondence.EntityClassName);
                rootEntity = rootImportEntityAdapter.CreateEntity(schetClass.Name, true);
                modelSchet.EntityClass = schetClass;
            }

            ModelElementTraverseProcAlongEntityAndObtainHeaderInfo(modelSchet, rootEntity, xmlSchetDoc.DocumentElement); // реаниматором заполняем таблицу счетов - заголовок.

            // The later steps rely on the header model's class producing a SCHET.
            var schet = (SCHET)rootEntity;

            var xmlReestrDoc = new XmlDocument();
            xmlReestrDoc.Load(fileL);
            XmlDocumentModelXsdValidator modelReestr = (XmlDocumentModelXsdValidator)GetProcessParameterByName(op, "L_XSD");

            XmlNodeList xmlReestrEntries = xmlReestrDoc.DocumentElement.GetElementsByTagName("PERS");
            var modelReestrEntry = modelReestr.Subentities["PERS"];
            // When PERS has no field correspondence, the class falls back to IES.OMS_SCHET_ZAP.
            modelReestrEntry.EntityClass = EntityClassRegistry.Instance.GetEntityClass(modelReestrEntry.FieldCorrespondence == null ? "IES.OMS_SCHET_ZAP" : modelReestrEntry.FieldCorrespondence.EntityClassName);

            // Register records come from the header entity filled above, so the header traversal
            // must run first. PERS elements only update existing records and never add new ones.
            IList<Entity> rootEntryList = schet.RootRegisterRecords;

            foreach (System.Xml.XmlElement idPac in xmlReestrEntries)
            {
                XmlNode idpacNode = idPac.SelectSingleNode("ID_PAC");
                if (idpacNode != null)
                {
                    var soughtValue = idpacNode.InnerText;
                    // Matching compares the text form of IdPac with the ID_PAC text; for example,
                    // ID_PAC "123" matches IdPac 123. With duplicate IdPac values, the first
                    // record wins.
                    var rel = (OMS_SCHET_ZAP)rootEntryList.Where(a => ((OMS_SCHET_ZAP)a).IdPac.ToString() == soughtValue).FirstOrDefault();

                    if (rel != null)
                    {
                        ModelElementTraverseProcAlongEntityAndObtainHeaderInfo(modelReestrEntry, rel, idPac);
                    }

                }
            }

            // The type field stores the root entity's class name.
            EntitySemanticConverter.SetSingleEntityFieldByAttributeValue(rootEntity, SCHET.sichSchetType, rootEntity.EntityClass.Name);

            schet.ImportTime.Value = DateTime.Now;
            // The date is taken from the same timestamp, so a 14:30 import gets that day's
            // midnight as its date.
            schet.ImportDate.Value = schet.ImportTime.Value.Date;

            ProcessRegisteredFileUtility.RegisterProcessedOutput(po, op, rootEntity);
        }

        public override void ProcessOutputRegister(Process op, ProcessOutput po)
        {
            string command = op.Name;
            // Any other operation name falls through and does nothing.
            if (command != null && command == "SIMPLE_XML_IMPORT")
            {
                SimpleXmlImportProcess(op, po);
                return;
            }
        }
    }
}
