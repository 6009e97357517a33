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
    /// Классификатор типов хирургического лечения
    /// </summary>
    [Serializable]
	public class N014_SURG_TREAT : IESDataObject, IFederalDictionary
    {
		#region Поля
		/// <summary>
		/// Уникальный ключ
		/// Ключевое поле
		/// </summary>
		public const string aN014SurgTreatID = "N014SurgTreatID"; // Уникальный ключ
		/// <summary>
		/// Код типа лечения
		/// </summary>
		public const string aID_THir = "ID_THir"; // Код типа лечения
		/// <summary>
		/// Наименование типа лечения 
		/// </summary>
		public const string aTHir_NAME = "THir_NAME"; // Наименование типа лечения 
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
		public const string ObjectDescription = "Классификатор типов хирургического лечения";

		/// <summary>
		/// Имя сущности, соответствующее данному объекту
		/// </summary>
		public const string _Entity = "IXRARIX.N014_SURG_TREAT";
		#endregion  //Константы


        /// <summary>
        /// Конструктор объекта. Используется для создания нового экземпляра
        /// </summary>
        public N014_SURG_TREAT()
			: base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта. Используется DataMapper'ом для возможности создания одного экземпляра объекта через другой
        /// </summary>
        /// <param name="DataName">Имя данных</param>
        protected N014_SURG_TREAT(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор Объекта, возвращаемый методом GetInstance
        /// </summary>
        /// <param name="od">Описатель</param>
        protected N014_SURG_TREAT(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор с сериализацией. Используется для передачи объекта между клиентом и сервером
        /// </summary>
        /// <param name="info">Контейнер данных об объекте</param>
        /// <param name="context">Контекст, из которого вызывается объект</param>
        protected N014_SURG_TREAT(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Must return N014_SURG_TREAT for the given description, apartment and key; a base-typed
		/// result would make casts to this class fail.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Passes the arguments to the base constructor unchanged, as this class keeps no
			// instance state.
			return new N014_SURG_TREAT(od, apartment, pkValue);
		}

        /// <summary>
        /// Parameterless factory that creates another N014_SURG_TREAT from an existing one.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Uses this instance's DataName instead of _Entity, so the new object keeps the
            // current data name. The public constructor always gives it _Entity.
            return new N014_SURG_TREAT(this.DataName);
        }

		#region Поля
        /// <summary>
        /// Уникальный ключ
        /// </summary>
        public GuidField N014SurgTreatID { get { return (GuidField) Fields[aN014SurgTreatID]; } }

        /// <summary>
        /// Код типа лечения
        /// </summary>
        public IntField ID_THir { get { return (IntField) Fields[aID_THir]; } }

        /// <summary>
        /// Наименование типа лечения 
        /// </summary>
        public StringField THir_NAME { get { return (StringField) Fields[aTHir_NAME]; } }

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
		public static N014_SURG_TREAT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no arguments this overload runs with isNew = true. If _Entity produces an
			// object of another type, the cast throws InvalidCastException.
			return apartment == null ? (N014_SURG_TREAT) BaseObject.GetInstance(_Entity, isNew) : (N014_SURG_TREAT) apartment.GetInstance(_Entity, isNew);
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
        public static N014_SURG_TREAT GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Receives any argument not typed as bool at compile time, including a bool boxed as
            // object. Literal true or false selects the isNew overload. A null apartment routes
            // the lookup through BaseObject; otherwise it stays inside that apartment.
            return apartment == null
                       ? (N014_SURG_TREAT) BaseObject.GetInstance(_Entity, primaryKey)
                       : (N014_SURG_TREAT) apartment.GetInstance(_Entity, primaryKey);
        }

		/// <summary>
		/// закидывает значение по умолчанию
		/// </summary>
		protected override void Initialize()
		{
			// Kept first so this default overrides whatever the base step may assign to Actual.
			// Reordering would let the base value win.
			base.Initialize();
			// New surgical treatment types start as not actual. They cannot be used in this
			// service until Actual is set to true.
			Actual.Value = false; //Является ли запись актуальной для использования в данном сервисе
		}
		#endregion //Методы

		#region Строковые идентификаторы атрибутов
		/// <summary>
		/// Строковый идентификатор атрибута "Уникальный ключ"
		/// </summary>
		public static readonly StepString siaN014SurgTreatID = new StepString(aN014SurgTreatID); // Уникальный ключ
		/// <summary>
		/// Строковый идентификатор атрибута "Код типа лечения"
		/// </summary>
		public static readonly StepString siaID_THir = new StepString(aID_THir); // Код типа лечения
		/// <summary>
		/// Строковый идентификатор атрибута "Наименование типа лечения "
		/// </summary>
		public static readonly StepString siaTHir_NAME = new StepString(aTHir_NAME); // Наименование типа лечения 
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
