using System;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Ключ исходящего счёта МТР: ОКАТО территории, год и месяц, условие оказания (IDUMP, 0 - любое) и код МО
	/// (пусто - любая). Случаи, у которых ключ совпадает, кассируются в один открытый счёт (DataLoadUtils.GetOutSchet).
	/// </summary>
	[Serializable]
	public partial class OutSchet : IEquatable<OutSchet>
	{
		public string Okato { get; }
		public int Year { get; }
		public int Month { get; }
		public int UslOk { get; }
		public string Mcod { get; }

		public OutSchet(string okato, int year, int month, int uslOk, string mcod)
		{
			Okato = okato ?? string.Empty;
			Year = year;
			Month = month;
			UslOk = uslOk;
			Mcod = mcod ?? string.Empty;
		}

		/// <summary>
		/// Ключ открытого исходящего счёта: его ОКАТО, период, условие оказания и МО, если счёт выставлен по МО.
		/// </summary>
		public OutSchet(MTR_SCHET_OUT schetOut)
			: this(schetOut.OKATO_OMS.Value, schetOut.YEAR.Value, schetOut.MONTH.Value,
				schetOut.V006MedicalTerms == null ? 0 : schetOut.V006MedicalTerms.IDUMP.Value,
				schetOut.CODE_MO == null ? null : schetOut.CODE_MO.MCOD.Value)
		{
		}

		public bool Equals(OutSchet other)
		{
			return other != null && Okato == other.Okato && Year == other.Year && Month == other.Month && UslOk == other.UslOk && Mcod == other.Mcod;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as OutSchet);
		}

		public override int GetHashCode()
		{
			return ((Okato.GetHashCode() * 31 + Year) * 31 + Month) * 31 + UslOk ^ Mcod.GetHashCode();
		}
	}
}
