    /*
     * Maps one record of the IES.V018_VMP_TYPE_PREV data object onto a typed class on
     * PersistentObjectBase. It has a key, a name, begin and end dates, and a "V018VmpType" field
     * exposed as a VmpType reference. Reads go through Runtime2 field access, and only the
     * reference is writable. Create and GetByKey choose the session-bound helper when a Session is
     * supplied.
     */
    using System;
    using System.Runtime.Serialization;
    
    namespace VmpModel
    {
    
    ///<summary>
    ///Generic Data Object class for IES.V018_VMP_TYPE_PREV object in project IES.Entities
    ///</summary>
    [Serializable()]
    public class VmpTypePrev : Common.Data.PersistentObjectBase
    {
    
        /// <summary>
        /// Uses the "IES.V018_VMP_TYPE_PREV" data name, which Create and GetByKey repeat as
        /// separate literals.
        /// </summary>
        public VmpTypePrev()
            : base("IES.V018_VMP_TYPE_PREV")
        {
        }
        
        
        /// <summary>
        /// The key column here is "V018VmpTypePrevID", which the Id property reads by the same
        /// literal.
        /// </summary>
        public static FieldNames.FieldName vmpTypePrevIdColumn = new FieldNames.FieldName("V018VmpTypePrevID");
        
        public static FieldNames.FieldName hvidNameColumn = new FieldNames.FieldName("HVIDNAME");
        
        public static FieldNames.FieldName dateBeginColumn = new FieldNames.FieldName("DATEBEG");
        
        public static FieldNames.FieldName dateEndColumn = new FieldNames.FieldName("DATEEND");
        
        public static FieldNames.FieldName vmpTypeColumn = new FieldNames.FieldName("V018VmpType");
            
        /// <summary>
        /// Returns a VmpTypePrev for instances built from a definition, session and primary key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session session, object pkValue)
        {
            return new VmpTypePrev(od, session, pkValue);
        }
        
        /// <summary>
        /// The copy is built through the string constructor from the data name only.
        /// </summary>
        protected override EntityModels.EntityInstance Clone()
        {
            return new VmpTypePrev(Runtime2.EntityHelper.GetDataName(this));
        }
        
        protected VmpTypePrev(string DataName)
            : base(DataName)
        {
        }

        protected VmpTypePrev(Data2.ObjectDefinition od, Domain.Session session, object pkValue)
            : base(od, session, pkValue)
        {
        }
        
        protected VmpTypePrev(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        /// <summary>
        /// Read-only key: the getter casts the field object to IdValue, so a mismatched type
        /// throws.
        /// </summary>
        public Types.IdValue Id
        {
            get
            {
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V018VmpTypePrevID")));
            }
        }

        
        public TextTypes.TextValue HvidName
        {
            get
            {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HVIDNAME")));
            }
        }

        
        public DateTypes.DateValue DateBegin
        {
            get
            {
                return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATEBEG")));
            }
        }

        
        public DateTypes.DateValue DateEnd
        {
            get
            {
                return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATEEND")));
            }
        }

        
        /// <summary>
        /// Converts the "V018VmpType" field into a VmpType through ValueConverter.ToEntity, and the
        /// setter writes through ValueWriter.SetEntity.
        /// </summary>
        public App.VmpTypes.VmpType VmpType
        {
            get
            {
                return ((App.VmpTypes.VmpType)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V018VmpType"))));
            }
            set
            {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V018VmpType"), value);
            }
        }

        /// <summary>
        /// A null session uses EntityFactory.Create; a given session is passed to
        /// EntityLoader.Create, with autoInit passed through.
        /// </summary>
        public static VmpTypePrev Create(bool autoInit = true, Domain.Session s = null)
        {
            if (s == null)
            {
                return ((VmpTypePrev)(Runtime2.EntityFactory.Create("IES.V018_VMP_TYPE_PREV", autoInit)));
            }
            return ((VmpTypePrev)(Runtime2.EntityLoader.Create(s, "IES.V018_VMP_TYPE_PREV", autoInit)));
        }

        /// <summary>
        /// Lookup by key goes to EntityCreator without a session or EntityFinder with one, and a
        /// null result stays null after the cast.
        /// </summary>
        public static VmpTypePrev GetByKey(object PkVal, Domain.Session s = null)
        {
            if (s == null)
            {
                return ((VmpTypePrev)(Runtime2.EntityCreator.GetByKey("IES.V018_VMP_TYPE_PREV", PkVal)));
            }
            return ((VmpTypePrev)(Runtime2.EntityFinder.GetByKey(s, "IES.V018_VMP_TYPE_PREV", PkVal)));
        }
    }
    }
