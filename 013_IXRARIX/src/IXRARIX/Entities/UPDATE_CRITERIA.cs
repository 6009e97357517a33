using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>Критерии обновления</summary>
	[Serializable]
	public class UPDATE_CRITERIA : SEARCH_CRITERIA
	{
		/// <summary> Colunm caption </summary>
		public const string ObjectDescription = "Критерии обновления";

        /// <summary>Entity name</summary>
        public const string _Entity = "IES.UPDATE_CRITERIA";

		/// <summary> Default constructor</summary>
		public UPDATE_CRITERIA() : base(_Entity)
		{
		}

		/// <summary> constructor</summary>
		protected UPDATE_CRITERIA(string DataName) 
            : base(DataName)
		{
		}

		/// <summary> constructor</summary>
		protected UPDATE_CRITERIA(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
		{
		}

		/// <summary> deserialization constructor</summary>
		protected UPDATE_CRITERIA(SerializationInfo info, StreamingContext context) : base (info, context)
		{
            //note: For a deserialization constructor, always use chain processing
		}

        /// <summary>Get instance of BaseObject</summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Creates an instance bound to an existing description, apartment and key; the
            // override must return this class so that loaded records keep the UPDATE_CRITERIA
            // type.
            return new UPDATE_CRITERIA(od, apartment, pkValue);
        }

        /// <summary>Get instance of BaseObject</summary>
        protected override BaseObject KernelGetObject()
        {
            // Creates a fresh instance under the current DataName, so a subclass name passed
            // through the protected constructor is kept.
            return new UPDATE_CRITERIA(DataName);
        }

		/// <summary> 
		/// Получение экземпляра объекта
		///</summary>
		public static new UPDATE_CRITERIA GetInstance(bool isNew = true, Apartment apartment = null)
        {
			// With no apartment, the shared static lookup is used; the cast throws if the entity
			// name maps to another type.
			if (apartment == null) return (UPDATE_CRITERIA)GetInstance(_Entity, isNew);
			return (UPDATE_CRITERIA)apartment.GetInstance(_Entity, isNew);
        }

		/// <summary> 
		/// Получение экземпляра объекта с квартирой заранее заданнного домена
		///</summary>
        public static new UPDATE_CRITERIA GetInstance(object primaryKey, Apartment apartment = null)
        {
			// Loads by primary key; with no apartment the static lookup is used, otherwise the
			// apartment's own.
			if (apartment == null) return (UPDATE_CRITERIA)GetInstance(_Entity, primaryKey);
			return (UPDATE_CRITERIA)apartment.GetInstance(_Entity, primaryKey);
        }
	}
}
