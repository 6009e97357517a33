/*
 * Represents one record of the IES.Q021_FORM_EL entity as a typed object on top of
 * PersistentObjectBase. Static FieldName constants list the six stored field names. The accessor
 * methods read the same fields by string literal on each call, casting them to id, text or date
 * values. Creation runs either through the constructors and overrides that keep the concrete type
 * or through GetByName and GetByKey. Those two pass work to session-free runtime calls when the
 * session argument is null, and to session-aware ones otherwise.
 */
namespace IesForms
{
    using System;
    using System.Runtime.Serialization;
    using RaldaVia;


    /// <summary>
    /// Справочник форматов элементов
    /// </summary>
    [Serializable()]
    public class FormElementRecord : Common.Data.PersistentObjectBase 
    {
        #region Конструкторы

        #region Объявления доступа к полям

        /// <summary>
        /// The accessors below repeat these strings as literals instead of using the constants, so
        /// both places must be edited together when a stored field is renamed.
        /// </summary>
        public static readonly FieldNames.FieldName FormElIdName
         = new FieldNames.FieldName("Q021FormElID");
        public static readonly FieldNames.FieldName IdFormName
         = new FieldNames.FieldName("IDFORM");
        public static readonly FieldNames.FieldName NameFormName
         = new FieldNames.FieldName("NAMFORM");
        public static readonly FieldNames.FieldName CommentName
         = new FieldNames.FieldName("COMMENT");
        public static readonly FieldNames.FieldName DateBeginName
         = new FieldNames.FieldName("DATEBEG");
        public static readonly FieldNames.FieldName DateEndName
         = new FieldNames.FieldName("DATEEND");

        #endregion


        #region Конструкторы

        /// <summary>
        /// Ties the object to entity IES.Q021_FORM_EL; the same name is hard-coded in both static
        /// factory methods, so all three must change together.
        /// </summary>
        public FormElementRecord()
            : base("IES.Q021_FORM_EL")
        { }

        /// <summary>
        /// Lets CreateNew, or a derived class, supply a data name other than the fixed default.
        /// </summary>
        protected FormElementRecord(string DataName)
            : base(DataName)
        { }

        protected FormElementRecord(Data2.ObjectDefinition od, Domain.Session apartment, System.Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Hands serialized state straight to the base class; the class adds no fields of its own
        /// to restore.
        /// </summary>
        protected FormElementRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        #endregion


        #region Создание объектов

        protected override EntityModels.EntityInstance 
            CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) 
            { return new FormElementRecord(f, s, ap); }


        /// <summary>
        /// Reads the data name back from this object, so the new instance carries the current name
        /// instead of always IES.Q021_FORM_EL.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNew() 
            { return new FormElementRecord(Runtime2.EntityHelper.GetDataName(this)); }

        #endregion

        #endregion

        #region Свойства - доступа к полям


        /// <summary>
        /// Field reads are uncached: each call asks the runtime for the field set and looks up the
        /// name, and a type mismatch surfaces as InvalidCastException at the cast.
        /// </summary>
        public Types.IdValue         FormElId() 
            {return (Types.IdValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q021FormElID"); }
        public TextTypes.TextValue         IdForm() 
            {return (TextTypes.TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IDFORM"); }
        public TextTypes.TextValue         NameForm() 
            {return (TextTypes.TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NAMFORM"); }//char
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
        /// The session argument chooses the path: null goes to EntityFactory.Create, and anything
        /// else goes to EntityLoader.Create with that session; f reaches either call unchanged.
        /// </summary>
        public static FormElementRecord GetByName(bool f = true,Domain.Session s = null)
        {
            if (s == null)
            { 
                return (FormElementRecord)Runtime2.EntityFactory.Create("IES.Q021_FORM_EL", f); 
            }
            else
            { 
                return (FormElementRecord)Runtime2.EntityLoader.Create(s, "IES.Q021_FORM_EL", f); 
            }
        }

        /// <summary>
        /// Looks up a record by the key object f, through EntityCreator without a session or
        /// EntityFinder with one; a non-FormElementRecord result makes the cast throw.
        /// </summary>
        public static FormElementRecord GetByKey(System.Object f, Domain.Session s = null)
            {
              if (s == null) { return
                  (FormElementRecord)Runtime2.EntityCreator.GetByKey("IES.Q021_FORM_EL", f); } else { return
                  (FormElementRecord)Runtime2.EntityFinder.GetByKey(s, "IES.Q021_FORM_EL", f); } }

        #endregion


    }

}
