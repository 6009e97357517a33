/*
 * Typed entity for a record stored under "IES.MESSAGE_PACK_UPRAK1_FILE". It derives from DataPart
 * rather than PersistentObjectBase, and its only field links it to a FomsMessagePack. Reads pass
 * that field through ValueConverter.ToEntity and cast the result, while writes hand the pack to
 * ValueWriter.SetValue on the same field. FetchDefault and FetchByKey use the same data name,
 * through a session-bound loader or finder when a Session is given and a sessionless factory or
 * lookup otherwise.
 */
using System;
using System.Runtime.Serialization;

using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using FomsPacks;

namespace MessagePackUprak1Models
{
	[Serializable]
	public partial class MessagePackUprak1File: DataPart
	{
		public MessagePackUprak1File():
			base("IES.MESSAGE_PACK_UPRAK1_FILE")
		{
		}
		protected MessagePackUprak1File(string DataName):
			base(DataName)
		{
		}
		protected MessagePackUprak1File(ObjectDefinition od, Session apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}
		protected MessagePackUprak1File(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new MessagePackUprak1File(f, s, ap);
		}
		protected override EntityInstance CreateCopy()
		{
			// Builds the copy under this instance's own data name, as returned by
			// EntityHelper.GetDataName. Copies of objects created through the data-name
			// constructor therefore keep that name instead of the default one.
			return new MessagePackUprak1File(EntityHelper.GetDataName(this));
		}
		static MessagePackUprak1File()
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
		public static MessagePackUprak1File FetchDefault(bool create = true, Session s = null)
		{
			if(s == null)
				return (MessagePackUprak1File)EntityFactory.GetDataObject("IES.MESSAGE_PACK_UPRAK1_FILE", create);
			return (MessagePackUprak1File)EntityLoader.GetDataObject(s, "IES.MESSAGE_PACK_UPRAK1_FILE", create);
		}
		public static MessagePackUprak1File FetchByKey(object f, Session s = null)
		{
			if(s == null)
				return (MessagePackUprak1File)EntityCreator.LookupObject("IES.MESSAGE_PACK_UPRAK1_FILE", f);
			return (MessagePackUprak1File)EntityFinder.LookupObject(s, "IES.MESSAGE_PACK_UPRAK1_FILE", f);
		}
	}
}
