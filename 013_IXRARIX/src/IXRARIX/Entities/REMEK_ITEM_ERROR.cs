/*
 * Defines the IES.REMEK_ITEM_ERROR entity, which pairs one REMEK_ITEM with one EXPERTISE_ERROR
 * under its own GUID identifier. Constants name the identifier and both links, StepString fields
 * mirror them for expression paths, and the two reference properties cast the linked field values
 * to their entity types. Creation follows the same route as the neighbouring entities.
 * KernelGetObject builds this class for the framework, and GetInstance returns a new or key-loaded
 * object globally or from a supplied Apartment.
 */
using GEst.Common;
using GEst.Description;
using System.Runtime.Serialization;
using GEst.Common.Fields;
using GEst.Expression;
using System;

namespace IXRARIX.Entities
{
    [System.SerializableAttribute()]
    public class REMEK_ITEM_ERROR : IESDataObject
    {
        #region Свойство описания атрибутов объекта
        #region GUID-идентификатор записи таблицы REMEK_ITEM_ERROR

        /// <summary>
        /// GUID-идентификатор записи таблицы REMEK_ITEM_ERROR
        /// </summary>
        public const string aRemekItemErrorID = "RemekItemErrorID";
        #endregion

        #region Описание объекта
        public const string ObjectDescription = "Ошибка повторного МЭК по случаю";
        public const string _Entity = "IES.REMEK_ITEM_ERROR";
        #endregion

        #region Внешние ключи
        /// <summary>
        /// Ссылка на запись МЭК по случаю
        /// </summary>
        public const string pRemekItem = "RemekItem";

        /// <summary>
        /// Ошибка реестра записи МЭК по случаю
        /// </summary>
        public const string pExpertiseError = "ExpertiseError";
        #endregion

        #endregion

        #region Шаги выражений
        /// <summary>
        /// sipRemekItem and sipExpertiseError let a path start at an error row and continue into
        /// the linked item or expertise error.
        /// </summary>
        public static readonly StepString siaRemekItemErrorID = new StepString("RemekItemErrorID");
        public static readonly StepString sipRemekItem = new StepString("RemekItem");
        public static readonly StepString sipExpertiseError = new StepString("ExpertiseError");
        #endregion

        #region Конструкторы
        /// <summary>
        /// Uses the same text as _Entity in a separate literal, so both must change together.
        /// </summary>
        public REMEK_ITEM_ERROR() : base("IES.REMEK_ITEM_ERROR")
        {
        }

        protected REMEK_ITEM_ERROR(string DataName) : base(DataName)
        {
        }

        protected REMEK_ITEM_ERROR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        #endregion
        /// <summary>
        /// Deserialization constructor; its body is empty, so the base restores all state.
        /// </summary>
        protected REMEK_ITEM_ERROR(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #region Переопределение/объявление абстрактных методов
        /// <summary>
        /// Метод, непосредственно создающий экземпляр объекта
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns this class, with the description, apartment and key passed through
            // unchanged.
            return new REMEK_ITEM_ERROR(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание объекта
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Reuses the current object's DataName, so the new object keeps whatever entity name
            // this one was created with.
            return new REMEK_ITEM_ERROR(DataName);
        }
        #endregion

        //Атрибуты
        #region Реализация атрибутов
        #region GUID-идентификатор записи таблицы REMEK_ITEM_ERROR
        public GuidField RemekItemErrorID
        {
            get
            {
                // Returns the GuidField object rather than the identifier; read .Value for the
                // GUID.
                return ((GuidField)(Fields[aRemekItemErrorID]));
            }
        }
        #endregion
        #endregion
        #region Внешние ключи
        #region Ссылка на запись МЭК по случаю
        public REMEK_ITEM RemekItem
        {
            get
            {
                // Returns null when no item is linked, and throws InvalidCastException if the
                // stored Value is not a REMEK_ITEM. The setter only writes the field's Value.
                return (REMEK_ITEM)Fields[pRemekItem].Value;
            }
            set
            {
                Fields[pRemekItem].Value = value;
            }
        }
        #endregion

        #region Ошибка реестра записи МЭК по случаю
        public EXPERTISE_ERROR ExpertiseError
        {
            get
            {
                // Same pattern as RemekItem, but the stored Value must be an EXPERTISE_ERROR.
                return (EXPERTISE_ERROR)Fields[pExpertiseError].Value;
            }
            set
            {
                Fields[pExpertiseError].Value = value;
            }
        }
        #endregion

        #endregion
        #region Ссылочные свойства
        #endregion
        #region Временные отношения
        #endregion
        #region Методы экземпляра

        #endregion

        #region Статический экземпляр
        /// <summary>
        /// Статический конструктор
        /// </summary>
        public static REMEK_ITEM_ERROR GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // A null apartment uses BaseObject.GetInstance; otherwise the apartment supplies the
            // object. The result is cast to this class.
            if (apartment == null)
                return (REMEK_ITEM_ERROR)BaseObject.GetInstance(_Entity, isNew);
            else
                return (REMEK_ITEM_ERROR)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Статический конструктор
        /// </summary>
        public static REMEK_ITEM_ERROR GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads by primaryKey. A bool argument binds to the isNew overload instead.
            if (apartment == null)
                return (REMEK_ITEM_ERROR)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (REMEK_ITEM_ERROR)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion
    }
}
