/*
 * Maps one persistent record with the data name "IES.PAYMENT_ORDER_PART" onto a typed object that
 * exposes an id, an amount and two linked objects. Each property looks up a string field name in
 * the instance's field collection, and the static FieldName members wrap the same strings, so
 * renaming a field means changing both places. New or existing instances come from CreateNew or
 * GetByKey, which use session-bound helpers when a session is passed and session-free helpers
 * otherwise.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace PaymentOrders
{
    [Serializable]
    public 
    class PaymentOrderPart : Common.Data.PersistentObjectBase
    {

        /// <summary>
        /// The public constructor fixes the data name; CreateNew and GetByKey repeat the same
        /// literal, so all three must stay identical.
        /// </summary>
        public PaymentOrderPart() : base("IES.PAYMENT_ORDER_PART")
        {
        }
        protected PaymentOrderPart(string DataName) : base(DataName)
        {
        }
        protected PaymentOrderPart(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        protected PaymentOrderPart(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
 
        /// <summary>
        /// The new object is always of runtime type PaymentOrderPart, even when called on a
        /// subclass, and it is bound to the given definition, session and key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new PaymentOrderPart(f, s, ap);
        }

        /// <summary>
        /// This method transfers no field values itself; it only builds an empty instance that
        /// carries this object's data name, through the protected string constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new PaymentOrderPart(Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// The id and amount are read-only and return the field object itself, cast, rather than an
        /// unwrapped value.
        /// </summary>
        public Types.IdValue PaymentOrderPartId
		{
			get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrderPartID"); }
		}

        public MoneyFields.MoneyValue Summa
		{
			get { return (MoneyFields.MoneyValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SUMMA_U"); }
		}

        public IesMedicalTerms.MedicalTerm MedicalTerms
		{
			// Linked objects are unwrapped with ValueConverter.GetValue on read and stored with
			// ValueWriter.SetValue on write, so callers work with the entity, not its field
			// holder.
			get { return (IesMedicalTerms.MedicalTerm)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V006MedicalTerms")); }
			set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V006MedicalTerms"), value); }
		}

        public Payments.Order.PaymentOrder PaymentOrder
		{
			get { return (Payments.Order.PaymentOrder)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrder")); }
			set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrder"), value); }
		}
/// <summary>
/// With s null the record is built by EntityFactory; otherwise EntityLoader builds it with s. f is
/// passed on unchanged in both branches, and the cast throws if the helper returns another type.
/// </summary>
public static PaymentOrderPart CreateNew(bool f = true, Domain.Session s = null)
        {
        	if (s == null)
        	return (PaymentOrderPart)Runtime2.EntityFactory.Create("IES.PAYMENT_ORDER_PART", f);
        	return (PaymentOrderPart)Runtime2.EntityLoader.Create(s,"IES.PAYMENT_ORDER_PART", f);
        }

/// <summary>
/// The key f is forwarded as given: without a session EntityCreator.Find resolves it, with one
/// EntityFinder.Find searches through s.
/// </summary>
public static PaymentOrderPart GetByKey(object f, Domain.Session s = null)
        {
        	if (s == null)
        	return (PaymentOrderPart)Runtime2.EntityCreator.Find("IES.PAYMENT_ORDER_PART", f);
        	return (PaymentOrderPart)Runtime2.EntityFinder.Find(s,"IES.PAYMENT_ORDER_PART",f);
        }

 
        public static readonly FieldNames.FieldName PaymentOrderPartIdName;
 
        public static readonly FieldNames.FieldName SummaName;
 
        public static readonly FieldNames.FieldName MedicalTermsName;
 
        public static readonly FieldNames.FieldName PaymentOrderName;
        
/// <summary>
/// Runs once before the type is first used; each string must match the one its property looks up,
/// or the names and properties refer to different fields.
/// </summary>
static PaymentOrderPart ()
        {
        	PaymentOrderPartIdName = new FieldNames.FieldName("PaymentOrderPartID");
        	SummaName = new FieldNames.FieldName("SUMMA_U");
        	MedicalTermsName = new FieldNames.FieldName("V006MedicalTerms");
        	PaymentOrderName = new FieldNames.FieldName("PaymentOrder");
}
}
}
