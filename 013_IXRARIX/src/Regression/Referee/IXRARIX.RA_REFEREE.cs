/*
 * Maps one stored row about a judge. The surname, first name, patronymic and position sit in
 * separate text fields, next to an identifier and the regression action the row belongs to. Create
 * and Retrieve supply instances, either through a given session or through session-free factory
 * and lookup calls. The framework builds concrete objects with CreateInstance and CloneInstance.
 * All four text properties are read-only. Only the RegressionAction link can be set.
 */
using System;
using System.Runtime.Serialization;
using Runtime2;
namespace Regression.Referee
{
	/// <summary>
	/// Persistent record bound to IXRARIX.RA_REFEREE, holding surname, first name, patronymic and
	/// position as separate text fields plus a link to one regress action.
	/// </summary>
	[Serializable]
	public class RaRefereeEntity : Common.Data.PersistentObjectBase
	{
		
		#region Ctors and static finders
		
		/// <summary>
		/// Six descriptors are set up in the static constructor, one per stored field. The
		/// properties repeat the same names as literals instead of using these, so the two lists
		/// must stay in step.
		/// </summary>
		public static readonly FieldNames.FieldName RaRefereeID_DEFINITION;
		public static readonly FieldNames.FieldName FAM_JUD_DEFINITION;
		public static readonly FieldNames.FieldName IM_JUD_DEFINITION;
		public static readonly FieldNames.FieldName OT_JUD_DEFINITION;
		public static readonly FieldNames.FieldName POST_JUD_DEFINITION;
		public static readonly FieldNames.FieldName RegressionAction_DEFINITION;
		
		static RaRefereeEntity()
		{
			RaRefereeID_DEFINITION = new FieldNames.FieldName("RaRefereeID");
			FAM_JUD_DEFINITION = new FieldNames.FieldName("FAM_JUD");
			IM_JUD_DEFINITION = new FieldNames.FieldName("IM_JUD");
			OT_JUD_DEFINITION = new FieldNames.FieldName("OT_JUD");
			POST_JUD_DEFINITION = new FieldNames.FieldName("POST_JUD");
			RegressionAction_DEFINITION = new FieldNames.FieldName("RegressionAction");
		}
		
		/// <summary>
		/// Binds a fresh object to the referee table by data name. The same literal appears in
		/// Create and Retrieve.
		/// </summary>
		public RaRefereeEntity() : base("IXRARIX.RA_REFEREE")
		{
		}
		
		/// <summary>
		/// CloneInstance uses this overload to build a new object that carries only an existing
		/// instance's data name.
		/// </summary>
		protected RaRefereeEntity(string DataName) : base(DataName)
		{
		}
		
		/// <summary>
		/// Carries the object definition, the session and the key value given by the framework.
		/// CreateInstance is how it is reached.
		/// </summary>
		protected RaRefereeEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected RaRefereeEntity(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Returning this concrete type lets instances loaded through the framework be cast to
			// RaRefereeEntity in Create and Retrieve.
			return new RaRefereeEntity(f, s, ap);
		}
		
		protected override EntityModels.EntityInstance CloneInstance()
		{
			// No field values, session or key pass to the copy here, only the data name.
			return new RaRefereeEntity(EntityHelper.GetDataName(this));
		}
		
		public static RaRefereeEntity Create(bool f = true, Domain.Session s = null)
		{
			// When s is null, EntityFactory.Create builds the object from the table name and f.
			// Otherwise EntityLoader.Load does so inside s. An object of the wrong type fails the
			// cast with InvalidCastException.
			return s == null ? (RaRefereeEntity)EntityFactory.Create("IXRARIX.RA_REFEREE", f) : (RaRefereeEntity)EntityLoader.Load(s, "IXRARIX.RA_REFEREE", f);
		}
		public static RaRefereeEntity Retrieve(object f, Domain.Session s = null)
		{
			// A null session routes lookup of key f to EntityCreator.Retrieve, and a given session
			// routes it to EntityFinder.Find. A null result passes through the cast as null.
			return s == null ? (RaRefereeEntity)EntityCreator.Retrieve("IXRARIX.RA_REFEREE", f) : (RaRefereeEntity)EntityFinder.Find(s, "IXRARIX.RA_REFEREE", f);
		}
		
		#endregion
		
		#region Object properties
		


#pragma warning disable 0108				
		/// <summary>
		/// Идентификатор
		/// </summary>
		public Types.IdValue RaRefereeID{get{return ((Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "RaRefereeID")));}}
#pragma warning restore 0108				
		

#pragma warning disable 0108				
		/// <summary>
		/// Фамилия судьи
		/// </summary>
		public TextValues.TextValue FAM_JUD{get{return ((TextValues.TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "FAM_JUD")));}}
#pragma warning restore 0108				
		

#pragma warning disable 0108				
		/// <summary>
		/// Имя судьи
		/// </summary>
		public TextValues.TextValue IM_JUD{get{return ((TextValues.TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "IM_JUD")));}}
#pragma warning restore 0108				
		

#pragma warning disable 0108				
		/// <summary>
		/// Отчество судьи
		/// </summary>
		public TextValues.TextValue OT_JUD{get{return ((TextValues.TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "OT_JUD")));}}
#pragma warning restore 0108				
		

#pragma warning disable 0108				
		/// <summary>
		/// Должность судьи
		/// </summary>
		public TextValues.TextValue POST_JUD{get{return ((TextValues.TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "POST_JUD")));}}
#pragma warning restore 0108				
		

#pragma warning disable 0108				
		/// <summary>
		/// The text properties return their field objects as they are. This one instead passes the
		/// field through ValueConverter.ToEntity to get the linked action. Its setter writes
		/// through ValueWriter.SetValue on the field found by the same name.
		/// </summary>
		public RegressionActions.RegressionAction RegressionAction{get{return ((RegressionActions.RegressionAction)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction"))));}set{ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction"), value);}}
#pragma warning restore 0108
		#endregion
	}
}
