using System;
using System.Text;
using RaldaVia.Entities;
using IXRARIX.Entities;
using GEst.Expression;


namespace App.Pricing
{
    /// <summary>
    /// Кэш для даннных справочника MES_PRICE
    /// </summary>
    public class MesPriceLookup : PackageCacheObjectProcessor<string, MES_PRICE>
    {
        public static MesPriceLookup Instance;

        /// <summary>
        /// Конструктор
        /// </summary>
        public MesPriceLookup()
    : base("IES.MES_PRICE")
        {
            Instance = this;
        }

        /// <summary>
        /// Свойства сущности для создания пакета
        /// </summary>
        protected override AttributeList BuildDefaultQuery()
        {
            AttributeList createCoverage = base.BuildDefaultQuery();
            // SD_Z_SL is added to the default fields so that cached records include it.
            createCoverage.Add(MES_PRICE.siaSD_Z_SL);
            return createCoverage;
        }

        /// <summary>
        /// Создает составной ключ для сущности справочника на основе её свойств
        /// </summary>
        protected override string BuildKey(MES_PRICE mesPrice)
        {
            // A null comment gives an empty last part, so the key ends with a dash; codes 5 and 7
            // yield a key like "5-7-<guid>-".
            return string.Format("{0}-{1}-{2}-{3}", mesPrice.sia_CODE_M.Convert<int>(), mesPrice.sia_CODE_MU.Convert<int>(),
                mesPrice.sia_N_KSG.Convert<Guid>(), mesPrice.sia_COMMENT_KSG == null ? string.Empty : mesPrice.sia_COMMENT_KSG?.Convert<string>());
        }
    }
}
