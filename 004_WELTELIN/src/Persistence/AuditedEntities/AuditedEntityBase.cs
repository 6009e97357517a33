/*
 * Serializable base entity type that only forwards its three protected constructors to
 * DataEntityBase, so it can be created only through a subclass; the SerializationInfo constructor
 * lets the runtime rebuild instances on deserialization.
 */
namespace Persistence.AuditedEntities
{
    using System;
	using System.Runtime.Serialization;
	using System.Linq.Expressions;
	using d2159ff82a594935a021887c5eb02353;
	using ceae11e02516481d92e624f36941c6ac;
	using __n8070640c8a6e95600c8548a8;

	[Serializable]
	public class AuditedEntityBase : DataEntityBase
	{
		protected AuditedEntityBase(string DataName)
			: base(DataName)
		{ }

		protected AuditedEntityBase(ObjectDescriptor od, StorageArea apartment, object pkValue)
			: base(od, apartment, pkValue)
		{ }

		protected AuditedEntityBase(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
