using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Description;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Счет МТР от МО
    /// </summary>
    [Serializable]
    public partial class MTR_SCHET_LPU : OMS_SCHET
    {
        #region Member

        #region Attribute
        /// <summary>
        /// Используется для пометки
        /// </summary>
        public const string aIsHold = "IsHold";
        /// <summary>
        /// Дата регистрация
        /// </summary>
        public const string aRegistrationDate = "RegistrationDate";
        #endregion

        #region Choice

        /// <summary>
        /// Ответ ФФОМС по конкретному счету
        /// </summary>
        public static class _ALRITOCheckStatus
        {
            /// <summary>
            /// Значение: Счет ошибочный (0)
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// Значение: Счет успешно сформирован и отправлен (1)
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// Значение: Счет успешно распределен в ФОМС (2)
            /// </summary>
            public const int _2 = 2;
            /// <summary>
            /// Значение: Счет не распределен по территории и/или на согласовании у страховой медицинской организации (3)
            /// </summary>
            public const int _3 = 3;
            /// <summary>
            /// Значение: Успешно получен протокол ФФОМС, счет подлежит обработке (4)
            /// </summary>
            public const int _4 = 4;
            /// <summary>
            /// Значение: Счет на обработке в ФФОМС (5)
            /// </summary>
            public const int _5 = 5;
            /// <summary>
            /// Значение: Получен протокол с ошибками (6)
            /// </summary>
            public const int _6 = 6;
            /// <summary>
            /// Значение: Таймаут задачи (7)
            /// </summary>
            public const int _7 = 7;
            /// <summary>
            /// Значение: Ответ или подписанный протокол не получен из ТфОС (8)
            /// </summary>
            public const int _8 = 8;
        }
        /// <summary>
        /// Названия значений ALRITOCheckStatus, по которым к ним обращается сервер
        /// </summary>
        public static class ALRITOCheckStatusEnum
        {
            /// <summary>
            /// Счет распределен в ФОМС (2)
            /// </summary>
            public const int TFOMS = _ALRITOCheckStatus._2;
        }
        /// <summary>
		/// Ответ ФФОМС по конкретному счету
		/// </summary>
        public const string chALRITOCheckStatus = "ALRITOCheckStatus";
        #endregion

        #region Pointer

        /// <summary>
        /// Исходящий счет по МТР
        /// </summary>
        public const string pMtrSchetOut = "MtrSchetOut";
        /// <summary>
        /// Файл для выгрузки в ГИС ОМС
        /// </summary>
        public const string pUnloadedFileToGIS = "UnloadedFileToGIS";
        #endregion

        #region ChildList
        /// <summary>
        /// Счет на удержание по случаю от МО
        /// </summary>
        public const string cHoldSchetSluchs = "HoldSchetSluchs";
        /// <summary>
        /// Исходящие счета по МТР
        /// </summary>
        public const string cMtrSchetOutLinks = "MtrSchetOutLinks";

        #endregion

        #region Entity info

        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Счет МТР от МО";
        /// <summary>
        /// Имя сущности
        /// </summary>
        new public const string _Entity = "IXRARIX.MTR_SCHET_LPU";

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        public MTR_SCHET_LPU() : base("IXRARIX.MTR_SCHET_LPU") { }

        /// <summary>
        /// Конструктор для наследников
        /// </summary>
        /// <param name="DataName">Имя сущности</param>
        protected MTR_SCHET_LPU(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор для myISAM объектов
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного или уникального ключа</param>
        protected MTR_SCHET_LPU(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        /// <param name="info">Объект для хранения сериализованных данных</param>
        /// <param name="context">Источник и назначение данных</param>
        protected MTR_SCHET_LPU(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

        #region protected GetObject
        /// <summary>
        /// Must create MTR_SCHET_LPU so that the casts in GetInstance and GetInstances succeed.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new MTR_SCHET_LPU(od, apartment, pkValue); }
        /// <summary>
        /// Uses DataName so that subclasses keep their own entity name.
        /// </summary>
        protected override BaseObject KernelGetObject() { return new MTR_SCHET_LPU(DataName); }
        #endregion

        #region Properties
        /// <summary>
        /// Используется для пометки
        /// </summary>
        public BoolField IsHold { get { return (BoolField)Fields[aIsHold]; } }
        /// <summary>
        /// Дата регистрация
        /// </summary>
        public DateTimeField RegistrationDate { get { return (DateTimeField)Fields[aRegistrationDate]; } }
        /// <summary>
        /// Ответ ФФОМС по конкретному счету
        /// </summary>
        public ChoiceField ALRITOCheckStatus { get { return (ChoiceField)Fields[chALRITOCheckStatus]; } }
        /// <summary>
        /// Исходящий счет по МТР
        /// </summary>
        public MTR_SCHET_OUT MtrSchetOut
        {
            get { return (MTR_SCHET_OUT)Fields[pMtrSchetOut].Value; }
            set { Fields[pMtrSchetOut].Value = value; }
        }
        /// <summary>
        /// Файл для выгрузки в ГИС ОМС
        /// </summary>
        public FILE UnloadedFileToGIS
        {
            get { return (FILE)Fields[pUnloadedFileToGIS].Value; }
            set { Fields[pUnloadedFileToGIS].Value = value; }
        }

        /// <summary>
        /// Счет на удержание по случаю от МО
        /// </summary>
        public ChildList HoldSchetSluchs { get { return (ChildList)Fields[cHoldSchetSluchs]; } }
        /// <summary>
        /// Исходящие счета по МТР
        /// </summary>
        public ChildList MtrSchetOutLinks { get { return (ChildList)Fields[cMtrSchetOutLinks]; } }
        #endregion

        #region GetInstance
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_LPU
        /// </summary>
        /// <param name="isNew">Флаг нового экземпляра объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_LPU</returns>
        static new public MTR_SCHET_LPU GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With no apartment the global factory is used; otherwise the given apartment is used.
            if (apartment == null)
                return (MTR_SCHET_LPU)BaseObject.GetInstance(_Entity, isNew);
            else
                return (MTR_SCHET_LPU)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_LPU
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_LPU</returns>
        static new public MTR_SCHET_LPU GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads by primary key, with the same apartment rule.
            if (apartment == null)
                return (MTR_SCHET_LPU)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (MTR_SCHET_LPU)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Lazy sequence: nothing is loaded until it is enumerated. A null apartment falls back to
        /// Apartment.Root. Each id's own entity is used, so an id of another entity makes the cast
        /// throw.
        /// </summary>
        static public new IEnumerable<MTR_SCHET_LPU> GetInstances(IEnumerable<KernelId> kernelIds, Apartment apartment = null)
        {
            foreach (KernelId kernelId in kernelIds)
            {
                // Ids are read one at a time, so an invalid id fails only when enumeration reaches
                // it.
                yield return (MTR_SCHET_LPU)(apartment ?? Apartment.Root).GetInstance(kernelId.Entity, kernelId.PrimaryKeyValue);
            }
        }
        #endregion
        #region QueryInstances
        /// <summary>
        /// Выбрать объекты сущности <see cref="MTR_SCHET_LPU"/>
        /// </summary>
        /// <param name="condition">Условие запроса</param>
        /// <returns>Выборка объектов</returns>
        static new public IEnumerable<MTR_SCHET_LPU> QueryInstances(ILexem condition)
        {
            // The query runs in temp-table mode at snapshot isolation, so rows come from a
            // consistent snapshot while other writers go on. Results are yielded lazily.
            Query query = new Query(_Entity);
            query.Condition = condition;
            query.TempTableMode = true;
            query.IsolationLevel = IsolationLevel.Snapshot;
            QueryResult qr = query.Run();
            // The foreach casts every row to MTR_SCHET_LPU, which holds because the query runs
            // over _Entity.
            foreach (MTR_SCHET_LPU mtr in qr)
                yield return mtr;
        }
        #endregion

        #region GetRequiredAttributes
        /// <summary>
        /// Получить выражения для вычисляемых реквизитов
        /// </summary>
        /// <param name="context">Контекст выборки обязательных атрибутов</param>
        /// <returns>Набор обязательных атрибутов</returns>	
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            // Starts from the base set, so every attribute the base class requires stays loaded.
            PathsCollection requiredAttributes = base.GetRequiredAttributes(context);

            // GetStyle reads ALRITOCheckStatus and IsHold. Loading them up front keeps the list
            // colouring from needing extra reads.
            requiredAttributes.Add(new Path(new StepAs(_Entity), sichALRITOCheckStatus));

            requiredAttributes.Add(new Path(new StepAs(_Entity), siaIsHold));
            requiredAttributes.Add(new Path(new StepAs(_Entity), SCHET.siaPaymentDate));


            // CommandValidationContext also needs Status. The distribution context needs the bill
            // header and the clinic's IDUMP and IsSelfMtr, reached through CODE_MO.
            if (context is CommandValidationContext)
            {
                requiredAttributes.Add(SCHET.sichStatus);
            }
            else if (context is Entities.RequiredAttributeContexts.SchetDistributionContext)
            {
                requiredAttributes.AddRange(

                new Path(SCHET.siaVERSION),
                new Path(SCHET.siaNSCHET),
                new Path(SCHET.siaDSCHET),
                new Path(SCHET.siaYEAR),
                new Path(SCHET.sichMONTH),
                new Path(new ILexem[] { OMS_SCHET.sipCODE_MO, F003_MO.sipV006MedicalTerms, V006_MEDICAL_TERMS.siaIDUMP }),
                new Path(new ILexem[] { OMS_SCHET.sipCODE_MO, F003_MO.siaIsSelfMtr }));
            }
            // Any other context gets only the base set plus the three attributes added above.
            return requiredAttributes;
        }
        #endregion
        #region Steps

        /// <summary>
		/// Используется для пометки
		/// </summary>
        public static readonly StepString siaIsHold = new StepString(aIsHold);
        /// <summary>
        /// Дата регистрация
        /// </summary>
        public static readonly StepString siaRegistrationDate = new StepString(aRegistrationDate);
        /// <summary>
		/// Ответ ФФОМС по конкретному счету
		/// </summary>
        public static readonly StepString sichALRITOCheckStatus = new StepString(chALRITOCheckStatus);
        /// <summary>
		/// Исходящий счет по МТР
		/// </summary>
        public static readonly StepString sipMtrSchetOut = new StepString(pMtrSchetOut);
        /// <summary>
        /// Файл для выгрузки в ГИС ОМС
        /// </summary>
        public static readonly StepString sipUnloadedFileToGIS = new StepString(pUnloadedFileToGIS);
        /// <summary>
		/// Счет на удержание по случаю от МО
		/// </summary>
        public static readonly StepString sicHoldSchetSluchs = new StepString(cHoldSchetSluchs);
        /// <summary>
		/// Исходящие счета по МТР
		/// </summary>
        public static readonly StepString sicMtrSchetOutLinks = new StepString(cMtrSchetOutLinks);
        #endregion
        #region Styles

        /// <summary>
        /// Вернуть тип стиля для формы
        /// </summary>
        /// <param name="styleType">Тип стиля</param> 
        /// <param name="context">Контекст </param>
        /// <returns>Тип стиля</returns>		
		public override string GetStyle(string styleType, string context)
        {
            //ИМЯ_ТИПА_СТИЛЯ - цвет элемента
            if (styleType == "COLOR_TYPE")
            {
                // Red when the bill is not held (IsHold null or false) and ALRITOCheckStatus is
                // either null or 5. For example, IsHold=false with status 5 gives RED, and
                // IsHold=true gives the base style.
                if ((IsHold.IsNull || IsHold.Value == false) &&
                    (ALRITOCheckStatus.IsNull || ALRITOCheckStatus.Value == _ALRITOCheckStatus._5))
                {
                    return "RED";
                }
            }

            // Reached for every other style type and every bill that is not red.
            return base.GetStyle(styleType, context);
        }
        #endregion
    }
}
