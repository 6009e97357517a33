/*
 * Maps one persistent record stored under the data name "IES.SCHET_LOAD_HISTORY" to typed
 * field-value properties. Each getter looks up its field by a literal string in the set returned
 * by EntityAccess.GetFields(this) and casts the result to the expected value type. The two
 * reference properties instead unwrap the field through ValueConverter and write it through
 * ValueWriter. Instances come from CreateNew or CreateFromKey, which pick a session-free or
 * session-bound path, and the framework rebuilds instances through the overridden NewWithFields
 * and NewFromCopy.
 */
namespace SchetLoading
{
	using System;
	using System.Runtime.Serialization;

	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using Runtime2;
	using Types;
	using __ne48c0643124cfecc19c98cff;
	using b48ed280d5714673a5a2285833469aac;
	using __nc5b769568b2452f55dc268ed;
	using __n3bc8671d28339bdca1440b46;
	using __nef40760483bc017dbaefce9e;
	using __nf7fa79d3bf5a67ea5ddccfd0;
	using b4ac912222a4416694ef1c75f5b893d7;

	
	/// <summary>
	/// Serializable works together with the protected (SerializationInfo, StreamingContext)
	/// constructor below, which hands the stream data to the base class.
	/// </summary>
	[Serializable]
	public class SchetLoadHistory : PersistentObjectBase
	{
		
		/// <summary>
		/// The data name here must stay identical to the strings in CreateNew and CreateFromKey, or
		/// new and looked-up instances would refer to different definitions.
		/// </summary>
		public SchetLoadHistory() : base("IES.SCHET_LOAD_HISTORY")
		{
		}
		
		/// <summary>
		/// Lets a copy keep whatever data name its source had, which NewFromCopy relies on.
		/// </summary>
		protected SchetLoadHistory(string DataName) : base(DataName)
		{
		}
		
		/// <summary>
		/// Builds an instance from a definition, a session and a primary key value; NewWithFields
		/// reaches the base through this constructor.
		/// </summary>
		protected SchetLoadHistory(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected SchetLoadHistory(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		/// <summary>
		/// Returns this concrete type rather than a base instance, so instances built from a
		/// definition keep the SchetLoadHistory properties.
		/// </summary>
		protected override EntityInstance NewWithFields(ObjectDefinition f, Session s, object ap)
		{
			return new SchetLoadHistory(f, s, ap);
		}
		
		protected override EntityInstance NewFromCopy()
		{
			// Takes the data name from this instance instead of the constant, so a copy of an
			// instance created with another data name keeps that name.
			return new SchetLoadHistory(EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// The getters do not use these static FieldName members; each passes its own literal
		/// string, so renaming one side alone makes the two disagree.
		/// </summary>
		public static readonly FieldName schetLoadHistoryId = new FieldName("SchetLoadHistoryID");

		public IdValue SchetLoadHistoryID
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetLoadHistoryID");
			}
		}
		
		public static readonly FieldName fileName = new FieldName("FileName");

		public TextValue FileName
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FileName");
			}
		}
		
		public static readonly FieldName loadDate = new FieldName("LoadDate");

