/*
 * Maps the stored record "IES.N004_NODUS" to typed read-only accessors for its id, code,
 * description, name and start and end dates. Instances come from the public constructor, from the
 * static Load and LoadByKey helpers, or from the CreateEntity and CloneEntity overrides. Each
 * helper uses a session-less lookup when no session is given and a session-bound lookup otherwise.
 * Every getter fetches its field by a string column name, and the static FieldName keys at the end
 * repeat those same names.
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
namespace Nodes
{
	[Serializable]
	public class NodusRecord : PersistentObjectBase
	{
		#region Constructors+Destructors
		/// <summary>
		/// Binds a new instance to the data name "IES.N004_NODUS", the same string Load and
		/// LoadByKey pass, so all three must change together.
		/// </summary>
		public NodusRecord()
			: base("IES.N004_NODUS")
		{

		}

		protected NodusRecord(string DataName)
			: base(DataName)
		{

		}

		protected NodusRecord(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{

		}

		/// <summary>
		/// Deserialization constructor that hands the serialized data to the base constructor.
		/// </summary>
		protected NodusRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{

		}

		/// <summary>
		/// Builds a NodusRecord from a definition, session and key, so objects made here pass the
		/// casts in Load and LoadByKey.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new NodusRecord(od, apartment, pkValue);
		}

		/// <summary>
		/// Makes a fresh NodusRecord that carries this instance's data name; no field values are
		/// set in this method.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new NodusRecord(EntityHelper.GetDataName(this));
		}

		#endregion

		#region Properties

		/// <summary>
		/// The field is looked up by name on every read and then cast, so a value stored as another
		/// type throws InvalidCastException.
		/// </summary>
		public IdValue NodusId
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N004NodusID");
			}
		}

		public CodeValue NodusRefId
		{
			get
			{
				return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_N");
			}
		}

		public TextValue NodusDescription
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DS_N");
			}
		}

		public TextValue NodusCode
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KOD_N");
			}
		}

		public TextValue NodusName
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N_NAME");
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
		/// With a null session the session-less EntityFactory is used, and otherwise EntityLoader
		/// within that session; forLoading is passed to both unchanged.
		/// </summary>
		public static NodusRecord Load(bool forLoading = true, Session service = null)
		{
			if (null == service)
			{
				return (NodusRecord)EntityFactory.GetInstance("IES.N004_NODUS", forLoading);
			}
			else
			{
				return (NodusRecord)EntityLoader.GetInstance(service, "IES.N004_NODUS", forLoading);
			}
		}

		/// <summary>
		/// A null session goes to EntityCreator.GetByKey and any other session to
		/// EntityFinder.GetByKey, and a null result comes back as null because the cast lets null
		/// through.
		/// </summary>
		public static NodusRecord LoadByKey(object pkValue, Session service = null)
		{
			if (null == service)
			{
				return (NodusRecord)EntityCreator.GetByKey("IES.N004_NODUS", pkValue);
			}
			else
			{
				return (NodusRecord)EntityFinder.GetByKey(service, "IES.N004_NODUS", pkValue);
			}
		}
		#endregion

		#region Static property names

		/// <summary>
		/// These names must stay equal to the strings used in the property getters above.
		/// </summary>
		public readonly static FieldName nodusIdKey = new FieldName("N004NodusID");
		public readonly static FieldName nodusRefIdKey = new FieldName("ID_N");
		public readonly static FieldName nodusDescriptionKey = new FieldName("DS_N");
		public readonly static FieldName nodusCodeKey = new FieldName("KOD_N");
		public readonly static FieldName nodusNameKey = new FieldName("N_NAME");
		public readonly static FieldName startDateKey = new FieldName("DATEBEG");
		public readonly static FieldName endDateKey = new FieldName("DATEEND");
		#endregion
	}

}
