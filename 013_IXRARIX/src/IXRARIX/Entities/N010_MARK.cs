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
    /// Классификатор маркёров
    /// </summary>
    [Serializable]
	public class N010_MARK : IESDataObject, IFederalDictionary
    {
		#region Поля
		/// <summary>
		/// Уникальный ключ
		/// Ключевое поле
		/// </summary>
		public const string aN010MarkID = "N010MarkID"; // Уникальный ключ
		/// <summary>
		/// Код иммуногистохимического исследования
		/// </summary>
		public const string aID_Igh = "ID_Igh"; // Код иммуногистохимического исследования
		/// <summary>
		/// Код показателя иммуногистохимического исследования (IHC)
		/// </summary>
		public const string aKOD_Igh = "KOD_Igh"; // Код показателя иммуногистохимического исследования (IHC)
		/// <summary>
		/// Наименование показателя иммуногистохимического исследования (IHC)
		/// </summary>
		public const string aIgh_NAME = "Igh_NAME"; // Наименование показателя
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
		public const string ObjectDescription = "Классификатор маркёров";

		/// <summary>
		/// Имя сущности, соответствующее данному объекту
		/// </summary>
		public const string _Entity = "IXRARIX.N010_MARK";
		#endregion  //Константы


        /// <summary>
        /// Конструктор объекта. Используется для создания нового экземпляра
        /// </summary>
        public N010_MARK()
			: base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта. Используется DataMapper'ом для возможности создания одного экземпляра объекта через другой
        /// </summary>
        /// <param name="DataName">Имя данных</param>
        protected N010_MARK(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор Объекта, возвращаемый методом GetInstance
        /// </summary>
        /// <param name="od">Описатель</param>
        protected N010_MARK(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор с сериализацией. Используется для передачи объекта между клиентом и сервером
        /// </summary>
        /// <param name="info">Контейнер данных об объекте</param>
        /// <param name="context">Контекст, из которого вызывается объект</param>
        protected N010_MARK(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Returns N010_MARK for the given description, apartment and key. Returning a base type
		/// here would make casts to this class fail.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Forwards all three arguments to the base constructor unchanged; the class holds no
			// fields of its own.
			return new N010_MARK(od, apartment, pkValue);
		}

        /// <summary>
        /// Parameterless factory that creates another N010_MARK from an existing one.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Takes DataName from this instance rather than _Entity, so the new object keeps the
            // current data name. Going through the public constructor would reset it to _Entity.
            return new N010_MARK(this.DataName);
        }

		#region Поля
        /// <summary>
        /// Уникальный ключ
        /// </summary>
        public GuidField N010MarkID { get { return (GuidField) Fields[aN010MarkID]; } }

        /// <summary>
        /// Код иммуногистохимического исследования
        /// </summary>
        public IntField ID_Igh { get { return (IntField) Fields[aID_Igh]; } }

        /// <summary>
        /// Код показателя иммуногистохимического исследования (IHC)
        /// </summary>
        public StringField KOD_Igh { get { return (StringField) Fields[aKOD_Igh]; } }

        /// <summary>
        /// Наименование показателя иммуногистохимического исследования (IHC)
        /// </summary>
        public StringField Igh_NAME { get { return (StringField) Fields[aIgh_NAME]; } }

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
		public static N010_MARK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no arguments this overload runs with isNew = true. The cast fails with
			// InvalidCastException if the entity named by _Entity does not produce an N010_MARK.
			return apartment == null ? (N010_MARK) BaseObject.GetInstance(_Entity, isNew) : (N010_MARK) apartment.GetInstance(_Entity, isNew);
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
        public static N010_MARK GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Receives any argument that is not statically a bool, a bool boxed as object
            // included. Literal true or false selects the isNew overload instead. When apartment
            // is null the lookup goes through BaseObject, otherwise it is confined to that
            // apartment.
            return apartment == null
                       ? (N010_MARK) BaseObject.GetInstance(_Entity, primaryKey)
                       : (N010_MARK) apartment.GetInstance(_Entity, primaryKey);
        }

		/// <summary>
		/// закидывает значение по умолчанию
		/// </summary>
		protected override void Initialize()
		{
			// Must run before the assignment below. Reversing the order would let anything the
			// base step assigns to Actual replace this default.
			base.Initialize();
			// A new marker record is not actual by default and stays unusable in this service
			// until Actual is set to true.
			Actual.Value = false; //Является ли запись актуальной для использования в данном сервисе
		}
		#endregion //Методы

		#region Строковые идентификаторы атрибутов
		/// <summary>
		/// Строковый идентификатор атрибута "Уникальный ключ"
		/// </summary>
		public static readonly StepString siaN010MarkID = new StepString(aN010MarkID); // Уникальный ключ
		/// <summary>
		/// Строковый идентификатор атрибута "Код иммуногистохимического исследования"
		/// </summary>
		public static readonly StepString siaID_Igh = new StepString(aID_Igh); // Код иммуногистохимического исследования
		/// <summary>
		/// Строковый идентификатор атрибута "Код показателя иммуногистохимического исследования (IHC)"
		/// </summary>
		public static readonly StepString siaKOD_Igh = new StepString(aKOD_Igh); // Код показателя иммуногистохимического исследования (IHC)
		/// <summary>
		/// Строковый идентификатор атрибута "Наименование показателя иммуногистохимического исследования (IHC)"
		/// </summary>
		public static readonly StepString siaIgh_NAME = new StepString(aIgh_NAME); // Наименование показателя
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