		public DateValue LoadDate
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LoadDate");
			}
		}
		
		public static readonly FieldName loadTime = new FieldName("LoadTime");

		public DateValue LoadTime
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LoadTime");
			}
		}
		
		public static readonly FieldName errorDescription = new FieldName("ErrorDescription");

		public TextValue ErrorDescription
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ErrorDescription");
			}
		}
		
		public static readonly FieldName loadTimeEnd = new FieldName("LoadTimeEnd");

		public DateValue LoadTimeEnd
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LoadTimeEnd");
			}
		}
		
		public static readonly FieldName schet = new FieldName("Schet");

		public IdValue Schet
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet");
			}
		}
		
		public static readonly FieldName nSchet = new FieldName("NSCHET");

		/// <summary>
		/// The field string differs from the property name, as in NSCHET, C_OKATO1, CodeMO and
		/// PLAT; lookups use the string, not the property name.
		/// </summary>
		public TextValue NSchet
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NSCHET");
			}
		}
		
		public static readonly FieldName dSchet = new FieldName("DSCHET");

		public DateValue DSchet
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DSCHET");
			}
		}
		
		public static readonly FieldName sluchCount = new FieldName("SluchCount");

		/// <summary>
		/// SluchCount and Year share one CodeValue type, while LoadResult, LoadType, LoadSource and
		/// Month use another; a stored field of a different type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue SluchCount
		{
			get
			{
				return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SluchCount");
			}
		}
		
		public static readonly FieldName sumV = new FieldName("SUMV");

		public MoneyValue SumV
		{
			get
			{
				return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SUMV");
			}
		}
		
		public static readonly FieldName okatoCode = new FieldName("C_OKATO1");

		public TextValue OkatoCode
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "C_OKATO1");
			}
		}
		
		public static readonly FieldName codeMo = new FieldName("CodeMO");

		public TextValue CodeMo
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CodeMO");
			}
		}
		
		public static readonly FieldName data = new FieldName("DATA");

		public DateValue Data
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATA");
			}
		}
		
		public static readonly FieldName year = new FieldName("YEAR");

		public b1c603af8c644ee58514013cfeecb0ef.CodeValue Year
		{
			get
			{
				return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "YEAR");
			}
		}
		
		public static readonly FieldName schetTypeName = new FieldName("SchetTypeName");

		public TextValue SchetTypeName
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetTypeName");
			}
		}
		
		public static readonly FieldName code = new FieldName("CODE");

		public TextValue Code
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CODE");
			}
		}
		
		public static readonly FieldName platform = new FieldName("PLAT");

		public TextValue Platform
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PLAT");
			}
		}
		
		public static readonly FieldName isReloaded = new FieldName("IsReloaded");

		public FlagValue IsReloaded
		{
			get
			{
				return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsReloaded");
			}
		}
		
		public static readonly FieldName loadResult = new FieldName("LoadResult");

		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue LoadResult
		{
			get
			{
				return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LoadResult");
			}
		}
		
		public static readonly FieldName loadType = new FieldName("LoadType");

		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue LoadType
		{
			get
			{
				return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LoadType");
			}
		}
		
		public static readonly FieldName loadSource = new FieldName("LoadSource");

		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue LoadSource
		{
			get
			{
				return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LoadSource");
			}
		}
		
		public static readonly FieldName month = new FieldName("MONTH");

		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Month
		{
			get
			{
				return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MONTH");
			}
		}
		
		public static readonly FieldName integrationQueue = new FieldName("IntegrationQueue");

		/// <summary>
		/// Unlike the plain fields, this returns the referenced object: the getter unwraps the
		/// field with ValueConverter.GetValue and the setter writes into the same field with
		/// ValueWriter.SetValue.
		/// </summary>
		public Integration.Queues.IntegrationQueue IntegrationQueue
		{
			get
			{
				return (Integration.Queues.IntegrationQueue)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "IntegrationQueue"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "IntegrationQueue"), value);
			}
		}
		
		public static readonly FieldName errorSchetFile = new FieldName("ErrorSchetFile");

		public Ies.SchetErrors.ErrorSchetFile ErrorSchetFile
		{
			get
			{
				return (Ies.SchetErrors.ErrorSchetFile)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ErrorSchetFile"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ErrorSchetFile"), value);
			}
		}
		
		public static readonly FieldName slhErrors = new FieldName("SlhErrors");

		/// <summary>
		/// Has no setter; the collection is returned as it is held in the field set.
		/// </summary>
		public EntityCollection SlhErrors
		{
			get
			{
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "SlhErrors");
			}
		}
		
		public static readonly FieldName flkDocuments = new FieldName("FlkDocuments");

		public EntityCollection FlkDocuments
		{
			get
			{
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkDocuments");
			}
		}
		
		/// <summary>
		/// A null session sends creation through EntityFactory.CreateEntity; any other session goes
		/// through EntityLoader.CreateEntity bound to it. The flag f is passed unchanged either
		/// way, and the cast throws if the definition yields another type.
		/// </summary>
		public static SchetLoadHistory CreateNew(bool f = true, Session s = null)
		{
			if(s == null)
			{
				return (SchetLoadHistory)EntityFactory.CreateEntity("IES.SCHET_LOAD_HISTORY", f);
			}
			else
			{
				return (SchetLoadHistory)EntityLoader.CreateEntity(s, "IES.SCHET_LOAD_HISTORY", f);
			}
		}
		
		/// <summary>
		/// Same split as CreateNew: without a session the key f goes to EntityCreator.GetEntity,
		/// with one to EntityFinder.GetEntity for that session.
		/// </summary>
		public static SchetLoadHistory CreateFromKey(object f, Session s = null)
		{
			if(s == null)
			{
				return (SchetLoadHistory)EntityCreator.GetEntity("IES.SCHET_LOAD_HISTORY", f);
			}
			else
			{
				return (SchetLoadHistory)EntityFinder.GetEntity(s, "IES.SCHET_LOAD_HISTORY", f);
			}
		}

		/// <summary>
		/// EntityInitializer runs first, and only then are Editable and Mandatory registered on the
		/// change context f.
		/// </summary>
		public override void InitOwnership(ChangeContext f, EntityInstance s, string ap, ChangeInfo @as)
		{
			EntityInitializer.InitOwnership(this, f, s, ap, @as);
			FieldRegistry.Register(f, EntityInstance.Editable);
			FieldRegistry.Register(f, EntityInstance.Mandatory);
		}
	}
}
