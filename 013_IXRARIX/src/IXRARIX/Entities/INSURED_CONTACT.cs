/*
 * Defines the contact data object of an insured person: attribute-name constants and their step
 * forms, typed accessors over the inherited Fields store, links to a CONTACT_TYPE and an INSURED,
 * and the same factory pattern as INSURED. It overrides no initialization, calculation or
 * validation, so all such behavior comes from IESDataObject.
 */
using System;
using GEst.Common;
using GEst;
using GEst.Description;
using GEst.Expression;
namespace IXRARIX.Entities
{
	#region class INSURED_CONTACT
	[Serializable()]
	/// <summary>
	/// Объект данных "Контакты застрахованного".
	/// </summary>
	public class INSURED_CONTACT: IESDataObject
	{
		#region Фиксированные строковые значения
		/// <summary>
		/// Keys into Fields; those starting with p name the linked objects read through ContactType
		/// and Insured.
		/// </summary>
		public const string aInsuredContactID = @"InsuredContactID";
		public const string aContact = @"Contact";
		public const string aCorrectNumber = @"CorrectNumber";
		public const string pContactType = @"ContactType";
		public const string pInsured = @"Insured";
		public const string ObjectDescription = @"Контакты застрахованного";
		/// <summary>
		/// Entity name used by both GetInstance overloads; it matches the public constructor's
		/// argument.
		/// </summary>
		public const string _Entity = "IES.INSURED_CONTACT";
		#endregion
		#region Фиксированные степы
		public static readonly StepString siaInsuredContactID = new StepString(aInsuredContactID);
		public static readonly StepString siaContact = new StepString(aContact);
		public static readonly StepString siaCorrectNumber = new StepString(aCorrectNumber);
		public static readonly StepString sipContactType = new StepString(pContactType);
		public static readonly StepString sipInsured = new StepString(pInsured);
		#endregion
		#region Значения перечислений
		#endregion
		#region Конструкторы
		public INSURED_CONTACT() : base("IES.INSURED_CONTACT") { }
		protected INSURED_CONTACT(string DataName) : base(DataName) { }
		protected INSURED_CONTACT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected INSURED_CONTACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		#endregion
		#region Переопределение функций родителя
		/// <summary>
		/// Factory hooks that make the base build INSURED_CONTACT objects, whether it re-creates
		/// one by data name or loads one by description, apartment and key.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new INSURED_CONTACT(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new INSURED_CONTACT(DataName); }
		#endregion
		#region Поля
		public GEst.Common.Fields.GuidField InsuredContactID
		{
			get {return ((GEst.Common.Fields.GuidField) Fields[aInsuredContactID]);}
		}
		public GEst.Common.Fields.StringField Contact
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aContact]);}
		}
		public GEst.Common.Fields.StringField CorrectNumber
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aCorrectNumber]);}
		}
		#endregion
		#region Свойства связи с родителем
		public CONTACT_TYPE ContactType
		{
			get {return (CONTACT_TYPE) Fields[pContactType].Value;}
			set {Fields[pContactType].Value = value;}
		}
		/// <summary>
		/// Link to an INSURED object. Setting it stores that object as the field value, and a null
		/// value casts to null.
		/// </summary>
		public INSURED Insured
		{
			get {return (INSURED) Fields[pInsured].Value;}
			set {Fields[pInsured].Value = value;}
		}
		#endregion
		#region Свойства вложенных коллекций
		#endregion
		#region Методы фабрики
		/// <summary>
		/// Without an apartment the global BaseObject factory is used, otherwise the apartment's. A
		/// bool picks a new or existing instance, and any other argument is taken as a primary key.
		/// The cast throws InvalidCastException if the entity yields another type.
		/// </summary>
		public static INSURED_CONTACT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) { return (apartment == null) ? ((INSURED_CONTACT) BaseObject.GetInstance(_Entity,isNew)) : (INSURED_CONTACT) apartment.GetInstance(_Entity, isNew);}
		public static INSURED_CONTACT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null) { return (apartment == null) ? ((INSURED_CONTACT) BaseObject.GetInstance(_Entity,primaryKey)) : (INSURED_CONTACT) apartment.GetInstance(_Entity, primaryKey);}

		#endregion
		#region Переопределение методов инициализации и валидации
		#endregion
	}
	#endregion
}
