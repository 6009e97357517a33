namespace App.DispositionResults
{
	using System;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using Types;
	using CodeTypes;
	using DateTypes;
	using TextTypes;
	using Collections;
	
	/// <summary>
	/// Класс, описывающий справочник "V017. Результат медицинского освидетельствования"
	/// </summary>
	[Serializable]
	public class DispositionResult : PersistentObjectBase
	{
		/// <summary>
		/// Конструктор объекта класса DispositionResult
		/// </summary>
		public DispositionResult() : base("IES.V017_DISP_RESULT")
		{
		}
		/// <summary>
		/// Конструктор объекта класса DispositionResult
		/// </summary>
		/// <param name = "DataName">Имя хранилища данных, к которому привязывается объект</param>
		protected DispositionResult(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор объекта класса DispositionResult
		/// </summary>
		/// <param name = "od">Шаблон по которому создается объект</param>
		/// <param name = "apartment">Контейнер, к которому привязывается объект</param>
		/// <param name = "pkValue">Первичный ключ объекта</param>
		protected DispositionResult(ObjectDefinition od, Session apartment, Object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор объекта класса DispositionResult
		/// </summary>
		/// <param name = "info">Объект, содержащий данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name = "context">Информация о потоке и приемнике, к которому относится сериализованный поток. Данный параметр не может быть пустым ссылкой</param>
		protected DispositionResult(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context)
		{
		}
		/// <summary>
		/// Создать объект класса DispositionResult
		/// </summary>
		/// <param name = "f">Шаблон по которому создается объект</param>
		/// <param name = "s">Контейнер, к которому привязывается объект</param>
		/// <param name = "ap">Первичный ключ объекта</param>
		/// <returns>Объект класса DispositionResult</returns>
		protected override EntityInstance CreateWithKey(ObjectDefinition f, Session s, object ap)
		{
			// Must return DispositionResult, since the Load methods cast the framework's result to
			// it.
			return new DispositionResult( f, s, ap);
		}
		/// <summary>
		/// Клонирование текущего объекта
		/// </summary>
		/// <returns>Клон текущего объекта</returns>
		protected override EntityInstance CloneEmpty()
		{
			// Keeps this object's template so the copy has the same definition.
			return new DispositionResult((ObjectDefinition)this.__Template, null, null);
		}
		#region Свойства
		/// <summary>
		/// Код результата медицинского освидетельствования
		/// </summary>
		public CodeValue DispositionResultId
		{
			get
			{
				// The result code is a code value while DispositionResultKey is an identifier, so
				// compare each only with values of its own kind.
				return (CodeValue)this.GetProperty(IdDrField);
			}
		}
		/// <summary>
		/// Наименование результата медицинского освидетельствования
		/// </summary>
		public TextValue DispositionResultName
		{
			get
			{
				return (TextValue)this.GetProperty(DrNameField);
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
		/// Результат медицинского освидетельствования
		/// </summary>
		public IdValue DispositionResultKey
		{
			get
			{
				return (IdValue)this.GetProperty(DispResultIdField);
			}
		}
		/// <summary>
		/// Разрешенные результаты медосвидетельствования
		/// </summary>
		public EntityCollection AllowedDispositionResults
		{
			get
			{
				// Same field name as on DispositionType, so this is the other end of the permitted
				// result link.
				return (EntityCollection)this.GetProperty(AllowedDispRsltsField);
			}
		}
		#endregion
		/// <summary>
		/// Поиск объекта DispositionResult по его идентификатору
		/// </summary>
		/// <param name = "DoNotLock">Не ставить блокировку</param>
		/// <param name = "s">Контейнер в котором требуется найти объект класса DispositionResult. Если не указан, то объект ищется в контейнере по умолчанию</param>
		/// <returns>Объект класса DispositionResult</returns>
		public static DispositionResult LoadDefault(bool DoNotLock = true, Session s = null)
		{
			// A null session uses the shared default data space instead of the caller's.
			if (s == null)
			{
				// The flag here is a lock option, not a key, so this returns the type's default
				// object.
				return (DispositionResult)DataSpace.GetObjectByID("IES.V017_DISP_RESULT", DoNotLock);
			}
			else
			{
				return (DispositionResult)s.GetObjectByID("IES.V017_DISP_RESULT", DoNotLock);
			}
		}
		/// <summary>
		/// Поиск объекта DispositionResult по первичному ключу
		/// </summary>
		/// <param name = "PKValue">Первичный ключ</param>
		/// <param name = "s">Контейнер в котором требуется найти объект класса DispositionResult. Если не указан, то объект ищется в контейнере по умолчанию</param>
		/// <returns>Объект класса DispositionResult</returns>
		public static DispositionResult LoadByKey(object PKValue, Session s = null)
		{
			if (s == null)
			{
				return (DispositionResult)DataSpace.GetObjectByID("IES.V017_DISP_RESULT", PKValue);
			}
			else
			{
				return (DispositionResult)s.GetObjectByID("IES.V017_DISP_RESULT", PKValue);
			}
		}
		#region Имена полей
		public static readonly FieldName IdDrField;
		public static readonly FieldName DrNameField;
		public static readonly FieldName DateBeginField;
		public static readonly FieldName DateEndField;
		public static readonly FieldName DispResultIdField;
		public static readonly FieldName AllowedDispRsltsField;
		#endregion
		/// <summary>
		/// Names must match stored columns exactly, and AllowedDispRslts must agree with
		/// DispositionType.
		/// </summary>
		static DispositionResult()
		{
			IdDrField = new FieldName("IDDR");
			DrNameField = new FieldName("DRNAME");
			DateBeginField = new FieldName("DATEBEG");
			DateEndField = new FieldName("DATEEND");
			DispResultIdField = new FieldName("V017DispResultID");
			AllowedDispRsltsField = new FieldName("AllowedDispRslts");
		}
	}
}
