namespace DnPersons
{
    /// <summary>
    /// The <c>DN_LIST_PERS</c> entity.
    /// </summary>
    [global::System.Serializable]
    public class DnListPers
        : global::Common.Data.PersistentObjectBase
    {
        #region Fields

        /// <summary>
        /// The data attribute <c>DnListPersID</c>.
        /// </summary>
        public static global::FieldNames.FieldName DnListPersID =
            new global::FieldNames.FieldName("DnListPersID");

        /// <summary>
        /// The data attribute <c>N_PERS</c>.
        /// </summary>
        public static global::FieldNames.FieldName N_PERS =
            new global::FieldNames.FieldName("N_PERS");

        /// <summary>
        /// The data attribute <c>ID_PAC</c>.
        /// </summary>
        public static global::FieldNames.FieldName ID_PAC =
            new global::FieldNames.FieldName("ID_PAC");

        /// <summary>
        /// The data attribute <c>FAM</c>.
        /// </summary>
        public static global::FieldNames.FieldName FAM =
            new global::FieldNames.FieldName("FAM");

        /// <summary>
        /// The data attribute <c>IM</c>.
        /// </summary>
        public static global::FieldNames.FieldName IM =
            new global::FieldNames.FieldName("IM");

        /// <summary>
        /// The data attribute <c>OT</c>.
        /// </summary>
        public static global::FieldNames.FieldName OT =
            new global::FieldNames.FieldName("OT");

        /// <summary>
        /// The data attribute <c>DR</c>.
        /// </summary>
        public static global::FieldNames.FieldName DR =
            new global::FieldNames.FieldName("DR");

        /// <summary>
        /// The data attribute <c>SPOLIS</c>.
        /// </summary>
        public static global::FieldNames.FieldName SPOLIS =
            new global::FieldNames.FieldName("SPOLIS");

        /// <summary>
        /// The data attribute <c>NPOLIS</c>.
        /// </summary>
        public static global::FieldNames.FieldName NPOLIS =
            new global::FieldNames.FieldName("NPOLIS");

        /// <summary>
        /// The data attribute <c>PR_MO_CODE</c>.
        /// </summary>
        public static global::FieldNames.FieldName PR_MO_CODE =
            new global::FieldNames.FieldName("PR_MO_CODE");

        /// <summary>
        /// The data attribute <c>W</c>.
        /// </summary>
        public static global::FieldNames.FieldName W =
            new global::FieldNames.FieldName("W");

        /// <summary>
        /// The data attribute <c>VPOLIS</c>.
        /// </summary>
        public static global::FieldNames.FieldName VPOLIS =
            new global::FieldNames.FieldName("VPOLIS");

        /// <summary>
        /// The data attribute <c>EXIST_PERS</c>.
        /// </summary>
        public static global::FieldNames.FieldName EXIST_PERS =
            new global::FieldNames.FieldName("EXIST_PERS");

        /// <summary>
        /// The navigational attribute <c>DnListPersDnFacts</c>.
        /// </summary>
        public static global::FieldNames.FieldName DnListPersDnFacts =
            new global::FieldNames.FieldName("DnListPersDnFacts");

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new IXRARIX.DN_LIST_PERS entity.
        /// </summary>
        public DnListPers() : base("IXRARIX.DN_LIST_PERS")
        {
        }

        /// <summary>
        /// This constructor should be used by derived entity classes when an inherited structure is set on the entity's object descriptor.
        /// </summary>
        protected DnListPers(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Standard Entity constructor.
        /// </summary>
        protected DnListPers(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Instantiates this entity by deserializing serialized data from a SerializationInfo object.
        /// </summary>
        protected DnListPers(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The framework uses this factory for every DN_LIST_PERS row. Returning any other type
        /// would make the typed casts in GetInstance and GetInstanceByKey fail.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateInstance(global::Data2.ObjectDefinition f, global::Domain.Session s, object ap)
        {
            // The arguments go to the standard constructor in the order definition, session,
            // primary key value.
            return new DnListPers(f, s, ap);
        }

        /// <summary>
        /// The copy goes through the protected single-string constructor, so the result of osj
        /// becomes the data name of the new object.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateCopy()
        {
            // Removing or retyping the string constructor breaks this call, since no other
            // one-argument constructor exists.
            return new DnListPers(global::Runtime2.EntityHelper.osj(this));
        }
        #endregion

        #region Attributes

        /// <summary>
        /// The <c>DnListPersID</c> attribute accesor.
        /// </summary>
        public global::Types.IdValue DnListPersId
        {
            // The key "DnListPersID" is mixed case and must match the static field DnListPersID
            // exactly. The value is read as an IdValue, and there is no setter.
            get { return (global::Types.IdValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DnListPersID"); }
        }

        /// <summary>
        /// The <c>N_PERS</c> attribute accesor.
        /// </summary>
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue PersonNumber
        {
            // N_PERS is exposed as PersonNumber but held as a CodeValue, so it is not a numeric
            // type.
            get { return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "N_PERS"); }
        }

        /// <summary>
        /// The <c>ID_PAC</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue PacId
        {
            // Every key string must match the text of its FieldName declaration above, and each
            // cast fixes the value type the model must supply.
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ID_PAC"); }
        }

        /// <summary>
        /// The <c>FAM</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue FamilyName
        {
            // FamilyName, FirstName and MiddleName read the keys FAM, IM and OT. These three keys
            // differ only in their letters, so a mix-up between them compiles without error.
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "FAM"); }
        }

        /// <summary>
        /// The <c>IM</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue FirstName
        {
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "IM"); }
        }

        /// <summary>
        /// The <c>OT</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue MiddleName
        {
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "OT"); }
        }

        /// <summary>
        /// The <c>DR</c> attribute accesor.
        /// </summary>
        public global::b48ed280d5714673a5a2285833469aac.DateValue BirthDate
        {
            // The birth date is read through the key "DR" as a DateValue.
            get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DR"); }
        }

        /// <summary>
        /// The <c>SPOLIS</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue SpolisNumber
        {
            // SpolisNumber and NpolisNumber are separate TextValue fields, read through the keys
            // "SPOLIS" and "NPOLIS".
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "SPOLIS"); }
        }

        /// <summary>
        /// The <c>NPOLIS</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue NpolisNumber
        {
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "NPOLIS"); }
        }

        /// <summary>
        /// The <c>PR_MO_CODE</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue PrMoCode
        {
            // The clinic code is text, not a CodeValue, so it is compared as a string.
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "PR_MO_CODE"); }
        }

        /// <summary>
        /// The <c>W</c> attribute accesor.
        /// </summary>
        public global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue WCode
        {
            // W, VPOLIS and EXIST_PERS use a different CodeValue type from the one used for
            // N_PERS, so values of the two types are not interchangeable without conversion.
            get { return (global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "W"); }
        }

        /// <summary>
        /// The <c>VPOLIS</c> attribute accesor.
        /// </summary>
        public global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue VpolisNumber
        {
            // VPOLIS is a code, unlike the text-typed SPOLIS and NPOLIS, even though the property
            // name ends in Number.
            get { return (global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "VPOLIS"); }
        }

        /// <summary>
        /// The <c>EXIST_PERS</c> attribute accesor.
        /// </summary>
        public global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue ExistingPerson
        {
            // ExistingPerson is held as a CodeValue and not as a bool, so it is tested through
            // that value type.
            get { return (global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "EXIST_PERS"); }
        }

        /// <summary>
        /// The <c>DnListPersDnFacts</c> attribute accesor.
        /// </summary>
        public global::__nef40760483bc017dbaefce9e.EntityCollection DnFacts
        {
            // The key "DnListPersDnFacts" names the navigational attribute, while the property
            // itself is named DnFacts. The collection is read-only through this class.
            get { return (global::__nef40760483bc017dbaefce9e.EntityCollection)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DnListPersDnFacts"); }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Gets a <c>DN_LIST_PERS</c> entity object.
        /// </summary>
        /// <param name="f"></param>
        /// <returns>The <c>DN_LIST_PERS</c> entity object.</returns>
        public static global::DnPersons.DnListPers GetInstance(bool f = true, global::Domain.Session s = null)
        {
            // A null session creates the object through EntityFactory, and a given session loads
            // it through EntityLoader within that session.
            if(s == null) { return (global::DnPersons.DnListPers)global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1(@"IXRARIX.DN_LIST_PERS", f); }
            else { return (global::DnPersons.DnListPers)global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, @"IXRARIX.DN_LIST_PERS", f); }
        }

        /// <summary>
        /// Locates the <c>DN_LIST_PERS</c> entity with the specified primary key.
        /// </summary>
        /// <param name="f"></param>
        /// <returns>The <c>DN_LIST_PERS</c> entity object.</returns>
        public static global::DnPersons.DnListPers GetInstanceByKey(object f, global::Domain.Session s = null)
        {
            // The key lookup uses EntityCreator when no session is given and EntityFinder inside
            // the supplied session. The type name string must match the public constructor on both
            // branches.
            if(s == null) { return (global::DnPersons.DnListPers)global::Runtime2.EntityCreator.osz(@"IXRARIX.DN_LIST_PERS", f); }
            else { return (global::DnPersons.DnListPers)global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, @"IXRARIX.DN_LIST_PERS", f); }
        }
        #endregion
    }
}
