/*
 * Links a batch unload item to a GENERIC_REPORT_MAIN_ITEM by extending REPORT_UNLOAD_ITEM with a
 * single relation. The value is kept in the inherited Fields collection under the
 * GenericReportMainItem name. The static GetInstance overloads look objects up by the _Entity
 * name, in the given Apartment or through BaseObject when none is passed. The KernelGetObject
 * overrides keep base-level creation returning this concrete type.
 */
using System;
using System.Xml.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;
using ZENDATRA.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// <para>Ссылка на вложенный отчет генератора отчетов</para>
	/// </summary>
	[Serializable]
	public class REPORT_UNLOAD_GR_ITEM : REPORT_UNLOAD_ITEM
	{
		#region field names
		//=====================Имена полей===================
		public const string pGenericReportMainItem = "GenericReportMainItem";
		#endregion

		#region fields steps
		//=====================Шаги по атрибутам===================
		public static readonly StepString sipGenericReportMainItem = new StepString(pGenericReportMainItem);
		#endregion

		#region Конструкторы
		//======================Конструкторы=====================
		public const string ObjectDescription = "Ссылка на вложенный отчет генератора отчетов";

		/// <summary>
		/// The public constructor passes this name to the base, and both GetInstance overloads use
		/// it as the lookup key.
		/// </summary>
		public  const string _Entity = "IXRARIX.REPORT_UNLOAD_GR_ITEM";

		/// <summary>
		/// Конструктор используемый при создании объекта в пользовательском интерфейсе
		/// </summary>
		public REPORT_UNLOAD_GR_ITEM() : base(_Entity)
		{
		}

		/// <summary>
		/// The parameterless KernelGetObject calls this with the current DataName, so the new
		/// object keeps the same entity name.
		/// </summary>
		protected REPORT_UNLOAD_GR_ITEM(string DataName) : base(DataName) 
		{	
		}

		protected REPORT_UNLOAD_GR_ITEM(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Used when deserializing; it only forwards info and context to the base.
		/// </summary>
		protected REPORT_UNLOAD_GR_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		/// <summary>
		/// Base code that builds an object from a description and key gets a REPORT_UNLOAD_GR_ITEM
		/// here, not the base type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REPORT_UNLOAD_GR_ITEM(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new REPORT_UNLOAD_GR_ITEM(DataName);
		}
		#endregion

		/// <summary>
		/// <para>Ссылка на вложенный отчет генератора отчетов</para>
		/// </summary>
		/// <value>
		/// <para>Тип значений - <see cref="RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM" /> (<see cref="RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM" />)</para>
		/// </value>
		public RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM GenericReportMainItem 
		{
			// The stored value is cast directly, so null comes back as null and a value of another
			// type throws InvalidCastException.
			get { return (RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM)(Fields[pGenericReportMainItem].Value); }
			set { Fields[pGenericReportMainItem].Value = value; }
		}

		/// <summary>
		/// Hides the base overload: with no apartment the static BaseObject factory is used,
		/// otherwise the apartment's own.
		/// </summary>
		public static new REPORT_UNLOAD_GR_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (REPORT_UNLOAD_GR_ITEM)BaseObject.GetInstance(_Entity, isNew);
			return (REPORT_UNLOAD_GR_ITEM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Routes the same way but loads by primary key; the cast throws if the returned object is
		/// of another type.
		/// </summary>
		public static new REPORT_UNLOAD_GR_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (REPORT_UNLOAD_GR_ITEM)BaseObject.GetInstance(_Entity, primaryKey);
			return (REPORT_UNLOAD_GR_ITEM)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
