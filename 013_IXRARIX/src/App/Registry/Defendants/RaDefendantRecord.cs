/*
 * Maps one row of the IXRARIX.RA_DEFENDANT table onto an entity derived from
 * Common.Data.PersistentObjectBase. It gives typed read access to its columns and read/write
 * access to its two references, RegressionAction and RaExecution. Every accessor takes the same
 * path: Runtime2.EntityAccess.GetData fetches the entity's data, Runtime2.FieldAccessor.GetField
 * picks the column by a literal name, and the result is cast to the declared type. For references,
 * the result first passes through Runtime2.ValueConverter.ToEntity. The static Create and
 * CreateFromObject pick session-less or session-bound Runtime2 calls by whether a session is
 * passed, and ValidateRules adds a rule that FIO_DOLZN and ORG_DOLZN may not both be empty.
 */
using System;

namespace App.Registry.Defendants
{
    #region Сущность IXRARIX.RA_DEFENDANT

    /// <summary>
    /// Сущность <b>РА-Применяемые к должнику меры </b>
    /// <para>Таблица: <b>IXRARIX.RA_DEFENDANT</b></para>
    /// </summary>
    [Serializable]
    public class RaDefendantRecord : global::Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// <b>IXRARIX.RA_DEFENDANT</b> 
        /// </summary>
        public RaDefendantRecord() : base(@"IXRARIX.RA_DEFENDANT") { }

        /// <summary>
        /// Конструктор для _Retrieve типовых функций
        /// </summary>
        /// <param name="DataName"></param>
        protected RaDefendantRecord(String DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор для типовых _ReadStream и _ReadByObject
        /// </summary>
        protected RaDefendantRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        protected RaDefendantRecord(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Создание экземпляра нужного типа (необходимо переопределять во всех наследниках)
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Passes the definition, session and key value straight to the protected
            // three-argument constructor, so the object handed back to the base class is of this
            // subtype rather than the base type.
            return new RaDefendantRecord(f, s, ap);
        }

        /// <summary>
        /// Создание экземпляра нужного типа (необходимо переопределять во всех наследниках)
        /// </summary>
        protected override EntityModels.EntityInstance Clone()
        {
            // The copy is built from the data name alone through the string constructor; this line
            // passes it no field values from the current instance.
            return new RaDefendantRecord(Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// PK: RaDefendantID
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue DefendantId()
        {
            // Reads the primary key column RaDefendantID; the direct cast throws
            // InvalidCastException if the stored field object is not a Types.IdValue.
            return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"RaDefendantID");
        }

        /// <summary>
        /// Поле FIO_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue PositionHolderName()
        {
            // The column is named here by a string literal, not by the FIO_DOLZN static, so
            // renaming the column means editing this string and the static constructor together.
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"FIO_DOLZN");
        }

        /// <summary>
        /// Поле DR_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValue PositionHolderBirthDate()
        {
            // DR_DOLZN is the only plain column in this class cast to DateValue; apart from the
            // key, every other plain column is read as TextValue.
            return (DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"DR_DOLZN");
        }

        /// <summary>
        /// Поле MR_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue PositionHolderBirthPlace()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"MR_DOLZN");
        }

