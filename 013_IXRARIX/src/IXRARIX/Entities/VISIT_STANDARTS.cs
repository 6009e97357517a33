/*
 * Gives typed access to the "IES.VISIT_STANDARTS" entity. It holds a Guid key, a planned and a
 * fact DecimalField for each month and for the year, a Category choice field, and references to an
 * F003_MO and a STANDART_TYPE. Each property resolves its field by a name constant through the
 * inherited Fields collection, and the references go through the field's Value. The static
 * GetInstance overloads get instances from BaseObject or from a given apartment, and the
 * KernelGetObject overrides let the base class make more. The nested _Category holds three integer
 * constants.
 */
using System;
using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Expression;
using GEst;
using GEst.Common.Collections;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Нормативы оказания мед помощи
	/// </summary>
	[Serializable]
	public class VISIT_STANDARTS : IESDataObject
	{
		/// <summary>
		/// The key's name must match Fields exactly, since VisitStandartsID casts it to GuidField.
		/// </summary>
		public const string aVisitStandartsID = "VisitStandartsID";
		/// <summary>
		/// The month names come in Planed/Fact pairs from Jan to Dec, followed by a Year pair. The
		/// spelling "Planed" is part of each field name and must match what Fields holds.
		/// </summary>
		public const string aJanAmountPlaned = "JanAmountPlaned";
		public const string aJanAmountFact = "JanAmountFact";
		public const string aFebAmountPlaned = "FebAmountPlaned";
		public const string aFebAmountFact = "FebAmountFact";
		public const string aMarAmountPlaned = "MarAmountPlaned";
		public const string aMarAmountFact = "MarAmountFact";
		public const string aAprAmountPlaned = "AprAmountPlaned";
		public const string aAprAmountFact = "AprAmountFact";
		public const string aMayAmountPlaned = "MayAmountPlaned";
		public const string aMayAmountFact = "MayAmountFact";
		public const string aJunAmountPlaned = "JunAmountPlaned";
		public const string aJunAmountFact = "JunAmountFact";
		public const string aJulAmountPlaned = "JulAmountPlaned";
		public const string aJulAmountFact = "JulAmountFact";
		public const string aAugAmountPlaned = "AugAmountPlaned";
		public const string aAugAmountFact = "AugAmountFact";
		public const string aSepAmountPlaned = "SepAmountPlaned";
		public const string aSepAmountFact = "SepAmountFact";
		public const string aOctAmountPlaned = "OctAmountPlaned";
		public const string aOctAmountFact = "OctAmountFact";
		public const string aNovAmountPlaned = "NovAmountPlaned";
		public const string aNovAmountFact = "NovAmountFact";
		public const string aDecAmountPlaned = "DecAmountPlaned";
		public const string aDecAmountFact = "DecAmountFact";
		/// <summary>
		/// The year pair is stored like any month. Nothing in this class sums the monthly values
		/// into it, so setting Jan to 10 and Feb to 5 leaves YearAmountPlaned at whatever value it
		/// already held.
		/// </summary>
		public const string aYearAmountPlaned = "YearAmountPlaned";
		public const string aYearAmountFact = "YearAmountFact";
		/// <summary>
		/// Names the field cast to ChoiceField; _Category lists integer constants under the same
		/// name.
		/// </summary>
		public const string chCategory = "Category";
		/// <summary>
		/// The p-prefixed names mark reference fields read and written through Value: Mo as F003_MO
		/// and StandartType as STANDART_TYPE.
		/// </summary>
		public const string pMo = "Mo";
		public const string pStandartType = "StandartType";

		public const string ObjectDescription = "Нормативы оказания мед помощи";
		/// <summary>
		/// Must equal the public constructor's literal, since GetInstance selects the entity by it.
		/// </summary>
		public const string _Entity = "IES.VISIT_STANDARTS";

		/// <summary>
		/// Создание объкта
		/// </summary>
		public VISIT_STANDARTS() : base("IES.VISIT_STANDARTS")   {    }


		/// <summary>
		/// Создание объекта
		/// </summary>
		/// <param name="DataName"></param>
		protected VISIT_STANDARTS(string DataName) : base(DataName) {  }


		/// <summary>
		/// Создание объкта для списка
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected VISIT_STANDARTS(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)  {    }


		/// <summary>
		/// Создание объекта дессериализацией
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected VISIT_STANDARTS(SerializationInfo info, StreamingContext context): base(info, context)   {   }

		/// <summary>
		/// Создать объект - для списков
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Lets the base class create an instance bound to a description, an apartment and a
			// key.
			return new VISIT_STANDARTS(od, apartment, pkValue);
		}


		/// <summary>
		/// Создать объект
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Passes this instance's DataName, not _Entity, so an object built with the protected
			// string constructor keeps its own name.
			return new VISIT_STANDARTS(DataName);
		}


		/// <summary>
		/// Returns the key field object; there is no setter, so changes go through it.
		/// </summary>
		public GuidField VisitStandartsID { get { return (GuidField)Fields[aVisitStandartsID]; } }
		/// <summary>
		/// Every month getter works the same way. For example, JanAmountPlaned looks up
		/// Fields["JanAmountPlaned"] and casts it to DecimalField, and a field of another type
		/// under that name throws InvalidCastException.
		/// </summary>
		public DecimalField JanAmountPlaned { get { return (DecimalField)Fields[aJanAmountPlaned]; } }
		/// <summary>
		/// The Fact half of each month pair is a separate field; nothing here compares it with the
		/// planned value.
		/// </summary>
		public DecimalField JanAmountFact { get { return (DecimalField)Fields[aJanAmountFact]; } }
		public DecimalField FebAmountPlaned { get { return (DecimalField)Fields[aFebAmountPlaned]; } }
		public DecimalField FebAmountFact { get { return (DecimalField)Fields[aFebAmountFact]; } }
		public DecimalField MarAmountPlaned { get { return (DecimalField)Fields[aMarAmountPlaned]; } }
		public DecimalField MarAmountFact { get { return (DecimalField)Fields[aMarAmountFact]; } }
		public DecimalField AprAmountPlaned { get { return (DecimalField)Fields[aAprAmountPlaned]; } }
		public DecimalField AprAmountFact { get { return (DecimalField)Fields[aAprAmountFact]; } }
		public DecimalField MayAmountPlaned { get { return (DecimalField)Fields[aMayAmountPlaned]; } }
		public DecimalField MayAmountFact { get { return (DecimalField)Fields[aMayAmountFact]; } }
		public DecimalField JunAmountPlaned { get { return (DecimalField)Fields[aJunAmountPlaned]; } }
		public DecimalField JunAmountFact { get { return (DecimalField)Fields[aJunAmountFact]; } }
		public DecimalField JulAmountPlaned { get { return (DecimalField)Fields[aJulAmountPlaned]; } }
		public DecimalField JulAmountFact { get { return (DecimalField)Fields[aJulAmountFact]; } }
		public DecimalField AugAmountPlaned { get { return (DecimalField)Fields[aAugAmountPlaned]; } }
		public DecimalField AugAmountFact { get { return (DecimalField)Fields[aAugAmountFact]; } }
		public DecimalField SepAmountPlaned { get { return (DecimalField)Fields[aSepAmountPlaned]; } }
		public DecimalField SepAmountFact { get { return (DecimalField)Fields[aSepAmountFact]; } }
		public DecimalField OctAmountPlaned { get { return (DecimalField)Fields[aOctAmountPlaned]; } }
		public DecimalField OctAmountFact { get { return (DecimalField)Fields[aOctAmountFact]; } }
		public DecimalField NovAmountPlaned { get { return (DecimalField)Fields[aNovAmountPlaned]; } }
		public DecimalField NovAmountFact { get { return (DecimalField)Fields[aNovAmountFact]; } }
		public DecimalField DecAmountPlaned { get { return (DecimalField)Fields[aDecAmountPlaned]; } }
		public DecimalField DecAmountFact { get { return (DecimalField)Fields[aDecAmountFact]; } }
		/// <summary>
		/// The year pair is read like the months and is not derived from them here.
		/// </summary>
		public DecimalField YearAmountPlaned { get { return (DecimalField)Fields[aYearAmountPlaned]; } }
		public DecimalField YearAmountFact { get { return (DecimalField)Fields[aYearAmountFact]; } }
		/// <summary>
		/// Returns the ChoiceField itself; nothing in this class limits it to the _Category values.
		/// </summary>
		public ChoiceField Category { get { return (ChoiceField)Fields[chCategory]; } }
		/// <summary>
		/// A null Value yields null, and any other type throws InvalidCastException. The setter
		/// accepts only F003_MO at compile time and stores it without further checks.
		/// </summary>
		public F003_MO Mo { get { return (F003_MO)(Fields[pMo].Value); }
			set { Fields[pMo].Value = value; } }
		/// <summary>
		/// Follows the same null and cast rules as Mo, and links this object to a STANDART_TYPE
		/// instance.
		/// </summary>
		public STANDART_TYPE StandartType { get { return (STANDART_TYPE)(Fields[pStandartType].Value); }
			set { Fields[pStandartType].Value = value; } }


