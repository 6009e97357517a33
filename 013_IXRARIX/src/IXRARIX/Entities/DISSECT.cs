/*
 * Gives typed access to the "IES.DISSECT" entity, whose values live in the inherited Fields
 * collection. Each property looks up its field by a name constant and casts it to a concrete field
 * type, and the reference property reads and writes through the field's Value. The static
 * GetInstance overloads obtain instances from BaseObject or from a supplied apartment. The
 * KernelGetObject overrides let the base class create further DISSECT objects through the
 * protected constructors, and the StepString statics repeat the same field names.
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
	/// Сведения о вскрытии при летальном исходе
	/// </summary>
	[Serializable]
	public class DISSECT : IESDataObject
	{
		/// <summary>
		/// Each name must match a field in Fields exactly. The property that uses it casts the
		/// lookup result, so a renamed or retyped field shows up only when that property runs, not
		/// at compile time.
		/// </summary>
		public const string aDissectID = "DissectID";
		public const string aDEATH_DS1 = "DEATH_DS1";
		public const string aDEATH_DS2 = "DEATH_DS2";
		public const string aDEATH_DS3 = "DEATH_DS3";
		public const string aVARIANCE_CAT = "VARIANCE_CAT";
		/// <summary>
		/// The p prefix marks the field read through Value as an object rather than cast as a
		/// field.
		/// </summary>
		public const string pSmoActItem = "SmoActItem";
		/// <summary>
		/// Names the field that VarianceReasons returns cast to ChildList.
		/// </summary>
		public const string cVarianceReasons = "VarianceReasons";

		public const string ObjectDescription = "Сведения о вскрытии при летальном исходе";
		/// <summary>
		/// Holds the same text as the literal passed by the public constructor, and GetInstance
		/// uses it to select the entity, so the two must stay equal.
		/// </summary>
		public const string _Entity = "IES.DISSECT";

		/// <summary>
		/// Создание объкта
		/// </summary>
		public DISSECT() : base("IES.DISSECT")   {    }


		/// <summary>
		/// Создание объекта
		/// </summary>
		/// <param name="DataName"></param>
		protected DISSECT(string DataName) : base(DataName) {  }


		/// <summary>
		/// Создание объкта для списка
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected DISSECT(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)  {    }


		/// <summary>
		/// Создание объекта дессериализацией
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected DISSECT(SerializationInfo info, StreamingContext context): base(info, context)   {   }

		/// <summary>
		/// Создать объект - для списков
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Lets the base class produce a DISSECT bound to a description, an apartment and a
			// key, as the list-creation constructor requires.
			return new DISSECT(od, apartment, pkValue);
		}


		/// <summary>
		/// Создать объект
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Passes this instance's DataName, not _Entity, so an object built through the
			// protected string constructor keeps its own name in the objects made from it.
			return new DISSECT(DataName);
		}


		/// <summary>
		/// Returns the field object itself; with no setter, changes go through the returned field.
		/// </summary>
		public GuidField DissectID { get { return (GuidField)Fields[aDissectID]; } }
		public StringField DEATH_DS1 { get { return (StringField)Fields[aDEATH_DS1]; } }
		public StringField DEATH_DS2 { get { return (StringField)Fields[aDEATH_DS2]; } }
		public StringField DEATH_DS3 { get { return (StringField)Fields[aDEATH_DS3]; } }
		public IntField VARIANCE_CAT { get { return (IntField)Fields[aVARIANCE_CAT]; } }
		/// <summary>
		/// When the field's Value is null the getter returns null, and a Value of any other type
		/// throws InvalidCastException. The setter stores the given SMO_ACT_ITEM with no checks of
		/// its own.
		/// </summary>
		public SMO_ACT_ITEM SmoActItem { get { return (SMO_ACT_ITEM)(Fields[pSmoActItem].Value); }
			set { Fields[pSmoActItem].Value = value; } }
		/// <summary>
		/// Returns the child collection as a ChildList; a field of another type under this name
		/// throws on the cast.
		/// </summary>
		public ChildList VarianceReasons { get { return (ChildList)Fields[cVarianceReasons]; } }


/// <summary>
/// Called with no arguments, this overload is chosen because the key overload has no default, and
/// isNew is passed as true. A null apartment routes to BaseObject; otherwise the apartment's
/// GetInstance is used.
/// </summary>
public static DISSECT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
{
	if (apartment is null)
		return (DISSECT)(BaseObject.GetInstance(_Entity, isNew));
	else
		return (DISSECT)(apartment.GetInstance(_Entity, isNew));
}
	
/// <summary>
/// A value typed as bool binds to the overload above, so only non-bool keys reach this one.
/// </summary>
public static DISSECT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
{
	if (apartment is null)
		return (DISSECT)(BaseObject.GetInstance(_Entity, primaryKey));
	else
		return (DISSECT)(apartment.GetInstance(_Entity, primaryKey));
}
	/// <summary>
	/// These carry the same names as the constants above, in the same order, so a rename must touch
	/// both sets.
	/// </summary>
	public static readonly StepString siaDissectID = new StepString("DissectID");
	public static readonly StepString siaDEATH_DS1 = new StepString("DEATH_DS1");
	public static readonly StepString siaDEATH_DS2 = new StepString("DEATH_DS2");
	public static readonly StepString siaDEATH_DS3 = new StepString("DEATH_DS3");
	public static readonly StepString siaVARIANCE_CAT = new StepString("VARIANCE_CAT");
	public static readonly StepString sipSmoActItem = new StepString("SmoActItem");
	public static readonly StepString sicVarianceReasons = new StepString("VarianceReasons");
}
}
