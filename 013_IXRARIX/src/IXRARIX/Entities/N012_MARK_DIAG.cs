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
    /// Классификатор соответствия маркёров диагнозам
    /// </summary>
    [Serializable]
	public class N012_MARK_DIAG : IESDataObject, IFederalDictionary
    {
		#region Поля
		/// <summary>
		/// Уникальный ключ
		/// Ключевое поле
		/// </summary>
		public const string aN012MarkDiagID = "N012MarkDiagID"; // Уникальный ключ
		/// <summary>
		/// Код результата иммуногистохимического исследования
		/// </summary>
		public const string aID_I_D = "ID_I_D"; // Код результата иммуногистохимического исследования
		/// <summary>
		/// ДИАГНОЗЫ (кодированная информация)
		/// </summary>
		public const string aDS_Igh = "DS_Igh"; // Диагноз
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
		/// <summary>
		/// Код иммуногистохимического исследования
		/// </summary>
		public const string aID_Igh = "ID_Igh"; // Код иммуногистохимического исследования
		#endregion //Поля

		#region Навигационные ссылки
		/// <summary>
		/// Классификатор показателей иммуногистохимического исследования (IHC)
		/// </summary>
		public const string pN010Mark = "N010Mark"; // Маркеры
		#endregion //Навигационные ссылки

		#region Константы
		/// <summary>
		/// Описание объекта
		/// </summary>
		public const string ObjectDescription = "Классификатор соответствия маркёров диагнозам";

		/// <summary>
		/// Имя сущности, соответствующее данному объекту
		/// </summary>
		public const string _Entity = "IXRARIX.N012_MARK_DIAG";
		#endregion  //Константы


        /// <summary>
        /// Конструктор объекта. Используется для создания нового экземпляра
        /// </summary>
        public N012_MARK_DIAG()
			: base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта. Используется DataMapper'ом для возможности создания одного экземпляра объекта через другой
        /// </summary>
        /// <param name="DataName">Имя данных</param>
        protected N012_MARK_DIAG(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор Объекта, возвращаемый методом GetInstance
        /// </summary>
        /// <param name="od">Описатель</param>
        protected N012_MARK_DIAG(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор с сериализацией. Используется для передачи объекта между клиентом и сервером
        /// </summary>
        /// <param name="info">Контейнер данных об объекте</param>
        /// <param name="context">Контекст, из которого вызывается объект</param>
        protected N012_MARK_DIAG(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Returns an N012_MARK_DIAG for the given description, apartment and key; a base-typed
		/// result would break casts to this class.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Hands the arguments to the base constructor unchanged, since the class has no state
			// of its own.
			return new N012_MARK_DIAG(od, apartment, pkValue);
		}

        /// <summary>
        /// Parameterless factory that creates another N012_MARK_DIAG from an existing one.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Reuses this instance's DataName rather than _Entity, so the new object has the same
            // data name as the current one.
            return new N012_MARK_DIAG(this.DataName);
        }

		#region Поля
        /// <summary>
        /// Уникальный ключ
        /// </summary>
        public GuidField N012MarkDiagID { get { return (GuidField) Fields[aN012MarkDiagID]; } }

        /// <summary>
        /// Код результата иммуногистохимического исследования
        /// </summary>
        public IntField ID_I_D { get { return (IntField) Fields[aID_I_D]; } }

        /// <summary>
        /// ДИАГНОЗЫ (кодированная информация)
        /// </summary>
        public StringField DS_Igh { get { return (StringField) Fields[aDS_Igh]; } }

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

        /// <summary>
        /// Код иммуногистохимического исследования
        /// </summary>
        public IntField ID_Igh { get { return (IntField) Fields[aID_Igh]; } }
		#endregion //Поля
		#region Ссылки
		/// <summary>
		/// Классификатор показателей иммуногистохимического исследования (IHC)
		/// </summary>
		public N010_MARK N010Mark
		{
			// Gives the linked N010_MARK, or null when the field holds null. A value of any other
			// type throws InvalidCastException.
			get { return (N010_MARK) Fields[pN010Mark].Value; }
			// Changes only the N010Mark link. ID_Igh is stored in its own field and is left as it
			// was, so both must be set to stay in agreement.
			set { Fields[pN010Mark].Value = value; }
		}
		#endregion //Ссылки

		#region Методы класса
		/// <summary>
		/// Статический конструктор экземпляра класса. Используется для новых объектов. В случае, если параметр isNew имеет значение false, метод вернет первый объект коллекции имеющихся экземпляров. isNew = true когда нужно получить свежий экземпляр класса. Если объект с заданным значением ключа не найден, то метод GetInstance(Description od, Object pkValue) бросит исключение.
		/// </summary>
		/// <param name="isNew">Флаг, определяющий необходимость возвращения нового объекта. Если true - возвращается новый объект. Если false - метод проверяет наличие уже существующего объекта, при отсутствии которого возвращается новый.</param>
		/// <param name="apartment">Квартира, в которой необходимо создать объект</param>
		public static N012_MARK_DIAG GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// GetInstance() with no arguments binds here with isNew = true. The cast throws
			// InvalidCastException if _Entity yields an object of another type.
			return apartment == null ? (N012_MARK_DIAG) BaseObject.GetInstance(_Entity, isNew) : (N012_MARK_DIAG) apartment.GetInstance(_Entity, isNew);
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
        public static N012_MARK_DIAG GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Used for every non-bool argument, including a bool boxed into an object. Literal
            // true or false goes to the isNew overload instead. A null apartment means the lookup
            // goes through BaseObject; otherwise it runs inside the given apartment.
            return apartment == null
                       ? (N012_MARK_DIAG) BaseObject.GetInstance(_Entity, primaryKey)
                       : (N012_MARK_DIAG) apartment.GetInstance(_Entity, primaryKey);
        }

		/// <summary>
		/// закидывает значение по умолчанию
		/// </summary>
		protected override void Initialize()
		{
			// Has to come first, so this false default replaces anything the base step may put
			// into Actual.
			base.Initialize();
			// A new marker-to-diagnosis row starts as not actual. It is not usable in this service
			// until Actual is set to true.
			Actual.Value = false; //Является ли запись актуальной для использования в данном сервисе
		}
		#endregion //Методы

		#region Строковые идентификаторы атрибутов
		/// <summary>
		/// Строковый идентификатор атрибута "Уникальный ключ"
		/// </summary>
		public static readonly StepString siaN012MarkDiagID = new StepString(aN012MarkDiagID); // Уникальный ключ
		/// <summary>
		/// Строковый идентификатор атрибута "Код результата иммуногистохимического исследования"
		/// </summary>
		public static readonly StepString siaID_I_D = new StepString(aID_I_D); // Код результата иммуногистохимического исследования
		/// <summary>
		/// Строковый идентификатор атрибута "ДИАГНОЗЫ (кодированная информация)"
		/// </summary>
		public static readonly StepString siaDS_Igh = new StepString(aDS_Igh); // Диагноз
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
		/// <summary>
		/// Строковый идентификатор атрибута "Код иммуногистохимического исследования"
		/// </summary>
		public static readonly StepString siaID_Igh = new StepString(aID_Igh); // Код иммуногистохимического исследования
		#endregion //Строковые идентификаторы атрибутов

		#region Строковые идентификаторы навигационных ссылок
		/// <summary>
		/// Строковый идентификатор навигационной ссылки "Классификатор показателей иммуногистохимического исследования (IHC)"
		/// </summary>
		public static readonly StepString sipN010Mark = new StepString(pN010Mark); // Маркеры
		#endregion //Строковые идентификаторы навигационных ссылок
	}
}
