/*
 * Maps one stored row that pairs a regression action with a claim-specifics record. Create and
 * Retrieve produce instances either inside a given session or without one. The framework calls
 * CreateInstance and CloneInstance to build objects of this exact type. The properties read and
 * write their fields by literal name through FieldAccessor, and the two reference properties
 * convert raw field values into entities on read.
 */
using System;
using System.Runtime.Serialization;
using Runtime2;
namespace Regression.ActionSpec
{
	/// <summary>
	/// Link record bound to IXRARIX.RA_REGACTION_SPEC_REGR_ISK that joins one regress action to one
	/// claim-specifics entry; both links are settable.
	/// </summary>
	[Serializable]
	public class RegActionSpecEntity : Common.Data.PersistentObjectBase
	{
		
		#region Ctors and static finders
		
		/// <summary>
		/// These descriptors carry the same names the properties use as string literals. A field
		/// renamed in only one place would leave the two out of step.
		/// </summary>
		public static readonly FieldNames.FieldName RaRegactionSpecRegrIskID_DEFINITION;
		public static readonly FieldNames.FieldName RegressionAction_DEFINITION;
		public static readonly FieldNames.FieldName RadSpecRegrIsk_DEFINITION;
		
		static RegActionSpecEntity()
		{
			RaRegactionSpecRegrIskID_DEFINITION = new FieldNames.FieldName("RaRegactionSpecRegrIskID");
			RegressionAction_DEFINITION = new FieldNames.FieldName("RegressionAction");
			RadSpecRegrIsk_DEFINITION = new FieldNames.FieldName("RadSpecRegrIsk");
		}
		
		/// <summary>
		/// The table name passed to the base constructor here is the same literal used by Create
		/// and Retrieve, so all three must agree.
		/// </summary>
		public RegActionSpecEntity() : base("IXRARIX.RA_REGACTION_SPEC_REGR_ISK")
		{
		}
		
		protected RegActionSpecEntity(string DataName) : base(DataName)
		{
		}
		
		/// <summary>
		/// Ties the new instance to an object definition, a session and a key value. CreateInstance
		/// is the route that reaches it.
		/// </summary>
		protected RegActionSpecEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		/// <summary>
		/// Deserialization constructor: it hands the serialized data to the base type unchanged.
		/// </summary>
		protected RegActionSpecEntity(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		
		/// <summary>
		/// Создает новый объект указанного типа
		/// </summary>
		/// <param name="f">Описание объекта</param>
		/// <param name="s">Рабочее пространство, к которому приписан создаваемый объект</param>
		/// <param name="ap">Идентификатор объекта в рабочем пространстве</param>
		/// <returns>Экземпляр созданного объекта</returns>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new RegActionSpecEntity(f, s, ap);
		}
		
		protected override EntityModels.EntityInstance CloneInstance()
		{
			// Only the data name is carried over, read through EntityHelper.GetDataName.
			return new RegActionSpecEntity(EntityHelper.GetDataName(this));
		}
		
		public static RegActionSpecEntity Create(bool f = true, Domain.Session s = null)
		{
			// A null session sends the request to EntityFactory.Create; any other session sends it
			// to EntityLoader.Load scoped to that session. The flag f is forwarded unchanged
			// either way.
			return s == null ? (RegActionSpecEntity)EntityFactory.Create("IXRARIX.RA_REGACTION_SPEC_REGR_ISK", f) : (RegActionSpecEntity)EntityLoader.Load(s, "IXRARIX.RA_REGACTION_SPEC_REGR_ISK", f);
		}
		public static RegActionSpecEntity Retrieve(object f, Domain.Session s = null)
		{
			// When the looked-up object is null, the cast also yields null. An object of another
			// type raises InvalidCastException.
			return s == null ? (RegActionSpecEntity)EntityCreator.Retrieve("IXRARIX.RA_REGACTION_SPEC_REGR_ISK", f) : (RegActionSpecEntity)EntityFinder.Find(s, "IXRARIX.RA_REGACTION_SPEC_REGR_ISK", f);
		}
		
		#endregion
		
		#region Object properties
		


#pragma warning disable 0108				
		/// <summary>
		/// Идентификатор
		/// </summary>
		public Types.IdValue RaRegactionSpecRegrIskID{get{return ((Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "RaRegactionSpecRegrIskID")));}}
#pragma warning restore 0108				
		

#pragma warning disable 0108				
		/// <summary>
		/// Reading converts the field content with ValueConverter.ToEntity. Writing passes the
		/// value to ValueWriter.SetValue on the field found by the same name.
		/// </summary>
		public RegressionActions.RegressionAction RegressionAction{get{return ((RegressionActions.RegressionAction)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction"))));}set{ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction"), value);}}
#pragma warning restore 0108				


#pragma warning disable 0108				
		/// <summary>
		/// Особенности регрессного иска
		/// </summary>
		public SpecialRegressionModels.SpecialRegressionRecord RadSpecRegrIsk{get{return ((SpecialRegressionModels.SpecialRegressionRecord)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "RadSpecRegrIsk"))));}set{ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "RadSpecRegrIsk"), value);}}
#pragma warning restore 0108
		#endregion
	}
}