/// <summary>
/// With no arguments this overload is chosen, because the key overload has no default, and isNew is
/// passed as true.
/// </summary>
public static VISIT_STANDARTS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
{
	// A null apartment routes to BaseObject by entity name, otherwise to the apartment. The cast
	// throws if the result is another type.
	if (apartment is null)
		return (VISIT_STANDARTS)(BaseObject.GetInstance(_Entity, isNew));
	else
		return (VISIT_STANDARTS)(apartment.GetInstance(_Entity, isNew));
}
	
/// <summary>
/// A value typed as bool binds to the overload above, so only non-bool keys reach here.
/// </summary>
public static VISIT_STANDARTS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
{
	// Uses the same routing by primary key, and the same cast rule applies.
	if (apartment is null)
		return (VISIT_STANDARTS)(BaseObject.GetInstance(_Entity, primaryKey));
	else
		return (VISIT_STANDARTS)(apartment.GetInstance(_Entity, primaryKey));
}
	/// <summary>
	/// These repeat each constant's name in the same order, so a rename must touch both sets.
	/// </summary>
	public static readonly StepString siaVisitStandartsID = new StepString("VisitStandartsID");
	public static readonly StepString siaJanAmountPlaned = new StepString("JanAmountPlaned");
	public static readonly StepString siaJanAmountFact = new StepString("JanAmountFact");
	public static readonly StepString siaFebAmountPlaned = new StepString("FebAmountPlaned");
	public static readonly StepString siaFebAmountFact = new StepString("FebAmountFact");
	public static readonly StepString siaMarAmountPlaned = new StepString("MarAmountPlaned");
	public static readonly StepString siaMarAmountFact = new StepString("MarAmountFact");
	public static readonly StepString siaAprAmountPlaned = new StepString("AprAmountPlaned");
	public static readonly StepString siaAprAmountFact = new StepString("AprAmountFact");
	public static readonly StepString siaMayAmountPlaned = new StepString("MayAmountPlaned");
	public static readonly StepString siaMayAmountFact = new StepString("MayAmountFact");
	public static readonly StepString siaJunAmountPlaned = new StepString("JunAmountPlaned");
	public static readonly StepString siaJunAmountFact = new StepString("JunAmountFact");
	public static readonly StepString siaJulAmountPlaned = new StepString("JulAmountPlaned");
	public static readonly StepString siaJulAmountFact = new StepString("JulAmountFact");
	public static readonly StepString siaAugAmountPlaned = new StepString("AugAmountPlaned");
	public static readonly StepString siaAugAmountFact = new StepString("AugAmountFact");
	public static readonly StepString siaSepAmountPlaned = new StepString("SepAmountPlaned");
	public static readonly StepString siaSepAmountFact = new StepString("SepAmountFact");
	public static readonly StepString siaOctAmountPlaned = new StepString("OctAmountPlaned");
	public static readonly StepString siaOctAmountFact = new StepString("OctAmountFact");
	public static readonly StepString siaNovAmountPlaned = new StepString("NovAmountPlaned");
	public static readonly StepString siaNovAmountFact = new StepString("NovAmountFact");
	public static readonly StepString siaDecAmountPlaned = new StepString("DecAmountPlaned");
	public static readonly StepString siaDecAmountFact = new StepString("DecAmountFact");
	/// <summary>
	/// The year pair appears here too and must match its constants.
	/// </summary>
	public static readonly StepString siaYearAmountPlaned = new StepString("YearAmountPlaned");
	public static readonly StepString siaYearAmountFact = new StepString("YearAmountFact");
	/// <summary>
	/// These carry the choice and reference field names as well as the value fields.
	/// </summary>
	public static readonly StepString sichCategory = new StepString("Category");
	public static readonly StepString sipMo = new StepString("Mo");
	public static readonly StepString sipStandartType = new StepString("StandartType");
	#region class _Category
	/// <summary>
	/// Groups the integer constants 0, 1 and 2 under the Category name.
	/// </summary>
	public static class _Category
	{
		public const int _0 = 0;
		public const int _1 = 1;
		public const int _2 = 2;
	}
	#endregion
}
}
