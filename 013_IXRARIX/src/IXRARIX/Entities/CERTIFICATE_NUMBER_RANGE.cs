using System;
using System.Linq;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;


namespace IXRARIX.Entities
{
    /// <summary>
    /// Диапазон номеров временных свидетельств 
    /// </summary>
    [Serializable]
    public class CERTIFICATE_NUMBER_RANGE : IESDataObject
    {
        /// <summary>
        /// Диап. вр.св. - GUID
        /// </summary>
        public const string aCertificateNumberRangeID = "CertificateNumberRangeID";
        /// <summary>
        /// С
        /// </summary>
        public const string aStartsOn = "StartsOn";
        /// <summary>
        /// По
        /// </summary>
        public const string aEndsOn = "EndsOn";
        /// <summary>
        /// СМО
        /// </summary>
        public const string pSmo = "Smo";
        /// <summary>
        /// Использование временных свидетельств
        /// </summary>
        public const string cRangePolicyLinks = "RangePolicyLinks";

        /// <summary>
        /// Описание компонента "Диапазон номеров временных свидетельств"
        /// </summary>
        public const string ObjectDescription = "Диапазон номеров временных свидетельств";

        /// <summary>
        /// Идентификатор компонента
        /// </summary>
        public const string _Entity = "IES.CERTIFICATE_NUMBER_RANGE";

        /// <summary>
        /// Конструктор по умолчанию (создает новый компонент, если для данного компонента не существует ни одного объекта,
        /// или возвращает существующий объект), если существуют). Используйте этот конструктор, если хотите получить ссылку на
        /// новый или существующий объект).
        /// </summary>
        public CERTIFICATE_NUMBER_RANGE()
            : base(CERTIFICATE_NUMBER_RANGE._Entity)
        {
        }

        /// <summary>
        /// Конструктор используется, как правило, в ходе наследования, для создания нового объекта компонента "Диапазон номеров временных свидетельств" с другой версией описания.
        /// </summary>
        /// <param name="DataName">Идентификатор объекта в системе</param>
        protected CERTIFICATE_NUMBER_RANGE(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Создает объект на основе имеющегося описания ObjectDescription, значения первичного ключа FieldPKValue
        /// </summary>
        /// <param name="od">Описание объекта. Может передаваться null, вместо него будет передана версия по умолчанию</param>
        /// <param name="apartment">Рабочая область</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected CERTIFICATE_NUMBER_RANGE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Использумтся при остановке приложения или расчете итогов
        /// загружает значения из десериалайзера
        /// </summary>
        /// <param name="info">Десериалайзер</param>
        /// <param name="context">Контекст</param>
        protected CERTIFICATE_NUMBER_RANGE(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Протокольный метод для создания объекта с заданным описанием и значением ключа
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        /// <returns></returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Must return this type so the typed GetInstance casts succeed.
            return new CERTIFICATE_NUMBER_RANGE(od, apartment, pkValue);
        }

        /// <summary>
        /// Протокольный метод для создания объекта по умолчанию
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new CERTIFICATE_NUMBER_RANGE(this.DataName);
        }

        #region Свойства

        /// <summary>
        /// Диап. вр.св. - GUID
        /// </summary>
        public GuidField CertificateNumberRangeID
        {
            get { return (GuidField)this.Fields[CERTIFICATE_NUMBER_RANGE.aCertificateNumberRangeID]; }
        }
        /// <summary>
        /// С
        /// </summary>
        public StringField StartsOn
        {
            // StartsOn and EndsOn are strings; digit-only values are ordered by numeric value,
            // other text by ordinal order.
            get { return (StringField)this.Fields[aStartsOn]; }
        }
        /// <summary>
        /// По
        /// </summary>
        public StringField EndsOn
        {
            get { return (StringField)this.Fields[aEndsOn]; }
        }
        /// <summary>
        /// СМО
        /// </summary>
        public F002_SMO Smo
        {
            get { return (F002_SMO)this.Fields[pSmo].Value; }
            set { this.Fields[pSmo].Value = value; }
        }
        /// <summary>
        /// Использование временных свидетельств
        /// </summary>
        public ChildList RangePolicyLinks
        {
            get { return (ChildList)this.Fields[cRangePolicyLinks]; }
        }

