    /*
     * Maps one record of the IES.V019_VMP_METHOD_PREV data object onto a typed class with the same
     * base, helper calls and factory pattern as VmpMethod. Most value fields share column names
     * with VmpMethod. It adds its own "V019VmpMethodHistoryID" key and a "V019VmpMethod" field
     * typed as a VmpMethod reference. Values are read through the same Runtime2 field accessor,
     * and only the entity references can be written.
     */
    using System;
    using System.Runtime.Serialization;
    
    namespace VmpMethodPrevModel
    {
    
    ///<summary>
    ///Generic Data Object class for IES.V019_VMP_METHOD_PREV object in project IES.Entities
    ///</summary>
    [Serializable()]
    public class VmpMethodPrev : Common.Data.PersistentObjectBase
    {
    
        /// <summary>
        /// The data name "IES.V019_VMP_METHOD_PREV" here must match the string used in Create and
        /// GetByKey.
        /// </summary>
        public VmpMethodPrev()
            : base("IES.V019_VMP_METHOD_PREV")
        {
        }
        
        
        /// <summary>
        /// The literal in each FieldName must equal the one its property passes to
        /// FieldAccessor.GetField, because nothing links the two.
        /// </summary>
        public static FieldNames.FieldName vmpMethodHistoryIdColumn = new FieldNames.FieldName("V019VmpMethodHistoryID");
        
        public static FieldNames.FieldName hmNameColumn = new FieldNames.FieldName("HMNAME");
        
        public static FieldNames.FieldName diagnosisColumn = new FieldNames.FieldName("DIAG");
        
        public static FieldNames.FieldName dateBeginColumn = new FieldNames.FieldName("DATEBEG");
        
        public static FieldNames.FieldName dateEndColumn = new FieldNames.FieldName("DATEEND");
        
        public static FieldNames.FieldName groupColumn = new FieldNames.FieldName("HGR");
        
        public static FieldNames.FieldName hmOdpColumn = new FieldNames.FieldName("HMODP");
        
        /// <summary>
        /// This column holds the reference that the VmpMethod property converts to a
        /// VmpMethodModel.VmpMethod entity.
        /// </summary>
        public static FieldNames.FieldName vmpMethodColumn = new FieldNames.FieldName("V019VmpMethod");
            
        public static FieldNames.FieldName hvidColumn = new FieldNames.FieldName("HVID");
            
        public static FieldNames.FieldName modpacColumn = new FieldNames.FieldName("V022Modpac");
            
        /// <summary>
        /// Returns a VmpMethodPrev so that instances built from an object definition, session and
        /// key keep this concrete type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session session, object pkValue)
        {
            return new VmpMethodPrev(od, session, pkValue);
        }
        
        /// <summary>
        /// Builds the new object from the data name alone; no field values or key are handed over
        /// here.
        /// </summary>
        protected override EntityModels.EntityInstance Clone()
        {
            return new VmpMethodPrev(Runtime2.EntityHelper.GetDataName(this));
        }
        
        protected VmpMethodPrev(string DataName)
            : base(DataName)
        {
        }

        protected VmpMethodPrev(Data2.ObjectDefinition od, Domain.Session session, object pkValue)
            : base(od, session, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization passes straight to the base constructor; this class adds no state of its
        /// own.
        /// </summary>
        protected VmpMethodPrev(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        /// <summary>
        /// Getter only: the field object is cast to IdValue, so a mismatched stored type throws and
        /// a null field gives null.
        /// </summary>
        public Types.IdValue VmpMethodHistoryId
        {
            get
            {
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V019VmpMethodHistoryID")));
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

        
        /// <summary>
        /// Reads the "V019VmpMethod" field through ValueConverter.ToEntity and casts it to
        /// VmpMethod, and writing goes through ValueWriter.SetEntity on that same field. An entity
        /// of another type makes the getter's cast throw.
        /// </summary>
        public VmpMethodModel.VmpMethod VmpMethod
        {
            get
            {
                return ((VmpMethodModel.VmpMethod)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V019VmpMethod"))));
            }
            set
            {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V019VmpMethod"), value);
            }
        }

        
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
        /// The session decides the path: without one, EntityFactory.Create is used; with one,
        /// EntityLoader.Create receives it. autoInit defaults to true on both paths.
        /// </summary>
        public static VmpMethodPrev Create(bool autoInit = true, Domain.Session s = null)
        {
            if (s == null)
            {
                return ((VmpMethodPrev)(Runtime2.EntityFactory.Create("IES.V019_VMP_METHOD_PREV", autoInit)));
            }
            return ((VmpMethodPrev)(Runtime2.EntityLoader.Create(s, "IES.V019_VMP_METHOD_PREV", autoInit)));
        }

        /// <summary>
        /// PkVal is forwarded unchanged, to EntityCreator when no session is given or to
        /// EntityFinder with the session. A non-VmpMethodPrev result makes the cast throw.
        /// </summary>
        public static VmpMethodPrev GetByKey(object PkVal, Domain.Session s = null)
        {
            if (s == null)
            {
                return ((VmpMethodPrev)(Runtime2.EntityCreator.GetByKey("IES.V019_VMP_METHOD_PREV", PkVal)));
            }
            return ((VmpMethodPrev)(Runtime2.EntityFinder.GetByKey(s, "IES.V019_VMP_METHOD_PREV", PkVal)));
        }
    }
    }
