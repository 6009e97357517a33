/*
 * Runs only for a process named "CreateFrzlMessage" whose argument is a PROCESS_OBJECT_SCHET, and
 * asks the message factory to create messages for that schet's SCHET_ZAP rows. The criteria
 * combine the schet's own id with an OR group holding a negated FRZL_MESSAGE_ZP subquery and, when
 * present, the loop-iteration condition. A one-row probe query is run first, so the factory is
 * called only when at least one row matches.
 */
namespace FrzlMessaging
{
    using System;
    using System.Runtime.CompilerServices;
    using RaldaVia.Common;

    internal class CreateFrzlMessageProcess : ValidationCore.ProcessBase
    {
        public override void Execute(Process process, ProcessOutput output)
        {
            // Any other process name falls straight through, so the process does nothing.
            if (BillingServices.StringUtil.AreEqual(BillingServices.ProcessInfo2.GetName(process), "CreateFrzlMessage"))
            {
                // The `as` cast yields null for any other argument type, which the next check
                // turns into a silent no-op.
                IXRARIX.Entities.PROCESS_OBJECT_SCHET processObject = BillingServices.ProcessArguments.GetObject(process) as IXRARIX.Entities.PROCESS_OBJECT_SCHET;
                if (processObject != null)
                {
                    // The variable is used only when it holds a PathSegment; any other value,
                    // including null, is ignored.
                    object loopIteration = BillingServices.ProcessVariables.GetValue(process, "LoopIteration");
                    ConditionGroup criteria = new ConditionGroup();
                    // Ties every selected row to this schet by comparing the SCHET_ZAP to SCHET
                    // path's id with the schet's id.
                    BillingServices.CriteriaBuilder.Add(criteria, new FieldCondition(new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSchetID }), new ConstantValue(BillingServices.NullableHelper.GetValue(BillingServices.EntityIdAccessor.GetId(BillingServices.SchetObjectAccessor.GetSchet(processObject))))));
                    ConditionGroup source = new ConditionGroup(ComparisonKind.Or);
                    FrzlMessageQuery messageQuery = new FrzlMessageQuery("IES.FRZL_MESSAGE_ZP", new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicFrzlMessageZps), null);
                    // The subquery is marked negated before it goes into the OR group.
                    BillingServices.SubQueryOptions.SetNegated(messageQuery, true);
                    FrzlMessageQuery item = messageQuery;
                    BillingServices.CriteriaBuilder.Add(source, item);
                    if (loopIteration is PathSegment)
                    {
                        BillingServices.CriteriaBuilder.Add(source, (PathSegment) loopIteration);
                    }
                    // The OR group is nested inside the id criteria so both parts apply to the
                    // same query.
                    BillingServices.CriteriaBuilder.Add(criteria, source);
                    Lexems.EntityQuery args = new Lexems.EntityQuery("IES.SCHET_ZAP", criteria);
                    ((ConditionHolder) args).IsolationLevel = IXRARIX.Server.ProcessDiagram.ComponentsDiagram.isolationLevel;
                    ((ConditionHolder) args).MaxRows = 1;
                    if (BillingServices.QueryCounter.Count(BillingServices.QueryFactory.Load(args)) > 0)
                    {
                        // The same criteria object is passed on, so the factory works on the same
                        // row set the probe checked.
                        BillingServices.FrzlMessageFactory.CreateMessages(criteria);
                    }
                }
            }
        }
    }
}
