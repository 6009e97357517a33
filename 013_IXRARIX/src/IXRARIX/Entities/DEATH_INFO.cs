using System;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using System.Runtime.Serialization;
using GEst.Common.Collections;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Информация о смерти застрахованного лица
	/// </summary>
	[Serializable]
	public class DEATH_INFO : IESDataObject
	{
		/// <summary>
		///  DeathInfoID - GUID
		/// </summary>
		public const string aDeathInfoID = "DeathInfoID";
		/// <summary>
		///  ENP - GUID
		/// </summary>
		public const string aENP = "ENP";
		/// <summary>
		/// Дата смерти
		/// </summary>
		public const string aDeathDate = "DeathDate";
		/// <summary>
		/// Тип информации
		/// </summary>
		public const string chInfoType = "InfoType";
        /// <summary>
        /// Застрахованное лицо
        /// </summary>
        public const string pInsured = "Insured";
        /// <summary>
        /// Запись об обращение в сфмшм
        /// </summary>
        public const string pFomsMessageTypeZp = "FomsMessageTypeZp";

        /// <summary>
        /// Описание компонента "Информация о смерти застрахованного лица"
        /// </summary>
        public const string ObjectDescription = "Информация о смерти застрахованного лица";

        /// <summary>
        /// Идентификатор компонента
        /// </summary>
        public const string _Entity = "IES.DEATH_INFO";

		/// <summary>
		/// Конструктор по умолчанию (создает новый компонент, если для данного компонента не существует ни одного объекта,
		/// или возвращает существующий объект), если существуют). Используйте этот конструктор, если хотите получить ссылку на
		/// новый или существующий объект).
		/// </summary>
		public DEATH_INFO() : base(_Entity)
        {
		}

		/// <summary>
		/// Конструктор используется, как правило, в ходе наследования, для создания нового объекта компонента "Информация о смерти застрахованного лица" с другой версией описания.
		/// </summary>
		/// <param name="DataName">Идентификатор объекта в системе</param>
		protected DEATH_INFO(string DataName) : base(DataName)
        {
		}

		/// <summary>
		/// Создает объект на основе имеющегося описания ObjectDescription, значения первичного ключа FieldPKValue
		/// </summary>
		/// <param name="od">Описание объекта. Может передаваться null, вместо него будет передана версия по умолчанию</param>
		/// <param name="apartment">Рабочая область</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected DEATH_INFO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
		}

		/// <summary>
		/// Использумтся при остановке приложения или расчете итогов
		/// загружает значения из десериалайзера
		/// </summary>
		/// <param name="info">Десериалайзер</param>
		/// <param name="context">Контекст</param>
		protected DEATH_INFO(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // Returns DEATH_INFO so the typed factory casts succeed.
            return new DEATH_INFO(od, apartment, pkValue);
        }

        /// <summary>
        /// Протокольный метод для создания объекта по умолчанию
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Carries over DataName so a subclass keeps its description version.
            return new DEATH_INFO(this.DataName);
        }

        #region Свойства

        /// <summary>
        ///  DeathInfoID - GUID
        /// </summary>
        public GuidField DeathInfoID
		{
			get { return (GuidField) this.Fields[DEATH_INFO.aDeathInfoID]; }
		}
		/// <summary>
		///  ENP - GUID
		/// </summary>
		public StringField ENP
		{
			get { return (StringField) this.Fields[DEATH_INFO.aENP]; }
		}
		/// <summary>
		/// Дата смерти
		/// </summary>
		public DateTimeField DeathDate
		{
			get { return (DateTimeField) this.Fields[DEATH_INFO.aDeathDate]; }
		}
		/// <summary>
		/// Тип информации
		/// </summary>
		public ChoiceField InfoType
		{
			get { return (ChoiceField) this.Fields[DEATH_INFO.chInfoType]; }
		}
        /// <summary>
        /// Застрахованное лицо
        /// </summary>
        public INSURED Insured
        {
            // Null when no insured person is linked.
            get { return (INSURED)this.Fields[DEATH_INFO.pInsured].Value; }
            set { this.Fields[DEATH_INFO.pInsured].Value = value; }
        }

        /// <summary>
        /// Запись об обращение в сфмшм
        /// </summary>
        public FOMS_MESSAGE_TYPE_ZP FomsMessageTypeZp
        {
            get { return (FOMS_MESSAGE_TYPE_ZP)this.Fields[DEATH_INFO.pFomsMessageTypeZp].Value; }
            set { this.Fields[DEATH_INFO.pFomsMessageTypeZp].Value = value; }
        }
        #endregion

        #region FACTORY_SUPPORT

        /// <summary>
        /// Возвращает новый экземпляр класса, если isNew = true, или первый найденный экземпляр, если он существует, иначе возвращает значение null
        /// </summary>
        /// <param name="isNew"></param>
        /// <param name="apartment"></param>
        /// <returns></returns>
        public static DEATH_INFO GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (DEATH_INFO) BaseObject.GetInstance(_Entity, isNew);

			return (DEATH_INFO) apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр класса по заданному значению первичного ключа
		/// </summary>
		/// <param name="primaryKey"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static DEATH_INFO GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (DEATH_INFO) BaseObject.GetInstance(_Entity, primaryKey);

			return (DEATH_INFO) apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region StepInfo

		/// <summary>
		/// StepString для свойства DeathInfoID
		/// </summary>
		public static readonly StepString siaDeathInfoID = new StepString("DeathInfoID");
		/// <summary>
		/// StepString для свойства ENP
		/// </summary>
		public static readonly StepString siaENP = new StepString("ENP");
		/// <summary>
		/// StepString для свойства DeathDate
		/// </summary>
		public static readonly StepString siaDeathDate = new StepString("DeathDate");
        /// <summary>
        /// StepChoice для свойства InfoType
        /// </summary>
        public static readonly StepString sichInfoType = new StepString("InfoType");
        /// <summary>
        /// StepObject для свойства Insured
        /// </summary>
        public static readonly StepString sipInsured = new StepString("Insured");
        /// <summary>
        /// StepObject для свойства FomsMessageTypeZp
        /// </summary>
        public static readonly StepString sipFomsMessageTypeZp = new StepString("FomsMessageTypeZp");

        #endregion

        #region CHOICES

        /// <summary>
        /// Allowed InfoType codes; the meaning of each code is not given in this class.
        /// </summary>
        public static class _InfoType
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }

        #endregion
    }
}
