using System;
using GEst;
using GEst.Common;
using GEst.Expression;
using System.Runtime.Serialization;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using RaldaVia.Entities;


namespace IXRARIX.Entities
{
	/// <summary>
	/// Файл с данными о приостановлении действия полисов
	/// </summary>
	[Serializable]
	public class STOP_LIST : IESDataObject
	{
		/// <summary>
		///  StopListID - GUID
		/// </summary>
		public const string aStopListID = "StopListID";
		/// <summary>
		/// FILENAME
		/// </summary>
		public const string aFILENAME = "FILENAME";
		/// <summary>
		/// SMOCOD
		/// </summary>
		public const string aSMOCOD = "SMOCOD";
		/// <summary>
		/// PRZCOD
		/// </summary>
		public const string aPRZCOD = "PRZCOD";
		/// <summary>
		/// NRECORDS
		/// </summary>
		public const string aNRECORDS = "NRECORDS";
		/// <summary>
		/// Дата загрузки
		/// </summary>
		public const string aLoadDate = "LoadDate";
        /// <summary>
        /// Файл
        /// </summary>
        public const string pXmlFile = "XmlFile";
        /// <summary>
        /// Записи файла
        /// </summary>
        public const string cStopListItems = "StopListItems";
        /// <summary>
        /// Задания ТФОМС
        /// </summary>
        public const string cPolicyTasks = "PolicyTasks";

		/// <summary>
		/// Описание компонента "Файл с данными о приостановлении действия полисов"
		/// </summary>
		public const string ObjectDescription = "Файл с данными о приостановлении действия полисов";

		/// <summary>
		/// Идентификатор компонента
		/// </summary>
		public const string _Entity = "IES.STOP_LIST";

		/// <summary>
		/// Конструктор по умолчанию (создает новый компонент, если для данного компонента не существует ни одного объекта,
		/// или возвращает существующий объект), если существуют). Используйте этот конструктор, если хотите получить ссылку на
		/// новый или существующий объект).
		/// </summary>
		public STOP_LIST() : base(_Entity)
        {
		}

		/// <summary>
		/// Конструктор используется, как правило, в ходе наследования, для создания нового объекта компонента "Файл с данными о приостановлении действия полисов" с другой версией описания.
		/// </summary>
		/// <param name="DataName">Идентификатор объекта в системе</param>
		protected STOP_LIST(string DataName) : base(DataName)
        {
		}

		/// <summary>
		/// Создает объект на основе имеющегося описания ObjectDescription, значения первичного ключа FieldPKValue
		/// </summary>
		/// <param name="od">Описание объекта. Может передаваться null, вместо него будет передана версия по умолчанию</param>
		/// <param name="apartment">Рабочая область</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected STOP_LIST(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
		}

		/// <summary>
		/// Использумтся при остановке приложения или расчете итогов
		/// загружает значения из десериалайзера
		/// </summary>
		/// <param name="info">Десериалайзер</param>
		/// <param name="context">Контекст</param>
		protected STOP_LIST(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // Framework hook that builds a STOP_LIST bound to the given description, apartment and
            // key; it must return this exact type, because the typed GetInstance overloads cast
            // the result to STOP_LIST.
            return new STOP_LIST(od, apartment, pkValue);
        }

