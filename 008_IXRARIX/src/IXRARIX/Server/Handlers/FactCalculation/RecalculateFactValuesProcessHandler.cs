/*
 * Keeps fact-link values on SCHET_ITEM_FAKT records consistent with plan sections of
 * ClassificationType 1, and reacts to OPLATA changes on SCHET_SLUCH. When a KERNEL_UPDATE or
 * trigger process edits OPLATA to a non-null value, AfterExec queues a
 * RecalculateFactValuesProcess whose List<Guid> collects the case IDs. BeforeCommit then runs
 * dialect-specific SQL on the open transaction. PostExecute of that recalculation reloads the
 * facts, reapplies classifier values and runs KERNEL_UPDATE processes. For SchetRecalc, BeginExec
 * snapshots OPLATA per case, and AfterCommit reruns the same query and starts a trigger process
 * for each case whose value changed. The Notify branches that start this work require the
 * PlanSectionHolder to be executed and non-empty.
 */
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.LogFile;
using GEst.Parsing;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server.Processing;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Processes;
using IXRARIX.Processes.PlanFact;
using IXRARIX.Server.Handlers.PlanCut;
using IXRARIX.Server.Holders.PlanFactCalculation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Extensions.Lexem;
using RaldaVia.Server;

namespace IXRARIX.Server.Handlers.FactCalculation
{
    class RecalculateFactValuesProcessHandler : BaseHandler
    {
        #region Init
        /// <summary>
        /// Hides the base Key with this handler's own key.
        /// </summary>
        public static new ComponentKey Key = new ComponentKey("IES", nameof(RecalculateFactValuesProcessHandler));
        /// <summary>
        /// Registered below both as a handled process and as a notify key, so this handler also
        /// receives notifications for the trigger processes it creates.
        /// </summary>
        private const string RecalcFactValueTriggerProcessName = "RecalcFactValueTriggerProcess";
        /// <summary>
        /// These two data-slot names pass the query and the OPLATA snapshot from BeginExec to
        /// AfterCommit on the same SchetRecalc process.
        /// </summary>
        private const string OplataQueryDataName = "OPLATA_QUERY";
        private const string OplataBeforeDataName = "OPLATA_BEFORE";

        private ComponentInfo _planSectionHolder;
        #endregion

        #region Overrides
        public override IList<ComponentKey> GetReferences()
        {
            var references = base.GetReferences();
            // Declaring the holder as a reference lets Initialize resolve it through the provider.
            references.Add(PlanSectionHolder.Key);

            return references;
        }
        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _planSectionHolder = info.Provider.GetComponentInfo(PlanSectionHolder.Key);
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey("RecalculateFactValuesProcess"));
            keys.Add(new ProcessKey(RecalcFactValueTriggerProcessName, "IES.SCHET_SLUCH"));

