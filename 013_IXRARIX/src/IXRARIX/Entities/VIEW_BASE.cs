#pragma warning disable

using System;
using System.Runtime.Serialization;
using Expression = GEst.Expression;
using Entities = GEst.Common;


namespace IXRARIX.Entities

{
	[System.Serializable()]
	public class VIEW_BASE : IESDataObject
	{

		/// <SUMMARY>
		/// Имя "View base id"
		/// </SUMMARY>
		public const string aViewBaseID = "ViewBaseID";

        public const string ObjectDescription = "Основа для вью";
        /// <summary>
        /// GetInstance resolves the class by this name, so it must stay equal to the name passed to
        /// the base constructor.
        /// </summary>
        public const string _Entity = "IXRARIX.VIEW_BASE";

		public VIEW_BASE()
			: base ("IXRARIX.VIEW_BASE")
		{
		}

		protected VIEW_BASE(string DataName)
			: base (DataName)
		{
		}

		protected VIEW_BASE(
			GEst.Description.IObjectDescription od,
			GEst.Common.Apartment apartment,
			object pkValue
			)
			: base (od, apartment, pkValue)
		{

		}

		protected VIEW_BASE(
			SerializationInfo info,
			StreamingContext context
			)
			: base (info, context)
		{

		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// The clone keeps the caller's DataName rather than the fixed entity name, so a
			// subclass built through the protected constructor gets a blank object of the same
			// data name.
			return new VIEW_BASE(base.DataName);
		}

			


		protected override GEst.Common.BaseObject KernelGetObject(
			GEst.Description.IObjectDescription od,
			GEst.Common.Apartment apartment,
			object pkValue
			)
		{
			return new VIEW_BASE(od, apartment, pkValue);
		}

	

		#region Objects
		#endregion
		#region subObjects

		#endregion

        #region Properties

        /// <SUMMARY>
        /// Guid "View base id"
        /// </SUMMARY>
        public GEst.Common.Fields.GuidField ViewBaseID
        {
            // The cast throws InvalidCastException if the field registered under this name is not
            // a GuidField.
            get { return (GEst.Common.Fields.GuidField)Fields[aViewBaseID]; }
        }

        

        /// <summary>
        /// Получить ссылку на экземпляр объекта описанного классом. Если включен режим "Глобальный объект",
        /// то ссылка будет на глобальный экземпляр объекта. Иначе будет выполнен запрос в БД для поиска
        /// первой записи.
        /// </summary>
        /// <param name="isNew">Загрузить первый экземпляр или создать новый</param>
        /// <param name="apartment">В какой apartment создаем экземпляр (по умолчанию в глобальном apartment)</param>
        /// <returns></returns>
        public static VIEW_BASE GetInstance(
                Boolean isNew = true,
                GEst.Common.Apartment apartment = null
            )
        {
            // A null apartment means the global instance; otherwise the lookup and creation happen
            // inside the given apartment.
            if (apartment == null)
                return (VIEW_BASE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (VIEW_BASE)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Получить ссылку на экземпляр класса описывающий сущность с конкретным значением PrimaryKey
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа для загрузки из БД</param>
        /// <param name="apartment">В какой apartment создаем экземпляр (по умолчанию глобальный)</param>
        /// <returns></returns>
        public static VIEW_BASE GetInstance(
                Object primaryKey,
                GEst.Common.Apartment apartment = null
            )
        {
            // Same global-or-apartment split as the isNew overload. Passing a bool here binds to
            // the other overload, so a key that is itself a Boolean must be boxed as Object first.
            if (apartment == null)
                return (VIEW_BASE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (VIEW_BASE)apartment.GetInstance(_Entity, primaryKey);
        }

        

		#endregion


		#region Object Essence

		

		#endregion //Object Essence

		#region Step creators 
		/// <summary>
		/// The string must match aViewBaseID, since expressions and the Fields lookup refer to the
		/// same column by name.
		/// </summary>
		public static readonly GEst.Expression.StepString siaViewBaseID = new GEst.Expression.StepString("ViewBaseID");
		
	
		#endregion //Step creators 
		#region Parameters

		#endregion
		
	}
}
