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
    /// Классификатор значений маркёров
    /// </summary>
    [Serializable]
	public class N011_MARK_VALUE : IESDataObject, IFederalDictionary
    {
		#region Поля
		/// <summary>
		/// Уникальный ключ
		/// Ключевое поле
		/// </summary>
		public const string aN011MarkValueID = "N011MarkValueID"; // Уникальный ключ
		/// <summary>
		/// Код результата иммуногистохимического исследования
		/// </summary>
		public const string aID_R_I = "ID_R_I"; // Код результата иммуногистохимического исследования
		/// <summary>
		/// Код результата иммуногистохимического исследования (IHC)
		/// </summary>
		public const string aKOD_R_I = "KOD_R_I"; // Код результата иммуногистохимического исследования (IHC)
		/// <summary>
		/// Наименование результата иммуногистохимического исследования (IHC)
		/// </summary>
		public const string aR_I_NAME = "R_I_NAME"; // Наименование результата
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
		public const string ObjectDescription = "Классификатор значений маркёров";

		/// <summary>
		/// Имя сущности, соответствующее данному объекту
		/// </summary>
		public const string _Entity = "IXRARIX.N011_MARK_VALUE";
		#endregion  //Константы


        /// <summary>
        /// Конструктор объекта. Используется для создания нового экземпляра
        /// </summary>
        public N011_MARK_VALUE()
			: base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта. Используется DataMapper'ом для возможности создания одного экземпляра объекта через другой
        /// </summary>
        /// <param name="DataName">Имя данных</param>
        protected N011_MARK_VALUE(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор Объекта, возвращаемый методом GetInstance
        /// </summary>
        /// <param name="od">Описатель</param>
        protected N011_MARK_VALUE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор с сериализацией. Используется для передачи объекта между клиентом и сервером
        /// </summary>
        /// <param name="info">Контейнер данных об объекте</param>
        /// <param name="context">Контекст, из которого вызывается объект</param>
        protected N011_MARK_VALUE(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Must produce an N011_MARK_VALUE for the given description, apartment and key, so that
		/// casts to this class succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Passes the arguments through to the base constructor; this class keeps no instance
			// state of its own.
			return new N011_MARK_VALUE(od, apartment, pkValue);
		}

        /// <summary>
        /// Parameterless factory that builds another N011_MARK_VALUE from an existing instance.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Copies this object's DataName into the new instance instead of using _Entity. The
            // public constructor would always give it _Entity.
            return new N011_MARK_VALUE(this.DataName);
        }

		#region Поля
        /// <summary>
        /// Уникальный ключ
        /// </summary>
        public GuidField N011MarkValueID { get { return (GuidField) Fields[aN011MarkValueID]; } }

        /// <summary>
        /// Код результата иммуногистохимического исследования
        /// </summary>
        public IntField ID_R_I { get { return (IntField) Fields[aID_R_I]; } }

        /// <summary>
        /// Код результата иммуногистохимического исследования (IHC)
        /// </summary>
        public StringField KOD_R_I { get { return (StringField) Fields[aKOD_R_I]; } }

        /// <summary>
        /// Наименование результата иммуногистохимического исследования (IHC)
        /// </summary>
        public StringField R_I_NAME { get { return (StringField) Fields[aR_I_NAME]; } }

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
			// Returns the linked N010_MARK, or null when the field is empty. Any other object type
			// in the field throws InvalidCastException.
			get { return (N010_MARK) Fields[pN010Mark].Value; }
			// Writes only the N010Mark link. ID_Igh is a separate integer field, and this setter
			// does not update it, so the two can differ unless both are set.
			set { Fields[pN010Mark].Value = value; }
		}
		#endregion //Ссылки

		#region Методы класса
		/// <summary>
		/// Статический конструктор экземпляра класса. Используется для новых объектов. В случае, если параметр isNew имеет значение false, метод вернет первый объект коллекции имеющихся экземпляров. isNew = true когда нужно получить свежий экземпляр класса. Если объект с заданным значением ключа не найден, то метод GetInstance(Description od, Object pkValue) бросит исключение.
		/// </summary>
		/// <param name="isNew">Флаг, определяющий необходимость возвращения нового объекта. Если true - возвращается новый объект. Если false - метод проверяет наличие уже существующего объекта, при отсутствии которого возвращается новый.</param>
		/// <param name="apartment">Квартира, в которой необходимо создать объект</param>
		public static N011_MARK_VALUE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A call without arguments resolves here with isNew = true. If the object made for
			// _Entity is not an N011_MARK_VALUE, the cast throws InvalidCastException.
			return apartment == null ? (N011_MARK_VALUE) BaseObject.GetInstance(_Entity, isNew) : (N011_MARK_VALUE) apartment.GetInstance(_Entity, isNew);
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
        public static N011_MARK_VALUE GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Selected for any argument not typed as bool at compile time, so a bool held in an
            // object variable also lands here. A literal true or false picks the isNew overload. A
            // null apartment sends the lookup through BaseObject; otherwise it stays within that
            // apartment.
            return apartment == null
                       ? (N011_MARK_VALUE) BaseObject.GetInstance(_Entity, primaryKey)
                       : (N011_MARK_VALUE) apartment.GetInstance(_Entity, primaryKey);
        }

		/// <summary>
		/// закидывает значение по умолчанию
		/// </summary>
		protected override void Initialize()
		{
			// Must precede the Actual assignment. Otherwise a value the base step writes to Actual
			// would replace false.
			base.Initialize();
			// New value records default to not actual and cannot be used in this service until
			// Actual is set to true.
			Actual.Value = false; //Является ли запись актуальной для использования в данном сервисе
		}
		#endregion //Методы

		#region Строковые идентификаторы атрибутов
		/// <summary>
		/// Строковый идентификатор атрибута "Уникальный ключ"
		/// </summary>
		public static readonly StepString siaN011MarkValueID = new StepString(aN011MarkValueID); // Уникальный ключ
		/// <summary>
		/// Строковый идентификатор атрибута "Код результата иммуногистохимического исследования"
		/// </summary>
		public static readonly StepString siaID_R_I = new StepString(aID_R_I); // Код результата иммуногистохимического исследования
		/// <summary>
		/// Строковый идентификатор атрибута "Код результата иммуногистохимического исследования (IHC)"
		/// </summary>
		public static readonly StepString siaKOD_R_I = new StepString(aKOD_R_I); // Код результата иммуногистохимического исследования (IHC)
		/// <summary>
		/// Строковый идентификатор атрибута "Наименование результата иммуногистохимического исследования (IHC)"
		/// </summary>
		public static readonly StepString siaR_I_NAME = new StepString(aR_I_NAME); // Наименование результата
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
