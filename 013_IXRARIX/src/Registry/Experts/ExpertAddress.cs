/*
 * Models the link between a registered expert and an address as a persistent entity under the data
 * name IES.EXPERT_ADDRESS. Its two references, to the expert and to the address, are read through
 * the value converter and written through the value writer, each found by storage name in the
 * entity's field set. Static Get and GetByKey create or find instances, with or without a session.
 */
using System;
using Registry.Experts;
namespace Registry.Experts {
    /// <summary>
    /// Registered expert address entity
    /// </summary>
	[Serializable()]
	public class ExpertAddress : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// IES.EXPERT_ADDRESS here must match the data name used by Get and GetByKey.
		/// </summary>
		public ExpertAddress() : base("IES.EXPERT_ADDRESS")
		{
		}
		protected ExpertAddress(string DataName) : base(DataName)
		{
		}
		protected ExpertAddress(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected ExpertAddress(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition definition, Domain.Session session, object key)
		{
			return new ExpertAddress(definition, session, key);
		}
		protected override EntityModels.EntityInstance CreateCopy()
		{
			// The copy keeps the data name of the current instance through the protected string
			// constructor.
			return new ExpertAddress(Runtime2.EntityHelper.GetDataName(this));
		}
		/// <summary>
		/// Accociation 'address' with class "Expert"
		/// </summary>
		public ExpertRecords.ExpertEntity Expert()
		{
// The expert reference is stored under "F004Expert", which ExpertField below repeats.
return (ExpertRecords.ExpertEntity)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F004Expert"));
		}
		/// <summary>
		/// Accociation 'expertAddress' with class "Expert"
		/// </summary>
		public void Expert(ExpertRecords.ExpertEntity value)
		{
Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F004Expert"), value);
		}
		/// <summary>
		/// Accociation 'yearDate' with class "Address"
		/// </summary>
		public Address.AddressEntity Address()
		{
return (Address.AddressEntity)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Address"));
		}
		/// <summary>
		/// Accociation 'yearDate' with class "Address"
		/// </summary>
		public void Address(Address.AddressEntity value)
		{
Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Address"), value);
		}
		/// <summary>
		/// Property 'ExpertAddressID'
		/// </summary>
		public Types.IdValue ExpertAddressId()
		{
// The identifier is cast straight from the field object, with no conversion, unlike the two
// references.
return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertAddressID");
		}
				#region From Identifiable file
		protected static readonly FieldNames.FieldName ExpertAddressIdField = new FieldNames.FieldName("ExpertAddressID");
				#endregion

				#region From Address file
		/// <summary>
		/// These constants repeat the literal names in the accessors, so both must change together.
		/// </summary>
		protected static readonly FieldNames.FieldName ExpertField = new FieldNames.FieldName("F004Expert");
		protected static readonly FieldNames.FieldName AddressField = new FieldNames.FieldName("Address");
				#endregion

        /// <summary>
        /// Registered expert address entity
        /// </summary>
		public static ExpertAddress Get(bool init = true, Domain.Session session = null)
		{
			// A null session creates through EntityFactory; otherwise EntityLoader creates within
			// the given session.
			if ((object)session == null)
			{
				return (ExpertAddress)(object)Runtime2.EntityFactory.Create("IES.EXPERT_ADDRESS", init);
			}
			return (ExpertAddress)(object)Runtime2.EntityLoader.Create(session, "IES.EXPERT_ADDRESS", init);
		}
		public static ExpertAddress GetByKey(object key, Domain.Session session = null)
		{
			// Without a session the key is looked up through EntityCreator, otherwise through
			// EntityFinder within that session.
			if ((object)session == null)
			{
				return (ExpertAddress)(object)Runtime2.EntityCreator.FindByKey("IES.EXPERT_ADDRESS", key);
			}
			return (ExpertAddress)(object)Runtime2.EntityFinder.FindByKey(session, "IES.EXPERT_ADDRESS", key);
		}
	}
}
