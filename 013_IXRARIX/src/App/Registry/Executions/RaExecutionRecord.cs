using System;

namespace App.Registry.Executions
{
    #region Сущность IXRARIX.RA_EXECUTION

    /// <summary>
    /// Сущность <b>Исполнение РА</b>
    /// <para>Таблица: <b>IXRARIX.RA_EXECUTION</b></para>
    /// </summary>
    [Serializable]
    public class RaExecutionRecord : global::Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// <b>IXRARIX.RA_EXECUTION</b> 
        /// </summary>
        public RaExecutionRecord() : base(@"IXRARIX.RA_EXECUTION") { }

        /// <summary>
        /// Конструктор для _Retrieve типовых функций
        /// </summary>
        /// <param name="DataName"></param>
        protected RaExecutionRecord(String DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор для типовых _ReadStream и _ReadByObject
        /// </summary>
        protected RaExecutionRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        protected RaExecutionRecord(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Создание экземпляра нужного типа (необходимо переопределять во всех наследниках)
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Loaded rows for this table are materialised as RaExecutionRecord only because this
            // override returns that type; removing it would hand back the base instance.
            return new RaExecutionRecord(f, s, ap);
        }

        /// <summary>
        /// Создание экземпляра нужного типа (необходимо переопределять во всех наследниках)
        /// </summary>
        protected override EntityModels.EntityInstance Clone()
        {
            // The clone gets only the data name, so it is bound to IXRARIX.RA_EXECUTION; this line
            // passes it no field values.
            return new RaExecutionRecord(Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// PK: RaExecutionID
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue RaExecutionId()
        {
            // The column string must match RaExecutionID in the static constructor exactly; a
            // mismatch is found only at run time.
            return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"RaExecutionID");
        }

        /// <summary>
        /// Поле NUM_ISP
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue NumIsp()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"NUM_ISP");
        }

        /// <summary>
        /// Поле DATE_ISP
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateIsp()
        {
            // The date fields here are read as DateValue while the number, series and end fields
            // are TextValue; the cast throws if the stored type differs.
            return (DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"DATE_ISP");
        }

