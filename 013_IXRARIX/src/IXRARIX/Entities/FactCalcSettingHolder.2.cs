/*
 * Caches fact-calculation settings keyed by their FactCalcSettingID Guid, registers the save,
 * delete and mass-fact processes on them and on plan-cut dictionaries, and picks an open or closed
 * setting out of the cache. The processing hooks keep the cache current: any matching execution
 * runs the base step, then the refresh process, whose after-step reloads the data. Readers hold
 * the cache guard only while they query it, and each hands back a view object built from the
 * cached entity with this holder's query descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXRARIX.Expressions;

using EntityID = System.Guid;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    public class FactCalcSettingHolder : IXRARIX.Entities.Holders.CachedDataHolder<Guid, FACT_CALC_SETTING>
    {
        public FactCalcSettingHolder()
        {
            base.Name = "Холдер настроек расчёта факта";
            base.EntityName = "IXRARIX.FACT_CALC_SETTING";
            base.EarlyLoading = 0;
            CurrentHolder = this;
        }

        protected override RaldaVia.Entities.QueryDescriptor GetQueryDescriptor()
        {
            var qd = base.GetQueryDescriptor();

            qd.AddCollectableField(RaldaVia.Entities.EntityField.All);
            // The plan-cut dictionary relation is collected with the setting, so views from
            // GetSetting and the Try methods carry it.
            qd.AddCollectableField(FACT_CALC_SETTING.silPlanCutDictionary);

            return qd;
        }

        protected override Guid GetEntityID(FACT_CALC_SETTING fcs)
        {
            return fcs.FactCalcSettingID.Value;
        }

        public override List<RaldaVia.Common.Processing.IXRARIXProcess> GetInitialProcesses()
        {
            var rp = base.GetInitialProcesses();

            // Non-administration sessions register INTERACTIVE_SAVE and administration sessions
            // register plain Save. BeforeProcessProcessing matches both names, so either path
            // refreshes the cache.
            if (!RaldaVia.Security.SecHelper.GetInstance().IsAdministration())
            {
                rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess("INTERACTIVE_SAVE", "IXRARIX.FACT_CALC_SETTING"));
                rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess("INTERACTIVE_SAVE", "IXRARIX.PLAN_CUT_DICTIONARY"));
            }
            else
            {
                rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess("Save", "IXRARIX.FACT_CALC_SETTING"));
                rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess("Save", "IXRARIX.PLAN_CUT_DICTIONARY"));
            }

            rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess("Delete", "IXRARIX.FACT_CALC_SETTING"));
            rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess("Delete", "IXRARIX.PLAN_CUT_DICTIONARY"));
            rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess("CreateSchetItemFactsMass"));

            return rp;
        }

        public override List<RaldaVia.Common.Processing.IXRARIXProcess> GetIndependantProcesses()
        {
            var rp = base.GetIndependantProcesses();

            rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess(RefreshFactCalcSettingHolder));

            return rp;
        }

        public override void BeforeProcessProcessing(RaldaVia.Common.Processing.IXRARIXProcessingStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            switch (stage)
            {
                case RaldaVia.Common.Processing.IXRARIXProcessingStage.PreFormat:
                    // Stamping EditDate before execution feeds the EditDate tie-breaker in
                    // TryGetOpenSetting and TryGetClosedSetting. The return skips
                    // base.BeforeProcessProcessing for this stage.
                    if (process.Name == "INTERACTIVE_SAVE")
                        if (process.Object is FACT_CALC_SETTING fcs)
                        {
                            fcs.EditDate.Value = RaldaVia.LocalConfiguration.GetDateTime();
                            return;
                        }
                    break;

                case RaldaVia.Common.Processing.IXRARIXProcessingStage.Execution:
                    // A plan-cut dictionary save only counts when its sipFactCalcSetting attribute
                    // has a value. Saves of dictionaries with no setting fall through to the
                    // single base call at the end.
                    if (process.Name == "Delete" ||
                        process.Name == "CreateSchetItemFactsMass" ||
                        ((process.Name == "INTERACTIVE_SAVE" || process.Name == "Save") &&
                        ((process.Object is FACT_CALC_SETTING) ||
                        (process.Object is PLAN_CUT_DICTIONARY pcd && pcd.GetAttributeValues()[PLAN_CUT_DICTIONARY.sipFactCalcSetting].HasValue))))
                    {
                        base.BeforeProcessProcessing(stage, process, processOutput);

                        // The refresh runs after the base step for this stage. Its
                        // AfterProcessProcessing branch then reloads the cache.
                        new RaldaVia.Common.Process(RefreshFactCalcSettingHolder).Run();

                        // Only setting saves and deletes from non-administration sessions go on to
                        // KERNEL_UPDATE, which gets a one-element parameter list holding the
                        // setting ID.
                        if (process.Object is FACT_CALC_SETTING fcs && !RaldaVia.Security.SecHelper.GetInstance().IsAdministration())
                        {
                            IXRARIXComplexProcess complexProcess = new IXRARIXComplexProcess();

                            IXRARIXParamsProcess processKernel = new IXRARIXParamsProcess();

                            IXRARIXParamsList paramSet = new IXRARIXParamsList(fcs.FactCalcSettingID.GetValueType());
                            paramSet.Add(fcs.FactCalcSettingID.Value);

                            processKernel.Add(fcs.EntityName, paramSet);
                            complexProcess.Add("KERNEL_UPDATE", processKernel);

                            IXRARIX.ServicesCommon.ProcessFacade.ProcessFacade.ProcessMultiple(complexProcess).Run();
                        }

                        // Matched processes have already run base.BeforeProcessProcessing
                        // above.
                        return;
                    }
                    break;
            }

            base.BeforeProcessProcessing(stage, process, processOutput);
        }

        public override void AfterProcessProcessing(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.Name == RefreshFactCalcSettingHolder)
            {
                // The refresh goes to the server only for administration sessions. Either way the
                // local loader reloads, and base handling is skipped.
                process.SendOnServer = RaldaVia.Security.SecHelper.GetInstance().IsAdministration();
                DataLoader().InvokeLoad();
                return;
            }

            base.AfterProcessProcessing(process, processOutput);
        }


        public bool TryGetOpenSetting(out FACT_CALC_SETTING factCalcSetting)
        {
            // The guard is released in finally, so a failing query or CreateSchetItemFactsMass
            // cannot leave the cache locked.
            GuardHashtable();

            try
            {
                FACT_CALC_SETTING fcsPriority;

                // PeriodYear decides first, then PeriodValue, then the latest EditDate breaks the
                // remaining ties. An empty cache, or no open settings, gives null.
                fcsPriority = innerHashtable.Values.Where(fs => !fs.IsClosed.Value).OrderBy(fs => fs.PeriodYear.Value).ThenBy(fs => fs.PeriodValue.Value).ThenByDescending(fs => fs.EditDate.Value)
                   .FirstOrDefault();

                factCalcSetting = fcsPriority == null ? null : Creature.CreateForView(fcsPriority, GetQueryDescriptor(), null);
            }
            finally
            {
                ReleaseHashtable();
            }

            return factCalcSetting != null;
        }

        public bool TryGetClosedSetting(out FACT_CALC_SETTING factCalcSetting)
        {
            GuardHashtable();

            try
            {
                FACT_CALC_SETTING fcsPriority;

                // The same sort chain applies here, all descending: latest PeriodYear first, then
                // PeriodValue, then EditDate.
                fcsPriority = innerHashtable.Values.Where(fs => fs.IsClosed.Value).OrderByDescending(fs => fs.PeriodYear.Value).ThenByDescending(fs => fs.PeriodValue.Value).ThenByDescending(fs => fs.EditDate.Value)
                   .FirstOrDefault();

                factCalcSetting = fcsPriority == null ? null : Creature.CreateForView(fcsPriority, GetQueryDescriptor(), null);
            }
            finally
            {
                ReleaseHashtable();
            }

            return factCalcSetting != null;
        }

        public FACT_CALC_SETTING GetSetting(Guid id)
        {
            // No cache guard is taken here. Lookup of the id is left entirely to the base indexer.
            return Creature.CreateForView(base[id], GetQueryDescriptor(), null);
        }
    }

}
