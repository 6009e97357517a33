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
    /// Классификатор соответствия гистологических признаков диагнозам
    /// </summary>
    [Serializable]
	public class N009_MRT_DS : IESDataObject, IFederalDictionary
    {
		#region Поля
		/// <summary>
		/// Уникальный ключ
		/// Ключевое поле
		/// </summary>
		public const string aN009MrtDsID = "N009MrtDsID"; // Уникальный ключ
		/// <summary>
		/// Код результата микроскопического исследования
		/// </summary>
		public const string aID_M_D = "ID_M_D"; // Код результата микроскопического исследования
		/// <summary>
		/// Код диагноза
		/// </summary>
		public const string aDS_Mrf = "DS_Mrf"; // Код диагноза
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
		public const string ObjectDescription = "Классификатор соответствия гистологических признаков диагнозам";

		/// <summary>
		/// Имя сущности, соответствующее данному объекту
		/// </summary>
		public const string _Entity = "IXRARIX.N009_MRT_DS";
		#endregion  //Константы


        /// <summary>
        /// Конструктор объекта. Используется для создания нового экземпляра
        /// </summary>
        public N009_MRT_DS()
			: base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта. Используется DataMapper'ом для возможности создания одного экземпляра объекта через другой
        /// </summary>
        /// <param name="DataName">Имя данных</param>
        protected N009_MRT_DS(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор Объекта, возвращаемый методом GetInstance
        /// </summary>
        /// <param name="od">Описатель</param>
        protected N009_MRT_DS(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор с сериализацией. Используется для передачи объекта между клиентом и сервером
        /// </summary>
        /// <param name="info">Контейнер данных об объекте</param>
        /// <param name="context">Контекст, из которого вызывается объект</param>
        protected N009_MRT_DS(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Must return an N009_MRT_DS for the given description, apartment and key; a base-typed
		/// object would break casts to this class.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Arguments go straight to the base constructor, because this class adds no instance
			// state.
			return new N009_MRT_DS(od, apartment, pkValue);
		}

        /// <summary>
        /// Parameterless factory that builds another N009_MRT_DS from an existing instance.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Uses this object's DataName, not _Entity, so the new object carries the same data
            // name as the current one. The public constructor would always pass _Entity.
            return new N009_MRT_DS(this.DataName);
        }

		#region Поля
        /// <summary>
        /// Уникальный ключ
        /// </summary>
        public GuidField N009MrtDsID { get { return (GuidField) Fields[aN009MrtDsID]; } }

        /// <summary>
        /// Код результата микроскопического исследования
        /// </summary>
        public IntField ID_M_D { get { return (IntField) Fields[aID_M_D]; } }

        /// <summary>
        /// Код диагноза
        /// </summary>
        public StringField DS_Mrf { get { return (StringField) Fields[aDS_Mrf]; } }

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
			// Returns the linked N007_MRF, or null when the field holds null. A value of another
			// type throws InvalidCastException.
			get { return (N007_MRF) Fields[pN007Mrf].Value; }
			// Writes only the link field. ID_M_D and DS_Mrf are not touched by this setter.
			set { Fields[pN007Mrf].Value = value; }
		}
		#endregion //Ссылки

		#region Методы класса
		/// <summary>
		/// Статический конструктор экземпляра класса. Используется для новых объектов. В случае, если параметр isNew имеет значение false, метод вернет первый объект коллекции имеющихся экземпляров. isNew = true когда нужно получить свежий экземпляр класса. Если объект с заданным значением ключа не найден, то метод GetInstance(Description od, Object pkValue) бросит исключение.
		/// </summary>
		/// <param name="isNew">Флаг, определяющий необходимость возвращения нового объекта. Если true - возвращается новый объект. Если false - метод проверяет наличие уже существующего объекта, при отсутствии которого возвращается новый.</param>
		/// <param name="apartment">Квартира, в которой необходимо создать объект</param>
		public static N009_MRT_DS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// GetInstance() with no arguments resolves here with isNew = true. The cast throws
			// InvalidCastException if the object made for _Entity is not an N009_MRT_DS.
			return apartment == null ? (N009_MRT_DS) BaseObject.GetInstance(_Entity, isNew) : (N009_MRT_DS) apartment.GetInstance(_Entity, isNew);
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
        public static N009_MRT_DS GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Picked for every argument that is not a compile-time bool, including a bool boxed
            // into an object. Literal true or false goes to the isNew overload. A null apartment
            // routes the lookup through BaseObject; otherwise it stays within the given apartment.
            return apartment == null
                       ? (N009_MRT_DS) BaseObject.GetInstance(_Entity, primaryKey)
                       : (N009_MRT_DS) apartment.GetInstance(_Entity, primaryKey);
        }

		/// <summary>
		/// закидывает значение по умолчанию
		/// </summary>
		protected override void Initialize()
		{
			// Kept ahead of the assignment below, so a value the base step may put into Actual is
			// replaced by false, not the other way round.
			base.Initialize();
			// A new mapping row starts as not actual. It only becomes usable in this service once
			// Actual is set to true elsewhere.
			Actual.Value = false; //Является ли запись актуальной для использования в данном сервисе
		}
		#endregion //Методы

		#region Строковые идентификаторы атрибутов
		/// <summary>
		/// Строковый идентификатор атрибута "Уникальный ключ"
		/// </summary>
		public static readonly StepString siaN009MrtDsID = new StepString(aN009MrtDsID); // Уникальный ключ
		/// <summary>
		/// Строковый идентификатор атрибута "Код результата микроскопического исследования"
		/// </summary>
		public static readonly StepString siaID_M_D = new StepString(aID_M_D); // Код результата микроскопического исследования
		/// <summary>
		/// Строковый идентификатор атрибута "Код диагноза"
		/// </summary>
		public static readonly StepString siaDS_Mrf = new StepString(aDS_Mrf); // Код диагноза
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
