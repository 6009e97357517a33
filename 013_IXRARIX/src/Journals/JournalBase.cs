using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Journals
{

/// <summary>
/// Base journal record with only its key; stored under the data name IXRARIX.JOURNAL_BASE.
/// </summary>
[Serializable]
public class JournalBase : Common.Data.PersistentObjectBase

{

	#region Constructors

	/// <summary>
	/// Required for permanent objects.
	/// </summary>
	public
	JournalBase()
	:
	base("IXRARIX.JOURNAL_BASE")
	{
	}

	/// <summary>
	///  Required for permanent objects, but not serializable.
	/// </summary>
	protected
	JournalBase(string DataName)
	:
	base(DataName)
	{
	}

	/// <summary>
	/// For temporary objects.
	/// </summary>
	protected
	JournalBase(Data2.ObjectDefinition od,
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
	JournalBase(SerializationInfo info, StreamingContext context)
	:
	base(info, context)
	{ }

	#endregion

	// ------------------------ METHODS ------------------------

	#region RaldaVia Methods

	/// <summary>
	/// Constructs another <c>IXRARIX.JOURNAL_BASE</c> object. Required method.
	/// </summary>
	
	protected override EntityModels.EntityInstance
	
	CreateInstance(Data2.ObjectDefinition f,
					Domain.Session s,
					object ap)
	
	{

		// Must return a JournalBase so the casts in Load and LoadByPk hold.
		return new JournalBase (f, s, ap);
	}

	/// <summary>
	/// Returns an empty version of this entity.
	/// </summary>

	protected override EntityModels.EntityInstance
	CreateCopy() {
		// The copy keeps this instance's data name rather than the literal one.
		return new JournalBase (Runtime2.EntityHelper.GetDataName(this));
	}

	#endregion

	#region Handle id attribute (JournalBaseID)


	/// <summary>
	/// Read-only key assigned by the persistence layer.
	/// </summary>
	public Types.IdValue
	JournalBaseId {
		get {
			return (Types.IdValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "JournalBaseID");
		}
	}


	#endregion


	/// <summary>
	/// No session uses the factory; a given session loads within it.
	/// </summary>
	public static JournalBase
	Load(bool f = true, 
				Domain.Session s = null) {
																
		if (s == null) {
			return (JournalBase)Runtime2.EntityFactory.Create("IXRARIX.JOURNAL_BASE", f);
		}
		else {
			return (JournalBase)Runtime2.EntityLoader.Load(s, "IXRARIX.JOURNAL_BASE", f);
		}
	}


	/// <summary>
	/// A key lookup without a session builds the object from the key; with a session it searches
	/// there.
	/// </summary>
	public static JournalBase
	LoadByPk(object f, 
								Domain.Session s = null) {
		if (s == null) {
			return (JournalBase)Runtime2.EntityCreator.FromPk("IXRARIX.JOURNAL_BASE", f);
		}
		else {
			return (JournalBase)Runtime2.EntityFinder.Find(s, "IXRARIX.JOURNAL_BASE", f);
		}
	}


	// --------------------- SENSORS AND FIELDS (STATIC) -------------------

	[NonSerialized]
	static FieldNames.FieldName JournalBaseIdKey =
						new FieldNames.FieldName("JournalBaseID");
}

}
