using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Filters
{

/// <summary>
/// Persistent record tying one hidden filter to a collection of roles, stored under the data name
/// IXRARIX.HIDDEN_FILTER_ROLES. Every accessor goes through the attribute list by stored name, so a
/// renamed stored attribute must be changed in the string here and in the matching key below.
/// </summary>
[Serializable]
public class HiddenFilterRoles : Common.Data.PersistentObjectBase

{

	#region Constructors

	/// <summary>
	/// Required for permanent objects.
	/// </summary>
	public
	HiddenFilterRoles()
	:
	base("IXRARIX.HIDDEN_FILTER_ROLES")
	{
	}

	/// <summary>
	///  Required for permanent objects, but not serializable.
	/// </summary>
	protected
	HiddenFilterRoles(string DataName)
	:
	base(DataName)
	{
	}

	/// <summary>
	/// For temporary objects.
	/// </summary>
	protected
	HiddenFilterRoles(Data2.ObjectDefinition od,
				Domain.Session apartment,
				object pkValue)
	:
	base(od, apartment, pkValue)
	{
	}

	/// <summary>
	/// For deserialization.
	/// </summary>
	protected
	HiddenFilterRoles(SerializationInfo info, StreamingContext context)
	:
	base(info, context)
	{ }

	#endregion

	// ------------------------ METHODS ------------------------

	#region RaldaVia Methods

	/// <summary>
	/// Constructs another <c>IXRARIX.HIDDEN_FILTER_ROLES</c> object. Required method.
	/// </summary>
	
	protected override EntityModels.EntityInstance
	
	CreateInstance(Data2.ObjectDefinition f,
					Domain.Session s,
					object ap)
	
	{
	
		// Override the base calls to build instances from a definition, session and key value; it
		// must return this type, or the casts in Load and LoadByPk fail.
		return new HiddenFilterRoles (f, s, ap);
	}

	/// <summary>
	/// Returns an empty version of this entity.
	/// </summary>

	protected override EntityModels.EntityInstance
	CreateCopy() {
		// The data name is taken from this instance rather than the literal, so the empty copy
		// keeps the data name this object was built with and binds to the same definition.
		return new HiddenFilterRoles (Runtime2.EntityHelper.GetDataName(this));
	}

	#endregion

	#region Handle id attribute (HiddenFilterRolesID)


	/// <summary>
	/// Read-only: the key is set by the persistence layer, so no setter is offered.
	/// </summary>
	public Types.IdValue
	HiddenFilterRolesId {
		get {
			return (Types.IdValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "HiddenFilterRolesID");
		}
	}


	#endregion

	#region Handle attribute (HiddenFilter)

	public App.HiddenFilters.HiddenFilters2
	HiddenFilter {
		get {
			// The stored value is converted to an entity before the cast, unlike the plain
			// attribute getters that cast the raw value directly.
			return (App.HiddenFilters.HiddenFilters2)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "HiddenFilter"));
		}
		set {
			Runtime2.ValueWriter.Write(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "HiddenFilter"), value);
		}
	}

	#endregion

	#region Handle collection (Roles)

	/// <summary>
	/// A settable reference to a whole role collection; assigning replaces the stored value rather
	/// than adding to it.
	/// </summary>
	public RoleLists.RoleCollection
	Roles {
		get {
			return (RoleLists.RoleCollection)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "Roles"));
		}
		set {
			Runtime2.ValueWriter.Write(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "Roles"), value);
		}
	}

	#endregion


	/// <summary>
	/// With no session the object comes from the factory; with a session it is loaded inside that
	/// session. The flag is passed through unchanged in both cases.
	/// </summary>
	public static HiddenFilterRoles
	Load(bool f = true, 
				Domain.Session s = null) {
																
		if (s == null) {
			return (HiddenFilterRoles)Runtime2.EntityFactory.Create("IXRARIX.HIDDEN_FILTER_ROLES", f);
		}
		else {
			return (HiddenFilterRoles)Runtime2.EntityLoader.Load(s, "IXRARIX.HIDDEN_FILTER_ROLES", f);
		}
	}


	/// <summary>
	/// Without a session the object is created from the key alone; with one it is found in that
	/// session, so the two paths can differ for an unknown key.
	/// </summary>
	public static HiddenFilterRoles
	LoadByPk(object f, 
								Domain.Session s = null) {
		if (s == null) {
			return (HiddenFilterRoles)Runtime2.EntityCreator.FromPk("IXRARIX.HIDDEN_FILTER_ROLES", f);
		}
		else {
			return (HiddenFilterRoles)Runtime2.EntityFinder.Find(s, "IXRARIX.HIDDEN_FILTER_ROLES", f);
		}
	}


	// --------------------- SENSORS AND FIELDS (STATIC) -------------------

	[NonSerialized]
	static FieldNames.FieldName HiddenFilterRolesIdKey =
						new FieldNames.FieldName("HiddenFilterRolesID");

	[NonSerialized]
	static FieldNames.FieldName HiddenFilterKey =
						new FieldNames.FieldName("HiddenFilter");

	[NonSerialized]
	static FieldNames.FieldName RolesKey =
						new FieldNames.FieldName("Roles");
}

}
