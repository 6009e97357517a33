/*
 * Maps the stored record "IES.N003_TUMOR" to typed read-only accessors for its id, code,
 * description, name and start and end dates. Objects are made by the public constructor, by the
 * static Load and LoadByKey helpers, or by the CreateEntity and CloneEntity overrides. Each helper
 * takes a session-less path when its session argument is null and a session-bound path otherwise.
 * Each getter reads its field by a string column name, and the static FieldName keys at the end
 * repeat those names.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using TextTypes;
using CodeTypes;
using DateTypes;
namespace Tumors
{
	[Serializable]
	public class TumorRecord : PersistentObjectBase
	{
		#region Constructors+Destructors
		/// <summary>
		/// Ties a new instance to "IES.N003_TUMOR", the same data name the static helpers pass.
		/// </summary>
		public TumorRecord()
			: base("IES.N003_TUMOR")
		{

		}

		protected TumorRecord(string DataName)
			: base(DataName)
		{

		}

		protected TumorRecord(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{

		}

		/// <summary>
		/// Deserialization constructor that forwards the serialized data to the base.
		/// </summary>
		protected TumorRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{

		}

		/// <summary>
		/// Produces a TumorRecord for a definition, session and key, so the casts in Load and
		/// LoadByKey succeed on objects made here.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new TumorRecord(od, apartment, pkValue);
		}

		/// <summary>
		/// The new TumorRecord gets this instance's data name and no field values in this method.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new TumorRecord(EntityHelper.GetDataName(this));
		}

		#endregion

		#region Properties

		public IdValue TumorId
		{
			get
			{
				// The field is fetched by name on every read; a value of another type makes the
				// cast throw InvalidCastException.
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N003TumorID");
			}
		}

		public CodeValue TumorRefId
		{
			get
			{
				return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_T");
			}
		}

		public TextValue TumorDescription
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DS_T");
			}
		}

		public TextValue TumorCode
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KOD_T");
			}
		}

		public TextValue TumorName
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "T_NAME");
			}
		}

		public DateValue StartDate
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");
			}
		}

		public DateValue EndDate
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");
			}
		}

		#endregion




		#region Static Methods

		/// <summary>
		/// A null session goes through EntityFactory, and any other session goes through
		/// EntityLoader with that session; forLoading is forwarded as given.
		/// </summary>
		public static TumorRecord Load(bool forLoading = true, Session service = null)
		{
			if (null == service)
			{
				return (TumorRecord)EntityFactory.GetInstance("IES.N003_TUMOR", forLoading);
			}
			else
			{
				return (TumorRecord)EntityLoader.GetInstance(service, "IES.N003_TUMOR", forLoading);
			}
		}

		/// <summary>
		/// EntityCreator handles a null session and EntityFinder a given one, and a null result is
		/// returned as null.
		/// </summary>
		public static TumorRecord LoadByKey(object pkValue, Session service = null)
		{
			if (null == service)
			{
				return (TumorRecord)EntityCreator.GetByKey("IES.N003_TUMOR", pkValue);
			}
			else
			{
				return (TumorRecord)EntityFinder.GetByKey(service, "IES.N003_TUMOR", pkValue);
			}
		}
		#endregion

		#region Static property names

		/// <summary>
		/// Each key's string must equal the one used in the matching getter above.
		/// </summary>
		public readonly static FieldName tumorIdKey = new FieldName("N003TumorID");
		public readonly static FieldName tumorRefIdKey = new FieldName("ID_T");
		public readonly static FieldName tumorDescriptionKey = new FieldName("DS_T");
		public readonly static FieldName tumorCodeKey = new FieldName("KOD_T");
		public readonly static FieldName tumorNameKey = new FieldName("T_NAME");
		public readonly static FieldName startDateKey = new FieldName("DATEBEG");
		public readonly static FieldName endDateKey = new FieldName("DATEEND");
		#endregion
	}

}
