/*
 * Defines the IES.REMEK_ITEM entity, a record with a GUID identifier and a single link to an
 * OMS_SCHET_SLUCH case. A name constant and a StepString cover both the RemekItemID attribute and
 * the SchetSluch link, for field lookups and expression paths. KernelGetObject lets the framework
 * build instances of this class, and the GetInstance overloads return new or key-loaded objects
 * either globally or from an Apartment.
 */
using GEst.Common;
using GEst.Description;
using System.Runtime.Serialization;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.SerializableAttribute()]
    public class REMEK_ITEM : IESDataObject
    {
        #region Свойство описания атрибутов объекта
        #region GUID-идентификатор записи таблицы REMEK_ITEM

        /// <summary>
        /// GUID-идентификатор записи таблицы REMEK_ITEM
        /// </summary>
        public const string aRemekItemID = "RemekItemID";
        #endregion

        #region Описание объекта
        public const string ObjectDescription = "Повторный МЭК по случаю";
        public const string _Entity = "IES.REMEK_ITEM";
        #endregion

        #region Внешние ключи
        /// <summary>
        /// Случай из реестра в полном формате
        /// </summary>
        public const string pSchetSluch = "SchetSluch";
        #endregion

        #endregion

        #region Шаги выражений
        /// <summary>
        /// These steps mirror the constants so that expression paths built elsewhere can reach the
        /// identifier and the linked case.
        /// </summary>
        public static readonly StepString siaRemekItemID = new StepString("RemekItemID");
        public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
        #endregion

        #region Конструкторы
        /// <summary>
        /// Passes the same text as _Entity as a separate literal, so the two must stay equal.
        /// </summary>
        public REMEK_ITEM() : base("IES.REMEK_ITEM")
        {
        }

        protected REMEK_ITEM(string DataName) : base(DataName)
        {
        }

        protected REMEK_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        #endregion
        /// <summary>
        /// Deserialization constructor; its body is empty, so the base restores all state.
        /// </summary>
        protected REMEK_ITEM(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #region Переопределение/объявление абстрактных методов
        /// <summary>
        /// Метод, непосредственно создающий экземпляр объекта
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns this class so that objects built by the framework expose SchetSluch and
            // RemekItemID.
            return new REMEK_ITEM(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание объекта
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REMEK_ITEM(DataName);
        }
        #endregion

        //Атрибуты
        #region Реализация атрибутов
        #region GUID-идентификатор записи таблицы REMEK_ITEM
        public GuidField RemekItemID
        {
            get
            {
                // Returns the GuidField itself; read .Value for the identifier. The cast throws if
                // the field under this key is not a GuidField.
                return ((GuidField)(Fields[aRemekItemID]));
            }
        }
        #endregion
        #endregion
        #region Внешние ключи
        #region Случай из реестра в полном формате
        public OMS_SCHET_SLUCH SchetSluch
        {
            get
            {
                // Returns null when no case is linked. A Value of another type throws
                // InvalidCastException.
                return (OMS_SCHET_SLUCH)Fields[pSchetSluch].Value;
            }
            set
            {
                Fields[pSchetSluch].Value = value;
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
        public static REMEK_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // A null apartment uses BaseObject.GetInstance; otherwise the apartment supplies the
            // object.
            if (apartment == null)
                return (REMEK_ITEM)BaseObject.GetInstance(_Entity, isNew);
            else
                return (REMEK_ITEM)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Статический конструктор
        /// </summary>
        public static REMEK_ITEM GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads by primaryKey. A bool argument binds to the isNew overload instead.
            if (apartment == null)
                return (REMEK_ITEM)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (REMEK_ITEM)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion
    }
}
