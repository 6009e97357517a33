namespace Fmo.ReshHmp
{
    /// <summary>
    /// Объект кода формы муниципального образования
    /// </summary>
    [global::System.Serializable]
    public partial class FmoReshHmpRecord : Common.Data.PersistentObjectBase
    {
        ///<summary>Конструктор
        ///</summary>
        public FmoReshHmpRecord() : base("IXRARIX.FMO_RESH_HMP")
        {
        }
        
        ///<summary>Конструктор для потомков
        ///<para>Параметры:</para>
        ///<para>DataName - Имя данных</para>
        ///</summary>
        protected FmoReshHmpRecord(string DataName) : base(DataName)
        {
        }
        
        ///<summary>Конструктор
        ///<para>Параметры:</para>
        ///<para>od - Источник данных</para>
        ///<para>apartment - Подразделение</para>
        ///<para>pkValue - Значение первичного ключа</para>
        ///</summary>
        protected FmoReshHmpRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        
        ///<summary>Конструктор для сериализации и потомков
        ///<para>Параметры:</para>
        ///<para>info - Данные сериализации</para>
        ///<para>context - Контекст сериализации</para>
        ///</summary>
        protected FmoReshHmpRecord(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        ///<summary>Создает экземпляр класса с параметрами
        ///<para>Параметры:</para>
        ///<para>f - Источник данных</para>
        ///<para>s - Подразделение</para>
        ///<para>ap - Значение первичного ключа</para>
        ///</summary>
        protected override EntityModels.EntityInstance CreateFromParts(
            Data2.ObjectDefinition f, Domain.Session s, object ap) =>
            new FmoReshHmpRecord(f, s, ap);
        
        ///<summary>Копирует себя
        ///</summary>
        protected override EntityModels.EntityInstance CreateFromCopy() =>
            new FmoReshHmpRecord(global::Runtime2.EntityHelper.GetDataName(this));
        /// <summary>
        /// Runs once per type, before first use, and fills the static field-name objects that
        /// belong to this partial class. Each string here must match the name the matching accessor
        /// below passes to FieldAccessor.GetValue.
        /// </summary>
        static FmoReshHmpRecord()
        {
            // The primary key field. Its name also appears in FmoReshHmpID() below; rename both
            // together.
            FmoReshHmpIDField = new FieldNames.FieldName("FmoReshHmpID");
            // If this name changes, the literal in Code() below must change with it.
            CodeField = new FieldNames.FieldName("Code");
            NameShortField = new FieldNames.FieldName("NameShort");
            DatebegField = new FieldNames.FieldName("Datebeg");
            // Dateend is the only optional field of this record. The documentation marks every
            // other field as required.
            DateendField = new FieldNames.FieldName("Dateend");
            NameField = new FieldNames.FieldName("Name");
        }
        
        /// <summary>
        ///<para>Идентификатор в рамках кода формы муниципального образования</para>
        /// <para>Обязательный. Первичный ключ</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Identifier(12)] [FmoReshHmpID(ID)]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::Types.IdValue FmoReshHmpID()
        {
            // The key is read through the same generic accessor as the other fields, by its name
            // as a string. A wrong name or an unexpected stored type fails only when this runs,
            // not at compile time.
            return (global::Types.IdValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "FmoReshHmpID");
        }
        
        /// <summary>
        ///<para>Код строки классификатора</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Code]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::CodeTypes.CodeValue Code()
        {
            // The explicit cast throws InvalidCastException if the stored object is not a
            // CodeValue.
            return (global::CodeTypes.CodeValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Code");
        }
        
        /// <summary>
        ///<para>Сокращенное наименование в рамках использования кода формы муниципального образования</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [NameShort]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::TextTypes.TextValue NameShort()
        {
            return (global::TextTypes.TextValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "NameShort");
        }
        
        /// <summary>
        ///<para>Дата начала действия в рамках использования кода формы муниципального образования</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Datebeg]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::DateTypes.DateValue Datebeg()
        {
            // Datebeg and Dateend share the DateValue type, so a swapped name literal would still
            // compile and cast without error.
            return (global::DateTypes.DateValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Datebeg");
        }
        
        /// <summary>
        ///<para>Дата окончания действия в рамках использования кода формы муниципального образования</para>
        /// <para>Необязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Dateend]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::DateTypes.DateValue Dateend()
        {
            // Dateend is documented as optional, so callers should expect it to be unset.
            return (global::DateTypes.DateValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Dateend");
        }
        
        /// <summary>
        ///<para>Наименование в рамках использования кода формы муниципального образования</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Name]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::TextTypes.TextValue Name()
        {
            // Name and NameShort are both TextValue, so mixing up these two literals would still
            // compile and cast without error.
            return (global::TextTypes.TextValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Name");
        }
        
        /// <summary>
        /// Вид кода формы муниципального образования (справочник "IXRARIX.FMO_RESH_HMP")
        /// </summary>
        ///<returns>Экземпляр объекта "Вид кода формы муниципального образования", соответствующий запросу</returns>
        public static Fmo.ReshHmp.FmoReshHmpRecord GetDefaultInstance(bool f = true, Domain.Session s = null) =>
            s == null ? 
                (Fmo.ReshHmp.FmoReshHmpRecord)global::Runtime2.EntityFactory.GetDefault("IXRARIX.FMO_RESH_HMP", f) :
                (Fmo.ReshHmp.FmoReshHmpRecord)global::Runtime2.EntityLoader.GetDefault(s, "IXRARIX.FMO_RESH_HMP", f);
        
        /// <summary>
        /// Вид кода формы муниципального образования (справочник "IXRARIX.FMO_RESH_HMP")
        /// </summary>
        ///<returns>Экземпляр объекта "Вид кода формы муниципального образования", соответствующий запросу</returns>
        public static Fmo.ReshHmp.FmoReshHmpRecord GetInstanceByKey(object f, Domain.Session s = null) =>
            s == null ? 
                (Fmo.ReshHmp.FmoReshHmpRecord)global::Runtime2.EntityCreator.GetByKey("IXRARIX.FMO_RESH_HMP", f) :
                (Fmo.ReshHmp.FmoReshHmpRecord)global::Runtime2.EntityFinder.FindByKey(s, "IXRARIX.FMO_RESH_HMP", f);
    }

}
namespace Fmo.ReshSmp
{
    /// <summary>
    /// Объект кода формы муниципального образования. Спо "Решения о наименованиях соггласованных с МО"
    /// </summary>
    [global::System.Serializable]
    public partial class FmoReshSmpRecord : Common.Data.PersistentObjectBase
    {
        ///<summary>Конструктор
        ///</summary>
        public FmoReshSmpRecord() : base("IXRARIX.FMO_RESH_SMP")
        {
        }
        
        ///<summary>Конструктор для потомков
        ///<para>Параметры:</para>
        ///<para>DataName - Имя данных</para>
        ///</summary>
        protected FmoReshSmpRecord(string DataName) : base(DataName)
        {
        }
        
        ///<summary>Конструктор
        ///<para>Параметры:</para>
        ///<para>od - Источник данных</para>
        ///<para>apartment - Подразделение</para>
        ///<para>pkValue - Значение первичного ключа</para>
        ///</summary>
        protected FmoReshSmpRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        
        ///<summary>Конструктор для сериализации и потомков
        ///<para>Параметры:</para>
        ///<para>info - Данные сериализации</para>
        ///<para>context - Контекст сериализации</para>
        ///</summary>
        protected FmoReshSmpRecord(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        ///<summary>Создает экземпляр класса с параметрами
        ///<para>Параметры:</para>
        ///<para>f - Источник данных</para>
        ///<para>s - Подразделение</para>
        ///<para>ap - Значение первичного ключа</para>
        ///</summary>
        protected override EntityModels.EntityInstance CreateFromParts(
            Data2.ObjectDefinition f, Domain.Session s, object ap) =>
            new FmoReshSmpRecord(f, s, ap);
        
        ///<summary>Копирует себя
        ///</summary>
        protected override EntityModels.EntityInstance CreateFromCopy() =>
            new FmoReshSmpRecord(global::Runtime2.EntityHelper.GetDataName(this));
        /// <summary>
        /// Same pattern as in FmoReshHmpRecord, but bound to the IXRARIX.FMO_RESH_SMP data name.
        /// The names listed here must match the literals used in this class's accessors.
        /// </summary>
        static FmoReshSmpRecord()
        {
            // Only the key name differs from FmoReshHmpRecord. The other five names are the same
            // strings, listed in a different order.
            FmoReshSmpIDField = new FieldNames.FieldName("FmoReshSmpID");
            CodeField = new FieldNames.FieldName("Code");
            NameField = new FieldNames.FieldName("Name");
            DatebegField = new FieldNames.FieldName("Datebeg");
            // Dateend is the only optional field of this record.
            DateendField = new FieldNames.FieldName("Dateend");
            NameShortField = new FieldNames.FieldName("NameShort");
        }
        
        /// <summary>
        ///<para>Идентификатор в рамках кода формы муниципального образования</para>
        /// <para>Обязательный. Первичный ключ</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Identifier(12)] [FmoReshSmpID(ID)]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::Types.IdValue FmoReshSmpID()
        {
            // The key field name is specific to this record type. Reusing "FmoReshHmpID" here
            // would address a field this record does not list.
            return (global::Types.IdValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "FmoReshSmpID");
        }
        
        /// <summary>
        /// <para>Код строки классификатора</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Code]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::CodeTypes.CodeValue Code()
        {
            return (global::CodeTypes.CodeValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Code");
        }
        
        /// <summary>
        /// <para>Наименование в рамках кода формы муниципального образования</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Name]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::TextTypes.TextValue Name()
        {
            return (global::TextTypes.TextValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Name");
        }
        
        /// <summary>
        /// <para>Дата начала действия</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Datebeg]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::DateTypes.DateValue Datebeg()
        {
            // Datebeg and Dateend share the DateValue type, so a swapped literal still passes the
            // cast.
            return (global::DateTypes.DateValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Datebeg");
        }
        
        /// <summary>
        /// <para>Дата окончания действия</para>
        /// <para>Необязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Dateend]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::DateTypes.DateValue Dateend()
        {
            return (global::DateTypes.DateValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Dateend");
        }
        
        /// <summary>
        /// <para>Сокращенное наименование в рамках использования кода формы муниципального образования</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [NameShort]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::TextTypes.TextValue NameShort()
        {
            // Name and NameShort are both TextValue, so a swapped literal still passes the cast.
            return (global::TextTypes.TextValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "NameShort");
        }
        
        /// <summary>
        /// Спо "Решения о наименованиях соггласованных с МО"
        /// </summary>
        ///<returns>Экземпляр объекта "Спо "Решения о наименованиях соггласованных с МО"", соответствующий запросу</returns>
        public static Fmo.ReshSmp.FmoReshSmpRecord GetDefaultInstance(bool f = true, Domain.Session s = null) =>
            s == null ? 
                (Fmo.ReshSmp.FmoReshSmpRecord)global::Runtime2.EntityFactory.GetDefault("IXRARIX.FMO_RESH_SMP", f) :
                (Fmo.ReshSmp.FmoReshSmpRecord)global::Runtime2.EntityLoader.GetDefault(s, "IXRARIX.FMO_RESH_SMP", f);
        
        /// <summary>
        /// Спо "Решения о наименованиях соггласованных с МО"
        /// </summary>
        ///<returns>Экземпляр объекта "Спо "Решения о наименованиях соггласованных с МО"", соответствующий запросу</returns>
        public static Fmo.ReshSmp.FmoReshSmpRecord GetInstanceByKey(object f, Domain.Session s = null) =>
            s == null ? 
                (Fmo.ReshSmp.FmoReshSmpRecord)global::Runtime2.EntityCreator.GetByKey("IXRARIX.FMO_RESH_SMP", f) :
                (Fmo.ReshSmp.FmoReshSmpRecord)global::Runtime2.EntityFinder.FindByKey(s, "IXRARIX.FMO_RESH_SMP", f);
    }

}
namespace Kpg
{
    /// <summary>
    /// Ключевые показатели группировки
    /// </summary>
    [global::System.Serializable]
    public partial class KpgRecord : Common.Data.PersistentObjectBase
    {
        ///<summary>Конструктор
        ///</summary>
        public KpgRecord() : base("IXRARIX.KPG")
        {
        }
        
        ///<summary>Конструктор для потомков
        ///<para>Параметры:</para>
        ///<para>DataName - Имя данных</para>
        ///</summary>
        protected KpgRecord(string DataName) : base(DataName)
        {
        }
        
        ///<summary>Конструктор
        ///<para>Параметры:</para>
        ///<para>od - Источник данных</para>
        ///<para>apartment - Подразделение</para>
        ///<para>pkValue - Значение первичного ключа</para>
        ///</summary>
        protected KpgRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        
        ///<summary>Конструктор для сериализации и потомков
        ///<para>Параметры:</para>
        ///<para>info - Данные сериализации</para>
        ///<para>context - Контекст сериализации</para>
        ///</summary>
        protected KpgRecord(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        ///<summary>Создает экземпляр класса с параметрами
        ///<para>Параметры:</para>
        ///<para>f - Источник данных</para>
        ///<para>s - Подразделение</para>
        ///<para>ap - Значение первичного ключа</para>
        ///</summary>
        protected override EntityModels.EntityInstance CreateFromParts(
            Data2.ObjectDefinition f, Domain.Session s, object ap) =>
            new KpgRecord(f, s, ap);
        
        ///<summary>Копирует себя
        ///</summary>
        protected override EntityModels.EntityInstance CreateFromCopy() =>
            new KpgRecord(global::Runtime2.EntityHelper.GetDataName(this));
        /// <summary>
        /// Fills the field-name objects for the IXRARIX.KPG record. Each string must match the
        /// literal used in the matching accessor.
        /// </summary>
        static KpgRecord()
        {
            // The primary key name, also read by KpgID() below.
            KpgIDField = new FieldNames.FieldName("KpgID");
            CodeField = new FieldNames.FieldName("Code");
            NameField = new FieldNames.FieldName("Name");
            // Day1 through Day4 are four separate optional fields that share one type. They are
            // not stored as one collection.
            Day1Field = new FieldNames.FieldName("Day1");
            Day2Field = new FieldNames.FieldName("Day2");
            Day3Field = new FieldNames.FieldName("Day3");
            Day4Field = new FieldNames.FieldName("Day4");
            // Mess is the one field in this class that is read as a collection rather than a
            // single value.
            MessField = new FieldNames.FieldName("Mess");
        }
        
        /// <summary>
        ///<para>Идентификатор</para>
        /// <para>Обязательный. Первичный ключ</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Identifier(12)] [KpgID]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::Types.IdValue KpgID()
        {
            // The cast to IdValue throws InvalidCastException if the stored key object is of
            // another type.
            return (global::Types.IdValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "KpgID");
        }
        
        /// <summary>
        ///<para>Код параметра</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Code]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::CodeTypes.CodeValue Code()
        {
            return (global::CodeTypes.CodeValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Code");
        }
        
        /// <summary>
        ///<para>Наименование параметра</para>
        /// <para>Обязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Name]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::TextTypes.TextValue Name()
        {
            return (global::TextTypes.TextValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Name");
        }
        
        /// <summary>
        ///<para>Первовй день</para>
        /// <para>Необязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Day1]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::CodeTypes.CodeValue Day1()
        {
            // Day1 to Day4 all cast to CodeValue, so a wrong day literal would still compile and
            // cast without error. Check each name against its method.
            return (global::CodeTypes.CodeValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Day1");
        }
        
        /// <summary>
        ///<para>Второй день</para>
        /// <para>Необязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Day2]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::CodeTypes.CodeValue Day2()
        {
            return (global::CodeTypes.CodeValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Day2");
        }
        
        /// <summary>
        ///<para>Третий день</para>
        /// <para>Необязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Day3]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::CodeTypes.CodeValue Day3()
        {
            return (global::CodeTypes.CodeValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Day3");
        }
        
        /// <summary>
        ///<para>четвертый день</para>
        /// <para>Необязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Day4]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::CodeTypes.CodeValue Day4()
        {
            // This is the last of the four day fields. Day4 is optional, like the other three.
            return (global::CodeTypes.CodeValue)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Day4");
        }
        
        /// <summary>
        ///<para>Сообщение</para>
        /// <para>Необязательный</para>
        /// </summary>
        /// <returns>Выражение, обозначающие элемент данных [Mess(8000)]</returns>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::CollectionTypes.EntityCollection Mess()
        {
            // Unlike the other accessors, this one casts to EntityCollection. The value stored
            // under "Mess" must be a collection, or the cast throws InvalidCastException.
            return (global::CollectionTypes.EntityCollection)global::Runtime2.FieldAccessor.GetValue(global::Runtime2.EntityAccess.GetFields(this), "Mess");
        }
        
        /// <summary>
        /// Ключевые показатели группировки (спр. "IXRARIX.KPG")
        /// </summary>
        ///<returns>Экземпляр объекта "Ключевые показатели группировки", соответствующий запросу</returns>
        public static Kpg.KpgRecord GetDefaultInstance(bool f = true, Domain.Session s = null) =>
            s == null ? 
                (Kpg.KpgRecord)global::Runtime2.EntityFactory.GetDefault("IXRARIX.KPG", f) :
                (Kpg.KpgRecord)global::Runtime2.EntityLoader.GetDefault(s, "IXRARIX.KPG", f);
        
        /// <summary>
        /// Ключевые показатели группировки (спр. "IXRARIX.KPG")
        /// </summary>
        ///<returns>Экземпляр объекта "Ключевые показатели группировки", соответствующий запросу</returns>
        public static Kpg.KpgRecord GetInstanceByKey(object f, Domain.Session s = null) =>
            s == null ? 
                (Kpg.KpgRecord)global::Runtime2.EntityCreator.GetByKey("IXRARIX.KPG", f) :
                (Kpg.KpgRecord)global::Runtime2.EntityFinder.FindByKey(s, "IXRARIX.KPG", f);
    }

}
