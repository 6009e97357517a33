using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
namespace WELTELIN.Entities
{
	/// <summary>
	/// Сведения о переподчинении адресных элементов, выгружаемых из базы данных Федеральной информационной адресной системы 
	/// </summary>
	[Serializable]
	public class ADDR_OBJ_DIVISION : WELTELINDataObject
	{
		#region ATTRIBUTES
		/// <summary>
		/// Attribute names are the keys into Fields; each accessor below casts Fields[name], so a
		/// renamed constant breaks the matching property at runtime, not at compile time.
		/// </summary>
		public const string aID = "ID";
		public const string aPARENTID = "PARENTID";
		public const string aCHILDID = "CHILDID";
		#endregion

		#region CONSTS
		public const string ObjectDescription = "Сведения о переподчинении адресных элементов, выгружаемых из базы данных Федеральной информационной адресной системы";
		/// <summary>
		/// Entity key passed to the static GetInstance factories; it must equal the name given to
		/// the base constructor, or the factory cast to ADDR_OBJ_DIVISION fails.
		/// </summary>
		public const string _Entity = "WELTELIN.ADDR_OBJ_DIVISION";
		#endregion

		#region INSTANCE RESOLVEMENT
		/// <summary>
		/// Создание экземпляра из класса
		/// </summary>
		public ADDR_OBJ_DIVISION() : base("WELTELIN.ADDR_OBJ_DIVISION") { }

		/// <summary>
		/// Создание экземпляра из класса
		/// </summary>
		protected ADDR_OBJ_DIVISION(string DataName) : base(DataName) { }

		/// <summary>
		/// Создание экземпляра
		/// (для внутреннего использования)
		/// </summary>
		protected ADDR_OBJ_DIVISION(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) { }

		/// <summary>
		/// Создание экземпляра прокси-объекта из данных сериализации 
		/// (для внутреннего использования)
		/// </summary>
		protected ADDR_OBJ_DIVISION(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта
		/// (для внутреннего использования)
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Each subclass must return its own type here; returning a base object would make the
			// casts in GetInstance throw.
			return new ADDR_OBJ_DIVISION(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта
		/// (для внутреннего использования)
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// DataName is passed through so a subclass created under another data name keeps that
			// name instead of the fixed entity name.
			return new ADDR_OBJ_DIVISION(DataName);
		}
		#endregion
		/// <summary>
		/// Уникальный идентификатор сведений о переподчинении
		/// </summary>
		public LongField ID
		{
			get
			{
				return (LongField)Fields[aID];
			}
		}

		/// <summary>
		/// Уникальный идентификатор родительского объекта (улицы, города, населенного пункта и т.п.)
		/// </summary>
		public LongField PARENTID
		{
			get
			{
				return (LongField)Fields[aPARENTID];
			}
		}

		/// <summary>
		/// Уникальный идентификатор дочернего объекта (улицы, города, населенного пункта и т.п.)
		/// </summary>
		public LongField CHILDID
		{
			get
			{
				return (LongField)Fields[aCHILDID];
			}
		}
		#region STATIC METHODS
		/// <summary>
		/// Создание новой записи (объекта) в таблице WELTELIN.ADDR_OBJ_DIVISION
		/// </summary>
		public new static ADDR_OBJ_DIVISION GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the instance is resolved globally; with one it is resolved
			// inside that apartment.
			if (apartment == null)
				return (ADDR_OBJ_DIVISION)BaseObject.GetInstance(_Entity, isNew);
			else return (ADDR_OBJ_DIVISION)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получение записи(объекта) в таблице WELTELIN.ADDR_OBJ_DIVISION
		/// </summary>
		/// <param name="primaryKey">Набор полей, составляющих первичный ключ</param>
		public new static ADDR_OBJ_DIVISION GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The primary key is passed as a single object; for this entity the ID field is the
			// key.
			if (apartment == null)
				return (ADDR_OBJ_DIVISION)BaseObject.GetInstance(_Entity, primaryKey);
			else return (ADDR_OBJ_DIVISION)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region STRONG ITEM ACCESSORS
		/// <summary>
		/// Step accessors wrap the same attribute names, so expressions and the typed properties
		/// always address the same column.
		/// </summary>
		public readonly static StepString siaID = new StepString(aID);
		public readonly static StepString siaPARENTID = new StepString(aPARENTID);
		public readonly static StepString siaCHILDID = new StepString(aCHILDID);
		#endregion
	}
}
