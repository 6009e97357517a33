using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

using RaldaVia.Entities;

using IXRARIX.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Файл сведений об исполнении по банку результатов экспертиз. Сущность.
	/// </summary>
	[Serializable]
	public class SMO_EXPERTISE_BANK_FILE : FILE
	{
		#region Класс

		#region Атрибуты
		#endregion

		#region Выборы
		#endregion

		#region Связи

		/// <summary>
		/// This is the only link this class adds to FILE: the owning report on the expertise
		/// results bank.
		/// </summary>
		public const string pSmoExpertiseBank = "SmoExpertiseBank";

		#endregion

		#region Классы агрегации
		#endregion

		#region Коллекции
		#endregion

		#region Константы класса

		public const string ObjectDescription = "Файл сведений об исполнении по банку результатов экспертиз";
		public const string _Entity = "IXRARIX.SMO_EXPERTISE_BANK_FILE";

		#endregion

		#endregion

		/// <summary>
		/// This builds a new object of the IXRARIX.SMO_EXPERTISE_BANK_FILE entity.
		/// </summary>
		public SMO_EXPERTISE_BANK_FILE()
			: base(_Entity)
		{ }
		/// <summary>
		/// This keeps the entity name passed in, so KernelGetObject() can build a copy under the
		/// same DataName.
		/// </summary>
		protected SMO_EXPERTISE_BANK_FILE(string DataName)
			: base(DataName)
		{ }
		protected SMO_EXPERTISE_BANK_FILE(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{ }
		protected SMO_EXPERTISE_BANK_FILE(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// This returns this exact type so that objects built by the base can be cast to
		/// SMO_EXPERTISE_BANK_FILE.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SMO_EXPERTISE_BANK_FILE(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new SMO_EXPERTISE_BANK_FILE(DataName);
		}

		#region Свойства

		#region Атрибуты
		#endregion

		#region Выборы
		#endregion

		#region Связи

		/// <summary>
		/// Сведения об исполнении по банку результатов экспертиз
		/// </summary>
		public SMO_EXPERTISE_BANK SmoExpertiseBank { get { return (SMO_EXPERTISE_BANK)this.Fields[pSmoExpertiseBank].Value; } set { this.Fields[pSmoExpertiseBank].Value = value; } }

		#endregion

		#region Классы агрегации
		#endregion

		#region Коллекции
		#endregion
		#endregion


		#region Проверки
		#endregion

		#region Пути выражения атрибутов

		#region Атрибуты
		#endregion

		#region Выборы
		#endregion

		#region Связи
		/// <summary>
		///Сведения об исполнении по банку результатов экспертиз 
		/// </summary>
		public static readonly StepString sipSmoExpertiseBank = new StepString("SmoExpertiseBank");
		#endregion

		#region Классы
		#endregion

		#region Коллекции
		#endregion
		#endregion

		#region Пути выражения объектов

		#endregion
		#region Статические методы

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="isNew">Новый объект или уже существующий в БД</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого объекта(для WEB сервисов)</param>
		public static SMO_EXPERTISE_BANK_FILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the shared cache; otherwise the apartment's own cache is used.
			if (apartment == null)
				return (SMO_EXPERTISE_BANK_FILE)GetInstance(_Entity, isNew);
			else
				return (SMO_EXPERTISE_BANK_FILE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="primaryKey">Первичный ключ запрашиваемого объекта</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого экземпляра объекта(для WEB сервисов)</param>
		public static SMO_EXPERTISE_BANK_FILE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// This makes the same cache choice, looking the object up by primary key.
			if (apartment == null)
				return (SMO_EXPERTISE_BANK_FILE)GetInstance(_Entity, primaryKey);
			else
				return (SMO_EXPERTISE_BANK_FILE)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion
	}
}
