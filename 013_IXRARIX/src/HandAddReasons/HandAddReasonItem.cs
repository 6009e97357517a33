using System;
using System.Runtime.Serialization;

using Accounts;
using b48ed280d5714673a5a2285833469aac;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using Expertise2;
using FieldNames;
using MedicalBilling.ActItems;
using Runtime2;
using Staff;
using Types;

namespace HandAddReasons
{
    #region РАЗДЕЛ ГЕНЕРИРУЕМЫЙ КОДОГЕНЕРАТОРОМ! РЕДАКТИРОВАТЬ ЗАПРЕЩЕНО!

    #region IXRARIX.ITEM_ADD_REASON_BY_HAND(Основания для дополнения позиции реестра-счета сотрудником МО)

    [Serializable]
    public class HandAddReasonItem : PersistentObjectBase
    {
        public static readonly FieldName ItemAddReasonByHandIdField;
        public static readonly FieldName AddReasonDateField;
        public static readonly FieldName SchetActItemField;
        public static readonly FieldName WorkerField;
        public static readonly FieldName UsersField;
        public static readonly FieldName ExpertiseErrorField;

        public HandAddReasonItem() : base("IXRARIX.ITEM_ADD_REASON_BY_HAND") { }

        protected HandAddReasonItem(string DataName) : base(DataName) { }

        protected HandAddReasonItem(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected HandAddReasonItem(SerializationInfo info, StreamingContext context) : base(info, context) { }

        protected override EntityInstance __n257fd5094591df49c3e88436(ObjectDefinition f, Session s, object ap)
        {
            return new HandAddReasonItem(f, s, ap);
        }

        protected override EntityInstance __nfb0a6755f8c573fc3697dc92()
        {
            return new HandAddReasonItem(EntityHelper.osj(this));
        }

        #region Объявление доступа к свойствам и методам объекта

        /// <summary>
        /// Ссылка на поле: "Идентификатор" (ItemAddReasonByHandID). 
        /// </summary>
        public IdValue ItemAddReasonByHandId()
        {
            return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ItemAddReasonByHandID");
        }

        /// <summary>
        /// Ссылка на поле: "Дата добавления" (AddReasonDate). 
        /// </summary>
        public DateValue AddReasonDate()
        {
            return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AddReasonDate");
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

		/// <summary>
        /// Ссылка на поле: "Ошибка эксперт. оценки" (ExpertiseError). 
        /// </summary>
        public ExpertiseError ExpertiseError()
        {
            return (ExpertiseError)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ExpertiseError"));
        }

        /// <summary>
        /// Присваивает ссылку на ошибку экспертной оценки (ExpertiseError). 
        /// </summary>
        /// <param name="value">Ошибка экспертной оценки</param>
        public void SetExpertiseError(ExpertiseError value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ExpertiseError"), value);
        }
		#endregion

        #region Статические методы

		/// <summary>
		/// Создает новый объект с типом данных IXRARIX.ITEM_ADD_REASON_BY_HAND
		/// </summary>
		/// <param name="fromBase">True - если надо создать связанные объекты в базе данных, иначе false</param>
		/// <param name="apartment">Подразделение</param>
		/// <returns>Новый объект с типом данных IXRARIX.ITEM_ADD_REASON_BY_HAND</returns>
		public static HandAddReasonItem Create(bool fromBase = true, Session apartment = null)
		{
		    if (apartment == null)
		        return (HandAddReasonItem)
					EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.ITEM_ADD_REASON_BY_HAND", fromBase);
			return (HandAddReasonItem)
				EntityLoader.a3d150697eda48e7a22563eaa05ab009(apartment, "IXRARIX.ITEM_ADD_REASON_BY_HAND", fromBase);
		}

        /// <summary>
        /// Создает ссылку на тип типа данных IXRARIX.ITEM_ADD_REASON_BY_HAND
        /// </summary>
        /// <param name="pkValue">Первичный ключ</param>
        /// <param name="apartment">Подразделение</param>
        /// <returns>Ссылка на тип данных IXRARIX.ITEM_ADD_REASON_BY_HAND</returns>
        public static HandAddReasonItem FromObject(object pkValue, Session apartment = null)
        {
            if (apartment == null)
				return (HandAddReasonItem)
					EntityCreator.osz("IXRARIX.ITEM_ADD_REASON_BY_HAND", pkValue);
		    return (HandAddReasonItem)
		            EntityFinder.ffbfc478bcc8460195cfd426f769bd60(apartment, "IXRARIX.ITEM_ADD_REASON_BY_HAND", pkValue);
		}

        #endregion

        static HandAddReasonItem()
        {
            ItemAddReasonByHandIdField = new FieldName("ItemAddReasonByHandID");
            AddReasonDateField = new FieldName("AddReasonDate");
            SchetActItemField = new FieldName("SchetActItem");
            WorkerField = new FieldName("Worker");
            UsersField = new FieldName("Users");
            ExpertiseErrorField = new FieldName("ExpertiseError");
        }
    }

    #endregion

    #endregion
}
