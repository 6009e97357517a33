using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    #region Пространство имен классов для элементов объекта IXRARIX.MES

    /// <summary>
    /// Справочник КСГ
    /// </summary>
    [Serializable]
    public class MES : IESDataObject
    {
        #region Имена полей объекта IXRARIX.MES

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public const string aMesID = "MesID";

        /// <summary>
        /// Код
        /// (Код)
        /// (Уникальный идентификатор)
        /// </summary>
        public const string aCode = "Code";

        /// <summary>
        /// Наименование
        /// (Наименование)
        /// </summary>
        public const string aName = "Name";

        /// <summary>
        /// Описание
        /// (Описание)
        /// </summary>
        public const string aDescr = "Descr";

        /// <summary>
        /// МКБ
        /// (МКБ)
        /// </summary>
        public const string aMKB = "MKB";

        /// <summary>
        /// Период С.лет
        /// (Период С.лет)
        /// </summary>
        public const string aPeriod1 = "Period1";

        /// <summary>
        /// Период По.лет
        /// (Период По.лет)
        /// </summary>
        public const string aPeriod2 = "Period2";

        /// <summary>
        /// Период С.дней
        /// (Период С.дней)
        /// </summary>
        public const string aPeriod3 = "Period3";

        /// <summary>
        /// Период По.дней
        /// (Период По.дней)
        /// </summary>
        public const string aPeriod4 = "Period4";

        /// <summary>
        /// Кол-во к\д
        /// (Кол-во к\д)
        /// </summary>
        public const string aPeriod5 = "Period5";

        /// <summary>
        /// Дата начала
        /// (Дата начала)
        /// </summary>
        public const string aDateBegin = "DateBegin";

        /// <summary>
        /// Дата окончания
        /// (Дата окончания)
        /// </summary>
        public const string aDateEnd = "DateEnd";

        /// <summary>
        /// Коэффициент
        /// (Коэффициент)
        /// </summary>
        public const string aCoefficient = "Coefficient";

        /// <summary>
        /// Тип КСГ (Амбулаторный)
        /// (Тип КСГ (Амбулаторный))
        /// </summary>
        public const string chIsDS = "IsDS";
        #endregion

        #region Имена связей объекта IXRARIX.MES

        /// <summary>
        /// Значение классификатора МО
        /// (Значение классификатора МО)
        /// </summary>
        public const string pLpu = "Lpu";

        /// <summary>
        /// 
        /// (КПГ)
        /// </summary>
        public const string pKpg = "Kpg";
        #endregion

        #region Имена дочерних объектов объекта IXRARIX.MES

        /// <summary>
        /// МКБ
        /// (МКБ)
        /// </summary>
        public const string cMesMkbs = "MesMkbs";

        /// <summary>
        /// 
        /// (Номенклатура)
        /// </summary>
        public const string cMesNomenclatures = "MesNomenclatures";

        /// <summary>
        /// Правила группировки
        /// (Правила группировки)
        /// </summary>
        public const string cMesGroupings = "MesGroupings";
        #endregion

        #region Описание объекта IXRARIX.MES

        /// <summary>
        /// Описание объекта IES.MES
        /// </summary>
        public const string ObjectDescription = "Справочник КСГ";
        #endregion

        /// <summary>
        /// Имя описания базового объекта IES.MES
        /// </summary>
        public const string _Entity = "IES.MES";

        /// <summary>
        /// Конструктор объекта 
        /// </summary>
        public MES()
            : base(_Entity)
        {}
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="DataName">Имя описания объекта</param>
        protected MES(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Конструктор объекта по первичному ключу.
        /// </summary>
        /// <remarks>Если для представленного в экземпляре значения первичного ключа в базе данных объекта нет, значит создается новый экземпляр</remarks>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="pkValue">Значение первичного ключа, определяет те же данные.</param>
        protected MES(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue) { }

        /// <summary>
        /// Десериализация объекта.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected MES(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Метод создания нового экземпляра объекта с параметрами.
        /// </summary>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="pkValue">Значение первичного ключа, определяющий те же данные.</param>
        /// <returns>Новый экземпляр объекта.</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Creates an MES bound to a description, apartment and primary key. The result is cast
            // to MES by the GetInstance overloads, so the type returned here must stay MES.
            return new MES(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создания нового экземпляра объекта.
        /// </summary>
        /// <returns>Новый экземпляр объекта.</returns>
        protected override BaseObject KernelGetObject()
        {
            // Keeps the current DataName, so copies keep any description name passed to the
            // protected constructor.
            return new MES(this.DataName);
        }

        #region Блок описания полей объекта IXRARIX.MES

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public GuidField MesID
        {
            get { return (GuidField)Fields[aMesID]; }
        }
        /// <summary>
        /// Код
        /// (Код)
        /// (Уникальный идентификатор)
        /// </summary>
        public StringField Code
        {
            // Code is a StringField, unlike KPG.Code, which is an IntField. Code written against
            // both must not compare the two directly.
            get { return (StringField)Fields[aCode]; }
        }
        /// <summary>
        /// Наименование
        /// (Наименование)
        /// </summary>
        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }
        /// <summary>
        /// Описание
        /// (Описание)
        /// </summary>
        public StringField Descr
        {
            get { return (StringField)Fields[aDescr]; }
        }
        /// <summary>
        /// МКБ
        /// (МКБ)
        /// </summary>
        public StringField MKB
        {
            get { return (StringField)Fields[aMKB]; }
        }
        /// <summary>
        /// Период С.лет
        /// (Период С.лет)
        /// </summary>
        public IntField Period1
        {
            // Period1 to Period5 are independent integer fields. The code does not check that a
            // "from" value is at most its "to" counterpart.
            get { return (IntField)Fields[aPeriod1]; }
        }
        /// <summary>
        /// Период По.лет
        /// (Период По.лет)
        /// </summary>
        public IntField Period2
        {
            get { return (IntField)Fields[aPeriod2]; }
        }
        /// <summary>
        /// Период С.дней
        /// (Период С.дней)
        /// </summary>
        public IntField Period3
        {
            get { return (IntField)Fields[aPeriod3]; }
        }
        /// <summary>
        /// Период По.дней
        /// (Период По.дней)
        /// </summary>
        public IntField Period4
        {
            get { return (IntField)Fields[aPeriod4]; }
        }
        /// <summary>
        /// Кол-во к\д
        /// (Кол-во к\д)
        /// </summary>
        public IntField Period5
        {
            get { return (IntField)Fields[aPeriod5]; }
        }
        /// <summary>
        /// Дата начала
        /// (Дата начала)
        /// </summary>
        public DateTimeField DateBegin
        {
            // DateBegin and DateEnd are separate fields, and nothing here checks that DateBegin
            // precedes DateEnd.
            get { return (DateTimeField)Fields[aDateBegin]; }
        }
        /// <summary>
        /// Дата окончания
        /// (Дата окончания)
        /// </summary>
        public DateTimeField DateEnd
        {
            get { return (DateTimeField)Fields[aDateEnd]; }
        }
        /// <summary>
        /// Коэффициент
        /// (Коэффициент)
        /// </summary>
        public DecimalField Coefficient
        {
            get { return (DecimalField)Fields[aCoefficient]; }
        }
        /// <summary>
        /// Тип КСГ (Амбулаторный)
        /// (Тип КСГ (Амбулаторный))
        /// </summary>
        public ChoiceField IsDS
        {
            // IsDS is a choice field whose allowed integer values are listed in the nested _IsDS
            // class.
            get { return (ChoiceField)Fields[chIsDS]; }
        }
        #endregion

        #region Блок описания связей объекта IXRARIX.MES

        /// <summary>
        /// Значение классификатора МО
        /// (Значение классификатора МО)
        /// </summary>
        public IXRARIX.Entities.F003_MO Lpu
        {
            // A link stores the referenced object in the field's Value. The cast expects an
            // F003_MO or null, and any other object stored under the Lpu key throws on read.
            get { return (IXRARIX.Entities.F003_MO)Fields[pLpu].Value; }
            // The setter writes Value directly with no type check, so the getter's cast is the
            // only point where a wrong type surfaces.
            set { Fields[pLpu].Value = value; }
        }
        /// <summary>
        /// 
        /// (КПГ)
        /// </summary>
        public IXRARIX.Entities.KPG Kpg
        {
            // Links this MES to a KPG record. Reading it returns whatever object the Kpg field
            // holds, cast to KPG.
            get { return (IXRARIX.Entities.KPG)Fields[pKpg].Value; }
            set { Fields[pKpg].Value = value; }
        }
        #endregion

        #region Блок описания дочерних объектов объекта IXRARIX.MES

        /// <summary>
        /// МКБ
        /// (МКБ)
        /// </summary>
        public ChildList MesMkbs
        {
            // MesMkbs, MesNomenclatures and MesGroupings are child lists. Their items are MES_MKB,
            // MES_NOMENCLATURE and MES_GROUPING records, which link back to their MES through a
            // Mes link.
            get { return (ChildList)Fields[cMesMkbs]; }
        }
        /// <summary>
        /// 
        /// (Номенклатура)
        /// </summary>
        public ChildList MesNomenclatures
        {
            get { return (ChildList)Fields[cMesNomenclatures]; }
        }
        /// <summary>
        /// Правила группировки
        /// (Правила группировки)
        /// </summary>
        public ChildList MesGroupings
        {
            get { return (ChildList)Fields[cMesGroupings]; }
        }
        #endregion

        /// <summary>
        /// Создает новый экземпляр объекта для последующего добавления в базу.
        /// </summary>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="isNew">Отметка о том, что создать объект с типом доступа создание.</param>
        /// <returns>Новый созданный объект.</returns>
        public static MES GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With a null apartment the static BaseObject factory is used. Otherwise the given
            // apartment creates and manages the instance.
            if (apartment == null)
                return (MES)BaseObject.GetInstance(MES._Entity, isNew);
            else
                return (MES)apartment.GetInstance(MES._Entity, isNew);
        }

        /// <summary>
        /// Создает новый экземпляр объекта с типом доступа редактирование загружая данные из базы данных.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа для объекта Справочник КСГ.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <returns>Новый созданный объект, представляющий Справочник КСГ.</returns>
        public static MES GetInstance(object primaryKey, Apartment apartment = null)
        {
            // A bool passed as primaryKey would select the isNew overload instead of loading a
            // record.
            if (apartment == null)
                return (MES)BaseObject.GetInstance(MES._Entity, primaryKey);
            else
                return (MES)apartment.GetInstance(MES._Entity, primaryKey);
        }

        #region Перечислимые типы для полей объекта IXRARIX.MES

        /// <summary>
        /// Содержит возможные значения поля IES.MES.IsDS
        /// </summary>
        public static class _IsDS
        {
            /// <summary>
            /// These are the only values listed for IsDS. ChoiceField values outside 0 and 1 are
            /// not covered by these constants.
            /// </summary>
            public const int _1 = 1;
            public const int _0 = 0;
        }
        #endregion

        #region Набор строковых идентификаторов полей для базовых объектов IXRARIX.MES

        /// <summary>
        /// Содержит информацию о поле MesID объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaMesID = new StepString("MesID");

        /// <summary>
        /// Содержит информацию о поле Code объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaCode = new StepString("Code");

        /// <summary>
        /// Содержит информацию о поле Name объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaName = new StepString("Name");

        /// <summary>
        /// Содержит информацию о поле Descr объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaDescr = new StepString("Descr");

        /// <summary>
        /// Содержит информацию о поле MKB объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaMKB = new StepString("MKB");

        /// <summary>
        /// Содержит информацию о поле Period1 объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaPeriod1 = new StepString("Period1");

        /// <summary>
        /// Содержит информацию о поле Period2 объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaPeriod2 = new StepString("Period2");

        /// <summary>
        /// Содержит информацию о поле Period3 объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaPeriod3 = new StepString("Period3");

        /// <summary>
        /// Содержит информацию о поле Period4 объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaPeriod4 = new StepString("Period4");

        /// <summary>
        /// Содержит информацию о поле Period5 объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaPeriod5 = new StepString("Period5");

        /// <summary>
        /// Содержит информацию о поле DateBegin объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaDateBegin = new StepString("DateBegin");

        /// <summary>
        /// Содержит информацию о поле DateEnd объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaDateEnd = new StepString("DateEnd");

        /// <summary>
        /// Содержит информацию о поле Coefficient объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString siaCoefficient = new StepString("Coefficient");

        /// <summary>
        /// Содержит информацию о поле IsDS объекта IES.MES с типом поля StepString
        /// </summary>
        public static readonly StepString sichIsDS = new StepString("IsDS");
        #endregion

        #region Набор строковых идентификаторов связей для базовых объекта IXRARIX.MES

        /// <summary>
        /// Содержит информацию о связи Lpu объекта IES.MES с типом связи StepObject
        /// </summary>
        public static readonly StepString sipLpu = new StepString("Lpu");

        /// <summary>
        /// Содержит информацию о связи Kpg объекта IES.MES с типом связи StepObject
        /// </summary>
        public static readonly StepString sipKpg = new StepString("Kpg");
        #endregion

        #region Набор строковых идентификаторов дочерних объектов для базовых объекта IXRARIX.MES

        /// <summary>
        /// Содержит информацию о дочернем объекте MesMkbs объекта IES.MES
        /// </summary>
        public static readonly StepString sicMesMkbs = new StepString("MesMkbs");

        /// <summary>
        /// Содержит информацию о дочернем объекте MesNomenclatures объекта IES.MES
        /// </summary>
        public static readonly StepString sicMesNomenclatures = new StepString("MesNomenclatures");

        /// <summary>
        /// Содержит информацию о дочернем объекте MesGroupings объекта IES.MES
        /// </summary>
        public static readonly StepString sicMesGroupings = new StepString("MesGroupings");
        #endregion
    }
    #endregion
}