        #endregion

        #region FACTORY_SUPPORT

        /// <summary>
        /// Возвращает новый экземпляр класса, если isNew = true, или первый найденный экземпляр, если он существует, иначе возвращает значение null
        /// </summary>
        /// <param name="isNew"></param>
        /// <param name="apartment"></param>
        /// <returns></returns>
        public static CERTIFICATE_NUMBER_RANGE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (CERTIFICATE_NUMBER_RANGE)BaseObject.GetInstance(CERTIFICATE_NUMBER_RANGE._Entity, isNew);

            return (CERTIFICATE_NUMBER_RANGE)apartment.GetInstance(CERTIFICATE_NUMBER_RANGE._Entity, isNew);
        }

        /// <summary>
        /// Возвращает экземпляр класса по заданному значению первичного ключа
        /// </summary>
        /// <param name="primaryKey"></param>
        /// <param name="apartment"></param>
        /// <returns></returns>
        public static CERTIFICATE_NUMBER_RANGE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (CERTIFICATE_NUMBER_RANGE)BaseObject.GetInstance(CERTIFICATE_NUMBER_RANGE._Entity, primaryKey);

            return (CERTIFICATE_NUMBER_RANGE)apartment.GetInstance(CERTIFICATE_NUMBER_RANGE._Entity, primaryKey);
        }

        #endregion

        #region StepInfo

        /// <summary>
        /// StepString для свойства CertificateNumberRangeID
        /// </summary>
        public static readonly StepString siaCertificateNumberRangeID = new StepString("CertificateNumberRangeID");
        /// <summary>
        /// StepString для свойства StartsOn
        /// </summary>
        public static readonly StepString siaStartsOn = new StepString("StartsOn");
        /// <summary>
        /// StepString для свойства EndsOn
        /// </summary>
        public static readonly StepString siaEndsOn = new StepString("EndsOn");
        /// <summary>
        /// StepObject для свойства Smo
        /// </summary>
        public static readonly StepString sipSmo = new StepString("Smo");
        /// <summary>
        /// StepCollection для свойства RangePolicyLinks
        /// </summary>
        public static readonly StepString sicRangePolicyLinks = new StepString("RangePolicyLinks");

        #endregion

        /// <summary>
        /// Аргументы внутреннего метода Validate
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            // In a validation context StartsOn and EndsOn are requested so InternalValidate has
            // both values.
            PathsCollection result = base.GetRequiredAttributes(context);

            if (context is ValidationContext)
            {
                result.Add(siaStartsOn);
                result.Add(siaEndsOn);
            }

            return result;
        }

        /// <summary>
        /// Внутренний метод для проверки объекта
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection errors = base.InternalValidate(context);

            // Digit-only values are compared by numeric value, so "900" to "1000" passes; other text
            // is compared ordinally. Equal values pass, so a single-number range is allowed.
            var isAfter = CompareRangeValues(StartsOn.Value, EndsOn.Value) > 0;
            if (isAfter)
            {
                // The same message is put on both ends so either field shows the error.
                errors[this, siaStartsOn] = "Период задан не верно";
                errors[this, siaEndsOn] = "Период задан не верно";
            }

            return errors;
        }

        private static int CompareRangeValues(string a, string b)
        {
            if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b)
                || !a.All(c => c >= '0' && c <= '9') || !b.All(c => c >= '0' && c <= '9'))
                return string.CompareOrdinal(a, b);

            a = a.TrimStart('0');
            b = b.TrimStart('0');
            if (a.Length != b.Length)
                return a.Length.CompareTo(b.Length);

            return string.CompareOrdinal(a, b);
        }
    }
}
