/*
 * Wraps one record of the "IES.INSURED_CHECK_CRITERIA" entity as a typed object whose properties
 * each look up a field by name in the instance's field set and cast it. Only the three entity
 * references can be written, through ValueWriter, and they are read back through
 * ValueConverter.ToEntity. Load and LoadByKey choose a session-free or a session-bound path
 * depending on whether a Session is passed.
 */
using System;
using System.Data.Common;

using Common.Data;
using Data2;
using Domain;
using EntityLinks;
using EntityModels;
using FieldNames;
using Flags;
using Runtime2;
using Texts;
using Types;

namespace InsuranceCheckModels
{
	[System.Serializable]
	public class InsuredCheckCriteria : PersistentObjectBase
	{
		/// <summary>
		/// Filled once by the static constructor; each key's string must match its property's field
		/// name exactly, case included, e.g. "IsCheckFIODR" for IsCheckFiodr.
		/// </summary>
		public static readonly FieldName PolicyCheckCriteriaIdKey;
		public static readonly FieldName LexemListKey;
		public static readonly FieldName IsCheckFiodrKey;
		public static readonly FieldName IsCheckDatesKey;
		public static readonly FieldName IsCheckSerialNumberKey;
		public static readonly FieldName IsCheckSmoKey;
		public static readonly FieldName CommentKey;
		public static readonly FieldName BaseEntityKey;
		public static readonly FieldName QueryEntityKey;
		public static readonly FieldName ExpertiseEntityKey;

		/// <summary>
		/// Always binds to the "IES.INSURED_CHECK_CRITERIA" data name; the protected constructor
		/// below lets a caller pass another name.
		/// </summary>
		public InsuredCheckCriteria()
			: base("IES.INSURED_CHECK_CRITERIA")
		{
		}

		protected InsuredCheckCriteria(string DataName)
			: base(DataName)
		{
		}

		protected InsuredCheckCriteria(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor; it hands the serialized state to the base unchanged.
		/// </summary>
		protected InsuredCheckCriteria(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Returns this class rather than the base type, so instances made through this override
		/// keep the typed properties.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new InsuredCheckCriteria(f, s, ap);
		}

		/// <summary>
		/// Reuses this instance's data name instead of the default, so copying an object built with
		/// a custom name keeps that name.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new InsuredCheckCriteria(EntityHelper.GetDataName(this));
		}


		/// <summary>
		//Варианты проверки полиса застрахованного лица
		/// </summary>
		public IdValue PolicyCheckCriteriaId
		{
			get
			{
				// The field is found by string on every access; if it holds another value type,
				// the cast throws InvalidCastException here.
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PolicyCheckCriteriaID");
			}
		}

		/// <summary>
		//Перечень проверок реестра застрахованных лиц
		/// </summary>
		public TextValue LexemList
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LexemList");
			}
		}

		public FlagValue IsCheckFiodr
		{
			get
			{
				return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsCheckFIODR");
			}
		}

		public FlagValue IsCheckDates
		{
			get
			{
				return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsCheckDates");
			}
		}

		public FlagValue IsCheckSerialNumber
		{
			get
			{
				return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsCheckSerialNumber");
			}
		}

		public FlagValue IsCheckSmo
		{
			get
			{
				return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsCheckSMO");
			}
		}

		public TextValue Comment
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Comment");
			}
		}

		/// <summary>
		///Ссылка на сущность содержащую свойства для действия c объектом
		/// </summary>
		public EntityCollection BaseEntity
		{
			get
			{
				// Unlike the scalar getters, the raw field goes through ValueConverter.ToEntity
				// before the cast.
				return (EntityCollection)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "BaseEntity"));
			}
			set
			{
				// Hands the looked-up field object and the new collection to ValueWriter.SetValue;
				// the field itself is not replaced.
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "BaseEntity"), value);
			}
		}

		/// <summary>
		///Ссылка на сущность содержащую запрос к сервису решений
		/// </summary>
		public EntityCollection QueryEntity
		{
			get
			{
				return (EntityCollection)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "QueryEntity"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "QueryEntity"), value);
			}
		}

		/// <summary>
		///Ссылка на сущность содержащую данные экспертизы и решений
		/// </summary>
		public EntityCollection ExpertiseEntity
		{
			get
			{
				return (EntityCollection)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseEntity"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseEntity"), value);
			}
		}

		/// <summary>
		/// With no session the instance comes from EntityFactory.GetInstance, otherwise from
		/// EntityLoader.Load in that session; f is forwarded unchanged either way.
		/// </summary>
		public static InsuredCheckCriteria Load(bool f = true, Session s = null)
		{
			if (s == null)
			{
				return (InsuredCheckCriteria)EntityFactory.GetInstance("IES.INSURED_CHECK_CRITERIA", f);
			}
			return (InsuredCheckCriteria)EntityLoader.Load(s, "IES.INSURED_CHECK_CRITERIA", f);
		}
		/// <summary>
		/// Same split as Load: without a session the key goes to EntityCreator.CreateByKey, with
		/// one to EntityFinder.FindByKey.
		/// </summary>
		public static InsuredCheckCriteria LoadByKey(object f, Session s = null)
		{
			if (s == null)
			{
				return (InsuredCheckCriteria)EntityCreator.CreateByKey("IES.INSURED_CHECK_CRITERIA", f);
			}
			return (InsuredCheckCriteria)EntityFinder.FindByKey(s, "IES.INSURED_CHECK_CRITERIA", f);
		}

		/// <summary>
		/// Runs EntityInitializer.Initialize first, then registers the key, owner, reference and
		/// detail relations in that order, each with true.
		/// </summary>
		protected override void InitializeRelations()
		{
			EntityInitializer.Initialize(this);

			RelationRegistry.Register(RelationProvider.GetKeyRelation(this), true);
			RelationRegistry.Register(RelationProvider.GetOwnerRelation(this), true);
			RelationRegistry.Register(RelationProvider.GetReferenceRelation(this), true);
			RelationRegistry.Register(RelationProvider.GetDetailRelation(this), true);
		}

		/// <summary>
		/// Runs once before any static member is used, so the keys are set before callers can read
		/// them.
		/// </summary>
		static InsuredCheckCriteria()
		{
			PolicyCheckCriteriaIdKey = new FieldName("PolicyCheckCriteriaID");
			LexemListKey = new FieldName("LexemList");
			IsCheckFiodrKey = new FieldName("IsCheckFIODR");
			IsCheckDatesKey = new FieldName("IsCheckDates");
			IsCheckSerialNumberKey = new FieldName("IsCheckSerialNumber");
			IsCheckSmoKey = new FieldName("IsCheckSMO");
			CommentKey = new FieldName("Comment");
			BaseEntityKey = new FieldName("BaseEntity");
			QueryEntityKey = new FieldName("QueryEntity");
			ExpertiseEntityKey = new FieldName("ExpertiseEntity");
		}
	}
}
