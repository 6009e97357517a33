using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using System;
using System.Runtime.Serialization;

using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Serializable entity for one web service call log row; it adds the method name and caller
    /// address fields to the base log row.
    /// </summary>
    [Serializable()]
    public class LOG_ROW_WEB_SERVICE : LOG_ROW
    {
        /// <summary>
        /// Field name strings are the keys into Fields; renaming one without the entity description
        /// breaks the cast lookups below.
        /// </summary>
        public const string aMethodName = "MethodName";
        public const string aIPAddres = "IPAddres";

        public const string ObjectDescription = "Запись лога сообщений вебсервиса";
        /// <summary>
        /// Must match the name passed to the parameterless constructor, since GetInstance looks the
        /// entity up by this string.
        /// </summary>
        public const string _Entity = "IES.LOG_ROW_WEB_SERVICE";
        /// <summary>
        /// Constructor / Конструктор
        /// </summary>
		public LOG_ROW_WEB_SERVICE() : base("IES.LOG_ROW_WEB_SERVICE")
		{
		}

        /// <summary>
        /// Constructor / Конструктор
        /// </summary>
        /// <param name="DataName">Data name / Имя данных</param>
		protected LOG_ROW_WEB_SERVICE(string DataName) : base(DataName)
		{
        }

		/// <summary>
		/// Used by KernelGetObject when the framework materialises a row for a given apartment and
		/// key.
		/// </summary>
		protected LOG_ROW_WEB_SERVICE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

        /// <summary>
        /// Serialization constructor; without it a serialized log row cannot be restored.
        /// </summary>
        protected LOG_ROW_WEB_SERVICE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory override so the framework builds this subclass, not a plain LOG_ROW, when
		/// loading by key.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new LOG_ROW_WEB_SERVICE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Keeps the current DataName so a copy maps to the same stored entity.
			return new LOG_ROW_WEB_SERVICE(this.DataName);	 
		}
        /// <summary>
        /// MethodName - Method name / MethodName - Имя метода
        /// </summary>
        public StringField MethodName
        {
            get
                { 
                return (StringField)Fields[LOG_ROW_WEB_SERVICE.aMethodName]; 
				}
        }
        /// <summary>
        /// IPAddres - IP address / IPAddres - IP-адрес
        /// </summary>
        public StringField IPAddres
        {
            get
                { 
                return (StringField)Fields[LOG_ROW_WEB_SERVICE.aIPAddres]; 
				}
        }

        /// <summary>
        /// Получить новый или существующий экземпляр BaseObject.
        /// </summary>
        /// <param name="isNew">Создать новый объект.</param>
        /// <param name="apartment"></param>
        /// <returns>Существующий или новый объект</returns>
        public static LOG_ROW_WEB_SERVICE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With no apartment the lookup goes through the global BaseObject registry; otherwise
            // it stays inside the given apartment.
            if (apartment == null)
                return (LOG_ROW_WEB_SERVICE)BaseObject.GetInstance(LOG_ROW_WEB_SERVICE._Entity, isNew);
            else
                return (LOG_ROW_WEB_SERVICE)apartment.GetInstance(LOG_ROW_WEB_SERVICE._Entity, isNew);
        }
        /// <summary>
        /// Получить существующий экземпляр BaseObject через ключевое поле.
        /// </summary>
        /// <param name="primaryKey">Primary key value / Значение первичного ключа</param>
        /// <param name="apartment"></param>
        /// <returns>Существующий объект</returns>
        public static LOG_ROW_WEB_SERVICE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (LOG_ROW_WEB_SERVICE)BaseObject.GetInstance(LOG_ROW_WEB_SERVICE._Entity, primaryKey);
            else
                return (LOG_ROW_WEB_SERVICE)apartment.GetInstance(LOG_ROW_WEB_SERVICE._Entity, primaryKey);
        }

        /// <summary>
        /// Expression names for queries; they must stay equal to the field name constants above.
        /// </summary>
        public static readonly StepString siaMethodName = new StepString("MethodName");
        public static readonly StepString siaIPAddres = new StepString("IPAddres");
    }
}
