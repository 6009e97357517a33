/*
 * Wraps one persisted "IES.POLICY_BLANK" record in a typed entity. Text, id and date getters cast
 * the stored field directly. The two reference fields, ArrivalBox and InsuredPolicy, also have
 * setters and pass through Runtime2.ValueConverter on read and Runtime2.ValueWriter on write. A
 * blank therefore points to a PolicyArrivalBox and to an InsurancePolicyRecord. SetDefaults runs
 * the generic default initialization and then stamps RecordTime with the current clock time. Find
 * and FindByKey follow the same session rule as the other entities: factory or creator without a
 * session, loader or finder with one.
 */
using System;
#pragma warning disable

namespace Insurance.Blanks
{
	// Объект "Хранение бланков"
	[Serializable]
	public class PolicyBlank : Common.Data.PersistentObjectBase
	{
		public  PolicyBlank() : 
				base("IES.POLICY_BLANK")
		{
		}
		
		protected  PolicyBlank(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Used by CreateEntity to wrap an existing definition, session and primary key.
		/// </summary>
		protected  PolicyBlank(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
				: base(od, apartment, pkValue)
		{
		}

		protected  PolicyBlank
    (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		#region Автогенерированный код

		#region Конструкторы

		// Returns an uninitialized instance
		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
		{
			return new PolicyBlank(definition, session, primaryKey);
		}

		// Returns initialized instance
		protected override EntityModels.EntityInstance CreateCopy()
		{
			// The copy is built from this instance's data name, not the fixed literal.
			return new PolicyBlank(Runtime2.EntityHelper.GetDataName(this));
		}

		#endregion

		#region Attributes

		#region Integer
		#region Identifier

		#region Get

		// PolicyBlankID
		public Types.IdValue PolicyBlankId()
		{
			// The string must match PolicyBlankIdField; a wrong type in the field makes the cast
			// throw.
			return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolicyBlankID")));
		}

		#endregion

		#endregion

		#endregion

		#region String
		#region Text

		#region Get

		// PolicyNumber
		public TextValues.TextValue PolicyNumber()
		{
			return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolicyNumber")));
		}

		// BlankNumber
		public TextValues.TextValue BlankNumber()
		{
			return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "BlankNumber")));
		}

		#endregion

		#endregion

		#endregion

		#region Date
		#region Time

		#region Get

		// RecordTime
		public DateValues.DateValue RecordTime()
		{
			// RecordTime is filled in by SetDefaults, so a freshly defaulted blank already has a
			// value here.
			return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "RecordTime")));
		}

		#endregion

		#endregion

		#endregion

		#region Refs

		#region Get

		// PolicyArrivalBox
		public Insurance.Arrivals.PolicyArrivalBox ArrivalBox()
		{
			// Unlike the scalar getters, reference getters convert the raw field with
			// ValueConverter before casting. The method is called ArrivalBox, but the field name
			// is "PolicyArrivalBox".
			return (Insurance.Arrivals.PolicyArrivalBox)Runtime2.ValueConverter.Convert(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolicyArrivalBox"));
		}

		#endregion

		#region Set

		// PolicyArrivalBox
		public void SetArrivalBox(Insurance.Arrivals.PolicyArrivalBox value)
		{
			// Writes into the same "PolicyArrivalBox" field the getter reads, so both literals and
			// PolicyArrivalBoxField must stay identical.
			Runtime2.ValueWriter.Write(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolicyArrivalBox"), value);
		}

		#endregion

		#region Get

		// InsuredPolicy
		public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy()
		{
			// Converted like ArrivalBox, then cast to InsurancePolicyRecord.
			return (App.InsurancePolicy.InsurancePolicyRecord)Runtime2.ValueConverter.Convert(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredPolicy"));
		}

		#endregion

		#region Set

		// InsuredPolicy
		public void SetInsuredPolicy(App.InsurancePolicy.InsurancePolicyRecord value)
		{
			// Writes the policy reference into the "InsuredPolicy" field read by InsuredPolicy().
			Runtime2.ValueWriter.Write(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredPolicy"), value);
		}

		#endregion

		#endregion

		#endregion
		#region Сущности

		#region Открыть

		/// <summary>
		/// A null session creates the entity through EntityFactory; otherwise EntityLoader loads it
		/// in that session, passing initialize through.
		/// </summary>
		public static PolicyBlank Find(bool initialize = true, Domain.Session session = null)
		{
			if (session == null)
				return (PolicyBlank)Runtime2.EntityFactory.Create("IES.POLICY_BLANK", initialize);
			return (PolicyBlank)Runtime2.EntityLoader.Load(session, "IES.POLICY_BLANK", initialize);
		}

		// Открывает сущность с заданным идентификатором, PolicyBlankID
		public static PolicyBlank FindByKey(object key, Domain.Session session = null)
		{
			// Opens the blank by its PolicyBlankID key, through the creator without a session or
			// the finder with one.
			if (session == null)
				return (PolicyBlank)Runtime2.EntityCreator.Open("IES.POLICY_BLANK", key);
			return (PolicyBlank)Runtime2.EntityFinder.Find(session, "IES.POLICY_BLANK", key);
		}

		#endregion

		#region Hook methods

		// Вызывается в конструкторе по умолчанию для инициализации Attributes
		protected override void SetDefaults()
		{
			// Generic defaults are applied first. RecordTime is written afterwards, so the
			// timestamp is the last value this method puts in that field.
			Runtime2.DefaultsInitializer.Initialize(this);
			// RecordTimeReader yields the field, and DateWriter stores Clock.Now() in it. Each
			// defaulted blank thus records the moment its defaults were set.
			Runtime2.DateWriter.Write(Runtime2.RecordTimeReader.Read(this), Runtime2.Clock.Now());
		}

		#endregion
		
		#region Deprecated



		#endregion
		#endregion
		#region Static

		public static readonly FieldNames.FieldName PolicyBlankIdField = new FieldNames.FieldName("PolicyBlankID");
		public static readonly FieldNames.FieldName PolicyNumberField = new FieldNames.FieldName("PolicyNumber");
		public static readonly FieldNames.FieldName RecordTimeField = new FieldNames.FieldName("RecordTime");
		public static readonly FieldNames.FieldName BlankNumberField = new FieldNames.FieldName("BlankNumber");
		public static readonly FieldNames.FieldName PolicyArrivalBoxField = new FieldNames.FieldName("PolicyArrivalBox");
		public static readonly FieldNames.FieldName InsuredPolicyField = new FieldNames.FieldName("InsuredPolicy");
		#endregion
		#endregion
	}
}
#pragma warning restore
