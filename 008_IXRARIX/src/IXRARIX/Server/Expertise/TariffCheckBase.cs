using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using Process = RaldaVia.Common.Process;

namespace IXRARIX.Server.Expertise
{
	/// <summary>
	/// Проверка тарифа случая по тарифному соглашению на дату окончания случая. Классы проверок
	/// (CRITERIA_ITEM_CODE) наследуют ее и переопределяют Name и расчет InnerEvaluate; шаги расчета
	/// остаются в innerListItem.
	/// </summary>
	public class TariffCheckBase : IResolver
	{
		protected Verify tarifVerify;
		public List<TariffItem> innerListItem = new List<TariffItem>();

		public virtual string Name
		{
			get { return "Проверка тарифа"; }
		}

		/// <summary>Соглашения берутся по счету obj на даты его случаев.</summary>
		public void CollectRequiredAttributes(PathsCollection pc, BaseObject obj)
		{
			tarifVerify = new TariffVerifyHospital((SCHET)obj);
			tarifVerify.CollectRequiredAttributes(pc);
		}

		public bool Evaluate(BaseObject item, out string description)
		{
			return Evaluate(item, out description, null, null);
		}

		/// <summary>Коды ошибок проверки попадают в errors с ее описанием.</summary>
		public bool Evaluate(BaseObject item, out string description, HashSet<Tuple<string, string>> errors, List<Process> processes)
		{
			innerListItem = new List<TariffItem>();
			var codes = new HashSet<string>();
			bool result = InnerEvaluate(item, out description, codes, processes, innerListItem);
			foreach (string code in codes)
				errors?.Add(new Tuple<string, string>(code, description));
			return result;
		}

		/// <summary>
		/// Цена случая: базовый тариф, умноженный на коэффициенты (с округлением, где оно задано) и на
		/// число дней KD для тарифа в днях, округленная до копеек. Ошибка "101", если SUMV счета с ней расходится.
		/// </summary>
		protected virtual bool InnerEvaluate(BaseObject item, out string description, HashSet<string> errorslist, List<Process> process, List<TariffItem> listItem)
		{
			var schetSluch = (SCHET_SLUCH)item;
			description = null;
			TariffInfo baseTariff = tarifVerify.GetBaseTariff(schetSluch, schetSluch.SchetSluchAccomplished.DATE_Z_2.Value);
			decimal price = baseTariff.Tariff(schetSluch);
			listItem.Add(new TariffItem() { Type = "Т", TarifAgrementName = baseTariff.TarifAgrementName, Name = baseTariff.Name, Value = price.ToString(), StepValue = price.ToString() });
			if (!baseTariff.IsNoCoeffs)
			{
				foreach (CoefficentInfo ci in tarifVerify.GetCoefficients(schetSluch))
				{
					if (ci.IsNotMultiply) continue;
					price *= ci.Coefficent;
					if (ci.IsRound)
						price = Math.Round(price, ci.Decimals, MidpointRounding.AwayFromZero);
					listItem.Add(new TariffItem() { Type = "К", TarifAgrementName = ci.TarifAgrementName, Name = ci.Name, Value = ci.Coefficent.ToString(), StepValue = price.ToString(), RoundValue = ci.IsRound ? ci.Decimals.ToString() : null });
				}
			}
			if (baseTariff.IsDays)
			{
				decimal days = schetSluch.KD.IsNull || schetSluch.KD.Value == 0m ? 1m : schetSluch.KD.Value;
				price *= days;
				listItem.Add(new TariffItem() { Type = "Д", TarifAgrementName = baseTariff.TarifAgrementName, Name = "Умножаем на количество", Value = days.ToString(), StepValue = price.ToString() });
			}
			price = Math.Round(price, 2, MidpointRounding.AwayFromZero);
			schetSluch.OurPrice.Value = price;
			if (schetSluch.SUMV.Value != price)
			{
				errorslist.Add("101");
				description = "Не верно рассчитан тариф";
				return true;
			}
			return false;
		}

		public void Dispose()
		{
			tarifVerify?.Dispose();
		}
	}
}
