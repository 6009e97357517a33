/*
 * Typed wrapper over the entity "IES.OLD_PERSON". It holds a Guid key; LastName, FirstName,
 * Patronymic, MR and ENP strings; and a Birthday date field, all returned as field objects looked
 * up in Fields by key. It also holds links to a V005_SEX object and an INSURED_POLICY object,
 * which are read and written through Value. Instances come from BaseObject or an Apartment via
 * GetInstance, and the KernelGetObject overrides keep copies typed as OLD_PERSON.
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
	public class OLD_PERSON : IESDataObject
	{	
		public const string aOldPersonID = "OldPersonID";
		public const string aLastName = "LastName";
		public const string aFirstName = "FirstName";
		public const string aPatronymic = "Patronymic";
		public const string aBirthday = "Birthday";
		public const string aMR = "MR";
		public const string aENP = "ENP";
		/// <summary>
		/// Keys prefixed with p name link fields reached through Value, while a-prefixed keys name
		/// scalar fields returned as field objects. The accessors and the step fields below both
		/// follow this prefix split.
		/// </summary>
		public const string pV005Sex = "V005Sex";
		public const string pInsuredPolicy = "InsuredPolicy";
		public const string ObjectDescription = "Сведения о прежних персональных данных застрахованного лица";
		public const string _Entity = "IES.OLD_PERSON";
		public OLD_PERSON() : base("IES.OLD_PERSON") { }
		protected OLD_PERSON(string DataName) : base(DataName) { }
		protected OLD_PERSON(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected OLD_PERSON(SerializationInfo info, StreamingContext context) : base(info, context) {}

		#region Наборы
		#endregion
		#region Обратные ссылки
		#endregion
		#region Методы

		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new OLD_PERSON(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new OLD_PERSON(this.DataName);
		}

#endregion
#region Сгенерированные методы доступа к полям и связям объекта
	#region Поля

		public GuidField OldPersonID { get { return (GuidField)(this.Fields[aOldPersonID]); } }
		public StringField LastName { get { return (StringField)(this.Fields[aLastName]); } }
		public StringField FirstName { get { return (StringField)(this.Fields[aFirstName]); } }
		public StringField Patronymic { get { return (StringField)(this.Fields[aPatronymic]); } }
		public DateTimeField Birthday { get { return (DateTimeField)(this.Fields[aBirthday]); } }
		public StringField MR { get { return (StringField)(this.Fields[aMR]); } }
		public StringField ENP { get { return (StringField)(this.Fields[aENP]); } }
		public V005_SEX V005Sex { get { return (V005_SEX)(this.Fields[pV005Sex].Value); } set { this.Fields[pV005Sex].Value = value; } }
		/// <summary>
		/// Setting InsuredPolicy writes straight into the field's Value with no check beyond the
		/// static type. Reading an unset link returns null rather than throwing.
		/// </summary>
		public INSURED_POLICY InsuredPolicy { get { return (INSURED_POLICY)(this.Fields[pInsuredPolicy].Value); } set { this.Fields[pInsuredPolicy].Value = value; } }
		public static OLD_PERSON GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (OLD_PERSON)BaseObject.GetInstance(_Entity, isNew);
			else
				return (OLD_PERSON)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Looks up an existing object by key: from BaseObject when apartment is null, otherwise
		/// from that Apartment. The result is cast, so an object of another type would throw
		/// InvalidCastException.
		/// </summary>
		public static OLD_PERSON GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (OLD_PERSON)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (OLD_PERSON)apartment.GetInstance(_Entity, primaryKey);
		}

	#endregion
	#endregion	

	#region Шаги идентификации для полей и связей объекта

		/// <summary>
		/// Step fields mirror the key constants one for one, sia for a-keys and sip for p-keys.
		/// Adding a field means adding its key, accessor and step together.
		/// </summary>
		public static readonly StepString siaOldPersonID = new StepString(aOldPersonID);
		public static readonly StepString siaLastName = new StepString(aLastName);
		public static readonly StepString siaFirstName = new StepString(aFirstName);
		public static readonly StepString siaPatronymic = new StepString(aPatronymic);
		public static readonly StepString siaBirthday = new StepString(aBirthday);
		public static readonly StepString siaMR = new StepString(aMR);
		public static readonly StepString siaENP = new StepString(aENP);
		public static readonly StepString sipV005Sex = new StepString(pV005Sex);
		public static readonly StepString sipInsuredPolicy = new StepString(pInsuredPolicy);
	#endregion
	}
}
