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
	#region Класс Проверка тарифов сущности CRITERIA_ITEM_TARIFF
	/// <summary>
	/// Rule that checks tariffs under a linked tariff agreement.
	/// </summary>
	[Serializable]
	public class CRITERIA_ITEM_TARIFF: CRITERIA_ITEM
	{
		public const string pTariffAgreement = "TariffAgreement";
		
		public const string ObjectDescription = "Проверка тарифов";
		
		public const string _Entity = "IES.CRITERIA_ITEM_TARIFF";
		
		/// <summary>
		/// Создание пустой сущности
		/// </summary>
		public CRITERIA_ITEM_TARIFF() : base("IES.CRITERIA_ITEM_TARIFF"){
		}

		protected CRITERIA_ITEM_TARIFF(string DataName) : base(DataName){
		}
		
		/// <summary>
		/// Создание нового объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <param name="pkValue">Значение первой части первичного ключа (первичный ключ - единственное поле)</param>
		protected CRITERIA_ITEM_TARIFF(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){
		}


		protected CRITERIA_ITEM_TARIFF(SerializationInfo info, StreamingContext context) : base(info, context){
		}


		/// <summary>
		/// Returns this subtype so items loaded through the base list keep their tariff kind.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue){
			return new CRITERIA_ITEM_TARIFF(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject(){
			return new CRITERIA_ITEM_TARIFF(DataName);
		}
	
		
		/// <summary>
		/// Соглашение по тарифам
		/// </summary>
		public TARIFF_AGREEMENT TariffAgreement {
			get{
				// The value is cast straight to TARIFF_AGREEMENT, so the field must hold that type
				// or null.
				return (TARIFF_AGREEMENT)Fields[pTariffAgreement].Value;
			}
			set{
				Fields[pTariffAgreement].Value = value;
			}
		}
		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   (NEW ИЛИ GET)
		/// </summary>
		/// <param name="isNew">Объект будет создан методом New, иначе методом Get</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_ITEM_TARIFF GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the static base lookup is used; with one, the instance comes
			// from that apartment.
			if (apartment == null)
				return (CRITERIA_ITEM_TARIFF) GetInstance(CRITERIA_ITEM_TARIFF._Entity, isNew);
			return (CRITERIA_ITEM_TARIFF) apartment.GetInstance(CRITERIA_ITEM_TARIFF._Entity, isNew);
		}

		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   При помощи GET
		/// </summary>
		/// <param name="primaryKey">Значения первичного ключа</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_ITEM_TARIFF GetInstance(object primaryKey,Apartment apartment = null)
		{
			if (apartment == null)
				return (CRITERIA_ITEM_TARIFF) GetInstance(CRITERIA_ITEM_TARIFF._Entity,primaryKey);
			return (CRITERIA_ITEM_TARIFF) apartment.GetInstance(CRITERIA_ITEM_TARIFF._Entity,primaryKey);;
		}

		#region Steps
		
		public static readonly StepString sipTariffAgreement = new StepString("TariffAgreement");
		#endregion
	}
	
	#endregion
}
