/*
 * Defines the temporary policy entity, stored under data name "IES.TEMP_POLICY" and built on
 * Policy. Its static helpers create or find an instance, using the session-bound loader or finder
 * when a session is passed and the global factory or creator otherwise. Its validation overrides
 * add number and status rules for check contexts. They also treat the policy number specially when
 * the policy type is the F008 entry with code 2.
 */
using System;
using Data2;
using Domain;
using EntityModels;
using Insurance.Policies;
using Runtime2;

namespace Policies2
{
	/// <summary>
	/// Временный полис
	/// </summary>
	[Serializable]
	public class TempPolicy2 : Policy
	{
		/// <summary>
		/// Key looked up in "IES.F008_OMS_TYPE" by ValidateNumber to recognise the policy type that
		/// changes how Number is checked.
		/// </summary>
		private const int TempPolicyTypeCode = 2;

		public TempPolicy2() : base("IES.TEMP_POLICY") { }
		protected TempPolicy2(string DataName) : base(DataName) { }
		protected TempPolicy2(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue) { }
		#region Serialization support

		protected TempPolicy2(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		#endregion Serialization support

		#region Overrides

		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new TempPolicy2(od, apartment, pkValue);
		}

		protected override EntityInstance CreateCopy()
		{
			return new TempPolicy2(EntityHelper.GetDataName(this));
		}

		#endregion Overrides

		/// <summary>
		/// Создает новый экземпляр объекта 
		/// </summary>
		/// <param name="fill">Создать поля объекта</param>
		/// <param name="_Apartment">Слой данных</param>
		/// <returns>ссылка на созданный объект</returns>
		public new static TempPolicy2 GetOrCreate(bool fill = true, Session _Apartment = null)
		{
			if (_Apartment == null)
				return (TempPolicy2)EntityFactory.CreateInstance("IES.TEMP_POLICY", fill);
			else
				return (TempPolicy2)EntityLoader.CreateObject(_Apartment, "IES.TEMP_POLICY", fill);
		}

		/// <summary> Создает новый экземпляр объекта на основе CoreObject
		/// </summary>
		/// <param name="sourceCore">CoreObject</param>
		/// <param name="_Apartment">Слой данных</param>
		/// <returns>ссылка на созданный объект</returns>
		public static TempPolicy2 FindByKey2(object sourceCore, Session _Apartment = null)
		{
			if (_Apartment == null)
				return (TempPolicy2)EntityCreator.Find("IES.TEMP_POLICY", sourceCore);
			else
				return (TempPolicy2)EntityFinder.Find(_Apartment, "IES.TEMP_POLICY", sourceCore);
		}

		public override RuleSets.ValidationResult GetValidationRules(RuleContexts.ValidationContext condition)
		{
			RuleSets.ValidationResult errs = RuleBuilder.Build(this, condition);
			// Only the CheckContexts variant of the context gets the number and current status
			// members appended; for any other context the built rules are returned unchanged.
			if (condition is CheckContexts.ValidationContext)
			{
				MemberAppender.Append(errs, Policy.numberKey);
				MemberAppender.Append(errs, Policy.currentStatusKey);
			}
			return errs;
		}

		protected override Checks.ValidationResult ValidateNumber(CheckContexts.ValidationContext tfmCond)
		{
			Checks.ValidationResult errs = CheckRunner.Run(this, tfmCond);
			// The null check runs before the comparison, and the F008 entry with code 2 is fetched
			// from CurrentSession on every call.
			if (TypeFields.GetPolicyType(this) != null &&
				ValueComparer.AreEqual(TypeFields.GetPolicyType(this), EntityFinder.Find(CurrentSession, "IES.F008_OMS_TYPE", TempPolicyTypeCode)))
			{
				// A filled Number is validated as a field; an empty one gets a message on
				// numberKey saying the fund will set the number.
				if (ValueChecks.HasValue(NumberFields.GetNumber(this)))
					CheckBuilder.AddField(errs, this, "Number");
				else
					CheckMessages.Add(errs, this, Policy.numberKey, "Номер полиса будет установлен фондом.");
			}
			return errs;
		}
	}
}
