/*
 * Maps one record of the IES.CALL_CENTER_AUDIO_FILE data object to a typed class. The static
 * Create and Get methods return instances, using session-less runtime helpers when no
 * Domain.Session is given and session-bound ones otherwise. Each property looks up its field by
 * name in the record that Runtime2.EntityAccess.GetRecord returns for this instance. The
 * CallCenterInfo field is the only settable one and refers to a CallCenterInfo entity, whose class
 * exposes a CallCenterAudioFiles collection.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using RaldaVia.Common;
using RaldaVia.Entities;


namespace CallCenter
{
	[Serializable]
	public class CallCenterAudioFile : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Each FieldName repeats a string literal that a property getter below uses separately, so
		/// renaming a column means changing both copies.
		/// </summary>
		public static readonly FieldNames.FieldName ConnectionIdColumn = new FieldNames.FieldName("IDConnection");
		public static readonly FieldNames.FieldName CreateDateColumn = new FieldNames.FieldName("CreateDate");
		public static readonly FieldNames.FieldName AudioFileIdColumn = new FieldNames.FieldName("AudioFileID");
		public static readonly FieldNames.FieldName ContentBase64Column = new FieldNames.FieldName("ContentBase64");
		public static readonly FieldNames.FieldName MessageTypeColumn = new FieldNames.FieldName("MessageType");
		public static readonly FieldNames.FieldName CallCenterInfoColumn = new FieldNames.FieldName("CallCenterInfo");

		/// <summary>
		/// The same data name literal appears again in Create and Get, so all three must stay in
		/// step.
		/// </summary>
		public CallCenterAudioFile() : base("IES.CALL_CENTER_AUDIO_FILE")
		{

		}
		protected CallCenterAudioFile(string DataName) : base(DataName)
		{

		}
		protected CallCenterAudioFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{

		}
		/// <summary>
		/// Deserialization constructor for the [Serializable] type; it only forwards to the base
		/// class.
		/// </summary>
		protected CallCenterAudioFile(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}
		/// <summary>
		/// Returns a CallCenterAudioFile instead of a base instance, built through the constructor
		/// that takes a definition, a session and a key value.
		/// </summary>
		protected override EntityModels.EntityInstance CreateObject(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new CallCenterAudioFile(f, s, ap);
		}
		protected override EntityModels.EntityInstance Duplicate()
		{
			// Passes this instance's data name, so a copy of an object built through the protected
			// string constructor keeps that name.
			return new CallCenterAudioFile(Runtime2.EntityHelper.GetDataName(this));
		}
		public TextValues.TextValue ConnectionId 
		{
			get
			{
				// The direct cast throws InvalidCastException if the record holds a field of
				// another type under this name.
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "IDConnection");
			}
		}
		public DateValues.DateValue CreateDate 
		{
			get
			{
				return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "CreateDate");
			}
		}
		public Types.IdValue AudioFileId 
		{
			get
			{
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "AudioFileID");
			}
		}
		public TextValues.TextValue ContentBase64 
		{
			get
			{
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "ContentBase64");
			}
		}
		public MessageCodes.CodeValue MessageType 
		{
			get
			{
				return (MessageCodes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "MessageType");
			}
		}
		public CallCenterInfos.CallCenterInfo CallCenterInfo 
		{
			get
			{
				// The raw field goes through ValueConverter.ToEntity before the cast, and the
				// setter writes into the existing field object through ValueWriter.SetValue rather
				// than replacing the field.
				return (CallCenterInfos.CallCenterInfo)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "CallCenterInfo"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "CallCenterInfo"), value);
			}
		}
		public static CallCenterAudioFile Create(bool f = true, Domain.Session s = null)
		{
			// Without a session, EntityFactory creates the object; otherwise EntityLoader creates
			// it within s. The flag f defaults to true and is passed unchanged in both branches.
			if (s == null)
			{
				return (CallCenterAudioFile)Runtime2.EntityFactory.Create("IES.CALL_CENTER_AUDIO_FILE", f);
			}
			return (CallCenterAudioFile)Runtime2.EntityLoader.Create(s, "IES.CALL_CENTER_AUDIO_FILE", f);
		}
		public static CallCenterAudioFile Get(object f, Domain.Session s = null)
		{
			// f is the key value: a null session uses EntityCreator.Load, otherwise
			// EntityFinder.Find searches within s.
			if (s == null)
			{
				return (CallCenterAudioFile)Runtime2.EntityCreator.Load("IES.CALL_CENTER_AUDIO_FILE", f);
			}
			return (CallCenterAudioFile)Runtime2.EntityFinder.Find(s, "IES.CALL_CENTER_AUDIO_FILE", f);
		}
	}
}
