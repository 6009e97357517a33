namespace DnFiles
{
    /// <summary>
    /// The <c>DN_LIST_FILE</c> entity.
    /// </summary>
    [global::System.Serializable]
    public class DnListFile
        : global::__n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8
    {
        #region Fields

        /// <summary>
        /// The data attribute <c>VERSION</c>.
        /// </summary>
        public static global::FieldNames.FieldName VERSION =
            new global::FieldNames.FieldName("VERSION");

        /// <summary>
        /// The data attribute <c>DATE</c>.
        /// </summary>
        public static global::FieldNames.FieldName DATE =
            new global::FieldNames.FieldName("DATE");

        /// <summary>
        /// The data attribute <c>FILENAME</c>.
        /// </summary>
        public static global::FieldNames.FieldName FILENAME =
            new global::FieldNames.FieldName("FILENAME");

        /// <summary>
        /// The data attribute <c>YEAR</c>.
        /// </summary>
        public static global::FieldNames.FieldName YEAR =
            new global::FieldNames.FieldName("YEAR");

        /// <summary>
        /// The data attribute <c>MONTH</c>.
        /// </summary>
        public static global::FieldNames.FieldName MONTH =
            new global::FieldNames.FieldName("MONTH");

        /// <summary>
        /// The data attribute <c>Q_ZAP</c>.
        /// </summary>
        public static global::FieldNames.FieldName Q_ZAP =
            new global::FieldNames.FieldName("Q_ZAP");

        /// <summary>
        /// The data attribute <c>ReceivedDate</c>.
        /// </summary>
        public static global::FieldNames.FieldName RECEIVED_DATE =
            new global::FieldNames.FieldName("ReceivedDate");

        /// <summary>
        /// The data attribute <c>ReceivedTime</c>.
        /// </summary>
        public static global::FieldNames.FieldName RECEIVED_TIME =
            new global::FieldNames.FieldName("ReceivedTime");

        /// <summary>
        /// The data attribute <c>S_ORG_CODE</c>.
        /// </summary>
        public static global::FieldNames.FieldName S_ORG_CODE =
            new global::FieldNames.FieldName("S_ORG_CODE");

        /// <summary>
        /// The data attribute <c>Worker</c>.
        /// </summary>
        public static global::FieldNames.FieldName WORKER =
            new global::FieldNames.FieldName("Worker");

        /// <summary>
        /// The navigational attribute <c>DnLists</c>.
        /// </summary>
        public static global::FieldNames.FieldName DN_LISTS =
            new global::FieldNames.FieldName("DnLists");

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new IXRARIX.DN_LIST_FILE entity.
        /// </summary>
        public DnListFile() : base("IXRARIX.DN_LIST_FILE")
        {
        }

        /// <summary>
        /// This constructor should be used by derived entity classes when an inherited structure is set on the entity's object descriptor.
        /// </summary>
        protected DnListFile(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Standard Entity constructor.
        /// </summary>
        protected DnListFile(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Instantiates this entity by deserializing serialized data from a SerializationInfo object.
        /// </summary>
        protected DnListFile(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The framework calls this to build each loaded row, so it must return this class and not
        /// the base; otherwise reads hand back an object that the typed casts in the accessors and
        /// static methods cannot convert.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateInstance(global::Data2.ObjectDefinition f, global::Domain.Session s, object ap)
        {
            // The arguments pass straight to the standard entity constructor in the same order:
            // definition, session, then primary key value.
            return new DnListFile(f, s, ap);
        }

        /// <summary>
        /// The copy is built through the single-string constructor, the same one used by derived
        /// classes. Whatever osj returns therefore becomes the data name of the new object, not the
        /// name "IXRARIX.DN_LIST_FILE" fixed in the public constructor.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateCopy()
        {
            // Changing the signature of the protected string constructor breaks this line, because
            // it is the only one-argument constructor available.
            return new DnListFile(global::Runtime2.EntityHelper.osj(this));
        }
        #endregion

        #region Attributes

        /// <summary>
        /// The <c>VERSION</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue Version
        {
            // Each accessor looks up its attribute by a literal name, which must match the text
            // given to the matching static FieldName above, letter for letter and case for case.
            // The cast assumes the stored value is a TextValue, so a type changed in the model
            // surfaces here as an InvalidCastException.
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "VERSION"); }
        }

        /// <summary>
        /// The <c>DATE</c> attribute accesor.
        /// </summary>
        public global::b48ed280d5714673a5a2285833469aac.DateValue Date
        {
            // Date and ReceivedDate share the DateValue type, so a mixed-up key string still
            // compiles and returns the wrong field without any error.
            get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DATE"); }
        }

        /// <summary>
        /// The <c>FILENAME</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue FileName
        {
            // The key is "FILENAME" in upper case even though the property name is mixed case.
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "FILENAME"); }
        }

        /// <summary>
        /// The <c>YEAR</c> attribute accesor.
        /// </summary>
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue Year
        {
            // Year, Month and QZap are typed as CodeValue, not as numbers, so any arithmetic on
            // the period has to convert them first.
            get { return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "YEAR"); }
        }

        /// <summary>
        /// The <c>MONTH</c> attribute accesor.
        /// </summary>
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue Month
        {
            get { return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "MONTH"); }
        }

        /// <summary>
        /// The <c>Q_ZAP</c> attribute accesor.
        /// </summary>
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue QZap
        {
            get { return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Q_ZAP"); }
        }

        /// <summary>
        /// The <c>ReceivedDate</c> attribute accesor.
        /// </summary>
        public global::b48ed280d5714673a5a2285833469aac.DateValue ReceivedDate
        {
            // This key, "ReceivedDate", is mixed case, unlike the upper-case keys above, and must
            // keep that exact spelling.
            get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ReceivedDate"); }
        }

        /// <summary>
        /// The <c>ReceivedTime</c> attribute accesor.
        /// </summary>
        public global::b48ed280d5714673a5a2285833469aac.DateValue ReceivedTime
        {
            // The received time is stored in a DateValue, the same type as the dates, and is read
            // through its own "ReceivedTime" key.
            get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ReceivedTime"); }
        }

        /// <summary>
        /// The <c>S_ORG_CODE</c> attribute accesor.
        /// </summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue OrgCode
        {
            // The property is named OrgCode, but the key is "S_ORG_CODE", the same text as the
            // static field S_ORG_CODE.
            get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "S_ORG_CODE"); }
        }

        /// <summary>
        /// The <c>Worker</c> attribute accesor.
        /// </summary>
        public global::Staff.Worker Worker
        {
            // Worker is the only attribute here that is both converted through ovy before the cast
            // and writable. Every other attribute is read-only through this class.
            get { return (global::Staff.Worker)global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Worker")); }
            // The assigned value goes to the same "Worker" field that the getter reads, so the
            // getter and setter keys must be changed together.
            set { global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Worker"), value); }
        }
        

        /// <summary>
        /// The <c>DnLists</c> attribute accesor.
        /// </summary>
        public global::__nef40760483bc017dbaefce9e.EntityCollection DnLists
        {
            // This is a navigational attribute. It returns the related collection, not a stored
            // column, and has no setter, so members are changed through the collection itself.
            get { return (global::__nef40760483bc017dbaefce9e.EntityCollection)global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "DnLists"); }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Gets a <c>DN_LIST_FILE</c> entity object.
        /// </summary>
        /// <param name="f"></param>
        /// <returns>The <c>DN_LIST_FILE</c> entity object.</returns>
        public static global::DnFiles.DnListFile GetInstance(bool f = true, global::Domain.Session s = null)
        {
            // With no session, the object is created by EntityFactory; with a session,
            // EntityLoader is used inside that session instead. The flag f is passed unchanged on
            // both paths.
            if(s == null) { return (global::DnFiles.DnListFile)global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1(@"IXRARIX.DN_LIST_FILE", f); }
            else { return (global::DnFiles.DnListFile)global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, @"IXRARIX.DN_LIST_FILE", f); }
        }

        /// <summary>
        /// Locates the <c>DN_LIST_FILE</c> entity with the specified primary key.
        /// </summary>
        /// <param name="f"></param>
        /// <returns>The <c>DN_LIST_FILE</c> entity object.</returns>
        public static global::DnFiles.DnListFile GetInstanceByKey(object f, global::Domain.Session s = null)
        {
            // A null session sends the key to EntityCreator, and a given session sends it to
            // EntityFinder. The type name string must stay identical to the one in the public
            // constructor on both branches.
            if(s == null) { return (global::DnFiles.DnListFile)global::Runtime2.EntityCreator.osz(@"IXRARIX.DN_LIST_FILE", f); }
            else { return (global::DnFiles.DnListFile)global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, @"IXRARIX.DN_LIST_FILE", f); }
        }
        #endregion
    }
}
