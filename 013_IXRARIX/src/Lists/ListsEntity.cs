/*
 * Defines the persistent list definition stored as IXRARIX.LISTS_ENTITY on
 * Common.Data.PersistentObjectBase. Every property fetches the attribute list and looks up one
 * attribute by its stored name. Text, flag and code attributes are cast directly. Entities passes
 * through ValueConverter.ToEntity first, while UsersGroups is cast straight to a collection type.
 * Only Entities has a setter, and Load and LoadByPk choose a session-bound path when given a
 * session and a session-free one otherwise.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Lists
{

/// <summary>
/// Configurable list definition with filters, context, selection mode, colour style, entity set and
/// user groups, stored as IXRARIX.LISTS_ENTITY.
/// </summary>
[Serializable]
public class ListsEntity : Common.Data.PersistentObjectBase

{

	#region Constructors

	/// <summary>
	/// Required for permanent objects.
	/// </summary>
	public
	ListsEntity()
	:
	base("IXRARIX.LISTS_ENTITY")
	{
	}

	/// <summary>
	///  Required for permanent objects, but not serializable.
	/// </summary>
	protected
	ListsEntity(string DataName)
	:
	base(DataName)
	{
	}

	/// <summary>
	/// For temporary objects.
	/// </summary>
	protected
	ListsEntity(Data2.ObjectDefinition od,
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
	ListsEntity(SerializationInfo info, StreamingContext context)
	:
	base(info, context)
	{ }

	#endregion

	// ------------------------ METHODS ------------------------

	#region RaldaVia Methods

	/// <summary>
	/// Constructs another <c>IXRARIX.LISTS_ENTITY</c> object. Required method.
	/// </summary>
	
	protected override EntityModels.EntityInstance
	
	CreateInstance(Data2.ObjectDefinition f,
					Domain.Session s,
					object ap)
	
	{

		// Returns a ListsEntity for the definition, session and key passed in, so objects created
		// through this override are of this type, which the static loaders cast to.
		return new ListsEntity (f, s, ap);
	}

	/// <summary>
	/// Returns an empty version of this entity.
	/// </summary>

	protected override EntityModels.EntityInstance
	CreateCopy() {
		// Takes the data name from this instance, so a copy keeps the name the original was built
		// with, even if that differs from IXRARIX.LISTS_ENTITY.
		return new ListsEntity (Runtime2.EntityHelper.GetDataName(this));
	}

	#endregion

	#region Handle id attribute (ListsEntityID)


	public Types.IdValue
	ListsEntityId {
		get {
			// The cast through object always compiles; a stored value that is not an IdValue
			// throws InvalidCastException when read.
			return (Types.IdValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "ListsEntityID");
		}
	}


	#endregion

	#region Handle attribute (ListName)

	public TextTypes.TextValue
	ListName {
		get {
			return (TextTypes.TextValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "ListName");
		}
	}

	#endregion

	#region Handle attribute (PreferedFilter)

	public TextTypes.TextValue
	PreferredFilter {
		get {
			// The property is PreferredFilter, but the stored attribute is PreferedFilter, spelled
			// as PreferredFilterKey also holds it; lookups use the stored spelling, so changing it
			// here alone would read a different attribute.
			return (TextTypes.TextValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "PreferedFilter");
		}
	}

	#endregion

	#region Handle attribute (HiddenFilter)

	public TextTypes.TextValue
	HiddenFilter {
		get {
			// In this class the hidden filter is a plain text attribute and is read-only.
			return (TextTypes.TextValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "HiddenFilter");
		}
	}

	#endregion

	#region Handle attribute (Context)

	public TextTypes.TextValue
	Context {
		get {
			return (TextTypes.TextValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "Context");
		}
	}

	#endregion

	#region Handle attribute (MultiSelect)

	public FlagTypes.FlagValue
	MultiSelect {
		get {
			// Read as a FlagValue wrapper, with no setter in this class.
			return (FlagTypes.FlagValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "MultiSelect");
		}
	}

	#endregion

	#region Handle attribute (ColorStyle)

	public CodeTypes.CodeValue
	ColorStyle {
		get {
			return (CodeTypes.CodeValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "ColorStyle");
		}
	}

	#endregion

	#region Handle collection (Entities)

	public EntityLists.EntityCollection
	Entities {
		get {
			// Unlike the scalar attributes, the raw attribute is converted by
			// ValueConverter.ToEntity before being cast to EntityCollection.
			return (EntityLists.EntityCollection)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "Entities"));
		}
		set {
			// Writes to the same Entities attribute that the getter reads, passing the value to
			// ValueWriter.Write unchanged.
			Runtime2.ValueWriter.Write(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "Entities"), value);
		}
	}

	#endregion

	#region Handle collection (ListsEntityUsersGroups)

	public UserGroupLists.EntityCollection
	UsersGroups {
		get {
			// Reads the stored attribute ListsEntityUsersGroups and casts it directly without
			// ToEntity, so the attribute object itself must be a UserGroupLists.EntityCollection
			// or the cast throws.
			return (UserGroupLists.EntityCollection)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "ListsEntityUsersGroups");
		}
	}

	#endregion


	public static ListsEntity
	Load(bool f = true, 
				Domain.Session s = null) {
																
		// A null session, the default, creates through EntityFactory; a non-null one loads through
		// EntityLoader within that session, and the flag f is forwarded unchanged either way.
		if (s == null) {
			return (ListsEntity)Runtime2.EntityFactory.Create("IXRARIX.LISTS_ENTITY", f);
		}
		else {
			return (ListsEntity)Runtime2.EntityLoader.Load(s, "IXRARIX.LISTS_ENTITY", f);
		}
	}


	public static ListsEntity
	LoadByPk(object f, 
								Domain.Session s = null) {
		if (s == null) {
			// With no session the key goes to EntityCreator.FromPk, otherwise EntityFinder.Find
			// looks it up in the given session. A null result passes the cast as null.
			return (ListsEntity)Runtime2.EntityCreator.FromPk("IXRARIX.LISTS_ENTITY", f);
		}
		else {
			return (ListsEntity)Runtime2.EntityFinder.Find(s, "IXRARIX.LISTS_ENTITY", f);
		}
	}


	// --------------------- SENSORS AND FIELDS (STATIC) -------------------

	[NonSerialized]
	static FieldNames.FieldName ListsEntityIdKey =
						new FieldNames.FieldName("ListsEntityID");

	[NonSerialized]
	static FieldNames.FieldName ListNameKey =
						new FieldNames.FieldName("ListName");

	/// <summary>
	/// Holds the stored spelling PreferedFilter to match the PreferredFilter accessor's literal;
	/// keep both equal when either changes.
	/// </summary>
	[NonSerialized]
	static FieldNames.FieldName PreferredFilterKey =
						new FieldNames.FieldName("PreferedFilter");

	[NonSerialized]
	static FieldNames.FieldName HiddenFilterKey =
						new FieldNames.FieldName("HiddenFilter");

	[NonSerialized]
	static FieldNames.FieldName ContextKey =
						new FieldNames.FieldName("Context");

	[NonSerialized]
	static FieldNames.FieldName MultiSelectKey =
						new FieldNames.FieldName("MultiSelect");

	[NonSerialized]
	static FieldNames.FieldName ColorStyleKey =
						new FieldNames.FieldName("ColorStyle");

	[NonSerialized]
	static FieldNames.FieldName EntitiesKey =
						new FieldNames.FieldName("Entities");

	/// <summary>
	/// Holds ListsEntityUsersGroups, the stored name behind the UsersGroups property, not the
	/// property name.
	/// </summary>
	[NonSerialized]
	static FieldNames.FieldName UsersGroupsKey =
						new FieldNames.FieldName("ListsEntityUsersGroups");
}

}
