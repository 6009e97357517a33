using GEst;
using GEst.Common;
using GEst.Description;
using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Класс сущности "Жалобы и обращения"
    /// </summary>
    [Serializable]
    public class INSURED_RIGTH_PROTECT : IESDataObject
    {
        /// <summary>
        /// Наименование поля "InsuredRigthProtectID"
        /// </summary>
        public const string aInsuredRigthProtectID = "InsuredRigthProtectID";

        /// <summary>
        /// Наименование поля "Дата регистрации"
        /// </summary>
        public const string aCreationDate = "CreationDate";

        /// <summary>
        /// Наименование поля "Дата завершения работы по обращению"
        /// </summary>
        public const string aCloseDate = "CloseDate";

        /// <summary>
        /// Наименование поля "Промежуточная дата"
        /// </summary>
        public const string aIntermediateDate = "IntermediateDate";

        /// <summary>
        /// Наименование поля "Архивное обращение"
        /// </summary>
        public const string aIsArchive = "IsArchive";

        /// <summary>
        /// Наименование поля "Дата закрытия обращения"
        /// </summary>
        public const string aUserClosingDate = "UserClosingDate";

        /// <summary>
        /// Наименование поля "Наименование пациента"
        /// </summary>
        public const string aFreeFIO = "FreeFIO";

        /// <summary>
        /// Наименование поля "Адрес жителя"
        /// </summary>
        public const string aFreeAddress = "FreeAddress";

        /// <summary>
        /// Наименование поля "Внутренний номер обращения"
        /// </summary>
        public const string aNumIRP = "NumIRP";

        /// <summary>
        /// Наименование поля "Дата рождения"
        /// </summary>
        public const string aBirthday = "Birthday";

        /// <summary>
        /// Наименование поля "Серия полиса"
        /// </summary>
        public const string aSPOLIS = "SPOLIS";

        /// <summary>
        /// Наименование поля "Номер полиса"
        /// </summary>
        public const string aNPOLIS = "NPOLIS";

        /// <summary>
        /// Наименование поля "Промежуточная дата"
        /// </summary>
        public const string aIntermediateDate2 = "IntermediateDate2";

        /// <summary>
        /// Наименование поля "Oценка обращения"
        /// </summary>
        public const string aEvaluation = "Evaluation";

        /// <summary>
        /// Наименование поля-перечисления 'Тип'
        /// </summary>
        public const string chType = "Type";

        /// <summary>
        /// Наименование поля-перечисления 'Тип обращения по внешним прикреплениям'
        /// </summary>
        public const string chextType = "extType";

        /// <summary>
        /// Наименование поля-перечисления 'Состояние "В работе"'
        /// </summary>
        public const string chWorkStatus = "WorkStatus";

        /// <summary>
        /// Наименование поля-перечисления 'Направляющая линия'
        /// </summary>
        public const string chViewLine = "ViewLine";

        /// <summary>
        /// Наименование поля-перечисления 'Причина обращения/жалобы'
        /// </summary>
        public const string chReasonPatient = "ReasonPatient";

        /// <summary>
        /// Наименование ссылки на сущность 'Страхованная' "Жалобы и обращения"
        /// </summary>
        public const string pInsured = "Insured";

        /// <summary>
        /// Наименование ссылки на сущность 'Пользователи' "Жалобы и обращения"
        /// </summary>
        public const string pCreatorUser = "CreatorUser";

        /// <summary>
        /// Наименование ссылки на сущность 'Пользователи' "Жалобы и обращения"
        /// </summary>
        public const string pClosingUser = "ClosingUser";

        /// <summary>
        /// Наименование ссылки на классификатор "Классификатор субъектов РФ"
        /// </summary>
        public const string pF010Subject = "F010Subject";

        /// <summary>
        /// Наименование ссылки на сущность 'Способы обращения' "Жалобы и обращения"
        /// </summary>
        public const string pWay = "Way";

        /// <summary>
        /// Наименование ссылки на сущность 'Внешнее прикрепление' "Жалобы и обращения"
        /// </summary>
        public const string pOuterPolicy = "OuterPolicy";

        /// <summary>
        /// Наименование ссылки на сущность 'Классификатор 'Источник поступления обращения'' "Жалобы и обращения"
        /// </summary>
        public const string pIrpOriginOrganization = "IrpOriginOrganization";

        /// <summary>
        /// Наименование ссылки на сущность 'Файлы обращения' "Жалобы и обращения"
        /// </summary>
        public const string pInsuredRigthProtectFile = "InsuredRigthProtectFile";

        /// <summary>
        /// Наименование ссылки на сущность 'Пользователи' "Жалобы и обращения"
        /// </summary>
        public const string pLastEditedUser = "LastEditedUser";

        /// <summary>
        /// Наименование ссылки на сущность 'Классификатор 'Тип обращения'' "Жалобы и обращения"
        /// </summary>
        public const string pTreatmentType = "TreatmentType";

        /// <summary>
        /// Наименование ссылки на сущность 'Классификатор 'Статус обращения'' "Жалобы и обращения"
        /// </summary>
        public const string pIrpStatus = "IrpStatus";

        /// <summary>
        /// Наименование обратной ссылки на сущность "Контроль Регистрационно-контрольных карт (РКК)" из поля ControlRegistrationCards "Жалобы и обращения"
        /// </summary>
        public const string lControlRegistrationCard = "ControlRegistrationCard";

        /// <summary>
        /// Наименование коллекции "Приложения к обращению"
        /// </summary>
        public const string cIrpAttachmentDocs = "IrpAttachmentDocs";

        /// <summary>
        /// Наименование поля-перечисления 'Признак закрытия обращения'
        /// </summary>
        public const string chIsClosed = "IsClosed";

        /// <summary>
        /// Values of the 'Type' choice field. Initialize sets every new record to _0, so a record
        /// counts as a suggestion until Type is changed.
        /// </summary>
        public static class _Type
        {
            /// <summary>
            /// Предложение
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// Жалоба
            /// </summary>
            public const int _1 = 1;
        }

        /// <summary>
        /// Values of the 'extType' choice field. The numbers are not a sequence, so compare against
        /// these constants instead of checking ranges.
        /// </summary>
        public static class _extType
        {
            /// <summary>
            /// Занятость на приеме (Переход от других страховщиков)
            /// </summary>
            public const int _639 = 639;
            /// <summary>
            /// Нетранспортабельность пациента
            /// </summary>
            public const int _636 = 636;
            /// <summary>
            /// Повторное обращение
            /// </summary>
            public const int _640 = 640;
            /// <summary>
            /// Прикрепление к др. МО в ручную
            /// </summary>
            public const int _871 = 871;
            /// <summary>
            /// Прикрепление к другой МО ручное (ПЕРВ_ОБР)
            /// </summary>
            public const int _64235 = 64235;
        }


        /// <summary>
        /// Values of the 'WorkStatus' choice field. HANDLING treats a null WorkStatus like _0 when
        /// it counts days. Its validation accepts only _1 together with a CloseDate.
        /// </summary>
        public static class _WorkStatus
        {
            /// <summary>
            /// В работу
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// Работа завершена
            /// </summary>
            public const int _1 = 1;
        }

        /// <summary>
        /// Values of the 'ViewLine' choice field. The range is 1 to 7, and no member has the value
        /// 0.
        /// </summary>
        public static class _ViewLine
        {
            /// <summary>
            /// КТФОМС
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// КЭМД
            /// </summary>
            public const int _2 = 2;
            /// <summary>
            /// ЕСИА
            /// </summary>
            public const int _3 = 3;
            /// <summary>
            /// ОПФР
            /// </summary>
            public const int _4 = 4;
            /// <summary>
            /// Электронная почта
            /// </summary>
            public const int _5 = 5;
            /// <summary>
            /// Письмо
            /// </summary>
            public const int _6 = 6;
            /// <summary>
            /// Портал
            /// </summary>
            public const int _7 = 7;
        }

        /// <summary>
        /// Values of the 'ReasonPatient' choice field.
        /// </summary>
        public static class _ReasonPatient
        {
            /// <summary>
            /// По направлению
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// Самостоятельное обращение
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// Обращение в экстренной форме
            /// </summary>
            public const int _2 = 2;
        }

        /// <summary>
        /// Values computed for the IsClosed field in CalculateAttribute. The value comes only from
        /// UserClosingDate, never from WorkStatus or CloseDate.
        /// </summary>
        public static class _IsClosed
        {
            /// <summary>
            /// открыто
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// закрыто
            /// </summary>
            public const int _1 = 1;
        }

        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Жалобы и обращения";

        /// <summary>
        /// Имя перечисления
        /// </summary>
        public new const string _Entity = "IES.INSURED_RIGTH_PROTECT";

        /// <summary>
        /// Конструктор класса "Жалобы и обращения"
        /// </summary>
        public INSURED_RIGTH_PROTECT() : base(_Entity) { }

        /// <summary>
        /// Конструктор класса "Жалобы и обращения"
        /// </summary>
        /// <param name="DataName">Имя перечисления</param>
        protected INSURED_RIGTH_PROTECT(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор класса "Жалобы и обращения"
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира в кэше, в которой находится новый объект</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected INSURED_RIGTH_PROTECT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор класса "Жалобы и обращения", предназначенный для сериализации/десериализации объекта
        /// </summary>
        protected INSURED_RIGTH_PROTECT(System.Runtime.Serialization.SerializationInfo info,
                                System.Runtime.Serialization.StreamingContext context) :
                                    base(info, context) { }

        /// <summary>
        /// Создание нового объекта
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира в кэше, в которой находится новый объект</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        /// <returns>Экземпляр сущности "Жалобы и обращения"</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Each subclass overrides this factory so that the cache builds instances of its own
            // type. A subclass that did not override it would get base-class objects, and its
            // typed GetInstance casts would fail.
            return new INSURED_RIGTH_PROTECT(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание нового объекта
        /// <returns>Экземпляр сущности "Жалобы и обращения"</returns>
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new INSURED_RIGTH_PROTECT(DataName);
        }

        /// <summary>
        /// Возвращает поле "InsuredRigthProtectID"
        /// </summary>
        public GEst.Common.Fields.GuidField InsuredRigthProtectID
        {
            get { return ((GEst.Common.Fields.GuidField)Fields[aInsuredRigthProtectID]); }
        }
        /// <summary>
        /// Возвращает поле "Дата регистрации"
        /// </summary>
        public GEst.Common.Fields.DateTimeField CreationDate
        {
            get { return ((GEst.Common.Fields.DateTimeField)Fields[aCreationDate]); }
        }
        /// <summary>
        /// Возвращает поле "Дата завершения работы по обращению"
        /// </summary>
        public GEst.Common.Fields.DateTimeField CloseDate
        {
            get { return ((GEst.Common.Fields.DateTimeField)Fields[aCloseDate]); }
        }
        /// <summary>
        /// Возвращает поле "Промежуточная дата"
        /// </summary>
        public GEst.Common.Fields.DateTimeField IntermediateDate
        {
            get { return ((GEst.Common.Fields.DateTimeField)Fields[aIntermediateDate]); }
        }
        /// <summary>
        /// Возвращает поле "Архивное обращение"
        /// </summary>
        public GEst.Common.Fields.BoolField IsArchive
        {
            get { return ((GEst.Common.Fields.BoolField)Fields[aIsArchive]); }
        }
        /// <summary>
        /// Возвращает поле "Дата закрытия обращения"
        /// </summary>
        public GEst.Common.Fields.DateTimeField UserClosingDate
        {
            // A value in this field marks the case as closed for IsClosed and for the grey style.
            get { return ((GEst.Common.Fields.DateTimeField)Fields[aUserClosingDate]); }
        }
        /// <summary>
        /// Возвращает поле "Наименование пациента"
        /// </summary>
        public GEst.Common.Fields.StringField FreeFIO
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aFreeFIO]); }
        }
        /// <summary>
        /// Возвращает поле "Адрес жителя"
        /// </summary>
        public GEst.Common.Fields.StringField FreeAddress
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aFreeAddress]); }
        }
        /// <summary>
        /// Возвращает поле "Внутренний номер обращения"
        /// </summary>
        public GEst.Common.Fields.StringField NumIRP
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aNumIRP]); }
        }
        /// <summary>
        /// Возвращает поле "Дата рождения"
        /// </summary>
        public GEst.Common.Fields.DateTimeField Birthday
        {
            get { return ((GEst.Common.Fields.DateTimeField)Fields[aBirthday]); }
        }
        /// <summary>
        /// Возвращает поле "Серия полиса"
        /// </summary>
        public GEst.Common.Fields.StringField SPOLIS
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aSPOLIS]); }
        }
        /// <summary>
        /// Возвращает поле "Номер полиса"
        /// </summary>
        public GEst.Common.Fields.StringField NPOLIS
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aNPOLIS]); }
        }
        /// <summary>
        /// Возвращает поле "Промежуточная дата"
        /// </summary>
        public GEst.Common.Fields.DateTimeField IntermediateDate2
        {
            get { return ((GEst.Common.Fields.DateTimeField)Fields[aIntermediateDate2]); }
        }
        /// <summary>
        /// Возвращает поле "Oценка обращения"
        /// </summary>
        public GEst.Common.Fields.IntField Evaluation
        {
            get { return ((GEst.Common.Fields.IntField)Fields[aEvaluation]); }
        }
        /// <summary>
        /// Возвращает поле-перечисление 'Тип'
        /// </summary>
        public GEst.Common.Fields.ChoiceField Type
        {
            // The ChoiceField holds the integer codes listed in _Type.
            get { return ((GEst.Common.Fields.ChoiceField)Fields[chType]); }
        }
        /// <summary>
        /// Возвращает поле-перечисление 'Состояние "В работе"'
        /// </summary>
        public GEst.Common.Fields.ChoiceField WorkStatus
        {
            // The ChoiceField holds the integer codes listed in _WorkStatus. HANDLING's day count
            // and validation both depend on it.
            get { return ((GEst.Common.Fields.ChoiceField)Fields[chWorkStatus]); }
        }
        /// <summary>
        /// Возвращает поле-перечисление 'Направляющая линия'
        /// </summary>
        public GEst.Common.Fields.ChoiceField ViewLine
        {
            get { return ((GEst.Common.Fields.ChoiceField)Fields[chViewLine]); }
        }
        /// <summary>
        /// Возвращает поле-перечисление 'Причина обращения/жалобы'
        /// </summary>
        public GEst.Common.Fields.ChoiceField ReasonPatient
        {
            get { return ((GEst.Common.Fields.ChoiceField)Fields[chReasonPatient]); }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Страхованная' "Жалобы и обращения"
        /// </summary>
        public INSURED Insured
        {
            // Reference properties cast the stored value directly. The field must hold an object
            // of the declared type or be null.
            get { return (INSURED)Fields[pInsured].Value; }
            set { Fields[pInsured].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Пользователи' "Жалобы и обращения"
        /// </summary>
        public USERS CreatorUser
        {
            get { return (USERS)Fields[pCreatorUser].Value; }
            set { Fields[pCreatorUser].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Пользователи' "Жалобы и обращения"
        /// </summary>
        public USERS ClosingUser
        {
            get { return (USERS)Fields[pClosingUser].Value; }
            set { Fields[pClosingUser].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на классификатор 'Классификатор субъектов РФ' "Жалобы и обращения"
        /// </summary>
        public F010_SUBJECT F010Subject
        {
            get { return (F010_SUBJECT)Fields[pF010Subject].Value; }
            set { Fields[pF010Subject].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Способы обращения' "Жалобы и обращения"
        /// </summary>
        public IRP_WAY Way
        {
            get { return (IRP_WAY)Fields[pWay].Value; }
            set { Fields[pWay].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Внешнее прикрепление' "Жалобы и обращения"
        /// </summary>
        public OUTER_POLICY OuterPolicy
        {
            get { return (OUTER_POLICY)Fields[pOuterPolicy].Value; }
            set { Fields[pOuterPolicy].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Классификатор 'Источник поступления обращения'' "Жалобы и обращения"
        /// </summary>
        public IRP_ORIGIN_ORGANIZATION IrpOriginOrganization
        {
            get { return (IRP_ORIGIN_ORGANIZATION)Fields[pIrpOriginOrganization].Value; }
            set { Fields[pIrpOriginOrganization].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Файлы обращения' "Жалобы и обращения"
        /// </summary>
        public INSURED_RIGTH_PROTECT_FILE InsuredRigthProtectFile
        {
            get { return (INSURED_RIGTH_PROTECT_FILE)Fields[pInsuredRigthProtectFile].Value; }
            set { Fields[pInsuredRigthProtectFile].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Пользователи' "Жалобы и обращения"
        /// </summary>
        public USERS LastEditedUser
        {
            get { return (USERS)Fields[pLastEditedUser].Value; }
            set { Fields[pLastEditedUser].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Классификатор 'Тип обращения'' "Жалобы и обращения"
        /// </summary>
        public TREATMENT_TYPE TreatmentType
        {
            get { return (TREATMENT_TYPE)Fields[pTreatmentType].Value; }
            set { Fields[pTreatmentType].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на сущность 'Классификатор 'Статус обращения'' "Жалобы и обращения"
        /// </summary>
        public IRP_STATUS IrpStatus
        {
            get { return (IRP_STATUS)Fields[pIrpStatus].Value; }
            set { Fields[pIrpStatus].Value = value; }
        }
        /// <summary>
        /// Возвращает обратную ссылку на сущность 'Контроль Регистрационно-контрольных карт (РКК)' "Жалобы и обращения"
        /// </summary>
        public CONTROL_REGISTRATION_CARD ControlRegistrationCard
        {
            get { return (CONTROL_REGISTRATION_CARD)Fields[lControlRegistrationCard].Value; }
            set { Fields[lControlRegistrationCard].Value = value; }
        }
        /// <summary>
        /// Возвращает коллекцию "Приложения к обращению"
        /// </summary>
        public GEst.Common.Collections.ChildList IrpAttachmentDocs
        {
            // The collection field itself is returned, not its Value. Changes go straight into the
            // object's child list.
            get { return (GEst.Common.Collections.ChildList)Fields[cIrpAttachmentDocs]; }
        }
        /// <summary>
        /// Получить новый или существующий объект "Жалобы и обращения"
        /// </summary>
        /// <param name="isNew">true - создать новый объект, false - вернуть существующий объект</param>
        /// <returns></returns>
        public new static INSURED_RIGTH_PROTECT GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // A null apartment means the static GetInstance is used. Otherwise the object is
            // created in the given apartment.
            if (apartment == null)
                return (INSURED_RIGTH_PROTECT)GetInstance(_Entity, isNew);
            return (INSURED_RIGTH_PROTECT)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Получить существующий объект "Жалобы и обращения" по уникальному идентификатору
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа</param>
        /// <returns></returns>
        public new static INSURED_RIGTH_PROTECT GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Looks up an existing object by key. A null apartment uses the static lookup,
            // otherwise the given apartment.
            if (apartment == null)
                return (INSURED_RIGTH_PROTECT)GetInstance(_Entity, primaryKey);
            return (INSURED_RIGTH_PROTECT)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Инициализирует данные объекта после его создания
        /// </summary>
        protected override void Initialize()
        {
            // The base runs first, so the defaults below are written last and override it.
            base.Initialize();

            // Only the date is kept, so the day differences in HANDLING come out as whole days. A
            // record created at any time on day 1 and viewed on day 11 gives 10.
            this.CreationDate.Value = LocalConfiguration.GetDateTime().Date;
            this.Type.Value = _Type._0;
            // New records start as not finished. With no CloseDate, this state passes HANDLING's
            // validation.
            this.WorkStatus.Value = _WorkStatus._0;
            this.IsArchive.Value = false;
        }

        /// <summary>
        /// Получить переопределённый набор атрибутов объекта
        /// </summary>
        /// <returns>Набор атрибутов объекта</returns>
        public override GEst.Expression.PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            var steps = base.GetRequiredAttributes(context);

            // These two fields are always requested with the object. UserClosingDate drives both
            // IsClosed and the COLOR_TYPE style, which read it even when a query did not ask for
            // it.
            steps.Add(siaIsArchive);
            steps.Add(siaUserClosingDate);

            return steps;
        }

        /// <summary>
        /// Вычисляет значение атрибута
        /// </summary>
        /// <param name="of">Поле объекта</param>
        /// <param name="step">Шаг выражения, в котором встретился атрибут</param>
        protected override void CalculateAttribute(GEst.Common.IObjectField of, GEst.Expression.StepString step)
        {
            switch (of.Description.Name)
            {
                case chIsClosed:
                    // Closure follows the user's closing date only. A record with WorkStatus _1
                    // but no UserClosingDate is still reported as open (_0).
                    if (UserClosingDate.IsNull)
                    {
                        of.Value = _IsClosed._0;
                    }
                    else
                    {
                        of.Value = _IsClosed._1;
                    }
                    break;

                default:
                    // Any other attribute is left to the base class.
                    base.CalculateAttribute(of, step);
                    break;
            }
        }

        /// <summary>
        /// Возвращает стиль для объекта
        /// </summary>
        /// <returns></returns>
        public override string GetStyle(string styleType, string context)
        {
            switch (styleType)
            {
                // Closed records, meaning those with a UserClosingDate, get a dark grey
                // background. A null return means no special colour. The rule matches the one
                // IsClosed uses.
                case "COLOR_TYPE":
                    {
                        //Серый фон - обращение, работа по которым завершена (закрыто)                    
                        if (!UserClosingDate.IsNull)
                            return "DARKGRAY";
                        else
                            return null;
                    }
                default:
                    // All other style types are left to the base class.
                    return base.GetStyle(styleType, context);
            }
        }

        #region Expression steps for field access

        /// <summary>
        /// Короткая форма поля 'InsuredRigthProtectID'
        /// </summary>
        public static readonly GEst.Expression.StepString siaInsuredRigthProtectID = new GEst.Expression.StepString(aInsuredRigthProtectID);

        /// <summary>
        /// Короткая форма поля 'Дата регистрации'
        /// </summary>
        public static readonly GEst.Expression.StepString siaCreationDate = new GEst.Expression.StepString(aCreationDate);

        /// <summary>
        /// Короткая форма поля 'Дата завершения работы по обращению'
        /// </summary>
        public static readonly GEst.Expression.StepString siaCloseDate = new GEst.Expression.StepString(aCloseDate);

        /// <summary>
        /// Короткая форма поля 'Промежуточная дата'
        /// </summary>
        public static readonly GEst.Expression.StepString siaIntermediateDate = new GEst.Expression.StepString(aIntermediateDate);

        /// <summary>
        /// Короткая форма поля 'Архивное обращение'
        /// </summary>
        public static readonly GEst.Expression.StepString siaIsArchive = new GEst.Expression.StepString(aIsArchive);

        /// <summary>
        /// Короткая форма поля 'Дата закрытия обращения'
        /// </summary>
        public static readonly GEst.Expression.StepString siaUserClosingDate = new GEst.Expression.StepString(aUserClosingDate);

        /// <summary>
        /// Короткая форма поля 'Наименование пациента'
        /// </summary>
        public static readonly GEst.Expression.StepString siaFreeFIO = new GEst.Expression.StepString(aFreeFIO);

        /// <summary>
        /// Короткая форма поля 'Адрес жителя'
        /// </summary>
        public static readonly GEst.Expression.StepString siaFreeAddress = new GEst.Expression.StepString(aFreeAddress);

        /// <summary>
        /// Короткая форма поля 'Внутренний номер обращения'
        /// </summary>
        public static readonly GEst.Expression.StepString siaNumIRP = new GEst.Expression.StepString(aNumIRP);

        /// <summary>
        /// Короткая форма поля 'Дата рождения'
        /// </summary>
        public static readonly GEst.Expression.StepString siaBirthday = new GEst.Expression.StepString(aBirthday);

        /// <summary>
        /// Короткая форма поля 'Серия полиса'
        /// </summary>
        public static readonly GEst.Expression.StepString siaSPOLIS = new GEst.Expression.StepString(aSPOLIS);

        /// <summary>
        /// Короткая форма поля 'Номер полиса'
        /// </summary>
        public static readonly GEst.Expression.StepString siaNPOLIS = new GEst.Expression.StepString(aNPOLIS);

        /// <summary>
        /// Короткая форма поля 'Промежуточная дата'
        /// </summary>
        public static readonly GEst.Expression.StepString siaIntermediateDate2 = new GEst.Expression.StepString(aIntermediateDate2);

        /// <summary>
        /// Короткая форма поля 'Oценка обращения'
        /// </summary>
        public static readonly GEst.Expression.StepString siaEvaluation = new GEst.Expression.StepString(aEvaluation);

        /// <summary>
        /// Короткая форма поля-перечисления 'Тип'
        /// </summary>
        public static readonly GEst.Expression.StepString sichType = new GEst.Expression.StepString(chType);

        /// <summary>
        /// Короткая форма поля-перечисления 'Тип обращения по внешним прикреплениям'
        /// </summary>
        public static readonly GEst.Expression.StepString sichextType = new GEst.Expression.StepString(chextType);

        /// <summary>
        /// Короткая форма поля-перечисления 'Состояние "В работе"'
        /// </summary>
        public static readonly GEst.Expression.StepString sichWorkStatus = new GEst.Expression.StepString(chWorkStatus);

        /// <summary>
        /// Короткая форма поля-перечисления 'Направляющая линия'
        /// </summary>
        public static readonly GEst.Expression.StepString sichViewLine = new GEst.Expression.StepString(chViewLine);

        /// <summary>
        /// Короткая форма поля-перечисления 'Причина обращения/жалобы'
        /// </summary>
        public static readonly GEst.Expression.StepString sichReasonPatient = new GEst.Expression.StepString(chReasonPatient);

        /// <summary>
        /// Короткая форма ссылки 'Страхованная'
        /// </summary>
        public static readonly GEst.Expression.StepString sipInsured = new GEst.Expression.StepString(pInsured);

        /// <summary>
        /// Короткая форма ссылки 'Пользователи'
        /// </summary>
        public static readonly GEst.Expression.StepString sipCreatorUser = new GEst.Expression.StepString(pCreatorUser);

        /// <summary>
        /// Короткая форма ссылки 'Пользователи'
        /// </summary>
        public static readonly GEst.Expression.StepString sipClosingUser = new GEst.Expression.StepString(pClosingUser);

        /// <summary>
        /// Короткая форма ссылки 'Классификатор субъектов РФ'
        /// </summary>
        public static readonly GEst.Expression.StepString sipF010Subject = new GEst.Expression.StepString(pF010Subject);

        /// <summary>
        /// Короткая форма ссылки 'Способы обращения'
        /// </summary>
        public static readonly GEst.Expression.StepString sipWay = new GEst.Expression.StepString(pWay);

        /// <summary>
        /// Короткая форма ссылки 'Внешнее прикрепление'
        /// </summary>
        public static readonly GEst.Expression.StepString sipOuterPolicy = new GEst.Expression.StepString(pOuterPolicy);

        /// <summary>
        /// Короткая форма ссылки 'Классификатор 'Источник поступления обращения''
        /// </summary>
        public static readonly GEst.Expression.StepString sipIrpOriginOrganization = new GEst.Expression.StepString(pIrpOriginOrganization);

        /// <summary>
        /// Короткая форма ссылки 'Файлы обращения'
        /// </summary>
        public static readonly GEst.Expression.StepString sipInsuredRigthProtectFile = new GEst.Expression.StepString(pInsuredRigthProtectFile);

        /// <summary>
        /// Короткая форма ссылки 'Пользователи'
        /// </summary>
        public static readonly GEst.Expression.StepString sipLastEditedUser = new GEst.Expression.StepString(pLastEditedUser);

        /// <summary>
        /// Короткая форма ссылки 'Классификатор 'Тип обращения''
        /// </summary>
        public static readonly GEst.Expression.StepString sipTreatmentType = new GEst.Expression.StepString(pTreatmentType);

        /// <summary>
        /// Короткая форма ссылки 'Классификатор 'Статус обращения''
        /// </summary>
        public static readonly GEst.Expression.StepString sipIrpStatus = new GEst.Expression.StepString(pIrpStatus);

        /// <summary>
        /// Короткая форма обратной ссылки 'Контроль Регистрационно-контрольных карт (РКК)'
        /// </summary>
        public static readonly GEst.Expression.StepString silControlRegistrationCard = new GEst.Expression.StepString(lControlRegistrationCard);

        /// <summary>
        /// Короткая форма коллекции 'Приложения к обращению'
        /// </summary>
        public static readonly GEst.Expression.StepString sicIrpAttachmentDocs = new GEst.Expression.StepString(cIrpAttachmentDocs);

        /// <summary>
        /// Короткая форма поля-перечисления 'Признак закрытия обращения'
        /// </summary>
        public static readonly GEst.Expression.StepString sichIsClosed = new GEst.Expression.StepString(chIsClosed);

        #endregion
    }
}
