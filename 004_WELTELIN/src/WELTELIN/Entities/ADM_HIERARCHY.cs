using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
namespace WELTELIN.Entities
{
	/// <summary>
	/// Иерархия в административном делении
	/// </summary>
	[Serializable]
	public class ADM_HIERARCHY : WELTELINDataObject
	{
		#region ATTRIBUTES
		/// <summary>
		/// ID, OBJECTID and PARENTOBJID are longs; the region, area, city, place, plan and street
		/// codes are strings, so leading zeros in codes are kept.
		/// </summary>
		public const string aID = "ID";
		public const string aOBJECTID = "OBJECTID";
		public const string aPARENTOBJID = "PARENTOBJID";
		public const string aREGIONCODE = "REGIONCODE";
		public const string aAREACODE = "AREACODE";
		public const string aCITYCODE = "CITYCODE";
		public const string aPLACECODE = "PLACECODE";
		public const string aPLANCODE = "PLANCODE";
		public const string aSTREETCODE = "STREETCODE";
		#endregion

		#region CONSTS
		public const string ObjectDescription = "Иерархия в административном делении";
		/// <summary>
		/// Must equal the base constructor name; the GetInstance overloads cast the result to
		/// ADM_HIERARCHY.
		/// </summary>
		public const string _Entity = "WELTELIN.ADM_HIERARCHY";
		#endregion

		#region INSTANCE RESOLVEMENT
		/// <summary>
		/// Создание экземпляра из класса
		/// </summary>
		public ADM_HIERARCHY() : base("WELTELIN.ADM_HIERARCHY") { }

		/// <summary>
		/// Создание экземпляра из класса
		/// </summary>
		protected ADM_HIERARCHY(string DataName) : base(DataName) { }

		/// <summary>
		/// Создание экземпляра
		/// (для внутреннего использования)
		/// </summary>
		protected ADM_HIERARCHY(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) { }

		/// <summary>
		/// Создание экземпляра прокси-объекта из данных сериализации 
		/// (для внутреннего использования)
		/// </summary>
		protected ADM_HIERARCHY(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта
		/// (для внутреннего использования)
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Returning this subclass keeps the GetInstance downcasts valid.
			return new ADM_HIERARCHY(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта
		/// (для внутреннего использования)
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Keeps the DataName of the current instance.
			return new ADM_HIERARCHY(DataName);
		}
		#endregion
		/// <summary>
		/// Уникальный идентификатор записи
		/// </summary>
		public LongField ID
		{
			get
			{
				return (LongField)Fields[aID];
			}
		}

		/// <summary>
		/// Глобальный уникальный идентификатор адресного объекта
		/// </summary>
		public LongField OBJECTID
		{
			get
			{
				return (LongField)Fields[aOBJECTID];
			}
		}

		/// <summary>
		/// Идентификатор родительского объекта
		/// </summary>
		public LongField PARENTOBJID
		{
			get
			{
				// PARENTOBJID links a record to its parent's OBJECTID, not to the parent's record
				// ID.
				return (LongField)Fields[aPARENTOBJID];
			}
		}

		/// <summary>
		/// Код региона
		/// </summary>
		public StringField REGIONCODE
		{
			get
			{
				// The codes are kept as strings, so compare them as text; converting them to
				// numbers would drop leading zeros.
				return (StringField)Fields[aREGIONCODE];
			}
		}

		/// <summary>
		/// Код района
		/// </summary>
		public StringField AREACODE
		{
			get
			{
				return (StringField)Fields[aAREACODE];
			}
		}

		/// <summary>
		/// Код города
		/// </summary>
		public StringField CITYCODE
		{
			get
			{
				return (StringField)Fields[aCITYCODE];
			}
		}

		/// <summary>
		/// Код внутригородского образования
		/// </summary>
		public StringField PLACECODE
		{
			get
			{
				return (StringField)Fields[aPLACECODE];
			}
		}

		/// <summary>
		/// Код населенного пункта
		/// </summary>
		public StringField PLANCODE
		{
			get
			{
				return (StringField)Fields[aPLANCODE];
			}
		}

		/// <summary>
		/// Код улицы
		/// </summary>
		public StringField STREETCODE
		{
			get
			{
				return (StringField)Fields[aSTREETCODE];
			}
		}
		#region STATIC METHODS
		/// <summary>
		/// Создание новой записи (объекта) в таблице WELTELIN.ADM_HIERARCHY
		/// </summary>
		public new static ADM_HIERARCHY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the global resolver is used; otherwise the given apartment
			// creates the instance.
			if (apartment == null)
				return (ADM_HIERARCHY)BaseObject.GetInstance(_Entity, isNew);
			else return (ADM_HIERARCHY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получение записи(объекта) в таблице WELTELIN.ADM_HIERARCHY
		/// </summary>
		/// <param name="primaryKey">Набор полей, составляющих первичный ключ</param>
		public new static ADM_HIERARCHY GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by primary key, within the apartment when one is given.
			if (apartment == null)
				return (ADM_HIERARCHY)BaseObject.GetInstance(_Entity, primaryKey);
			else return (ADM_HIERARCHY)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region STRONG ITEM ACCESSORS
		/// <summary>
		/// Step accessors share names with the properties; a field added to one list must be added
		/// to the other.
		/// </summary>
		public readonly static StepString siaID = new StepString(aID);
		public readonly static StepString siaOBJECTID = new StepString(aOBJECTID);
		public readonly static StepString siaPARENTOBJID = new StepString(aPARENTOBJID);
		public readonly static StepString siaREGIONCODE = new StepString(aREGIONCODE);
		public readonly static StepString siaAREACODE = new StepString(aAREACODE);
		public readonly static StepString siaCITYCODE = new StepString(aCITYCODE);
		public readonly static StepString siaPLACECODE = new StepString(aPLACECODE);
		public readonly static StepString siaPLANCODE = new StepString(aPLANCODE);
		public readonly static StepString siaSTREETCODE = new StepString(aSTREETCODE);
		#endregion
	}
}
