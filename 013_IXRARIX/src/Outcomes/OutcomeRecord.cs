/*
 * Presents the stored object "IXRARIX.V012_OUTCOME" as a typed record with six columns: an id, a
 * name, a begin and end date, and a regional code and name. Every accessor reads its column by a
 * literal name through FieldAccessor and casts the result to the expected value type. Create makes
 * a record and FromKey fetches one by key. Both send the work to a session-free runtime call when
 * no session is given and to a session-bound one when it is. The base hooks CreateWith and
 * CreateCopy return new OutcomeRecord objects, and the static constructor prepares FieldName
 * objects for the same six column names.
 */
namespace Outcomes {
    using Common.Data;
    using System;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using __ne48c0643124cfecc19c98cff;
    using b48ed280d5714673a5a2285833469aac;
    using b1c603af8c644ee58514013cfeecb0ef;
    
    
    [Serializable()]
    public partial class OutcomeRecord : PersistentObjectBase {
        
        /// <summary>
        /// Binds a new instance to "IXRARIX.V012_OUTCOME", the name also used by Create and
        /// FromKey; changing one without the others splits the record across two stores.
        /// </summary>
        public OutcomeRecord() : 
                base("IXRARIX.V012_OUTCOME") {
        }
        
        /// <summary>
        /// Gives subclasses a way to bind to a different stored object name.
        /// </summary>
        protected OutcomeRecord(string DataName) : 
                base(DataName) {
        }
        
        protected OutcomeRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Matches the constructor shape the serialization runtime calls when rebuilding an
        /// ISerializable object; the state goes straight to the base.
        /// </summary>
        protected OutcomeRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Builds with the protected definition, session and key constructor so base-created
        /// instances keep this type and its accessors.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new Outcomes.OutcomeRecord(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            return new Outcomes.OutcomeRecord(Runtime2.EntityHelper.osj(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public CodeValue OutcomeId() {
            // "IDIZ" is read and cast to CodeValue; a stored value of another type makes the cast
            // throw.
            return ((CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDIZ")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValue OutcomeName() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IZNAME")));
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
        public TextValue RegionalCode() {
            // Unlike the upper-case abbreviated columns above, this column name is mixed case and
            // identical to the accessor name. Keep its exact spelling and case here and in the
            // static constructor.
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RegionalCode")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValue RegionalName() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RegionalName")));
        }
        
        /// <summary>
        /// With s null the object comes from EntityFactory; otherwise EntityLoader creates it
        /// inside session s. Both use the same object name and flag f.
        /// </summary>
        public static Outcomes.OutcomeRecord Create(bool f = true, Domain.Session s = null) {
            if ((s == null)) {
                return ((Outcomes.OutcomeRecord)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V012_OUTCOME", f)));
            }
            else {
                return ((Outcomes.OutcomeRecord)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.V012_OUTCOME", f)));
            }
        }
        
        /// <summary>
        /// The key in f is resolved by EntityCreator.osz when no session is given and by
        /// EntityFinder within session s otherwise. The result is cast to OutcomeRecord.
        /// </summary>
        public static Outcomes.OutcomeRecord FromKey(object f, Domain.Session s = null) {
            if ((s == null)) {
                return ((Outcomes.OutcomeRecord)(Runtime2.EntityCreator.osz("IXRARIX.V012_OUTCOME", f)));
            }
            else {
                return ((Outcomes.OutcomeRecord)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.V012_OUTCOME", f)));
            }
        }
        
        /// <summary>
        /// Six names follow, one per accessor and spelled the same, including the two mixed-case
        /// regional columns; changing a column name requires editing both the accessor string and
        /// its entry here.
        /// </summary>
        static OutcomeRecord() {
            jtk = new FieldNames.FieldName("IDIZ");
            jtl = new FieldNames.FieldName("IZNAME");
            fa8e88ca27f344d2b2418c65b27594d5 = new FieldNames.FieldName("DATEBEG");
            f1e23ff319aa432d9ef93038315a71c8 = new FieldNames.FieldName("DATEEND");
            jtm = new FieldNames.FieldName("RegionalCode");
            jtn = new FieldNames.FieldName("RegionalName");
        }
    }
}
