/*
 * Typed entity for a record stored under "IES.MESSAGE_PACK_UPRAK2_FILE", built on DataPart and
 * carrying a single field that links it to a FomsMessagePack. The getter converts the stored field
 * with ValueConverter.ToEntity and casts it, and the setter writes the pack back through
 * ValueWriter.SetValue. The static Fetch methods obtain instances under the same data name. They
 * use EntityLoader or EntityFinder with a supplied Session, and EntityFactory or EntityCreator
 * without one.
 */
using System;
using System.Runtime.Serialization;

using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using FomsPacks;

namespace MessagePackUprak2Models
{
	[Serializable]
	public partial class MessagePackUprak2File: DataPart
	{
		/// <summary>
		/// This data name must stay identical to the literal in FetchDefault and FetchByKey below,
		/// since all three refer to the record by it.
		/// </summary>
		public MessagePackUprak2File():
			base("IES.MESSAGE_PACK_UPRAK2_FILE")
		{
		}
		protected MessagePackUprak2File(string DataName):
			base(DataName)
		{
		}
		protected MessagePackUprak2File(ObjectDefinition od, Session apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}
		protected MessagePackUprak2File(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new MessagePackUprak2File(f, s, ap);
		}
		protected override EntityInstance CreateCopy()
		{
			return new MessagePackUprak2File(EntityHelper.GetDataName(this));
		}
		static MessagePackUprak2File()
		{
			cFomsMessagePack = new FieldName("FomsMessagePack");
		}
		public FomsMessagePack GetFomsMessagePack()
		{
			return (FomsMessagePack)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessagePack"));
		}
		public void SetFomsMessagePack(FomsMessagePack value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessagePack"), value);
		}
		public static MessagePackUprak2File FetchDefault(bool create = true, Session s = null)
		{
			// The create flag passes unchanged to EntityFactory or EntityLoader, whichever one the
			// null check on the session selects.
			if(s == null)
				return (MessagePackUprak2File)EntityFactory.GetDataObject("IES.MESSAGE_PACK_UPRAK2_FILE", create);
			return (MessagePackUprak2File)EntityLoader.GetDataObject(s, "IES.MESSAGE_PACK_UPRAK2_FILE", create);
		}
		public static MessagePackUprak2File FetchByKey(object f, Session s = null)
		{
			if(s == null)
				return (MessagePackUprak2File)EntityCreator.LookupObject("IES.MESSAGE_PACK_UPRAK2_FILE", f);
			return (MessagePackUprak2File)EntityFinder.LookupObject(s, "IES.MESSAGE_PACK_UPRAK2_FILE", f);
		}
	}
}
