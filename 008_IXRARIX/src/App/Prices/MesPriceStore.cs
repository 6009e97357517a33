/*
 * Maps MES_PRICE entities onto the IES.MES_PRICE table, using composite price-code generation and
 * a string key built from each price's interval and corporation.
 */
using RaldaVia.Common;

namespace App.Prices
{
    public class MesPriceStore : PriceCellService<string, IXRARIX.Entities.MES_PRICE>
    {
        public MesPriceStore()
        {
            tableName = "IES.MES_PRICE";
            registeredInstance = this;
        }

        protected override PriceCellServiceConfig ConfigureColumns()
        {
            var config = base.ConfigureColumns();
            config.GeneratePriceCode(PriceCodeGeneration.Mode.Composite);
            return config;
        }

        protected override string FormatKey(IXRARIX.Entities.MES_PRICE price)
        {
            // Four hyphen-joined parts; a price with null MCT_CORP yields a key ending in a bare
            // hyphen.
            return $"{price.MES_PRICE_INTERVAL.MES_TYPE_PRICE.Code}-{price.MES_PRICE_INTERVAL.MIP_MU.Code}-{RaldaVia.VCA.GetFirstDateOfMonth(price.MES_PRICE_INTERVAL.PricePeriod)}-{(price.MCT_CORP == null ? string.Empty : price.MCT_CORP.Inn)}";
        }
    }
}
