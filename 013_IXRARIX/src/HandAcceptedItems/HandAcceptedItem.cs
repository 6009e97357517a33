using System;
using System.Runtime.Serialization;

using Accounts;
using b48ed280d5714673a5a2285833469aac;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using MedicalBilling.ActItems;
using Runtime2;
using Staff;
using Types;

namespace HandAcceptedItems
{
    #region РАЗДЕЛ ГЕНЕРИРУЕМЫЙ КОДОГЕНЕРАТОРОМ! РЕДАКТИРОВАТЬ ЗАПРЕЩЕНО!

    #region IXRARIX.ITEM_ACCEPTED_BY_HAND(Позиция принята сотрудником МО)

    [Serializable]
    public class HandAcceptedItem : PersistentObjectBase
    {
        public static readonly FieldName ItemAcceptedByHandIdField;
        public static readonly FieldName AcceptedDateField;
        public static readonly FieldName SchetActItemField;
        public static readonly FieldName WorkerField;
        public static readonly FieldName UsersField;

        public HandAcceptedItem() : base("IXRARIX.ITEM_ACCEPTED_BY_HAND") { }

        protected HandAcceptedItem(string DataName) : base(DataName) { }

        protected HandAcceptedItem(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected HandAcceptedItem(SerializationInfo info, StreamingContext context) : base(info, context) { }

        protected override EntityInstance __n257fd5094591df49c3e88436(ObjectDefinition f, Session s, object ap)
        {
            return new HandAcceptedItem(f, s, ap);
        }

        protected override EntityInstance __nfb0a6755f8c573fc3697dc92()
        {
            return new HandAcceptedItem(EntityHelper.osj(this));
        }

        #region Объявление доступа к свойствам и методам объекта

        /// <summary>
        /// Ссылка на поле: "Идентификатор позиции" (ItemAcceptedByHandID). 
        /// </summary>
        public IdValue ItemAcceptedByHandId()
        {
            return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ItemAcceptedByHandID");
        }

        /// <summary>
        /// Ссылка на поле: "Дата приема" (AcceptedDate). 
        /// </summary>
        public DateValue AcceptedDate()
        {
            return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AcceptedDate");
        }

        /// <summary>
        /// Ссылка на позицию реестра-счета (SchetActItem).
        /// </summary>
        public ActItem SchetActItem()
        {
            return (ActItem)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetActItem"));
        }

        /// <summary>
        /// Присваивает ссылку на позицию реестра-счета (SchetActItem). 
        /// </summary>
        /// <param name="value">Позиция реестра-счета</param>
        public void SetSchetActItem(ActItem value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetActItem"), value);
        }

        /// <summary>
        /// Ссылка на сотрудника (Worker).
        /// </summary>
        public Worker Worker()
        {
            return (Worker)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Worker"));
        }

        /// <summary>
        /// Присваивает ссылку на сотрудника (Worker). 
        /// </summary>
        /// <param name="value">Сотрудник</param>
        public void SetWorker(Worker value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Worker"), value);
        }

        /// <summary>
        /// Ссылка на пользователя (Users).
        /// </summary>
        public User Users()
        {
            return (User)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Users"));
        }

        /// <summary>
        /// Присваивает ссылку на пользователя (Users). 
        /// </summary>
        /// <param name="value">Пользователь</param>
        public void SetUsers(User value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Users"), value);
        }
		
		#endregion

        #region Статические методы

		/// <summary>
		/// Создает новый объект с типом данных IXRARIX.ITEM_ACCEPTED_BY_HAND
		/// </summary>
		/// <param name="fromBase">True - если надо создать связанные объекты в базе данных, иначе false</param>
		/// <param name="apartment">Подразделение</param>
		/// <returns>Новый объект с типом данных IXRARIX.ITEM_ACCEPTED_BY_HAND</returns>
		public static HandAcceptedItem Create(bool fromBase = true, Session apartment = null)
		{
		    if (apartment == null)
		        return (HandAcceptedItem)
					EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.ITEM_ACCEPTED_BY_HAND", fromBase);
			return (HandAcceptedItem)
				EntityLoader.a3d150697eda48e7a22563eaa05ab009(apartment, "IXRARIX.ITEM_ACCEPTED_BY_HAND", fromBase);
		}

        /// <summary>
        /// Создает ссылку на тип типа данных IXRARIX.ITEM_ACCEPTED_BY_HAND
        /// </summary>
        /// <param name="pkValue">Первичный ключ</param>
        /// <param name="apartment">Подразделение</param>
        /// <returns>Ссылка на тип данных IXRARIX.ITEM_ACCEPTED_BY_HAND</returns>
        public static HandAcceptedItem FromObject(object pkValue, Session apartment = null)
        {
            if (apartment == null)
				return (HandAcceptedItem)
					EntityCreator.osz("IXRARIX.ITEM_ACCEPTED_BY_HAND", pkValue);
		    return (HandAcceptedItem)
		            EntityFinder.ffbfc478bcc8460195cfd426f769bd60(apartment, "IXRARIX.ITEM_ACCEPTED_BY_HAND", pkValue);
		}

        #endregion

        static HandAcceptedItem()
        {
            ItemAcceptedByHandIdField = new FieldName("ItemAcceptedByHandID");
            AcceptedDateField = new FieldName("AcceptedDate");
            SchetActItemField = new FieldName("SchetActItem");
            WorkerField = new FieldName("Worker");
            UsersField = new FieldName("Users");
        }
    }

    #endregion

    #endregion
}
