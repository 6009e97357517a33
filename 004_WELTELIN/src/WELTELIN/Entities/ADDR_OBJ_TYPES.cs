using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
namespace WELTELIN.Entities
{
	/// <summary>
	/// Тип адресного объекта
	/// </summary>
	[Serializable]
	public class ADDR_OBJ_TYPES : WELTELINDataObject
	{
		#region ATTRIBUTES
		/// <summary>
		/// Unlike the other entities, ID here is an IntField, and LEVEL is a string, not a number;
		/// casts elsewhere must follow these types.
		/// </summary>
		public const string aID = "ID";
		public const string aLEVEL = "LEVEL";
		public const string aSHORTNAME = "SHORTNAME";
		public const string aNAME = "NAME";
		public const string aDESC = "DESC";
		public const string aUPDATEDATE = "UPDATEDATE";
		public const string aSTARTDATE = "STARTDATE";
		public const string aENDDATE = "ENDDATE";
		/// <summary>
		/// ISACTIVE is a separate flag from the date range, so both may need checking to tell
		/// whether a type applies.
		/// </summary>
		public const string aISACTIVE = "ISACTIVE";
		#endregion

		#region CONSTS
		public const string ObjectDescription = "Тип адресного объекта";
		/// <summary>
		/// Shared by both GetInstance overloads and equal to the base constructor name; changing
		/// one without the other breaks the casts.
		/// </summary>
		public const string _Entity = "WELTELIN.ADDR_OBJ_TYPES";
		#endregion

		#region INSTANCE RESOLVEMENT
		/// <summary>
		/// Создание экземпляра из класса
		/// </summary>
		public ADDR_OBJ_TYPES() : base("WELTELIN.ADDR_OBJ_TYPES") { }

		/// <summary>
		/// Создание экземпляра из класса
		/// </summary>
		protected ADDR_OBJ_TYPES(string DataName) : base(DataName) { }

		/// <summary>
		/// Создание экземпляра
		/// (для внутреннего использования)
		/// </summary>
		protected ADDR_OBJ_TYPES(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) { }

		/// <summary>
		/// Создание экземпляра прокси-объекта из данных сериализации 
		/// (для внутреннего использования)
		/// </summary>
		protected ADDR_OBJ_TYPES(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта
		/// (для внутреннего использования)
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The factory must create this exact type so (ADDR_OBJ_TYPES) casts on results
			// succeed.
			return new ADDR_OBJ_TYPES(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта
		/// (для внутреннего использования)
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Propagates DataName rather than the fixed entity name.
			return new ADDR_OBJ_TYPES(DataName);
		}
		#endregion
		/// <summary>
		/// ID записи
		/// </summary>
		public IntField ID
		{
			get
			{
				// Cast to IntField; reading ID as a LongField as in the other entities would
				// throw.
				return (IntField)Fields[aID];
			}
		}

		/// <summary>
		/// Уровень адресного объекта
		/// </summary>
		public StringField LEVEL
		{
			get
			{
				// LEVEL is held as text, so compare it as a string, not as a number.
				return (StringField)Fields[aLEVEL];
			}
		}

		/// <summary>
		/// Краткое наименование типа объекта
		/// </summary>
		public StringField SHORTNAME
		{
			get
			{
				return (StringField)Fields[aSHORTNAME];
			}
		}

		/// <summary>
		/// Полное наименование типа объекта
		/// </summary>
		public StringField NAME
		{
			get
			{
				return (StringField)Fields[aNAME];
			}
		}

		/// <summary>
		/// Описание
		/// </summary>
		public StringField DESC
		{
			get
			{
				// DESC is a field name here; in SQL text it may clash with the sort keyword, so
				// building queries by hand may need quoting.
				return (StringField)Fields[aDESC];
			}
		}

		/// <summary>
		/// Дата внесения (обновления) записи
		/// </summary>
		public DateTimeField UPDATEDATE
		{
			get
			{
				return (DateTimeField)Fields[aUPDATEDATE];
			}
		}

		/// <summary>
		/// Начало действия записи
		/// </summary>
		public DateTimeField STARTDATE
		{
			get
			{
				return (DateTimeField)Fields[aSTARTDATE];
			}
		}

		/// <summary>
		/// Окончание действия записи
		/// </summary>
		public DateTimeField ENDDATE
		{
			get
			{
				return (DateTimeField)Fields[aENDDATE];
			}
		}

		/// <summary>
		/// Статус активности
		/// </summary>
		public BoolField ISACTIVE
		{
			get
			{
				return (BoolField)Fields[aISACTIVE];
			}
		}
		#region STATIC METHODS
		/// <summary>
		/// Создание новой записи (объекта) в таблице WELTELIN.ADDR_OBJ_TYPES
		/// </summary>
		public new static ADDR_OBJ_TYPES GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the global resolver; otherwise the instance lives in the given
			// apartment.
			if (apartment == null)
				return (ADDR_OBJ_TYPES)BaseObject.GetInstance(_Entity, isNew);
			else return (ADDR_OBJ_TYPES)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получение записи(объекта) в таблице WELTELIN.ADDR_OBJ_TYPES
		/// </summary>
		/// <param name="primaryKey">Набор полей, составляющих первичный ключ</param>
		public new static ADDR_OBJ_TYPES GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by primary key, scoped to the apartment when one is given.
			if (apartment == null)
				return (ADDR_OBJ_TYPES)BaseObject.GetInstance(_Entity, primaryKey);
			else return (ADDR_OBJ_TYPES)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region STRONG ITEM ACCESSORS
		/// <summary>
		/// Step accessors reuse the attribute constants; keep both lists in step when adding a
		/// field.
		/// </summary>
		public readonly static StepString siaID = new StepString(aID);
		public readonly static StepString siaLEVEL = new StepString(aLEVEL);
		public readonly static StepString siaSHORTNAME = new StepString(aSHORTNAME);
		public readonly static StepString siaNAME = new StepString(aNAME);
		public readonly static StepString siaDESC = new StepString(aDESC);
		public readonly static StepString siaUPDATEDATE = new StepString(aUPDATEDATE);
		public readonly static StepString siaSTARTDATE = new StepString(aSTARTDATE);
		public readonly static StepString siaENDDATE = new StepString(aENDDATE);
		public readonly static StepString siaISACTIVE = new StepString(aISACTIVE);
		#endregion
	}
}
