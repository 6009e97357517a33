/*
 * Exports the export records whose IDs are given as the process object into an indented UTF-8 XML
 * document. The resulting bytes become the output of "ExportExportRecord". The ExportRecordType
 * parameter selects both the entity type and the element names. WriteExportRecord writes one group
 * element and one child element per record, holding the fields shared by all export records. An
 * optional callback appends the fields that belong to one record type only. GetExportRecordsByIDs
 * loads the records with a single query over the ID list.
 */
using GEst;
using GEst.Common;
using GEst.Expression;
using GEst.Server;
using System.IO;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Extensions;
using RaldaVia.Extensions.Lexem;

namespace IXRARIX.Server.Handlers
{
    internal class ExportExportRecordHandler : BaseHandler
    {
        public static RaldaVia.Common.ComponentKey Key = new RaldaVia.Common.ComponentKey("IES", nameof(ExportExportRecordHandler));



        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey("ExportExportRecord", null));
            return keys;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "ExportExportRecord":
                    // If ExportRecordType is missing or empty, no output is set and control goes
                    // straight to base.Prepare.
                    if (process.TryGetParameterValue("ExportRecordType", out string type) && !string.IsNullOrEmpty(type))
                    {
                        // The process object must be an IEnumerable<Guid>; otherwise this cast
                        // throws.
                        var ids = (IEnumerable<Guid>)process.Object;

                        using (MemoryStream ms = new MemoryStream())
                        {
                            // The writer is disposed before ms.ToArray() is called, so everything
                            // written has been flushed into the stream when the bytes are taken.
                            using (var writer = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = System.Text.Encoding.UTF8, Indent = true }))
                            {
                                // An unrecognised type writes no elements, but the output is still
                                // set from the stream.
                                switch (type)
                                {
                                    // For example, "IES.EXPORT_RECORD" produces an
                                    // IES.EXPORT_RECORD_group root element that contains one
                                    // IES.EXPORT_RECORD element per record.
                                    case "IES.EXPORT_RECORD":
                                        WriteExportRecord<Entities.EXPORT_RECORD>(writer, type, ids);
                                        break;

                                    case "IES.EXPORT_RECORD_ANSWER":
                                        // Answer records add their ImportRecordName inside each
                                        // record element.
                                        WriteExportRecord<Entities.EXPORT_RECORD_ANSWER>(writer, type, ids, (XmlWriter writer, Entities.EXPORT_RECORD_ANSWER record) =>
                                        {
                                            writer.WriteElementString("ImportRecordName", record.ImportRecordName.Value);
                                        });
                                        break;

                                    case "IES.EXPORT_RECORD_SERVICE":
                                        WriteExportRecord<Entities.EXPORT_RECORD_SERVICE>(writer, type, ids, (XmlWriter writer, Entities.EXPORT_RECORD_SERVICE record) =>
                                        {
                                            // The Roles element is written only when the record
                                            // has at least one role. Each role contributes its
                                            // Roles.Name as a RoleName element.
                                            if (record.ExportRecordServiceRoless != null && record.ExportRecordServiceRoless.Any())
                                            {
                                                writer.WriteStartElement("Roles");
                                                foreach (var role in record.ExportRecordServiceRoless)
                                                {
                                                    var rolesRecord = (Entities.EXPORT_RECORD_SERVICE_ROLES)role;
                                                    writer.WriteElementString("RoleName", rolesRecord.Roles.Name);

                                                }
                                                writer.WriteEndElement();
                                            }
                                        });
                                        break;
                                    default:
                                        break;

                                }
                            }
                            // ToArray copies the stream contents into the process output.
                            processOutput[process] = ms.ToArray();
                        }
                    }

                    break;
                default:
                    break;
            }

            // base.Prepare runs for every process name, after the output has been set.
            base.Prepare(process, processOutput);
        }

        private static IEnumerable<T> GetExportRecordsByIDs<T>(string dataname, IEnumerable<Guid> ids) where T : Entities.EXPORT_RECORD
        {
            // One query selects the records of the given data name whose ExportRecordID is in the
            // ID list. The returned attributes are limited to the required attributes.
            var query = new Query(dataname, Entities.EXPORT_RECORD.siaExportRecordID.In(new ConstOperand(ids.ToArray())));
            query.ReturnAttributes = BaseObject.GetRequiredAttributes(dataname, new TransferContext());
            var qr = query.Run();
            // This is an iterator, so the query runs only when WriteExportRecord enumerates it.
            // Each result is cast to T, and a result of another type throws.
            foreach (BaseObject bo0 in qr)
            {
                var bo = (T)bo0;
                yield return bo;
            }
        }

        private void WriteExportRecord<T>(XmlWriter writer, string dataname, IEnumerable<Guid> ids, Action<XmlWriter, T> writeRecordAction = null) where T : Entities.EXPORT_RECORD
        {
            // The group element is always opened and then closed after the loop, so when no IDs
            // match the result is an empty group.
            writer.WriteStartElement(dataname + "_group");

            foreach (var record in GetExportRecordsByIDs<T>(dataname, ids))
            {
                writer.WriteStartElement(dataname);
                writer.WriteElementString("ProcessName", record.ProcessName.Value);
                // ProcessDescription is omitted when it is null, and Entities is omitted when no
                // entity is linked. IsSystem is always written as "true" or "false".
                if (!record.ProcessDescription.IsNull)
                {
                    writer.WriteElementString("ProcessDescription", record.ProcessDescription.Value);
                }
                if (record.Entities != null)
                {
                    writer.WriteElementString("Entities", record.Entities.FullName);
                }
                writer.WriteElementString("IsSystem", record.IsSystem.Value ? "true" : "false");
                // The callback runs after the shared fields and before the record element is
                // closed, so its elements nest inside the record.
                writeRecordAction?.Invoke(writer, record);

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
