    /*
     * Maps one record of the IES.V019_VMP_METHOD data object onto a typed class built on
     * PersistentObjectBase. Static FieldName fields hold the column names. Each property reads the
     * matching field from the entity's field set through Runtime2 helpers, then casts it to a
     * typed value or converts it to another entity. Create and GetByKey use a session-bound path
     * when a Session is given and a session-less path otherwise.
     */
    using System;
    using System.Runtime.Serialization;
    
    namespace VmpMethodModel
    {
    
    ///<summary>
    ///Generic Data Object class for IES.V019_VMP_METHOD object in project IES.Entities
    ///</summary>
    [Serializable()]
    public class VmpMethod : Common.Data.PersistentObjectBase
    {
    
        /// <summary>
        /// Binds the object to the "IES.V019_VMP_METHOD" data name, the same string Create and
        /// GetByKey use, so renaming it means changing all three.
        /// </summary>
        public VmpMethod()
            : base("IES.V019_VMP_METHOD")
        {
        }
        
        
        /// <summary>
        /// Each FieldName wraps a column name that the matching property also passes as a string
        /// literal. The two copies must stay identical, or the FieldName and the property will
        /// address different fields.
        /// </summary>
        public static FieldNames.FieldName vmpMethodIdHmColumn = new FieldNames.FieldName("IDHM");
        
        public static FieldNames.FieldName hmNameColumn = new FieldNames.FieldName("HMNAME");
        
        public static FieldNames.FieldName diagnosisColumn = new FieldNames.FieldName("DIAG");
        
        public static FieldNames.FieldName dateBeginColumn = new FieldNames.FieldName("DATEBEG");
        
        public static FieldNames.FieldName dateEndColumn = new FieldNames.FieldName("DATEEND");
        
        public static FieldNames.FieldName groupColumn = new FieldNames.FieldName("HGR");
        
        public static FieldNames.FieldName hmOdpColumn = new FieldNames.FieldName("HMODP");
        
        public static FieldNames.FieldName vmpMethodIdColumn = new FieldNames.FieldName("V019VmpMethodID");
        
        public static FieldNames.FieldName hvidColumn = new FieldNames.FieldName("HVID");
            
        public static FieldNames.FieldName modpacColumn = new FieldNames.FieldName("V022Modpac");
        
        public static FieldNames.FieldName vmpMethodPrevsColumn = new FieldNames.FieldName("V019VmpMethodPrevs");
            
        /// <summary>
        /// Returns this subclass rather than a base instance when one is built from an object
        /// definition, session and primary key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session session, object pkValue)
        {
            return new VmpMethod(od, session, pkValue);
        }
        
        /// <summary>
        /// Builds the copy through the string constructor from this object's data name alone; this
        /// method passes no session, key or field value.
        /// </summary>
        protected override EntityModels.EntityInstance Clone()
        {
            return new VmpMethod(Runtime2.EntityHelper.GetDataName(this));
        }
        
        protected VmpMethod(string DataName)
            : base(DataName)
        {
        }

        protected VmpMethod(Data2.ObjectDefinition od, Domain.Session session, object pkValue)
            : base(od, session, pkValue)
        {
        }
        
        /// <summary>
        /// Constructor with the standard serialization signature that only forwards to the base, so
        /// any restored state is whatever the base reads from info.
        /// </summary>
        protected VmpMethod(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        /// <summary>
        /// Read-only: a field object of another type makes the cast throw InvalidCastException,
        /// while a null field comes back as null.
        /// </summary>
        public CodeTypes.CodeValue HmId
        {
            get
            {
                return ((CodeTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IDHM")));
            }
        }

        
        public TextTypes.TextValue HmName
        {
            get
            {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HMNAME")));
            }
        }

        
        public TextTypes.TextValue Diagnosis
        {
            get
            {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DIAG")));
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

        
        public CodeTypes.CodeValue Group
        {
            get
            {
                return ((CodeTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HGR")));
            }
        }

        
        public TextTypes.TextValue HmOdp
        {
            get
            {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HMODP")));
            }
        }

        
        public Types.IdValue VmpMethodId
        {
            get
            {
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V019VmpMethodID")));
            }
        }

        
        /// <summary>
        /// Unlike the plain-valued fields, this reference has a setter. The getter converts the
        /// "HVID" field into a VmpType through ValueConverter.ToEntity, and the setter passes the
        /// entity to ValueWriter.SetEntity on the same field object.
        /// </summary>
        public App.VmpTypes.VmpType Hvid
        {
            get
            {
                return ((App.VmpTypes.VmpType)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HVID"))));
            }
            set
            {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HVID"), value);
            }
        }

        
        public Ies.ModPacs.ModPac Modpac
        {
            get
            {
                return ((Ies.ModPacs.ModPac)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V022Modpac"))));
            }
            set
            {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V022Modpac"), value);
            }
        }

        
        /// <summary>
        /// Returns the "V019VmpMethodPrevs" field as an entity collection; with no setter, this
        /// class never replaces the collection object itself.
        /// </summary>
        public CollectionTypes.EntityCollection VmpMethodPrevs
        {
            get
            {
                return ((CollectionTypes.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V019VmpMethodPrevs")));
            }
        }

        /// <summary>
        /// With no session, builds through EntityFactory.Create; with one, through
        /// EntityLoader.Create bound to it. autoInit defaults to true and is passed unchanged on
        /// both paths.
        /// </summary>
        public static VmpMethod Create(bool autoInit = true, Domain.Session s = null)
        {
            if (s == null)
            {
                return ((VmpMethod)(Runtime2.EntityFactory.Create("IES.V019_VMP_METHOD", autoInit)));
            }
            return ((VmpMethod)(Runtime2.EntityLoader.Create(s, "IES.V019_VMP_METHOD", autoInit)));
        }

        /// <summary>
        /// A null session goes to EntityCreator.GetByKey; otherwise EntityFinder.GetByKey searches
        /// within that session. A null result passes through the cast as null.
        /// </summary>
        public static VmpMethod GetByKey(object PkVal, Domain.Session s = null)
        {
            if (s == null)
            {
                return ((VmpMethod)(Runtime2.EntityCreator.GetByKey("IES.V019_VMP_METHOD", PkVal)));
            }
            return ((VmpMethod)(Runtime2.EntityFinder.GetByKey(s, "IES.V019_VMP_METHOD", PkVal)));
        }
    }
    }
