/*
 * Caches IES.MES_PRICE price records keyed by a composite string, registers itself as the active
 * instance and adds a not-deleted condition to the load parameters.
 */
namespace Pricing {
    using System;
    
    
    public partial class PriceCache : EntityCache<string, MesPrice> {
        /// <summary>
        /// Конструктор класса PriceCache
        /// </summary>
        public PriceCache() {
            this.SetVariant("");
            _parameterName = "IES.MES_PRICE";
            ActiveInstance = this;
        }
        protected override MessageList CreateParameters() {
            MessageList parameters = base.CreateParameters();
            parameters.Add(CompareOperator.NotDeleted);
            return parameters;
        }
        protected override string BuildKey(MesPrice unit) {
            // A null position yields an empty last segment, so the key ends with a dash.
            return String.Format(("{0}-{1}-{2}-{3}"), unit.updateTime.ToString(), unit.date.ToString(), unit.type.ToString(), (((unit.position) == null) ? String.Empty : unit.position.ToString()));
        }
    }
}
