namespace App.Specialties
{
	using System;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using CodeTypes;
	using DateTypes;
	using TextTypes;
	using Collections;
	
	/// <summary>
	/// Класс, описывающий справочник "V015. Медицинские специальности"
	/// </summary>
	[Serializable]
	public class MedicalSpecialty : PersistentObjectBase
	{
		/// <summary>
		/// Конструктор объекта класса MedicalSpecialty
		/// </summary>
		public MedicalSpecialty() : base("IES.V015_MEDSPEC")
		{
		}
		/// <summary>
		/// Конструктор объекта класса MedicalSpecialty
		/// </summary>
		/// <param name = "DataName">Имя хранилища данных, к которому привязывается объект</param>
		protected MedicalSpecialty(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор объекта класса MedicalSpecialty
		/// </summary>
		/// <param name = "od">Шаблон по которому создается объект</param>
		/// <param name = "apartment">Контейнер, к которому привязывается объект</param>
		/// <param name = "pkValue">Первичный ключ объекта</param>
		protected MedicalSpecialty(ObjectDefinition od, Session apartment, Object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор объекта класса MedicalSpecialty
		/// </summary>
		/// <param name = "info">Объект, содержащий данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name = "context">Информация о потоке и приемнике, к которому относится сериализованный поток. Данный параметр не может быть пустым ссылкой</param>
		protected MedicalSpecialty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context)
		{
		}
		/// <summary>
		/// Создать объект класса MedicalSpecialty
		/// </summary>
		/// <param name = "f">Шаблон по которому создается объект</param>
		/// <param name = "s">Контейнер, к которому привязывается объект</param>
		/// <param name = "ap">Первичный ключ объекта</param>
		/// <returns>Объект класса MedicalSpecialty</returns>
		protected override EntityInstance CreateWithKey(ObjectDefinition f, Session s, object ap)
		{
			// The framework calls this to build an instance bound to a session and key, so each
			// subclass must return its own type or the casts in the Load methods fail.
			return new MedicalSpecialty( f, s, ap);
		}
		/// <summary>
		/// Клонирование текущего объекта
		/// </summary>
		/// <returns>Клон текущего объекта</returns>
		protected override EntityInstance CloneEmpty()
		{
			// Reuses this object's template rather than the default data name, so the empty copy
			// keeps the same definition even when a subclass was built from another template.
			return new MedicalSpecialty((ObjectDefinition)this.__Template, null, null);
		}
		#region Свойства
		/// <summary>
		/// Код записи (PK)
		/// </summary>
		public CodeValue RecordId
		{
			get
			{
				return (CodeValue)this.GetProperty(RecIdField);
			}
		}
		/// <summary>
		/// Код
		/// </summary>
		public CodeValue Code
		{
			get
			{
				return (CodeValue)this.GetProperty(CodeField);
			}
		}
		/// <summary>
		/// Наименование
		/// </summary>
		public TextValue Name
		{
			get
			{
				return (TextValue)this.GetProperty(NameField);
			}
		}
		/// <summary>
		/// Левый индекс ветви
		/// </summary>
		public CodeValue LeftIndex
		{
			get
			{
				// Left and right indexes bound a branch, so every descendant's indexes lie between
				// its ancestor's, for example 2 and 5 inside 1 and 10.
				return (CodeValue)this.GetProperty(LeftIndexField);
			}
		}
		/// <summary>
		/// Правый индекс ветви
		/// </summary>
		public CodeValue RightIndex
		{
			get
			{
				return (CodeValue)this.GetProperty(RightIndexField);
			}
		}
		/// <summary>
		/// Уровень вложенности в группировке
		/// </summary>
		public CodeValue TreeLevel
		{
			get
			{
				// Root entries are expected at the lowest level, each child one level below its
				// parent.
				return (CodeValue)this.GetProperty(TreeLevelField);
			}
		}
		/// <summary>
		/// Оkco
		/// </summary>
		public CodeValue Okso
		{
			get
			{
				return (CodeValue)this.GetProperty(OksoField);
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
		/// Код
		/// </summary>
		public TextValue RegionalCode
		{
			get
			{
				return (TextValue)this.GetProperty(RegionalCodeField);
			}
		}
		/// <summary>
		/// Наименование
		/// </summary>
		public TextValue RegionalName
		{
			get
			{
				return (TextValue)this.GetProperty(RegionalNameField);
			}
		}
		/// <summary>
		/// Ссылка на вышестоящего члена группировки
		/// </summary>
		public MedicalSpecialty Parent
		{
			get
			{
				// The stored value is only a reference, and ParentIdField resolves it to an object
				// on each read, so the result can change if the parent reference changes.
				return (MedicalSpecialty)ParentIdField.GetObject(GetProperty(ParentIdField));
			}
			set
			{
				// Writes through the field's reference handler rather than storing the object
				// directly, so only the parent's identity is kept in this record.
				ParentIdField.SetObject(GetProperty(ParentIdField), value);
			}
		}
		/// <summary>
		/// Вложенные данные
		/// </summary>
		public EntityCollection Children
		{
			get
			{
				return (EntityCollection)this.GetProperty(ChildrenField);
			}
		}
		#endregion
		/// <summary>
		/// Поиск объекта MedicalSpecialty по его идентификатору
		/// </summary>
		/// <param name = "DoNotLock">Не ставить блокировку</param>
		/// <param name = "s">Контейнер в котором требуется найти объект класса MedicalSpecialty. Если не указан, то объект ищется в контейнере по умолчанию</param>
		/// <returns>Объект класса MedicalSpecialty</returns>
		public static MedicalSpecialty LoadDefault(bool DoNotLock = true, Session s = null)
		{
			// A null session falls back to the shared default data space, so objects loaded this
			// way are not tied to the caller's session.
			if (s == null)
			{
				// Passes the lock flag where LoadByKey passes a key, so this overload selects the
				// default object of the type, locking it only when DoNotLock is false.
				return (MedicalSpecialty)DataSpace.GetObjectByID("IES.V015_MEDSPEC", DoNotLock);
			}
			else
			{
				return (MedicalSpecialty)s.GetObjectByID("IES.V015_MEDSPEC", DoNotLock);
			}
		}
		/// <summary>
		/// Поиск объекта MedicalSpecialty по первичному ключу
		/// </summary>
		/// <param name = "PKValue">Первичный ключ</param>
		/// <param name = "s">Контейнер в котором требуется найти объект класса MedicalSpecialty. Если не указан, то объект ищется в контейнере по умолчанию</param>
		/// <returns>Объект класса MedicalSpecialty</returns>
		public static MedicalSpecialty LoadByKey(object PKValue, Session s = null)
		{
			if (s == null)
			{
				// The result is cast directly, so a record of another type under this name would
				// throw InvalidCastException.
				return (MedicalSpecialty)DataSpace.GetObjectByID("IES.V015_MEDSPEC", PKValue);
			}
			else
			{
				return (MedicalSpecialty)s.GetObjectByID("IES.V015_MEDSPEC", PKValue);
			}
		}
		#region Имена полей
		public static readonly FieldName RecIdField;
		public static readonly FieldName CodeField;
		public static readonly FieldName NameField;
		public static readonly FieldName LeftIndexField;
		public static readonly FieldName RightIndexField;
		public static readonly FieldName TreeLevelField;
		public static readonly FieldName OksoField;
		public static readonly FieldName DateBeginField;
		public static readonly FieldName DateEndField;
		public static readonly FieldName RegionalCodeField;
		public static readonly FieldName RegionalNameField;
		public static readonly FieldName ParentIdField;
		public static readonly FieldName ChildrenField;
		#endregion
		/// <summary>
		/// The field names must match the stored column names exactly, including case where the
		/// store is case-sensitive, or GetProperty finds nothing.
		/// </summary>
		static MedicalSpecialty()
		{
			RecIdField = new FieldName("RECID");
			CodeField = new FieldName("CODE");
			NameField = new FieldName("NAME");
			LeftIndexField = new FieldName("LeftIndex");
			RightIndexField = new FieldName("RightIndex");
			TreeLevelField = new FieldName("TreeLevel");
			OksoField = new FieldName("OKSO");
			DateBeginField = new FieldName("DATEBEG");
			DateEndField = new FieldName("DATEEND");
			RegionalCodeField = new FieldName("RegionalCode");
			RegionalNameField = new FieldName("RegionalName");
			// The parent link and the Children collection are two views of the same tree and must
			// stay consistent.
			ParentIdField = new FieldName("ParentID");
			ChildrenField = new FieldName("Children");
		}
	}
}
