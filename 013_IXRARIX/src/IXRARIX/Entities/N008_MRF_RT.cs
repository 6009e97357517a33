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
    /// Классификатор результатов гистологических исследований
    /// </summary>
    [Serializable]
	public class N008_MRF_RT : IESDataObject, IFederalDictionary
    {
		#region Поля
		/// <summary>
		/// Уникальный ключ
		/// Ключевое поле
		/// </summary>
		public const string aN008MrfRtID = "N008MrfRtID"; // Уникальный ключ
		/// <summary>
		/// Код результата микроскопического исследования
		/// </summary>
		public const string aID_R_M = "ID_R_M"; // Код результата микроскопического исследования
		/// <summary>
		/// Наименование результата микроскопического исследования
		/// </summary>
		public const string aR_M_NAME = "R_M_NAME"; // Наименование результата микроскопического исследования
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

		#region Навигационные ссылки
		/// <summary>
		/// Микроскопическая морфология опухоли
		/// </summary>
		public const string pN007Mrf = "N007Mrf"; // Микроскопическая морфология опухоли
		#endregion //Навигационные ссылки

		#region Константы
		/// <summary>
		/// Описание объекта
		/// </summary>
		public const string ObjectDescription = "Классификатор результатов гистологических исследований";

		/// <summary>
		/// Имя сущности, соответствующее данному объекту
		/// </summary>
		public const string _Entity = "IXRARIX.N008_MRF_RT";
		#endregion  //Константы


        /// <summary>
        /// Конструктор объекта. Используется для создания нового экземпляра
        /// </summary>
        public N008_MRF_RT()
			: base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта. Используется DataMapper'ом для возможности создания одного экземпляра объекта через другой
        /// </summary>
        /// <param name="DataName">Имя данных</param>
        protected N008_MRF_RT(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор Объекта, возвращаемый методом GetInstance
        /// </summary>
        /// <param name="od">Описатель</param>
        protected N008_MRF_RT(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор с сериализацией. Используется для передачи объекта между клиентом и сервером
        /// </summary>
        /// <param name="info">Контейнер данных об объекте</param>
        /// <param name="context">Контекст, из которого вызывается объект</param>
        protected N008_MRF_RT(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Factory for an instance with a given description, apartment and key. It must return
		/// N008_MRF_RT, not a base type, so that casts to this class succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Hands the arguments to the base constructor unchanged, since this class keeps no
			// state of its own.
			return new N008_MRF_RT(od, apartment, pkValue);
		}

        /// <summary>
        /// Parameterless factory that creates another object of the same class from an existing
        /// one.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Passes this object's DataName rather than _Entity, so the new object keeps the data
            // name this instance was built with. The public constructor would always use _Entity
            // instead.
            return new N008_MRF_RT(this.DataName);
        }

		#region Поля
        /// <summary>
        /// Уникальный ключ
        /// </summary>
        public GuidField N008MrfRtID { get { return (GuidField) Fields[aN008MrfRtID]; } }

        /// <summary>
        /// Код результата микроскопического исследования
        /// </summary>
        public IntField ID_R_M { get { return (IntField) Fields[aID_R_M]; } }

        /// <summary>
        /// Наименование результата микроскопического исследования
        /// </summary>
        public StringField R_M_NAME { get { return (StringField) Fields[aR_M_NAME]; } }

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
		#region Ссылки
		/// <summary>
		/// Микроскопическая морфология опухоли
		/// </summary>
		public N007_MRF N007Mrf
		{
			// Reads the linked N007_MRF through the field registered under pN007Mrf. A null Value
			// gives null, and an object of any other type throws InvalidCastException.
			get { return (N007_MRF) Fields[pN007Mrf].Value; }
			// Writes only the N007Mrf link field. This setter changes no other field of the
			// record.
			set { Fields[pN007Mrf].Value = value; }
		}
		#endregion //Ссылки

		#region Методы класса
		/// <summary>
		/// Статический конструктор экземпляра класса. Используется для новых объектов. В случае, если параметр isNew имеет значение false, метод вернет первый объект коллекции имеющихся экземпляров. isNew = true когда нужно получить свежий экземпляр класса. Если объект с заданным значением ключа не найден, то метод GetInstance(Description od, Object pkValue) бросит исключение.
		/// </summary>
		/// <param name="isNew">Флаг, определяющий необходимость возвращения нового объекта. Если true - возвращается новый объект. Если false - метод проверяет наличие уже существующего объекта, при отсутствии которого возвращается новый.</param>
		/// <param name="apartment">Квартира, в которой необходимо создать объект</param>
		public static N008_MRF_RT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A call with no arguments lands here with isNew = true. If the object produced under
			// _Entity is of another type, the cast throws InvalidCastException, so _Entity must
			// keep naming this class.
			return apartment == null ? (N008_MRF_RT) BaseObject.GetInstance(_Entity, isNew) : (N008_MRF_RT) apartment.GetInstance(_Entity, isNew);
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
        public static N008_MRF_RT GetInstance(object primaryKey, Apartment apartment = null)
        {
            // This overload is chosen for any non-bool argument, including a key boxed as object,
            // and even a bool stored in an object variable. A literal true or false binds to the
            // isNew overload instead. Without an apartment the lookup goes through BaseObject;
            // otherwise it is limited to that apartment.
            return apartment == null
                       ? (N008_MRF_RT) BaseObject.GetInstance(_Entity, primaryKey)
                       : (N008_MRF_RT) apartment.GetInstance(_Entity, primaryKey);
        }

		/// <summary>
		/// закидывает значение по умолчанию
		/// </summary>
		protected override void Initialize()
		{
			// Must stay before the Actual assignment. Otherwise anything the base step writes to
			// Actual would win over this default.
			base.Initialize();
			// New records start with Actual false, so a record counts as not usable in this
			// service until something sets it to true.
			Actual.Value = false; //Является ли запись актуальной для использования в данном сервисе
		}
		#endregion //Методы

		#region Строковые идентификаторы атрибутов
		/// <summary>
		/// Строковый идентификатор атрибута "Уникальный ключ"
		/// </summary>
		public static readonly StepString siaN008MrfRtID = new StepString(aN008MrfRtID); // Уникальный ключ
		/// <summary>
		/// Строковый идентификатор атрибута "Код результата микроскопического исследования"
		/// </summary>
		public static readonly StepString siaID_R_M = new StepString(aID_R_M); // Код результата микроскопического исследования
		/// <summary>
		/// Строковый идентификатор атрибута "Наименование результата микроскопического исследования"
		/// </summary>
		public static readonly StepString siaR_M_NAME = new StepString(aR_M_NAME); // Наименование результата микроскопического исследования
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

		#region Строковые идентификаторы навигационных ссылок
		/// <summary>
		/// Строковый идентификатор навигационной ссылки "Микроскопическая морфология опухоли"
		/// </summary>
		public static readonly StepString sipN007Mrf = new StepString(pN007Mrf); // Микроскопическая морфология опухоли
		#endregion //Строковые идентификаторы навигационных ссылок
	}
}
