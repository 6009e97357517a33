/*
 * Defines the control registration card entity on the GEst object framework. Each stored
 * attribute, choice field, reference to another entity, link and child list is exposed as a typed
 * accessor over the inherited Fields collection, keyed by a string constant that also backs a
 * StepString for building Path expressions. Instances come from the static GetInstance overloads,
 * either globally or through an Apartment, and the KernelGetObject overrides make the framework
 * build this concrete type. Initialize fills defaults on creation, including the OTV_T and OTV_KON
 * pair taken from the current branch's company, and InternalValidate rejects a card where that
 * pair is still empty. GetStyle derives a COLOR_TYPE2 colour from DateCall and the linked
 * InsuredRigthProtect record, and GetRequiredAttributes asks for the paths that colour logic
 * reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Web;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using Path = GEst.Expression.Path;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Объект порожден классом IXRARIX::CONTROL_REGISTRATION_CARD
    /// 
    /// </summary>
    /// 
    [Serializable]
    public class CONTROL_REGISTRATION_CARD : IESDataObject
    {
        #region Списки аттрибутов

        #region Регистрационные аттрибуты

        /// <summary>
        /// Attribute names, each used as the key into Fields by the matching property and wrapped
        /// by the matching sia StepString below; changing a value changes which field every
        /// property, path and validation entry refers to.
        /// </summary>
        public const string aControlRegistrationCardID = "ControlRegistrationCardID";
        public const string aTimeCall = "TimeCall";
        public const string aDateCall = "DateCall";
        public const string aFioFree = "FioFree";
        public const string aAddressFree = "AddressFree";
        public const string aBdFree = "BdFree";
        public const string aPhoneFree = "PhoneFree";
        public const string aNumber = "Number";
        public const string aText = "Text";
        public const string aEmailFree = "EmailFree";
        public const string aTimeCallEnd = "TimeCallEnd";
        public const string aFIOFreeDeclarant = "FIOFreeDeclarant";
        public const string aAddressFreeDeclarant = "AddressFreeDeclarant";
        public const string aBdFreeDeclarant = "BdFreeDeclarant";
        public const string aPhoneFreeDeclarant = "PhoneFreeDeclarant";
        public const string aEmailFreeDeclarant = "EmailFreeDeclarant";
        public const string aNote = "Note";
        public const string aSourceName = "SourceName";
        public const string aAddressRegFree = "AddressRegFree";
        public const string aAdressRegFreeDeclarant = "AdressRegFreeDeclarant";
        public const string aF_Free = "F_Free";
        public const string aI_Free = "I_Free";
        public const string aO_Free = "O_Free";
        public const string aF_FreeDeclarant = "F_FreeDeclarant";
        public const string aI_FreeDeclarant = "I_FreeDeclarant";
        public const string aO_FreeDeclarant = "O_FreeDeclarant";
        public const string aComment = "Comment";
        public const string aDATA_PLAN = "DATA_PLAN";
        public const string aSNILSFree = "SNILSFree";
        public const string aDocSerFree = "DocSerFree";
        public const string aDocNumFree = "DocNumFree";
        public const string aPolSerFree = "PolSerFree";
        public const string aPolNumFree = "PolNumFree";
        public const string aActualDateCS = "ActualDateCS";
        public const string aTHEME_ZPZ = "THEME_ZPZ";
        public const string aDATE_CROSS = "DATE_CROSS";
        public const string aTIME_CROSS = "TIME_CROSS";
        public const string aOTV_KON = "OTV_KON";
        public const string aSpecialTreatment = "SpecialTreatment";
        public const string aForSPSecondLevel = "ForSPSecondLevel";
        public const string aZ_IS_IN = "Z_IS_IN";
        public const string aIsCovid = "IsCovid";
        public const string aCounter = "Counter";
        public const string aIsSVO = "IsSVO";
        #endregion Регистрационные аттрибуты

        #region Выборы
        /// <summary>
        /// Names of the four choice fields; the integer values each one accepts are listed in the
        /// nested _Source, _Result, _PR_OUT and _OTV_T classes.
        /// </summary>
        public const string chSource = "Source";
        public const string chResult = "Result";
        public const string chPR_OUT = "PR_OUT";
        public const string chOTV_T = "OTV_T";
        #endregion Выборы

        #region Константы выборов

        /// <summary>
        /// Канал обращения
        /// </summary>
        public static class _OTV_T
        {
            /// <summary>
            /// ТФОМС
            /// 
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// СМО
            /// 
            /// </summary>
            public const int _2 = 2;
            /// <summary>
            /// МО
            /// 
            /// </summary>
            public const int _3 = 3;
            /// <summary>
            /// Контактный центр
            /// 
            /// </summary>
            public const int _4 = 4;
            /// <summary>
            /// МЗ
            /// 
            /// </summary>
            public const int _5 = 5;
            /// <summary>
            /// Росздравнадзор
            /// 
            /// </summary>
            public const int _6 = 6;
            public const int _7 = 7;
            /// <summary>
            /// НТР
            /// 
            /// </summary>
            public const int _8 = 8;
        }

        /// <summary>
        /// Выход по >>
        /// 
        /// </summary>
        public static class _PR_OUT
        {
            /// <summary>
            /// Не выходит
            /// 
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// Страховая компания
            /// 
            /// </summary>
            public const int _2 = 2;
            /// <summary>
            /// Выдача на руки
            /// 
            /// </summary>
            public const int _3 = 3;
            /// <summary>
            /// СПС
            /// 
            /// </summary>
            public const int _4 = 4;
        }

        /// <summary>
        /// Результат
        /// 
        /// </summary>
        public static class _Result
        {
            /// <summary>
            /// Не определён
            /// 
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// Разрешён
            /// 
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// Отклонён
            /// 
            /// </summary>
            public const int _2 = 2;
        }

        /// <summary>
        /// Источник
        /// 
        /// </summary>
        public static class _Source
        {
            /// <summary>
            /// Письмо
            /// 
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// заявление на сайте ФОМС
            /// 
            /// </summary>
            public const int _2 = 2;
            /// <summary>
            /// заявление на сайте страховой компании
            /// 
            /// </summary>
            public const int _3 = 3;
            /// <summary>
            /// Личный приём
            /// 
            /// </summary>
            public const int _4 = 4;
            /// <summary>
            /// Контактный центр
            /// 
            /// </summary>
            public const int _5 = 5;
            /// <summary>
            /// ЕПГУ
            /// 
            /// </summary>
            public const int _6 = 6;
        }
        #endregion Константы выборов

        #region Прототипные ссылки
        /// <summary>
        /// Reference names; the properties keyed by these read and write Fields[name].Value as
        /// another entity object instead of returning the field itself.
        /// </summary>
        public const string pInsuredRigthProtect = "InsuredRigthProtect";
        public const string pSMO = "SMO";
        public const string pCompany = "Company";
        public const string pF002SmoDeclarant = "F002SmoDeclarant";
        public const string pCreationUser = "CreationUser";
        public const string pF003Mo = "F003Mo";
        public const string pInsuredPolicy = "InsuredPolicy";
        public const string pInsuredPolicyDeclarant = "InsuredPolicyDeclarant";
        public const string pFomsIdentification = "FomsIdentification";
        public const string pF002SmoCS = "F002SmoCS";
        public const string pSex_Free = "Sex_Free";
        public const string pF011DocumentType_Free = "F011DocumentType_Free";
        public const string pF016Theme = "F016Theme";
        #endregion Прототипные ссылки

        #region Связи
        /// <summary>
        /// Link name; the CallCenterInfo property reads and writes the linked object through
        /// Fields[lCallCenterInfo].Value.
        /// </summary>
        public const string lCallCenterInfo = "CallCenterInfo";
        #endregion Связи

        #region Оторванные связи
        /// <summary>
        /// Звонки
        /// </summary>
        public const string cCallCenterAudioFiles = "CallCenterAudioFiles";
        #endregion Оторванные связи

        #endregion Списки аттрибутов

        #region Представление на русском языке
        public const string ObjectDescription = "Контрольная регистрационная карта";

        #endregion Представление на русском языке

        #region StepList

        /// <summary>
        /// StepString wrappers over the name constants, grouped by the same prefixes (sia, sich,
        /// sip, sil, sic); they are the steps from which Path expressions are built in
        /// GetRequiredAttributes and the keys under which InternalValidate records errors.
        /// </summary>
        public static readonly StepString siaControlRegistrationCardID = new StepString(aControlRegistrationCardID);
        public static readonly StepString siaTimeCall = new StepString(aTimeCall);
        public static readonly StepString siaDateCall = new StepString(aDateCall);
        public static readonly StepString siaFioFree = new StepString(aFioFree);
        public static readonly StepString siaAddressFree = new StepString(aAddressFree);
        public static readonly StepString siaBdFree = new StepString(aBdFree);
        public static readonly StepString siaPhoneFree = new StepString(aPhoneFree);
        public static readonly StepString siaNumber = new StepString(aNumber);
        public static readonly StepString siaText = new StepString(aText);
        public static readonly StepString siaEmailFree = new StepString(aEmailFree);
        public static readonly StepString siaTimeCallEnd = new StepString(aTimeCallEnd);
        public static readonly StepString siaFIOFreeDeclarant = new StepString(aFIOFreeDeclarant);
        public static readonly StepString siaAddressFreeDeclarant = new StepString(aAddressFreeDeclarant);
        public static readonly StepString siaBdFreeDeclarant = new StepString(aBdFreeDeclarant);
        public static readonly StepString siaPhoneFreeDeclarant = new StepString(aPhoneFreeDeclarant);
        public static readonly StepString siaEmailFreeDeclarant = new StepString(aEmailFreeDeclarant);
        public static readonly StepString siaNote = new StepString(aNote);
        public static readonly StepString siaSourceName = new StepString(aSourceName);
        public static readonly StepString siaAddressRegFree = new StepString(aAddressRegFree);
        public static readonly StepString siaAdressRegFreeDeclarant = new StepString(aAdressRegFreeDeclarant);
        public static readonly StepString siaF_Free = new StepString(aF_Free);
        public static readonly StepString siaI_Free = new StepString(aI_Free);
        public static readonly StepString siaO_Free = new StepString(aO_Free);
        public static readonly StepString siaF_FreeDeclarant = new StepString(aF_FreeDeclarant);
        public static readonly StepString siaI_FreeDeclarant = new StepString(aI_FreeDeclarant);
        public static readonly StepString siaO_FreeDeclarant = new StepString(aO_FreeDeclarant);
        public static readonly StepString siaComment = new StepString(aComment);
        public static readonly StepString siaDATA_PLAN = new StepString(aDATA_PLAN);
        public static readonly StepString siaSNILSFree = new StepString(aSNILSFree);
        public static readonly StepString siaDocSerFree = new StepString(aDocSerFree);
        public static readonly StepString siaDocNumFree = new StepString(aDocNumFree);
        public static readonly StepString siaPolSerFree = new StepString(aPolSerFree);
        public static readonly StepString siaPolNumFree = new StepString(aPolNumFree);
        public static readonly StepString siaActualDateCS = new StepString(aActualDateCS);
        public static readonly StepString siaTHEME_ZPZ = new StepString(aTHEME_ZPZ);
        public static readonly StepString siaDATE_CROSS = new StepString(aDATE_CROSS);
        public static readonly StepString siaTIME_CROSS = new StepString(aTIME_CROSS);
        public static readonly StepString siaOTV_KON = new StepString(aOTV_KON);
        public static readonly StepString siaSpecialTreatment = new StepString(aSpecialTreatment);
        public static readonly StepString siaForSPSecondLevel = new StepString(aForSPSecondLevel);
        public static readonly StepString siaZ_IS_IN = new StepString(aZ_IS_IN);
        public static readonly StepString siaIsCovid = new StepString(aIsCovid);
        public static readonly StepString siaCounter = new StepString(aCounter);
        public static readonly StepString siaIsSVO = new StepString(aIsSVO);
        public static readonly StepString sichSource = new StepString(chSource);
        public static readonly StepString sichResult = new StepString(chResult);
        public static readonly StepString sichPR_OUT = new StepString(chPR_OUT);
        public static readonly StepString sichOTV_T = new StepString(chOTV_T);
        /// <summary>
        /// Reference steps; sipInsuredRigthProtect starts every path that GetRequiredAttributes
        /// adds for the linked record.
        /// </summary>
        public static readonly StepString sipInsuredRigthProtect = new StepString(pInsuredRigthProtect);
        public static readonly StepString sipSMO = new StepString(pSMO);
        public static readonly StepString sipCompany = new StepString(pCompany);
        public static readonly StepString sipF002SmoDeclarant = new StepString(pF002SmoDeclarant);
        public static readonly StepString sipCreationUser = new StepString(pCreationUser);
        public static readonly StepString sipF003Mo = new StepString(pF003Mo);
        public static readonly StepString sipInsuredPolicy = new StepString(pInsuredPolicy);
        public static readonly StepString sipInsuredPolicyDeclarant = new StepString(pInsuredPolicyDeclarant);
        public static readonly StepString sipFomsIdentification = new StepString(pFomsIdentification);
        public static readonly StepString sipF002SmoCS = new StepString(pF002SmoCS);
        public static readonly StepString sipSex_Free = new StepString(pSex_Free);
        public static readonly StepString sipF011DocumentType_Free = new StepString(pF011DocumentType_Free);
        public static readonly StepString sipF016Theme = new StepString(pF016Theme);
        public static readonly StepString silCallCenterInfo = new StepString(lCallCenterInfo);
        public static readonly StepString sicCallCenterAudioFiles = new StepString(cCallCenterAudioFiles);

        #endregion StepList


        #region Entity
        /// <summary>
        /// Full entity name passed to the public constructor and to both GetInstance overloads, so
        /// every instance they produce is bound to this entity.
        /// </summary>
        public const string _Entity = "IXRARIX.CONTROL_REGISTRATION_CARD";
        #endregion Entity


        #region Конструкторы объекта IXRARIX.CONTROL_REGISTRATION_CARD
        /// <summary>
        /// Binds a new instance to _Entity; the protected constructors let the framework or a
        /// subclass supply another data name, or an existing description, apartment and primary
        /// key.
        /// </summary>
        public CONTROL_REGISTRATION_CARD() : base(_Entity) { }

        /// <param name="DataName">Идентификатор данных системы</param>
        protected CONTROL_REGISTRATION_CARD(string DataName) : base(DataName) { }

        /// <param name="od">Описатель объекта</param> 
        /// <param name="apartment">Контейнер, собравший объекты</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected CONTROL_REGISTRATION_CARD(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue){}
        #endregion Конструкторы объекта IXRARIX.CONTROL_REGISTRATION_CARD
        #region Конструктор для сериализации

        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        protected CONTROL_REGISTRATION_CARD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        #endregion Конструктор для сериализации

        #region Методы формирования экземпляра

        /// <summary>
        /// Framework factory for an instance of known description, apartment and key; returning
        /// this class makes such instances CONTROL_REGISTRATION_CARD, so the typed properties and
        /// the overrides below apply to them.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new CONTROL_REGISTRATION_CARD(od, apartment, pkValue);
        }

        /// <summary>
        /// Parameterless factory that reuses this instance's DataName, so the new object is tied to
        /// the same data name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new CONTROL_REGISTRATION_CARD(DataName);
        }
		#endregion Методы формирования экземпляра
		
		#region Поля
        /// <summary>
        /// ControlRegistrationCardID
        /// 
		/// 
        /// </summary>
        public GuidField ControlRegistrationCardID
        {
            get
            {
                // Looks the field up by its constant name and casts it to the typed field class;
                // if the registered field were of another type the cast would throw
                // InvalidCastException.
                return (GuidField)Fields[aControlRegistrationCardID];
            }
        }

        /// <summary>
        /// Дата звонка
        /// 
		/// 
        /// </summary>
        public DateTimeField TimeCall
        {
            get
            {
                // Initialize stores the full current date and time here, while DateCall below gets
                // only the date part.
                return (DateTimeField)Fields[aTimeCall];
            }
        }

        /// <summary>
        /// Дата звонка
        /// 
		/// 
        /// </summary>
        public DateTimeField DateCall
        {
            get
            {
                // Initialize stores the date part of the current time here, and GetStyle measures
                // every elapsed period from this value, never from TimeCall.
                return (DateTimeField)Fields[aDateCall];
            }
        }

        /// <summary>
        /// ФИО
        /// 
		/// Ф.И.О. застрахованного лица
        /// </summary>
        public StringField FioFree
        {
            get
            {
                return (StringField)Fields[aFioFree];
            }
        }

        /// <summary>
        /// AddressFree
        /// 
		/// 
        /// </summary>
        public StringField AddressFree
        {
            get
            {
                return (StringField)Fields[aAddressFree];
            }
        }

        /// <summary>
        /// Дата рождения
        /// 
		/// 
        /// </summary>
        public DateTimeField BdFree
        {
            get
            {
                return (DateTimeField)Fields[aBdFree];
            }
        }

        /// <summary>
        /// PhoneFree
        /// 
		/// 
        /// </summary>
        public StringField PhoneFree
        {
            get
            {
                return (StringField)Fields[aPhoneFree];
            }
        }

        /// <summary>
        /// Номер
        /// 
		/// 
        /// </summary>
        public StringField Number
        {
            get
            {
                return (StringField)Fields[aNumber];
            }
        }

        /// <summary>
        /// Текст
        /// 
		/// 
        /// </summary>
        public StringField Text
        {
            get
            {
                return (StringField)Fields[aText];
            }
        }

        /// <summary>
        /// EmailFree
        /// 
		/// 
        /// </summary>
        public StringField EmailFree
        {
            get
            {
                return (StringField)Fields[aEmailFree];
            }
        }

        /// <summary>
        /// Дата окончания
        /// 
		/// 
        /// </summary>
        public DateTimeField TimeCallEnd
        {
            get
            {
                return (DateTimeField)Fields[aTimeCallEnd];
            }
        }

        /// <summary>
        /// ФИО
        /// 
		/// 
        /// </summary>
        public StringField FIOFreeDeclarant
        {
            get
            {
                return (StringField)Fields[aFIOFreeDeclarant];
            }
        }

        /// <summary>
        /// AddressFreeDeclarant
        /// 
		/// 
        /// </summary>
        public StringField AddressFreeDeclarant
        {
            get
            {
                return (StringField)Fields[aAddressFreeDeclarant];
            }
        }

        /// <summary>
        /// BdFreeDeclarant
        /// 
		/// 
        /// </summary>
        public DateTimeField BdFreeDeclarant
        {
            get
            {
                return (DateTimeField)Fields[aBdFreeDeclarant];
            }
        }

        /// <summary>
        /// PhoneFreeDeclarant
        /// 
		/// 
        /// </summary>
        public StringField PhoneFreeDeclarant
        {
            get
            {
                return (StringField)Fields[aPhoneFreeDeclarant];
            }
        }

        /// <summary>
        /// EmailFreeDeclarant
        /// 
		/// 
        /// </summary>
        public StringField EmailFreeDeclarant
        {
            get
            {
                return (StringField)Fields[aEmailFreeDeclarant];
            }
        }

        /// <summary>
        /// Note
        /// 
		/// 
        /// </summary>
        public StringField Note
        {
            get
            {
                return (StringField)Fields[aNote];
            }
        }

        /// <summary>
        /// SourceName
        /// 
		/// 
        /// </summary>
        public StringField SourceName
        {
            get
            {
                return (StringField)Fields[aSourceName];
            }
        }

        /// <summary>
        /// AddressRegFree
        /// 
		/// 
        /// </summary>
        public StringField AddressRegFree
        {
            get
            {
                return (StringField)Fields[aAddressRegFree];
            }
        }

        /// <summary>
        /// AdressRegFreeDeclarant
        /// 
		/// 
        /// </summary>
        public StringField AdressRegFreeDeclarant
        {
            get
            {
                return (StringField)Fields[aAdressRegFreeDeclarant];
            }
        }

        /// <summary>
        /// Фамилия
        /// 
		/// 
        /// </summary>
        public StringField F_Free
        {
            get
            {
                return (StringField)Fields[aF_Free];
            }
        }

        /// <summary>
        /// Имя
        /// 
		/// 
        /// </summary>
        public StringField I_Free
        {
            get
            {
                return (StringField)Fields[aI_Free];
            }
        }

        /// <summary>
        /// Отчество
        /// 
		/// 
        /// </summary>
        public StringField O_Free
        {
            get
            {
                return (StringField)Fields[aO_Free];
            }
        }

        /// <summary>
        /// Фамилия
        /// 
		/// 
        /// </summary>
        public StringField F_FreeDeclarant
        {
            get
            {
                return (StringField)Fields[aF_FreeDeclarant];
            }
        }

        /// <summary>
        /// Имя
        /// 
		/// 
        /// </summary>
        public StringField I_FreeDeclarant
        {
            get
            {
                return (StringField)Fields[aI_FreeDeclarant];
            }
        }

        /// <summary>
        /// Отчество
        /// 
		/// 
        /// </summary>
        public StringField O_FreeDeclarant
        {
            get
            {
                return (StringField)Fields[aO_FreeDeclarant];
            }
        }

        /// <summary>
        /// Объяснение по заявлению
        /// 
		/// 
        /// </summary>
        public StringField Comment
        {
            get
            {
                return (StringField)Fields[aComment];
            }
        }

        /// <summary>
        /// DATA_PLAN
        /// 
		/// Плановая дата выполнения
        /// </summary>
        public DateTimeField DATA_PLAN
        {
            get
            {
                // Initialize sets this to the creation date plus 29 days; a card created on day D
                // gets day D+29.
                return (DateTimeField)Fields[aDATA_PLAN];
            }
        }

        /// <summary>
        /// SNILSFree
        /// 
		/// 
        /// </summary>
        public StringField SNILSFree
        {
            get
            {
                return (StringField)Fields[aSNILSFree];
            }
        }

        /// <summary>
        /// Серия документа
        /// 
		/// 
        /// </summary>
        public StringField DocSerFree
        {
            get
            {
                return (StringField)Fields[aDocSerFree];
            }
        }

        /// <summary>
        /// Номер документа
        /// 
		/// 
        /// </summary>
        public StringField DocNumFree
        {
            get
            {
                return (StringField)Fields[aDocNumFree];
            }
        }

        /// <summary>
        /// PolSerFree
        /// 
		/// 
        /// </summary>
        public StringField PolSerFree
        {
            get
            {
                return (StringField)Fields[aPolSerFree];
            }
        }

        /// <summary>
        /// PolNumFree
        /// 
		/// 
        /// </summary>
        public StringField PolNumFree
        {
            get
            {
                return (StringField)Fields[aPolNumFree];
            }
        }

        /// <summary>
        /// Дата окончательной регистации
        /// 
		/// 
        /// </summary>
        public DateTimeField ActualDateCS
        {
            get
            {
                return (DateTimeField)Fields[aActualDateCS];
            }
        }

        /// <summary>
        /// ТЕМА_ЗПЗ
        /// 
		/// 
        /// </summary>
        public StringField THEME_ZPZ
        {
            get
            {
                return (StringField)Fields[aTHEME_ZPZ];
            }
        }

        /// <summary>
        /// DATE_CROSS
        /// 
		/// Кросс дата и время
        /// </summary>
        public DateTimeField DATE_CROSS
        {
            get
            {
                return (DateTimeField)Fields[aDATE_CROSS];
            }
        }

        /// <summary>
        /// TIME_CROSS
        /// 
		/// Кросс дата и время
        /// </summary>
        public DateTimeField TIME_CROSS
        {
            get
            {
                return (DateTimeField)Fields[aTIME_CROSS];
            }
        }

        /// <summary>
        /// OTV_KON
        /// 
		/// 
        /// </summary>
        public StringField OTV_KON
        {
            get
            {
                // Initialize fills this from the company's TF_KOD or SMOCOD, and InternalValidate
                // reports it when null or empty.
                return (StringField)Fields[aOTV_KON];
            }
        }

        /// <summary>
        /// SpecialTreatment
        /// 
		/// 
        /// </summary>
        public BoolField SpecialTreatment
        {
            get
            {
                return (BoolField)Fields[aSpecialTreatment];
            }
        }

        /// <summary>
        /// ForSPSecondLevel
        /// 
		/// ОБРАЩЕНИЕ НА II ЭТАПЕ
        /// </summary>
        public BoolField ForSPSecondLevel
        {
            get
            {
                return (BoolField)Fields[aForSPSecondLevel];
            }
        }

        /// <summary>
        /// Проверен в страховой компании
        /// 
		/// 
        /// </summary>
        public BoolField Z_IS_IN
        {
            get
            {
                return (BoolField)Fields[aZ_IS_IN];
            }
        }

        /// <summary>
        /// IsCovid
        /// 
		/// 
        /// </summary>
        public BoolField IsCovid
        {
            get
            {
                return (BoolField)Fields[aIsCovid];
            }
        }

        /// <summary>
        /// Counter
        /// 
		/// 
        /// </summary>
        public IntField Counter
        {
            get
            {
                return (IntField)Fields[aCounter];
            }
        }

        /// <summary>
        /// Признак СВО
        /// 
		/// 
        /// </summary>
        public BoolField IsSVO
        {
            get
            {
                return (BoolField)Fields[aIsSVO];
            }
        }


        /// <summary>
        /// Источник
        /// 
		/// 
        /// </summary>
        public ChoiceField Source
        {
            get
            {
                // Holds one of the _Source values, 1 to 6.
                return (ChoiceField)Fields[chSource];
            }
        }
        /// <summary>
        /// Результат
        /// 
		/// 
        /// </summary>
        public ChoiceField Result
        {
            get
            {
                // Holds one of the _Result values, where 0 is the undetermined state.
                return (ChoiceField)Fields[chResult];
            }
        }
        /// <summary>
        /// Выход по >>
        /// 
		/// 
        /// </summary>
        public ChoiceField PR_OUT
        {
            get
            {
                return (ChoiceField)Fields[chPR_OUT];
            }
        }
        /// <summary>
        /// Канал обращения
        /// 
		/// 
        /// </summary>
        public ChoiceField OTV_T
        {
            get
            {
                // Holds one of the _OTV_T values; Initialize chooses _1 or _2 depending on which
                // organisation the current branch's company has.
                return (ChoiceField)Fields[chOTV_T];
            }
        }
        #endregion Поля
		
		#region Прототипные ссылки


        /// <summary>
		/// InsuredRigthProtect
		/// 
		/// 
        /// </summary>
		public INSURED_RIGTH_PROTECT InsuredRigthProtect
		{
            get
            {
                // Casts the stored object; the result is null when nothing is linked, and GetStyle
                // branches both on that null and on the record's runtime subtype.
                return (INSURED_RIGTH_PROTECT)Fields[pInsuredRigthProtect].Value;
            }
            set
            {
                // Assigns the referenced object directly to the field's Value; the other reference
                // and link setters below work the same way.
                Fields[pInsuredRigthProtect].Value = value;
            }
		}

		/// <summary>
		/// SMO
		/// 
		/// 
        /// </summary>
		public F002_SMO SMO
		{
            get
            {
                return (F002_SMO)Fields[pSMO].Value;
            }
            set
            {
                Fields[pSMO].Value = value;
            }
		}

		/// <summary>
		/// Company
		/// 
		/// 
        /// </summary>
		public COMPANY Company
		{
            get
            {
                return (COMPANY)Fields[pCompany].Value;
            }
            set
            {
                Fields[pCompany].Value = value;
            }
		}

		/// <summary>
		/// F002SmoDeclarant
		/// 
		/// 
        /// </summary>
		public F002_SMO F002SmoDeclarant
		{
            get
            {
                return (F002_SMO)Fields[pF002SmoDeclarant].Value;
            }
            set
            {
                Fields[pF002SmoDeclarant].Value = value;
            }
		}

		/// <summary>
		/// Пользователь, которым была создана карта
		/// 
		/// 
        /// </summary>
		public USERS CreationUser
		{
            get
            {
                // Initialize assigns the current user here when a card is created.
                return (USERS)Fields[pCreationUser].Value;
            }
            set
            {
                Fields[pCreationUser].Value = value;
            }
		}

		/// <summary>
		/// F003Mo
		/// 
		/// 
        /// </summary>
		public F003_MO F003Mo
		{
            get
            {
                return (F003_MO)Fields[pF003Mo].Value;
            }
            set
            {
                Fields[pF003Mo].Value = value;
            }
		}

		/// <summary>
		/// InsuredPolicy
		/// 
		/// 
        /// </summary>
		public INSURED_POLICY InsuredPolicy
		{
            get
            {
                return (INSURED_POLICY)Fields[pInsuredPolicy].Value;
            }
            set
            {
                Fields[pInsuredPolicy].Value = value;
            }
		}

		/// <summary>
		/// InsuredPolicyDeclarant
		/// 
		/// 
        /// </summary>
		public INSURED_POLICY InsuredPolicyDeclarant
		{
            get
            {
                return (INSURED_POLICY)Fields[pInsuredPolicyDeclarant].Value;
            }
            set
            {
                Fields[pInsuredPolicyDeclarant].Value = value;
            }
		}

		/// <summary>
		/// Распознавание паспорта по сервису ФОМС
		/// 
		/// 
        /// </summary>
		public FOMS_IDENTIFICATION FomsIdentification
		{
            get
            {
                return (FOMS_IDENTIFICATION)Fields[pFomsIdentification].Value;
            }
            set
            {
                Fields[pFomsIdentification].Value = value;
            }
		}

		/// <summary>
		/// Sex_Free
		/// 
		/// 
        /// </summary>
		public V005_SEX Sex_Free
		{
            get
            {
                return (V005_SEX)Fields[pSex_Free].Value;
            }
            set
            {
                Fields[pSex_Free].Value = value;
            }
		}

		/// <summary>
		/// F011DocumentType_Free
		/// 
		/// 
        /// </summary>
		public F011_DOCUMENT_TYPE F011DocumentType_Free
		{
            get
            {
                return (F011_DOCUMENT_TYPE)Fields[pF011DocumentType_Free].Value;
            }
            set
            {
                Fields[pF011DocumentType_Free].Value = value;
            }
		}

		/// <summary>
		/// F016Theme
		/// 
		/// 
        /// </summary>
		public F016_THEME F016Theme
		{
            get
            {
                return (F016_THEME)Fields[pF016Theme].Value;
            }
            set
            {
                Fields[pF016Theme].Value = value;
            }
		}
		#endregion Прототипные ссылки
		
		#region Связи
		
		/// <summary>
		/// CallCenterInfo
		/// 
		/// 
        /// </summary>
		public CALL_CENTER_INFO CallCenterInfo
		{
            get
            {
                return (CALL_CENTER_INFO)Fields[lCallCenterInfo].Value;
            }
            set
            {
                Fields[lCallCenterInfo].Value = value;
            }
		}
		#endregion Связи
		
		#region Оторванные связи
		
		/// <summary>
		/// Звонки
		/// 
		/// 
        /// </summary>
		public ChildList CallCenterAudioFiles
		{
            get
            {
                // Returns the field itself cast to ChildList, not its Value, because the field is
                // the list of child records.
                return (ChildList)Fields[cCallCenterAudioFiles];
            }
		}
		#endregion Оторванные связи
		
		#region Методы объекта
		///<param name="isNew">Сформировать новый элемент</param>
		///<param name="apartment">Контейнер объектов</param>
		public static CONTROL_REGISTRATION_CARD GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment the static GetInstance of the base class is used, otherwise the
			// apartment creates or supplies the object; GetInstance() and GetInstance(false) bind
			// to this bool overload, while a non-bool key binds to the primaryKey overload.
			if (apartment == null)
				return (CONTROL_REGISTRATION_CARD)GetInstance(_Entity, isNew);
			else
				return (CONTROL_REGISTRATION_CARD)apartment.GetInstance(_Entity, isNew);
		}

		/// <param name="primaryKey">Объект с расшифрованным ключом</param>
		/// <param name="apartment">Контейнер объектов</param>
		public static CONTROL_REGISTRATION_CARD GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Same dispatch as above, but loads the object identified by primaryKey instead of
			// making a new or empty one.
			if (apartment == null)
				return (CONTROL_REGISTRATION_CARD)GetInstance(_Entity, primaryKey);
			else
				return (CONTROL_REGISTRATION_CARD)apartment.GetInstance(_Entity, primaryKey);
        }
		#endregion Методы объекта

		#region Инициализация при создании объекта
		/// <summary>
		/// Fills defaults on a newly created card; GetDateTime is read separately for TimeCall,
		/// DateCall and DATA_PLAN.
		/// </summary>
		protected override void Initialize()
		{
			// The base initialization runs first so the defaults below are assigned on top of it
			// rather than replaced by it.
			base.Initialize();
            TimeCall.Value = LocalConfiguration.GetDateTime();
            DateCall.Value = LocalConfiguration.GetDateTime().Date; ;
            CreationUser = LocalConfiguration.CurrentUser;
            // Planned completion date: today's date plus 29 days, with no time part.
            DATA_PLAN.Value = LocalConfiguration.GetDateTime().Date.AddDays(29);
            // A company with a Tfoms takes priority: OTV_T becomes _OTV_T._1 and OTV_KON gets the
            // Tfoms TF_KOD, and the Smo branch is not checked.
            if (LocalConfiguration.CurrentBrunch.Company.Tfoms != null)
            {
                OTV_T.Value= _OTV_T._1;
                OTV_KON.Value = LocalConfiguration.CurrentBrunch.Company.Tfoms.TF_KOD.Value;
            }
            else
            {
                // Only without a Tfoms is the Smo tried, giving _OTV_T._2 and SMOCOD; with
                // neither, both fields stay unset and InternalValidate reports both as required.
                if (LocalConfiguration.CurrentBrunch.Company.Smo != null)
                {
                    OTV_T.Value = _OTV_T._2;
                    OTV_KON.Value = LocalConfiguration.CurrentBrunch.Company.Smo.SMOCOD.Value;
                }
            }
		}
		#endregion Инициализация при создании объекта
		
		#region Расширенные атрибуты
		/// <summary>
		/// Adds to the base paths the attributes that GetStyle reads for COLOR_TYPE2, so a new read
		/// in that branch of GetStyle needs a matching path here.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
		    PathsCollection pc = base.GetRequiredAttributes(context);
			// Only a StyleContext whose StyleType is COLOR_TYPE2 adds paths; any other context
			// returns the base collection unchanged.
			if (context is StyleContext)
			{
				if (((StyleContext)context).StyleType == "COLOR_TYPE2")
				{
				pc.Add(new Path(new ILexem[] { sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sichWorkStatus }));
				// StepAs narrows the linked record to the named subtype, so Actions is reached
				// only when it is that type, mirroring the type checks in GetStyle.
				pc.Add(new Path(new ILexem[] { sipInsuredRigthProtect, new StepAs("IXRARIX.HANDLING"), HANDLING.siaActions }));
				pc.Add(new Path(new ILexem[] { sipInsuredRigthProtect, new StepAs("IXRARIX.STATEMENT"), STATEMENT.siaActions }));
				// Walks from a complaint through its organizations and their items to each item's
				// Actions, the data GetStyle scans for items without actions.
				pc.Add(new Path(new ILexem[] { sipInsuredRigthProtect, new StepAs("IXRARIX.COMPLAINT"), COMPLAINT.sicComplaintOrganizations, COMPLAINT_ORGANIZATION.sicComplaintItems, COMPLAINT_ITEM.siaActions }));
				pc.Add(new Path(siaDateCall));
				pc.Add(new Path(new ILexem[] { sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaCloseDate }));
				pc.Add(new Path(new ILexem[] { sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.sipIrpStatus, IRP_STATUS.siaName }));
				}
			}

			// Returns the base collection, extended only in the COLOR_TYPE2 case.
			return pc;
		}
		#endregion Расширенные атрибуты

		#region Расширенные методы объекта

		// //Стили
        public override string GetStyle(string styleType, string context)
        {
			// Only COLOR_TYPE2 is handled here; any other style type, and any COLOR_TYPE2 case
			// that returns nothing below, goes to base.GetStyle.
			if (styleType == "COLOR_TYPE2")
			{
				
				
				// No linked record: the card is RED once it is older than 24 hours, otherwise the
				// base style applies.
				if (InsuredRigthProtect == null)
				{
					
					
					// With DateCall at midnight of day D, today D+1 gives 24 hours, not more than
					// 24, so no RED; D+2 gives 48 hours and returns RED.
					if (LocalConfiguration.GetDateTime().Date.Subtract(this.DateCall.Value).TotalHours > 24)
					{
						return "RED";
					}
				}
				else
				{
					
					// A set CloseDate means the linked record is closed; otherwise the open-record
					// checks in the else branch apply.
					if (!InsuredRigthProtect.CloseDate.IsNull)
					{
						// Closed within 24 hours of DateCall, for example DateCall day D and
						// CloseDate D 15:00 giving 15 hours, leads to the actions check; closing
						// at D+1 09:00 gives 33 hours and goes to ORANGE.
						if ((InsuredRigthProtect.CloseDate.Value.Subtract(this.DateCall.Value).TotalHours <= 24))
						{
							
							// Starts false, so a closed record of any type not listed below ends
							// up ORANGE.
							bool gr = false;
							// Handling and statement records count as green only when their
							// Actions is set.
							if (InsuredRigthProtect is HANDLING)
							{
								gr = !((HANDLING)InsuredRigthProtect).Actions.IsNull;
							}
							else if (InsuredRigthProtect is STATEMENT)
							{
								gr = !((STATEMENT)InsuredRigthProtect).Actions.IsNull;
							}
							else if (InsuredRigthProtect is PROPOSITION)
							{
								// Propositions and gratitudes are green whenever closed in time,
								// with nothing further checked.
								gr = true;
							}
							else if (InsuredRigthProtect is GRATITUDE)
							{
								gr = true;
							}
							else if (InsuredRigthProtect is COMPLAINT)
							{
								
								// Looks for an organization with at least one item whose Actions
								// is null; finding one gives ORANGE. A complaint with no
								// organizations, or whose organizations have no items, finds
								// nothing and is green.
								if (((COMPLAINT)InsuredRigthProtect).ComplaintOrganizations.FirstOrDefault(
									co => ((COMPLAINT_ORGANIZATION)co).ComplaintItems.FirstOrDefault(
										ci => ((COMPLAINT_ITEM)ci).Actions.IsNull) != null) != null)
								{
									gr = false;
								}
								else
								{
									gr = true;
								}
							}
							
							// GREEN means closed within 24 hours with actions filled in as above;
							// ORANGE means closed in time but with actions missing.
							if (gr)
							{
								return "GREEN";
							}
							else
							{
								return "ORANGE";
							}
							
                        }
                        else
						{
						 
								// Closed later than 24 hours after DateCall is ORANGE whatever the
								// record's type or actions.
								return "ORANGE";	
						}
					}
					else
                    {
	                    
						// Open record older than 24 hours, with WorkStatus set and equal to 0 and
						// a status whose name exactly matches one of the two listed names: ORANGE.
						if (LocalConfiguration.GetDateTime().Date.Subtract(this.DateCall.Value).TotalHours > 24 && !InsuredRigthProtect.WorkStatus.IsNull && InsuredRigthProtect.WorkStatus.Value.Equals(0) && InsuredRigthProtect.IrpStatus != null && (InsuredRigthProtect.IrpStatus.Name.Value.Equals("Находится на рассмотрении") || InsuredRigthProtect.IrpStatus.Name.Value.Equals("Рассмотрение продлено")))
						{
							return "ORANGE";
						}
						// The same age and WorkStatus conditions but with no status at all give
						// RED; any other open record falls through to the base style.
						if (LocalConfiguration.GetDateTime().Date.Subtract(this.DateCall.Value).TotalHours > 24 && !InsuredRigthProtect.WorkStatus.IsNull && InsuredRigthProtect.WorkStatus.Value.Equals(0) && InsuredRigthProtect.IrpStatus == null)
						{
							return "RED";
						}
					}
                }
			}
			
			// Reached for other style types and for COLOR_TYPE2 cases that matched none of the
			// rules above.
			return base.GetStyle(styleType, context);
        }
		#endregion Расширенные методы объекта

		#region Расширенное IValidatable
		/// <summary>
		/// Adds two required-field checks to the base validation; both errors go into the same
		/// collection the base returns.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			// Base errors come first, and the entries below are added to that collection under
			// this object and the field's step.
			ValidateErrorsCollection vec = base.InternalValidate(context);
			
				
			// OTV_T is required; it stays null after Initialize when the branch's company has
			// neither Tfoms nor Smo.
			if (OTV_T.IsNull)
			{
				vec[this, sichOTV_T] = "Обязательное поле";
			}
			// OTV_KON fails on null and on an empty string alike.
			if (string.IsNullOrEmpty(OTV_KON.Value))
			{
				vec[this, siaOTV_KON] = "Обязательное поле";
			}
			// The collection holds base errors plus up to two added here; how it is judged empty
			// or not is left to the caller.
			return vec;
		}
		#endregion Расширенное IValidatable
	}

}
