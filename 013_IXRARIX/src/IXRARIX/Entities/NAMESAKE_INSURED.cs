/*
 * Typed wrapper over the entity "IES.NAMESAKE_INSURED": a Guid key and two links, each pointing at
 * an INSURED object. Both links are read and written through the Value of their fields rather than
 * through typed field objects. Instances are obtained from BaseObject or an Apartment via the
 * GetInstance overloads, and the KernelGetObject overrides keep copies typed as NAMESAKE_INSURED.
 * The step fields at the end reuse the same key strings.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;

namespace IXRARIX.Entities
{	
	[Serializable]
	public class NAMESAKE_INSURED : IESDataObject
	{	
		public const string aNamesakeInsuredID = "NamesakeInsuredID";
		public const string pNamesake1 = "Namesake1";
		public const string pNamesake2 = "Namesake2";
		public const string ObjectDescription = "Однофамильцы";
		public const string _Entity = "IES.NAMESAKE_INSURED";
		public NAMESAKE_INSURED() : base("IES.NAMESAKE_INSURED") { }
		protected NAMESAKE_INSURED(string DataName) : base(DataName) { }
		protected NAMESAKE_INSURED(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected NAMESAKE_INSURED(SerializationInfo info, StreamingContext context) : base(info, context) {}

		#region Наборы
		#endregion
		#region Обратные ссылки
		#endregion
		#region Методы

		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new NAMESAKE_INSURED(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new NAMESAKE_INSURED(this.DataName);
		}

#endregion
#region Сгенерированные методы доступа к полям и связям объекта
	#region Поля

		public GuidField NamesakeInsuredID { get { return (GuidField)(this.Fields[aNamesakeInsuredID]); } }
		/// <summary>
		/// Namesake1 and Namesake2 are independent slots. These setters neither check that the two
		/// differ nor keep any order between them, so a pair (A, B) and its swap (B, A) are
		/// distinct values here. An unset slot reads back as null, because casting null succeeds.
		/// </summary>
		public INSURED Namesake1 { get { return (INSURED)(this.Fields[pNamesake1].Value); } set { this.Fields[pNamesake1].Value = value; } }
		public INSURED Namesake2 { get { return (INSURED)(this.Fields[pNamesake2].Value); } set { this.Fields[pNamesake2].Value = value; } }
		public static NAMESAKE_INSURED GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (NAMESAKE_INSURED)BaseObject.GetInstance(_Entity, isNew);
			else
				return (NAMESAKE_INSURED)apartment.GetInstance(_Entity, isNew);
		}

		public static NAMESAKE_INSURED GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (NAMESAKE_INSURED)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (NAMESAKE_INSURED)apartment.GetInstance(_Entity, primaryKey);
		}

	#endregion
	#endregion	

	#region Шаги идентификации для полей и связей объекта

		/// <summary>
		/// Each step is built from the matching key constant, so renaming a key constant carries
		/// its step along with it.
		/// </summary>
		public static readonly StepString siaNamesakeInsuredID = new StepString(aNamesakeInsuredID);
		public static readonly StepString sipNamesake1 = new StepString(pNamesake1);
		public static readonly StepString sipNamesake2 = new StepString(pNamesake2);
	#endregion
	}
}
