/*
 * Persisted file entity derived from RaldaVia.Entities.FILE under the name in _Entity; its only
 * addition is a reference to a GOSZNAK_MESSAGE_PACK, whose class in turn has a GosznakOrdak2 link
 * of this type. The static GetInstance overloads create or look up instances through an Apartment
 * when one is given and through BaseObject otherwise. KernelGetObject lets base-class code
 * instantiate this subclass.
 */
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using System;
using System.Runtime.Serialization;

using GEst.Expression;


namespace IXRARIX.Entities
{
    [Serializable()]
	public class GOSZNAK_ORDAK2 : RaldaVia.Entities.FILE
	{
		public const string pGosznakMessagePack = "GosznakMessagePack";
		public const string ObjectDescription = "Файл ответа ГосЗнака ORDAK2";
		/// <summary>
		/// Entity name shared by both GetInstance overloads and by the literal in the public
		/// constructor.
		/// </summary>
		public const string _Entity = "IES.GOSZNAK_ORDAK2";

		/// <summary>
		/// Constructor / Конструктор
		/// </summary>
		public GOSZNAK_ORDAK2() : base("IES.GOSZNAK_ORDAK2")
		{
		}
		/// <summary>
		/// Constructor / Конструктор
		/// </summary>
		/// <param name="DataName">Data name / Имя данных</param>
		protected GOSZNAK_ORDAK2(string DataName) : base(DataName)
		{
		}
		protected GOSZNAK_ORDAK2(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected GOSZNAK_ORDAK2(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Returns a new GOSZNAK_ORDAK2 built from the unchanged description, apartment and key, so
		/// this hook never yields a plain FILE.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new GOSZNAK_ORDAK2(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new GOSZNAK_ORDAK2(this.DataName);	 
		}
		#region Properties/Свойства
		public GOSZNAK_MESSAGE_PACK GosznakMessagePack
		{
			get
			{ 
				// A missing pack yields null; a Value of another type throws InvalidCastException.
				return (GOSZNAK_MESSAGE_PACK)Fields[pGosznakMessagePack].Value;
			}       
			set
			{ 
				Fields[pGosznakMessagePack].Value = value;
			}      
		}
		#endregion
		#region static/Статические функции
        /// <summary>
        /// Получить новый или существующий экземпляр BaseObject.
        /// </summary>
        /// <param name="isNew">Создать новый объект.</param>
        /// <param name="apartment"></param>
        /// <returns>Существующий или новый объект</returns>
        public static GOSZNAK_ORDAK2 GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Default arguments make GetInstance() the same as GetInstance(true, null), which is
            // handled by BaseObject.
            if (apartment == null)
                return (GOSZNAK_ORDAK2)BaseObject.GetInstance(GOSZNAK_ORDAK2._Entity, isNew);
            else
                return (GOSZNAK_ORDAK2)apartment.GetInstance(GOSZNAK_ORDAK2._Entity, isNew);
        }
        /// <summary>
        /// Получить существующий экземпляр BaseObject через ключевое поле.
        /// </summary>
        /// <param name="primaryKey">Primary key value / Значение первичного ключа</param>
        /// <param name="apartment"></param>
        /// <returns>Существующий объект</returns>
        public static GOSZNAK_ORDAK2 GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Key lookup, routed like the overload above. The result is cast, so an object of
            // another entity type throws.
            if (apartment == null)
                return (GOSZNAK_ORDAK2)BaseObject.GetInstance(GOSZNAK_ORDAK2._Entity, primaryKey);
            else
                return (GOSZNAK_ORDAK2)apartment.GetInstance(GOSZNAK_ORDAK2._Entity, primaryKey);
        }
        #endregion
        #region .sql
        public static readonly StepString sipGosznakMessagePack = new StepString("GosznakMessagePack");
		#endregion
	}
}
