using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Интеграционная очередь - история изменений
    /// </summary>
    [Serializable]
    public class INTEGRATION_QUEUE_HISTORY : ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY
    {
        /// <summary>
        /// These names hide the base class constants with `new`. Each one indexes Fields below, so
        /// it must match the attribute name in the object description exactly, or the lookup fails.
        /// The prefix a marks a plain attribute and ch marks a choice field.
        /// </summary>
        public new const string
            aNameZipLexem = "NameZipLexem",
            aIsSignedContent = "IsSignedContent",
            aIsZipFLK = "IsZipFLK",
            aIsSignResonse = "IsSignResonse",
            chProcessNameCode = "ProcessNameCode",
            chSignatureCheck = "SignatureCheck",
            chSignatureRevocationMode = "SignatureRevocationMode",
            chSignatureType = "SignatureType",
            chSaveAnswers = "SaveAnswers";

        /// <summary>
        /// _Entity is the key passed to the base constructor and to both GetInstance overloads.
        /// Changing it changes which description every instance of this class is created and loaded
        /// from.
        /// </summary>
        public new const string
            ObjectDescription = @"Интеграционная очередь - история изменений",
            _Entity = @"IES.INTEGRATION_QUEUE_HISTORY";

        /// <summary>
        /// Создает новый объект типа <see cref="INTEGRATION_QUEUE_HISTORY"/>
        /// </summary>
        public INTEGRATION_QUEUE_HISTORY()
            : base(_Entity)
        {

        }

        /// <summary>
        /// Создает новый объект типа <see cref="INTEGRATION_QUEUE_HISTORY"/> с указанным набором данных.
        /// </summary>
        /// <param name="DataName">Имя набора данных, которому принадлежит объект.</param>
        protected INTEGRATION_QUEUE_HISTORY(System.String DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// KernelGetObject uses this constructor to bind an instance to a description, an apartment
        /// and a primary key value.
        /// </summary>
        protected INTEGRATION_QUEUE_HISTORY(IObjectDescription od, Apartment apartment, System.Object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="INTEGRATION_QUEUE_HISTORY"/> сериализованными данными.
        /// </summary>
        /// <param name="info">Объект <see cref="T:System.Runtime.Serialization.SerializationInfo"/>, содержащий сериализованные данные, необходимые для инициализации нового экземпляра.</param>
        /// <param name="context">Объект <see cref="T:System.Runtime.Serialization.StreamingContext"/>, содержащий контекстную информацию, связанную с сериализацией.</param>
        protected INTEGRATION_QUEUE_HISTORY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// This override makes the framework create this type when it loads by key. A derived class
        /// has to override it again, or its loaded objects come back as INTEGRATION_QUEUE_HISTORY.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new INTEGRATION_QUEUE_HISTORY(od, apartment, pkValue);
        }

        /// <summary>
        /// The current DataName is passed on, so the new object belongs to the same data set as
        /// this one.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new INTEGRATION_QUEUE_HISTORY(base.DataName);
        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="INTEGRATION_QUEUE_HISTORY"/> для атрибута NameZipLexem.
        /// </summary>
        public new GEst.Common.Fields.StringField NameZipLexem
        {
            get
            {
                // The cast throws InvalidCastException if the field registered under this name is
                // not a StringField. The same holds for every typed accessor below.
                return (GEst.Common.Fields.StringField)base.Fields[INTEGRATION_QUEUE_HISTORY.aNameZipLexem];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.BoolField" /> - описатель поля объекта <see cref="INTEGRATION_QUEUE_HISTORY"/> для атрибута IsSignedContent.
        /// </summary>
        public new GEst.Common.Fields.BoolField IsSignedContent
        {
            get
            {
                // The field descriptor is returned rather than a bool, so callers read or write
                // through its Value.
                return (GEst.Common.Fields.BoolField)base.Fields[INTEGRATION_QUEUE_HISTORY.aIsSignedContent];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.BoolField" /> - описатель поля объекта <see cref="INTEGRATION_QUEUE_HISTORY"/> для атрибута IsZipFLK.
        /// </summary>
        public new GEst.Common.Fields.BoolField IsZipFLK
        {
            get
            {
                return (GEst.Common.Fields.BoolField)base.Fields[INTEGRATION_QUEUE_HISTORY.aIsZipFLK];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.BoolField" /> - описатель поля объекта <see cref="INTEGRATION_QUEUE_HISTORY"/> для атрибута IsSignResonse.
        /// </summary>
        public new GEst.Common.Fields.BoolField IsSignResonse
        {
            get
            {
                return (GEst.Common.Fields.BoolField)base.Fields[INTEGRATION_QUEUE_HISTORY.aIsSignResonse];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.ChoiceField" /> - описатель поля объекта <see cref="INTEGRATION_QUEUE_HISTORY"/> для атрибута ProcessNameCode.
        /// </summary>
        public new GEst.Common.Fields.ChoiceField ProcessNameCode
        {
            get
            {
                // This returns a ChoiceField, and its stored value is one of the _ProcessNameCode
                // constants below.
                return (GEst.Common.Fields.ChoiceField)base.Fields[INTEGRATION_QUEUE_HISTORY.chProcessNameCode];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.ChoiceField" /> - описатель поля объекта <see cref="INTEGRATION_QUEUE_HISTORY"/> для атрибута SignatureCheck.
        /// </summary>
        public new GEst.Common.Fields.ChoiceField SignatureCheck
        {
            get
            {
                return (GEst.Common.Fields.ChoiceField)base.Fields[INTEGRATION_QUEUE_HISTORY.chSignatureCheck];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.ChoiceField" /> - описатель поля объекта <see cref="INTEGRATION_QUEUE_HISTORY"/> для атрибута SignatureRevocationMode.
        /// </summary>
        public new GEst.Common.Fields.ChoiceField SignatureRevocationMode
        {
            get
            {
                return (GEst.Common.Fields.ChoiceField)base.Fields[INTEGRATION_QUEUE_HISTORY.chSignatureRevocationMode];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.ChoiceField" /> - описатель поля объекта <see cref="INTEGRATION_QUEUE_HISTORY"/> для атрибута SignatureType.
        /// </summary>
        public new GEst.Common.Fields.ChoiceField SignatureType
        {
            get
            {
                return (GEst.Common.Fields.ChoiceField)base.Fields[INTEGRATION_QUEUE_HISTORY.chSignatureType];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.ChoiceField" /> - описатель поля объекта <see cref="INTEGRATION_QUEUE_HISTORY"/> для атрибута SaveAnswers.
        /// </summary>
        public new GEst.Common.Fields.ChoiceField SaveAnswers
        {
            get
            {
                return (GEst.Common.Fields.ChoiceField)base.Fields[INTEGRATION_QUEUE_HISTORY.chSaveAnswers];
            }

        }

        /// <summary>
        /// Возвращает экземпляр объекта INTEGRATION_QUEUE_HISTORY.
        /// </summary>
        public new static INTEGRATION_QUEUE_HISTORY GetInstance(System.Boolean isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment, the static BaseObject factory is used. Otherwise the object is
            // created through the given apartment. isNew is passed through unchanged in both
            // cases.
            if (apartment is null)
            {
                // The cast assumes the factory returns this exact type for _Entity. A mismatch
                // throws InvalidCastException.
                return (INTEGRATION_QUEUE_HISTORY)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (INTEGRATION_QUEUE_HISTORY)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Возвращает экземпляр объекта INTEGRATION_QUEUE_HISTORY.
        /// </summary>
        public new static INTEGRATION_QUEUE_HISTORY GetInstance(System.Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // The same apartment choice applies when an existing object is looked up by primary
            // key.
            if (apartment is null)
            {
                return (INTEGRATION_QUEUE_HISTORY)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (INTEGRATION_QUEUE_HISTORY)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Путь к атрибуту объекта NameZipLexem.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString siaNameZipLexem = new GEst.Expression.StepString("NameZipLexem");

        /// <summary>
        /// Путь к атрибуту объекта IsSignedContent.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString siaIsSignedContent = new GEst.Expression.StepString("IsSignedContent");

        /// <summary>
        /// Путь к атрибуту объекта IsZipFLK.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString siaIsZipFLK = new GEst.Expression.StepString("IsZipFLK");

        /// <summary>
        /// Путь к атрибуту объекта IsSignResonse.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString siaIsSignResonse = new GEst.Expression.StepString("IsSignResonse");

        /// <summary>
        /// Путь к атрибуту объекта ProcessNameCode.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString sichProcessNameCode = new GEst.Expression.StepString("ProcessNameCode");

        /// <summary>
        /// Путь к атрибуту объекта SignatureCheck.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString sichSignatureCheck = new GEst.Expression.StepString("SignatureCheck");

        /// <summary>
        /// Путь к атрибуту объекта SignatureRevocationMode.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString sichSignatureRevocationMode = new GEst.Expression.StepString("SignatureRevocationMode");

        /// <summary>
        /// Путь к атрибуту объекта SignatureType.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString sichSignatureType = new GEst.Expression.StepString("SignatureType");

        /// <summary>
        /// Путь к атрибуту объекта SaveAnswers.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString sichSaveAnswers = new GEst.Expression.StepString("SaveAnswers");

        /// <exclude/>
        /// <summary>
        /// Определяет константы доступные для поля "ProcessNameCode".
        /// </summary>
        public new static class _ProcessNameCode
        {
            /// <summary>
            /// Each constant equals its own number. 21 is absent from the sequence, so a stored 21
            /// has no named constant here.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
            public const int _6 = 6;
            public const int _7 = 7;
            public const int _8 = 8;
            public const int _9 = 9;
            public const int _10 = 10;
            public const int _11 = 11;
            public const int _12 = 12;
            public const int _13 = 13;
            public const int _14 = 14;
            public const int _15 = 15;
            public const int _16 = 16;
            public const int _17 = 17;
            public const int _18 = 18;
            public const int _19 = 19;
            public const int _20 = 20;
            public const int _22 = 22;
            public const int _23 = 23;
            public const int _24 = 24;
            public const int _25 = 25;
            public const int _26 = 26;
            public const int _27 = 27;
            public const int _28 = 28;
            public const int _29 = 29;
        }

        /// <exclude/>
        /// <summary>
        /// Определяет константы доступные для поля "SaveAnswers".
        /// </summary>
        public new static class _SaveAnswers
        {
            /// <summary>
            /// Only 0 and 1 are defined for SaveAnswers.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }

        /// <exclude/>
        /// <summary>
        /// Определяет константы доступные для поля "SignatureCheck".
        /// </summary>
        public new static class _SignatureCheck
        {
            /// <summary>
            /// Every value is a power of two from 1 to 2048, and each sets a single bit. For
            /// example, _1 | _4 gives 5.
            /// </summary>
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _4 = 4;
            public const int _8 = 8;
            public const int _16 = 16;
            public const int _32 = 32;
            public const int _64 = 64;
            public const int _128 = 128;
            public const int _256 = 256;
            public const int _512 = 512;
            public const int _1024 = 1024;
            public const int _2048 = 2048;
        }

        /// <exclude/>
        /// <summary>
        /// Определяет константы доступные для поля "SignatureRevocationMode".
        /// </summary>
        public new static class _SignatureRevocationMode
        {
            /// <summary>
            /// Only 0, 1 and 2 are defined for SignatureRevocationMode.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }

        /// <exclude/>
        /// <summary>
        /// Определяет константы доступные для поля "SignatureType".
        /// </summary>
        public new static class _SignatureType
        {
            /// <summary>
            /// Only 0 to 3 are defined for SignatureType.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }

    }

}
