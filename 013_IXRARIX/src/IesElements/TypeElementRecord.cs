/*
 * Maps one record of the IES.Q020_TYPE_EL entity onto a typed subclass of PersistentObjectBase.
 * The six field names are kept as static FieldName constants, and read-only accessor methods
 * return each field by string lookup with a cast to its text, id or date value type. The
 * constructors and the two creation overrides ensure objects made through these paths are
 * TypeElementRecord instances. The two static methods either create or look up a record, through a
 * separate runtime call when a Domain.Session is supplied.
 */
namespace IesElements
{
    using System;
    using System.Runtime.Serialization;
    using RaldaVia;


    /// <summary>
    /// Справочник типов элементов
    /// </summary>
    [Serializable()]
    public class TypeElementRecord : Common.Data.PersistentObjectBase 
    {
        #region Конструкторы

        #region Объявления доступа к полям

        /// <summary>
        /// Every constant here must stay in step with the literal used by its accessor; the
        /// accessors never read these constants, so a change made on one side only goes unnoticed
        /// at compile time.
        /// </summary>
        public static readonly FieldNames.FieldName TypeElIdName
         = new FieldNames.FieldName("Q020TypeElID");
        public static readonly FieldNames.FieldName IdTypeName
         = new FieldNames.FieldName("IDTYPE");
        public static readonly FieldNames.FieldName NameTypeName
         = new FieldNames.FieldName("NAMTYPE");
        public static readonly FieldNames.FieldName CommentName
         = new FieldNames.FieldName("COMMENT");
        public static readonly FieldNames.FieldName DateBeginName
         = new FieldNames.FieldName("DATEBEG");
        public static readonly FieldNames.FieldName DateEndName
         = new FieldNames.FieldName("DATEEND");

        #endregion


        #region Конструкторы

        /// <summary>
        /// The public parameterless constructor fixes the entity name to IES.Q020_TYPE_EL, the same
        /// string GetByName and GetByKey use.
        /// </summary>
        public TypeElementRecord()
            : base("IES.Q020_TYPE_EL")
        { }

        protected TypeElementRecord(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Forwards definition, session and primary key value to the base unchanged; CreateInstance
        /// below is the only caller in this class.
        /// </summary>
        protected TypeElementRecord(Data2.ObjectDefinition od, Domain.Session apartment, System.Object pkValue)
            : base(od, apartment, pkValue)
        { }

        protected TypeElementRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        #endregion


        #region Создание объектов

        /// <summary>
        /// Returning the concrete subclass here, rather than the base type, lets the casts in the
        /// static methods and elsewhere succeed on objects made through this hook.
        /// </summary>
        protected override EntityModels.EntityInstance 
            CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) 
            { return new TypeElementRecord(f, s, ap); }


        protected override EntityModels.EntityInstance CreateNew() 
            { return new TypeElementRecord(Runtime2.EntityHelper.GetDataName(this)); }

        #endregion

        #endregion

        #region Свойства - доступа к полям


        /// <summary>
        /// No setter exists for any field in this class; each call re-reads the field set and
        /// casts, so the return type here must match the field's runtime type or the cast throws.
        /// </summary>
        public Types.IdValue         TypeElId() 
            {return (Types.IdValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q020TypeElID"); }
        public TextTypes.TextValue         IdType() 
            {return (TextTypes.TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IDTYPE"); }
        public TextTypes.TextValue         NameType() 
            {return (TextTypes.TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NAMTYPE"); }//char
        public TextTypes.TextValue Comment
  () {return (TextTypes.TextValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "COMMENT"); }//char
        public DateTypes.DateValue DateBegin
  () {return (DateTypes.DateValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATEBEG"); }
        public DateTypes.DateValue DateEnd
  () {return (DateTypes.DateValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATEEND"); }
        #endregion
                
        #region Статические методы создания объектов

        /// <summary>
        /// Without a session the record comes from EntityFactory.Create, with one from
        /// EntityLoader.Create; f is forwarded untouched and the result is cast to
        /// TypeElementRecord.
        /// </summary>
        public static TypeElementRecord GetByName(bool f = true,Domain.Session s = null)
        {
            if (s == null)
            { 
                return (TypeElementRecord)Runtime2.EntityFactory.Create("IES.Q020_TYPE_EL", f); 
            }
            else
            { 
                return (TypeElementRecord)Runtime2.EntityLoader.Create(s, "IES.Q020_TYPE_EL", f); 
            }
        }

        /// <summary>
        /// Lookup by key goes through EntityCreator when no session is given and EntityFinder
        /// otherwise; a null result casts to null without error.
        /// </summary>
        public static TypeElementRecord GetByKey(System.Object f, Domain.Session s = null)
            {
              if (s == null) { return
                  (TypeElementRecord)Runtime2.EntityCreator.GetByKey("IES.Q020_TYPE_EL", f); } else { return
                  (TypeElementRecord)Runtime2.EntityFinder.GetByKey(s, "IES.Q020_TYPE_EL", f); } }

        #endregion


    }

}
