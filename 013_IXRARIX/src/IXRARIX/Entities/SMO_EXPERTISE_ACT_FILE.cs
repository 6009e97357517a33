/*
 * Specializes the FILE entity for an expertise act file, adding a Status choice and a link back to
 * SMO_EXPERTISE_ACT. The Status step is used twice: SMO_EXPERTISE_ACT lists a path through its
 * SmoExpertiseActFile link to this Status among its required attributes, and this class's
 * GetRequiredAttributes adds Status during command validation on top of what FILE requires.
 * Instances come from GetInstance through the base cache or an Apartment, and the framework
 * rebuilds them through the KernelGetObject overrides.
 */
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
	/// Файл акта экспертизы. Сущность.
	/// </summary>
	[Serializable]
	public class SMO_EXPERTISE_ACT_FILE : FILE
	{
		#region Класс

		#region Атрибуты
		#endregion

		#region Выборы

		/// <summary>
		/// Key of the Status choice. The step sichStatus below must hold the same text.
		/// </summary>
		public const string chStatus = "Status";

		#endregion

		#region Связи

		/// <summary>
		/// Key of the link back to the owning act.
		/// </summary>
		public const string pSmoExpertiseAct = "SmoExpertiseAct";

		#endregion

		#region Константы класса

		public const string ObjectDescription = "Файл акта экспертизы";
		public const string _Entity = "IXRARIX.SMO_EXPERTISE_ACT_FILE";

		#endregion

		#endregion

		public SMO_EXPERTISE_ACT_FILE()
			: base(_Entity)
		{ }
		protected SMO_EXPERTISE_ACT_FILE(string DataName)
			: base(DataName)
		{ }
		protected SMO_EXPERTISE_ACT_FILE(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{ }
		protected SMO_EXPERTISE_ACT_FILE(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Returns this subclass, so framework-built objects keep the Status and link properties.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SMO_EXPERTISE_ACT_FILE(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new SMO_EXPERTISE_ACT_FILE(DataName);
		}

		#region Свойства

		#region Атрибуты
		#endregion

		#region Выборы

		/// <summary>
		/// Same Fields lookup as the other properties, written as an expression-bodied getter.
		/// </summary>
		public ChoiceField Status { get => (ChoiceField)Fields[chStatus]; }

		#endregion

		#region Связи

		/// <summary>
		/// Заголовок акта экспертизы
		/// </summary>
		public SMO_EXPERTISE_ACT SmoExpertiseAct { get { return (SMO_EXPERTISE_ACT)this.Fields[pSmoExpertiseAct].Value; } set { this.Fields[pSmoExpertiseAct].Value = value; } }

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

		/// <summary>
		/// Also used by SMO_EXPERTISE_ACT, whose required-attribute path ends with this step.
		/// </summary>
		public static readonly StepString sichStatus = new StepString("Status");

		#endregion

		#region Связи
		/// <summary>
		///Заголовок акта экспертизы 
		/// </summary>
		public static readonly StepString sipSmoExpertiseAct = new StepString("SmoExpertiseAct");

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
		public static SMO_EXPERTISE_ACT_FILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment routes the request to the base cache; otherwise the apartment
			// creates or finds the object.
			if (apartment == null)
				return (SMO_EXPERTISE_ACT_FILE)GetInstance(_Entity, isNew);
			else
				return (SMO_EXPERTISE_ACT_FILE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="primaryKey">Первичный ключ запрашиваемого объекта</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого экземпляра объекта(для WEB сервисов)</param>
		public static SMO_EXPERTISE_ACT_FILE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (SMO_EXPERTISE_ACT_FILE)GetInstance(_Entity, primaryKey);
			else
				return (SMO_EXPERTISE_ACT_FILE)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		/// <summary>
		/// Builds the list of attribute paths that must be filled for the given context.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			// Starts from FILE's paths, so everything the base requires stays required here.
			PathsCollection result = base.GetRequiredAttributes(context);
			// Status is added only for command validation. For any other context the result is
			// exactly base.GetRequiredAttributes(context).
			if (context is CommandValidationContext)
			{
				// The path first narrows to this entity with StepAs and then steps to Status.
				result.Add(new Path(new StepAs(SMO_EXPERTISE_ACT_FILE._Entity), sichStatus));
			}
			return result;
		}

		#region Значения выборов

		/// <summary>
		/// Named constants for the two Status values, 0 and 1.
		/// </summary>
		public static class _Status
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}

		#endregion
	}
}
