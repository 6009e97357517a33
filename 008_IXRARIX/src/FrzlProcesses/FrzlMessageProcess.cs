/*
 * Handles the CreateFrzlMessage action for IES.PROCESS_OBJECT_SCHET objects by building a
 * condition group over IES.SCHET_ZAP rows, probing it with a one-row query and passing it to
 * AddData only when that probe finds a row.
 */
using System.Collections.Generic;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using IXRARIX.Entities;
using RaldaVia.Tools;
using ProcessCore;
using ProcessModel;
using FilterModel;
using ValueModel;
using QueryModel;
using ExpressionCore;
using ConditionModel;
using LinkedQueryModel;

namespace FrzlProcesses
{
    internal class FrzlMessageProcess : ProcessHandlerBase
    {
        #region Методы полученные от DefultImplementation

        public override List<ProcessDescriptor> GetProcessDescriptors()
        {
            var retVal = base.GetProcessDescriptors();
            // Registers the action name that Run dispatches on below; both strings must stay
            // equal.
            retVal.Add(new ProcessDescriptor("CreateFrzlMessage", "IES.PROCESS_OBJECT_SCHET"));
            return retVal;
        }

        public override void Run(Process p, ProcessOutput o)
        {
            #region CreateFrzlMessage
            if (p.GetSchemeActionName() == "CreateFrzlMessage")
            {
                // A null result, whether the object is missing or of another type, makes Run do
                // nothing.
                PROCESS_OBJECT_SCHET currEntity = SD.GetObject(p.ИмяОбъекта, p.ИдентификаторОбъекта) as PROCESS_OBJECT_SCHET;
                if (currEntity != null)
                {
                    object loopIterationValue = p.GetVariableValue("LoopIteration");
                    ConditionGroup conditions = new ConditionGroup();
                    // Matches rows whose parent SCHET reference equals the object's processing
                    // element; the cast yields null when the property holds another type.
                    conditions.Add(new FilterCondition(new Path(SCHET_ZAP.sipSchet, SCHET.siaSchetID), new ConstantValue(currEntity.ПолучитьЗначениеСвойства(PROCESS_OBJECT_SCHET.sicЭлементОбработки) as SCHET.RefType)));
                    PathSegment loopCondition = loopIterationValue as PathSegment;
                    // A PathSegment in the LoopIteration variable replaces the linked-query
                    // condition; any other value, including null, falls back to the link query.
                    if (loopCondition != null)
                    {
                        conditions.Add(loopCondition);
                    }
                    else
                    {
                        DeathInfoQuery childQuery = new DeathInfoQuery("IES.FRZL_MESSAGE_ZP", new Path(SCHET_ZAP.sicFrzlMessageZps), null);
                        childQuery.IsLink = true;
                        conditions.Add(childQuery);
                    }

                    EntityQuery parentQuery = new EntityQuery("IES.SCHET_ZAP", conditions);
                    parentQuery.IsolationLevel = SD.GetDefaultIsolationLevel();
                    // Only existence matters, so a single row is enough.
                    parentQuery.MaxRows = 1;
                    if (SD.GetList(parentQuery).Count > 0)
                    {
                        AddData(conditions);
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
