/*
 * Wraps one record of the IES.Q019_TYPE_DAT entity in a typed class built on PersistentObjectBase.
 * Static FieldName constants name its five stored fields. Each accessor method looks its field up
 * by string on every call and casts it to a value type. Instances come from the constructors or
 * the CreateInstance/CreateNew overrides. GetByName and GetByKey choose a session-free or
 * session-bound runtime call depending on whether a Domain.Session is passed.
 */
namespace IesCatalog
{
    using System;
    using System.Runtime.Serialization;
    using RaldaVia;


    /// <summary>
    /// Справочник типов данных
    /// </summary>
    [Serializable()]
    public class TypeDatRecord : Common.Data.PersistentObjectBase 
    {
        #region Конструкторы

        #region Объявления доступа к полям

        /// <summary>
        /// These strings must match the literals in the accessor methods below, because the
        /// accessors look fields up by literal, not through these constants; renaming only one side
        /// breaks the lookup.
        /// </summary>
        public static readonly FieldNames.FieldName TypeDatIdName
         = new FieldNames.FieldName("Q019TypeDatID");
        public static readonly FieldNames.FieldName IdTypedName
         = new FieldNames.FieldName("IDTYPED");
        public static readonly FieldNames.FieldName NameTypedName
         = new FieldNames.FieldName("NAMTYPED");
        public static readonly FieldNames.FieldName DateBeginName
         = new FieldNames.FieldName("DATEBEG");
        public static readonly FieldNames.FieldName DateEndName
         = new FieldNames.FieldName("DATEEND");

        #endregion


        #region Конструкторы

        /// <summary>
        /// Binds the instance to the fixed entity name IES.Q019_TYPE_DAT, which is the same literal
        /// both static factory methods pass to the runtime.
        /// </summary>
        public TypeDatRecord()
            : base("IES.Q019_TYPE_DAT")
        { }

        protected TypeDatRecord(string DataName)
            : base(DataName)
        { }

        protected TypeDatRecord(Data2.ObjectDefinition od, Domain.Session apartment, System.Object pkValue)
            : base(od, apartment, pkValue)
        { }

        protected TypeDatRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        #endregion


        #region Создание объектов

        protected override EntityModels.EntityInstance 
            CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) 
            { return new TypeDatRecord(f, s, ap); }


        /// <summary>
        /// Takes the data name from this instance rather than from the literal, so a new object
        /// keeps whatever name this one was built with, such as one given to the protected string
        /// constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNew() 
            { return new TypeDatRecord(Runtime2.EntityHelper.GetDataName(this)); }

        #endregion

        #endregion

        #region Свойства - доступа к полям


        /// <summary>
        /// Each accessor fetches the field set again and does a direct cast, so a field holding
        /// another value type throws InvalidCastException.
        /// </summary>
        public Types.IdValue         TypeDatId() 
            {return (Types.IdValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q019TypeDatID"); }
        public TextTypes.TextValue         IdTyped() 
            {return (TextTypes.TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IDTYPED"); }
        public TextTypes.TextValue         NameTyped() 
            {return (TextTypes.TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NAMTYPED"); }//char
        public DateTypes.DateValue DateBegin
  () {return (DateTypes.DateValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATEBEG"); }
        public DateTypes.DateValue DateEnd
  () {return (DateTypes.DateValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATEEND"); }
        #endregion
                
        #region Статические методы создания объектов

        /// <summary>
        /// A null session routes to EntityFactory.Create, and any other session routes to
        /// EntityLoader.Create bound to it; f is passed on unchanged either way.
        /// </summary>
        public static TypeDatRecord GetByName(bool f = true,Domain.Session s = null)
        {
            if (s == null)
            { 
                return (TypeDatRecord)Runtime2.EntityFactory.Create("IES.Q019_TYPE_DAT", f); 
            }
            else
            { 
                return (TypeDatRecord)Runtime2.EntityLoader.Create(s, "IES.Q019_TYPE_DAT", f); 
            }
        }

        /// <summary>
        /// The same session split as GetByName: EntityCreator is used without a session and
        /// EntityFinder with one, and the key object f is forwarded as is.
        /// </summary>
        public static TypeDatRecord GetByKey(System.Object f, Domain.Session s = null)
            {
              if (s == null) { return
                  (TypeDatRecord)Runtime2.EntityCreator.GetByKey("IES.Q019_TYPE_DAT", f); } else { return
                  (TypeDatRecord)Runtime2.EntityFinder.GetByKey(s, "IES.Q019_TYPE_DAT", f); } }

        #endregion


    }

}
