using System;
using System.Collections.Generic;
using System.IO;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Шаг расчета стоимости случая: базовый тариф (У), коэффициент (К), количество (Д) или описание.
	/// </summary>
	[Serializable]
	public class TariffItem
	{
		public string Type;
		public string TarifAgrementName;
		public string Name;
		public string Value;
		public string StepValue;
		public string RoundValue;
		public string Descr;
	}

	/// <summary>
	/// Расчет стоимости случая (ответ ExpertiseOneSluchProcess), передается под именем "TariffList".
	/// </summary>
	[Serializable]
	public class TariffList
	{
		public List<TariffItem> TariffItems = new List<TariffItem>();

		public TariffList()
		{
		}

		public TariffList(BinaryReader reader)
		{
			for (int i = reader.ReadInt32(); i > 0; i--)
			{
				var item = new TariffItem();
				item.Type = Read(reader);
				item.TarifAgrementName = Read(reader);
				item.Name = Read(reader);
				item.Value = Read(reader);
				item.StepValue = Read(reader);
				item.RoundValue = Read(reader);
				item.Descr = Read(reader);
				TariffItems.Add(item);
			}
		}

		public void Write(BinaryWriter writer)
		{
			writer.Write(TariffItems.Count);
			foreach (TariffItem item in TariffItems)
				foreach (string value in new[] { item.Type, item.TarifAgrementName, item.Name, item.Value, item.StepValue, item.RoundValue, item.Descr })
				{
					writer.Write(value != null);
					if (value != null)
						writer.Write(value);
				}
		}

		private static string Read(BinaryReader reader)
		{
			return reader.ReadBoolean() ? reader.ReadString() : null;
		}
	}
}
