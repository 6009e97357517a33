/*
 * Wraps the IES.SCHET_ITEM_FAKT_HISTORY entity, which records changes to a reference to a fact.
 * The class exposes three read-only attributes and two settable navigated references, all stored
 * on the object returned by GetOwner() under the string keys declared first. The static METADATA
 * fields carry the same names. The GetInstance overloads create or fetch instances either through
 * the shared _objectDescription factory or through a supplied apartment.
 */
using System;
using System.Runtime.Serialization;
using IXRARIX.Entities;
using GEst.Common;
using RaldaVia.Entities;

// Класс-перекрышка над объектом IES.SCHET_ITEM_FAKT_HISTORY ( История изменения ссылки на факт )



namespace IXRARIX.Entities
{
[Serializable]
public class SCHET_ITEM_FAKT_HISTORY : IESDataObject 
{
 
	/// <summary>
	/// Keys starting with "a" are read through the GetOwner() indexer and cast directly. Keys
	/// starting with "p" are read through .Value and written with SetValue.
	/// </summary>
	public const string aSchetItemFaktID = "SchetItemFaktID";
 
	public const string aIsMek = "IsMek";
 
	public const string aHistoryID = "HistoryID";
 
	public const string pChangeType = "ChangeType";
 
	public const string pChangeset = "Changeset";
 
	public const string ObjectDescription = "История изменения ссылки на факт";
 
	/// <summary>
	/// "new" hides the base _Entity constant. Every constructor path that takes no explicit name,
	/// and both GetInstance overloads, use this string.
	/// </summary>
	public  new const string _Entity = "IES.SCHET_ITEM_FAKT_HISTORY"; // Required Context !!
public SCHET_ITEM_FAKT_HISTORY () : base(_Entity) {}
	protected SCHET_ITEM_FAKT_HISTORY (string DataName) : base(DataName) {}

    // default implementer
	protected SCHET_ITEM_FAKT_HISTORY (IXRARIX.Entities.__system._objectDescription od, IXRARIX.Entities.__system._apartment apartment, object pkValue) : base (od, apartment, pkValue) {}
    // serialization implementer

	protected SCHET_ITEM_FAKT_HISTORY (SerializationInfo info, StreamingContext context) : base (info, context) {}
    // required implementation of _base interface method _base create


	protected override _data __EntityCreator (IXRARIX.Entities.__system._objectDescription od, IXRARIX.Entities.__system._apartment apartment, object pkValue) 
	{
		// Returns this concrete type, so instances produced through this override survive the
		// casts in GetInstance.
		return new SCHET_ITEM_FAKT_HISTORY(od, apartment, pkValue);
	}

    // required for cloned object mechanism features
	protected override GEst.Common._data Clone_impl() {
		return new SCHET_ITEM_FAKT_HISTORY(GetRawInstance());
	}

// exposed properties
	public IXRARIX.Entities.Types.PKID SchetItemFaktID { get { return (IXRARIX.Entities.Types.PKID)GetOwner()[aSchetItemFaktID]; }  }
	/// <summary>
	/// IsMek and HistoryID have no setters. Only ChangeType and Changeset below can be assigned,
	/// through the owner entry's SetValue.
	/// </summary>
	public IXRARIX.Entities.Types.ENUM_Bool IsMek { get { return (IXRARIX.Entities.Types.ENUM_Bool)GetOwner()[aIsMek]; }  }
	public IXRARIX.Entities.Types.FKID HistoryID { get { return (IXRARIX.Entities.Types.FKID)GetOwner()[aHistoryID]; }  }
	public RaldaVia.Entities.ENUMS ChangeType { get { return (RaldaVia.Entities.ENUMS)GetOwner()[pChangeType].Value; } set { GetOwner()[pChangeType].SetValue(value); } }
	public RaldaVia.Entities.CHANGESET Changeset { get { return (RaldaVia.Entities.CHANGESET)GetOwner()[pChangeset].Value; } set { GetOwner()[pChangeset].SetValue(value); } }

// metadata and special methods
    public static readonly RaldaVia.Entities.METADATA siaSchetItemFaktID = new RaldaVia.Entities.METADATA("SchetItemFaktID");
    public static readonly RaldaVia.Entities.METADATA siaIsMek = new RaldaVia.Entities.METADATA("IsMek");
    public static readonly RaldaVia.Entities.METADATA siaHistoryID = new RaldaVia.Entities.METADATA("HistoryID");
    public static readonly RaldaVia.Entities.METADATA sipChangeType = new RaldaVia.Entities.METADATA("ChangeType");
    public static readonly RaldaVia.Entities.METADATA sipChangeset = new RaldaVia.Entities.METADATA("Changeset");
	/// <summary>
	/// A null apartment routes to _objectDescription._factoryGet, and any other apartment routes to
	/// its _getContext. isNew defaults to true.
	/// </summary>
	public static SCHET_ITEM_FAKT_HISTORY GetInstance(bool isNew = true, IXRARIX.Entities.__system._apartment apartment = null) {
		if (null == apartment) {
			return (SCHET_ITEM_FAKT_HISTORY)IXRARIX.Entities.__system._objectDescription._factoryGet(_Entity, isNew);
		} else {
			return (SCHET_ITEM_FAKT_HISTORY)apartment._getContext(_Entity, isNew);
		}
	}

	/// <summary>
	/// Overload resolution decides the path: a bool argument binds to the overload above, and any
	/// other argument is boxed and treated as the primary key here.
	/// </summary>
	public static SCHET_ITEM_FAKT_HISTORY GetInstance(object primaryKey, IXRARIX.Entities.__system._apartment apartment = null) 
	{
		if (null == apartment) {
			return (SCHET_ITEM_FAKT_HISTORY)IXRARIX.Entities.__system._objectDescription._factoryGet (_Entity, primaryKey);
		}
		return (SCHET_ITEM_FAKT_HISTORY)apartment._getInstance (_Entity, primaryKey);
	}
    }
}
