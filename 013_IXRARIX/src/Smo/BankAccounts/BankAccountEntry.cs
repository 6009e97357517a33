/*
 * Wraps one persistent record of type "IES.SMO_BANK_SCHET_SLUCH" as a typed object on top of
 * Common.Data.PersistentObjectBase. Every accessor passes EntityAccess.phc(this) and a field-name
 * string to FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 and casts the result, so each literal
 * must match a name the record defines. The SmoBankItem and SchetSluch fields also have setters
 * that write through ValueWriter.d241e3c6622143849c6b468cb0d0662c, which links an entry to a
 * BankItem and an AccountCase. Static Create and FindByKey choose one of two runtime paths
 * depending on whether a Session is supplied. The static FieldName fields repeat the accessors'
 * name strings.
 */
namespace Smo.BankAccounts
{
    [global::System.Serializable()]
    public class BankAccountEntry : global::Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Passes the fixed record name "IES.SMO_BANK_SCHET_SLUCH" to the base. Create and
        /// FindByKey repeat the same literal, so a rename has to change all three together.
        /// </summary>
        public BankAccountEntry() : 
                base("IES.SMO_BANK_SCHET_SLUCH")
        {
        }
    
        /// <summary>
        /// Protected overload that takes the record name from the caller instead of the fixed one.
        /// CreateCopy uses it, and the body adds nothing to the base constructor.
        /// </summary>
        protected BankAccountEntry(
            string DataName
        ) : 
                base(
            DataName
        )
        {
            
        }
    
        /// <summary>
        /// Reached from CreateFromDescriptor. The definition, session and key value go to the base
        /// unchanged.
        /// </summary>
        protected BankAccountEntry(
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
        protected BankAccountEntry(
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
        /// Builds the concrete type through the protected three-argument constructor, so callers of
        /// this override get a BankAccountEntry. f, s and ap map in order to od, apartment and
        /// pkValue.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateFromDescriptor(global::Data2.ObjectDefinition f, global::Domain.Session s, object ap) {
            return new BankAccountEntry(f, s, ap);
        }
        
        /// <summary>
        /// Copies by handing whatever EntityHelper.osj(this) returns to the single-string
        /// constructor. This method itself sets no field values.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateCopy() {
            return new BankAccountEntry(
                    global::Runtime2.EntityHelper.osj(this)
             );
        }
        
        /// <summary>
        /// Property SmoBankSchetSluchID
        /// </summary>
        public global::Types.IdValue BankAccountCaseId() {
            // The explicit cast is the only type check. A null field object becomes null, and an
            // object of another type throws InvalidCastException. The name string is not checked
            // at compile time.
            return (global::Types.IdValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SmoBankSchetSluchID"));
        }
        
        /// <summary>
        /// Property IDCASE
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue CaseId() {
            // Read-only here: of the six fields, only SmoBankItem and SchetSluch have setters.
            return (global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "IDCASE"));
        }
        
