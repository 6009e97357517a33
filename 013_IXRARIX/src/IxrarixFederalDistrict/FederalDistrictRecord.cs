/*
 * Maps a stored record of category "IXRARIX.F015_FEDERAL_DISTRICT" to read-only typed accessors
 * for a district code, a name and two validity dates. Each accessor is a direct cast of the
 * ContentCollection entry with the matching column name. Static FieldName fields repeat the column
 * names KOD_OK, OKRNAME, DATEBEG and DATEEND for name-based access. Instances come from
 * GetOrCreate or FromValue, which use the given Session or fall back to XycDataStorage. This class
 * overrides neither validation nor relation setup.
 */
namespace IxrarixFederalDistrict
{
    using System;
    using System.Runtime.Serialization;
    using CodeValues;
    using Common.Data;
    using Data2;
    using DateValues;
    using Domain;
    using EntityModels;
    using FieldNames;
    using TextValues;

    [Serializable()]
    public class FederalDistrictRecord : PersistentObjectBase
    {
        public FederalDistrictRecord() : 
                base("IXRARIX.F015_FEDERAL_DISTRICT")
        {
        }
        protected FederalDistrictRecord(string DataName) : 
                base(DataName)
        {
        }
        protected FederalDistrictRecord(ObjectDefinition od, Session apartment, System.Object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        protected FederalDistrictRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }
        

        /// <summary>
        /// Rebuilds the record through the protected constructor that takes a definition, session
        /// and key.
        /// </summary>
        protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, System.Object ap)
        {
            return new FederalDistrictRecord(f, s, ap);
        }
        protected override EntityInstance CreateCopy()
        {
            return new FederalDistrictRecord(ObjectDescription);
        }
        
        #region Поля

        #region KOD_OK

        /// <summary>
        /// Accessor names differ from the stored column names: DistrictCode reads KOD_OK and
        /// DistrictName reads OKRNAME. Renaming a column therefore means editing both the string
        /// here and the FieldName below.
        /// </summary>
        public CodeValue DistrictCode()
        {
            return (CodeValue)ContentCollection["KOD_OK"];
        }
        
        public static readonly FieldName districtCodeName = new FieldName("KOD_OK");
        #endregion // KOD_OK

        #region OKRNAME

        public TextValue DistrictName()
        {
            return (TextValue)ContentCollection["OKRNAME"];
        }
        
        public static readonly FieldName districtNameName = new FieldName("OKRNAME");
        #endregion // OKRNAME

        #region DATEBEG

        /// <summary>
        /// DateBegin and DateEnd read DATEBEG and DATEEND. Nothing in this class checks that the
        /// begin date comes before the end date.
        /// </summary>
        public DateValue DateBegin()
        {
            return (DateValue)ContentCollection["DATEBEG"];
        }
        
        public static readonly FieldName dateBeginName = new FieldName("DATEBEG");
        #endregion // DATEBEG

        #region DATEEND

        public DateValue DateEnd()
        {
            return (DateValue)ContentCollection["DATEEND"];
        }
        
        public static readonly FieldName dateEndName = new FieldName("DATEEND");
        #endregion // DATEEND
        #endregion
        #region Методы класса

        /// <summary>
        /// Without a session the record is created through XycDataStorage, otherwise through s. In
        /// both cases f is passed unchanged.
        /// </summary>
        public static FederalDistrictRecord GetOrCreate(bool f = true, Session s = null)
        {
		    if (s == null)
                return (FederalDistrictRecord)XycDataStorage.CreateCachedByCategoryName("IXRARIX.F015_FEDERAL_DISTRICT", f);
			return (FederalDistrictRecord)s.CreateCachedByCategoryName("IXRARIX.F015_FEDERAL_DISTRICT", f);
        }

        /// <summary>
        /// Looks the record up by primary key f. A returned object of another type makes the cast
        /// throw.
        /// </summary>
        public static FederalDistrictRecord FromValue(System.Object f, Session s = null)
        {
	        if (s == null)
                return (FederalDistrictRecord)XycDataStorage.CreateCachedByPrimaryKey("IXRARIX.F015_FEDERAL_DISTRICT", f);
			return (FederalDistrictRecord)s.CreateCachedByPrimaryKey("IXRARIX.F015_FEDERAL_DISTRICT", f);
        }
        #endregion
    }
}
