using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Группы пользователей списка объектов</b>
	/// </summary>
	[Serializable]
	public class LISTS_ENTITY_USERS_GROUP: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aListsEntityUsersGroupID = "ListsEntityUsersGroupID";
        /// <summary>
        /// Список объектов
        /// </summary>
        public const string pListsEntity = "ListsEntity";
        /// <summary>
        /// Группа пользователей
        /// </summary>
        public const string pUsersGroup = "UsersGroup";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Группы пользователей списка объектов";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.LISTS_ENTITY_USERS_GROUP";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public LISTS_ENTITY_USERS_GROUP(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected LISTS_ENTITY_USERS_GROUP(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected LISTS_ENTITY_USERS_GROUP(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected LISTS_ENTITY_USERS_GROUP(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new LISTS_ENTITY_USERS_GROUP(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new LISTS_ENTITY_USERS_GROUP(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField ListsEntityUsersGroupID => (GuidField)Fields[aListsEntityUsersGroupID];
        public LISTS_ENTITY ListsEntity
        { 
            get
            { 
                return (LISTS_ENTITY)Fields[pListsEntity].Value;
            }
            set
            { 
                Fields[pListsEntity].Value = value;
            }
        }
        public RaldaVia.Entities.USERS_GROUP UsersGroup
        { 
            get
            { 
                return (RaldaVia.Entities.USERS_GROUP)Fields[pUsersGroup].Value;
            }
            set
            { 
                Fields[pUsersGroup].Value = value;
            }
        }
        public static readonly StepString siaListsEntityUsersGroupID = new StepString(aListsEntityUsersGroupID);
        public static readonly StepString sipListsEntity = new StepString(pListsEntity);
        public static readonly StepString sipUsersGroup = new StepString(pUsersGroup);
        #endregion

        public static LISTS_ENTITY_USERS_GROUP GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (LISTS_ENTITY_USERS_GROUP) BaseObject.GetInstance(_Entity, isNew)
                    : (LISTS_ENTITY_USERS_GROUP) apartment.GetInstance(_Entity, isNew);
        }

		public static LISTS_ENTITY_USERS_GROUP GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (LISTS_ENTITY_USERS_GROUP) BaseObject.GetInstance(_Entity, primaryKey)
                    : (LISTS_ENTITY_USERS_GROUP) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
