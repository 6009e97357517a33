/*
 * Wraps records of the IES.CALL_CENTER_INFO data object and is created and loaded through the same
 * session-or-not Create and Get pair as the other entities here. The session, operator, AON and
 * dialed phone text fields are read-only lookups by field name on the record from
 * Runtime2.EntityAccess.GetRecord. Two fields carry relations. ControlRegistrationCard is a
 * settable single reference converted through ValueConverter.ToEntity, and CallCenterAudioFiles is
 * a read-only collection field. CallCenterAudioFile entities, in turn, hold a settable
 * CallCenterInfo reference.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using RaldaVia.Common;
using RaldaVia.Entities;


namespace CallCenterInfos
{
	[Serializable]
	public class CallCenterInfo : Common.Data.PersistentObjectBase
	{
		public static readonly FieldNames.FieldName CallCenterInfoIdColumn = new FieldNames.FieldName("CallCenterInfoID");
		public static readonly FieldNames.FieldName SessionIdColumn = new FieldNames.FieldName("SessionID");
		public static readonly FieldNames.FieldName OperatorIdColumn = new FieldNames.FieldName("OperatorID");
		/// <summary>
		/// The field name keeps the upper-case spelling AONPhone. The AonPhone getter repeats that
		/// literal, so both must change together.
		/// </summary>
		public static readonly FieldNames.FieldName AonPhoneColumn = new FieldNames.FieldName("AONPhone");
		public static readonly FieldNames.FieldName DialedPhoneColumn = new FieldNames.FieldName("DialedPhone");
		public static readonly FieldNames.FieldName ControlRegistrationCardColumn = new FieldNames.FieldName("ControlRegistrationCard");
		public static readonly FieldNames.FieldName CallCenterAudioFilesColumn = new FieldNames.FieldName("CallCenterAudioFiles");

		public CallCenterInfo() : base("IES.CALL_CENTER_INFO")
		{

		}
		/// <summary>
		/// Lets a caller such as Duplicate supply the data name instead of the fixed
		/// IES.CALL_CENTER_INFO.
		/// </summary>
		protected CallCenterInfo(string DataName) : base(DataName)
		{

		}
		protected CallCenterInfo(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{

		}
		protected CallCenterInfo(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}
		protected override EntityModels.EntityInstance CreateObject(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new CallCenterInfo(f, s, ap);
		}
		protected override EntityModels.EntityInstance Duplicate()
		{
			// Reuses this instance's data name, so a copy keeps a name set through the protected
			// string constructor.
			return new CallCenterInfo(Runtime2.EntityHelper.GetDataName(this));
		}
		public Types.IdValue CallCenterInfoId 
		{
			get
			{
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "CallCenterInfoID");
			}
		}
		public TextValues.TextValue SessionId 
		{
			get
			{
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "SessionID");
			}
		}
		public TextValues.TextValue OperatorId 
		{
			get
			{
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "OperatorID");
			}
		}
		public TextValues.TextValue AonPhone 
		{
			get
			{
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "AONPhone");
			}
		}
		public TextValues.TextValue DialedPhone 
		{
			get
			{
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "DialedPhone");
			}
		}
		public App.ControlRegistration.ControlRegistrationCard ControlRegistrationCard 
		{
			get
			{
				// The raw field value passes through ValueConverter.ToEntity and is then cast to
				// ControlRegistrationCard. The setter writes value into that same field object
				// through ValueWriter.SetValue.
				return (App.ControlRegistration.ControlRegistrationCard)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "ControlRegistrationCard"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "ControlRegistrationCard"), value);
			}
		}
		public EntityCollections.EntityCollection CallCenterAudioFiles 
		{
			get
			{
				// Has no setter, so callers get the collection field object itself and work with
				// it directly. The cast throws if the field under this name is of another type.
				return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "CallCenterAudioFiles");
			}
		}
		public static CallCenterInfo Create(bool f = true, Domain.Session s = null)
		{
			// With a null session, EntityFactory creates the entity; otherwise EntityLoader
			// creates it within s. The flag f is passed through unchanged.
			if (s == null)
			{
				return (CallCenterInfo)Runtime2.EntityFactory.Create("IES.CALL_CENTER_INFO", f);
			}
			return (CallCenterInfo)Runtime2.EntityLoader.Create(s, "IES.CALL_CENTER_INFO", f);
		}
		public static CallCenterInfo Get(object f, Domain.Session s = null)
		{
			// A null session means EntityCreator.Load by key f; otherwise EntityFinder.Find looks
			// the key up within s.
			if (s == null)
			{
				return (CallCenterInfo)Runtime2.EntityCreator.Load("IES.CALL_CENTER_INFO", f);
			}
			return (CallCenterInfo)Runtime2.EntityFinder.Find(s, "IES.CALL_CENTER_INFO", f);
		}
	}
}
