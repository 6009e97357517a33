using System;
using System.CodeDom.Compiler;

using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Ссылка на связанную запись.
	/// </summary> 
	[SerializableAttribute]
	public class SCHET_ITEM_LINK : IESDataObject 
	{

			
		#region Описание сущности
		/// <summary>
		/// Описание объекта.
		/// </summary>
		public const System.String ObjectDescription = "Ссылка на связанную запись";

		/// <summary>
		/// Невизуальный уникальный идентификатор сущности.
		/// </summary>
		public const System.String _Entity = "IXRARIX.SCHET_ITEM_LINK";

			
		/// <summary>
		/// Конструктор для создания описания сущности. Метод не должен вызываться напрямую. 
		/// </summary>
		public SCHET_ITEM_LINK() : base("IXRARIX.SCHET_ITEM_LINK")
		{
		}
		
		/// <summary>
		/// Конструктор для создания описания сущности-наследника. Метод не должен вызываться напрямую. 
		/// </summary>
		/// <param name="DataName">Уникальное имя описания.</param>
		protected SCHET_ITEM_LINK(string DataName) : base(DataName) { }
		
		/// <summary>
		/// Конструктор для создания объекта. Метод не должен вызываться напрямую. 
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Рабочая область.</param>
		/// <param name="pkValue">Значение первичного ключа объекта.</param>
		protected SCHET_ITEM_LINK(IObjectDescription od, Apartment apartment, System.Object pkValue) : base(od, apartment, pkValue) { }
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
        /// <param name="info">Данные потока.</param>
        /// <param name="context">Контекст потока.</param>
		protected SCHET_ITEM_LINK(SerializationInfo info, StreamingContext context) : base(info, context){}
		
		/// <summary>
		/// Создание объекта сущности. Метод не должен вызываться напрямую.
		/// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, System.Object pkValue)
		{
				// Builds a live link instance bound to the given workspace and key, for the
				// framework's loading and creation.
				return new SCHET_ITEM_LINK(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Создание объекта сущности. Метод не должен вызываться напрямую.
		/// </summary>
        protected override BaseObject KernelGetObject()
		{
				// Builds another descriptor under the same data name for the framework, not a data
				// object.
				return new SCHET_ITEM_LINK(this.DataName);
		}
					
		
		#endregion
		#region Типизированные свойства.
		#region Реализованные поля
		/// <summary>
		/// Имя поля "Уникальный идентификатор ссылки на связанную запись".
		/// </summary>
		public const System.String aSchetItemLinkID = "SchetItemLinkID";
		/// <summary>
		/// Имя поля "Тип связанной записи".
		/// </summary>
		public const System.String aLinkType = "LinkType";
		/// <summary>
		/// Имя поля "Уникальный идентификатор связанной записи".
		/// </summary>
		public const System.String aLinkObjectID = "LinkObjectID";
		/// <summary>
		/// Имя поля "Случай".
		/// </summary>
		public const System.String pSchetSluch = "SchetSluch";
		/// <summary>
		/// Имя поля "Действие при совместном использовании услуг".
		/// </summary>
		public const System.String pExpertiseError = "ExpertiseError";
		/// <summary>
		/// Имя поля "Связанный случай".
		/// </summary>
		public const System.String pLinkSluch = "LinkSluch";
		/// <summary>
		/// Имя поля "Связанная услуга".
		/// </summary>
		public const System.String pLinkUsl = "LinkUsl";
		#endregion
		#region Типизированные свойства для доступа к полям
				
		#region Реализованные поля
			#region Стандартные поля
		/// <summary>
		/// Уникальный идентификатор ссылки на связанную запись
		/// </summary>
		public  GuidField SchetItemLinkID { get { return (GuidField)Fields[aSchetItemLinkID]; } }

		/// <summary>
		/// Тип связанной записи
		/// </summary>
		public  IntField LinkType { get { return (IntField)Fields[aLinkType]; } }

		/// <summary>
		/// Уникальный идентификатор связанной записи
		/// </summary>
		public  GuidField LinkObjectID { get { return (GuidField)Fields[aLinkObjectID]; } }
			#endregion
			#region Системные поля
			#endregion

			#region Системные поля безлистовых реализаций
			#endregion
		#endregion
		#region Реализованные ссылки
		/// <summary>
		/// Случай. Счет. 
		/// </summary>
		public SCHET_SLUCH SchetSluch
		{
			// The cast assumes SchetSluch holds a SCHET_SLUCH or null; any other type throws
			// InvalidCastException.
			get { return  (SCHET_SLUCH)Fields[pSchetSluch].Value; }
			set { Fields[pSchetSluch].Value = value; }
		}
		/// <summary>
		/// Действие при совместном использовании услуг. Сущность только для проверки.
		/// </summary>
		public EXPERTISE_ERROR ExpertiseError
		{
			// ExpertiseError holds the error rule behind this link; the cast assumes
			// EXPERTISE_ERROR or null.
			get { return  (EXPERTISE_ERROR)Fields[pExpertiseError].Value; }
			set { Fields[pExpertiseError].Value = value; }
		}

		#endregion
		#endregion
		#endregion

		#region Методы к свойствам
		#region Порождение новых экземпляров.
		/// <summary>
        /// Метод позволяет создать новый экземпляр класса в рабочей области "Черновик", минуя торговый автомат.
        /// </summary>
        /// <param name="isNew">Вновь создаваемый объект.</param>
        /// <returns>Новый экземпляр класса в рабочей области "Черновик".</returns>
		public static new SCHET_ITEM_LINK GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With no workspace given, the link is created through the global BaseObject factory;
            // otherwise it is created in the given workspace.
            if (apartment == null)
            {
                return ((SCHET_ITEM_LINK)BaseObject.GetInstance(_Entity, isNew));
            }
            return ((SCHET_ITEM_LINK)apartment.GetInstance(_Entity, isNew));
        }
		
		/// <summary>
        /// Метод позволяет получить экземпляр класса по значению его ключа или уникальных полей, минуя торговый автомат.
        /// </summary>
        /// <param name="primaryKey">Значение ключа или уникальных полей.</param>
        /// <returns>Экземпляр класса.</returns>
		public static new SCHET_ITEM_LINK GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Lookup by key or unique fields uses the given workspace when there is one, otherwise
            // the global factory.
            if (apartment == null)
            {
                return ((SCHET_ITEM_LINK)BaseObject.GetInstance(_Entity, primaryKey));
            }
            return ((SCHET_ITEM_LINK)apartment.GetInstance(_Entity, primaryKey));
        }
        #endregion


		#endregion
		#region KERNEL часть
		#region Скрипты
		#endregion
		#region Списки выбора
		#endregion
		#region Списки параметров
		#endregion
		#region Строковые константы для цепочек шагов выражений
		#region Реализованные поля
		/// <summary>
		/// Уникальный идентификатор ссылки на связанную запись
		/// </summary>
		public static readonly StepString siaSchetItemLinkID = new StepString("SchetItemLinkID");
		/// <summary>
		/// Тип связанной записи
		/// </summary>
		public static readonly StepString siaLinkType = new StepString("LinkType");
		/// <summary>
		/// Уникальный идентификатор связанной записи
		/// </summary>
		public static readonly StepString siaLinkObjectID = new StepString("LinkObjectID");
		/// <summary>
		/// Случай. Счет. 
		/// </summary>
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
		/// <summary>
		/// Действие при совместном использовании услуг. Сущность только для проверки.
		/// </summary>
		public static readonly StepString sipExpertiseError = new StepString("ExpertiseError");
		/// <summary>
		/// Случай. Ссылка на связанную запись. 
		/// </summary>
		public static readonly StepString sipLinkSluch = new StepString("LinkSluch");
		/// <summary>
		/// Случай. Ссылка на связанную запись. 
		/// </summary>
		public static readonly StepString sipLinkUsl = new StepString("LinkUsl");
		#endregion

		#region Системные поля
		#endregion

		#region Системные поля безлистовых реализаций
		#endregion
		#region Реализованные ссылки
		#endregion

		#endregion
		#endregion
	}
}
