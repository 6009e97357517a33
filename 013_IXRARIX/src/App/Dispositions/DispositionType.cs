namespace App.Dispositions
{
	using System;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using Types;
	using DateTypes;
	using TextTypes;
	using Collections;
	
	/// <summary>
	/// Класс, описывающий справочник "V016. Правила заполнения полей &quot;Вид медицинского освидетельствования(осмотра)&quot;"
	/// </summary>
	[Serializable]
	public class DispositionType : PersistentObjectBase
	{
		/// <summary>
		/// Конструктор объекта класса DispositionType
		/// </summary>
		public DispositionType() : base("IES.V016_DISPT")
		{
		}
		/// <summary>
		/// Конструктор объекта класса DispositionType
		/// </summary>
		/// <param name = "DataName">Имя хранилища данных, к которому привязывается объект</param>
		protected DispositionType(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор объекта класса DispositionType
		/// </summary>
		/// <param name = "od">Шаблон по которому создается объект</param>
		/// <param name = "apartment">Контейнер, к которому привязывается объект</param>
		/// <param name = "pkValue">Первичный ключ объекта</param>
		protected DispositionType(ObjectDefinition od, Session apartment, Object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор объекта класса DispositionType
		/// </summary>
		/// <param name = "info">Объект, содержащий данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name = "context">Информация о потоке и приемнике, к которому относится сериализованный поток. Данный параметр не может быть пустым ссылкой</param>
		protected DispositionType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context)
		{
		}
		/// <summary>
		/// Создать объект класса DispositionType
		/// </summary>
		/// <param name = "f">Шаблон по которому создается объект</param>
		/// <param name = "s">Контейнер, к которому привязывается объект</param>
		/// <param name = "ap">Первичный ключ объекта</param>
		/// <returns>Объект класса DispositionType</returns>
		protected override EntityInstance CreateWithKey(ObjectDefinition f, Session s, object ap)
		{
			// The framework calls this for keyed instances, so it must return DispositionType for
			// the Load casts to hold.
			return new DispositionType( f, s, ap);
		}
		/// <summary>
		/// Клонирование текущего объекта
		/// </summary>
		/// <returns>Клон текущего объекта</returns>
		protected override EntityInstance CloneEmpty()
		{
			// Keeps the current template so the empty copy shares this object's definition.
			return new DispositionType((ObjectDefinition)this.__Template, null, null);
		}
		#region Свойства
		/// <summary>
		/// Код вида медицинского освидетельствования (осмотра)
		/// </summary>
		public TextValue DispositionTypeId
		{
			get
			{
				// This text code and DispositionId below name the same kind of examination, but
				// one is a text value and the other an identifier, so they are not
				// interchangeable.
				return (TextValue)this.GetProperty(IdDtField);
			}
		}
		/// <summary>
		/// Наименование вида медицинского освидетельствования (осмотра)
		/// </summary>
		public TextValue DispositionTypeName
		{
			get
			{
				return (TextValue)this.GetProperty(DtNameField);
			}
		}
		/// <summary>
		/// Наименование правила для определения обязательных полей
		/// </summary>
		public TextValue DispositionRule
		{
			get
			{
				return (TextValue)this.GetProperty(DtRuleField);
			}
		}
		/// <summary>
		/// Дата введения в действие версии справочника, включающей указанные в этой версии справочника изменения
		/// </summary>
		public DateValue DateBegin
		{
			get
			{
				return (DateValue)this.GetProperty(DateBeginField);
			}
		}
		/// <summary>
		/// Дата исключения из справочника
		/// </summary>
		public DateValue DateEnd
		{
			get
			{
				return (DateValue)this.GetProperty(DateEndField);
			}
		}
		/// <summary>
		/// Код вида медицинского освидетельствования (осмотра)
		/// </summary>
		public IdValue DispositionId
		{
			get
			{
				return (IdValue)this.GetProperty(DisptIdField);
			}
		}
		/// <summary>
		/// Разрешенные результаты медосвидетельствования
		/// </summary>
		public EntityCollection AllowedDispositionResults
		{
			get
			{
				// Lists the results permitted for this kind of examination, and the same field
				// name appears on DispositionResult, so both sides map one link.
				return (EntityCollection)this.GetProperty(AllowedDispRsltsField);
			}
		}
		#endregion
		/// <summary>
		/// Поиск объекта DispositionType по его идентификатору
		/// </summary>
		/// <param name = "DoNotLock">Не ставить блокировку</param>
		/// <param name = "s">Контейнер в котором требуется найти объект класса DispositionType. Если не указан, то объект ищется в контейнере по умолчанию</param>
		/// <returns>Объект класса DispositionType</returns>
		public static DispositionType LoadDefault(bool DoNotLock = true, Session s = null)
		{
			// Without a session the shared default data space is used, so the object is not bound
			// to the caller's session.
			if (s == null)
			{
				// The boolean selects the default object rather than a key, locking only when
				// DoNotLock is false.
				return (DispositionType)DataSpace.GetObjectByID("IES.V016_DISPT", DoNotLock);
			}
			else
			{
				return (DispositionType)s.GetObjectByID("IES.V016_DISPT", DoNotLock);
			}
		}
		/// <summary>
		/// Поиск объекта DispositionType по первичному ключу
		/// </summary>
		/// <param name = "PKValue">Первичный ключ</param>
		/// <param name = "s">Контейнер в котором требуется найти объект класса DispositionType. Если не указан, то объект ищется в контейнере по умолчанию</param>
		/// <returns>Объект класса DispositionType</returns>
		public static DispositionType LoadByKey(object PKValue, Session s = null)
		{
			if (s == null)
			{
				return (DispositionType)DataSpace.GetObjectByID("IES.V016_DISPT", PKValue);
			}
			else
			{
				return (DispositionType)s.GetObjectByID("IES.V016_DISPT", PKValue);
			}
		}
		#region Имена полей
		public static readonly FieldName IdDtField;
		public static readonly FieldName DtNameField;
		public static readonly FieldName DtRuleField;
		public static readonly FieldName DateBeginField;
		public static readonly FieldName DateEndField;
		public static readonly FieldName DisptIdField;
		public static readonly FieldName AllowedDispRsltsField;
		#endregion
		/// <summary>
		/// Field names must match the stored columns exactly, and AllowedDispRslts must stay the
		/// same as in DispositionResult.
		/// </summary>
		static DispositionType()
		{
			IdDtField = new FieldName("IDDT");
			DtNameField = new FieldName("DTNAME");
			DtRuleField = new FieldName("DTRULE");
			DateBeginField = new FieldName("DATEBEG");
			DateEndField = new FieldName("DATEEND");
			DisptIdField = new FieldName("V016DisptID");
			// Renaming this breaks the link read from the DispositionResult side.
			AllowedDispRsltsField = new FieldName("AllowedDispRslts");
		}
	}
}
