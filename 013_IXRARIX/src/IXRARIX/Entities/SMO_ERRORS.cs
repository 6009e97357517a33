using System;
using System.Runtime.Serialization;

using GEst.Common.Fields;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Entities
{
/// <summary>
/// Справочник дефектов СМО
/// </summary>
	[Serializable]
	public class SMO_ERRORS : IESDataObject
	{
/// <summary>
/// Атрибут ключа
/// </summary>
		public const string aSmoErrorsID = "SmoErrorsID";

/// <summary>
/// Атрибут Код
/// </summary>
		public const string aCode = "Code";

/// <summary>
/// Атрибут Наименование
/// </summary>
		public const string aName = "Name";

/// <summary>
/// Атрибут Размер штрафа
/// </summary>
		public const string aStrafeValue = "StrafeValue";

/// <summary>
/// Атрибут Дата начала
/// </summary>
		public const string aDateBegin = "DateBegin";

/// <summary>
/// Атрибут Лексема суммы
/// </summary>
		public const string aSumLexem = "SumLexem";

/// <summary>
/// Атрибут Дата окончания
/// </summary>
		public const string aDateEnd = "DateEnd";

/// <summary>
/// Атрибут Тип штрафа
/// </summary>
		public const string chStrafeType = "StrafeType";
		
/// <summary>
/// Атрибут Тип размера накладываемых санкций, %
/// </summary>
		public const string chPercentType = "PercentType";

/// <summary>
/// Описание объекта SMO_ERRORS
/// </summary>
		public const string ObjectDescription = "Справочник дефектов СМО";

/// <summary>
/// Сущность объекта SMO_ERRORS
/// </summary>
		public const string _Entity = "IXRARIX.SMO_ERRORS";

/// <summary>
/// Конструктор класса
/// </summary>
		public SMO_ERRORS() : base("IXRARIX.SMO_ERRORS")
		{
		}

		/// <summary>
		/// Keeps the DataName when an empty copy is made. The copy starts with the cached lexem
		/// field unset.
		/// </summary>
		protected SMO_ERRORS(string DataName) : base(DataName) {}

		/// <summary>
		/// Binds a description, an apartment and a key for the three-argument factory.
		/// </summary>
		protected SMO_ERRORS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

/// <summary>
/// Используется в процессе сериализации, когда класс не был установлен для свойства, потому что сериализация этого не сохраняет, и мы просим об этом, чтобы получить правильный класс обратно. Within the serialization process, when the class was not set for the property because the serialization does not save it, and we ask it to get the correct class back.
/// </summary>
		protected SMO_ERRORS(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Must return SMO_ERRORS, because GetInstance casts the result to it.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SMO_ERRORS(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Builds a fresh instance with the same DataName. The CompiledCondition cache is per
			// instance, so the copy recompiles it on first use.
			return new SMO_ERRORS(this.DataName);
		}

/// <summary>
/// Общедоступное свойство атрибута ключа объекта Справочник дефектов СМО
/// </summary>
		public GuidField SmoErrorsID
		{
			get
			{
				// The Guid key is separate from Code. Code is a plain string and nothing here
				// enforces that it is unique.
				return (GuidField)Fields[SMO_ERRORS.aSmoErrorsID];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Справочник дефектов СМО
/// </summary>
		public StringField Code
		{
			get
			{
				return (StringField)Fields[SMO_ERRORS.aCode];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Справочник дефектов СМО
/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[SMO_ERRORS.aName];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Справочник дефектов СМО
/// </summary>
		public DecimalField StrafeValue
		{
			get
			{
				// Required in every StrafeType except 4. InternalValidate enforces this.
				return (DecimalField)Fields[SMO_ERRORS.aStrafeValue];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Справочник дефектов СМО
/// </summary>
		public DateTimeField DateBegin
		{
			get
			{
				return (DateTimeField)Fields[SMO_ERRORS.aDateBegin];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Справочник дефектов СМО
/// </summary>
		public StringField SumLexem
		{
			get
			{
				// Serialized expression text. CompiledCondition parses it once and caches the
				// result.
				return (StringField)Fields[SMO_ERRORS.aSumLexem];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Справочник дефектов СМО
/// </summary>
		public DateTimeField DateEnd
		{
			get
			{
				return (DateTimeField)Fields[SMO_ERRORS.aDateEnd];
			}
		}

/// <summary>
/// Общедоступное свойство выбора Справочник дефектов СМО
/// </summary>
		public ChoiceField StrafeType
		{
			get
			{
				// A choice field whose values are the _StrafeType constants 0 to 4. Value 0 is a
				// fixed amount and value 4 works through SumLexem.
				return (ChoiceField)Fields[SMO_ERRORS.chStrafeType];
			}
		}

/// <summary>
/// Общедоступное свойство выбора Справочник дефектов СМО
/// </summary>
		public ChoiceField PercentType
		{
			get
			{
				// A choice field using the _PercentType constants. It must be null for StrafeType
				// 0 and must be set for types 1 to 3.
				return (ChoiceField)Fields[SMO_ERRORS.chPercentType];
			}
		}

/// <summary>
/// Статический конструктор класса
/// </summary>
		public new static SMO_ERRORS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// A null apartment means the global registry. Otherwise the apartment's scope is
				// used.
				return (SMO_ERRORS)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (SMO_ERRORS)apartment.GetInstance(_Entity, isNew);
			}
		}

		 /// <summary>
		 /// Статический конструктор класса
		 /// </summary>
		 public new static SMO_ERRORS GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// Loads by Guid key, inside the apartment if one is given.
				return (SMO_ERRORS)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (SMO_ERRORS)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		/// <summary>
		/// Marks these attributes as required only during validation, so other contexts do
		/// not demand them. PercentType and StrafeValue are required only for the types that need them.
		/// </summary>
		public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
		{
			GEst.Expression.PathsCollection list = base.GetRequiredAttributes(context);
			if (context is GEst.ValidationContext)
			{
				list.Add(SMO_ERRORS.sichStrafeType);
				if (!StrafeType.IsNull && StrafeType.Value != SMO_ERRORS._StrafeType._0 && StrafeType.Value != SMO_ERRORS._StrafeType._4)
					list.Add(SMO_ERRORS.sichPercentType);
				if (!StrafeType.IsNull && StrafeType.Value != SMO_ERRORS._StrafeType._4)
					list.Add(SMO_ERRORS.siaStrafeValue);
			}
			return list;
		}

		protected override GEst.Common.ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
		{
			// Base errors come first. The keyed indexer below then overwrites any earlier message
			// for the same object and path.
			GEst.Common.ValidateErrorsCollection list = base.InternalValidate(context);
			// When StrafeType is unset, none of the cross-field rules run and only the base and
			// required checks apply.
			if (!StrafeType.IsNull)
			{
				// Type 0 is a fixed value, so a PercentType is contradictory. Both fields get
				// flagged so that either one can be corrected.
				if (StrafeType.Value == SMO_ERRORS._StrafeType._0)
				{
					if (!PercentType.IsNull)
					{
						list[this, SMO_ERRORS.sichStrafeType] = "Часть суммы не может быть указана для фиксированного значения";
						list[this, SMO_ERRORS.sichPercentType] = "Часть суммы не может быть указана для фиксированного значения";
					}
				}
				else if(StrafeType.Value != SMO_ERRORS._StrafeType._4)
				{
					if (PercentType.IsNull)
					{
						list[this, SMO_ERRORS.sichStrafeType] = "Для не фиксированного значения нужно задать способ получения части суммы";
						list[this, SMO_ERRORS.sichPercentType] = "Для не фиксированного значения нужно задать способ получения части суммы";
					}
				}
				// Runs after the branch above. For types 1 to 3 with both fields missing, this
				// message replaces the one already set on StrafeType.
				if ((StrafeType.Value != SMO_ERRORS._StrafeType._4) && (StrafeValue.IsNull))
				{
					list[this, SMO_ERRORS.sichStrafeType] = "Размер штрафа обязательное поле во всех типах, кроме лексемы";
					list[this, SMO_ERRORS.siaStrafeValue] = "Размер штрафа обязательное поле во всех типах, кроме лексемы";
				}
			}
			return list;
		}

		/// <summary>
		/// Caches the parsed SumLexem. It is never reset, so a later change to SumLexem on the same
		/// instance is not reflected.
		/// </summary>
		private GEst.Expression.Lexem lexem;
		/// <summary>
		/// Returns null when SumLexem is empty and nothing is cached. Otherwise it parses on first
		/// access and reuses the result afterwards.
		/// </summary>
		public GEst.Expression.Lexem CompiledCondition
		{
			get
			{
				if (lexem != null)
					return lexem;
				else
					if (SumLexem.IsEmpty)
					return null;
				// Parses the stored XML text into a Lexem. If the text is malformed, the parse
				// exception reaches the caller, and the cache stays null so the next access tries
				// again.
				lexem = (GEst.Expression.Lexem)GEst.Expression.XmlHRSerializer.ReadString(SumLexem.Value);
				return lexem;
			}
		}

/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа объекта Справочник дефектов СМО
/// </summary>
		public static readonly GEst.Expression.StepString siaSmoErrorsID = new GEst.Expression.StepString("SmoErrorsID");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Справочник дефектов СМО
/// </summary>
		public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString("Code");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Справочник дефектов СМО
/// </summary>
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Справочник дефектов СМО
/// </summary>
		public static readonly GEst.Expression.StepString siaStrafeValue = new GEst.Expression.StepString("StrafeValue");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Справочник дефектов СМО
/// </summary>
		public static readonly GEst.Expression.StepString siaDateBegin = new GEst.Expression.StepString("DateBegin");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Справочник дефектов СМО
/// </summary>
		public static readonly GEst.Expression.StepString siaSumLexem = new GEst.Expression.StepString("SumLexem");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Справочник дефектов СМО
/// </summary>
		public static readonly GEst.Expression.StepString siaDateEnd = new GEst.Expression.StepString("DateEnd");

/// <summary>
/// Общедоступное неизменяемое строкой свойство выбора Справочник дефектов СМО
/// </summary>
		public static readonly GEst.Expression.StepString sichStrafeType = new GEst.Expression.StepString("StrafeType");
		
/// <summary>
/// Общедоступное неизменяемое строкой свойство выбора Справочник дефектов СМО
/// </summary>
		public static readonly GEst.Expression.StepString sichPercentType = new GEst.Expression.StepString("PercentType");
	
		/// <summary>
		/// Codes stored in PercentType. The shown code only checks whether PercentType is null,
		/// never which of these values it holds.
		/// </summary>
		public static class _PercentType
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}

		/// <summary>
		/// Codes stored in StrafeType. InternalValidate gives special meaning to 0 (fixed, no
		/// PercentType) and 4 (lexem, no StrafeValue or PercentType required).
		/// </summary>
		public static class _StrafeType
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}

	}
}