        /// <summary>
        /// Протокольный метод для создания объекта по умолчанию
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Reuses this object's DataName, so a subclass made with another description version
            // keeps that version when the framework asks for a default object.
            return new STOP_LIST(this.DataName);
        }

        #region Свойства

        /// <summary>
        ///  StopListID - GUID
        /// </summary>
        public GuidField StopListID
		{
			// Each typed property is a cast over the field looked up by its name constant, so the
			// constant and the field name in the description must match, and the cast must match
			// the declared field type.
			get { return (GuidField) this.Fields[STOP_LIST.aStopListID]; }
		}
		/// <summary>
		/// FILENAME
		/// </summary>
		public StringField FILENAME
		{
			get { return (StringField) this.Fields[STOP_LIST.aFILENAME]; }
		}
		/// <summary>
		/// SMOCOD
		/// </summary>
		public StringField SMOCOD
		{
			get { return (StringField) this.Fields[STOP_LIST.aSMOCOD]; }
		}
		/// <summary>
		/// PRZCOD
		/// </summary>
		public StringField PRZCOD
		{
			get { return (StringField) this.Fields[STOP_LIST.aPRZCOD]; }
		}
		/// <summary>
		/// NRECORDS
		/// </summary>
		public IntField NRECORDS
		{
			// NRECORDS is held as an IntField; nothing in this class checks it against the real
			// number of StopListItems.
			get { return (IntField) this.Fields[STOP_LIST.aNRECORDS]; }
		}
		/// <summary>
		/// Дата загрузки
		/// </summary>
		public DateTimeField LoadDate
		{
			get { return (DateTimeField) this.Fields[STOP_LIST.aLoadDate]; }
		}
        /// <summary>
        /// Файл
        /// </summary>
        public FILE XmlFile
        {
            // Reference properties read and write the field's Value rather than the field itself;
            // the getter yields null when no file is linked.
            get { return (FILE)this.Fields[STOP_LIST.pXmlFile].Value; }
            set { this.Fields[STOP_LIST.pXmlFile].Value = value; }
        }
        /// <summary>
        /// Записи файла
        /// </summary>
        public ChildList StopListItems
        {
            // Child collections are returned as the field object itself, not as a copy, so changes
            // made through it act on this object's children.
            get { return (ChildList)this.Fields[STOP_LIST.cStopListItems]; }
        }
        /// <summary>
        /// Задания ТФОМС
        /// </summary>
        public ChildList PolicyTasks
        {
            get { return (ChildList)this.Fields[STOP_LIST.cPolicyTasks]; }
        }

        #endregion

        #region FACTORY_SUPPORT

        /// <summary>
		/// Возвращает новый экземпляр класса, если isNew = true, или первый найденный экземпляр, если он существует, иначе возвращает значение null
		/// </summary>
		/// <param name="isNew"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static STOP_LIST GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the shared BaseObject factory is used; with one, the instance
			// is created or found inside that apartment.
			if(apartment == null)
				return (STOP_LIST) BaseObject.GetInstance(_Entity, isNew);

			return (STOP_LIST) apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр класса по заданному значению первичного ключа
		/// </summary>
		/// <param name="primaryKey"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static STOP_LIST GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by primary key follows the same apartment rule as the isNew overload.
			if(apartment == null)
				return (STOP_LIST) BaseObject.GetInstance(_Entity, primaryKey);

			return (STOP_LIST) apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region StepInfo

		/// <summary>
		/// StepString для свойства StopListID
		/// </summary>
		public static readonly StepString siaStopListID = new StepString("StopListID");
		/// <summary>
		/// StepString для свойства FILENAME
		/// </summary>
		public static readonly StepString siaFILENAME = new StepString("FILENAME");
		/// <summary>
		/// StepString для свойства SMOCOD
		/// </summary>
		public static readonly StepString siaSMOCOD = new StepString("SMOCOD");
		/// <summary>
		/// StepString для свойства PRZCOD
		/// </summary>
		public static readonly StepString siaPRZCOD = new StepString("PRZCOD");
		/// <summary>
		/// StepString для свойства NRECORDS
		/// </summary>
		public static readonly StepString siaNRECORDS = new StepString("NRECORDS");
		/// <summary>
		/// StepString для свойства LoadDate
		/// </summary>
		public static readonly StepString siaLoadDate = new StepString("LoadDate");
        /// <summary>
        /// StepObject для свойства XmlFile
        /// </summary>
        public static readonly StepString sipXmlFile = new StepString("XmlFile");
        /// <summary>
        /// StepCollection для свойства StopListItems
        /// </summary>
        public static readonly StepString sicStopListItems = new StepString("StopListItems");
        /// <summary>
        /// StepCollection для свойства PolicyTasks
        /// </summary>
        public static readonly StepString sicPolicyTasks = new StepString("PolicyTasks");

        #endregion

    }
}
