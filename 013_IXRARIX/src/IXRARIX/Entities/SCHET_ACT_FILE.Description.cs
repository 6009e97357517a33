using System;
using System.CodeDom.Compiler;

using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Файл акта счета-реестра.
	/// </summary> 
	[SerializableAttribute]
	public class SCHET_ACT_FILE : FILE 
	{
		#region Описание сущности.
		/// <summary>
		/// Описание объекта.
		/// </summary>
		public const System.String ObjectDescription = "Файл акта счета-реестра";

		/// <summary>
		/// Невизуальный уникальный идентификатор сущности.
		/// </summary>
		public const System.String _Entity = "IXRARIX.SCHET_ACT_FILE";

			
		/// <summary>
		/// Конструктор для создания описания сущности. Метод не должен вызываться напрямую. 
		/// </summary>
		public SCHET_ACT_FILE() : base("IXRARIX.SCHET_ACT_FILE")
		{
		}
		
		/// <summary>
		/// Конструктор для создания описания сущности-наследника. Метод не должен вызываться напрямую. 
		/// </summary>
		/// <param name="DataName">Уникальное имя описания.</param>
		protected SCHET_ACT_FILE(string DataName) : base(DataName) { }
		
		/// <summary>
		/// Конструктор для создания объекта. Метод не должен вызываться напрямую. 
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Рабочая область.</param>
		/// <param name="pkValue">Значение первичного ключа объекта.</param>
		protected SCHET_ACT_FILE(IObjectDescription od, Apartment apartment, System.Object pkValue) : base(od, apartment, pkValue) { }
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
        /// <param name="info">Данные потока.</param>
        /// <param name="context">Контекст потока.</param>
		protected SCHET_ACT_FILE(SerializationInfo info, StreamingContext context) : base(info, context){}
		
		/// <summary>
		/// Создание объекта сущности. Метод не должен вызываться напрямую.
		/// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, System.Object pkValue)
		{
				// Builds a live instance bound to the given workspace and key, which the framework
				// calls when it loads or creates a file of this entity.
				return new SCHET_ACT_FILE(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Создание объекта сущности. Метод не должен вызываться напрямую.
		/// </summary>
        protected override BaseObject KernelGetObject()
		{
				// Builds another descriptor under the same data name, which the framework asks for
				// when it needs a fresh description rather than a data object.
				return new SCHET_ACT_FILE(this.DataName);
		}
					
		
		#endregion
		#region Типизированные свойства.
		#region Реализованные поля
		/// <summary>
		/// Имя поля "Счет-реестр".
		/// </summary>
		public const System.String pSchet = "Schet";
		#endregion
		#region Типизированные свойства для доступа к полям
				
		#region Реализованные поля
			#region Стандартные поля
			#endregion

			#region Системные поля
			#endregion

			#region Системные поля безлистовых реализаций
			#endregion
		#endregion
		#region Реализованные ссылки
		/// <summary>
		/// Визуализатор. Счет-реестр. 
		/// </summary>
		public SCHET Schet
		{
			// The cast assumes the Schet field always holds a SCHET or null; a value of any other
			// type here throws InvalidCastException.
			get { return  (SCHET)Fields[pSchet].Value; }
			set { Fields[pSchet].Value = value; }
		}

		#endregion
		#endregion
		#endregion

		#region Методы к свойствам


		#endregion
		#region Порождение новых экземпляров.
		/// <summary>
        /// Метод позволяет создать новый экземпляр класса в рабочей области "Черновик", минуя торговый автомат.
        /// </summary>
        /// <param name="isNew">Вновь создаваемый объект.</param>
        /// <returns>Новый экземпляр класса в рабочей области "Черновик".</returns>
		public static new SCHET_ACT_FILE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With no workspace given, the object is created through the global BaseObject factory
            // under the entity name _Entity.
            if (apartment == null)
            {
                return ((SCHET_ACT_FILE)BaseObject.GetInstance(_Entity, isNew));
            }
            // With a workspace given, the object is created inside that workspace, so it belongs
            // to it rather than to the global one.
            return ((SCHET_ACT_FILE)apartment.GetInstance(_Entity, isNew));
        }
		
		/// <summary>
        /// Метод позволяет получить экземпляр класса по значению его ключа или уникальных полей, минуя торговый автомат.
        /// </summary>
        /// <param name="primaryKey">Значение ключа или уникальных полей.</param>
        /// <returns>Экземпляр класса.</returns>
		public static new SCHET_ACT_FILE GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Same choice between global factory and workspace as above, but the lookup goes by
            // key or unique fields instead of creating a new object.
            if (apartment == null)
            {
                return ((SCHET_ACT_FILE)BaseObject.GetInstance(_Entity, primaryKey));
            }
            return ((SCHET_ACT_FILE)apartment.GetInstance(_Entity, primaryKey));
        }
        #endregion

		#region KERNEL часть
		#region Скрипты
		#endregion
		#region Списки параметров
		#endregion
		#region Строковые константы для цепочек шагов выражений
		#region Реализованные поля
		/// <summary>
		/// Визуализатор. Счет-реестр. 
		/// </summary>
		public static readonly StepString sipSchet = new StepString("Schet");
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
