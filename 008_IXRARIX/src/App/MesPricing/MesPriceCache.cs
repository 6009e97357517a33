/*
 * Caches MES_PRICE entities from the IES.MES_PRICE table, keyed by a string built from four values
 * of each price. The constructor initializes the cache through the controller setup and then
 * assigns its table name and Instance. The column set starts from the base configuration and adds
 * the price fields.
 */
using System;

namespace App.MesPricing
{
	public class MesPriceCache : 
		EntityCacheBase<string, IXRARIX.Entities.MES_PRICE>
	{
		public MesPriceCache()
		{
			BillingServices.ControllerSetup.Initialize(this, "");
			TableName = "IES.MES_PRICE";
			Instance = this;
		}

		// Параметры запроса ко всем полям П3 Цены контракта
		protected override ColumnSet CreateConfiguration()
		{
			ColumnSet columns = base.CreateConfiguration();
			BillingServices.ListAdder.Add(
				columns, FieldReference.MesPrice);
			return columns;
		}

		// Формирование наименования ресурса на сервере
		protected override string BuildKey(IXRARIX.Entities.MES_PRICE price)
		{
			return BillingServices.StringComposer.Compose(
				"{0}-{1}-{2}-{3}", 
				BillingServices.ValueFormatter.Format(
					BillingServices.MesPriceCodes.GetFirst(price)), 
				BillingServices.ValueFormatter.Format(
					BillingServices.MesPriceCodes.GetSecond(price)), 
				BillingServices.Stringifier.Convert(
					BillingServices.MesPriceValues.GetThird(price)), 
				BillingServices.MesPriceOptional.GetFourth(price) == null ?
						string.Empty : 
						BillingServices.OptionalFormatter.Format(
							BillingServices.MesPriceOptional.GetFourth(price)));
		}
	}
}
