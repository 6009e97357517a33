/*
 * Maps one stored row linking a regression action to a document-type record. Callers get instances
 * from Create or Retrieve, which take a session-bound path when a session is given and a
 * session-free one otherwise. The framework builds concrete objects through CreateInstance and
 * CloneInstance. Each property finds its field in the field set by a literal name and converts
 * reference fields to entity objects when read.
 */
using System;
using System.Runtime.Serialization;
using Runtime2;
namespace Regression.ActionDocument
{
	/// <summary>
	/// Link record bound to IXRARIX.RA_REGACTION_VID_DOC that joins a regress action to a
	/// document-type entry.
	/// </summary>
	[Serializable]
	public class RegActionVidDocEntity : Common.Data.PersistentObjectBase
	{
		
		#region Ctors and static finders
		
		/// <summary>
		/// Field-name descriptors are built once in the static constructor. The properties below
		/// pass their own literal strings instead of these objects, so renaming a stored field
		/// means changing both places.
		/// </summary>
		public static readonly FieldNames.FieldName RaRegactionVidDocID_DEFINITION;
		public static readonly FieldNames.FieldName RegressionAction_DEFINITION;
		public static readonly FieldNames.FieldName RadVidDoc_DEFINITION;
		
		static RegActionVidDocEntity()
		{
			RaRegactionVidDocID_DEFINITION = new FieldNames.FieldName("RaRegactionVidDocID");
			RegressionAction_DEFINITION = new FieldNames.FieldName("RegressionAction");
			RadVidDoc_DEFINITION = new FieldNames.FieldName("RadVidDoc");
		}
		
		/// <summary>
		/// Fixes the data name to the link table. The protected string overload lets CloneInstance
		/// supply a name taken from an existing instance.
		/// </summary>
		public RegActionVidDocEntity() : base("IXRARIX.RA_REGACTION_VID_DOC")
		{
		}
		
		protected RegActionVidDocEntity(string DataName) : base(DataName)
		{
		}
		
		protected RegActionVidDocEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected RegActionVidDocEntity(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new RegActionVidDocEntity(f, s, ap);
		}
		
		protected override EntityModels.EntityInstance CloneInstance()
		{
			// The copy is built through the string constructor from this instance's data name
			// only, not from its definition, session or key.
			return new RegActionVidDocEntity(EntityHelper.GetDataName(this));
		}
		
		public static RegActionVidDocEntity Create(bool f = true, Domain.Session s = null)
		{
			// Without a session, the factory creates the object from the table name and flag f;
			// with a session, the loader does it inside that session. The cast throws
			// InvalidCastException if a different type comes back.
			return s == null ? (RegActionVidDocEntity)EntityFactory.Create("IXRARIX.RA_REGACTION_VID_DOC", f) : (RegActionVidDocEntity)EntityLoader.Load(s, "IXRARIX.RA_REGACTION_VID_DOC", f);
		}
		public static RegActionVidDocEntity Retrieve(object f, Domain.Session s = null)
		{
			// Lookup by key f is split the same way: EntityCreator runs without a session and
			// EntityFinder runs with one.
			return s == null ? (RegActionVidDocEntity)EntityCreator.Retrieve("IXRARIX.RA_REGACTION_VID_DOC", f) : (RegActionVidDocEntity)EntityFinder.Find(s, "IXRARIX.RA_REGACTION_VID_DOC", f);
		}
		
		#endregion
		
		#region Object properties
		


#pragma warning disable 0108				
		/// <summary>
		/// Идентификатор
		/// </summary>
		public Types.IdValue RaRegactionVidDocID{get{return ((Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "RaRegactionVidDocID")));}}
#pragma warning restore 0108				
		

#pragma warning disable 0108				
		/// <summary>
		/// The getter passes the raw field through ValueConverter.ToEntity before casting. The
		/// setter hands the action to ValueWriter.SetValue on the same field object.
		/// </summary>
		public RegressionActions.RegressionAction RegressionAction{get{return ((RegressionActions.RegressionAction)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction"))));}set{ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction"), value);}}
#pragma warning restore 0108				


#pragma warning disable 0108				
		/// <summary>
		/// Тип документа
		/// </summary>
		public VideoDocRecords.VideoDocRecord RadVidDoc{get{return ((VideoDocRecords.VideoDocRecord)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "RadVidDoc"))));}set{ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "RadVidDoc"), value);}}
#pragma warning restore 0108
		#endregion
	}
}