        /// <summary>
        /// Property NSCHET
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue AccountNumber() {
            return (global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "NSCHET"));
        }
        
        /// <summary>
        /// Property DSCHET
        /// </summary>
        public global::b48ed280d5714673a5a2285833469aac.DateValue AccountDate() {
            // DSCHET is the one date field in this type and is read as DateValue.
            return (global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DSCHET"));
        }
        
        /// <summary>
        /// Property SmoBankItem
        /// </summary>
        public global::Smo.BankItems.BankItem LinkedBankItem() {
            // Reference fields pass the raw field object through ValueConverter.ovy before the
            // cast to BankItem. The scalar getters above skip that step.
            return (global::Smo.BankItems.BankItem)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SmoBankItem")));
        }
        
        /// <summary>
        /// Property SmoBankItem
        /// </summary>
        public void LinkedBankItem(global::Smo.BankItems.BankItem value) {
            // Setter overload that shares the getter's name. It writes value into the same field
            // object the getter reads and does no checking of its own, so a null argument is
            // passed on as is.
            global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SmoBankItem"),
                        value);
        }
        
        /// <summary>
        /// Property SchetSluch
        /// </summary>
        public global::Insurance.Claims.AccountCase CurrentCase() {
            // Uses the same ovy-then-cast path as LinkedBankItem, for the SchetSluch field typed
            // as AccountCase.
            return (global::Insurance.Claims.AccountCase)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SchetSluch")));
        }
        
        /// <summary>
        /// Property SchetSluch
        /// </summary>
        public void CurrentCase(global::Insurance.Claims.AccountCase value) {
            // Writes to the same SchetSluch field object that CurrentCase() reads.
            global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SchetSluch"),
                        value);
        }

        /// <summary>
        /// With no Session, goes through EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1. With a
        /// Session, goes through EntityLoader.a3d150697eda48e7a22563eaa05ab009 with that session.
        /// In both cases f, which defaults to true, is passed on unchanged.
        /// </summary>
        public static global::Smo.BankAccounts.BankAccountEntry Create(
        bool f = true, 
        global::Domain.Session s = null)
        {
            if (s == null)
            {
                return (global::Smo.BankAccounts.BankAccountEntry)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.SMO_BANK_SCHET_SLUCH", f));
            }
            else
            {
                return (global::Smo.BankAccounts.BankAccountEntry)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.SMO_BANK_SCHET_SLUCH", f));
            }
        }

        /// <summary>
        /// f is the key value and is forwarded as object. The null-session path uses
        /// EntityCreator.osz and the session path uses
        /// EntityFinder.ffbfc478bcc8460195cfd426f769bd60. A null result stays null after the cast,
        /// and a result of another type throws InvalidCastException.
        /// </summary>
        public static global::Smo.BankAccounts.BankAccountEntry FindByKey(
        object f, 
        global::Domain.Session s = null)
        {
            if (s == null)
            {
                return (global::Smo.BankAccounts.BankAccountEntry)(global::Runtime2.EntityCreator.osz("IES.SMO_BANK_SCHET_SLUCH", f));
            }
            else
            {
                return (global::Smo.BankAccounts.BankAccountEntry)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.SMO_BANK_SCHET_SLUCH", f));
            }
        }

        /// <summary>
        /// These name constants mirror the literals in the accessors and are assigned once, in the
        /// static constructor below.
        /// </summary>
        public static readonly global::FieldNames.FieldName BankAccountCaseIdField;
        public static readonly global::FieldNames.FieldName CaseIdField;
        public static readonly global::FieldNames.FieldName AccountNumberField;
        public static readonly global::FieldNames.FieldName AccountDateField;
        public static readonly global::FieldNames.FieldName LinkedBankItemField;
        public static readonly global::FieldNames.FieldName CurrentCaseField;
        /// <summary>
        /// Runs before the type is first used. Each FieldName must carry exactly the string its
        /// accessor uses; for example, CurrentCaseField and CurrentCase() both use "SchetSluch".
        /// </summary>
        static BankAccountEntry() {
            global::Smo.BankAccounts.BankAccountEntry.BankAccountCaseIdField = new global::FieldNames.FieldName("SmoBankSchetSluchID");
            global::Smo.BankAccounts.BankAccountEntry.CaseIdField = new global::FieldNames.FieldName("IDCASE");
            global::Smo.BankAccounts.BankAccountEntry.AccountNumberField = new global::FieldNames.FieldName("NSCHET");
            global::Smo.BankAccounts.BankAccountEntry.AccountDateField = new global::FieldNames.FieldName("DSCHET");
            global::Smo.BankAccounts.BankAccountEntry.LinkedBankItemField = new global::FieldNames.FieldName("SmoBankItem");
            global::Smo.BankAccounts.BankAccountEntry.CurrentCaseField = new global::FieldNames.FieldName("SchetSluch");
        }
    }
}
