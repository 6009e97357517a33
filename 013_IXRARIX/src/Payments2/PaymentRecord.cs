/*
 * Maps the stored object "IXRARIX.V010_PAY" onto a typed record. Its accessors read six columns by
 * literal name and cast them to CodeValue, TextValue, DateValue or IdValue. Create yields a new
 * record and FromKey one found by key. Each goes through a session-free runtime call when no
 * session is given and a session-bound one otherwise. The base hooks CreateWith and CreateCopy
 * produce more PaymentRecord instances. The static constructor builds FieldName objects for the
 * same six column names, so both sets of spellings must match.
 */
namespace Payments2 {
    using Common.Data;
    using System;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using __ne48c0643124cfecc19c98cff;
    using b48ed280d5714673a5a2285833469aac;
    using b1c603af8c644ee58514013cfeecb0ef;
    using Types;
    
    
    [Serializable()]
    public partial class PaymentRecord : PersistentObjectBase {
        
        /// <summary>
        /// Binds a new instance to the stored object named "IXRARIX.V010_PAY", the same name Create
        /// and FromKey use; keep these three in step or records load from a different store.
        /// </summary>
        public PaymentRecord() : 
                base("IXRARIX.V010_PAY") {
        }
        
        /// <summary>
        /// Lets a subclass reuse these accessors against a different stored object name.
        /// </summary>
        protected PaymentRecord(string DataName) : 
                base(DataName) {
        }
        
        protected PaymentRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Deserialization constructor shape; it hands the saved state to the base untouched.
        /// </summary>
        protected PaymentRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Uses the protected definition, session and key constructor so the base receives a
        /// PaymentRecord with its typed accessors.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new Payments2.PaymentRecord(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            return new Payments2.PaymentRecord(Runtime2.EntityHelper.osj(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public CodeValue SpecialId() {
            // Reads "IDSP" and casts to CodeValue; the cast throws if the stored value has another
            // type.
            return ((CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDSP")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValue SpecialName() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SPNAME")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue BeginDate() {
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue EndDate() {
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public CodeValue OtherCode() {
            // This column name is mixed case and matches the accessor name exactly, unlike the
            // upper-case ones above; keep its spelling identical in the static constructor.
            return ((CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OtherCode")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public IdValue PayId() {
            // The only accessor here cast to IdValue, which comes from the Types namespace
            // imported above; a value of another type throws at the cast.
            return ((IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "V010PayID")));
        }
        
        /// <summary>
        /// s null means EntityFactory creates the record from the name and flag f; otherwise
        /// EntityLoader does so for session s, and the result is cast to PaymentRecord.
        /// </summary>
        public static Payments2.PaymentRecord Create(bool f = true, Domain.Session s = null) {
            if ((s == null)) {
                return ((Payments2.PaymentRecord)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V010_PAY", f)));
            }
            else {
                return ((Payments2.PaymentRecord)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.V010_PAY", f)));
            }
        }
        
        /// <summary>
        /// Fetches by key f, through EntityCreator.osz without a session and through EntityFinder
        /// with one. A returned object of another type fails the cast.
        /// </summary>
        public static Payments2.PaymentRecord FromKey(object f, Domain.Session s = null) {
            if ((s == null)) {
                return ((Payments2.PaymentRecord)(Runtime2.EntityCreator.osz("IXRARIX.V010_PAY", f)));
            }
            else {
                return ((Payments2.PaymentRecord)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.V010_PAY", f)));
            }
        }
        
        /// <summary>
        /// One FieldName per accessor column, spelled exactly as the accessors spell them,
        /// including the mixed-case "OtherCode" and "V010PayID". Rename a column in both places at
        /// once.
        /// </summary>
        static PaymentRecord() {
            c7f1712abe8e4521a3a7a82527f39424 = new FieldNames.FieldName("IDSP");
            jtb = new FieldNames.FieldName("SPNAME");
            jtc = new FieldNames.FieldName("DATEBEG");
            ff36a60d4852418a91a32c46c9cfb953 = new FieldNames.FieldName("DATEEND");
            jtd = new FieldNames.FieldName("OtherCode");
            jte = new FieldNames.FieldName("V010PayID");
        }
    }
}
