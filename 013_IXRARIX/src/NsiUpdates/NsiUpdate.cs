namespace NsiUpdates {
    
    
    /// <summary>
    /// Represents the persistent entity for the IES.NSI_UPDATE data object.
    /// </summary>
    [global::System.Serializable()]
    public class NsiUpdate : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// Binds the instance to IES.NSI_UPDATE; Create and Find repeat this literal and must match
        /// it.
        /// </summary>
        public NsiUpdate() : 
                base("IES.NSI_UPDATE") {
        }
        
        protected NsiUpdate(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Used by CreateInstance to build a record for a definition, session and key value.
        /// </summary>
        protected NsiUpdate(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Deserialization constructor required by the Serializable attribute.
        /// </summary>
        protected NsiUpdate(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Creates the specific instance of the <see cref="NsiUpdate"/> class for the given object definition.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            // Returning NsiUpdate keeps typed access to the update settings on runtime-built
            // instances.
            return new NsiUpdate(f, s, ap);
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="NsiUpdate"/> class from its own instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() {
            // The copy is made through the name constructor with the name the helper returns for
            // this instance.
            return new NsiUpdate(Runtime2.EntityHelper.osj(this));
        }
        
        #region Attribute: DictionaryName
        
        static readonly FieldNames.FieldName dictionaryNameColumn;
        
        /// <summary>
        /// The ORM attribute <b>DictionaryName</b> of the IES.NSI_UPDATE data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue DictionaryName() {
            // All attributes of this class are read-only here; no setters are generated.
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DictionaryName")));
        }
        #endregion
        
        #region Attribute: ProcedureName
        
        static readonly FieldNames.FieldName procedureNameColumn;
        
        /// <summary>
        /// The ORM attribute <b>ProcedureName</b> of the IES.NSI_UPDATE data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue ProcedureName() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ProcedureName")));
        }
        #endregion
        
        #region Attribute: NsiUpdateID
        
        static readonly FieldNames.FieldName nsiUpdateIdColumn;
        
        /// <summary>
        /// The ORM attribute <b>NsiUpdateID</b> of the IES.NSI_UPDATE data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification="Getter-only property cannot return DBNull.")]
        public Types.IdValue NsiUpdateId() {
            // The key field is declared after two data fields; accessors look fields up by name,
            // so declaration order does not matter.
            return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NsiUpdateID")));
        }
        #endregion
        
        #region Attribute: Encoding
        
        static readonly FieldNames.FieldName encodingColumn;
        
        /// <summary>
        /// The ORM attribute <b>Encoding</b> of the IES.NSI_UPDATE data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public CodeValue Encoding() {
            // Encoding is returned as a CodeValue, not text, so callers receive a coded value
            // rather than an encoding name.
            return ((CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Encoding")));
        }
        #endregion
        
        #region Attribute: UpdateDate
        
        static readonly FieldNames.FieldName updateDateColumn;
        
        /// <summary>
        /// The ORM attribute <b>UpdateDate</b> of the IES.NSI_UPDATE data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification="Getter-only property cannot return DBNull.")]
        public DateValue UpdateDate() {
            // UpdateDate carries the DBNull suppression otherwise used only on key getters.
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "UpdateDate")));
        }
        #endregion
        
        #region Attribute: XsdPath
        
        static readonly FieldNames.FieldName xsdPathColumn;
        
        /// <summary>
        /// The ORM attribute <b>XsdPath</b> of the IES.NSI_UPDATE data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue XsdPath() {
            // XsdPath and XmlBulkPath are returned as stored text; no path validation or
            // normalization happens here.
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "XsdPath")));
        }
        #endregion
        
        #region Attribute: XmlBulkPath
        
        static readonly FieldNames.FieldName xmlBulkPathColumn;
        
        /// <summary>
        /// The ORM attribute <b>XmlBulkPath</b> of the IES.NSI_UPDATE data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue XmlBulkPath() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "XmlBulkPath")));
        }
        #endregion
        /// <summary>
        /// Static method to create a new <see cref="NsiUpdates.NsiUpdate"/> entity.
        /// </summary>
        public static NsiUpdate Create(bool f = true, Domain.Session s = null) {
            // Without a session the factory creates the record; with one the session-bound loader
            // does.
            if ((s == null)) {
                return ((NsiUpdate)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.NSI_UPDATE", f)));
            }
            return ((NsiUpdate)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.NSI_UPDATE", f)));
        }
        /// <summary>
        /// Static method to retrieve a record of the <see cref="NsiUpdates.NsiUpdate"/> entity.
        /// </summary>
        public static NsiUpdate Find(object f, Domain.Session s = null) {
            // A null session uses a separate lookup path from the session-bound finder.
            if ((s == null)) {
                return ((NsiUpdate)(Runtime2.EntityCreator.osz("IES.NSI_UPDATE", f)));
            }
            return ((NsiUpdate)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.NSI_UPDATE", f)));
        }
        
        /// <summary>
        /// Runs once before first use; each name must match the literal passed in its accessor.
        /// </summary>
        static NsiUpdate() {
            dictionaryNameColumn = new FieldNames.FieldName("DictionaryName");
            procedureNameColumn = new FieldNames.FieldName("ProcedureName");
            nsiUpdateIdColumn = new FieldNames.FieldName("NsiUpdateID");
            encodingColumn = new FieldNames.FieldName("Encoding");
            updateDateColumn = new FieldNames.FieldName("UpdateDate");
            xsdPathColumn = new FieldNames.FieldName("XsdPath");
            xmlBulkPathColumn = new FieldNames.FieldName("XmlBulkPath");
        }
    }
}
