/*
 * Describes a document attached to a claim: an identifier, content held as text, a name, a date, a
 * Type choice and a link back to a CLAIM. As in the claim entity, every property indexes the base
 * Fields collection by its name constant, link properties cast the stored Value, and GetInstance
 * resolves _Entity through the base cache or a given Apartment. The nested _Type class gives named
 * constants for the integer values of the Type choice.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

using RaldaVia.Entities;

using IXRARIX.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Прикрепленные документы. Сущность.
	/// </summary>
	[Serializable]
	public class CLAIM_ATTACHMENT_DOC : IESDataObject
	{
		#region Класс

		#region Атрибуты

		public const string aClaimAttachmentDocID = "ClaimAttachmentDocID";
		/// <summary>
		/// Content is kept in a StringField, so whatever is stored must already be a string when it
		/// is assigned.
		/// </summary>
		public const string aContentB64 = "ContentB64";
		public const string aName = "Name";
		public const string aDate = "Date";

		#endregion

		#region Выборы

		/// <summary>
		/// Key of the choice field. Its permitted integers appear as constants in _Type below.
		/// </summary>
		public const string chType = "Type";

		#endregion

		#region Связи

		/// <summary>
		/// Key of the link to the owning CLAIM.
		/// </summary>
		public const string pClaim = "Claim";

		#endregion

		#region Классы агрегации
		#endregion

		#region Коллекции
		#endregion

		#region Константы класса

		public const string ObjectDescription = "Прикрепленные документы";
		public const string _Entity = "IXRARIX.CLAIM_ATTACHMENT_DOC";

		#endregion

		#endregion

		public CLAIM_ATTACHMENT_DOC()
			: base(_Entity)
		{ }
		protected CLAIM_ATTACHMENT_DOC(string DataName)
			: base(DataName)
		{ }
		protected CLAIM_ATTACHMENT_DOC(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{ }
		protected CLAIM_ATTACHMENT_DOC(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Factory hook: it returns this subclass, so objects built by the framework from a
		/// description, apartment and key stay CLAIM_ATTACHMENT_DOC.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CLAIM_ATTACHMENT_DOC(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new CLAIM_ATTACHMENT_DOC(DataName);
		}

		#region Свойства

		#region Атрибуты

		public GuidField ClaimAttachmentDocID { get { return (GuidField)this.Fields[aClaimAttachmentDocID]; } }
		public StringField ContentB64 { get { return (StringField)this.Fields[aContentB64]; } }
		public StringField Name { get { return (StringField)this.Fields[aName]; } }
		public DateTimeField Date { get { return (DateTimeField)this.Fields[aDate]; } }

		#endregion

		#region Выборы

		/// <summary>
		/// Returns the ChoiceField itself rather than its value; compare its value against the
		/// _Type constants.
		/// </summary>
		public ChoiceField Type { get { return (ChoiceField)this.Fields[chType]; } }

		#endregion

		#region Связи

		/// <summary>
		/// Setting Claim writes the object into the field's Value. Reading casts it back, so a
		/// stored object of another type throws InvalidCastException.
		/// </summary>
		public CLAIM Claim { get { return (CLAIM)this.Fields[pClaim].Value; } set { this.Fields[pClaim].Value = value; } }

		#endregion

		#region Классы агрегации
		#endregion

		#region Коллекции
		#endregion
		#endregion


		#region Проверки
		#endregion

		#region Пути выражения атрибутов

		#region Атрибуты
		public static readonly StepString siaClaimAttachmentDocID = new StepString("ClaimAttachmentDocID");
		public static readonly StepString siaContentB64 = new StepString("ContentB64");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaDate = new StepString("Date");

		#endregion

		#region Выборы
		/// <summary>
		/// Holds the same text as chType; the two must stay in step.
		/// </summary>
		public static readonly StepString sichType = new StepString("Type");
		#endregion

		#region Связи
		public static readonly StepString sipClaim = new StepString("Claim");
		#endregion

		#region Классы
		#endregion

		#region Коллекции
		#endregion
		#endregion

		#region Пути выражения объектов

		#endregion
		#region Статические методы

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="isNew">Новый объект или уже существующий в БД</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого объекта(для WEB сервисов)</param>
		public static CLAIM_ATTACHMENT_DOC GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment sends the request to the base cache; otherwise the apartment
			// creates or finds the object. With no arguments this overload is chosen and isNew is
			// true.
			if (apartment == null)
				return (CLAIM_ATTACHMENT_DOC)GetInstance(_Entity, isNew);
			else
				return (CLAIM_ATTACHMENT_DOC)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="primaryKey">Первичный ключ запрашиваемого объекта</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого экземпляра объекта(для WEB сервисов)</param>
		public static CLAIM_ATTACHMENT_DOC GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Looks an existing object up by key, through the given apartment when there is one.
			if (apartment == null)
				return (CLAIM_ATTACHMENT_DOC)GetInstance(_Entity, primaryKey);
			else
				return (CLAIM_ATTACHMENT_DOC)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region Значения выборов

		/// <summary>
		/// Named constants for the Type choice, one per value from 0 to 3, so code can avoid bare
		/// numbers.
		/// </summary>
		public static class _Type
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}

		#endregion
	}
}
