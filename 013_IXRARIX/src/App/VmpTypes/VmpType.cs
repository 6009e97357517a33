namespace App.VmpTypes
{
	using System;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using DateTypes;
	using TextTypes;
	using Collections;
	
	/// <summary>
	/// V018. Тип и место выполнения ВМП
	/// </summary>
	[Serializable]
	public class VmpType : PersistentObjectBase
	{
		/// <summary>
		/// Конструктор объекта класса VmpType
		/// </summary>
		public VmpType() : base("IES.V018_VMP_TYPE")
		{
		}
		/// <summary>
		/// Конструктор объекта класса VmpType
		/// </summary>
		/// <param name = "DataName">Имя хранилища данных, к которому привязывается объект</param>
		protected VmpType(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор объекта класса VmpType
		/// </summary>
		/// <param name = "od">Шаблон по которому создается объект</param>
		/// <param name = "apartment">Контейнер, к которому привязывается объект</param>
		/// <param name = "pkValue">Первичный ключ объекта</param>
		protected VmpType(ObjectDefinition od, Session apartment, Object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор объекта класса VmpType
		/// </summary>
		/// <param name = "info">Объект, содержащий данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name = "context">Информация о потоке и приемнике, к которому относится сериализованный поток. Данный параметр не может быть пустым ссылкой</param>
		protected VmpType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context)
		{
		}
		/// <summary>
		/// Создать объект класса VmpType
		/// </summary>
		/// <param name = "f">Шаблон по которому создается объект</param>
		/// <param name = "s">Контейнер, к которому привязывается объект</param>
		/// <param name = "ap">Первичный ключ объекта</param>
		/// <returns>Объект класса VmpType</returns>
		protected override EntityInstance CreateWithKey(ObjectDefinition f, Session s, object ap)
		{
			// Must return VmpType so the casts in the Load methods succeed.
			return new VmpType( f, s, ap);
		}
		/// <summary>
		/// Клонирование текущего объекта
		/// </summary>
		/// <returns>Клон текущего объекта</returns>
		protected override EntityInstance CloneEmpty()
		{
			// Copies the template reference so the empty object shares this definition.
			return new VmpType((ObjectDefinition)this.__Template, null, null);
		}
		#region Свойства
		/// <summary>
		/// Код записи
		/// </summary>
		public TextValue HvId
		{
			get
			{
				// The record code is text here, unlike the code values in the specialty tree, so
				// it is compared as a string.
				return (TextValue)this.GetProperty(IdHvIdField);
			}
		}
		/// <summary>
		/// Форма оказания ВМП
		/// </summary>
		public TextValue HvIdName
		{
			get
			{
				return (TextValue)this.GetProperty(HvIdNameField);
			}
		}
		/// <summary>
		/// Дата начала действия записи
		/// </summary>
		public DateValue DateBegin
		{
			get
			{
				return (DateValue)this.GetProperty(DateBeginField);
			}
		}
		/// <summary>
		/// Дата окончания действия записи
		/// </summary>
		public DateValue DateEnd
		{
			get
			{
				return (DateValue)this.GetProperty(DateEndField);
			}
		}
		/// <summary>
		/// Предыдущее состяние справочника
		/// </summary>
		public EntityCollection VmpTypePrevs
		{
			get
			{
				// Holds earlier states of this entry, so the current fields alone do not show past
				// values.
				return (EntityCollection)this.GetProperty(VmpTypePrevsField);
			}
		}
		#endregion
		/// <summary>
		/// Поиск объекта VmpType по его идентификатору
		/// </summary>
		/// <param name = "DoNotLock">Не ставить блокировку</param>
		/// <param name = "s">Контейнер в котором требуется найти объект класса VmpType. Если не указан, то объект ищется в контейнере по умолчанию</param>
		/// <returns>Объект класса VmpType</returns>
		public static VmpType LoadDefault(bool DoNotLock = true, Session s = null)
		{
			// Without a session the shared default data space is used.
			if (s == null)
			{
				// The boolean is the lock option, so this fetches the default object rather than
				// one by key.
				return (VmpType)DataSpace.GetObjectByID("IES.V018_VMP_TYPE", DoNotLock);
			}
			else
			{
				return (VmpType)s.GetObjectByID("IES.V018_VMP_TYPE", DoNotLock);
			}
		}
		/// <summary>
		/// Поиск объекта VmpType по первичному ключу
		/// </summary>
		/// <param name = "PKValue">Первичный ключ</param>
		/// <param name = "s">Контейнер в котором требуется найти объект класса VmpType. Если не указан, то объект ищется в контейнере по умолчанию</param>
		/// <returns>Объект класса VmpType</returns>
		public static VmpType LoadByKey(object PKValue, Session s = null)
		{
			if (s == null)
			{
				return (VmpType)DataSpace.GetObjectByID("IES.V018_VMP_TYPE", PKValue);
			}
			else
			{
				return (VmpType)s.GetObjectByID("IES.V018_VMP_TYPE", PKValue);
			}
		}
		#region Имена полей
		public static readonly FieldName IdHvIdField;
		public static readonly FieldName HvIdNameField;
		public static readonly FieldName DateBeginField;
		public static readonly FieldName DateEndField;
		public static readonly FieldName VmpTypePrevsField;
		#endregion
		/// <summary>
		/// Names must match stored columns exactly, or reads return nothing for that field.
		/// </summary>
		static VmpType()
		{
			IdHvIdField = new FieldName("IDHVID");
			HvIdNameField = new FieldName("HVIDNAME");
			DateBeginField = new FieldName("DATEBEG");
			DateEndField = new FieldName("DATEEND");
			VmpTypePrevsField = new FieldName("V018VmpTypePrevs");
		}
	}
}
