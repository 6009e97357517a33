using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
namespace WELTELIN.Entities
{
	/// <summary>
	/// Параметры адресного объекта
	/// </summary>
	[Serializable]
	public class ADDR_OBJ_PARAMS : WELTELINDataObject
	{
		#region ATTRIBUTES
		/// <summary>
		/// ID and OBJECTID are long, but TYPEID is int; a caller must cast to the matching field
		/// type or the property cast throws.
		/// </summary>
		public const string aID = "ID";
		public const string aOBJECTID = "OBJECTID";
		public const string aTYPEID = "TYPEID";
		public const string aVALUE = "VALUE";
		public const string aUPDATEDATE = "UPDATEDATE";
		public const string aSTARTDATE = "STARTDATE";
		public const string aENDDATE = "ENDDATE";
		#endregion

		#region CONSTS
		public const string ObjectDescription = "Параметры адресного объекта";
		/// <summary>
		/// Must match the base constructor name in the public constructor; the GetInstance casts
		/// depend on the factory returning this class.
		/// </summary>
		public const string _Entity = "WELTELIN.ADDR_OBJ_PARAMS";
		#endregion

		#region INSTANCE RESOLVEMENT
		/// <summary>
		/// Создание экземпляра из класса
		/// </summary>
		public ADDR_OBJ_PARAMS() : base("WELTELIN.ADDR_OBJ_PARAMS") { }

		/// <summary>
		/// Создание экземпляра из класса
		/// </summary>
		protected ADDR_OBJ_PARAMS(string DataName) : base(DataName) { }

		/// <summary>
		/// Создание экземпляра
		/// (для внутреннего использования)
		/// </summary>
		protected ADDR_OBJ_PARAMS(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) { }

		/// <summary>
		/// Создание экземпляра прокси-объекта из данных сериализации 
		/// (для внутреннего использования)
		/// </summary>
		protected ADDR_OBJ_PARAMS(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта
		/// (для внутреннего использования)
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The override keeps the base factory returning ADDR_OBJ_PARAMS; otherwise the
			// downcasts in GetInstance fail.
			return new ADDR_OBJ_PARAMS(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта
		/// (для внутреннего использования)
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Reuses the current DataName so copies keep the data name they were loaded under.
			return new ADDR_OBJ_PARAMS(DataName);
		}
		#endregion
		/// <summary>
		/// Уникальный идентификатор записи. Ключевое поле
		/// </summary>
		public LongField ID
		{
			get
			{
				return (LongField)Fields[aID];
			}
		}

		/// <summary>
		/// ID объекта
		/// </summary>
		public LongField OBJECTID
		{
			get
			{
				return (LongField)Fields[aOBJECTID];
			}
		}

		/// <summary>
		/// ID типа параметра
		/// </summary>
		public IntField TYPEID
		{
			get
			{
				return (IntField)Fields[aTYPEID];
			}
		}

		/// <summary>
		/// Значение параметра
		/// </summary>
		public StringField VALUE
		{
			get
			{
				// VALUE is stored as a string whatever the parameter type named by TYPEID; parsing
				// is left to the caller.
				return (StringField)Fields[aVALUE];
			}
		}

		/// <summary>
		/// Дата  внесения (обновления) параметров
		/// </summary>
		public DateTimeField UPDATEDATE
		{
			get
			{
				return (DateTimeField)Fields[aUPDATEDATE];
			}
		}

		/// <summary>
		/// Начала действия записи
		/// </summary>
		public DateTimeField STARTDATE
		{
			get
			{
				// STARTDATE and ENDDATE bound the period a record applies to; UPDATEDATE records
				// when it was last changed and is not part of that period.
				return (DateTimeField)Fields[aSTARTDATE];
			}
		}

		/// <summary>
		/// Окончания действия записи
		/// </summary>
		public DateTimeField ENDDATE
		{
			get
			{
				return (DateTimeField)Fields[aENDDATE];
			}
		}
		#region STATIC METHODS
		/// <summary>
		/// Создание новой записи (объекта) в таблице WELTELIN.ADDR_OBJ_PARAMS
		/// </summary>
		public new static ADDR_OBJ_PARAMS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With isNew false the call goes through the same path without creating a new record;
			// the apartment, when given, scopes the instance.
			if (apartment == null)
				return (ADDR_OBJ_PARAMS)BaseObject.GetInstance(_Entity, isNew);
			else return (ADDR_OBJ_PARAMS)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получение записи(объекта) в таблице WELTELIN.ADDR_OBJ_PARAMS
		/// </summary>
		/// <param name="primaryKey">Набор полей, составляющих первичный ключ</param>
		public new static ADDR_OBJ_PARAMS GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by key; a null apartment means resolution outside any apartment.
			if (apartment == null)
				return (ADDR_OBJ_PARAMS)BaseObject.GetInstance(_Entity, primaryKey);
			else return (ADDR_OBJ_PARAMS)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region STRONG ITEM ACCESSORS
		/// <summary>
		/// Each step accessor must use the same constant as its property so expressions and field
		/// access name one column.
		/// </summary>
		public readonly static StepString siaID = new StepString(aID);
		public readonly static StepString siaOBJECTID = new StepString(aOBJECTID);
		public readonly static StepString siaTYPEID = new StepString(aTYPEID);
		public readonly static StepString siaVALUE = new StepString(aVALUE);
		public readonly static StepString siaUPDATEDATE = new StepString(aUPDATEDATE);
		public readonly static StepString siaSTARTDATE = new StepString(aSTARTDATE);
		public readonly static StepString siaENDDATE = new StepString(aENDDATE);
		#endregion
	}
}
