/*
 * Marks invoice items or plan cut items as excluded from a plan cut dictionary, and reverses that
 * marking. Prepare switches on the process name. The exclude path loads the target rows, sets
 * their cut reason to the exclusion constant and saves all changes in one group run; for invoice
 * items without a plan cut item it first creates one. The cancel path restores the reason from the
 * item's last history record, or deletes the item, by adding child processes to the incoming
 * process. When matching rows were found, either path then sends the connected user a change
 * notice keyed by the dictionary id.
 */
using GEst.Authentication;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.UI;
using GEst.Description;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Exceptions;

namespace IXRARIX.Server
{
    class ExcludeFromCutHandler : BaseHandler
    {
        /// <summary>
        /// Identifies this handler as a component, built from the "IES" prefix and the class name.
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", nameof(ExcludeFromCutHandler));

        /// <summary>
        /// Adds no references of its own and returns the base list as it is.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            var list = base.GetReferences();

            return list;
        }


        /// <summary>
        /// Needs no setup beyond the base class.
        /// </summary>
        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
        }


        /// <summary>
        /// Adds no notify keys; notices are sent directly from NotifyTrackers instead.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            var list = base.GetNotifyKeys();

            return list;
        }

        /// <summary>
        /// These two names are the ones Prepare handles; any other process name falls to the
        /// default branch and does nothing.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var list = base.GetProcessKeys();
            list.Add(new ProcessKey("ExcludeFromCutGrouped"));
            list.Add(new ProcessKey("CancelExcludeFromCutGrouped"));
            return list;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "ExcludeFromCutGrouped":
                    {
                        // Anything other than a list of Guids ends the process silently, with
                        // nothing saved and no notice sent.
                        if (process.Object is not List<Guid> objIds) return;
                        var entity = (string)process.GetParameterValue("Entity");
                        // The unboxing cast requires the parameter to hold a Guid, or it throws
                        // before any query runs.
                        Guid planCutDictionaryId = (Guid)process.GetParameter("PlanCutDictionaryID");
                        bool needNotify = false;

                        // An entity name that matches neither branch leaves needNotify false, so
                        // the process ends without changes.
                        if (entity == IXRARIX.Entities.SCHET_ITEM_FAKT.EntityName) //удаление позиций счет-фактуры в срезе
                        {
                            var criteria = new Criteria();
                            // Selects the invoice items whose ids are in objIds; unlike the plan
                            // cut branch, there is no filter on dictionary or current cut reason
                            // here.
                            criteria.Add(new Criterion(new Path(IXRARIX.Entities.SCHET_ITEM_FAKT.siaSchetItemFaktID), new ConstOperand(objIds.ToArray()), CriterionOperator.Equal));

                            var query = new Query(IXRARIX.Entities.SCHET_ITEM_FAKT.EntityName, criteria);
                            // Loads each row's linked plan cut item and its cut reason, which the
                            // loop reads and changes.
                            query.ReturnAttributes = new PathsCollection(IXRARIX.Entities.SCHET_ITEM_FAKT.silPlanCutItem);
                            query.ReturnAttributes.Add(new Path(IXRARIX.Entities.SCHET_ITEM_FAKT.silPlanCutItem, IXRARIX.Entities.PLAN_CUT_ITEM.sichCutReason));

                            var qr = query.Run();
                            if (qr != null && qr.Count > 0)
                            {
                                needNotify = true;

                                // The apartment of the first row serves every new instance and
                                // lookup below, so all rows are handled in one apartment.
                                var apartment = qr[0].Apartment;
                                PLAN_CUT_DICTIONARY planCutDictionary = PLAN_CUT_DICTIONARY.GetInstance(planCutDictionaryId, apartment);
                                // Looked up before any save, so a missing default deny reason
                                // throws before anything is written; it is fetched even when every
                                // item already has a plan cut item.
                                F014_DENY_REASON f014DenyReason  = GetDefaultF014DenyReason(apartment);

                                List<Process> processes = new();

                                foreach (SCHET_ITEM_FAKT item in qr)
                                {
                                    // An existing plan cut item only gets the new reason and is
                                    // saved by itself; its rests and deny reason stay as they
                                    // were.
                                    if (item.PlanCutItem is not null)
                                    {
                                        item.PlanCutItem.CutReason.Value = HandlersConstants.PlanCutConstants.CutReason_ExcludeFromCut;
                                        processes.Add(SaveProcess.Create(item.PlanCutItem));
                                    }
                                    else
                                    {
                                        // A new plan cut item starts with zero Rest and CalcRest,
                                        // the given dictionary and the default deny reason.
                                        var pci = PLAN_CUT_ITEM.GetInstance(true, apartment);
                                        pci.CutReason.Value = HandlersConstants.PlanCutConstants.CutReason_ExcludeFromCut;
                                        pci.PlanCutDictionary = planCutDictionary;
                                        pci.F014DenyReason = f014DenyReason;
                                        pci.Rest.Value = 0;
                                        pci.CalcRest.Value = 0;
                                        item.PlanCutItem = pci;
                                        // The invoice item is saved rather than the new plan cut
                                        // item, so the new link is stored with it.
                                        processes.Add(SaveProcess.Create(item));
                                    }
                                }

                                // All collected saves run together after the loop, not one by one.
                                GroupProcess.Run(processes);
                            }
                        }
                        else if (entity == IXRARIX.Entities.PLAN_CUT_ITEM.EntityName) //удаление позиций спецификации в срезе
                        {
                            var criteria = new Criteria();
                            criteria.Add(new Criterion(IXRARIX.Entities.PLAN_CUT_ITEM.siaPlanCutItemID, new ConstOperand(objIds.ToArray()), CriterionOperator.Equal));
                            // Only items of this dictionary that are not yet excluded match, so
                            // repeating the call on excluded items finds no rows and sends no
                            // notice.
                            criteria.Add(new Criterion(new Path(IXRARIX.Entities.PLAN_CUT_ITEM.sipPlanCutDictionary), new ConstOperand(planCutDictionaryId)));
                            criteria.Add(new Criterion(new Path(IXRARIX.Entities.PLAN_CUT_ITEM.sichCutReason), new ChoiceOperand(HandlersConstants.PlanCutConstants.CutReason_ExcludeFromCut, IXRARIX.Entities.PLAN_CUT_ITEM.EntityName, "CutReason"),  notEqual: true));


                            var query = new Query(IXRARIX.Entities.PLAN_CUT_ITEM.EntityName, criteria);
                            query.ReturnAttributes = new PathsCollection(IXRARIX.Entities.PLAN_CUT_ITEM.sichCutReason);

                            var qr = query.Run();
                            if (qr != null && qr.Count > 0)
                            {
                                needNotify = true;
                                List<Process> processes = new();

                                foreach (PLAN_CUT_ITEM item in qr)
                                {
                                    item.CutReason.Value = HandlersConstants.PlanCutConstants.CutReason_ExcludeFromCut;
                                    processes.Add(SaveProcess.Create(item));
                                }

                                GroupProcess.Run(processes);
                            }
                        }

                        // The notice goes out only when the query returned rows, regardless of how
                        // many were changed.
                        if (needNotify)
                            NotifyTrackers(planCutDictionaryId, "ExcludeFromCutGrouped");
                        return;
                    }
                case "CancelExcludeFromCutGrouped":
                    {
                        if (process.Object is not List<Guid> objIds) return;
                        var entity = (string)process.GetParameterValue("Entity");
                        Guid planCutDictionaryId = (Guid)process.GetParameter("PlanCutDictionaryID");
                        QueryResult? qr = null;
                        
                        var criteria = new Criteria();
                        // With any other entity value no id criterion is added, so the query is
                        // limited only by the dictionary and the cut reason.
                        if (entity == IXRARIX.Entities.SCHET_ITEM_FAKT.EntityName)
                        {
                            // For invoice items, the plan cut items are matched through their link
                            // back to the invoice item.
                            criteria.Add(new Criterion(new Path(IXRARIX.Entities.PLAN_CUT_ITEM.sipSchetItemFakt, IXRARIX.Entities.SCHET_ITEM_FAKT.siaSchetItemFaktID), new ConstOperand(objIds.ToArray()), CriterionOperator.Equal));
                        }
                        else if(entity == IXRARIX.Entities.PLAN_CUT_ITEM.EntityName)
                        {
                            criteria.Add(new Criterion(IXRARIX.Entities.PLAN_CUT_ITEM.siaPlanCutItemID, new ConstOperand(objIds.ToArray()), CriterionOperator.Equal));
                        }

                        criteria.Add(new Criterion(new Path(IXRARIX.Entities.PLAN_CUT_ITEM.sipPlanCutDictionary, IXRARIX.Entities.PLAN_CUT_DICTIONARY.siaPlanCutDictionaryID), new ConstOperand(planCutDictionaryId)));
                        // Only items currently marked as excluded are selected for cancelling.
                        criteria.Add(new Criterion(new Path(IXRARIX.Entities.PLAN_CUT_ITEM.sichCutReason), new ChoiceOperand(HandlersConstants.PlanCutConstants.CutReason_ExcludeFromCut, IXRARIX.Entities.PLAN_CUT_ITEM.EntityName, "CutReason")));

                        var query = new Query(IXRARIX.Entities.PLAN_CUT_ITEM.EntityName, criteria);
                        query.ReturnAttributes = new PathsCollection(IXRARIX.Entities.PLAN_CUT_ITEM.sichCutReason);
                        // Also loads the cut reason of the last history record, which decides
                        // whether an item is restored or deleted.
                        query.ReturnAttributes.Add(new Path(new ILexem[] { IXRARIX.Entities.PLAN_CUT_ITEM.sipLastPlanCutItemHistory, IXRARIX.Entities.PLAN_CUT_ITEM_HISTORY.sichCutReason }));

                        qr = query.Run();
                        if (qr.Count > 0)
                        {
                            foreach (PLAN_CUT_ITEM item in qr)
                            {
                                // The null-conditional access yields null when the field is
                                // absent, and the item then takes the delete path.
                                PLAN_CUT_ITEM_HISTORY? lastPlanCutItemHistory = (PLAN_CUT_ITEM_HISTORY?)item.Fields[IXRARIX.Entities.PLAN_CUT_ITEM.sipLastPlanCutItemHistory]?.Value;

                                // For example, a plan cut item created by excluding an invoice
                                // item that had none usually has no earlier reason in history, so
                                // it is deleted. An item whose history holds a reason gets that
                                // reason back.
                                if(lastPlanCutItemHistory is not null && lastPlanCutItemHistory.CutReason.HasValue && !lastPlanCutItemHistory.CutReason.IsNull)
                                {
                                    item.CutReason.Value = lastPlanCutItemHistory.CutReason.Value;
                                    // Children are added to the incoming process rather than run
                                    // here through GroupProcess.
                                    process.Add(SaveProcess.Create(item));
                                }
                                else
                                    process.Add(DeleteProcess.Create(item));
                            }
                            NotifyTrackers(planCutDictionaryId, "CancelExcludeFromCutGrouped");
                        }
                        return;
                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a kernel process that holds one object carrying the dictionary id, filed under
        /// the owner of the id attribute and keyed by the given process name. It then wraps it as a
        /// change notice for the current user.
        /// </summary>
        private static void NotifyTrackers(Guid planCutDictionaryID, string processName)
        {
            var valueAttributeDescription = (IValueAttributeDescription)BaseObject.GetAttributeDescription("IES.PLAN_CUT_DICTIONARY", new Path(PLAN_CUT_DICTIONARY.siaPlanCutDictionaryID));

            var obj = new KernelObject(valueAttributeDescription);
            obj.Add(planCutDictionaryID);

            var objs = new KernelObjects();
            objs.Add(valueAttributeDescription.Owner.Name, obj);

            var kernelProcess = new KernelProcess();
            kernelProcess.Add(processName, objs);

            var process = NotifyObjectsChangedProcess.Create(kernelProcess);

            // Without a ConnectedUser principal on the current thread, the notice is built but not
            // sent.
            if (Thread.CurrentPrincipal is not ConnectedUser user) return;
            user.SendProcess(process);
        }

        /// <summary>
        /// Finds the deny reason with the default OSN and Kod held on PlanCutHandler, loaded in the
        /// given apartment.
        /// </summary>
        private F014_DENY_REASON GetDefaultF014DenyReason(Apartment apartment)
        {
            var criteria = new Criteria();
            criteria.Add(new Criterion(new Path(F014_DENY_REASON.siaOsn), new ConstOperand(PlanCutHandler.DefaultF014DenyReasonOsn)));
            criteria.Add(new Criterion(new Path(F014_DENY_REASON.siaKod), new ConstOperand(PlanCutHandler.DefaultF014DenyReasonKod)));

            var query = new QueryValue("IES.F014_DENY_REASON", criteria);
            // Orders by DATEBEG ascending, then by id, and takes one row, so the earliest matching
            // record wins. With Top = 1, the count check below fails only when no row matches.
            query.Top = 1;
            query.Value = F014_DENY_REASON.siaF014DenyReasonID;
            query.AddLexemToOrderBy(F014_DENY_REASON.siaDATEBEG, ascending: true);
            query.AddLexemToOrderBy(F014_DENY_REASON.siaF014DenyReasonID);

            var queryResult = query.Run();

            if (queryResult.Count != 1)
            {
                throw new ClientInformationException(
                        $"При исключении из среза не найдено значение F014_DENY_REASON которое используется по умолчанию (OSN = {PlanCutHandler.DefaultF014DenyReasonOsn}, Kod = {PlanCutHandler.DefaultF014DenyReasonKod})",
                        "Ошибка выполнения операции");
            }

            // The single returned value is the deny reason id, which is cast to int to load the
            // instance.
            return F014_DENY_REASON.GetInstance((int)queryResult[0][0], apartment);
        }
    }
}
