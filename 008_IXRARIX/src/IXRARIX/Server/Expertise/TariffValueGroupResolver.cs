using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Server.Holders;
using IXRARIX.Server.Holders.TariffValueGroups;
using Process = RaldaVia.Common.Process;

namespace IXRARIX.Server.Expertise
{
	/// <summary>
	/// Критерий CRITERIA_ITEM_TARIFF: группы значений тарифного соглашения (TariffValueGroupsHolder),
	/// применимые к объекту, по порядку приоритета рассчитывают свои значения и записывают их в объект;
	/// группа, чья проверка вернула код ошибки экспертизы, делает критерий сработавшим.
	/// </summary>
	public class TariffValueGroupResolver : IResolver
	{
		private readonly ComponentInfo tariffHolderInfo;
		private readonly TARIFF_AGREEMENT agreement;
		private AgreementValue agreementValue;
		public List<TariffItem> innerListItem = new List<TariffItem>();

		public TariffValueGroupResolver(ComponentInfo tariffHolderInfo, TARIFF_AGREEMENT agreement)
		{
			this.tariffHolderInfo = tariffHolderInfo;
			this.agreement = agreement;
		}

		private AgreementValue Agreement
		{
			get
			{
				if (agreementValue == null)
				{
					var key = new AgreementKey(agreement.DateBegin.Value, agreement.TariffSection.TariffSectionID.Value);
					agreementValue = ((TariffValueGroupsHolder)tariffHolderInfo.Instance).GetAgreements(new[] { key }).FirstOrDefault()
						?? throw new Exception("Тарифное соглашение не найдено в " + TariffValueGroupsHolder.Key);
				}
				return agreementValue;
			}
		}

		/// <summary>Атрибуты условий и расчетов групп для случаев счета.</summary>
		public void CollectRequiredAttributes(PathsCollection pc, BaseObject obj)
		{
			pc.Add(Agreement.GetConditionAttributes(SCHET_SLUCH._Entity));
			pc.Add(Agreement.GetCalculationAttributes(SCHET_SLUCH._Entity));
		}

		public bool Evaluate(BaseObject item, out string description)
		{
			return Evaluate(item, out description, null, null);
		}

		public bool Evaluate(BaseObject item, out string description, HashSet<Tuple<string, string>> errors, List<Process> processes)
		{
			description = null;
			innerListItem = new List<TariffItem>();
			var parameters = new Hashtable();
			bool failed = false;
			foreach (TariffValueGroup group in Agreement.GetValueGroups(new[] { item.DataName }))
			{
				if (!group.IsApplicable(item, parameters))
					continue;
				bool calculated = group.CalculateAndSet(item, parameters, out EXPERTISE_ERROR error);
				innerListItem.Add(new TariffItem() { Type = "Г", TarifAgrementName = agreement.Name.Value, Name = group.Name, Descr = group.Descr });
				if (!calculated)
				{
					failed = true;
					description = group.Descr;
					errors?.Add(new Tuple<string, string>(error.Code.Value, group.Descr));
				}
			}
			return failed;
		}

		public void Dispose()
		{
			agreementValue = null;
		}
	}
}
