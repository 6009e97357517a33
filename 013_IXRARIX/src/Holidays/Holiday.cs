/*
 * Defines the persistent holiday record stored under the data name IXRARIX.HOLIDAY, built on
 * Common.Data.PersistentObjectBase. Each property fetches this object's attribute list and looks
 * up one attribute by its stored name string, so that string and the matching static key must stay
 * equal. Scalar attributes are read-only and cast directly, while the two reference attributes go
 * through ValueConverter.ToEntity and also have setters. Load and LoadByPk take a session-bound
 * path when a session is given and a session-free path otherwise.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Holidays
{
/// <summary>
/// Дні релаксу
/// </summary>
[Serializable]
public class Holiday : Common.Data.PersistentObjectBase

{

	#region Constructors

	/// <summary>
	/// Required for permanent objects.
	/// </summary>
	public
	Holiday()
	:
	base("IXRARIX.HOLIDAY")
	{
	}

	/// <summary>
	///  Required for permanent objects, but not serializable.
	/// </summary>
	protected
	Holiday(string DataName)
	:
	base(DataName)
	{
	}

	/// <summary>
	/// For temporary objects.
	/// </summary>
	protected
	Holiday(Data2.ObjectDefinition od,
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
	Holiday(SerializationInfo info, StreamingContext context)
	:
	base(info, context)
	{ }

	#endregion

	// ------------------------ METHODS ------------------------

	#region RaldaVia Methods

	/// <summary>
	/// Constructs another <c>IXRARIX.HOLIDAY</c> object. Required method.
	/// </summary>
	
	protected override EntityModels.EntityInstance
	
	CreateInstance(Data2.ObjectDefinition f,
					Domain.Session s,
					object ap)
	
	{
	
		// Returns a Holiday built from the definition, session and key passed in, so objects
		// created through this override are of this type, which the casts in Load and LoadByPk
		// need.
		return new Holiday (f, s, ap);
	}

	/// <summary>
	/// Returns an empty version of this entity.
	/// </summary>

	protected override EntityModels.EntityInstance
	CreateCopy() {
		// Uses this instance's data name, not the IXRARIX.HOLIDAY literal, so a copy of an object
		// built with another data name keeps that name.
		return new Holiday (Runtime2.EntityHelper.GetDataName(this));
	}

	#endregion

	#region Handle id attribute (HolidayID)


	public Types.IdValue
	HolidayId {
		get {
			// The cast goes through object, so it compiles whatever GetAttribute declares; if the
			// stored attribute is not an IdValue, the cast throws InvalidCastException at run
			// time.
			return (Types.IdValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "HolidayID");
		}
	}


	#endregion

	#region Handle attribute (HolidayDate)

	public DateTypes.DateValue
	HolidayDate {
		get {
			// No setter is defined, so this class offers no way to assign the date through the
			// property.
			return (DateTypes.DateValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "HolidayDate");
		}
	}

	#endregion

	#region Handle attribute (TransferDate)

	public DateTypes.DateValue
	TransferDate {
		get {
			return (DateTypes.DateValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "TransferDate");
		}
	}

	#endregion

	#region Handle attribute (Name)

	public TextTypes.TextValue
	Name {
		get {
			return (TextTypes.TextValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "Name");
		}
	}

	#endregion

	#region Handle attribute (Type)

	public CodeTypes.CodeValue
	Kind {
		get {
			// The property is called Kind but reads the stored attribute Type, the same string
			// TypeKey holds; renaming the property leaves storage alone, while changing the string
			// changes which attribute is read.
			return (CodeTypes.CodeValue)(object)Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "Type");
		}
	}

	#endregion

	#region Handle collection (Mo)

	public Medical.OrgRegistry.MedicalOrgForm
	Month {
		get {
			// Reads the stored attribute Mo and passes it through ValueConverter.ToEntity before
			// the cast; if the result is not a MedicalOrgForm, the cast throws.
			return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "Mo"));
		}
		set {
			// Writes to the same Mo attribute that the getter reads, handing the value to
			// ValueWriter.Write unchanged.
			Runtime2.ValueWriter.Write(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "Mo"), value);
		}
	}

	#endregion

	#region Handle collection (MoDepartment)

	public Ixrarix.Departments2.Department
	Department {
		get {
			// Maps to the stored attribute MoDepartment and is converted to an entity the same way
			// as Month.
			return (Ixrarix.Departments2.Department)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "MoDepartment"));
		}
		set {
			Runtime2.ValueWriter.Write(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributes(this), "MoDepartment"), value);
		}
	}

	#endregion


	public static Holiday
	Load(bool f = true, 
				Domain.Session s = null) {
																
		// A null session, the default, takes the session-free factory path; any other session
		// loads through that session. The flag f is passed on unchanged on both paths.
		if (s == null) {
			return (Holiday)Runtime2.EntityFactory.Create("IXRARIX.HOLIDAY", f);
		}
		else {
			return (Holiday)Runtime2.EntityLoader.Load(s, "IXRARIX.HOLIDAY", f);
		}
	}


	public static Holiday
	LoadByPk(object f, 
								Domain.Session s = null) {
		if (s == null) {
			// Without a session, EntityCreator.FromPk handles the key; with one, EntityFinder.Find
			// searches within that session. A null result stays null through the cast, and a
			// result of another type throws.
			return (Holiday)Runtime2.EntityCreator.FromPk("IXRARIX.HOLIDAY", f);
		}
		else {
			return (Holiday)Runtime2.EntityFinder.Find(s, "IXRARIX.HOLIDAY", f);
		}
	}


	/// <summary>
	/// Executes any custom initialization required for new objects.
	/// </summary>

	protected override void
	InitializeDefaults() {
		// Defaults are applied first, and the state read from this object is written as 0
		// afterwards, so the 0 is written last whatever the defaults did.
		Runtime2.DefaultValues.Apply(this);
		Runtime2.StateWriter.Write(Runtime2.StateReader.Read(this), 0);
	}

	// --------------------- SENSORS AND FIELDS (STATIC) -------------------

	[NonSerialized]
	static FieldNames.FieldName HolidayIdKey =
						new FieldNames.FieldName("HolidayID");

	[NonSerialized]
	static FieldNames.FieldName HolidayDateKey =
						new FieldNames.FieldName("HolidayDate");

	[NonSerialized]
	static FieldNames.FieldName TransferDateKey =
						new FieldNames.FieldName("TransferDate");

	[NonSerialized]
	static FieldNames.FieldName NameKey =
						new FieldNames.FieldName("Name");

	[NonSerialized]
	static FieldNames.FieldName TypeKey =
						new FieldNames.FieldName("Type");

	/// <summary>
	/// MonthKey holds Mo and DepartmentKey holds MoDepartment, which are the stored names, not the
	/// property names.
	/// </summary>
	[NonSerialized]
	static FieldNames.FieldName MonthKey =
						new FieldNames.FieldName("Mo");

	[NonSerialized]
	static FieldNames.FieldName DepartmentKey =
						new FieldNames.FieldName("MoDepartment");
}

}
