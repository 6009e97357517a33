/*
 * Wraps the IES.FACT_RECALC_INFO entity. Each property reads its value from GetOwner() using one
 * of the string keys declared at the top. The two static GetInstance overloads go either through
 * the shared _objectDescription factory or through a given apartment, and both cast the result to
 * this type.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using RaldaVia.Entities;

// Класс-перекрышка над объектом IES.FACT_RECALC_INFO ( Таблица в схеме данных для хранения информации о необходимости пересчёта факта )



namespace IXRARIX.Entities
{
[Serializable]
public class FACT_RECALC_INFO : IESDataObject 
{
 
	/// <summary>
	/// Keys starting with "a" are attribute names used by the read-only properties below. The key
	/// starting with "p" names the navigated reference, which is read and written through .Value
	/// and SetValue.
	/// </summary>
	public const string aFactRecalcInfoID = "FactRecalcInfoID";
 
	public const string aSchetID = "SchetID";
 
	public const string pFactCalcSetting = "FactCalcSetting";
 
	public const string ObjectDescription = "Инофрмация о необходимости пересчёта факта";
 
	/// <summary>
	/// "new" hides the base _Entity constant. This name is passed to the base constructor and to
	/// every factory and apartment lookup in GetInstance.
	/// </summary>
	public  new const string _Entity = "IES.FACT_RECALC_INFO"; // Required Context !!
public FACT_RECALC_INFO () : base(_Entity) {}
	protected FACT_RECALC_INFO (string DataName) : base(DataName) {}

    // default implementer
	protected FACT_RECALC_INFO (IXRARIX.Entities.__system._objectDescription od, IXRARIX.Entities.__system._apartment apartment, object pkValue) : base (od, apartment, pkValue) {}
    // serialization implementer

	protected FACT_RECALC_INFO (SerializationInfo info, StreamingContext context) : base (info, context) {}
    // required implementation of _base interface method _base create


	protected override _data __EntityCreator (IXRARIX.Entities.__system._objectDescription od, IXRARIX.Entities.__system._apartment apartment, object pkValue) 
	{
		// Returns this concrete type, so objects built through this override are FACT_RECALC_INFO
		// and the casts in GetInstance can succeed.
		return new FACT_RECALC_INFO(od, apartment, pkValue);
	}

    // required for cloned object mechanism features
	protected override GEst.Common._data Clone_impl() {
		return new FACT_RECALC_INFO(GetRawInstance());
	}

// exposed properties
	public IXRARIX.Entities.Types.PKID FactRecalcInfoID { get { return (IXRARIX.Entities.Types.PKID)GetOwner()[aFactRecalcInfoID]; }  }
	/// <summary>
	/// FactRecalcInfoID and SchetID have no setters. The only property here that can be assigned is
	/// FactCalcSetting, which goes through SetValue on the owner entry.
	/// </summary>
	public IXRARIX.Entities.Types.PKID SchetID { get { return (IXRARIX.Entities.Types.PKID)GetOwner()[aSchetID]; }  }
// navigated references properties
	public IXRARIX.Entities.FACT_CALC_SETTING FactCalcSetting { get { return (IXRARIX.Entities.FACT_CALC_SETTING)GetOwner()[pFactCalcSetting].Value; } set { GetOwner()[pFactCalcSetting].SetValue(value); } }


// metadata and special methods
    public static readonly RaldaVia.Entities.METADATA siaFactRecalcInfoID = new RaldaVia.Entities.METADATA("FactRecalcInfoID");
    public static readonly RaldaVia.Entities.METADATA siaSchetID = new RaldaVia.Entities.METADATA("SchetID");
    public static readonly RaldaVia.Entities.METADATA sipFactCalcSetting = new RaldaVia.Entities.METADATA("FactCalcSetting");
	/// <summary>
	/// With a null apartment the lookup uses the static _objectDescription._factoryGet. Otherwise
	/// it uses apartment._getContext. isNew defaults to true, so GetInstance() with no arguments
	/// asks for a new context.
	/// </summary>
	public static FACT_RECALC_INFO GetInstance(bool isNew = true, IXRARIX.Entities.__system._apartment apartment = null) {
		if (null == apartment) {
			return (FACT_RECALC_INFO)IXRARIX.Entities.__system._objectDescription._factoryGet(_Entity, isNew);
		} else {
			return (FACT_RECALC_INFO)apartment._getContext(_Entity, isNew);
		}
	}

	/// <summary>
	/// The overload is chosen at compile time. GetInstance(true) binds to the bool overload above,
	/// and GetInstance(42) binds here with the key boxed. To fetch by a bool key, cast it to object
	/// first.
	/// </summary>
	public static FACT_RECALC_INFO GetInstance(object primaryKey, IXRARIX.Entities.__system._apartment apartment = null) 
	{
		if (null == apartment) {
			return (FACT_RECALC_INFO)IXRARIX.Entities.__system._objectDescription._factoryGet (_Entity, primaryKey);
		}
		return (FACT_RECALC_INFO)apartment._getInstance (_Entity, primaryKey);
	}
    }
}
