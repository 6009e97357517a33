/*
 * Loads MES_PRICE entities from IXRARIX through a generic base class typed with string and
 * MES_PRICE. The constructor sets inherited state. ApplyDefaults takes the base query options and
 * adjusts them. BuildKey derives a string key for each price from four of its values.
 */
using Diagram=BusinessDiagramModel.Diagram;

namespace App.Prices {
    /// <summary>
    /// Представляет функцию &quot;Загрузка списка записей 'MES_PRICE' в срезе 'По заказу на закупку'&quot;.
    /// </summary>
    public class MesPriceStore : aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, IXRARIX.Entities.MES_PRICE> {
        
        public MesPriceStore() {
            ca.cbd.defdc437a6764884ab3177e5033b4902(this, "");
            // An inherited field is set to the qualified name "IES.MES_PRICE", and dyn is then
            // pointed back at this same instance.
            this.e0ba9c58a86146f286c261951c308c7a = "IES.MES_PRICE";
            this.dyn = this;
        }
        
        protected override __nb44d0becb5c56872529412e7.QueryOptions ApplyDefaults() {
            __nb44d0becb5c56872529412e7.QueryOptions options = base.ApplyDefaults();
            // The base options are kept so that their defaults stay in place. They are passed,
            // together with one fixed constant, to a helper before being returned.
            ca.e55a75e209cc4407ba994858635e9a00.e0a5793c01a9437091a881c8bfa72246(options, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
            return options;
        }
        
        protected override string BuildKey(IXRARIX.Entities.MES_PRICE price) {
            // Four values from the price fill the hyphen-separated pattern. When pgp returns null,
            // the fourth slot gets an empty string, so the last helper is never called with null.
            return ca.agk.a9a65f6cbd9a40e98a2f7c45b237c31b("{0}-{1}-{2}-{3}", new object[] {
                        ca.abo.grk(ca.ceb.pgk(price)),
                        ca.abo.grk(ca.ceb.pgl(price)),
                        ca.ae212f9ef0334f869060802d8b624e3a.db1e847452c14ca880bfa5ad896683dc(ca.cf5e15d9a9714c43889d99be9004d7c8.c8aaad7652384ef2840db7539b38202c(price)),
                        ca.efa5787afc0d4431946c2b8992e9eaea.pgp(price) == null ? string.Empty : ca.act.e3cfe105a65f45b3807443a27a9b3c6d(ca.efa5787afc0d4431946c2b8992e9eaea.pgp(price))});
        }
    }
}
