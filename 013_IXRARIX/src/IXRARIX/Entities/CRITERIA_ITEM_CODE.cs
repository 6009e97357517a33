using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Entities;
using IXRARIX.Entities;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	#region Класс Критерий описынный програмным кодом сущности CRITERIA_ITEM_CODE
	/// <summary>
	/// Rule whose check is written as a method in code; Source holds the method name.
	/// </summary>
	[Serializable]
	public class CRITERIA_ITEM_CODE: CRITERIA_ITEM
	{
		public const string aSource = "Source";
		
		
		public const string ObjectDescription = "Критерий описанный программным кодом";
		
		public const string _Entity = "IES.CRITERIA_ITEM_CODE";
		
		/// <summary>
		/// Создание пустой сущности
		/// </summary>
		public CRITERIA_ITEM_CODE() : base("IES.CRITERIA_ITEM_CODE"){
		}

		protected CRITERIA_ITEM_CODE(string DataName) : base(DataName){
		}
		
		/// <summary>
		/// Создание нового объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <param name="pkValue">Значение первой части первичного ключа (первичный ключ - единственное поле)</param>
		protected CRITERIA_ITEM_CODE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){
		}


		protected CRITERIA_ITEM_CODE(SerializationInfo info, StreamingContext context) : base(info, context){
		}


		/// <summary>
		/// Returns this subtype so items loaded through the base list keep their code kind.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue){
			return new CRITERIA_ITEM_CODE(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject(){
			return new CRITERIA_ITEM_CODE(DataName);
		}
	
		
		/// <summary>
		/// Имя метода в классе CriteriaConditions
		/// </summary>
		public StringField Source {
			// Holds a method name in CriteriaConditions, per the field description; renaming that
			// method breaks the link stored here.
			get{
				return (StringField)Fields[aSource];
			}
		}

		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   (NEW ИЛИ GET)
		/// </summary>
		/// <param name="isNew">Объект будет создан методом New, иначе методом Get</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_ITEM_CODE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the static base lookup is used; with one, the instance comes
			// from that apartment.
			if (apartment == null)
				return (CRITERIA_ITEM_CODE) GetInstance(CRITERIA_ITEM_CODE._Entity, isNew);
			return (CRITERIA_ITEM_CODE) apartment.GetInstance(CRITERIA_ITEM_CODE._Entity, isNew);
		}

		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   При помощи GET
		/// </summary>
		/// <param name="primaryKey">Значения первичного ключа</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_ITEM_CODE GetInstance(object primaryKey,Apartment apartment = null)
		{
			if (apartment == null)
				return (CRITERIA_ITEM_CODE) GetInstance(CRITERIA_ITEM_CODE._Entity,primaryKey);
			return (CRITERIA_ITEM_CODE) apartment.GetInstance(CRITERIA_ITEM_CODE._Entity,primaryKey);;
		}

		#region Steps
		
		public static readonly StepString siaSource = new StepString("Source");
		#endregion
	}
	
	#endregion
}
