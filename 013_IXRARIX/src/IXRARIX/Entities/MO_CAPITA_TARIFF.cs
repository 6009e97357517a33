using System;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// ДАО таблицы Подушевой норматив.
    /// </summary>
    [Serializable]
    public class MO_CAPITA_TARIFF: IESDataObject
    {
        #region Константы с названиями атрибутов

        /// <summary>
        /// One per-capita funding record per organization and start date; the field names must
        /// match the description.
        /// </summary>
        public const String aMoCapitaTariffID = "MoCapitaTariffID";
        public const String aTariff = "Tariff";
        public const String aDateBegin = "DateBegin";
        public const String aPeopleCount = "PeopleCount";
        public const String pMo = "Mo";

		public const String ObjectDescription = "Подушевой норматив";
        /// <summary>
        /// Имя сущности в системе разработки.
        /// </summary>
        public const String _Entity = "IES.MO_CAPITA_TARIFF";
        #endregion
        #region Статические экземпляры (классы) для работы с атрибутами
        
        public static readonly StepString siaMoCapitaTariffID = new StepString(aMoCapitaTariffID);
        public static readonly StepString siaTariff = new StepString(aTariff);
        public static readonly StepString siaDateBegin = new StepString(aDateBegin);
        public static readonly StepString siaPeopleCount = new StepString(aPeopleCount);
        public static readonly StepString sipMo = new StepString(pMo);

        #endregion 
        #region Конструкторы
        
        /// <summary>
        /// Binds to "IES.MO_CAPITA_TARIFF"; the protected constructors are for framework creation
        /// and deserialization.
        /// </summary>
        public MO_CAPITA_TARIFF(): base(_Entity){}
        protected MO_CAPITA_TARIFF(String DataName): base(DataName) {}
        protected MO_CAPITA_TARIFF(IObjectDescription od, Apartment apartment, Object pkValue): base(od, apartment, pkValue){}
        protected MO_CAPITA_TARIFF(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }      
        
        /// <summary>
        /// Keeps framework-created objects typed as MO_CAPITA_TARIFF.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
                return new MO_CAPITA_TARIFF(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
                return new MO_CAPITA_TARIFF(DataName);
        }
        #endregion
        #region Свойства
        
        public  GuidField MoCapitaTariffID { get { return (GuidField)Fields[aMoCapitaTariffID]; } }
        /// <summary>
        /// То  сумма финансирования на одно застрахованное лицо, которая определена в решении комиссии по разработке Территориальной программы ОМС.
        /// </summary>
        public  DecimalField Tariff { get { return (DecimalField)Fields[aTariff]; } }
        /// <summary>
        /// Дата начала периода времени действия подушевого норматива на финансирование реализации базовой программы ОМС.
        /// </summary>
        public  DateTimeField DateBegin { get { return (DateTimeField)Fields[aDateBegin]; } }
        /// <summary>
        /// Объем медицинской помощи в расчете на одного жителя субъекта Российской Федерации, на финансирование которого на территории субъекта Российской Федерации направляются средства бюджета субъекта Российской Федерации на реализацию базовой программы обязательного медицинского страхования
        /// </summary>
        public  IntField PeopleCount { get { return (IntField)Fields[aPeopleCount]; } }
        /// <summary>
        /// Ссылка на Медицинские организации в ТФОМС
        /// </summary>
        public  F003_MO Mo
        {
            get
            {
                // Returns null when no organization is linked.
                return (F003_MO)Fields[pMo].Value;
            }
            set
            {
                Fields[pMo].Value = value;
            }
        }
        #endregion Свойства
        #region Методы


    /// <summary>
    /// Получить объект данного типа.
    /// </summary>
    /// <param name="isNew">Создать ли новый объект. По умолчанию - true</param>
    /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_CAPITA_TARIFF GetInstance(bool isNew=true, Apartment apartment=null)
        {
            // Creates the object in the given apartment, or through the static lookup when none is
            // given.
            if(apartment==null)
                return (MO_CAPITA_TARIFF)GetInstance(_Entity, isNew); 
            return (MO_CAPITA_TARIFF)apartment.GetInstance(_Entity, isNew); 
        }

        /// <summary>
        /// Получить объект данного типа, находящийся в базе данных, по его
        /// уникальному идентификатору.
        /// </summary>
        /// <param name="primaryKey">Уникальный идентификатор объекта.</param>
        /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_CAPITA_TARIFF GetInstance(object primaryKey, Apartment apartment=null)
        {
            // Loads an existing rate by its key.
            if(apartment==null)
                return (MO_CAPITA_TARIFF)GetInstance(_Entity, primaryKey); 
            return (MO_CAPITA_TARIFF)apartment.GetInstance(_Entity, primaryKey); 
        }
        #endregion Методы
    }
}