        /// <summary>
        /// Поле MW_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue PositionHolderWorkplace()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"MW_DOLZN");
        }

        /// <summary>
        /// Поле ADRES_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue PositionHolderAddress()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"ADRES_DOLZN");
        }

        /// <summary>
        /// Поле SNILS_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue PositionHolderSnils()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"SNILS_DOLZN");
        }

        /// <summary>
        /// Поле INN_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue PositionHolderInn()
        {
            // INN_DOLZN and INN_ORG_DOLZN are separate columns read by separate methods, and
            // ValidateRules checks neither of them.
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"INN_DOLZN");
        }

        /// <summary>
        /// Поле DOCSER_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue PositionHolderDocSeries()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"DOCSER_DOLZN");
        }

        /// <summary>
        /// Поле DOCNUM_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue PositionHolderDocNumber()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"DOCNUM_DOLZN");
        }

        /// <summary>
        /// Поле OGRN_IP
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue OgrnIp()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"OGRN_IP");
        }

        /// <summary>
        /// Поле AVTO_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue PositionHolderCar()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"AVTO_DOLZN");
        }

        /// <summary>
        /// Поле ORG_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue OrganizationName()
        {
            // ORG_DOLZN is one of the two columns in the ValidateRules check, but that check reads
            // it through Runtime2.DefendantFields rather than through this method.
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"ORG_DOLZN");
        }

        /// <summary>
        /// Поле INN_ORG_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue OrganizationInn()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"INN_ORG_DOLZN");
        }

        /// <summary>
        /// Поле OGRN_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue OrganizationOgrn()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"OGRN_DOLZN");
        }

        /// <summary>
        /// Поле COMMENT_DOLZN
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue Comment()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"COMMENT_DOLZN");
        }

        /// <summary>
        /// Поле Phone
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue Phone()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"Phone");
        }

        /// <summary>
        /// Поле Fax
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue Fax()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"Fax");
        }

        /// <summary>
        /// Поле Email
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue Email()
        {
            // Each call re-reads the field through GetData and GetField; none of these accessors
            // caches a value on the instance.
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"Email");
        }

        /// <summary>
        /// FK: RegressionAction 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::RegressionActions.RegressionAction RegressionAction()
        {
            // Unlike the plain columns, the field object goes through
            // Runtime2.ValueConverter.ToEntity before the cast, so the caller receives the related
            // RegressionAction entity rather than the raw field.
            return (global::RegressionActions.RegressionAction)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"RegressionAction"));
        }

        /// <summary>
        /// FK: RegressionAction 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetRegressionAction(global::RegressionActions.RegressionAction value)
        {
            // Writes through the same field object that the getter reads, handing it and the new
            // entity to Runtime2.ValueWriter.SetReference; no validation is run by this setter.
            Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"RegressionAction"), value);
        }

        /// <summary>
        /// FK: IXRARIX.RA_EXECUTION 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::App.Registry.Executions.RaExecutionRecord RaExecution()
        {
            // RaExecutionRecord has its own RaDefendant reference back to this type; the two links
            // are separate columns, and the setters here do not touch the other side.
            return (global::App.Registry.Executions.RaExecutionRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"RaExecution"));
        }

        /// <summary>
        /// FK: IXRARIX.RA_EXECUTION 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetRaExecution(global::App.Registry.Executions.RaExecutionRecord value)
        {
            Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"RaExecution"), value);
        }

        /// <summary>
        /// Взять сущность IXRARIX.RA_DEFENDANT по ключевому полю 
        /// </summary>
        /// <param name="s">Объект ISession</param>
        /// <param name="f">При отсутствии - исключение</param>
        /// <returns>Новый экземпляр сущности</returns>
        public static RaDefendantRecord Create(bool f = true, Domain.Session s = null)
        {
            // A null session selects the session-less branch; any non-null session sends the call
            // to EntityLoader.Load instead, with the same table name and flag.
            if (s == null)
            {
                // f is forwarded unchanged and defaults to true when the caller omits it.
                return (RaDefendantRecord)Runtime2.EntityFactory.Create(@"IXRARIX.RA_DEFENDANT", f);
            }
            else
            {
                // The loader's result is cast to RaDefendantRecord, so an object of another type
                // raises InvalidCastException here.
                return (RaDefendantRecord)Runtime2.EntityLoader.Load(s, @"IXRARIX.RA_DEFENDANT", f);
            }
        }

        /// <summary>
        /// Взять сущность IXRARIX.RA_DEFENDANT по ключевому полю 
        /// </summary>
        /// <param name="s">Объект ISession</param>
        /// <param name="f">При отсутствии - исключение</param>
        /// <returns>Новый экземпляр сущности</returns>
        public static RaDefendantRecord CreateFromObject(object f, Domain.Session s = null)
        {
            // Uses the same null-session split as Create, but here f is an arbitrary object, not a
            // flag, and goes to EntityCreator.CreateFrom or EntityFinder.Find.
            if (s == null)
            {
                return (RaDefendantRecord)Runtime2.EntityCreator.CreateFrom(@"IXRARIX.RA_DEFENDANT", f);
            }
            else
            {
                // With a session, the object and table name go to EntityFinder.Find, and the
                // result is cast in the same way as in the other branch.
                return (RaDefendantRecord)Runtime2.EntityFinder.Find(s, @"IXRARIX.RA_DEFENDANT", f);
            }
        }

        /// <summary>
        /// Проверка сущности 
        /// </summary>
        protected override ValidationResult ValidateRules(ValidationContext f)
        {
            // The generic checks run first, and their result object then collects the rule below,
            // so both kinds of error come back together in ret.
            ValidationResult ret = Runtime2.RecordValidator.Validate(this, f);

            // The rule fires only when both values are empty. For example, an empty FIO_DOLZN with
            // a filled ORG_DOLZN passes, and so does the reverse.
            if (Runtime2.ValueHelper.IsEmpty(Runtime2.DefendantFields.GetPositionHolderName(this))
                && Runtime2.ValueHelper.IsEmpty(Runtime2.DefendantFields.GetOrganizationName(this)))
            {
                // When both are empty, two errors are added, one tied to each column through its
                // FieldName static, so either field can show a message; filling either column
                // clears both on the next run.
                Runtime2.ValidationErrors.Add(ret, this, FIO_DOLZN,
                    @"ФИО ответчика обязательно к заполнению для физ. лица");
                Runtime2.ValidationErrors.Add(ret, this, ORG_DOLZN,
                    @"Наименование организации обязательно к заполнению для юр. лица");
            }

            // ret is returned even when it holds errors; this method never throws on a failed
            // rule.
            return ret;
        }

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so
        /// FIO_DOLZN and ORG_DOLZN are already set whenever the instance method ValidateRules runs.
        /// </summary>
        static RaDefendantRecord()
        {
            // Each FieldName is built from the same column string that the matching accessor
            // passes to GetField; keeping them equal keeps validation errors on the column the
            // accessors read.
            RaDefendantID = new FieldNames.FieldName(@"RaDefendantID");
            FIO_DOLZN = new FieldNames.FieldName(@"FIO_DOLZN");
            DR_DOLZN = new FieldNames.FieldName(@"DR_DOLZN");
            MR_DOLZN = new FieldNames.FieldName(@"MR_DOLZN");
            MW_DOLZN = new FieldNames.FieldName(@"MW_DOLZN");
            ADRES_DOLZN = new FieldNames.FieldName(@"ADRES_DOLZN");
            SNILS_DOLZN = new FieldNames.FieldName(@"SNILS_DOLZN");
            INN_DOLZN = new FieldNames.FieldName(@"INN_DOLZN");
            DOCSER_DOLZN = new FieldNames.FieldName(@"DOCSER_DOLZN");
            DOCNUM_DOLZN = new FieldNames.FieldName(@"DOCNUM_DOLZN");
            OGRN_IP = new FieldNames.FieldName(@"OGRN_IP");
            AVTO_DOLZN = new FieldNames.FieldName(@"AVTO_DOLZN");
            ORG_DOLZN = new FieldNames.FieldName(@"ORG_DOLZN");
            INN_ORG_DOLZN = new FieldNames.FieldName(@"INN_ORG_DOLZN");
            OGRN_DOLZN = new FieldNames.FieldName(@"OGRN_DOLZN");
            COMMENT_DOLZN = new FieldNames.FieldName(@"COMMENT_DOLZN");
            // The Phone, Fax, Email and reference statics carry a Field suffix because the class
            // already has methods with those names, and C# does not allow a field and a method to
            // share a name.
            PhoneField = new FieldNames.FieldName(@"Phone");
            FaxField = new FieldNames.FieldName(@"Fax");
            EmailField = new FieldNames.FieldName(@"Email");
            RegressionActionField = new FieldNames.FieldName(@"RegressionAction");
            RaExecutionField = new FieldNames.FieldName(@"RaExecution");
        }

        #region Список полей

        /// <summary>
        /// With no modifier these statics are private, and they are assigned only in the static
        /// constructor; of them, only FIO_DOLZN and ORG_DOLZN are read in the code above, by
        /// ValidateRules.
        /// </summary>
        static FieldNames.FieldName RaDefendantID; // Мета для RaDefendantID 
        static FieldNames.FieldName FIO_DOLZN; // Мета для FIO_DOLZN 
        static FieldNames.FieldName DR_DOLZN; // Мета для DR_DOLZN 
        static FieldNames.FieldName MR_DOLZN; // Мета для MR_DOLZN 
        static FieldNames.FieldName MW_DOLZN; // Мета для MW_DOLZN 
        static FieldNames.FieldName ADRES_DOLZN; // Мета для ADRES_DOLZN 
        static FieldNames.FieldName SNILS_DOLZN; // Мета для SNILS_DOLZN 
        static FieldNames.FieldName INN_DOLZN; // Мета для INN_DOLZN 
        static FieldNames.FieldName DOCSER_DOLZN; // Мета для DOCSER_DOLZN 
        static FieldNames.FieldName DOCNUM_DOLZN; // Мета для DOCNUM_DOLZN 
        static FieldNames.FieldName OGRN_IP; // Мета для OGRN_IP 
        static FieldNames.FieldName AVTO_DOLZN; // Мета для AVTO_DOLZN 
        static FieldNames.FieldName ORG_DOLZN; // Мета для ORG_DOLZN 
        static FieldNames.FieldName INN_ORG_DOLZN; // Мета для INN_ORG_DOLZN 
        static FieldNames.FieldName OGRN_DOLZN; // Мета для OGRN_DOLZN 
        static FieldNames.FieldName COMMENT_DOLZN; // Мета для COMMENT_DOLZN 
        static FieldNames.FieldName PhoneField; // Мета для Phone 
        static FieldNames.FieldName FaxField; // Мета для Fax 
        static FieldNames.FieldName EmailField; // Мета для Email 
        /// <summary>
        /// RegressionActionField and RaExecutionField name the reference columns read by
        /// RegressionAction() and RaExecution().
        /// </summary>
        static FieldNames.FieldName RegressionActionField; // Мета для RegressionAction
        static FieldNames.FieldName RaExecutionField; // Мета для RaExecution
        #endregion

    }
    #endregion
}
