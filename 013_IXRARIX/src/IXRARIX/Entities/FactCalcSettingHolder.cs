/*
 * Caches FACT_CALC_SETTING entities keyed by their Guid ID, loaded with all attributes and the
 * status of their plan cut dictionary. TryGetOpenSetting and TryGetClosedSetting each pick one
 * setting from the cache under the read lock, ordering by period and edit date. Those two methods
 * and GetSetting return a CloneAs result built with the same projection used for loading, not the
 * cached instance. A refresh process registered here bypasses the base pre-execution handling and
 * instead increments the application data version.
 */
namespace IXRARIX.Entities
{
    using System.Collections.Generic;
    using System.Linq;
    using GEst.Expression;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    /// <summary>
    /// Предоставляет данные о расчётах фактических объёмов из кэша.
    /// </summary>
    public class FactCalcSettingHolder : EntityCachedDataHolder<System.Guid, FACT_CALC_SETTING>
    {
        #region Конструктор

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="FactCalcSettingHolder"/>.
        /// </summary>
        public FactCalcSettingHolder()
            : base()
        {
            Name = "Холдер настроек расчёта факта";
            EntityName = FACT_CALC_SETTING.EntityName;
            MaxHistoryDays = 0;
            CurrentHolder = this;
        }

        #endregion

        protected override ProjectionClauses GetProjectionClauseses()
        {
            // Starts from the base projection and adds all attributes and the status path. The
            // getters clone with this same projection, so paths added here also change what
            // callers receive.
            ProjectionClauses pcs = base.GetProjectionClauseses();
            pcs.AddAttribute(AttributeDescriptor.All);
            pcs.AddPath(new Path(FACT_CALC_SETTING.silPlanCutDictionary, PLAN_CUT_DICTIONARY.sichStatus));
            return pcs;
        }

        protected override System.Guid GetId(FACT_CALC_SETTING fcs)
        {
            return fcs.FactCalcSettingID.AValue();
        }

        public override List<HolderMethodDescriptor> GetHolderMethods()
        {
            List<HolderMethodDescriptor> holderMethods = base.GetHolderMethods();
            // Registers the refresh process with a null entity name, so it is not tied to one
            // entity type.
            holderMethods.Add(new HolderMethodDescriptor(RefreshFactCalcSettingHolder, null));
            return holderMethods;
        }

        public override void BeforeProcessExecute(Process process, ProcessOutput processOutput)
        {
            if (process.Name == RefreshFactCalcSettingHolder)
            {
                // For the refresh process only, SendOnServer follows IsWebApplication and the
                // application data version is incremented. Base handling is skipped for it.
                process.SendOnServer = this.ApplicationData.Variables.IsWebApplication();
                this.ApplicationData.IncrementVersion();
            }
            else
            {
                base.BeforeProcessExecute(process, processOutput);
            }
        }

        public bool TryGetOpenSetting(out FACT_CALC_SETTING factCalcSetting)
        {
            this.EnterReadLock();
            try
            {
                // Among open settings, takes the earliest year, then the lowest period value
                // within it, then the most recently edited for ties. For example, an open setting
                // for period 12 of one year wins over period 1 of the following year.
                FACT_CALC_SETTING findFactCalcSetting =
                    innerHashtable.Values
                        .Where(fs => !fs.IsClosed.AValue())
                        .OrderBy(fs => fs.PeriodYear.Value)
                        .ThenBy(fs => fs.PeriodValue.AValue())
                        .ThenByDescending(fs => fs.EditDate.AValue())
                        .FirstOrDefault();

                // The clone is made while the read lock is still held. With no open setting the
                // out value is null and the method returns false.
                factCalcSetting = findFactCalcSetting?.CloneAs<FACT_CALC_SETTING>(GetProjectionClauseses(), null);
            }
            finally
            {
                this.ExitReadLock();
            }

            return factCalcSetting != null;
        }

        public bool TryGetClosedSetting(out FACT_CALC_SETTING factCalcSetting)
        {
            this.EnterReadLock();
            try
            {
                // Mirrors the open search for closed settings: the latest year, then the latest
                // period value, then the latest edit date.
                FACT_CALC_SETTING findFactCalcSetting =
                    innerHashtable.Values
                        .Where(fs => fs.IsClosed.AValue())
                        .OrderByDescending(fs => fs.PeriodYear.Value)
                        .ThenByDescending(fs => fs.PeriodValue.AValue())
                        .ThenByDescending(fs => fs.EditDate.AValue())
                        .FirstOrDefault();

                factCalcSetting = findFactCalcSetting?.CloneAs<FACT_CALC_SETTING>(GetProjectionClauseses(), null);
            }
            finally
            {
                this.ExitReadLock();
            }

            return factCalcSetting != null;
        }

        public FACT_CALC_SETTING GetSetting(System.Guid id)
        {
            // Uses the same projection as the Try methods, so all three return objects with the
            // same loaded depth.
            return this[id].CloneAs<FACT_CALC_SETTING>(GetProjectionClauseses(), null);
        }
    }
}
