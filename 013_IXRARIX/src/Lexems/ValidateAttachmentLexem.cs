using System;
using Codes;
using Common.Data;
using Data2;
using Dates;
using Domain;
using EntityModels;
using FieldNames;
using Flags;
using Kinds;
using Runtime2;
using Texts;
using Types;

namespace Lexems
{
	/// <summary>
	/// Лексема валидации вложенности
	/// </summary>
	[Serializable]
	public class ValidateAttachmentLexem : PersistentObjectBase
	{
		/// <summary>
		/// Binds the entity to IES.VALIDATE_ATTACHMENT_LEXEM; the other constructors take the data
		/// name from the caller.
		/// </summary>
		public ValidateAttachmentLexem() : base("IES.VALIDATE_ATTACHMENT_LEXEM") { }
		protected ValidateAttachmentLexem(string DataName) : base(DataName) { }
		protected ValidateAttachmentLexem(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue) { }

		#region Serialization support

		protected ValidateAttachmentLexem(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		#endregion Serialization support

		#region Overrides

		/// <summary>
		/// Called by the data layer so loaded rows become ValidateAttachmentLexem instances.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new ValidateAttachmentLexem(od, apartment, pkValue);
		}

		/// <summary>
		/// A copy keeps the data name of this instance.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new ValidateAttachmentLexem(EntityHelper.GetDataName(this));
		}

		#endregion Overrides

		#region Свойство ValidateAttachmentLexemID(опорный ключ, класс: IXRARIX.VALIDATE_ATTACHMENT_LEXEM)

		/// <summary>
		/// Класс: IES.VALIDATE_ATTACHMENT_LEXEM
		/// </summary>
		public static readonly FieldName validateAttachmentLexemIdKey = new FieldName("ValidateAttachmentLexemID");

