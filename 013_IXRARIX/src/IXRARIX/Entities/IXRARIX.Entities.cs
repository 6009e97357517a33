using System;
using GEst.Common;
using GEst.Expression;
using GEst;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Причина отказа по записям счета-реестра выставленная вручную
    /// </summary>
    [Serializable]
    public class ITEM_CHANGE_REASON_BY_HAND : IESDataObject
    {
        /// <summary>
        /// Each constant is the key under which the attribute is held in Fields. Renaming one
        /// without renaming the stored attribute makes the indexer miss.
        /// </summary>
        public const string aItemChangeReasonByHandID = "ItemChangeReasonByHandID";
        public const string aChangeReasonDate = "ChangeReasonDate";
        public const string pSchetActItem = "SchetActItem";
        public const string pWorker = "Worker";
        public const string pUsers = "Users";

        /// <summary>
        /// new hides the inherited ObjectDescription, so the value a caller sees depends on the
        /// static type used to reach it.
        /// </summary>
        public new const string ObjectDescription = "Изменение причины отказа вручную";

        /// <summary>
        /// This name has to match the string given to the public constructor and the one used by
        /// GetInstance. If they differ, lookups and new objects would refer to different entities.
        /// </summary>
        public const string _Entity = "IES.ITEM_CHANGE_REASON_BY_HAND";

        /// <summary>
        /// These prebuilt steps let path and query code name the attributes without building a
        /// StepString each time.
        /// </summary>
        public static readonly StepString siaItemChangeReasonByHandID = new StepString(aItemChangeReasonByHandID);
        public static readonly StepString siaChangeReasonDate = new StepString(aChangeReasonDate);
        public static readonly StepString sipSchetActItem = new StepString(pSchetActItem);
        public static readonly StepString sipWorker = new StepString(pWorker);
        public static readonly StepString sipUsers = new StepString(pUsers);

        /// <summary>
        /// Причина отказа по записям счета-реестра выставленная вручную
        /// </summary>
        public ITEM_CHANGE_REASON_BY_HAND()
            : base("IES.ITEM_CHANGE_REASON_BY_HAND")
        {
        }
        
        protected ITEM_CHANGE_REASON_BY_HAND(string DataName)
            : base(DataName)
        {
        }
        
        protected ITEM_CHANGE_REASON_BY_HAND(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// This constructor is required by [Serializable], and it hands all field state to the base
        /// class.
        /// </summary>
        protected ITEM_CHANGE_REASON_BY_HAND(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The base class calls this factory when it materialises a stored object. Returning this
        /// exact type makes loaded records come back as ITEM_CHANGE_REASON_BY_HAND and not as the
        /// base type.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ITEM_CHANGE_REASON_BY_HAND(od, apartment, pkValue);
        }

        /// <summary>
        /// DataName is passed through, so the copy keeps the entity name of the object it was made
        /// from.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new ITEM_CHANGE_REASON_BY_HAND(DataName);
        }

        /// <summary>
        /// Код записи "Изменение причины отказа вручную"
        /// </summary>
        public GEst.Common.Fields.GuidField ItemChangeReasonByHandID
        {
            get
            {
                // This returns the field object, not its value. Callers read or set the GUID
                // through the field, which is why there is no setter.
                return (GEst.Common.Fields.GuidField)Fields[aItemChangeReasonByHandID];
            }
        }
        /// <summary>
        /// Дата изменения причины отказа
        /// </summary>
        public GEst.Common.Fields.DateTimeField ChangeReasonDate
        {
            get
            {
                return (GEst.Common.Fields.DateTimeField)Fields[aChangeReasonDate];
            }
        }
        /// <summary>
        /// Запись счета-реестра
        /// </summary>
        public SCHET_ACT_ITEM SchetActItem
        {
            get
            {
                // A link is held as the value of its field. A null value casts to null, so an
                // unset record link reads as null instead of throwing.
                return (SCHET_ACT_ITEM)Fields[pSchetActItem].Value;
            }
            set
            {
                // Assigning null clears the link, because the value is stored as given.
                Fields[pSchetActItem].Value = value;
            }
        }
        /// <summary>
        /// Сотрудник медицинской организации
        /// </summary>
        public WORKER Worker
        {
            get
            {
                // The worker and the user are stored as separate links, and nothing here requires
                // either to be set.
                return (WORKER)Fields[pWorker].Value;
            }
            set
            {
                Fields[pWorker].Value = value;
            }
        }
        /// <summary>
        /// Пользователь
        /// </summary>
        public USERS Users
        {
            get
            {
                return (USERS)Fields[pUsers].Value;
            }
            set
            {
                Fields[pUsers].Value = value;
            }
        }
        
        /// <summary>Создает экземпляр объекта домена <b>Причина отказа по записям счета-реестра выставленная вручную</b>.</summary>
        /// <param name="isNew">
        /// Признак нового объекта. Если true, создает новый объект со всеми полями. Если false - создает объект
        /// без полей (при этом primaryKey также указывать не требуется).
        /// </param>
        /// <param name="apartment">Контейнер объектов.</param>
        [System.Diagnostics.DebuggerStepThrough()]
        public new static ITEM_CHANGE_REASON_BY_HAND GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With no apartment, the object is taken from the default container through the static
            // GetInstance. Otherwise it is taken from the given container, so objects meant to be
            // saved together should share one apartment.
            if (apartment == null)
                return (ITEM_CHANGE_REASON_BY_HAND) GetInstance(_Entity, isNew);
            else
                return (ITEM_CHANGE_REASON_BY_HAND) apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Извлекает контролируемый объект домена <b>Причина отказа по записям счета-реестра выставленная вручную</b>
        /// по заданному первичному ключу.
        /// Если объект ранее уже был извлечен и не был освобожден,
        /// возвращает этот же объект.
        /// Если первичный ключ равен NULL, поведение идентично конструктору класса.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа.</param>
        /// <param name="apartment">Контейнер объектов.</param>
        [System.Diagnostics.DebuggerStepThrough()]
        public new static ITEM_CHANGE_REASON_BY_HAND GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Per the summary above, a key already fetched and not yet released returns that same
            // object, so changes made through one reference show through every other. A null key
            // behaves like creating a new instance.
            if (apartment == null)
                return (ITEM_CHANGE_REASON_BY_HAND) GetInstance(_Entity, primaryKey);
            else
                return (ITEM_CHANGE_REASON_BY_HAND) apartment.GetInstance(_Entity, primaryKey);
        }
    }
    
    /// <summary>
    /// Причина непринятия вручную случая ЛС в счете-реестре.
    /// </summary>
    [Serializable]
    public class ITEM_UNACCEPTED_BY_HAND : IESDataObject
    {
        public const string aItemUnacceptedByHandID = "ItemUnacceptedByHandID";
        public const string aUnAcceptedDate = "UnAcceptedDate";
        public const string pSchetActItem = "SchetActItem";
        public const string pWorker = "Worker";
        public const string pUsers = "Users";

        public new const string ObjectDescription = "Записи счета-реестра отказанные вручную";

        /// <summary>
        /// Same rule as the entity name above: it must match the constructor string.
        /// </summary>
        public const string _Entity = "IES.ITEM_UNACCEPTED_BY_HAND";

        public static readonly StepString siaItemUnacceptedByHandID = new StepString(aItemUnacceptedByHandID);
        public static readonly StepString siaUnAcceptedDate = new StepString(aUnAcceptedDate);
        public static readonly StepString sipSchetActItem = new StepString(pSchetActItem);
        public static readonly StepString sipWorker = new StepString(pWorker);
        public static readonly StepString sipUsers = new StepString(pUsers);

        /// <summary>
        /// Причина непринятия вручную случая ЛС в счете-реестре.
        /// </summary>
        public ITEM_UNACCEPTED_BY_HAND()
            : base("IES.ITEM_UNACCEPTED_BY_HAND")
        {
        }
        
        protected ITEM_UNACCEPTED_BY_HAND(string DataName)
            : base(DataName)
        {
        }
        
        protected ITEM_UNACCEPTED_BY_HAND(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
        
        protected ITEM_UNACCEPTED_BY_HAND(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Loaded rows are materialised as ITEM_UNACCEPTED_BY_HAND through this override.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ITEM_UNACCEPTED_BY_HAND(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new ITEM_UNACCEPTED_BY_HAND(DataName);
        }

        /// <summary>
        /// Код записи "Записи счета-реестра отказанные вручную"
        /// </summary>
        public GEst.Common.Fields.GuidField ItemUnacceptedByHandID
        {
            get
            {
                return (GEst.Common.Fields.GuidField)Fields[aItemUnacceptedByHandID];
            }
        }
        /// <summary>
        /// Дата отказа
        /// </summary>
        public GEst.Common.Fields.DateTimeField UnAcceptedDate
        {
            get
            {
                // The rejection date is exposed as a field object, so reading it does not check
                // whether it is empty.
                return (GEst.Common.Fields.DateTimeField)Fields[aUnAcceptedDate];
            }
        }
        /// <summary>
        /// Запись счета-реестра
        /// </summary>
        public SCHET_ACT_ITEM SchetActItem
        {
            get
            {
                // An unset record link comes back as null, as with the other links.
                return (SCHET_ACT_ITEM)Fields[pSchetActItem].Value;
            }
            set
            {
                Fields[pSchetActItem].Value = value;
            }
        }
        /// <summary>
        /// Сотрудник медицинской организации
        /// </summary>
        public WORKER Worker
        {
            get
            {
                return (WORKER)Fields[pWorker].Value;
            }
            set
            {
                Fields[pWorker].Value = value;
            }
        }
        /// <summary>
        /// Пользователь
        /// </summary>
        public USERS Users
        {
            get
            {
                return (USERS)Fields[pUsers].Value;
            }
            set
            {
                Fields[pUsers].Value = value;
            }
        }
        
        /// <summary>Создает экземпляр объекта домена <b>Причина непринятия вручную записи счета-реестра</b>.</summary>
        /// <param name="isNew">
        /// Признак нового объекта. Если true, создает новый объект со всеми полями. Если false - создает объект
        /// без полей (при этом primaryKey также указывать не требуется).
        /// </param>
        /// <param name="apartment">Контейнер объектов.</param>
        [System.Diagnostics.DebuggerStepThrough()]
        public new static ITEM_UNACCEPTED_BY_HAND GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (ITEM_UNACCEPTED_BY_HAND) GetInstance(_Entity, isNew);
            else
                return (ITEM_UNACCEPTED_BY_HAND) apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Извлекает контролируемый объект домена <b>Причина непринятия вручную записи счета-реестра</b>
        /// по заданному первичному ключу.
        /// Если объект ранее уже был извлечен и не был освобожден,
        /// возвращает этот же объект.
        /// Если первичный ключ равен NULL, поведение идентично конструктору класса.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа.</param>
        /// <param name="apartment">Контейнер объектов.</param>
        [System.Diagnostics.DebuggerStepThrough()]
        public new static ITEM_UNACCEPTED_BY_HAND GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (ITEM_UNACCEPTED_BY_HAND) GetInstance(_Entity, primaryKey);
            else
                return (ITEM_UNACCEPTED_BY_HAND) apartment.GetInstance(_Entity, primaryKey);
        }
    }
    
    /// <summary>
    /// Промежуточная таблица о проведенных актах СМО-ФОМС и ОМС-ЛПУ для случаев
    /// </summary>
    [Serializable]
    public class MEDICAL_ACT_SANKS : IESDataObject
    {
        public const string aMedicalActSanksID = "MedicalActSanksID";
        public const string pMedicalAct = "MedicalAct";
        public const string pSchetSluchSanks = "SchetSluchSanks";



        public new const string ObjectDescription = "Промежуточная таблица";

        /// <summary>
        /// This name must equal the constructor string so that link entities resolve to this class.
        /// </summary>
        public const string _Entity = "IES.MEDICAL_ACT_SANKS";

        public static readonly StepString siaMedicalActSanksID = new StepString(aMedicalActSanksID);
        public static readonly StepString sipMedicalAct = new StepString(pMedicalAct);
        public static readonly StepString sipSchetSluchSanks = new StepString(pSchetSluchSanks);

        /// <summary>
        /// Промежуточная таблица о проведенных актах СМО-ФОМС и ОМС-ЛПУ для случаев
        /// </summary>
        public MEDICAL_ACT_SANKS()
            : base("IES.MEDICAL_ACT_SANKS")
        {
        }
        
        protected MEDICAL_ACT_SANKS(string DataName)
            : base(DataName)
        {
        }
        
        protected MEDICAL_ACT_SANKS(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
        
        protected MEDICAL_ACT_SANKS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Stored link rows are materialised as MEDICAL_ACT_SANKS through this override.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_ACT_SANKS(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_ACT_SANKS(DataName);
        }

        /// <summary>
        /// Код записи Промежуточная таблица о проведенных актах СМО-ФОМС и ОМС-ЛПУ для случаев
        /// </summary>
        public GEst.Common.Fields.GuidField MedicalActSanksID
        {
            get
            {
                return (GEst.Common.Fields.GuidField)Fields[aMedicalActSanksID];
            }
        }
        /// <summary>
        /// Медицинский акт
        /// </summary>
        public MEDICAL_ACT MedicalAct
        {
            get
            {
                // One row pairs a single medical act with a single sanction. Nothing here stops
                // the same pair from being stored twice.
                return (MEDICAL_ACT)Fields[pMedicalAct].Value;
            }
            set
            {
                Fields[pMedicalAct].Value = value;
            }
        }
        /// <summary>
        /// Санкции по случаю
        /// </summary>
        public SCHET_SLUCH_SANK SchetSluchSanks
        {
            get
            {
                // The property name is plural but it holds one SCHET_SLUCH_SANK.
                return (SCHET_SLUCH_SANK)Fields[pSchetSluchSanks].Value;
            }
            set
            {
                Fields[pSchetSluchSanks].Value = value;
            }
        }
        
        /// <summary>Создает экземпляр объекта домена <b>Промежуточная таблица о проведенных актах СМО-ФОМС и ОМС-ЛПУ для случаев</b>.</summary>
        /// <param name="isNew">
        /// Признак нового объекта. Если true, создает новый объект со всеми полями. Если false - создает объект
        /// без полей (при этом primaryKey также указывать не требуется).
        /// </param>
        /// <param name="apartment">Контейнер объектов.</param>
        [System.Diagnostics.DebuggerStepThrough()]
        public new static MEDICAL_ACT_SANKS GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_ACT_SANKS) GetInstance(_Entity, isNew);
            else
                return (MEDICAL_ACT_SANKS) apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Извлекает контролируемый объект домена <b>Промежуточная таблица о проведенных актах СМО-ФОМС и ОМС-ЛПУ для случаев</b>
        /// по заданному первичному ключу.
        /// Если объект ранее уже был извлечен и не был освобожден,
        /// возвращает этот же объект.
        /// Если первичный ключ равен NULL, поведение идентично конструктору класса.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа.</param>
        /// <param name="apartment">Контейнер объектов.</param>
        [System.Diagnostics.DebuggerStepThrough()]
        public new static MEDICAL_ACT_SANKS GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_ACT_SANKS) GetInstance(_Entity, primaryKey);
            else
                return (MEDICAL_ACT_SANKS) apartment.GetInstance(_Entity, primaryKey);
        }
    }
    
    /// <summary>
    /// Счет-реестр для ОМС.
    /// </summary>
    [Serializable]
    public class OMS_SCHET : SCHET
    {
        /// <summary>
        /// The a-prefixed sums are decimal fields. The p-prefixed and l-prefixed names that follow
        /// are links read through Fields[...].Value.
        /// </summary>
        public const string aSANK_MEK_REC = "SANK_MEK_REC";
        public const string aSANK_MEE_REC = "SANK_MEE_REC";
        /// <summary>
        /// Сумма санкций на уровне страховой медицинской организации по результатам ЭКМП
        /// </summary>
        public const string aSANK_EKMP_REC = "SANK_EKMP_REC";
        public const string aSUMP_REC = "SUMP_REC";
        /// <summary>
        /// Количество законченных случаев по всему счету
        /// </summary>
        public const string aSD_Z = "SD_Z";
        /// <summary>
        /// FILENAME_1 is a separate field from the inherited FILENAME, and InternalValidate does
        /// not check it.
        /// </summary>
        public const string aFILENAME_1 = "FILENAME_1";

        /// <summary>
        /// The ch prefix marks a choice attribute. Its permitted values are listed in
        /// _ALRITOCheckStatusOMS.
        /// </summary>
        public const string chALRITOCheckStatusOMS = "ALRITOCheckStatusOMS";


        /// <summary>
        /// МО
        /// </summary>
        public const string pCODE_MO = "CODE_MO";
        /// <summary>
        /// Плательщик (СМО)
        /// </summary>
        public const string pPLAT = "PLAT";
        /// <summary>
        /// Диспансеризация
        /// </summary>
        public const string pDISP = "DISP";
        /// <summary>
        /// Дополнительный счет на оплату доп.тарифа по посещению за снижения объема выставляемых на оплату посещения стоматологов
        /// </summary>
        public const string pSoulTariff = "SoulTariff";
        /// <summary>
        /// Ссылка на заявку по которой пришел счет-реестр
        /// </summary>
        public const string pMedicalRequestRemek = "MedicalRequestRemek";
        /// <summary>
        /// Акт проведения экспертизы СМО
        /// </summary>
        public const string lSmoExpertiseAct = "SmoExpertiseAct";

        public new const string ObjectDescription = "Счет-реестр ОМС";

        /// <summary>
        /// This must match the string passed to the base by the public constructor.
        /// </summary>
        public const string _Entity = "IES.OMS_SCHET";
        public new const string ClsName = _Entity;

        public static readonly StepString siaSANK_MEK_REC = new StepString(aSANK_MEK_REC);
        public static readonly StepString siaSANK_MEE_REC = new StepString(aSANK_MEE_REC);
        public static readonly StepString siaSANK_EKMP_REC = new StepString(aSANK_EKMP_REC);
        public static readonly StepString siaSUMP_REC = new StepString(aSUMP_REC);
        public static readonly StepString siaSD_Z = new StepString(aSD_Z);
        public static readonly StepString siaFILENAME_1 = new StepString(aFILENAME_1);

        public static readonly StepString sichALRITOCheckStatusOMS = new StepString(chALRITOCheckStatusOMS);

        public static readonly StepString sipCODE_MO = new StepString(pCODE_MO);
        public static readonly StepString sipPLAT = new StepString(pPLAT);
        public static readonly StepString sipDISP = new StepString(pDISP);
        public static readonly StepString sipSoulTariff = new StepString(pSoulTariff);
        public static readonly StepString sipMedicalRequestRemek = new StepString(pMedicalRequestRemek);
        /// <summary>
        /// The l prefix is kept for this link. Its property reads Fields[lSmoExpertiseAct].Value
        /// just as the p links do.
        /// </summary>
        public static readonly StepString silSmoExpertiseAct = new StepString(lSmoExpertiseAct);

        /// <summary>
        /// These are the integer codes stored in ALRITOCheckStatusOMS. Their meanings are not given
        /// here, so compare against these constants rather than literal numbers.
        /// </summary>
        public static class _ALRITOCheckStatusOMS
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
        }


        /// <summary>
        /// Счет-реестр для ОМС.
        /// </summary>
        public OMS_SCHET()
            : base("IES.OMS_SCHET")
        {
        }
        
        protected OMS_SCHET(string DataName)
            : base(DataName)
        {
        }
        
        protected OMS_SCHET(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
        
        protected OMS_SCHET(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Loaded registers come back as OMS_SCHET and not as SCHET, so the overrides defined here
        /// apply to them.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new OMS_SCHET(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new OMS_SCHET(DataName);
        }

        /// <summary>
        /// Sums are decimal fields, so money amounts keep their exact fractional part.
        /// </summary>
        public GEst.Common.Fields.DecimalField SANK_MEK_REC
        {
            get
            {
                return (GEst.Common.Fields.DecimalField)Fields[aSANK_MEK_REC];
            }
        }
        public GEst.Common.Fields.DecimalField SANK_MEE_REC
        {
            get
            {
                return (GEst.Common.Fields.DecimalField)Fields[aSANK_MEE_REC];
            }
        }
        /// <summary>
        /// Сумма санкций на уровне страховой медицинской организации по результатам ЭКМП
        /// </summary>
        public GEst.Common.Fields.DecimalField SANK_EKMP_REC
        {
            get
            {
                return (GEst.Common.Fields.DecimalField)Fields[aSANK_EKMP_REC];
            }
        }
        public GEst.Common.Fields.DecimalField SUMP_REC
        {
            get
            {
                return (GEst.Common.Fields.DecimalField)Fields[aSUMP_REC];
            }
        }
        /// <summary>
        /// Количество законченных случаев по всему счету
        /// </summary>
        public GEst.Common.Fields.IntField SD_Z
        {
            // The count is an int field and covers the whole register.
            get
            {
                return (GEst.Common.Fields.IntField)Fields[aSD_Z];
            }
        }
        public GEst.Common.Fields.StringField FILENAME_1
        {
            get
            {
                return (GEst.Common.Fields.StringField)Fields[aFILENAME_1];
            }
        }
        /// <summary>
        /// Статус проверки ФФОМС
        /// </summary>
        public GEst.Common.Fields.ChoiceField ALRITOCheckStatusOMS
        {
            get
            {
                // Reading this returns the choice field itself. Compare its value with the
                // _ALRITOCheckStatusOMS codes.
                return (GEst.Common.Fields.ChoiceField)Fields[chALRITOCheckStatusOMS];
            }
        }
        /// <summary>
        /// МО
        /// </summary>
        public F003_MO CODE_MO
        {
            get
            {
                return (F003_MO)Fields[pCODE_MO].Value;
            }
            set
            {
                Fields[pCODE_MO].Value = value;
            }
        }
        /// <summary>
        /// Плательщик (СМО)
        /// </summary>
        public F002_SMO PLAT
        {
            get
            {
                // An unset payer reads as null. Code that dereferences PLAT has to allow for that.
                return (F002_SMO)Fields[pPLAT].Value;
            }
            set
            {
                Fields[pPLAT].Value = value;
            }
        }
        /// <summary>
        /// Диспансеризация
        /// </summary>
        public V016_DISPT DISP
        {
            get
            {
                return (V016_DISPT)Fields[pDISP].Value;
            }
            set
            {
                Fields[pDISP].Value = value;
            }
        }
        /// <summary>
        /// Ссылка на заявку по которой пришел счет-реестр
        /// </summary>
        public MEDICAL_REQUEST MedicalRequestRemek
        {
            get
            {
                return (MEDICAL_REQUEST)Fields[pMedicalRequestRemek].Value;
            }
            set
            {
                Fields[pMedicalRequestRemek].Value = value;
            }
        }
        /// <summary>
        /// Акт проведения экспертизы СМО
        /// </summary>
        public SMO_EXPERTISE_ACT SmoExpertiseAct
        {
            get
            {
                // A null value gives null here too, so a register without an expertise act returns
                // null.
                return (SMO_EXPERTISE_ACT)Fields[lSmoExpertiseAct].Value;
            }
            set
            {
                Fields[lSmoExpertiseAct].Value = value;
            }
        }
        
        /// <summary>Создает экземпляр объекта домена <b>Счет-реестр для ОМС</b>.</summary>
        /// <param name="isNew">
        /// Признак нового объекта. Если true, создает новый объект со всеми полями. Если false - создает объект
        /// без полей (при этом primaryKey также указывать не требуется).
        /// </param>
        /// <param name="apartment">Контейнер объектов.</param>
        [System.Diagnostics.DebuggerStepThrough()]
        public new static OMS_SCHET GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Same container rule as the other entities: a null apartment uses the default
            // container.
            if (apartment == null)
                return (OMS_SCHET) GetInstance(_Entity, isNew);
            else
                return (OMS_SCHET) apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Извлекает контролируемый объект домена <b>Счет-реестр для ОМС</b>
        /// по заданному первичному ключу.
        /// Если объект ранее уже был извлечен и не был освобожден,
        /// возвращает этот же объект.
        /// Если первичный ключ равен NULL, поведение идентично конструктору класса.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа.</param>
        /// <param name="apartment">Контейнер объектов.</param>
        [System.Diagnostics.DebuggerStepThrough()]
        public new static OMS_SCHET GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Repeated calls with a key that has not been released return the same OMS_SCHET
            // object.
            if (apartment == null)
                return (OMS_SCHET) GetInstance(_Entity, primaryKey);
            else
                return (OMS_SCHET) apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// Базовый метод для задания списка атрибутов, нужных для выполнения определённого контекста требований.
        /// См. описание родительского метода <see cref="GEst.Common.HierarchicBaseObject.GetRequiredAttributes(RequiredAttributeContext)"/>.
        /// </summary>
        /// <param name="context">Контекст с действиями, для которых генерируется список требований.</param>
        /// <returns>Список необходимых данных.</returns>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            // The base list comes first, and this method only appends to it, so requirements
            // declared higher in the hierarchy are never dropped.
            PathsCollection instance = base.GetRequiredAttributes(context);
            // These extra paths are added only for command validation. Other contexts get just the
            // base list, so code that reads these attributes outside validation cannot count on
            // them being loaded.
            if (context is CommandValidationContext)
            {
                // FILENAME must be in the list because InternalValidate reads it. Without it, the
                // emptiness check could run on a value that was never loaded.
                instance.Add(SCHET.siaFILENAME);
                instance.Add(SCHET.silReestrCloseInfo);
                // StepAs(_Entity) casts the path to this entity type before stepping to PLAT, so
                // the payer link is requested as an OMS_SCHET attribute and not as a base SCHET
                // one.
                instance.Add(new Path(new StepAs(_Entity), sipPLAT));
                // These two paths are cast to IES.MTR_SCHET_LPU, a different entity. Its check
                // status and IsHold flag are loaded when the validated object is of that type, and
                // this method is where that type's requirements are registered too.
                instance.Add(new Path(new StepAs("IES.MTR_SCHET_LPU"), MTR_SCHET_LPU.sichALRITOCheckStatus));
                instance.Add(new Path(new StepAs("IES.MTR_SCHET_LPU"), MTR_SCHET_LPU.siaIsHold));
            }
            return instance;
        }
        /// <summary>
        /// Проверка значений атрибутов на выполнение ограничений или правил бизнес-логики, наложенных на объект домена <b>Счет-реестр для ОМС</b>.
        /// Параметры определяют контекст, в котором выполняется проверка.
        /// См. описание <see cref="GEst.Common.BaseObject.InternalValidate(ValidationContext)"/>.
        /// </summary>
        /// <param name="context">Контекст, в котором выполняется проверка.</param>
        /// <returns>Результаты проверки.</returns>
        /// <remarks>Расширена проверка на заполнение поля имена файлов счета-реестра</remarks>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            // Base validation runs first, so the inherited SCHET rules always apply. The file-name
            // rule only adds to their result and never replaces it.
            ValidateErrorsCollection validateErrors = base.InternalValidate(context);
            // The check reads FILENAME, the file-name field inherited from SCHET, not FILENAME_1
            // declared here. An empty FILENAME gives a register the error "Обязательное поле"
            // whatever else it holds.
            if (FILENAME.IsEmpty)
            {
                // The error is keyed by this object and SCHET.siaFILENAME, so it is attached to
                // the inherited field. Writing to the indexer adds to the collection the base
                // class returned, so the base errors are kept and this one is added to them.
                validateErrors[this, SCHET.siaFILENAME] = string.Format("Обязательное поле");
            }
            return validateErrors;
        }
    }
}
