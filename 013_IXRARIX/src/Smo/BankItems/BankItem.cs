/*
 * Wraps one persistent record of type "IES.SMO_BANK_ITEM" on top of
 * Common.Data.PersistentObjectBase, using the same construction, copy and lookup plumbing as
 * BankAccountEntry. Scalar fields are read by name through
 * FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 and cast to IdValue, TextValue, DateValue,
 * MoneyValue or CodeValue, and none of them has a setter. SmoExpertiseBank is a reference with
 * both a getter and a setter. SmoBankSchetSluchs is returned as an EntityCollection, while
 * BankAccountEntry points at a BankItem through its own SmoBankItem field. Static Create and
 * FindByKey pick a runtime path by whether a Session is given, and static FieldName fields repeat
 * each accessor's name string.
 */
namespace Smo.BankItems
{
    [global::System.Serializable()]
    public class BankItem : global::Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Fixes the record name "IES.SMO_BANK_ITEM" for instances made with new. Create and
        /// FindByKey repeat this literal, so all three must stay identical.
        /// </summary>
        public BankItem() : 
                base("IES.SMO_BANK_ITEM")
        {
        }
    
        /// <summary>
        /// Protected overload that takes the record name from the caller. CreateCopy calls it with
        /// EntityHelper.osj(this) as the argument.
        /// </summary>
        protected BankItem(
            string DataName
        ) : 
                base(
            DataName
        )
        {
            
        }
    
        /// <summary>
        /// Three-argument form reached from CreateFromDescriptor. The definition, session and key
        /// value pass to the base unchanged.
        /// </summary>
        protected BankItem(
            global::Data2.ObjectDefinition od, 
            global::Domain.Session apartment, 
            object pkValue
        ) : 
                base(
            od, 
            apartment, 
            pkValue
        )
        {
            
        }
    
        /// <summary>
        /// Forwards SerializationInfo and StreamingContext unchanged to the matching base
        /// constructor, so restoring an instance goes entirely through the base.
        /// </summary>
        protected BankItem(
            System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context
        ) : 
                base(
            info, 
            context
        )
        {
            
        }
        
