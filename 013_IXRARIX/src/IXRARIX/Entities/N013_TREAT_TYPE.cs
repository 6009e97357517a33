using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Классификатор типов лечения
    /// </summary>
    [Serializable]
	public class N013_TREAT_TYPE : IESDataObject, IFederalDictionary
    {
		#region Поля
		/// <summary>
		/// Уникальный ключ
		/// Ключевое поле
		/// </summary>
		public const string aN013TreatTypeID = "N013TreatTypeID"; // Уникальный ключ
		/// <summary>
		/// Код типа лечения
		/// </summary>
		public const string aID_TLech = "ID_TLech"; // Код типа лечения
		/// <summary>
		/// Наименование типа лечения 
		/// </summary>
		public const string aTLech_NAME = "TLech_NAME"; // Наименование типа лечения 
		/// <summary>
		/// Дата начала действия записи 
		/// Формат: yyyy-MM-dd
		/// </summary>
		public const string aDATEBEG = "DATEBEG"; // Дата начала действия записи в формате "yyyy-MM-dd"
		/// <summary>
		/// Дата окончания действия записи 
		/// Формат: yyyy-MM-dd
		/// </summary>
		public const string aDATEEND = "DATEEND"; // Дата окончания действия записи в формате "yyyy-MM-dd"
		/// <summary>
		/// Является ли запись актуальной для использования в данном сервисе
		/// </summary>
		public const string aActual = "Actual"; // Является ли запись актуальной для использования в данном сервисе
		/// <summary>
		/// Контрольная сумма
		/// </summary>
		public const string aHash = "Hash"; // Хэш запись
		#endregion //Поля


		#region Константы
		/// <summary>
		/// Описание объекта
		/// </summary>
		public const string ObjectDescription = "Классификатор типов лечения";

		/// <summary>
		/// Имя сущности, соответствующее данному объекту
		/// </summary>
		public const string _Entity = "IXRARIX.N013_TREAT_TYPE";
		#endregion  //Константы


        /// <summary>
        /// Конструктор объекта. Используется для создания нового экземпляра
        /// </summary>
        public N013_TREAT_TYPE()
			: base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта. Используется DataMapper'ом для возможности создания одного экземпляра объекта через другой
        /// </summary>
        /// <param name="DataName">Имя данных</param>
        protected N013_TREAT_TYPE(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор Объекта, возвращаемый методом GetInstance
        /// </summary>
        /// <param name="od">Описатель</param>
        protected N013_TREAT_TYPE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор с сериализацией. Используется для передачи объекта между клиентом и сервером
        /// </summary>
        /// <param name="info">Контейнер данных об объекте</param>
        /// <param name="context">Контекст, из которого вызывается объект</param>
        protected N013_TREAT_TYPE(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Must return N013_TREAT_TYPE for the given description, apartment and key, so that casts
		/// to this class succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Forwards the arguments to the base constructor; no state is added here.
			return new N013_TREAT_TYPE(od, apartment, pkValue);
		}

        /// <summary>
        /// Parameterless factory that creates another N013_TREAT_TYPE from an existing instance.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Passes this object's DataName, not _Entity, so the new object keeps the current data
            // name. The public constructor always uses _Entity.
            return new N013_TREAT_TYPE(this.DataName);
        }

		#region Поля
        /// <summary>
        /// Уникальный ключ
        /// </summary>
        public GuidField N013TreatTypeID { get { return (GuidField) Fields[aN013TreatTypeID]; } }

        /// <summary>
        /// Код типа лечения
        /// </summary>
        public IntField ID_TLech { get { return (IntField) Fields[aID_TLech]; } }

        /// <summary>
        /// Наименование типа лечения 
        /// </summary>
        public StringField TLech_NAME { get { return (StringField) Fields[aTLech_NAME]; } }

        /// <summary>
        /// Дата начала действия записи в формате "yyyy-MM-dd"
        /// </summary>
        public DateTimeField DATEBEG { get { return (DateTimeField) Fields[aDATEBEG]; } }

        /// <summary>
        /// Дата окончания действия записи в формате "yyyy-MM-dd"
        /// </summary>
        public DateTimeField DATEEND { get { return (DateTimeField) Fields[aDATEEND]; } }

        /// <summary>
        /// Является ли запись актуальной для использования в данном сервисе
        /// </summary>
        public BoolField Actual { get { return (BoolField) Fields[aActual]; } }

        /// <summary>
        /// контрольная сумма
        /// </summary>
        public StringField Hash { get { return (StringField) Fields[aHash]; } }
		#endregion //Поля

		#region Методы класса
		/// <summary>
		/// Статический конструктор экземпляра класса. Используется для новых объектов. В случае, если параметр isNew имеет значение false, метод вернет первый объект коллекции имеющихся экземпляров. isNew = true когда нужно получить свежий экземпляр класса. Если объект с заданным значением ключа не найден, то метод GetInstance(Description od, Object pkValue) бросит исключение.
		/// </summary>
		/// <param name="isNew">Флаг, определяющий необходимость возвращения нового объекта. Если true - возвращается новый объект. Если false - метод проверяет наличие уже существующего объекта, при отсутствии которого возвращается новый.</param>
		/// <param name="apartment">Квартира, в которой необходимо создать объект</param>
		public static N013_TREAT_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A call without arguments runs this overload with isNew = true. The cast throws
			// InvalidCastException if _Entity gives an object of another type.
			return apartment == null ? (N013_TREAT_TYPE) BaseObject.GetInstance(_Entity, isNew) : (N013_TREAT_TYPE) apartment.GetInstance(_Entity, isNew);
		}

        /// <summary>
        /// Статический конструктор экземпляра класса. 
        /// Для старых объектов.
        /// Если объект отсутствует в кэше, то он будет загружен из базы данных.
        /// Если объект в базе данных отсутствует,
        /// то метод GetInstance(Description od, Object pkValue) бросит исключение.
        /// </summary>
        /// <param name="primaryKey">Первичный ключ</param>
        /// <param name="apartment">Квартира, в которой необходимо создать объект</param>
        public static N013_TREAT_TYPE GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Chosen for any argument not statically a bool, a boxed bool included. Literal true
            // or false picks the isNew overload. With no apartment the lookup goes through
            // BaseObject; otherwise it is limited to that apartment.
            return apartment == null
                       ? (N013_TREAT_TYPE) BaseObject.GetInstance(_Entity, primaryKey)
                       : (N013_TREAT_TYPE) apartment.GetInstance(_Entity, primaryKey);
        }

		/// <summary>
		/// закидывает значение по умолчанию
		/// </summary>
		protected override void Initialize()
		{
			// Must stay above the assignment, or a value the base step writes to Actual would
			// replace false.
			base.Initialize();
			// New treatment types default to not actual and stay unusable in this service until
			// Actual is set to true.
			Actual.Value = false; //Является ли запись актуальной для использования в данном сервисе
		}
		#endregion //Методы

		#region Строковые идентификаторы атрибутов
		/// <summary>
		/// Строковый идентификатор атрибута "Уникальный ключ"
		/// </summary>
		public static readonly StepString siaN013TreatTypeID = new StepString(aN013TreatTypeID); // Уникальный ключ
		/// <summary>
		/// Строковый идентификатор атрибута "Код типа лечения"
		/// </summary>
		public static readonly StepString siaID_TLech = new StepString(aID_TLech); // Код типа лечения
		/// <summary>
		/// Строковый идентификатор атрибута "Наименование типа лечения "
		/// </summary>
		public static readonly StepString siaTLech_NAME = new StepString(aTLech_NAME); // Наименование типа лечения 
		/// <summary>
		/// Строковый идентификатор атрибута "Дата начала действия записи "
		/// Формат: yyyy-MM-dd
		/// </summary>
		public static readonly StepString siaDATEBEG = new StepString(aDATEBEG); // Дата начала действия записи в формате "yyyy-MM-dd"
		/// <summary>
		/// Строковый идентификатор атрибута "Дата окончания действия записи "
		/// Формат: yyyy-MM-dd
		/// </summary>
		public static readonly StepString siaDATEEND = new StepString(aDATEEND); // Дата окончания действия записи в формате "yyyy-MM-dd"
		/// <summary>
		/// Строковый идентификатор атрибута "Является ли запись актуальной для использования в данном сервисе"
		/// </summary>
		public static readonly StepString siaActual = new StepString(aActual); // Является ли запись актуальной для использования в данном сервисе
		/// <summary>
		/// Строковый идентификатор атрибута "Контрольная сумма"
		/// </summary>
		public static readonly StepString siaHash = new StepString(aHash); // Хэш запись
		#endregion //Строковые идентификаторы атрибутов
	}
}
