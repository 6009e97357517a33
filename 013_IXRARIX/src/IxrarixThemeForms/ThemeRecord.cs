/*
 * Maps a stored record of category "IXRARIX.F016_THEME" to read-only typed accessors for an id, a
 * code, a name and two dates. Each accessor casts the ContentCollection entry stored under its
 * column name. Static FieldName fields carry the same names for name-based access. New or cached
 * instances come from GetOrCreate and FromValue, which use the given Session or, when it is null,
 * XycDataStorage. No validation or relation setup is overridden here.
 */
namespace IxrarixThemeForms
{
    using System;
    using System.Runtime.Serialization;
    using Common.Data;
    using Data2;
    using DateValues;
    using Domain;
    using EntityModels;
    using FieldNames;
    using TextValues;
    using Types;

    [Serializable()]
    public class ThemeRecord : PersistentObjectBase
    {
        /// <summary>
        /// The category string is repeated in GetOrCreate and FromValue, so the three must stay
        /// identical.
        /// </summary>
        public ThemeRecord() : 
                base("IXRARIX.F016_THEME")
        {
        }
        protected ThemeRecord(string DataName) : 
                base(DataName)
        {
        }
        protected ThemeRecord(ObjectDefinition od, Session apartment, System.Object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        protected ThemeRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }
        

        /// <summary>
        /// Rebuilds the record through the protected constructor that takes a definition, session
        /// and key.
        /// </summary>
        protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, System.Object ap)
        {
            return new ThemeRecord(f, s, ap);
        }
        protected override EntityInstance CreateCopy()
        {
            return new ThemeRecord(ObjectDescription);
        }
        
        #region Поля

        #region F016ThemeID

        /// <summary>
        /// ThemeId reads the column F016ThemeID, while Code, Name and the date accessors read
        /// columns spelled like the accessor.
        /// </summary>
        public IdValue ThemeId()
        {
            return (IdValue)ContentCollection["F016ThemeID"];
        }
        
        public static readonly FieldName themeIdName = new FieldName("F016ThemeID");
        #endregion // F016ThemeID

        #region Code

        /// <summary>
        /// Code is held as a TextValue here, whereas the federal district record uses CodeValue for
        /// its code.
        /// </summary>
        public TextValue Code()
        {
            return (TextValue)ContentCollection["Code"];
        }
        
        public static readonly FieldName codeName = new FieldName("Code");
        #endregion // Code

        #region Name

        public TextValue Name()
        {
            return (TextValue)ContentCollection["Name"];
        }
        
        public static readonly FieldName nameName = new FieldName("Name");
        #endregion // Name

        #region DateBegin

        public DateValue DateBegin()
        {
            return (DateValue)ContentCollection["DateBegin"];
        }
        
        public static readonly FieldName dateBeginName = new FieldName("DateBegin");
        #endregion // DateBegin

        #region DateEnd

        /// <summary>
        /// Nothing here relates DateEnd to DateBegin. Any ordering check between them is not made
        /// by this class.
        /// </summary>
        public DateValue DateEnd()
        {
            return (DateValue)ContentCollection["DateEnd"];
        }
        
        public static readonly FieldName dateEndName = new FieldName("DateEnd");
        #endregion // DateEnd
        #endregion
        #region Методы класса

        /// <summary>
        /// With no session the record is created through XycDataStorage, otherwise through s, and f
        /// is passed unchanged.
        /// </summary>
        public static ThemeRecord GetOrCreate(bool f = true, Session s = null)
        {
		    if (s == null)
                return (ThemeRecord)XycDataStorage.CreateCachedByCategoryName("IXRARIX.F016_THEME", f);
			return (ThemeRecord)s.CreateCachedByCategoryName("IXRARIX.F016_THEME", f);
        }

        /// <summary>
        /// Looks the record up by primary key value f. The result is cast directly, so an object of
        /// another type throws.
        /// </summary>
        public static ThemeRecord FromValue(System.Object f, Session s = null)
        {
	        if (s == null)
                return (ThemeRecord)XycDataStorage.CreateCachedByPrimaryKey("IXRARIX.F016_THEME", f);
			return (ThemeRecord)s.CreateCachedByPrimaryKey("IXRARIX.F016_THEME", f);
        }
        #endregion
    }
}
