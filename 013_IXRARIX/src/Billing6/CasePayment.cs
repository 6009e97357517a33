/*
 * Wraps a persistent record of the data set "IES.SCHET_SLUCH_PAY" that holds payment details for
 * an account case. Getters look a field up by its literal name in the entity's field set and cast
 * the raw value to a money, code, id or entity type. Static Create and CreateFrom build or obtain
 * instances either standalone or through a Domain.Session. The static FieldName keys repeat the
 * same field spellings.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;

namespace Billing6
{
	/// <summary>
	/// Сведения об оплатах по счету
	/// </summary>
	[Serializable]
	public class CasePayment : Common.Data.PersistentObjectBase
	{
	    /// <summary>
	    /// The public constructor binds to the same data name that Create and CreateFrom pass, so
	    /// the three strings must stay identical.
	    /// </summary>
	    public CasePayment():base("IES.SCHET_SLUCH_PAY"){}

		protected CasePayment(string DataName): base(DataName){}
		
		protected CasePayment(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue):base(od, apartment, pkValue){}
		
		protected CasePayment(SerializationInfo info, StreamingContext context):base(info, context){}

		/// <summary>
		/// Lets the base class get a CasePayment, not a bare entity, when it builds one from a
		/// definition, session and key value.
		/// </summary>
		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new CasePayment(f, s, ap);
		}

		protected override EntityModels.EntityInstance Clone()
		{
			// The copy is a new instance bound to this entity's data name, not to the fixed
			// default name.
			return new CasePayment(Runtime2.EntityHelper.GetDataName(this));
		}

		public Types.IdValue SchetSluchPayId()
        {
            // Field lookups use exact literal names such as "SchetSluchPayID", and their casing
            // must match the data definition.
            return(Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluchPayID");
        }

		public Money.MoneyValue PaySum()
        {
            return(Money.MoneyValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaySum");
        }

		public Money.MoneyValue SumP()
        {
            return(Money.MoneyValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SUMP");
        }

		public Codes.CodeValue PayMonth()
        {
            return(Codes.CodeValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PAY_MONTH");
        }

		public Codes.CodeValue UnpayMonth()
        {
            return(Codes.CodeValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "UNPAY_MONTH");
        }

		public Insurance.Claims.AccountCase SchetSluch()
        {
            // Unlike the scalar getters, this one passes the raw field value through
            // ValueConverter.ToEntity before casting it to AccountCase.
            return(Insurance.Claims.AccountCase)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluch"));
        }

		public void SetSchetSluch(Insurance.Claims.AccountCase value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluch"), value);
        }

		public static CasePayment Create(bool f = true, Domain.Session s = null)
        {
            // Without a session the record is created standalone through EntityFactory.
            if(s == null)
            {
                return(CasePayment)(object)Runtime2.EntityFactory.CreateNew("IES.SCHET_SLUCH_PAY", f);
            }

            return(CasePayment)(object)Runtime2.EntityLoader.CreateInSession(s, "IES.SCHET_SLUCH_PAY", f);
        }

		public static CasePayment CreateFrom(object f, Domain.Session s = null)
        {
            if(s == null)
            {
                return(CasePayment)(object)Runtime2.EntityCreator.CreateFrom("IES.SCHET_SLUCH_PAY", f);
            }

            // With a session the argument is used to look up an existing record through
            // EntityFinder instead of building a new one.
            return(CasePayment)(object)Runtime2.EntityFinder.Find(s, "IES.SCHET_SLUCH_PAY", f);
        }

		static CasePayment()
		{
			schetSluchPayIdKey = new FieldNames.FieldName("SchetSluchPayID");
			paySumKey = new FieldNames.FieldName("PaySum");
			sumPKey = new FieldNames.FieldName("SUMP");
			payMonthKey = new FieldNames.FieldName("PAY_MONTH");
			unpayMonthKey = new FieldNames.FieldName("UNPAY_MONTH");
			schetSluchKey = new FieldNames.FieldName("SchetSluch");
		}

		public static readonly FieldNames.FieldName schetSluchPayIdKey;

		public static readonly FieldNames.FieldName paySumKey;

		public static readonly FieldNames.FieldName sumPKey;

		public static readonly FieldNames.FieldName payMonthKey;

		public static readonly FieldNames.FieldName unpayMonthKey;

		public static readonly FieldNames.FieldName schetSluchKey;
	}
}
