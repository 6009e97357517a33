/*
 * Defines the persisted entity "IES.VALIDATE_ATTACHMENT_LEXEM": a criterion with a date range, a
 * description, an error text, a MakeCode flag, a choice-valued ValidateType and a Condition stored
 * as a serialized expression string. CompiledCondition turns that string into a Lexem through
 * XmlHRSerializer and caches the result in a private field. Validation parses the condition again
 * and requires MakeCode to be set when the expression cannot be evaluated. Initialize starts
 * MakeCode at false, so that requirement is met only when someone sets it explicitly.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using ZENDATRA.Entities;
using RaldaVia.Entities;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Критерий валидации прикреплений
	/// </summary>
	[Serializable]
	public class VALIDATE_ATTACHMENT_LEXEM : IESDataObject
	{
		public const string aValidateAttachmentLexemID = "ValidateAttachmentLexemID";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		public const string aDescription = "Description";
		public const string aCondition = "Condition";
		public const string aMakeCode = "MakeCode";
		public const string aError = "Error";
		public const string chValidateType = "ValidateType";
		public const string ObjectDescription = "Критерий валидации прикреплений";
		public const string _Entity = "IES.VALIDATE_ATTACHMENT_LEXEM";
		/// <summary>
		/// Holds the Lexem parsed by CompiledCondition; it stays null until a non-empty Condition
		/// has been read through that property.
		/// </summary>
		private Lexem lexem;
		public static readonly StepString siaValidateAttachmentLexemID = new StepString("ValidateAttachmentLexemID");
		public static readonly StepString siaDateBegin = new StepString("DateBegin");
		public static readonly StepString siaDateEnd = new StepString("DateEnd");
		public static readonly StepString siaDescription = new StepString("Description");
		public static readonly StepString siaCondition = new StepString("Condition");
		public static readonly StepString siaMakeCode = new StepString("MakeCode");
		public static readonly StepString siaError = new StepString("Error");
		public static readonly StepString sichValidateType = new StepString("ValidateType");

		public VALIDATE_ATTACHMENT_LEXEM() : base(_Entity) { }

		protected VALIDATE_ATTACHMENT_LEXEM(string DataName) : base(DataName) { }

		protected VALIDATE_ATTACHMENT_LEXEM(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) { }

		protected VALIDATE_ATTACHMENT_LEXEM(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// The factory overrides must return this class, or the casts in GetInstance would throw
		/// for framework-created objects.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new VALIDATE_ATTACHMENT_LEXEM(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new VALIDATE_ATTACHMENT_LEXEM(DataName);
		}

		public GuidField ValidateAttachmentLexemID => (GuidField)Fields[aValidateAttachmentLexemID];

		public DateTimeField DateBegin => (DateTimeField)Fields[aDateBegin];

		public DateTimeField DateEnd => (DateTimeField)Fields[aDateEnd];

		public StringField Description => (StringField)Fields[aDescription];

		public StringField Condition => (StringField)Fields[aCondition];

		public BoolField MakeCode => (BoolField)Fields[aMakeCode];

		public StringField Error => (StringField)Fields[aError];

		public ChoiceField ValidateType => (ChoiceField)Fields[chValidateType];

		public static VALIDATE_ATTACHMENT_LEXEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (VALIDATE_ATTACHMENT_LEXEM)GetInstance(_Entity, isNew);
			return (VALIDATE_ATTACHMENT_LEXEM)apartment.GetInstance(_Entity, isNew);
		}

		public static VALIDATE_ATTACHMENT_LEXEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (VALIDATE_ATTACHMENT_LEXEM)GetInstance(_Entity, primaryKey);
			return (VALIDATE_ATTACHMENT_LEXEM)apartment.GetInstance(_Entity, primaryKey);
		}

		#region справочные _values

		public static class _ValidateType
		{
			public const int _0 = 0;
			public const int _1 = 1;
        }

		#endregion справочные _values

		#region Методы

		/// <summary>
		/// Returns the cached Lexem when one exists. For an empty Condition it returns null without
		/// caching, so a Condition set later is still parsed. Otherwise it deserializes
		/// Condition.Value and keeps the result for later calls.
		/// </summary>
		public Lexem CompiledCondition
		{
			get
			{
				if (lexem != null)
					return lexem;

				if (Condition.IsEmpty)
					return null;

				lexem = (Lexem)XmlHRSerializer.ReadString(Condition.Value);
				return lexem;
			}
		}

		/// <summary>
		/// Base errors come first and are extended, not replaced. The condition is deserialized
		/// afresh here rather than through CompiledCondition, so the check uses the current
		/// Condition text and leaves the cache untouched.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection errors = base.InternalValidate(context);

			if (!Condition.IsEmpty)
			{
				var lex = (Lexem)GEst.Expression.XmlHRSerializer.ReadString(Condition.Value);

				// Example: a condition whose Lexem reports CanEvaluate false, with MakeCode false,
				// adds an error against the MakeCode attribute. The same condition with MakeCode
				// true, or any condition that can be evaluated, passes.
				if (!lex.CanEvaluate && !MakeCode.Value)
					errors[this, siaMakeCode] = "Обязательно для данного фильтра";
            }

			return errors;
		}

		/// <summary>
		/// Base setup runs first and MakeCode is then forced to false, so a condition that cannot
		/// be evaluated fails validation until MakeCode is set to true.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			MakeCode.Value = false;
		}

		#endregion
	}
}
