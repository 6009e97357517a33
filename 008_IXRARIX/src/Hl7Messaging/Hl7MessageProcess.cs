/*
 * Builds and writes out HL7 message packs for a PROCESS_OBJECT_SCHET. CreateHL7Message counts the
 * SCHET_ZAP records that pass a filter. When any match, it builds a FOMS_MESSAGE_PACK through
 * PackageHelper and caches it on the input; otherwise it clears that cache. SendHL7Message runs
 * FOMS_HL7_Process to render the pack as text, writes the text to the output folder, commits the
 * send date and records JSON import results on the session.
 */
using RaldaVia.Expressions;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Script.Serialization;
using GEst.Expression;
using IXRARIX;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Tools;

namespace Hl7Messaging
{
    class Hl7MessageProcess : ProcessCore.ProcessHandlerBase
    {
        public override List<ProcessModel.ProcessDescriptor> GetProcessList()
        {
            List<ProcessModel.ProcessDescriptor> list = base.GetProcessList();
            list.Add(new ProcessModel.ProcessDescriptor("CreateHL7Message", "IES.PROCESS_OBJECT_SCHET"));
            list.Add(new ProcessModel.ProcessDescriptor("SendHL7Message", "IES.PROCESS_OBJECT_SCHET"));
            return list;
        }

        public override void Execute(Process process, ProcessOutput output)
        {
            if (process.getProcessName() == "CreateHL7Message")
            {

                PROCESS_OBJECT_SCHET processSchet = process.getInputObject() as PROCESS_OBJECT_SCHET;
                if (processSchet != null)
                {
                    bool sendAll = (bool)process.getParameters("SendAll");


                    // The filter keeps records of this SCHET where FAM or FAM_P passes its null
                    // comparison; the two conditions carrying the true flag are joined by OR in a
                    // nested group.
                    __nc71d2f65224ae68d3ccae2a8.ConditionGroup searchConditions = new __nc71d2f65224ae68d3ccae2a8.ConditionGroup();
                    searchConditions.addCondition(new FilterModel.FilterCondition(new Path(SCHET_ZAP.sipSchet, SCHET.siaSchetID), new ValueModel.ConstantValue(processSchet.SCHET.GetID())));
                    __nc71d2f65224ae68d3ccae2a8.ConditionGroup fioConditions = new __nc71d2f65224ae68d3ccae2a8.ConditionGroup(ConditionType.OR);
                    fioConditions.addCondition(new FilterModel.FilterCondition(new Path((ExpressionRoot.PathSegment)SCHET_ZAP.siaFAM), new ValueModel.ConstantValue((ValueModel.ConstantValue)null), true));
                    fioConditions.addCondition(new FilterModel.FilterCondition(new Path((ExpressionRoot.PathSegment)SCHET_ZAP.siaFAM_P), new ValueModel.ConstantValue((ValueModel.ConstantValue)null), true));
                    searchConditions.addCondition(fioConditions);
                    // SendAll matters only for IES.TEMP_SCHET and IES.OMS_SCHET: when it is false,
                    // records are further filtered by comparing SMO with null.
                    if (!sendAll && (processSchet.SCHET.GetType().FullName == "IES.TEMP_SCHET" || processSchet.SCHET.GetType().FullName == "IES.OMS_SCHET"))
                        searchConditions.addCondition(new FilterModel.FilterCondition(new Path((ExpressionRoot.PathSegment)SCHET_ZAP.sipSMO), new ValueModel.ConstantValue((ValueModel.ConstantValue)null)));

                    QueryModel.EntityQuery query = new QueryModel.EntityQuery("IES.SCHET_ZAP", searchConditions);
                    query.AcceptableState = Engine.get().State.currentState();
                    query.QueryType = 1;
                    // A zero count skips packet creation entirely.
                    if (ObjectQuery.executeScalar(query.MakeCountQuery()) > 0)
                    {

                        FOMS_MESSAGE_PACK pack = PackageHelper.createPacket(searchConditions, Convert.ToInt32(processSchet.Context.SchetID), false, false) as FOMS_MESSAGE_PACK;
                        // SCHET_TYPE 1 with StatusCode 3, or SCHET_TYPE 2 with ReissueStatusCode
                        // 3, triggers a second createPacket call that takes the first pack as
                        // input; any other combination keeps the first pack.
                        if ((Convert.ToInt32(processSchet.SCHET_TYPE) == 1 && Convert.ToInt32(processSchet.Context.StatusCode) == 3) ||
                            (Convert.ToInt32(processSchet.SCHET_TYPE) == 2 && Convert.ToInt32(processSchet.Context.ReissueStatusCode) == 3))
                        {
                            pack = PackageHelper.createPacket(searchConditions, pack, false) as FOMS_MESSAGE_PACK;
                        }

                        processSchet.FOMS_MESSAGE_PACK_CACHE = ResultModel.CachedEntityValues.Create<FOMS_MESSAGE_PACK>(pack, null);
                        return;
                    }
                    else
                    {
                        // Clearing the cache keeps a pack from an earlier run from surviving when
                        // no record matches.
                        processSchet.FOMS_MESSAGE_PACK_CACHE = null;
                        return;
                    }

                }
            }

            if (process.getProcessName() == "SendHL7Message")
            {

                PROCESS_OBJECT_SCHET pts = process.getInputObject() as PROCESS_OBJECT_SCHET;
                // A null or differently typed input skips this branch and ends without error.
                if (pts != null)
                {
                    RaldaVia.Common.Process fomsProcess = new RaldaVia.Common.Process("FOMS_HL7_Process", pts.FOMS_MESSAGE_PACK);

                    string sendatory = EventProcess.getBatchData(ApplicationSettingsInfo.get().getProcessEventContext(fomsProcess), fomsProcess) as string;
                    string fileName = pts.FOMS_MESSAGE_PACK.FOMS_PACK.siaFileName.ToString().Cut();
                    string readyFile = System.IO.Path.Combine(pts.Context.OutputPath.ToString(), fileName);
                    // The rendered text is written in code page 1251 to OutputPath joined with the
                    // cut file name.
                    System.IO.File.WriteAllText(readyFile, sendatory, Encoding.GetEncoding(1251));

                    // The send date is stored only after the file write succeeds, so a failed
                    // write leaves no send date.
                    pts.FOMS_MESSAGE_PACK.SEND_DATE.Value = DateTime.Today;
                    pts.FOMS_MESSAGE_PACK.Commit();

                    Dictionary<string, object> para = new Dictionary<string, object>();
                    para.Add("Filename", fileName.Cut() + ".uprak1");
                    para.Add("Path", pts.Context.ListeningPath.ToString());

                    para.Add("ListiningType", Convert.ToInt32(pts.Context.MessageType));
                    para.Add("CurrentDate", DateTime.Now.Date);
                    JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
                    // Removes the serializer's default length limit.
                    jsSerializer.MaxJsonLength = Int32.MaxValue;
                    DictionaryHelper.AddToImportResults(pts.Session, jsSerializer.Serialize(para));
                    return;
                }
            }

            // Reached only when CreateHL7Message gets an input that is not a PROCESS_OBJECT_SCHET,
            // because both of its successful paths return earlier.
            if (process.getProcessName() == "CreateHL7Message")
            {
                throw new NotSupportedException("проёб-с");
            }
        }
    }
}
