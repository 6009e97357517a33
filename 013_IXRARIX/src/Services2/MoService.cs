namespace Services2
{
		using System;
		using Common.Data;
		using EntityModels;
		using Data2;
		using Domain;
		using Types;
		using Values;
		using Runtime2;
		using FieldNames;
		using Services;
		using Medical.OrgRegistry;
		
	/// <summary>
	/// Persistent record of the IXRARIX.MO_SERVICE data set, naming a service offered by an
	/// organisation between two dates.
	/// </summary>
	[Serializable()]
	public class MoService : PersistentObjectBase
	{

		/// <summary>
		/// The data set name must match the literal in Create and FindByKey.
		/// </summary>
		public MoService() : base("IXRARIX.MO_SERVICE")
		{
		}

		/// <param name = "DataName">表集合名</param>
		protected MoService(string DataName) : base(DataName)
		{
		}

		/// <param name = "od">数据对象</param>
		/// <param name = "apartment">所属分区或表</param>
		/// <param name = "pkValue">主键值</param>
		protected MoService(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Required for [Serializable] deserialisation.
		/// </summary>
		protected MoService(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <param name = "od">数据对象</param>
		/// <param name = "apartment">所属分区或表</param>
		/// <param name = "pkValue">主键值</param>
		protected override EntityInstance CreateWith(ObjectDefinition od, Session apartment, object pkValue)
		{
			// Must return this class so the data layer's instances cast correctly.
			return new MoService(od, apartment, pkValue);
		}

		protected override EntityInstance Duplicate()
		{
			// Copies keep the data set name of the source instance.
			return new MoService(EntityHelper.GetDataName(this));
		}

		#region Properties

		/// <summary>
		/// Gets the MoServiceID
		/// </summary>
		public IdValue MoServiceID
		{
			get{return (IdValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoServiceID");}
		}

		/// <summary>
		/// Gets the DateBegin
		/// </summary>
		public DateValue DateBegin
		{
			// The dates have getters only; they are changed through the returned value object.
			get{return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DateBegin");}
		}

		/// <summary>
		/// Gets the DateEnd
		/// </summary>
		public DateValue DateEnd
		{
			get{return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DateEnd");}
		}

		/// <summary>
		/// Gets or sets the Service
		/// </summary>
		public Service Service
		{
			get{return (Service)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Service")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Service"), value);}
		}

		/// <summary>
		/// Gets or sets the Mo
		/// </summary>
		public MedicalOrgForm Mo
		{
			get{return (MedicalOrgForm)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Mo")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Mo"), value);}
		}



		#endregion

		#region static members

		/// <summary>
		/// get MoService instance
		/// </summary>
		/// <param name = "force">from database</param>
		/// <param name = "session">session</param>
		/// <returns></returns>
		public static new MoService Create(bool force = true, Session session = null)
		{
			// Null session creates through the factory; a given session loads within it, with the
			// cast to object keeping the test a plain reference check.
			return (object)session == null ? (MoService)EntityFactory.Create("IXRARIX.MO_SERVICE", force) : (MoService)EntityLoader.Load(session, "IXRARIX.MO_SERVICE", force);
		}

		/// <summary>
		/// get MoService instance
		/// </summary>
		/// <param name = "filter">filter</param>
		/// <param name = "session">session</param>
		/// <returns></returns>
		public static MoService FindByKey(object filter, Session session = null)
		{
			// Same session rule as Create.
			return (object)session == null ? (MoService)EntityCreator.Find("IXRARIX.MO_SERVICE", filter) : (MoService)EntityFinder.Find(session, "IXRARIX.MO_SERVICE", filter);
		}
	#endregion

		#region Field Names

		/// <summary>
		/// Names must equal the literals in the property accessors.
		/// </summary>
		public static readonly FieldNames.FieldName MoServiceIDField = new FieldName("MoServiceID");
		public static readonly FieldNames.FieldName DateBeginField = new FieldName("DateBegin");
		public static readonly FieldNames.FieldName DateEndField = new FieldName("DateEnd");
		public static readonly FieldNames.FieldName ServiceField = new FieldName("Service");
		public static readonly FieldNames.FieldName MoField = new FieldName("Mo");

		#endregion
	}
}
