/*
 * Maps a stored list record to typed properties. Header values such as version, date, year, month,
 * organisation code, file name and Q_ZAP are getter-only field objects, File is a read-write link
 * to a VmpDirectListFile, and Mos exposes a collection field. Every access reads through the
 * entity's record. Create and FromKey choose session-free or session-bound helpers by whether a
 * session is passed.
 */
using System;
using System.Runtime.Serialization;
using Runtime2;
namespace VmpDirectLists
{
    /// <summary>
    /// Monthly referral list for one organisation, stored under "IXRARIX.VMP_DIRECT_LIST", with its
    /// version, record count and attached file.
    /// </summary>
    [Serializable]
    public class VmpDirectList : Common.Data.PersistentObjectBase
    {
        public VmpDirectList() : base("IXRARIX.VMP_DIRECT_LIST")
        {
        }
        
        protected VmpDirectList(string DataName) : base(DataName)
        {
        }
        
        /// <summary>
        /// Within this class only CreateInstance calls this; the three arguments reach the base
        /// unchanged.
        /// </summary>
        protected VmpDirectList(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        
        protected VmpDirectList(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new VmpDirectList(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateClone()
        {
            // A clone starts as a new instance with the source's data name, and no field values
            // are copied here.
            return new VmpDirectList(EntityHelper.GetDataName(this));
        }
        
        public Types.IdValue VmpDirectListId
        {
            get
            {
                // The key is stored under "VmpDireclListID", which is spelled differently from the
                // property; VmpDirectListIdField must carry the identical literal.
                return ((Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDireclListID")));
            }
        }
        
        public TextTypes.TextValue Version
        {
            get
            {
                return ((TextTypes.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VERSION")));
            }
        }
        
        public DateTypes.DateValue Date
        {
            get
            {
                return ((DateTypes.DateValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DATE")));
            }
        }
        
        public NumericCodes.CodeValue Year
        {
            get
            {
                // Year, Month and Q_ZAP are typed NumericCodes.CodeValue, unlike the text header
                // fields, so callers get a numeric code field object rather than text.
                return ((NumericCodes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "YEAR")));
            }
        }
        
        public NumericCodes.CodeValue Month
        {
            get
            {
                return ((NumericCodes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "MONTH")));
            }
        }
        
        public TextTypes.TextValue OrgCode
        {
            get
            {
                return ((TextTypes.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "S_ORG_CODE")));
            }
        }
        
        public TextTypes.TextValue FileName
        {
            get
            {
                return ((TextTypes.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "FILENAME")));
            }
        }
        
        public NumericCodes.CodeValue QZap
        {
            get
            {
                return ((NumericCodes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "Q_ZAP")));
            }
        }
        
        public VmpDirectListFiles.VmpDirectListFile File
        {
            get
            {
                // Yields null whenever ValueConverter.ToObject does. The setter writes to the same
                // "VmpDirectListFile" field through ValueWriter.SetValue.
                return ((VmpDirectListFiles.VmpDirectListFile)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirectListFile"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirectListFile"), value);
            }
        }
        
        public CollectionTypes.EntityCollection Mos
        {
            get
            {
                // Returns the collection field object itself and has no setter, so the collection
                // is reached only through the returned object.
                return ((CollectionTypes.EntityCollection)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirectMos")));
            }
        }
        
        public static VmpDirectList Create(bool f = true, Domain.Session s = null)
        {
            // Same branching as the other Create methods: with s null it calls
            // EntityFactory.Create("IXRARIX.VMP_DIRECT_LIST", f), otherwise EntityLoader.Create in
            // session s. A result of another type makes the cast throw.
            return s == null
                       ? (VmpDirectList)
                         EntityFactory.Create("IXRARIX.VMP_DIRECT_LIST", f)
                       : (VmpDirectList)EntityLoader.Create(s, "IXRARIX.VMP_DIRECT_LIST", f);
        }
        
        public static VmpDirectList FromKey(object f, Domain.Session s = null)
        {
            // FromKey(k) calls EntityCreator.Load with k, and FromKey(k, s) calls
            // EntityFinder.Find(s, "IXRARIX.VMP_DIRECT_LIST", k).
            return s == null
                       ? (VmpDirectList)EntityCreator.Load("IXRARIX.VMP_DIRECT_LIST", f)
                       : (VmpDirectList)EntityFinder.Find(s, "IXRARIX.VMP_DIRECT_LIST", f);
        }
        
        /// <summary>
        /// There are ten constants, one per property, and each holds the same literal as its
        /// getter.
        /// </summary>
        public static readonly FieldNames.FieldName VmpDirectListIdField = new FieldNames.FieldName("VmpDireclListID");
        public static readonly FieldNames.FieldName VersionField = new FieldNames.FieldName("VERSION");
        public static readonly FieldNames.FieldName DateField = new FieldNames.FieldName("DATE");
        public static readonly FieldNames.FieldName YearField = new FieldNames.FieldName("YEAR");
        public static readonly FieldNames.FieldName MonthField = new FieldNames.FieldName("MONTH");
        public static readonly FieldNames.FieldName OrgCodeField = new FieldNames.FieldName("S_ORG_CODE");
        public static readonly FieldNames.FieldName FileNameField = new FieldNames.FieldName("FILENAME");
        public static readonly FieldNames.FieldName QZapField = new FieldNames.FieldName("Q_ZAP");
        public static readonly FieldNames.FieldName FileField = new FieldNames.FieldName("VmpDirectListFile");
        public static readonly FieldNames.FieldName MosField = new FieldNames.FieldName("VmpDirectMos");
    }
}
