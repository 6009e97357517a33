/*
 * Defines a persistent entity for a range of certificate numbers, with a start value, an end
 * value, an insurer record and a collection of policy links. Instances come from Create or Fetch,
 * and each property reads a GetData slot whose name matches one of the static field names. During
 * server validation, GetRules registers both ends of the range, and ValidatePeriod marks both
 * fields when CompareRangeValues finds the start greater than the end.
 */
namespace Certificates
{
	using System;
	using System.Linq;

	/// <summary>
	/// Диапазоны серий и номеров сертификата
	/// </summary>
	[Serializable]
	public class CertificateNumberRange : Common.Data.PersistentObjectBase{
		/// <summary>
		/// The public constructor binds the object to the same entity name that Create and Fetch
		/// use; the protected string constructor lets a subclass pass its own name.
		/// </summary>
		public CertificateNumberRange() : base("IES.CERTIFICATE_NUMBER_RANGE") { } 
		protected CertificateNumberRange(string DataName) : base(DataName) { }
		protected CertificateNumberRange(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected CertificateNumberRange(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}

		/// <summary>
		/// Factory override, so that instances the framework builds for this definition are of this
		/// concrete class.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new CertificateNumberRange(f, s, ap);
		}

		/// <summary>
		/// Builds the copy from getParent() through this class's constructor, so a copy keeps the
		/// concrete type.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy(){
			return new CertificateNumberRange(base.getParent());
		}

		public Types.IdValue CertificateNumberRangeID {
			get {
				return (Types.IdValue)this.GetData("CertificateNumberRangeID");
			}
		}

		public __ne48c0643124cfecc19c98cff.TextValue StartsOn {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("StartsOn");
			}
		}

		public __ne48c0643124cfecc19c98cff.TextValue EndsOn {
			get {
				return (__ne48c0643124cfecc19c98cff.TextValue)this.GetData("EndsOn");
			}
		}

		/// <summary>
		/// Unlike the other properties, this one goes through the slot's Value in both directions;
		/// the getter cast throws if the stored object is not null and is not an SmoRecord.
		/// </summary>
		public HealthInsurer.Registry.SmoRecord Smo {
			get {
				return (HealthInsurer.Registry.SmoRecord)this.GetData("Smo").Value;
			}
			set {
				this.GetData("Smo").Value = value;
			}
		}

		/// <summary>
		/// Привязки
		/// </summary>
		public __nef40760483bc017dbaefce9e.EntityCollection RangePolicyLinks {
			get {
				return (__nef40760483bc017dbaefce9e.EntityCollection)this.GetData("RangePolicyLinks");
			}
		}

		/// <summary>
		/// With no session the entity comes from the static default lookup, otherwise from the
		/// session; lf is passed on unchanged.
		/// </summary>
		public static CertificateNumberRange Create(bool lf = true, Domain.Session lp = null){
			if (lp == null)
				return (CertificateNumberRange)EntityModels.EntityInstance.GetEntity("IES.CERTIFICATE_NUMBER_RANGE", lf);
			else
				return (CertificateNumberRange)lp.GetEntity("IES.CERTIFICATE_NUMBER_RANGE", lf);
		}

		public static CertificateNumberRange Fetch(object pkValue, Domain.Session lp=null ){
			if (lp == null)
				return (CertificateNumberRange)Data2.ObjectDefinition.Default.GetEntityByPrimaryKey("IES.CERTIFICATE_NUMBER_RANGE", pkValue);
			else
				return (CertificateNumberRange)lp.GetEntityByPrimaryKey("IES.CERTIFICATE_NUMBER_RANGE", pkValue);
		}

#region Системная часть
		/// <summary>
		/// Each string here must match the one given to GetData, so a rename has to change both.
		/// </summary>
		public static readonly FieldNames.FieldName CertificateNumberRangeIDField = new FieldNames.FieldName("CertificateNumberRangeID");
		public static readonly FieldNames.FieldName StartsOnField = new FieldNames.FieldName("StartsOn");
		public static readonly FieldNames.FieldName EndsOnField = new FieldNames.FieldName("EndsOn");
		public static readonly FieldNames.FieldName SmoField = new FieldNames.FieldName("Smo");
		public static readonly FieldNames.FieldName RangePolicyLinksField = new FieldNames.FieldName("RangePolicyLinks");
#endregion Системная часть
#region Серверная обработка
		/// <summary>
		/// Only for the one context type tested here are both range fields added to the base result
		/// as reactions; any other context gets the base result unchanged.
		/// </summary>
		public override f66a78535f394dee8f973086ff9aeca8.ValidationResult GetRules(__n80f474ed0ca38e45698de3c5.ValidationContext c){
			f66a78535f394dee8f973086ff9aeca8.ValidationResult s=base.GetRules(c);
			if (c is __nb4e874d8b55b362c48396b2b.ValidationContext) {
				s.AddReaction(StartsOnField);
				s.AddReaction(EndsOnField);
			}
			return s;
		}

		protected override __n7cd98456cb1672a09b5420af.ValidationResult ValidatePeriod(__nb4e874d8b55b362c48396b2b.ValidationContext chr){
			__n7cd98456cb1672a09b5420af.ValidationResult cr=base.ValidatePeriod(chr);
			// StartsOn and EndsOn are certificate numbers, not dates: digit-only values are compared
			// by numeric value, so "900" to "1000" passes; equal values pass.
			if (CompareRangeValues(Convert.ToString(StartsOn.Value), Convert.ToString(EndsOn.Value)) > 0) {
				cr.Set(this, StartsOnField, "Период задан не верно");
				cr.Set(this, EndsOnField, "Период задан не верно");
			}
			return cr;
		}

		/// <summary>
		/// Returns the sign of a against b. If either value is empty or contains a non-digit, the
		/// two are compared ordinally, so "A10" sorts before "A9" and an empty start sorts before
		/// any end. Otherwise leading zeros are removed and the shorter string is the smaller
		/// number: "0900" becomes "900", whose length of 3 is less than the 4 of "1000", giving a
		/// negative result. When the lengths are equal, ordinal order is numeric order, so "123"
		/// against "120" is positive.
		/// </summary>
		private static int CompareRangeValues(string a, string b){
			if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b)
				|| !a.All(c => c >= '0' && c <= '9') || !b.All(c => c >= '0' && c <= '9'))
				return string.CompareOrdinal(a, b);
			// All-zero values such as "000" and "0" both trim to empty strings and therefore
			// compare as equal.
			a = a.TrimStart('0');
			b = b.TrimStart('0');
			if (a.Length != b.Length)
				return a.Length.CompareTo(b.Length);
			return string.CompareOrdinal(a, b);
		}
#endregion Серверная обработка
	}
}
