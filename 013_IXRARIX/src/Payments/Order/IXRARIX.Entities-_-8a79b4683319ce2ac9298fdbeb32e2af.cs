/*
 * Models one stored payment order bound to "IXRARIX.PAYMENT_ORDER": typed getters for its dates,
 * number, sum, text and code fields, get and set pairs for its entity references, and a collection
 * of linked records exposed as Cases. Each accessor reads the instance's field collection and
 * picks a field by its stored name, with references going through ToEntity and SetEntity.
 * SetDefaults applies the general defaults and then zeroes a sum, AddRelations adds the pack file
 * and account members only when the context is an archive rule, and BuildCasesLink joins the Cases
 * collection to link validation. The static constructor pairs each member with its stored name.
 */
namespace Payments.Order
{
    
    
    [System.Serializable()]
    public partial class PaymentOrder : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Bound to the "IXRARIX.PAYMENT_ORDER" definition.
        /// </summary>
        public PaymentOrder() : 
                base("IXRARIX.PAYMENT_ORDER")
        {
        }
        
        protected PaymentOrder(string DataName) : 
                base(DataName)
        {
        }
        
        protected PaymentOrder(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        protected PaymentOrder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance NewFromRecord(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new PaymentOrder(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CloneEmpty()
        {
            // Copies the data name of this instance rather than the fixed definition name, so an
            // instance bound to another name clones under that name.
            return new PaymentOrder(Runtime2.EntityHelper.GetDataName(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue PaymentOrderId()
        {
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrderID")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateTypes.DateValue OrderDate()
        {
            return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OrderDate")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateTypes.DateValue IncomeDate()
        {
            return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IncomeDate")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Number()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyTypes.MoneyValue OrderSum()
        {
            return ((MoneyTypes.MoneyValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OrderSum")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Pred()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PRED")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateTypes.DateValue EditDate()
        {
            return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "EditDate")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateTypes.DateValue TreasureDate()
        {
            return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TreasureDate")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue NumberTreasure()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NumberTreasure")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public CodeTypes.CodeValue PaymentType()
        {
            // PAYMENT_TYPE is read as a CodeValue, so callers get a code field object rather than
            // text.
            return ((CodeTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PAYMENT_TYPE")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public MedicalBilling.BillingStatement Account()
        {
            // The method name Account maps to the stored field "Schet"; AccountField repeats that
            // name, and AddRelations appends it for archive rules.
            return ((MedicalBilling.BillingStatement)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Schet"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetAccount(MedicalBilling.BillingStatement value)
        {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Schet"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Payments.PaymentOrderPackFile PackFile()
        {
            // Reference kept under "PaymentOrderPackFile"; PackFileField names this same field,
            // and AddRelations appends it when archiving.
            return ((Payments.PaymentOrderPackFile)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrderPackFile"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetPackFile(Payments.PaymentOrderPackFile value)
        {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrderPackFile"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public FomsPayments.FomsPaymentRecord FomsPayment()
        {
            return ((FomsPayments.FomsPaymentRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FomsPayment"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetFomsPayment(FomsPayments.FomsPaymentRecord value)
        {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FomsPayment"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Staff.Worker Worker()
        {
            return ((Staff.Worker)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetWorker(Staff.Worker value)
        {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public EntityCollections.EntityCollection Cases()
        {
            // Returns the collection stored under "PaymentsSluchs" without ToEntity;
            // BuildCasesLink links the same field through CasesField.
            return ((EntityCollections.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentsSluchs")));
        }
        
        public static PaymentOrder Create(bool f = true, Domain.Session s = null)
        {
            // Example: Create() goes to EntityFactory with f = true and no session, while
            // Create(true, s) goes to EntityLoader within s.
            if ((s == null))
            {
                return ((PaymentOrder)(Runtime2.EntityFactory.Create("IXRARIX.PAYMENT_ORDER", f)));
            }
            return ((PaymentOrder)(Runtime2.EntityLoader.Create(s, "IXRARIX.PAYMENT_ORDER", f)));
        }
        
        public static PaymentOrder CreateFrom(object f, Domain.Session s = null)
        {
            // Lookup by the key in f; a null result from either finder passes through the cast as
            // null.
            if ((s == null))
            {
                return ((PaymentOrder)(Runtime2.EntityCreator.FindById("IXRARIX.PAYMENT_ORDER", f)));
            }
            return ((PaymentOrder)(Runtime2.EntityFinder.FindById(s, "IXRARIX.PAYMENT_ORDER", f)));
        }
        
        protected override void SetDefaults()
        {
            // Order matters: the general defaults run first, then the sum reached through
            // SumAccess is set to 0.0m, so a new order starts at zero whatever the defaults put
            // there.
            Runtime2.DefaultsHelper.ApplyDefaults(this);
            Runtime2.MoneyWriter.Assign(Runtime2.SumAccess.GetSum(this), 0.0m);
        }
        
        public override Validation.ValidationResult AddRelations(ValidationContexts.ValidationContext f)
        {
            // Starts from the result the query builder makes for this order and context; the type
            // test below only adds members to it.
            Validation.ValidationResult s = Runtime2.QueryBuilder.Build(this, f);
            // The as-cast yields null for any context that is not an ArchiveRule, including a null
            // f, so only archive rules get the two extra members.
            if ((f as Archiving.ArchiveRule != null))
            {
                // The pack file is appended before the account; both come from the static
                // field-name objects, so they must keep matching "PaymentOrderPackFile" and
                // "Schet".
                Runtime2.MemberAppender.Append(s, PackFileField);
                Runtime2.MemberAppender.Append(s, AccountField);
            }
            return s;
        }
        
        protected override LinkValidation.ValidationResult BuildCasesLink(LinkValidationContexts.ValidationContext f)
        {
            // Builds the standard link result first, then CollectionLinker adds the Cases
            // collection to that same object s, which is returned afterwards.
            LinkValidation.ValidationResult s = Runtime2.LinkBuilder.Build(this, f);
            Runtime2.CollectionLinker.Link(this, f, CasesField, s);
            return s;
        }
        
        static PaymentOrder()
        {
            // Each field-name object repeats a stored name; several differ from the member names,
            // for example AccountField is "Schet", PackFileField is "PaymentOrderPackFile" and
            // CasesField is "PaymentsSluchs".
            PaymentOrderIdField = new FieldNames.FieldName("PaymentOrderID");
            OrderDateField = new FieldNames.FieldName("OrderDate");
            IncomeDateField = new FieldNames.FieldName("IncomeDate");
            NumberField = new FieldNames.FieldName("Number");
            OrderSumField = new FieldNames.FieldName("OrderSum");
            PredField = new FieldNames.FieldName("PRED");
            EditDateField = new FieldNames.FieldName("EditDate");
            TreasureDateField = new FieldNames.FieldName("TreasureDate");
            NumberTreasureField = new FieldNames.FieldName("NumberTreasure");
            SumCasesField = new FieldNames.FieldName("SumSluchs");
            PaymentTypeField = new FieldNames.FieldName("PAYMENT_TYPE");
            AccountField = new FieldNames.FieldName("Schet");
            PackFileField = new FieldNames.FieldName("PaymentOrderPackFile");
            FomsPaymentField = new FieldNames.FieldName("FomsPayment");
            WorkerField = new FieldNames.FieldName("Worker");
            CasesField = new FieldNames.FieldName("PaymentsSluchs");
        }
    }
}
