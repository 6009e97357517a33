using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// District of an organisation, with its doctors and a parser for the house-number list of an
    /// address.
    /// </summary>
    [Serializable]
    public class MO_STATE : IESDataObject
    {
        /// <summary>
        /// Attribute names; they must match the description, as the accessors cast by these
        /// strings.
        /// </summary>
        public const string aMoStateID = "MoStateID";
        public const string aStateNumber = "StateNumber";
        public const string aDivision = "Division";
        public const string aActualDate = "ActualDate";
        
        /// <summary>
        /// Names of choice fields whose allowed values are listed in _Category and _StateProfile.
        /// </summary>
        public const string chCategory = "Category";
        public const string chStateProfile = "StateProfile";
        
        /// <summary>
        /// ActualDoctor has a name and a StepString here but no property in this class.
        /// </summary>
        public const string pMo = "Mo";
        public const string pActualDoctor = "ActualDoctor";
        
        /// <summary>
        /// Child list name for the doctors assigned to the district.
        /// </summary>
        public const string cMoStateDoctors = "MoStateDoctors";
        
        public const string ObjectDescription = "Участок в МО";
        public const string _Entity = "IES.MO_STATE";
        
        #region Constructors
        
        /// <summary>
        /// Конструктор. Создает пустой объект с именем объекта "IES.MO_STATE".
        /// </summary>
        public MO_STATE() : base(_Entity) { }
        /// <summary>
        /// Конструктор. Создает пустой объект с заданным именем.
        /// </summary>
        protected MO_STATE(string DataName) : base(DataName) { }
        /// <summary>
        /// Конструктор. Создает объект с заданным описанием, который привязан к заданному апартаменту.
        /// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
        /// </summary>
        protected MO_STATE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        #endregion

        #region Serialization
        
        /// <summary>
        /// Конструктор для сериализации.
        /// </summary>
        protected MO_STATE(SerializationInfo info, StreamingContext context) : base(info, context) { }
        
        #endregion
        #region Main implementation

        /// <summary>
        /// Возвращает экземпляр объекта с заданным описанием, который привязан к заданному апартаменту.
        /// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MO_STATE(od, apartment, pkValue);
        }
        /// <summary>
        /// Возвращает экземпляр объекта с заданным именем объекта.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new MO_STATE(DataName);
        }
        
        #endregion

        #region Fields
        
        /// <summary>
        /// StateNumber is an IntField and Division a StringField; the casts fail if the description
        /// differs.
        /// </summary>
        public GuidField MoStateID { get { return (GuidField) Fields[aMoStateID]; } }
        public IntField StateNumber { get { return (IntField) Fields[aStateNumber]; } }
        public StringField Division { get { return (StringField) Fields[aDivision]; } }
        public DateTimeField ActualDate { get { return (DateTimeField) Fields[aActualDate]; } }
        
        #endregion
        #region Choices
        
        /// <summary>
        /// Allowed Category values 1 to 6, kept as ints to match ChoiceField storage.
        /// </summary>
        public static class _Category
        {
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
            public const int _6 = 6;
        }
        
        /// <summary>
        /// Allowed StateProfile values; the set has gaps, so values between them are not listed as
        /// choices.
        /// </summary>
        public static class _StateProfile
        {
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _6 = 6;
            public const int _12 = 12;
            public const int _15 = 15;
            public const int _24 = 24;
            public const int _26 = 26;
            public const int _32 = 32;
            public const int _33 = 33;
            public const int _51 = 51;
            public const int _79 = 79;
            public const int _89 = 89;
            public const int _99 = 99;
        }
        
        public ChoiceField Category { get { return (ChoiceField) Fields[chCategory]; } }
        /// <summary>
        /// Профиль участка
        /// </summary>
        public ChoiceField StateProfile { get { return (ChoiceField) Fields[chStateProfile]; } }
        
        #endregion
        #region Parents
        
        public F003_MO Mo { get { return (F003_MO) Fields[pMo].Value; } set { Fields[pMo].Value = value; } }
        
        #endregion

        #region Children
        
        /// <summary>
        /// Cast holds only while MoStateDoctors is declared as a child collection.
        /// </summary>
        public ChildList MoStateDoctors { get { return (ChildList) Fields[cMoStateDoctors]; } }
        
        #endregion

        #region GetInstance
        
        /// <summary>
        /// Возвращает новый экземпляр объекта Участок в указанном апартаменте.
        /// В том случае, если параметр apartment не указан, то объект должен быть "свежим", т.е. для этого параметра по умолчанию установлено значение true.
        /// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
        /// </summary>
        public new static MO_STATE GetInstance(bool isNew=true, Apartment apartment = null)
        {
            // Without an apartment the base static factory is used.
            if (apartment == null)
            {
                return (MO_STATE) BaseObject.GetInstance(_Entity, isNew);
            }
            return (MO_STATE) apartment.GetInstance(_Entity, isNew);
        }
        
        /// <summary>
        /// Возвращает сохраненный экземпляр объекта Участок из указанного апартамента.
        /// В том случае, если параметр apartment не указан, то объект должен соответствовать значению ObjectKey, в противном случае - соответствовать новому правилу Ключ объекта + Apartment.
        /// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
        /// </summary>
        public new static MO_STATE GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Lookup by primary key, via the apartment when one is given.
            if (apartment == null)
            {
                return (MO_STATE) BaseObject.GetInstance(_Entity, primaryKey);
            }
            return (MO_STATE) apartment.GetInstance(_Entity, primaryKey);
        }
        
        #endregion

        /// <summary>
        /// Expands an address house list into single numbers, in first-seen order and without
        /// duplicates. Items are split by commas; "н(a-b)" gives odd and "ч(a-b)" even numbers in
        /// the range, matched ignoring case. Example: "1-3, ч(4-8)" gives 1,2,3,4,6,8. Returns null
        /// for an empty or space-only string or when nothing is added; a null address throws.
        /// </summary>
        static public List<string> GetAddressList(string address)
        {
            // удаляем из строки все пробелы
            string s = address.Replace(" ", "");
            // если в строке нет значащих символов
            if (s.Length == 0)
            {
                // Null rather than an empty list, so callers must check for null.
                return null;
            }
            // Distinctness is kept by Contains, so each addition scans the list and large ranges
            // grow quadratically.
            List<string> list = new List<string>();
            // получаем список номеров домов
            string[] ss = s.Split(',');
            // перебираем строки
            foreach (string s1 in ss)
            {
                // если строка непустая
                if (s1.Length > 0)
                {
                    // если строка требует обработки
                    string[] ps = s1.Split(new char[] { '(', ')' });
                    // More than one part means brackets were present; other prefixes and malformed
                    // brackets are dropped silently.
                    if (ps.Length > 1)
                    {
                        // Needs exactly "prefix(body)" with nothing after ")" and a non-empty
                        // body, e.g. "н(1-9)" splits to "н", "1-9", "".
                        if (ps.Length == 3 && ps[2].Length == 0 && ps[1].Length > 0)
                        {
                            // Odd-set prefix; any other prefix falls through and the item adds
                            // nothing.
                            if (StringComparer.OrdinalIgnoreCase.Compare(ps[0], "н") == 0)
                            {
                                GetHouseList(ps[1], Interval.Odd, list);
                            }
                            else if (StringComparer.OrdinalIgnoreCase.Compare(ps[0], "ч") == 0)
                            {
                                GetHouseList(ps[1], Interval.Even, list);
                            }
                        }
                    }
                    // обычный список номеров
                    else
                    {
                        // No brackets: a single number or a plain range, taken as given.
                        GetHouseList(ps[0], Interval.All, list);
                    }
                }
            }
            // An input of only commas, or only dropped items, also yields null.
            return list.Count > 0 ? list : null;
        }

        /// <summary>
        /// Which numbers of a range to take: all, even only, or odd only.
        /// </summary>
        private enum Interval { All, Even, Odd };
        
        /// <summary>
        /// Добавляет в список номер дома или номера домов из интервала вида N-N
        /// </summary>
        private static void GetHouseList(string houses, Interval interval, List<string> list)
        {
            // получаем массив строк, разделенных символом "-"
            string[] ss = houses.Split('-');
            // если интервал вида N-N
            if (ss.Length > 1)
            {
                // если формат соблюден
                if (ss.Length == 2 && ss[0].Length > 0 && ss[1].Length > 0 && int.TryParse(ss[0], out int min) && int.TryParse(ss[1], out int max))
                {
                    // в зависимости от вида интервала
                    switch (interval)
                    {
                        // Every number from min to max inclusive; if min is above max nothing is
                        // added.
                        case Interval.All:
                            // перебираем интервал
                            for (int i = min; i <= max; i++)
                            {
                                // получаем номер дома
                                string s3 = i.ToString();
                                // если такой номер еще не добавлен в список
                                if (!list.Contains(s3))
                                {
                                    list.Add(s3);
                                }
                            }
                            break;
                        // Start rounds min up to even: 3-9 gives 4,6,8. For a negative odd min,
                        // min % 2 is -1, so min+1 is still even.
                        case Interval.Even:
                            // перебираем интервал
                            for (int i = min % 2 == 0 ? min : min + 1; i <= max; i += 2)
                            {
                                // получаем номер дома
                                string s3 = i.ToString();
                                // если такой номер еще не добавлен в список
                                if (!list.Contains(s3))
                                {
                                    list.Add(s3);
                                }
                            }
                            break;
                        // Start rounds min up to odd: 2-9 gives 3,5,7,9. For a negative odd min,
                        // min % 2 is -1, not 1, so the start moves to an even number.
                        case Interval.Odd:
                            // перебираем интервал
                            for (int i = min % 2 == 1 ? min : min + 1; i <= max; i += 2)
                            {
                                // получаем номер дома
                                string s3 = i.ToString();
                                // если такой номер еще не добавлен в список
                                if (!list.Contains(s3))
                                {
                                    list.Add(s3);
                                }
                            }
                            break;
                    }
                }
            }
            else
            {
                // если такой номер еще не добавлен в список
                if (!list.Contains(ss[0]))
                {
                    // A single token is added as text unparsed, so values like "12а" pass through
                    // unchanged.
                    list.Add(ss[0]);
                }
            }
        }
        
        #region Static fields

        /// <summary>
        /// Static StepString names for the attributes, choices, parents and children above.
        /// </summary>
        public static readonly StepString siaMoStateID = new StepString(aMoStateID);
        public static readonly StepString siaStateNumber = new StepString(aStateNumber);
        public static readonly StepString siaDivision = new StepString(aDivision);
        public static readonly StepString siaActualDate = new StepString(aActualDate);

        public static readonly StepString sichCategory = new StepString(chCategory);
        public static readonly StepString sichStateProfile = new StepString(chStateProfile);

        public static readonly StepString sipMo = new StepString(pMo);
        public static readonly StepString sipActualDoctor = new StepString(pActualDoctor);
        
        public static readonly StepString sicMoStateDoctors = new StepString(cMoStateDoctors);
        #endregion Static fields
    }
}
