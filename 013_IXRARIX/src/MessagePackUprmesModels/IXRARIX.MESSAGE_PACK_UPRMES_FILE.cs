/*
 * Typed entity for a record stored under "IES.MESSAGE_PACK_UPRMES_FILE", built on DataPart, whose
 * one field links it to a FomsMessagePack. Reading converts that field through
 * ValueConverter.ToEntity before the cast, and writing sets it with ValueWriter.SetValue.
 * FetchDefault and FetchByKey reach instances under the same data name. With a Session they go
 * through EntityLoader or EntityFinder, and without one through EntityFactory or EntityCreator.
 * CreateInstance and CreateCopy return new objects of this type.
 */
using System;
using System.Runtime.Serialization;

using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using FomsPacks;

namespace MessagePackUprmesModels
{
	[Serializable]
	public partial class MessagePackUprmesFile: DataPart
	{
		public MessagePackUprmesFile():
			base("IES.MESSAGE_PACK_UPRMES_FILE")
		{
		}
		protected MessagePackUprmesFile(string DataName):
			base(DataName)
		{
		}
		protected MessagePackUprmesFile(ObjectDefinition od, Session apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Passes the serialized state straight to the base constructor of the same shape. The
		/// class holds no state of its own to restore.
		/// </summary>
		protected MessagePackUprmesFile(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new MessagePackUprmesFile(f, s, ap);
		}
		protected override EntityInstance CreateCopy()
		{
			return new MessagePackUprmesFile(EntityHelper.GetDataName(this));
		}
		static MessagePackUprmesFile()
		{
			cFomsMessagePack = new FieldName("FomsMessagePack");
		}
		public FomsMessagePack GetFomsMessagePack()
		{
			return (FomsMessagePack)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessagePack"));
		}
		/// <summary>
		/// Looks the field up afresh on every call, then stores the given pack into it through
		/// ValueWriter.SetValue.
		/// </summary>
		public void SetFomsMessagePack(FomsMessagePack value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessagePack"), value);
		}
		public static MessagePackUprmesFile FetchDefault(bool create = true, Session s = null)
		{
			if(s == null)
				return (MessagePackUprmesFile)EntityFactory.GetDataObject("IES.MESSAGE_PACK_UPRMES_FILE", create);
			return (MessagePackUprmesFile)EntityLoader.GetDataObject(s, "IES.MESSAGE_PACK_UPRMES_FILE", create);
		}
		public static MessagePackUprmesFile FetchByKey(object f, Session s = null)
		{
			if(s == null)
				return (MessagePackUprmesFile)EntityCreator.LookupObject("IES.MESSAGE_PACK_UPRMES_FILE", f);
			return (MessagePackUprmesFile)EntityFinder.LookupObject(s, "IES.MESSAGE_PACK_UPRMES_FILE", f);
		}
	}
}