		/// <summary>
		///  Возвращает свойство ValidateAttachmentLexemID (опорный ключ, класс: IES.VALIDATE_ATTACHMENT_LEXEM)
		/// </summary>
		public IdValue ValidateAttachmentLexemId { get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ValidateAttachmentLexemID"); } }

		#endregion

		#region Свойство DateBegin(IXRARIX.VALIDATE_ATTACHMENT_LEXEM)

		/// <summary>
		/// Класс: IES.VALIDATE_ATTACHMENT_LEXEM
		/// </summary>
		public static readonly FieldName dateBeginKey = new FieldName("DateBegin");

		/// <summary>
		///  Возвращает свойство DateBegin (класс: IES.VALIDATE_ATTACHMENT_LEXEM)
		/// </summary>
		public DateValue DateBegin { get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateBegin"); } }

		#endregion

		#region Свойство DateEnd(IXRARIX.VALIDATE_ATTACHMENT_LEXEM)

		/// <summary>
		/// Класс: IES.VALIDATE_ATTACHMENT_LEXEM
		/// </summary>
		public static readonly FieldName dateEndKey = new FieldName("DateEnd");

		/// <summary>
		///  Возвращает свойство DateEnd (класс: IES.VALIDATE_ATTACHMENT_LEXEM)
		/// </summary>
		public DateValue DateEnd { get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateEnd"); } }

		#endregion

		#region Свойство Description(IXRARIX.VALIDATE_ATTACHMENT_LEXEM)

		/// <summary>
		/// Класс: IES.VALIDATE_ATTACHMENT_LEXEM
		/// </summary>
		public static readonly FieldName descriptionKey = new FieldName("Description");

		/// <summary>
		///  Возвращает свойство Description (класс: IES.VALIDATE_ATTACHMENT_LEXEM)
		/// </summary>
		public TextValue Description { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Description"); } }

		#endregion

		#region Свойство Condition(IXRARIX.VALIDATE_ATTACHMENT_LEXEM)

		/// <summary>
		/// Класс: IES.VALIDATE_ATTACHMENT_LEXEM
		/// </summary>
		public static readonly FieldName conditionKey = new FieldName("Condition");

		/// <summary>
		///  Возвращает свойство Condition (класс: IES.VALIDATE_ATTACHMENT_LEXEM)
		/// </summary>
		public TextValue Condition { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Condition"); } }

		#endregion

		#region Свойство MakeCode(IXRARIX.VALIDATE_ATTACHMENT_LEXEM)

		/// <summary>
		/// Класс: IES.VALIDATE_ATTACHMENT_LEXEM
		/// </summary>
		public static readonly FieldName makeCodeKey = new FieldName("MakeCode");

		/// <summary>
		///  Возвращает свойство MakeCode (класс: IES.VALIDATE_ATTACHMENT_LEXEM)
		/// </summary>
		public FlagValue MakeCode { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MakeCode"); } }

		#endregion

		#region Свойство Error(IXRARIX.VALIDATE_ATTACHMENT_LEXEM)

		/// <summary>
		/// Класс: IES.VALIDATE_ATTACHMENT_LEXEM
		/// </summary>
		public static readonly FieldName errorKey = new FieldName("Error");

		/// <summary>
		///  Возвращает свойство Error (класс: IES.VALIDATE_ATTACHMENT_LEXEM)
		/// </summary>
		public TextValue Error { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Error"); } }

		#endregion

		#region Свойство ValidateType(IXRARIX.VALIDATE_ATTACHMENT_LEXEM)

		/// <summary>
		/// Класс: IES.VALIDATE_ATTACHMENT_LEXEM
		/// </summary>
		public static readonly FieldName validateTypeKey = new FieldName("ValidateType");

		/// <summary>
		///  Возвращает свойство ValidateType (класс: IES.VALIDATE_ATTACHMENT_LEXEM)
		/// </summary>
		public CodeValue ValidateType { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ValidateType"); } }

		#endregion

		/// <summary>
		/// Создает новый экземпляр объекта 
		/// </summary>
		/// <param name="fill">Создать поля объекта</param>
		/// <param name="_Apartment">Слой данных</param>
		/// <returns>ссылка на созданный объект</returns>
		public static ValidateAttachmentLexem GetOrCreate(bool fill = true, Session _Apartment = null)
		{
			// Without a session the instance comes from the factory; with one it is created inside
			// that session.
			if (_Apartment == null)
				return (ValidateAttachmentLexem)EntityFactory.CreateInstance("IES.VALIDATE_ATTACHMENT_LEXEM", fill);
			else
				return (ValidateAttachmentLexem)EntityLoader.CreateObject(_Apartment, "IES.VALIDATE_ATTACHMENT_LEXEM", fill);
		}

		/// <summary> Создает новый экземпляр объекта на основе CoreObject
		/// </summary>
		/// <param name="sourceCore">CoreObject</param>
		/// <param name="_Apartment">Слой данных</param>
		/// <returns>ссылка на созданный объект</returns>
		public static ValidateAttachmentLexem FindByKey(object sourceCore, Session _Apartment = null)
		{
			// Without a session the lookup goes through EntityCreator; with one it is limited to
			// that session.
			if (_Apartment == null)
				return (ValidateAttachmentLexem)EntityCreator.Find("IES.VALIDATE_ATTACHMENT_LEXEM", sourceCore);
			else
				return (ValidateAttachmentLexem)EntityFinder.Find(_Apartment, "IES.VALIDATE_ATTACHMENT_LEXEM", sourceCore);
		}

		#region Свойство ParentLexem

		/// <summary>
		/// Cache for ParentLexem; stays null until the first successful lookup.
		/// </summary>
		private ItemKind parentLexem;

		/// <summary>
		///  Возвращает родительскую лексему (значение кэшируется)
		/// </summary>
		public ItemKind ParentLexem
		{
			// The result is kept after the first lookup, so a later change of the parent code is
			// not reflected in this instance.
			get
			{
				// The cached value is returned first, before the parent code is read again.
				if (parentLexem != null)
					return parentLexem;
				// An empty parent code gives null and nothing is cached, so every call checks the
				// code again.
				if (EmptyChecks.IsEmpty(LexemFields.GetParentCode(this)))
					return null;
				// The parent code is looked up by its text form; a lookup that returns null is not
				// cached and is retried on the next call.
				parentLexem = (ItemKind)KindLookup.Find(StringFormatter.ToText(LexemFields.GetParentCode(this)));
				return parentLexem;
			}
		}

		#endregion
	}
}
