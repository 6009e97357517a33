/*
 * Keeps plan-cut dictionary entries keyed by a Guid taken from each entry's id. The constructor
 * registers actions, sets the data name and a server-side data constructor, and assigns Instance.
 * CreateFilter adds the IsActual and Hidden members to the base filter. The RefreshPlanCutProcess
 * action resets constraints for the current user on this store with an interval built from 5, and
 * the settings dispatcher handles every other action.
 */
namespace PlanCut {

    #region Imports declarations

    using System;
    using System.Collections.Generic;

    using RaldaVia.Common;

    #endregion

    public partial class PlanCutDictionary : SettingsStore<Guid, PlanCuts.PlanCutDictionary>
    {

        #region Override methods

        public PlanCutDictionary()
        {
            Runtime2.ActionRegistry.Register(this, "");
            DataName = "IXRARIX.PLAN_CUT_DICTIONARY";
            ServerSideDataConstructor = Runtime2.DataConstructorFactory.Create(Runtime2.BuilderSource.GetBuilder());
            Instance = this;
        }

        protected override ValidationResult CreateFilter()
        {
            ValidationResult f = base.CreateFilter();
            Runtime2.MemberAppender.Append(f, KeyAttributeInfo.IsActual);
            Runtime2.MemberAppender.Append(f, PlanCuts.PlanCutDictionary.Hidden);
            return f;
        }
        
        protected override Guid GetKey(PlanCuts.PlanCutDictionary ctx)
        {
            return Runtime2.GuidConverter.ToGuid(Runtime2.PlanCutReader.GetId(ctx));
        }
        #endregion

        #region Additional methods for handling actions

        public override List<ActionRule> GetPlanCutActions()
        {
            List<ActionRule> L = Runtime2.ActionListProvider.GetSettingsActions(this);
            // The refresh rule is added with a null second argument, after the base settings
            // actions.
            L.Add(new ActionRule("RefreshPlanCutProcess", (string)null));
            return L;
        }

        public override void RunPlanCutRefresh(Process process, ProcessOutput output)
        {
            if (Runtime2.TextComparer.Congruent(Runtime2.ProcessReader.GetAction(process), "RefreshPlanCutProcess"))
            {
                Runtime2.ConstraintResetter.Reset(Runtime2.UserContext.GetCurrent(), this, Runtime2.IntervalFactory.Create(5d));
                // Returning here keeps the refresh action from also reaching SettingsDispatcher.
                return;
            }
            Runtime2.SettingsDispatcher.Dispatch(this, process, output);
        }
        #endregion
    }
}
