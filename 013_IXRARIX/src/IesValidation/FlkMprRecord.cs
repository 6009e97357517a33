/*
 * Holds one record of entity IES.Q022_FLK_MPR as a typed PersistentObjectBase subclass. Its fields
 * include text fields, two CodeValue length fields, dates, a reference to an
 * Ies.DescrModel.DescrRecord and an entity collection. Static FieldName constants list the stored
 * names. Accessor methods fetch each field by literal string and cast it; only the description
 * reference has a writer, which goes through ValueWriter, while the reader converts through
 * ValueConverter. GetByName and GetByKey create or find records by entity name and pick runtime
 * calls according to whether a session is passed.
 */
namespace IesValidation
{
    using System;
    using System.Runtime.Serialization;
    using RaldaVia;


    /// <summary>
    /// Сопоставление элементов, принятых при описании объекта в НСИ и объекты, принятые в ФЛК или ФЛК-СПО. 
    /// <para>Пример: описание сооружения из НСИ имеет поле "Площадь", а в ФЛК принято поле "Площадь_МИН". Для сопоставления в данном справочнике нужно будет указать совпадение двух обозначений. Все последующие проверки параметра "Площадь" будут проходить с использованием поля "Площадь_МИН", при соблюдении всех прочих условий проверки</para>
    /// </summary>
    [Serializable()]
    public class FlkMprRecord : Common.Data.PersistentObjectBase 
    {
        #region Конструкторы

        #region Объявления доступа к полям

        /// <summary>
        /// The accessors below use their own string literals, not these constants, so each constant
        /// must match its accessor literal exactly; a mismatch on either side makes that field
        /// lookup fail.
        /// </summary>
        public static readonly FieldNames.FieldName FlkMprIdName
         = new FieldNames.FieldName("Q022FlkMprID");
        public static readonly FieldNames.FieldName IdTestName
         = new FieldNames.FieldName("ID_TEST");
        public static readonly FieldNames.FieldName NsiObjName
         = new FieldNames.FieldName("NSI_OBJ");
        public static readonly FieldNames.FieldName NsiElName
         = new FieldNames.FieldName("NSI_EL");
        public static readonly FieldNames.FieldName UslTestName
         = new FieldNames.FieldName("USL_TEST");
        public static readonly FieldNames.FieldName ValElName
         = new FieldNames.FieldName("VAL_EL");
        public static readonly FieldNames.FieldName MinLenName
         = new FieldNames.FieldName("MIN_LEN");
        public static readonly FieldNames.FieldName MaxLenName
         = new FieldNames.FieldName("MAX_LEN");
        public static readonly FieldNames.FieldName MaskValName
         = new FieldNames.FieldName("MASK_VAL");
        public static readonly FieldNames.FieldName CommentName
         = new FieldNames.FieldName("COMMENT");
        public static readonly FieldNames.FieldName DateBeginName
         = new FieldNames.FieldName("DATEBEG");
        public static readonly FieldNames.FieldName DateEndName
         = new FieldNames.FieldName("DATEEND");
        /// <summary>
        /// The field names for the description reference and the collection use prefixes that
        /// differ from this entity's own name; they must be kept exactly as written, or the lookups
        /// in Description and TypeMds fail.
        /// </summary>
        public static readonly FieldNames.FieldName DescriptionName
         = new FieldNames.FieldName("Q018DescrR");
        public static readonly FieldNames.FieldName TypeMdsName
         = new FieldNames.FieldName("Q022FlkMprTypeMds");

        #endregion


        #region Конструкторы

        /// <summary>
        /// The public constructor binds the object to IES.Q022_FLK_MPR, the same literal repeated
        /// in both static factory methods.
        /// </summary>
        public FlkMprRecord()
            : base("IES.Q022_FLK_MPR")
        { }

        protected FlkMprRecord(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// CreateInstance below is the only caller here; definition, session and primary key value
        /// pass to the base untouched.
        /// </summary>
        protected FlkMprRecord(Data2.ObjectDefinition od, Domain.Session apartment, System.Object pkValue)
            : base(od, apartment, pkValue)
        { }

        protected FlkMprRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        #endregion


        #region Создание объектов

        /// <summary>
        /// Returns the concrete FlkMprRecord so objects built through this hook pass the casts used
        /// by the static methods.
        /// </summary>
        protected override EntityModels.EntityInstance 
            CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) 
            { return new FlkMprRecord(f, s, ap); }