        /// <summary>
        /// Поле SN_ISP_LIST
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue SnIspList()
        {
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"SN_ISP_LIST");
        }

        /// <summary>
        /// Поле DATE_ISP_LIST
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateIspList()
        {
            return (DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"DATE_ISP_LIST");
        }

        /// <summary>
        /// Поле DATE_ACT_RET
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateActReturn()
        {
            return (DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"DATE_ACT_RET");
        }

        /// <summary>
        /// Поле DATE_POST_RET
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValue DatePostReturn()
        {
            return (DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"DATE_POST_RET");
        }

        /// <summary>
        /// Поле FIO_SERG_RET
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue FioSergReturn()
        {
            // This name column sits next to the COD_SERG reference; this accessor reads only the
            // text column and does not follow that reference.
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"FIO_SERG_RET");
        }

        /// <summary>
        /// Поле END_ISP
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValue EndIsp()
        {
            // END_ISP is read as text, not as a date or flag, so comparisons on it are string
            // comparisons.
            return (TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"END_ISP");
        }

        /// <summary>
        /// FK: IXRARIX.RA_DEFENDANT 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::App.Registry.Defendants.RaDefendantRecord RaDefendant()
        {
            // This is the back reference to the debtor; the debtor keeps its own RaExecution
            // field, and this method reads only the field on this record.
            return (global::App.Registry.Defendants.RaDefendantRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"RaDefendant"));
        }

        /// <summary>
        /// FK: IXRARIX.RA_DEFENDANT 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetRaDefendant(global::App.Registry.Defendants.RaDefendantRecord value)
        {
            Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"RaDefendant"), value);
        }

        /// <summary>
        /// FK: COD_SERG 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::ServiceOffModels.ServiceOffRecord CodSerg()
        {
            // The column COD_SERG is mapped to a ServiceOffRecord entity; the cast throws if the
            // reference resolves to another type.
            return (global::ServiceOffModels.ServiceOffRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"COD_SERG"));
        }

        /// <summary>
        /// FK: COD_SERG 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetCodSerg(global::ServiceOffModels.ServiceOffRecord value)
        {
            Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"COD_SERG"), value);
        }

        /// <summary>
        /// FK: COD_SUD_OUT 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::SudRecords.SudRecord CodSudOut()
        {
            // The column COD_SUD_OUT resolves to a SudRecord; getter and setter share this column
            // string.
            return (global::SudRecords.SudRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"COD_SUD_OUT"));
        }

        /// <summary>
        /// FK: COD_SUD_OUT 
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetCodSudOut(global::SudRecords.SudRecord value)
        {
            Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetData(this), @"COD_SUD_OUT"), value);
        }

        /// <summary>
        /// Взять сущность IXRARIX.RA_EXECUTION по ключевому полю 
        /// </summary>
        /// <param name="s">Объект ISession</param>
        /// <param name="f">При отсутствии - исключение</param>
        /// <returns>Новый экземпляр сущности</returns>
        public static RaExecutionRecord Create(bool f = true, Domain.Session s = null)
        {
            // Without a session the factory builds the record; with one the loader works in that
            // session. The flag f reaches both paths unchanged.
            if (s == null)
            {
                return (RaExecutionRecord)Runtime2.EntityFactory.Create(@"IXRARIX.RA_EXECUTION", f);
            }
            else
            {
                return (RaExecutionRecord)Runtime2.EntityLoader.Load(s, @"IXRARIX.RA_EXECUTION", f);
            }
        }

        /// <summary>
        /// Взять сущность IXRARIX.RA_EXECUTION по ключевому полю 
        /// </summary>
        /// <param name="s">Объект ISession</param>
        /// <param name="f">При отсутствии - исключение</param>
        /// <returns>Новый экземпляр сущности</returns>
        public static RaExecutionRecord CreateFromObject(object f, Domain.Session s = null)
        {
            if (s == null)
            {
                // Without a session f is the source for a new record; with a session it is used to
                // find an existing record in that session.
                return (RaExecutionRecord)Runtime2.EntityCreator.CreateFrom(@"IXRARIX.RA_EXECUTION", f);
            }
            else
            {
                return (RaExecutionRecord)Runtime2.EntityFinder.Find(s, @"IXRARIX.RA_EXECUTION", f);
            }
        }

        /// <summary>
        /// This class has no name rule of its own, so only base validation applies. Each name below
        /// must match the string its accessor uses.
        /// </summary>
        static RaExecutionRecord()
        {
            RaExecutionID = new FieldNames.FieldName(@"RaExecutionID");
            NUM_ISP = new FieldNames.FieldName(@"NUM_ISP");
            DATE_ISP = new FieldNames.FieldName(@"DATE_ISP");
            SN_ISP_LIST = new FieldNames.FieldName(@"SN_ISP_LIST");
            DATE_ISP_LIST = new FieldNames.FieldName(@"DATE_ISP_LIST");
            DATE_ACT_RET = new FieldNames.FieldName(@"DATE_ACT_RET");
            DATE_POST_RET = new FieldNames.FieldName(@"DATE_POST_RET");
            FIO_SERG_RET = new FieldNames.FieldName(@"FIO_SERG_RET");
            END_ISP = new FieldNames.FieldName(@"END_ISP");
            // The reference fields carry a Field suffix and use the names RaDefendant, COD_SERG
            // and COD_SUD_OUT; keep them equal to the accessor strings when renaming.
            RaDefendantField = new FieldNames.FieldName(@"RaDefendant");
            CodSergField = new FieldNames.FieldName(@"COD_SERG");
            CodSudOutField = new FieldNames.FieldName(@"COD_SUD_OUT");
        }

        #region Список полей

        static FieldNames.FieldName RaExecutionID; // Мета для RaExecutionID 
        static FieldNames.FieldName NUM_ISP; // Мета для NUM_ISP 
        static FieldNames.FieldName DATE_ISP; // Мета для DATE_ISP 
        static FieldNames.FieldName SN_ISP_LIST; // Мета для SN_ISP_LIST 
        static FieldNames.FieldName DATE_ISP_LIST; // Мета для DATE_ISP_LIST 
        static FieldNames.FieldName DATE_ACT_RET; // Мета для DATE_ACT_RET 
        static FieldNames.FieldName DATE_POST_RET; // Мета для DATE_POST_RET 
        static FieldNames.FieldName FIO_SERG_RET; // Мета для FIO_SERG_RET 
        static FieldNames.FieldName END_ISP; // Мета для END_ISP
        static FieldNames.FieldName RaDefendantField; // Мета для RaDefendant
        static FieldNames.FieldName CodSergField; // Мета для COD_SERG
        static FieldNames.FieldName CodSudOutField; // Мета для COD_SUD_OUT
        #endregion

    }
    #endregion
}
