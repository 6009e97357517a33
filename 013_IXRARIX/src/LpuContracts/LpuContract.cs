namespace LpuContracts {
    
    
    /// <summary>
    /// Represents the persistent entity for the IES.LPU_CONTRACT data object.
    /// </summary>
    [global::System.Serializable()]
    public class LpuContract : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// Binds the instance to IES.LPU_CONTRACT; the same literal appears in Create and Find and
        /// must stay identical.
        /// </summary>
        public LpuContract() : 
                base("IES.LPU_CONTRACT") {
        }
        
        protected LpuContract(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Called from CreateInstance when the runtime builds a contract for a definition, session
        /// and key value.
        /// </summary>
        protected LpuContract(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Needed for deserialization because the class is marked Serializable.
        /// </summary>
        protected LpuContract(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Creates the specific instance of the <see cref="LpuContract"/> class for the given object definition.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            // Returning LpuContract keeps the contract's typed accessors on runtime-built
            // instances.
            return new LpuContract(f, s, ap);
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="LpuContract"/> class from its own instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() {
            // The copy is made through the name constructor using the name the helper derives from
            // this instance.
            return new LpuContract(Runtime2.EntityHelper.osj(this));
        }
        
        #region Attribute: LpuContractID
        
        static readonly FieldNames.FieldName lpuContractIdColumn;
        
        /// <summary>
        /// The ORM attribute <b>LpuContractID</b> of the IES.LPU_CONTRACT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification="Getter-only property cannot return DBNull.")]
        public Types.IdValue LpuContractId() {
            // The key has no setter; it is assigned only by the persistence layer.
            return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "LpuContractID")));
        }
        #endregion
        
        #region Attribute: Number
        
        static readonly FieldNames.FieldName numberColumn;
        
        /// <summary>
        /// The ORM attribute <b>Number</b> of the IES.LPU_CONTRACT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue Number() {
            // Number, Comment, DateBegin and DateEnd are read-only here: no setters are generated
            // for them in this class.
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Number")));
        }
        #endregion
        
        #region Attribute: DateBegin
        
        static readonly FieldNames.FieldName dateBeginColumn;
        
        /// <summary>
        /// The ORM attribute <b>DateBegin</b> of the IES.LPU_CONTRACT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateBegin() {
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DateBegin")));
        }
        #endregion
        
        #region Attribute: DateEnd
        
        static readonly FieldNames.FieldName dateEndColumn;
        
        /// <summary>
        /// The ORM attribute <b>DateEnd</b> of the IES.LPU_CONTRACT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateEnd() {
            // Nothing in this class checks DateEnd against DateBegin; any ordering rule must be
            // enforced elsewhere.
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DateEnd")));
        }
        #endregion
        
        #region Attribute: Comment
        
        static readonly FieldNames.FieldName commentColumn;
        
        /// <summary>
        /// The ORM attribute <b>Comment</b> of the IES.LPU_CONTRACT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue Comment() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Comment")));
        }
        #endregion
        
        #region Attribute: Company
        
        static readonly FieldNames.FieldName companyColumn;
        
        /// <summary>
        /// The ORM (persistent) attribute <b>Company</b> of the IES.LPU_CONTRACT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public App.Company.Company2 Company() {
            // The converted value is cast to Company2; a stored value of another type throws
            // InvalidCastException.
            return ((App.Company.Company2)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Company"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void CompanyChanged(App.Company.Company2 value) {
            // Despite its name this method writes the Company field; it does not react to a
            // change.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Company"), value);
        }
        #endregion
        
        #region Attribute: F003Mo
        
        static readonly FieldNames.FieldName f003MoColumn;
        
        /// <summary>
        /// The ORM (persistent) attribute <b>F003Mo</b> of the IES.LPU_CONTRACT data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Medical.OrgRegistry.MedicalOrgForm F003Mo() {
            // Cast after conversion; a stored value that is not a MedicalOrgForm throws.
            return ((Medical.OrgRegistry.MedicalOrgForm)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "F003Mo"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void F003MoChanged(Medical.OrgRegistry.MedicalOrgForm value) {
            // Writes the F003Mo field; the name suggests an event handler but it is a setter.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "F003Mo"), value);
        }
        #endregion
        /// <summary>
        /// Static method to create a new <see cref="LpuContracts.LpuContract"/> entity.
        /// </summary>
        public static LpuContract Create(bool f = true, Domain.Session s = null) {
            // A null session uses the factory path; otherwise the contract is created within the
            // given session.
            if ((s == null)) {
                return ((LpuContract)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.LPU_CONTRACT", f)));
            }
            return ((LpuContract)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.LPU_CONTRACT", f)));
        }
        /// <summary>
        /// Static method to retrieve a record of the <see cref="LpuContracts.LpuContract"/> entity.
        /// </summary>
        public static LpuContract Find(object f, Domain.Session s = null) {
            // The key object is passed through untyped, so a key of the wrong type is not rejected
            // here.
            if ((s == null)) {
                return ((LpuContract)(Runtime2.EntityCreator.osz("IES.LPU_CONTRACT", f)));
            }
            return ((LpuContract)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.LPU_CONTRACT", f)));
        }
        
        /// <summary>
        /// Runs once before first use of the type; the names must match the literals in each
        /// accessor.
        /// </summary>
        static LpuContract() {
            lpuContractIdColumn = new FieldNames.FieldName("LpuContractID");
            numberColumn = new FieldNames.FieldName("Number");
            dateBeginColumn = new FieldNames.FieldName("DateBegin");
            dateEndColumn = new FieldNames.FieldName("DateEnd");
            commentColumn = new FieldNames.FieldName("Comment");
            companyColumn = new FieldNames.FieldName("Company");
            f003MoColumn = new FieldNames.FieldName("F003Mo");
        }
    }
}
