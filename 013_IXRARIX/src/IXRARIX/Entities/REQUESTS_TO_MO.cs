/*
 * Defines the IES.REQUESTS_TO_MO entity. It stores an invoice number and date, a record number, a
 * FIO string, a request Date, a file name and a two-value Status, and links to a SCHET_SLUCH and a
 * SCHET_SLUCH_ACCOMPLISHED. The static GetBusinessDays counts weekdays between the request Date
 * and the current time from LocalConfiguration.GetDateTime. Two overrides reuse that count:
 * GetStyle turns it into a RED colour hint once it exceeds five, and CalculateAttribute supplies
 * it as the computed Deadline value. The remaining members follow the framework pattern of name
 * constants, StepString steps, typed field accessors and GetInstance factories.
 */
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
    [System.SerializableAttribute()]
    public class REQUESTS_TO_MO : IESDataObject
    {
        #region Свойство описания атрибутов объекта
        #region Первичный ключ таблицы запросов
        public const string aRequestsToMoID = "RequestsToMoID";
        #endregion

        #region Номер счёта
        public const string aNSCHET = "NSCHET";
        #endregion

        #region Дата выставления счёта
        public const string aDSCHET = "DSCHET";
        #endregion

        #region Номер записи в счёте
        public const string aN_ZAP = "N_ZAP";
        #endregion

        #region ФИО пациента, которому выставлялся счёт
        public const string aFIO = "FIO";
        #endregion

        #region Дата запроса в МО
        public const string aDate = "Date";
        #endregion

        #region Файл в формате PDF с формой для запроса
        public const string aFilename = "Filename";
        #endregion

        #region Запрос отправлен
        /// <summary>
        /// Запрос отправлен
        /// </summary>
        public const string chStatus = "Status";

        /// <summary>
        /// Запрос отправлен
        /// </summary>
        public static class _Status
        {
            /// <summary>
            /// Не отправлялся
            /// </summary>
            public const int _0 = 0;

            /// <summary>
            /// Запрос отправлен
            /// </summary>
            public const int _1 = 1;
        }
        #endregion

        #region Описание объекта
        public const string ObjectDescription = "Запросы в МО";
        public const string _Entity = "IES.REQUESTS_TO_MO";
        #endregion

        #region Внешние ключи
        /// <summary>
        /// Ссылка на счёт по житым случаям
        /// </summary>
        public const string pSchetSluch = "SchetSluch";

        /// <summary>
        /// Ссылка на законченный случай
        /// </summary>
        public const string pSchetSluchAccomplished = "SchetSluchAccomplished";
        #endregion

        #region Отчеты (коробки)
        #endregion

        /// <summary>
        /// Deadline has a name constant and a step but no property. Its value is produced only in
        /// CalculateAttribute.
        /// </summary>
        public const string aDeadline = "Deadline";
        #endregion

        #region Шаги выражений
        public static readonly StepString siaRequestsToMoID = new StepString("RequestsToMoID");
        public static readonly StepString siaNSCHET = new StepString("NSCHET");
        public static readonly StepString siaDSCHET = new StepString("DSCHET");
        public static readonly StepString siaN_ZAP = new StepString("N_ZAP");
        public static readonly StepString siaFIO = new StepString("FIO");
        public static readonly StepString siaDate = new StepString("Date");
        public static readonly StepString siaFilename = new StepString("Filename");
        /// <summary>
        /// The status step keeps the ch prefix of its choice constant. The choice's values are the
        /// _Status constants 0 (not sent) and 1 (sent).
        /// </summary>
        public static readonly StepString sichStatus = new StepString("Status");
        public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
        public static readonly StepString sipSchetSluchAccomplished = new StepString("SchetSluchAccomplished");
        public static readonly StepString siaDeadline = new StepString("Deadline");
        #endregion

        #region Свойства, обеспечивающие доступ к стилям отображения

        #region Перегрузка GetStyle

        /// <summary>
        /// Факт обращения за пределы 5-дневного срока
        /// </summary>
        public override string GetStyle(string styleType, string context)
        {
            // Only the COLOR_TYPE style is decided here. Every other style type, together with the
            // context argument, goes to the base implementation.
            switch (styleType)
            {
                case "COLOR_TYPE":
                    {
                        // Counts business days from the request Date to now. More than 5 returns
                        // RED, while 5 or less returns null and leaves the style unset. The count
                        // is a double, so with times of day it can pass 5 partway through a day
                        // rather than at midnight.
                        double days = GetBusinessDays(Date.Value, LocalConfiguration.GetDateTime());
                        if (days > 5)
                            return "RED";
                        else
                            return null;
                    }
                default:
                    return base.GetStyle(styleType, context);
            }
        }
        #endregion
        #endregion
        #region Конструкторы
        /// <summary>
        /// Repeats the _Entity text as a separate literal, so the two must stay equal.
        /// </summary>
        public REQUESTS_TO_MO() : base("IES.REQUESTS_TO_MO")
        {
        }

        protected REQUESTS_TO_MO(string DataName) : base(DataName)
        {
        }

        protected REQUESTS_TO_MO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        #endregion
        /// <summary>
        /// Deserialization constructor; its body is empty, so the base restores all state.
        /// </summary>
        protected REQUESTS_TO_MO(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #region Переопределение/объявление абстрактных методов
        /// <summary>
        /// Метод, непосредственно создающий экземпляр объекта
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns this class, so framework-built objects expose GetStyle, CalculateAttribute
            // and the typed properties.
            return new REQUESTS_TO_MO(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание объекта
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REQUESTS_TO_MO(DataName);
        }
        #endregion

        //Атрибуты
        #region Реализация атрибутов
        #region Первичный ключ таблицы запросов
        public GuidField RequestsToMoID
        {
            get
            {
                // Returns the GuidField itself; read .Value for the key.
                return ((GuidField)(Fields[aRequestsToMoID]));
            }
        }
        #endregion

        #region Номер счёта
        public StringField NSCHET
        {
            get
            {
                return ((StringField)(Fields[aNSCHET]));
            }
        }
        #endregion

        #region Дата выставления счёта
        public DateTimeField DSCHET
        {
            get
            {
                return ((DateTimeField)(Fields[aDSCHET]));
            }
        }
        #endregion

        #region Номер записи в счёте
        public IntField N_ZAP
        {
            get
            {
                return ((IntField)(Fields[aN_ZAP]));
            }
        }
        #endregion

        #region ФИО пациента, которому выставлялся счёт
        public StringField FIO
        {
            get
            {
                return ((StringField)(Fields[aFIO]));
            }
        }
        #endregion

        #region Дата запроса в МО
        public DateTimeField Date
        {
            get
            {
                return ((DateTimeField)(Fields[aDate]));
            }
        }
        #endregion

        #region Файл в формате PDF с формой для запроса
        public StringField Filename
        {
            get
            {
                return ((StringField)(Fields[aFilename]));
            }
        }
        #endregion

        #region Запрос отправлен
        /// <summary>
        /// Запрос отправлен
        /// </summary>
        public ChoiceField Status
        {
            get
            {
                // Returns the ChoiceField; compare its value with _Status._0 or _Status._1.
                return ((ChoiceField)(Fields[chStatus]));
            }
        }
        #endregion

        #region Отчеты (коробки)

        #endregion
        #endregion
        #region Внешние ключи
        #region Ссылка на счёт по живым случаям
        public SCHET_SLUCH SchetSluch
        {
            get
            {
                // Returns null when nothing is linked. Nothing in this class checks this link
                // against SchetSluchAccomplished.
                return (SCHET_SLUCH)Fields[pSchetSluch].Value;
            }
            set
            {
                Fields[pSchetSluch].Value = value;
            }
        }
        #endregion

        #region Ссылка на законченный случай
        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
        {
            get
            {
                // Same pattern as SchetSluch, with the stored Value cast to
                // SCHET_SLUCH_ACCOMPLISHED.
                return (SCHET_SLUCH_ACCOMPLISHED)Fields[pSchetSluchAccomplished].Value;
            }
            set
            {
                Fields[pSchetSluchAccomplished].Value = value;
            }
        }
        #endregion

        #endregion
        #region Ссылочные свойства
        #endregion
        #region Временные отношения
        #endregion
        #region Методы экземпляра
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            // Dispatches on the field description's name, so only the Deadline attribute is
            // computed here.
            switch (of.Description.Name)
            {
                case aDeadline:
                    // Deadline holds the business-day count from Date to now rather than a date.
                    // It uses the same count as the COLOR_TYPE style, so the stored number and the
                    // red colour agree.
                    of.Value = GetBusinessDays(Date.Value, LocalConfiguration.GetDateTime());
                    break;
                default:
                    // Every other attribute falls back to the base calculation.
                    base.CalculateAttribute(of, step);
                    break;
            };
        }

        #region Рабочие муравьишки
        /// <summary>
        /// Counts weekdays from startD to endD, counting both end days. Total days are scaled by
        /// 5/7, and twice the day-of-week difference (DayOfWeek runs from Sunday 0 to Saturday 6)
        /// corrects for the partial week. Adding 1 makes the start day count.
        /// </summary>
        public static double GetBusinessDays(DateTime startD, DateTime endD)
        {
            // Example: Monday to the Friday of the same week is 4 days, so 1 + (4*5 - (1-5)*2)/7 =
            // 1 + 28/7 = 5. Monday to the next Monday gives 1 + 35/7 = 6, and equal start and end
            // give 1. TotalDays keeps the time of day, so unequal times yield a fraction.
            double calcBusinessDays =
                1 + ((endD - startD).TotalDays * 5 -
                (((int)startD.DayOfWeek) - ((int)endD.DayOfWeek)) * 2) / 7;

            // The formula counts a Saturday end or a Sunday start as one extra day, and these two
            // lines remove it. Monday to Saturday gives 1 + (25 + 10)/7 = 6, minus 1 is 5. Sunday
            // to Monday gives 1 + (5 + 2)/7 = 2, minus 1 is 1.
            if (endD.DayOfWeek == DayOfWeek.Saturday) calcBusinessDays--;
            if (startD.DayOfWeek == DayOfWeek.Sunday) calcBusinessDays--;

            return calcBusinessDays;
        }
        #endregion
        #endregion

        #region Статический экземпляр
        /// <summary>
        /// Статический конструктор
        /// </summary>
        public static REQUESTS_TO_MO GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // A null apartment uses BaseObject.GetInstance; otherwise the apartment supplies the
            // object. The result is cast to this class.
            if (apartment == null)
                return (REQUESTS_TO_MO)BaseObject.GetInstance(_Entity, isNew);
            else
                return (REQUESTS_TO_MO)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Статический конструктор
        /// </summary>
        public static REQUESTS_TO_MO GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads by primaryKey. A bool argument binds to the isNew overload instead.
            if (apartment == null)
                return (REQUESTS_TO_MO)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (REQUESTS_TO_MO)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion
    }
}
