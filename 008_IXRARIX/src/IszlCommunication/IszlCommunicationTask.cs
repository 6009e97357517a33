/*
 * Picks SCHET records not yet unloaded (flag false or null) with a condition on reestr close info,
 * and optionally narrows them by an expression kept in the company settings. For each OMS invoice
 * that is not an MTR invoice, it builds a zip pack, writes it to the company outbox folder and
 * marks the invoice unloaded. ExecuteProcess acts only when the handler name matches the one
 * descriptor that GetProcesses returns. The number of invoices written is set on the output at the
 * end.
 */
using System;
using System.Collections.Generic;
using IXRARIX.Entities;
using GEst.Expression;
using RaldaVia.Common;

namespace IszlCommunication
{
    class IszlCommunicationTask : ProcessCore.ProcessHandlerBase
    {
        private static readonly HandlerKey handlerKey = new HandlerKey("IES", "IszlCommunicationHandler");

        public override List<ProcessModel.ProcessDescriptor> GetProcesses()
        {
            return new List<ProcessModel.ProcessDescriptor>() { new ProcessModel.ProcessDescriptor("IszlCommunicationProcess") };
        }

        public override void ExecuteProcess(Process process, ProcessOutput output)
        {
            if (process.GetHandlerName().Eq("IszlCommunicationProcess"))
            {
                // The first company settings entry supplies the outbox folder and the optional
                // filter, so at least one entry must exist.
                var company = CompanySettingsHolder.CurrentHolder.GetAll()[0];
                var sqSchet = new QueryModel.EntityQuery() { Distinct = true };
                sqSchet.SetMainEntity("IES.SCHET");
                var eac = new ConditionGroup();
                // False and null both count as not unloaded, so records whose flag was never set
                // are picked up too.
                var eacUnload = new ConditionGroup(ConditionType.Or);
                eacUnload.Add(new FilterModel.FilterCondition(IXRARIX.Entities.SCHET.siaUnloadToIszl, new ValueModel.ConstantValue(false)));
                eacUnload.Add(new FilterModel.FilterCondition(IXRARIX.Entities.SCHET.siaUnloadToIszl, new ValueModel.ConstantValue((ValueModel.ConstantValue)null)));
                eac.Add(eacUnload);
                eac.Add(new FilterModel.FilterCondition(IXRARIX.Entities.SCHET.silReestrCloseInfo, new ValueModel.ConstantValue((ValueModel.ConstantValue)null), true));
                if (!company.dcrIszlSmoCode.IsNull())
                {
                    // The stored text is parsed as an expression and added to the outer group;
                    // when the setting is null no extra filter is applied.
                    Lexem smoCondition = ExpressionParser.Parse(company.dcrIszlSmoCode.ToString());
                    eac.Add(smoCondition);
                }
                sqSchet.Condition = eac;

                QueryResult schets = sqSchet.SyncPerform();
                int nSchets = 0;
                if (schets.Count > 0)
                {
                    foreach (SCHET sc in schets)
                    {
                        // An MTR_SCHET is skipped even if it is also an OMS_SCHET.
                        if (!(sc is MTR_SCHET) && sc is OMS_SCHET)
                        {
                            string queryName = StoredProcedures.SpReplaceDictionary.Current.Replace("sp_GetSchetOmsXml");
                            var packZip = FileTools.GetSchetPack(sc, queryName, "", true);
                            var zipToHash = new ZipModel.ZipArchive();
                            FileTools.AddArchivFilesFromHash(zipToHash, packZip);
                            // The zip takes the first pack file's name with a .zip extension, e.g.
                            // "a.xml" becomes "a.zip".
                            zipToHash.FileName = XFile.ChangeExtension(XPath.GetFileName(packZip[0].FileName), ".zip");

                            output.SetFieldValue("FileName", zipToHash.FileName);
                            output.SetFieldValue(process, zipToHash.GetAsByteArray());
                            // burn it
                            XDirectory.SaveBytes(XPath.Combine(company.dcrIszlOutbox.ToString(), zipToHash.FileName), zipToHash.GetAsByteArray());
                            // The flag is set and saved only after the file is written, so a
                            // failing write leaves the invoice for the next run.
                            sc.SetiaUnloadToIszl(true);
                            sc.Save();
                            nSchets++;
                        }
                    }
                }
                output.SetFieldValue(process, nSchets);
            }
        }


    }
}
