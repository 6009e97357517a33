/*
 * Maps the stored record "IES.N001_PrOt" to typed read-only accessors for its id, code, name and
 * start and end dates. Records are made by the public constructor, by the Load and LoadByKey
 * helpers, or by the CreateEntity and CloneEntity overrides. The helpers use a session-less lookup
 * when given no session and a session-bound lookup otherwise. Each getter reads its field by a
 * column name that the static FieldName keys repeat.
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
namespace Protocols
{
	[Serializable]
	public class ProtocolRecord : PersistentObjectBase
	{
		#region Constructors+Destructors
		/// <summary>
		/// "IES.N001_PrOt" here must match the string used in Load and LoadByKey.
		/// </summary>
		public ProtocolRecord()
			: base("IES.N001_PrOt")
		{

		}

		protected ProtocolRecord(string DataName)
			: base(DataName)
		{

		}

		/// <summary>
		/// Receives the definition, session and key that CreateEntity passes.
		/// </summary>
		protected ProtocolRecord(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{

		}

		protected ProtocolRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{

		}

		/// <summary>
		/// Returns a ProtocolRecord, so results pass the casts in the static helpers.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new ProtocolRecord(od, apartment, pkValue);
		}

		/// <summary>
		/// The copy only takes over the data name; field values are not set here.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new ProtocolRecord(EntityHelper.GetDataName(this));
		}

		#endregion

		#region Properties

		public IdValue ProtocolId
		{
			get
			{
				// The string must match protocolIdKey, and a stored value that is not an IdValue
				// makes the cast throw.
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N001PrOtID");
			}
		}

		public CodeValue ProtocolRefId
		{
			get
			{
				return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_PrOt");
			}
		}

		public TextValue ProtocolName
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PrOt_NAME");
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
		/// A null session selects EntityFactory, and any other session selects EntityLoader bound
		/// to it.
		/// </summary>
		public static ProtocolRecord Load(bool forLoading = true, Session service = null)
		{
			if (null == service)
			{
				return (ProtocolRecord)EntityFactory.GetInstance("IES.N001_PrOt", forLoading);
			}
			else
			{
				return (ProtocolRecord)EntityLoader.GetInstance(service, "IES.N001_PrOt", forLoading);
			}
		}

		/// <summary>
		/// EntityCreator serves the null-session case and EntityFinder the session case; a null
		/// lookup result passes through the cast as null.
		/// </summary>
		public static ProtocolRecord LoadByKey(object pkValue, Session service = null)
		{
			if (null == service)
			{
				return (ProtocolRecord)EntityCreator.GetByKey("IES.N001_PrOt", pkValue);
			}
			else
			{
				return (ProtocolRecord)EntityFinder.GetByKey(service, "IES.N001_PrOt", pkValue);
			}
		}
		#endregion

		#region Static property names

		public readonly static FieldName protocolIdKey = new FieldName("N001PrOtID");
		public readonly static FieldName protocolRefIdKey = new FieldName("ID_PrOt");
		public readonly static FieldName protocolNameKey = new FieldName("PrOt_NAME");
		public readonly static FieldName startDateKey = new FieldName("DATEBEG");
		public readonly static FieldName endDateKey = new FieldName("DATEEND");
		#endregion
	}

}
