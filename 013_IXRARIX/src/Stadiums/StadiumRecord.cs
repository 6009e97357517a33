/*
 * Maps the stored record "IES.N002_STADIUM" to typed read-only accessors for its id, code,
 * description and start and end dates. Instances arise from the public constructor, from the
 * static Load and LoadByKey helpers, or from the CreateEntity and CloneEntity overrides. Each
 * helper picks a session-less lookup for a null session and a session-bound one otherwise. Getters
 * fetch fields by column name on every read, and the static FieldName keys repeat those names.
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
namespace Stadiums
{
	[Serializable]
	public class StadiumRecord : PersistentObjectBase
	{
		#region Constructors+Destructors
		/// <summary>
		/// Uses the data name "IES.N002_STADIUM", which Load and LoadByKey repeat literally.
		/// </summary>
		public StadiumRecord()
			: base("IES.N002_STADIUM")
		{

		}

		protected StadiumRecord(string DataName)
			: base(DataName)
		{

		}

		protected StadiumRecord(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{

		}

		/// <summary>
		/// Lets the serializer rebuild an instance by passing its data to the base constructor.
		/// </summary>
		protected StadiumRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{

		}

		/// <summary>
		/// Yields a StadiumRecord, which the casts in Load and LoadByKey require.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new StadiumRecord(od, apartment, pkValue);
		}

		/// <summary>
		/// Copies only the data name into a new StadiumRecord.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new StadiumRecord(EntityHelper.GetDataName(this));
		}

		#endregion

		#region Properties

		public IdValue StadiumId
		{
			get
			{
				// Every read looks the field up again by name and casts it, throwing
				// InvalidCastException if it is not an IdValue.
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N002StadiumID");
			}
		}

		public CodeValue StadiumRefId
		{
			get
			{
				return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_St");
			}
		}

		public TextValue StadiumDescription
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DS_St");
			}
		}

		public TextValue StadiumCode
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KOD_St");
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
		/// With no session this goes through EntityFactory, and otherwise through EntityLoader
		/// within the given session.
		/// </summary>
		public static StadiumRecord Load(bool forLoading = true, Session service = null)
		{
			if (null == service)
			{
				return (StadiumRecord)EntityFactory.GetInstance("IES.N002_STADIUM", forLoading);
			}
			else
			{
				return (StadiumRecord)EntityLoader.GetInstance(service, "IES.N002_STADIUM", forLoading);
			}
		}

		/// <summary>
		/// Null session means EntityCreator, and a non-null session means EntityFinder with that
		/// session; a null result stays null after the cast.
		/// </summary>
		public static StadiumRecord LoadByKey(object pkValue, Session service = null)
		{
			if (null == service)
			{
				return (StadiumRecord)EntityCreator.GetByKey("IES.N002_STADIUM", pkValue);
			}
			else
			{
				return (StadiumRecord)EntityFinder.GetByKey(service, "IES.N002_STADIUM", pkValue);
			}
		}
		#endregion

		#region Static property names

		/// <summary>
		/// StadiumId2 is the key for the id column "N002StadiumID" used by the StadiumId getter.
		/// </summary>
		public readonly static FieldName StadiumId2 = new FieldName("N002StadiumID");
		public readonly static FieldName stadiumRefIdKey = new FieldName("ID_St");
		public readonly static FieldName stadiumDescriptionKey = new FieldName("DS_St");
		public readonly static FieldName stadiumCodeKey = new FieldName("KOD_St");
		public readonly static FieldName startDateKey = new FieldName("DATEBEG");
		public readonly static FieldName endDateKey = new FieldName("DATEEND");
		#endregion
	}

}