        /// <summary>
        /// Returns the concrete BankItem, so a call made through the EntityInstance override yields
        /// this type. f, s and ap become od, apartment and pkValue in that order.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateFromDescriptor(global::Data2.ObjectDefinition f, global::Domain.Session s, object ap) {
            return new BankItem(f, s, ap);
        }
        
        /// <summary>
        /// Copies by passing EntityHelper.osj(this) to the single-string constructor. No field
        /// values are set in this method itself.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateCopy() {
            return new BankItem(
                    global::Runtime2.EntityHelper.osj(this)
             );
        }
        
        /// <summary>
        /// Property SmoBankItemID
        /// </summary>
        public global::Types.IdValue SmoBankItemId() {
            // Key field read as IdValue. The explicit cast turns a null field object into null and
            // throws InvalidCastException for any other type, as it does in every getter below.
            return (global::Types.IdValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SmoBankItemID"));
        }
        
        /// <summary>
        /// Property ID_ACT
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue ActCode() {
            // ID_ACT and N_ACT are both read as TextValue, so only the name string tells them
            // apart. Keep each literal paired with its own method.
            return (global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ID_ACT"));
        }
        
        /// <summary>
        /// Property N_ACT
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue ActNumber() {
            return (global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "N_ACT"));
        }
        
        /// <summary>
        /// Property D_ACT
        /// </summary>
        public global::b48ed280d5714673a5a2285833469aac.DateValue ActDate() {
            // D_ACT is one of four DateValue fields, along with SANK_DOC_DATE, PP_DATE and
            // PP_BANK_DATE.
            return (global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "D_ACT"));
        }
        
        /// <summary>
        /// Property SUM_ACT
        /// </summary>
        public global::__nc5b769568b2452f55dc268ed.MoneyValue ActSum() {
            // SUM_ACT is one of two MoneyValue fields; the other is PP_SUM. Nothing in this type
            // relates or compares the two.
            return (global::__nc5b769568b2452f55dc268ed.MoneyValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SUM_ACT"));
        }
        
        /// <summary>
        /// Property MO_CODE
        /// </summary>
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue MoCode() {
            // MO_CODE, SANK_DOC_TYPE and IS_COMPLETE_PAYMENT are the three fields typed CodeValue.
            return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MO_CODE"));
        }
        
        /// <summary>
        /// Property SANK_DOC_TYPE
        /// </summary>
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue SankDocType() {
            // Same lookup-and-cast path as MoCode, for SANK_DOC_TYPE.
            return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SANK_DOC_TYPE"));
        }
        
        /// <summary>
        /// Property SANK_DOC_NUMBER
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue SankDocNumber() {
            // SANK_DOC_NUMBER is a TextValue. It has a date field, SANK_DOC_DATE, next to it, but
            // no method here checks the two against each other.
            return (global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SANK_DOC_NUMBER"));
        }
        
        /// <summary>
        /// Property SANK_DOC_DATE
        /// </summary>
        public global::b48ed280d5714673a5a2285833469aac.DateValue SankDocDate() {
            // Read as DateValue, independently of SankDocNumber.
            return (global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SANK_DOC_DATE"));
        }
        
        /// <summary>
        /// Property PP_NUMBER
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue PaymentNumber() {
            // PP_NUMBER is read as TextValue, not as a numeric type.
            return (global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "PP_NUMBER"));
        }
        
        /// <summary>
        /// Property PP_DATE
        /// </summary>
        public global::b48ed280d5714673a5a2285833469aac.DateValue PaymentDate() {
            // PP_DATE and PP_BANK_DATE are two separate fields. Each method reads only its own
            // name, so swapping the literals would silently swap the values.
            return (global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "PP_DATE"));
        }
        
        /// <summary>
        /// Property PP_BANK_DATE
        /// </summary>
        public global::b48ed280d5714673a5a2285833469aac.DateValue PaymentBankDate() {
            // Second date of the PP_ group, with the same DateValue cast as PaymentDate.
            return (global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "PP_BANK_DATE"));
        }
        
        /// <summary>
        /// Property PP_SUM
        /// </summary>
        public global::__nc5b769568b2452f55dc268ed.MoneyValue PaymentSum() {
            // PP_SUM is read as MoneyValue, the same type as ActSum.
            return (global::__nc5b769568b2452f55dc268ed.MoneyValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "PP_SUM"));
        }
        
        /// <summary>
        /// Property PP_DEST_TEXT
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue PaymentDestText() {
            // Free text field read as TextValue.
            return (global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "PP_DEST_TEXT"));
        }
        
        /// <summary>
        /// Property IS_COMPLETE_PAYMENT
        /// </summary>
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue IsCompletePayment() {
            // Returns a CodeValue rather than a .NET bool, so any yes/no reading of
            // IS_COMPLETE_PAYMENT is left to the caller.
            return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "IS_COMPLETE_PAYMENT"));
        }
        
        /// <summary>
        /// Property NUM
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue Number() {
            // NUM is read as TextValue.
            return (global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "NUM"));
        }
        
        /// <summary>
        /// Property SmoExpertiseBank
        /// </summary>
        public global::SmoExpertiseBanks.SmoExpertiseBank ExpertiseBank() {
            // The only getter here that passes the field object through ValueConverter.ovy before
            // casting it to SmoExpertiseBank.
            return (global::SmoExpertiseBanks.SmoExpertiseBank)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SmoExpertiseBank")));
        }
        
        /// <summary>
        /// Property SmoExpertiseBank
        /// </summary>
        public void ExpertiseBank(global::SmoExpertiseBanks.SmoExpertiseBank value) {
            // Setter overload that writes into the same SmoExpertiseBank field object the getter
            // reads, via ValueWriter.d241e3c6622143849c6b468cb0d0662c. It has no null or type
            // check of its own.
            global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SmoExpertiseBank"),
                        value);
        }
        
        /// <summary>
        /// Property SmoBankSchetSluchs
        /// </summary>
        public global::__nef40760483bc017dbaefce9e.EntityCollection AccountCases() {
            // Returned straight from the field accessor, with no ValueConverter.ovy step and no
            // setter. Callers work with the collection object itself.
            return (global::__nef40760483bc017dbaefce9e.EntityCollection)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SmoBankSchetSluchs"));
        }

        /// <summary>
        /// With no Session, goes through EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1. With a
        /// Session, goes through EntityLoader.a3d150697eda48e7a22563eaa05ab009. In both cases f,
        /// which defaults to true, is passed on unchanged.
        /// </summary>
        public static global::Smo.BankItems.BankItem Create(
        bool f = true, 
        global::Domain.Session s = null)
        {
            if (s == null)
            {
                return (global::Smo.BankItems.BankItem)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.SMO_BANK_ITEM", f));
            }
            else
            {
                return (global::Smo.BankItems.BankItem)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.SMO_BANK_ITEM", f));
            }
        }

        /// <summary>
        /// f is the key value, forwarded as object. The null-session path uses EntityCreator.osz
        /// and the session path uses EntityFinder.ffbfc478bcc8460195cfd426f769bd60. A null result
        /// stays null after the cast, and a result of another type throws InvalidCastException.
        /// </summary>
        public static global::Smo.BankItems.BankItem FindByKey(
        object f, 
        global::Domain.Session s = null)
        {
            if (s == null)
            {
                return (global::Smo.BankItems.BankItem)(global::Runtime2.EntityCreator.osz("IES.SMO_BANK_ITEM", f));
            }
            else
            {
                return (global::Smo.BankItems.BankItem)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.SMO_BANK_ITEM", f));
            }
        }

        /// <summary>
        /// There is one name constant per accessor, eighteen in all, and each is assigned once in
        /// the static constructor below.
        /// </summary>
        public static readonly global::FieldNames.FieldName SmoBankItemIdField;
        public static readonly global::FieldNames.FieldName ActCodeField;
        public static readonly global::FieldNames.FieldName ActNumberField;
        public static readonly global::FieldNames.FieldName ActDateField;
        public static readonly global::FieldNames.FieldName ActSumField;
        public static readonly global::FieldNames.FieldName MoCodeField;
        public static readonly global::FieldNames.FieldName SankDocTypeField;
        public static readonly global::FieldNames.FieldName SankDocNumberField;
        public static readonly global::FieldNames.FieldName SankDocDateField;
        public static readonly global::FieldNames.FieldName PaymentNumberField;
        public static readonly global::FieldNames.FieldName PaymentDateField;
        public static readonly global::FieldNames.FieldName PaymentBankDateField;
        public static readonly global::FieldNames.FieldName PaymentSumField;
        public static readonly global::FieldNames.FieldName PaymentDestTextField;
        public static readonly global::FieldNames.FieldName IsCompletePaymentField;
        public static readonly global::FieldNames.FieldName NumberField;
        public static readonly global::FieldNames.FieldName ExpertiseBankField;
        public static readonly global::FieldNames.FieldName AccountCasesField;
        /// <summary>
        /// Runs before the type is first used. Each FieldName must carry exactly the string its
        /// accessor uses; for example, AccountCasesField and AccountCases() both use
        /// "SmoBankSchetSluchs".
        /// </summary>
        static BankItem() {
            global::Smo.BankItems.BankItem.SmoBankItemIdField = new global::FieldNames.FieldName("SmoBankItemID");
            global::Smo.BankItems.BankItem.ActCodeField = new global::FieldNames.FieldName("ID_ACT");
            global::Smo.BankItems.BankItem.ActNumberField = new global::FieldNames.FieldName("N_ACT");
            global::Smo.BankItems.BankItem.ActDateField = new global::FieldNames.FieldName("D_ACT");
            global::Smo.BankItems.BankItem.ActSumField = new global::FieldNames.FieldName("SUM_ACT");
            global::Smo.BankItems.BankItem.MoCodeField = new global::FieldNames.FieldName("MO_CODE");
            global::Smo.BankItems.BankItem.SankDocTypeField = new global::FieldNames.FieldName("SANK_DOC_TYPE");
            global::Smo.BankItems.BankItem.SankDocNumberField = new global::FieldNames.FieldName("SANK_DOC_NUMBER");
            global::Smo.BankItems.BankItem.SankDocDateField = new global::FieldNames.FieldName("SANK_DOC_DATE");
            global::Smo.BankItems.BankItem.PaymentNumberField = new global::FieldNames.FieldName("PP_NUMBER");
            global::Smo.BankItems.BankItem.PaymentDateField = new global::FieldNames.FieldName("PP_DATE");
            global::Smo.BankItems.BankItem.PaymentBankDateField = new global::FieldNames.FieldName("PP_BANK_DATE");
            global::Smo.BankItems.BankItem.PaymentSumField = new global::FieldNames.FieldName("PP_SUM");
            global::Smo.BankItems.BankItem.PaymentDestTextField = new global::FieldNames.FieldName("PP_DEST_TEXT");
            global::Smo.BankItems.BankItem.IsCompletePaymentField = new global::FieldNames.FieldName("IS_COMPLETE_PAYMENT");
            global::Smo.BankItems.BankItem.NumberField = new global::FieldNames.FieldName("NUM");
            global::Smo.BankItems.BankItem.ExpertiseBankField = new global::FieldNames.FieldName("SmoExpertiseBank");
            global::Smo.BankItems.BankItem.AccountCasesField = new global::FieldNames.FieldName("SmoBankSchetSluchs");
        }
    }
}