        /// <summary>
        /// Copies the data name from this instance, so a new object keeps the name this one was
        /// created with rather than always the default literal.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNew() 
            { return new FlkMprRecord(Runtime2.EntityHelper.GetDataName(this)); }

        #endregion

        #endregion

        #region Свойства - доступа к полям


        /// <summary>
        /// Plain field readers such as this one just look up the field and cast it; a field of
        /// another runtime type throws InvalidCastException, and a null field returns null.
        /// </summary>
        public Types.IdValue         FlkMprId() 
            {return (Types.IdValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q022FlkMprID"); }
        public TextTypes.TextValue         IdTest() 
            {return (TextTypes.TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ID_TEST"); }
        public TextTypes.TextValue         NsiObj() 
            {return (TextTypes.TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NSI_OBJ"); }//char
        public TextTypes.TextValue NsiEl
  () {return (TextTypes.TextValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NSI_EL"); }//char
        public TextTypes.TextValue UslTest
  () {return (TextTypes.TextValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "USL_TEST"); }//char
        public TextTypes.TextValue ValEl
  () {return (TextTypes.TextValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "VAL_EL"); }//char
        /// <summary>
        /// MinLen and MaxLen are typed as CodeValue, not a numeric type, so callers must convert
        /// them before comparing lengths.
        /// </summary>
        public CodeTypes.CodeValue MinLen
  () {return (CodeTypes.CodeValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MIN_LEN"); }
        public CodeTypes.CodeValue MaxLen
  () {return (CodeTypes.CodeValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MAX_LEN"); }
        public TextTypes.TextValue MaskVal
  () {return (TextTypes.TextValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MASK_VAL"); }//char
        public TextTypes.TextValue Comment
  () {return (TextTypes.TextValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "COMMENT"); }//char
        public DateTypes.DateValue DateBegin
  () {return (DateTypes.DateValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATEBEG"); }
        public DateTypes.DateValue DateEnd
  () {return (DateTypes.DateValue) 
            Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATEEND"); }
        /// <summary>
        /// Unlike the plain readers, this one passes the raw field through ValueConverter.ToEntity
        /// before casting, so callers get the referenced DescrRecord rather than the field object.
        /// </summary>
        public Ies.DescrModel.DescrRecord         Description() 
            {return (Ies.DescrModel.DescrRecord) Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q018DescrR")); }
        /// <summary>
        /// Writer overload of Description: it resolves the same Q018DescrR field and stores value
        /// through ValueWriter.SetValue, so reads and writes always address one field.
        /// </summary>
        public void Description(Ies.DescrModel.DescrRecord value) 
            {Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q018DescrR"), value); }
        /// <summary>
        /// Returns the field object itself, cast to EntityCollection with no conversion step; there
        /// is no writer, so callers change its contents through the collection returned here.
        /// </summary>
        public EntityCollections.EntityCollection TypeMds() 
            {return (EntityCollections.EntityCollection) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q022FlkMprTypeMds"); }
        #endregion
                
        #region Статические методы создания объектов

        /// <summary>
        /// Creation takes one of two runtime paths: EntityFactory.Create with no session, or
        /// EntityLoader.Create with the given session. f is passed through unchanged in both cases.
        /// </summary>
        public static FlkMprRecord GetByName(bool f = true,Domain.Session s = null)
        {
            if (s == null)
            { 
                return (FlkMprRecord)Runtime2.EntityFactory.Create("IES.Q022_FLK_MPR", f); 
            }
            else
            { 
                return (FlkMprRecord)Runtime2.EntityLoader.Create(s, "IES.Q022_FLK_MPR", f); 
            }
        }

        /// <summary>
        /// Key lookup uses EntityCreator when the session is null and EntityFinder when one is
        /// given; a null result casts cleanly to null, but an object of another type makes the cast
        /// throw.
        /// </summary>
        public static FlkMprRecord GetByKey(System.Object f, Domain.Session s = null)
            {
              if (s == null) { return
                  (FlkMprRecord)Runtime2.EntityCreator.GetByKey("IES.Q022_FLK_MPR", f); } else { return
                  (FlkMprRecord)Runtime2.EntityFinder.GetByKey(s, "IES.Q022_FLK_MPR", f); } }

        #endregion


    }

}
