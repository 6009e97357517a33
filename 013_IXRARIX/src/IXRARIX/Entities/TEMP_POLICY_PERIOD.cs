/*
 * Gives typed access to the "IES.TEMP_POLICY_PERIOD" entity: a Guid key and a begin and end
 * DateTimeField, each resolved by name from the inherited Fields collection. The static
 * GetInstance overloads fetch or create instances through BaseObject or a given apartment, and the
 * KernelGetObject overrides let the base class build further instances.
 */
using System;
using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Expression;
using GEst;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Период действия временного свидетельства
	/// </summary>
	[Serializable]
	public class TEMP_POLICY_PERIOD : IESDataObject
	{
		/// <summary>
		/// The name must match the field in Fields exactly, because the property casts the lookup
		/// to GuidField.
		/// </summary>
		public const string aTempPolicyPeriodID = "TempPolicyPeriodID";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		
		public const string ObjectDescription = "Период действия временного свидетельства";
		/// <summary>
		/// Must stay equal to the constructor literal, since GetInstance selects the entity by this
		/// value.
		/// </summary>
		public const string _Entity = "IES.TEMP_POLICY_PERIOD";

		/// <summary>
		/// Создание объкта
		/// </summary>
		public TEMP_POLICY_PERIOD() : base("IES.TEMP_POLICY_PERIOD")   {    }


		/// <summary>
		/// Создание объекта
		/// </summary>
		/// <param name="DataName"></param>
		protected TEMP_POLICY_PERIOD(string DataName) : base(DataName) {  }


		/// <summary>
		/// Создание объкта для списка
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected TEMP_POLICY_PERIOD(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)  {    }


		/// <summary>
		/// Создание объекта дессериализацией
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected TEMP_POLICY_PERIOD(SerializationInfo info, StreamingContext context): base(info, context)   {   }

		/// <summary>
		/// Создать объект - для списков
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Lets the base class build an instance bound to a description, an apartment and a
			// key.
			return new TEMP_POLICY_PERIOD(od, apartment, pkValue);
		}


		/// <summary>
		/// Создать объект
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Passes this instance's DataName, so an object made with the protected string
			// constructor keeps that name.
			return new TEMP_POLICY_PERIOD(DataName);
		}


		public GuidField TempPolicyPeriodID { get { return (GuidField)Fields[aTempPolicyPeriodID]; } }
		/// <summary>
		/// DateBegin and DateEnd are independent fields; nothing here orders them or checks that
		/// the end follows the start.
		/// </summary>
		public DateTimeField DateBegin { get { return (DateTimeField)Fields[aDateBegin]; } }
		public DateTimeField DateEnd { get { return (DateTimeField)Fields[aDateEnd]; } }


/// <summary>
/// With no arguments this overload is chosen, because the key overload has no default, and isNew is
/// passed as true.
/// </summary>
public static TEMP_POLICY_PERIOD GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
{
	// A null apartment routes to BaseObject by entity name, otherwise to the given apartment. The
	// result is cast, so another type throws.
	if (apartment is null)
		return (TEMP_POLICY_PERIOD)(BaseObject.GetInstance(_Entity, isNew));
	else
		return (TEMP_POLICY_PERIOD)(apartment.GetInstance(_Entity, isNew));
}
	
public static TEMP_POLICY_PERIOD GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
{
	// Uses the same routing, but by primary key.
	if (apartment is null)
		return (TEMP_POLICY_PERIOD)(BaseObject.GetInstance(_Entity, primaryKey));
	else
		return (TEMP_POLICY_PERIOD)(apartment.GetInstance(_Entity, primaryKey));
}
	/// <summary>
	/// These repeat the field names in constant order, so a rename must change both.
	/// </summary>
	public static readonly StepString siaTempPolicyPeriodID = new StepString("TempPolicyPeriodID");
	public static readonly StepString siaDateBegin = new StepString("DateBegin");
	public static readonly StepString siaDateEnd = new StepString("DateEnd");
}
}
