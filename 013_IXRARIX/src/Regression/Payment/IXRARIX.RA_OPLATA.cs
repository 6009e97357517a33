/*
 * Maps one stored payment row: an identifier, an amount, a date, a document number and the
 * regression action it belongs to. Instances come from Create or Retrieve, which use the given
 * session if there is one and a session-free factory or lookup otherwise. The amount, date and
 * number are exposed read-only as the framework's own value objects. Only the RegressionAction
 * link has a setter.
 */
using System;
using System.Runtime.Serialization;
using Runtime2;
namespace Regression.Payment
{
	/// <summary>
	/// Persistent record bound to the table IXRARIX.RA_OPLATA; every property reads its value from
	/// the field set by name, so each name string must match a stored field exactly.
	/// </summary>
	[Serializable]
	public class RaPaymentEntity : Common.Data.PersistentObjectBase
	{
		
		#region Ctors and static finders
		
		/// <summary>
		/// There is one descriptor per stored field, all assigned in the static constructor below.
		/// The properties do not use them and look fields up by separate literal strings.
		/// </summary>
		public static readonly FieldNames.FieldName RaOplataID_DEFINITION;
		public static readonly FieldNames.FieldName SUM_PP_DEFINITION;
		public static readonly FieldNames.FieldName DATE_PP_DEFINITION;
		public static readonly FieldNames.FieldName NUM_PP_DEFINITION;
		public static readonly FieldNames.FieldName RegressionAction_DEFINITION;
		
		static RaPaymentEntity()
		{
			RaOplataID_DEFINITION = new FieldNames.FieldName("RaOplataID");
			SUM_PP_DEFINITION = new FieldNames.FieldName("SUM_PP");
			DATE_PP_DEFINITION = new FieldNames.FieldName("DATE_PP");
			NUM_PP_DEFINITION = new FieldNames.FieldName("NUM_PP");
			RegressionAction_DEFINITION = new FieldNames.FieldName("RegressionAction");
		}
		
		/// <summary>
		/// The table name given here must match the literal in Create and Retrieve, because both
		/// paths pass it to the framework to pick the definition.
		/// </summary>
		public RaPaymentEntity() : base("IXRARIX.RA_OPLATA")
		{
		}
		
		protected RaPaymentEntity(string DataName) : base(DataName)
		{
		}
		
		/// <summary>
		/// Used by CreateInstance to bind the object to a definition, a session and a key.
		/// </summary>
		protected RaPaymentEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected RaPaymentEntity(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// The framework calls this to obtain an instance of this concrete type, so loaded
			// records arrive as RaPaymentEntity and not as the base type.
			return new RaPaymentEntity(f, s, ap);
		}
		
		protected override EntityModels.EntityInstance CloneInstance()
		{
			// The new object receives only the data name of this instance. No definition, session
			// or key is passed.
			return new RaPaymentEntity(EntityHelper.GetDataName(this));
		}
		
		public static RaPaymentEntity Create(bool f = true, Domain.Session s = null)
		{
			// The flag f goes unchanged to EntityFactory.Create when s is null, or to
			// EntityLoader.Load within s otherwise. A result of another type makes the cast throw.
			return s == null ? (RaPaymentEntity)EntityFactory.Create("IXRARIX.RA_OPLATA", f) : (RaPaymentEntity)EntityLoader.Load(s, "IXRARIX.RA_OPLATA", f);
		}
		public static RaPaymentEntity Retrieve(object f, Domain.Session s = null)
		{
			// Key f is looked up by EntityCreator without a session or by EntityFinder within one.
			// A null result stays null after the cast.
			return s == null ? (RaPaymentEntity)EntityCreator.Retrieve("IXRARIX.RA_OPLATA", f) : (RaPaymentEntity)EntityFinder.Find(s, "IXRARIX.RA_OPLATA", f);
		}
		
		#endregion
		
		#region Object properties
		


#pragma warning disable 0108				
		/// <summary>
		/// Идентификатор
		/// </summary>
		public Types.IdValue RaOplataID{get{return ((Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "RaOplataID")));}}
#pragma warning restore 0108				


#pragma warning disable 0108				
		/// <summary>
		/// Сумма
		/// </summary>
		public MoneyValues.MoneyValue SUM_PP{get{return ((MoneyValues.MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SUM_PP")));}}
#pragma warning restore 0108				


#pragma warning disable 0108				
		/// <summary>
		/// Дата платежа
		/// </summary>
		public DateValues.DateValue DATE_PP{get{return ((DateValues.DateValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_PP")));}}
#pragma warning restore 0108				
		

#pragma warning disable 0108
		/// <summary>
		/// Номер ПП
		/// </summary>
		public TextValues.TextValue NUM_PP{get{return ((TextValues.TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "NUM_PP")));}}
#pragma warning restore 0108


#pragma warning disable 0108				
		/// <summary>
		/// Unlike the value properties above, this one converts the raw field through
		/// ValueConverter.ToEntity on read. It is also the only property here that can be written,
		/// through ValueWriter.SetValue.
		/// </summary>
		public RegressionActions.RegressionAction RegressionAction{get{return ((RegressionActions.RegressionAction)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction"))));}set{ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction"), value);}}
#pragma warning restore 0108
		#endregion
	}
}
