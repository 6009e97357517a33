/*
 * Wraps one "IES.MEDICAL_TREATMENT_TYPE" record as a typed object with read-only properties, each
 * looked up by field name and cast. Load and LoadByKey choose a session-free or a session-bound
 * path depending on whether a Session is passed.
 */
using System;
using System.Data.Common;

using Common.Data;
using CriteriaLinks;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Texts;

namespace MedicalTreatmentModels
{
	/// <summary>
	// Вид медицинской помощи
	/// </summary>
	[System.Serializable]
	public class MedicalTreatmentType : PersistentObjectBase
	{
		/// <summary>
		/// TypeKey belongs to the TreatmentCategory property, whose stored field is named "Type".
		/// </summary>
		public static readonly FieldName MedicalTreatmentTypeIdKey;
		public static readonly FieldName CodeKey;
		public static readonly FieldName NameKey;
		public static readonly FieldName TypeKey;
		public static readonly FieldName ReestrTypeCriteriasKey;

		public MedicalTreatmentType()
			: base("IES.MEDICAL_TREATMENT_TYPE")
		{
		}

		protected MedicalTreatmentType(string DataName)
			: base(DataName)
		{
		}

		protected MedicalTreatmentType(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected MedicalTreatmentType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new MedicalTreatmentType(f, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			return new MedicalTreatmentType(EntityHelper.GetDataName(this));
		}


		/// <summary>
		// ГУИД
		/// </summary>
		public Identifiers.CodeValue MedicalTreatmentTypeId
		{
			get
			{
				// Casts to Identifiers.CodeValue, not the Codes.CodeValue used by
				// TreatmentCategory.
				return (Identifiers.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalTreatmentTypeID");
			}
		}

		/// <summary>
		// Код справочника
		/// </summary>
		public TextValue Code
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");
			}
		}

		/// <summary>
		// Название
		/// </summary>
		public TextValue Name
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");
			}
		}

		public Codes.CodeValue TreatmentCategory
		{
			get
			{
				// Reads the field stored as "Type"; this string must stay in step with TypeKey.
				return (Codes.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Type");
			}
		}

		public EntityCollection ReestrTypeCriterias
		{
			get
			{
				// Cast straight from the field with no ValueConverter.ToEntity step and no setter.
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "ReestrTypeCriterias");
			}
		}

		/// <summary>
		/// With a null session the instance comes from EntityFactory.GetInstance, otherwise from
		/// EntityLoader.Load in that session.
		/// </summary>
		public static MedicalTreatmentType Load(bool f = true, Session s = null)
		{
			if (s == null)
			{
				return (MedicalTreatmentType)EntityFactory.GetInstance("IES.MEDICAL_TREATMENT_TYPE", f);
			}
			return (MedicalTreatmentType)EntityLoader.Load(s, "IES.MEDICAL_TREATMENT_TYPE", f);
		}
		/// <summary>
		/// Without a session the key goes to EntityCreator.CreateByKey, otherwise to
		/// EntityFinder.FindByKey.
		/// </summary>
		public static MedicalTreatmentType LoadByKey(object f, Session s = null)
		{
			if (s == null)
			{
				return (MedicalTreatmentType)EntityCreator.CreateByKey("IES.MEDICAL_TREATMENT_TYPE", f);
			}
			return (MedicalTreatmentType)EntityFinder.FindByKey(s, "IES.MEDICAL_TREATMENT_TYPE", f);
		}

		static MedicalTreatmentType()
		{
			MedicalTreatmentTypeIdKey = new FieldName("MedicalTreatmentTypeID");
			CodeKey = new FieldName("Code");
			NameKey = new FieldName("Name");
			TypeKey = new FieldName("Type");
			ReestrTypeCriteriasKey = new FieldName("ReestrTypeCriterias");
		}
	}
}