            return keys;
        }
        public override List<ProcessKey> GetNotifyKeys()
        {
            var keys = base.GetNotifyKeys();
            keys.Add(new ProcessKey("SchetRecalc"));
            keys.Add(new ProcessKey("KERNEL_UPDATE", "IES.SCHET_SLUCH"));
            keys.Add(new ProcessKey(RecalcFactValueTriggerProcessName, "IES.SCHET_SLUCH"));

            return keys;
        }

        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                // The trigger process is marked as needing a transaction and skips base.Prepare;
                // its BeforeCommit branch below runs SQL on the current transaction.
                case RecalcFactValueTriggerProcessName:
                    {
                        process.NeedTransaction = true;
                        break;
                    }
                default:
                    base.Prepare(process, processOutput);
                    break;
            }
        }

        public override void PostExecute(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "RecalculateFactValuesProcess":
                    {
                        // The list is filled by the AfterExec branch of Notify. A non-list object
                        // returns early and so also skips base.PostExecute.
                        var schetSluchIDs = process.Object as List<Guid>;

                        if (schetSluchIDs is null)
                        {
                            return;
                        }

                        var sectionFactLinkRequestValues = new LexemList();
                        // Each Mapper pairs an entity name with its section-alias path. Index is
                        // the list count before the add, so mappers get 0, 1, 2… matching their
                        // positions.
                        var fakeItems = new List<Mapper>();

                        var planSections = _planSectionHolder.Get<PlanSectionHolder>().GetPlanSections();
                        foreach (var planSection in planSections)
                        {
                            // Only sections with ClassificationType 1 take part; the others add no
                            // mapper and no request paths.
                            if (planSection.ClassificationType.Value == 1)
                            {
                                var current = BaseObject.GetObjectDescription(planSection.Entities.EntityID.Value);
                                var linkAttributeKey = ResolveClassificationSettingLink.Run(current.Name);

                                var linkAttrLexem = new StepString(linkAttributeKey.LinkName);

                                fakeItems.Add(new Mapper(current.Name, new Path(new StepString(planSection.SectionAlias.Value))) { Index = fakeItems.Count });
                                // Each request path for the entity's primary key and link
                                // attribute is prefixed with the section alias, matching the
                                // mapper path added above.
                                foreach (var path in (LexemList)Classifier.GetRequestValues(new StepString(current.PrimaryKey.Name), linkAttrLexem))
                                {
                                    var step = new Path(new StepString(planSection.SectionAlias.Value), path);
                                    sectionFactLinkRequestValues.Add(step);
                                }
                            }
                        }

                        PathsCollection requestValues = new PathsCollection();
                        var factSectionLinks = new Dictionary<KernelId, Classifier>();

                        // Reads the prefixed link values of every SCHET_ITEM_FAKT whose
                        // siaObjectID is among the collected case IDs, under snapshot isolation.
                        var factLinksQuery = new QueryValue("IES.SCHET_ITEM_FAKT", SCHET_ITEM_FAKT.siaObjectID.In(new ConstOperand(schetSluchIDs.ToArray())))
                        {
                            IsolationLevel = IsolationLevel.Snapshot,
                            Value = sectionFactLinkRequestValues,
                        };

                        using (var runner = new QueryValueIterator(factLinksQuery))
                        {
                            // The counter grows once per classifier built, across all rows and
                            // mappers; for example, 2 rows and 3 mappers give positions 0 through
                            // 5.
                            var i = 0;
                            foreach (var values in runner.Iterate(static row => row))
                            {
                                foreach (var mapper in fakeItems)
                                {
                                    var classifier = new Classifier(values, null, isParameter: true, isRequired: false, i++, mapper.Index);
                                    // Classifiers are de-duplicated by ObjectKey. The first one
                                    // built for a key is kept, and its required and late-value
                                    // attributes are requested only once.
                                    if (!factSectionLinks.TryGetValue(classifier.ObjectKey, out var _))
                                    {
                                        factSectionLinks.Add(classifier.ObjectKey, classifier);
                                        requestValues.Add(classifier.RequiredAttributes);
                                        requestValues.GetCollection(SCHET_SLUCH.sicSchetItemFakts).Add(classifier.LateValueAttributes);
                                    }
                                }
                            }
                        }

                        // The object ID, the late-value flag and every mapper path are always
                        // requested, so the loop below can read the linked object for each mapper.
                        var schetItemFaktsSteps = requestValues.GetCollection(SCHET_SLUCH.sicSchetItemFakts);
                        schetItemFaktsSteps.Add(SCHET_ITEM_FAKT.siaObjectID);
                        schetItemFaktsSteps.Add(SCHET_ITEM_FAKT.siaLateValueCalculation);
                        foreach (var @step in fakeItems.Select(static m => m.MapPath))
                        {
                            schetItemFaktsSteps.Add(@step);
                        }

                        // Loads the same cases with the assembled attribute paths, under snapshot
                        // isolation.
                        var schetSluchRequest = new Query("IES.SCHET_SLUCH", SCHET_SLUCH.siaSchetSluchID.In(new ConstOperand(schetSluchIDs.ToArray())))
                        {
                            IsolationLevel = IsolationLevel.Snapshot,
                            ReturnAttributes = requestValues
                        };

                        var tasks = new List<Process>();
                        foreach (SCHET_ITEM_FAKT schetItem in schetSluchRequest.Run().OfType<SCHET_SLUCH>().SelectMany(s => s.SchetItemFakts))
                        {
                            var upd = false;
                            foreach (var mapper in fakeItems)
                            {
                                // An item is updated for a mapper only when three things hold: the
                                // mapper path resolves to an object, that object's KernelId has a
                                // classifier, and the item implements ISchetItemFact.
                                if (schetItem.GetAttribute(mapper.MapPath) is BaseObject current
                                    && factSectionLinks.TryGetValue(current.KernelId, out var classifier)
                                    && schetItem is ISchetItemFact slfact)
                                {
                                    upd = true;
                                    // SetValue runs before LateSetValue for every matching mapper,
                                    // so late values are computed after the direct value is in
                                    // place.
                                    classifier.SetValue(schetItem, slfact.GetFactReference(schetItem.ObjectID.Value));
                                    classifier.LateSetValue(schetItem);
                                }
                            }

                            if (upd)
                            {
                                // Only items changed by at least one mapper get a KERNEL_UPDATE;
                                // the queued updates run together as one group below.
                                tasks.Add(KernelUpdateProcess.Create(schetItem));
                            }
                        }

                        if (tasks.Count > 0)
                        {
                            GroupProcess.Run(tasks);
                        }
                    }

                    break;
            }

            base.PostExecute(process, processOutput);
        }

        public override void Notify(NotifyStage stage, RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.BeginExec when process.Name is "SchetRecalc":
                    {
                        var info = _planSectionHolder.Get<PlanSectionHolder>();
                        // The snapshot is taken only when the holder is executed and non-empty,
                        // and the process object is a Guid account ID.
                        if (info.CI.State == ExecutionState.Executed && info.Count > 0 && process.Object is Guid schetID)
                        {
                            var esCrit = new Criteria();
                            // Selects every case whose SchetZap belongs to the given Schet.
                            esCrit.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet).Equality(new ConstOperand(schetID)));
                            var qvalue = new QueryValue("IES.SCHET_SLUCH", esCrit)
                            {
                                IsolationLevel = IsolationLevel.Snapshot,
                                Value = new LexemList(SCHET_SLUCH.siaSchetSluchID, BaseObject.SSObjectTypeID, SCHET_SLUCH.sichOPLATA)
                            };
                            var before = new Dictionary<KernelId, int>();
                            foreach (var row in (List<object[]>)qvalue.Run())
                            {
                                // The KernelId is built from the type description and the ID, the
                                // same way AfterCommit builds it, so keys from both reads match.
                                var id = new KernelId(BaseObject.GetObjectDescription((int)row[1]), (Guid)row[0]);
                                // A null OPLATA is stored as 0. Dictionary.Add throws if the same
                                // KernelId occurs twice.
                                before.Add(id, (row[2] as int?).GetValueOrDefault());
                            }

                            // The query object itself is kept, so AfterCommit reruns exactly the
                            // same selection.
                            process.SetDataValue(OplataQueryDataName, qvalue);
                            process.SetDataValue(OplataBeforeDataName, before);
                        }

                        break;
                    }
                case NotifyStage.AfterExec when process.Name is "KERNEL_UPDATE" or RecalcFactValueTriggerProcessName:
                    {
                        var info = _planSectionHolder.Get<PlanSectionHolder>();
                        if (info.CI.State == ExecutionState.Executed && info.Count > 0)
                        {
                            // Reacts only when OPLATA was edited in this update and is not null.
                            if (process.Object is SCHET_SLUCH schetSluch && schetSluch.OPLATA.WasEdited && !schetSluch.OPLATA.IsNull)
                            {
                                var headProcess = process.GetHeadProcess();
                                // Unless the head process disables moving, the recalculation is
                                // attached to its transaction process instead.
                                if (!headProcess.DisableMoving)
                                {
                                    headProcess = headProcess.GetTransactionProcess(forNewSubprocess: true);
                                }

                                // Whatever process Add returns, a List<Guid> object on it receives
                                // this case's ID; PostExecute later reads that list.
                                var addProcess = headProcess.Add(RecalculateFactValuesProcess.Create(new List<Guid>()), needAtCurrentProcess: true, insert: true);
                                if (addProcess.Object is List<System.Guid> lst)
                                {
                                    lst.Add(schetSluch.SchetSluchID.Value);
                                }
                            }
                        }

                        break;
                    }
                case NotifyStage.BeforeCommit when process.Name is "KERNEL_UPDATE" or RecalcFactValueTriggerProcessName:
                    {
                        var info = _planSectionHolder.Get<PlanSectionHolder>();
                        if (info.CI.State == ExecutionState.Executed && info.Count > 0)
                        {
                            if (process.Object is SCHET_SLUCH schetSluch && schetSluch.OPLATA.WasEdited && !schetSluch.OPLATA.IsNull)
                            {
                                // isMek is true only when OPLATA equals 2.
                                var isMek = schetSluch.OPLATA.Value == 2;

                                var schetItemFaktSluch = BaseObject.GetObjectDescription("IES.SCHET_ITEM_FAKT_SLUCH");
                                var isMekAttribute = schetItemFaktSluch.Attributes["IsMek"];
                                var schetSluchAttribute = schetItemFaktSluch.Attributes["SchetSluch"];

                                // Sets IsMek to 1 or 0 on every SCHET_ITEM_FAKT_SLUCH row of this
                                // case. Table and column names come from the mapping info. The
                                // trailing empty line ends the text with a line break, separating
                                // it from the next statement when they are concatenated.
                                var upsdateIsMekIn = $"""
                                    update {schetItemFaktSluch.MappingInfo.DefaultTable.Name} 
                                    set {isMekAttribute.MappingInfo.WrappedName} = '{(isMek ? 1 : 0)}'
                                    where {schetSluchAttribute.MappingInfo.WrappedName} = '{schetSluch.SchetSluchID.Value}';

                                    """;

                                var planCutItem = BaseObject.GetObjectDescription("IES.PLAN_CUT_ITEM");
                                var schetItemFaktAttribute = planCutItem.Attributes["SchetItemFakt"];
                                // Stays null when isMek is true; C# concatenation treats null as
                                // empty, so only the other two statements are sent.
                                string deletePCIOut = null;
                                if (!isMek)
                                {
                                    // Deletes PLAN_CUT_ITEM rows linked to this case's fact rows:
                                    // a delete-join on MSSQL2000, delete-using on POSTGRE. Any
                                    // other dialect throws NotImplementedException out of this
                                    // notification.
                                    var dia = Parser.CurrentDialect;
                                    switch (dia)
                                    {
                                        case "MSSQL2000":
                                            {
                                                deletePCIOut = $"""
                                                delete pci
                                                from {schetItemFaktSluch.MappingInfo.DefaultTable.Name} sif
                                                    join {planCutItem.MappingInfo.DefaultTable.Name} pci on pci.{schetItemFaktAttribute.MappingInfo.WrappedName} = sif.{schetItemFaktSluch.PrimaryKey.MappingInfo.WrappedName}
                                                where sif.{schetSluchAttribute.MappingInfo.WrappedName} = '{schetSluch.SchetSluchID.Value}';

                                                """;
                                                break;
                                            }
                                        case "POSTGRE":
                                            {
                                                deletePCIOut = $"""
                                                delete from {planCutItem.MappingInfo.DefaultTable.Name} pci
                                                using {schetItemFaktSluch.MappingInfo.DefaultTable.Name} sif
                                                where pci.{schetItemFaktAttribute.MappingInfo.WrappedName} = sif.{schetItemFaktSluch.PrimaryKey.MappingInfo.WrappedName}
                                                        and
                                                    sif.{schetSluchAttribute.MappingInfo.WrappedName} = '{schetSluch.SchetSluchID.Value}';

                                                """;
                                                break;
                                            }
                                        default:
                                            throw new NotImplementedException();
                                    }
                                }

                                var itemFact = BaseObject.GetObjectDescription("IES.ITEM_FACT");
                                var needValuesUpdateAttribute = itemFact.Attributes["NeedValuesUpdate"];
                                var itemFactAttribute = schetItemFaktSluch.Attributes["ItemFact"];

                                // Flags NeedValuesUpdate on every ITEM_FACT referenced by this
                                // case's fact rows. MSSQL2000 writes 1 and POSTGRE writes true,
                                // and any other dialect throws.
                                string needValuesUpdateOut;
                                var dia2 = Parser.CurrentDialect;
                                switch (dia2)
                                {
                                    case "MSSQL2000":
                                        {
                                            needValuesUpdateOut = $"""
                                            update f
                                            set {needValuesUpdateAttribute.MappingInfo.WrappedName} = 1
                                            from {schetItemFaktSluch.MappingInfo.DefaultTable.Name} sif
                                            	join {itemFact.MappingInfo.DefaultTable.Name} f on f.{itemFact.PrimaryKey.MappingInfo.WrappedName} = sif.{itemFactAttribute.MappingInfo.WrappedName}
                                            where sif.{schetSluchAttribute.MappingInfo.WrappedName} = '{schetSluch.SchetSluchID.Value}';

                                            """;
                                            break;
                                        }
                                    case "POSTGRE":
                                        {
                                            needValuesUpdateOut = $"""
                                            update {itemFact.MappingInfo.DefaultTable.Name} f
                                            set {needValuesUpdateAttribute.MappingInfo.WrappedName} = true
                                            from {schetItemFaktSluch.MappingInfo.DefaultTable.Name} sif
                                            where f.{itemFact.PrimaryKey.MappingInfo.WrappedName} = sif.{itemFactAttribute.MappingInfo.WrappedName}
                                                    and
                                                sif.{schetSluchAttribute.MappingInfo.WrappedName} = '{schetSluch.SchetSluchID.Value}';

                                            """;
                                            break;
                                        }
                                    default:
                                        throw new NotImplementedException();
                                }

                                // The command joins the server's current transaction, so these
                                // statements commit or roll back with the triggering update.
                                var txn = ServerProcessor.GetTransaction(out var ct);
                                using (var cmd = Parser.Current.GetCommand())
                                {
                                    cmd.Connection = txn.Connection;
                                    cmd.Transaction = txn;
                                    // Statement order is the IsMek update, then the optional
                                    // delete, then the flag update.
                                    cmd.CommandText = upsdateIsMekIn + deletePCIOut + needValuesUpdateOut;
                                    cmd.CommandType = CommandType.Text;
                                    cmd.CommandTimeout = GEst.Server.Configuration.CommandTimeout;

                                    cmd.ExecuteAndLog(SqlCommandType.Update, ct);
                                }
                            }
                        }

                        break;
                    }
                case NotifyStage.AfterCommit:
                    {
                        // Acts only on processes that carry both data values; in this handler only
                        // the SchetRecalc BeginExec branch stores them.
                        if (process.GetDataValue(OplataQueryDataName) is QueryValue qvalue && process.GetDataValue(OplataBeforeDataName) is Dictionary<KernelId, int> before)
                        {
                            var tasks = new List<Process>();

                            foreach (var row in (List<object[]>)qvalue.Run())
                            {
                                var id = new KernelId(BaseObject.GetObjectDescription((int)row[1]), (Guid)row[0]);
                                // Cases missing from the snapshot are ignored.
                                if (before.TryGetValue(id, out var oplataBefore))
                                {
                                    // Null counts as 0 on both sides; for example, a snapshot of 0
                                    // and a current value of 2 differ, so a trigger process is
                                    // created.
                                    if ((row[2] as int?).GetValueOrDefault() != oplataBefore)
                                    {
                                        var schetSluch = (SCHET_SLUCH)BaseObject.GetInstance(id.Entity, id.ObjectId);
                                        // The fresh OPLATA value is set on the instance that the
                                        // trigger process carries, so that process works with the
                                        // value read after commit.
                                        schetSluch.SetAttribute(SCHET_SLUCH.sichOPLATA, row[2]);
                                        tasks.Add(new Process(RecalcFactValueTriggerProcessName, schetSluch));
                                    }
                                }
                            }

                            if (tasks.Count > 0)
                            {
                                GroupProcess.Run(tasks);
                            }
                        }

                        break;
                    }
            }

            // The base handler is notified at every stage, including stages this switch ignores.
            base.Notify(stage, process, processOutput);
        }
        #endregion
    }
}
