/*
 * Keeps temporary policy periods keyed by a DateTime taken from each entry's key date. Setup
 * mirrors the other settings stores: register actions, set the data name and a server-side data
 * constructor, then assign Instance. The filter adds only IsActual to the base filter. The
 * RefreshTempPolicyPeriodsHolder action refreshes the load queue for this store, and other actions
 * go to the settings dispatcher. GetPolicyPeriod looks up an entry by its key date and returns its
 * begin date.
 */
namespace TempPolicy {

    #region Imports declarations

    using System;
    using System.Collections.Generic;

    using RaldaVia.Common;

    #endregion
    public partial class TempPolicyPeriodDictionary : SettingsStore<DateTime, TempPolicyPeriods.TempPolicyPeriod>
    {
        #region Override methods

        public TempPolicyPeriodDictionary()
        {
            Runtime2.ActionRegistry.Register(this, "");
            DataName = "IXRARIX.TEMP_POLICY_PERIOD";
            ServerSideDataConstructor = Runtime2.DataConstructorFactory.Create(Runtime2.BuilderSource.GetBuilder());
            Instance = this;
        }

        protected override ValidationResult CreateFilter()
        {
            ValidationResult f = base.CreateFilter();
            Runtime2.MemberAppender.Append(f, KeyAttributeInfo.IsActual);
            return f;
        }

        /// <summary>
        /// The key is the entry's key date converted to DateTime, and GetPolicyPeriod looks entries
        /// up by that same value.
        /// </summary>
        protected override DateTime GetKey(TempPolicyPeriods.TempPolicyPeriod ctx)
        {
            return Runtime2.DateConverter.ToDateTime(Runtime2.PolicyPeriodReader.GetKeyDate(ctx));
        }
        #endregion

        #region Additional methods for handling actions

        public override List<ActionRule> GetTempPolicyActions()
        {
            List<ActionRule> L = Runtime2.ActionListProvider.GetSettingsActions(this);
            L.Add(new ActionRule("RefreshTempPolicyPeriodsHolder", (string)null));
            return L;
        }

        public override void RunTempPolicyRefresh(Process process, ProcessOutput output)
        {
            if (Runtime2.TextComparer.Congruent(Runtime2.ProcessReader.GetAction(process), "RefreshTempPolicyPeriodsHolder"))
            {
                // Unlike the plan-cut refresh, this action refreshes the load queue and resets no
                // constraints, and returning keeps it from reaching the dispatcher.
                Runtime2.LoadQueue.Refresh(this);
                return;
            }
            Runtime2.SettingsDispatcher.Dispatch(this, process, output);
        }

        /// <summary>
        /// Returns null instead of throwing when the key is absent; when the key is present, it
        /// returns the begin date of the entry stored under that key date.
        /// </summary>
        public DateTime? GetPolicyPeriod(DateTime key)
        {
            if (base.ContainsKey(key))
            {
                return new DateTime?(Runtime2.DateConverter.ToDateTime(Runtime2.PolicyPeriodReader.GetBeginOn(this.GetEntry(key))));
            }
            
            return default(DateTime?);
        }
        #endregion
    }
}
