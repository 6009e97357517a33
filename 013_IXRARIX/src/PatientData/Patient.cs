namespace PatientData {
    
    
    /// <summary>
    /// Represents the persistent entity for the IES.PATIENT data object.
    /// </summary>
    [global::System.Serializable()]
    public class Patient : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// Binds the instance to IES.PATIENT; Create and Find use the same literal.
        /// </summary>
        public Patient() : 
                base("IES.PATIENT") {
        }
        
        protected Patient(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Called by CreateInstance when the runtime materializes a patient for a definition,
        /// session and key.
        /// </summary>
        protected Patient(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Needed to restore a serialized patient, since the class is Serializable.
        /// </summary>
        protected Patient(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Creates the specific instance of the <see cref="Patient"/> class for the given object definition.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            // Returning Patient keeps typed accessors on runtime-built instances.
            return new Patient(f, s, ap);
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="Patient"/> class from its own instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() {
            // The copy is built through the name constructor using the name the helper derives
            // from this instance.
            return new Patient(Runtime2.EntityHelper.osj(this));
        }
        
        #region Attribute: PatientID
        
        static readonly FieldNames.FieldName patientIdColumn;
        
        /// <summary>
        /// The ORM attribute <b>PatientID</b> of the IES.PATIENT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification="Getter-only property cannot return DBNull.")]
        public Types.IdValue PatientId() {
            // The key has no setter; only the persistence layer assigns it.
            return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PatientID")));
        }
        #endregion
        
        #region Attribute: LastName
        
        static readonly FieldNames.FieldName lastNameColumn;
        
        /// <summary>
        /// The ORM attribute <b>LastName</b> of the IES.PATIENT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue LastName() {
            // Name, birthday and policy fields are read-only in this class; no setters are
            // generated.
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "LastName")));
        }
        #endregion
        
        #region Attribute: FirstName
        
        static readonly FieldNames.FieldName firstNameColumn;
        
        /// <summary>
        /// The ORM attribute <b>FirstName</b> of the IES.PATIENT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue FirstName() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FirstName")));
        }
        #endregion
        
        #region Attribute: Patronymic
        
        static readonly FieldNames.FieldName patronymicColumn;
        
        /// <summary>
        /// The ORM attribute <b>Patronymic</b> of the IES.PATIENT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue Patronymic() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Patronymic")));
        }
        #endregion
        
        #region Attribute: Birthday
        
        static readonly FieldNames.FieldName birthdayColumn;
        
        /// <summary>
        /// The ORM attribute <b>Birthday</b> of the IES.PATIENT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValue Birthday() {
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Birthday")));
        }
        #endregion
        
        #region Attribute: Npolis
        
        static readonly FieldNames.FieldName npolisColumn;
        
        /// <summary>
        /// The ORM attribute <b>Npolis</b> of the IES.PATIENT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue Npolis() {
            // Npolis and Spolis are separate text fields, so lookups by policy may need to match
            // both.
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Npolis")));
        }
        #endregion
        
        #region Attribute: SearchKey
        
        static readonly FieldNames.FieldName searchKeyColumn;
        
        /// <summary>
        /// The ORM attribute <b>SearchKey</b> of the IES.PATIENT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue SearchKey() {
            // SearchKey is stored as its own field; nothing here keeps it in step with the name or
            // policy fields.
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SearchKey")));
        }
        #endregion
        
        #region Attribute: Spolis
        
        static readonly FieldNames.FieldName spolisColumn;
        
        /// <summary>
        /// The ORM attribute <b>Spolis</b> of the IES.PATIENT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue Spolis() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Spolis")));
        }
        #endregion
        
        #region Attribute: PatientSluchs
        
        static readonly FieldNames.FieldName patientSluchsColumn;
        
        /// <summary>
        /// The ORM (persistent) collection attribute <b>PatientSluchs</b> of the IES.PATIENT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public EntityCollection PatientSluchs() {
            // Returned as an untyped EntityCollection, so element types are not checked at compile
            // time.
            return ((EntityCollection)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PatientSluchs")));
        }
        #endregion
        /// <summary>
        /// Static method to create a new <see cref="PatientData.Patient"/> entity.
        /// </summary>
        public static Patient Create(bool f = true, Domain.Session s = null) {
            // A null session uses the factory path; otherwise the patient is created inside the
            // session.
            if ((s == null)) {
                return ((Patient)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.PATIENT", f)));
            }
            return ((Patient)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.PATIENT", f)));
        }
        /// <summary>
        /// Static method to retrieve a record of the <see cref="PatientData.Patient"/> entity.
        /// </summary>
        public static Patient Find(object f, Domain.Session s = null) {
            // The key is passed untyped; a null session routes to a different lookup than the
            // session-bound finder.
            if ((s == null)) {
                return ((Patient)(Runtime2.EntityCreator.osz("IES.PATIENT", f)));
            }
            return ((Patient)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.PATIENT", f)));
        }
        
        /// <summary>
        /// Runs once before first use; the names must match the literals in the accessors,
        /// including PatientSluchs.
        /// </summary>
        static Patient() {
            patientIdColumn = new FieldNames.FieldName("PatientID");
            lastNameColumn = new FieldNames.FieldName("LastName");
            firstNameColumn = new FieldNames.FieldName("FirstName");
            patronymicColumn = new FieldNames.FieldName("Patronymic");
            birthdayColumn = new FieldNames.FieldName("Birthday");
            npolisColumn = new FieldNames.FieldName("Npolis");
            searchKeyColumn = new FieldNames.FieldName("SearchKey");
            spolisColumn = new FieldNames.FieldName("Spolis");
            patientSluchsColumn = new FieldNames.FieldName("PatientSluchs");
        }
    }
}
