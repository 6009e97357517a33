/*
 * Gives typed access to one persistent entity stored under the data name IXRARIX.DISSECT. Static
 * FieldName constants name its columns, and each accessor reads the column with the same literal
 * name through Runtime2.FieldAccessor and casts the result to its value type. SmoActItem is the
 * only column with a setter. The two overrides let the base type obtain new DissectRecord
 * instances. The static Open and Resolve methods take one path when no session is given and
 * another when one is.
 */
using System;
namespace Dissection {
[System.Serializable]
public class DissectRecord : Common.Data.PersistentObjectBase {
/// <summary>
/// Each constant's text matches the literal used by the accessor below, so renaming a column means
/// changing both places.
/// </summary>
public static readonly FieldNames.FieldName DissectIdField = new FieldNames.FieldName ("DissectID");
public static readonly FieldNames.FieldName DeathDs1Field = new FieldNames.FieldName ("DEATH_DS1");
public static readonly FieldNames.FieldName DeathDs2Field = new FieldNames.FieldName ("DEATH_DS2");
public static readonly FieldNames.FieldName DeathDs3Field = new FieldNames.FieldName ("DEATH_DS3");
public static readonly FieldNames.FieldName VarianceCatField = new FieldNames.FieldName ("VARIANCE_CAT");
public static readonly FieldNames.FieldName SmoActItemField = new FieldNames.FieldName ("SmoActItem");
public static readonly FieldNames.FieldName VarianceReasonsField = new FieldNames.FieldName ("VarianceReasons");
public DissectRecord () : base ("IXRARIX.DISSECT") {}
protected DissectRecord (string DataName) : base (DataName) {}
	/// <summary>
	/// Called by the three-argument override further down, which passes its definition, session and
	/// third argument straight through.
	/// </summary>
	protected DissectRecord (Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
{}

/// <summary>
/// Passes serialization data to the matching base constructor so a [Serializable] instance can be
/// restored from SerializationInfo.
/// </summary>
protected DissectRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
{}
protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(
	Data2.ObjectDefinition f,
	Domain.Session s,
	object ap) {
 return new DissectRecord(f, s, ap);
}
protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92() {
	// The only one-argument constructor takes a string, so the value computed for this instance
	// becomes the data name of the new record.
	return new DissectRecord(Runtime2.EntityHelper.osj(this));
}
/// <summary>
/// An explicit cast lets a null result through but throws InvalidCastException if the runtime holds
/// another type under this name.
/// </summary>
public Types.IdValue DissectId () { return (Types.IdValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "DissectID"); }
public __ne48c0643124cfecc19c98cff.TextValue DeathDs1 () { return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "DEATH_DS1"); }
public __ne48c0643124cfecc19c98cff.TextValue DeathDs2 () { return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "DEATH_DS2"); }
public __ne48c0643124cfecc19c98cff.TextValue DeathDs3 () { return (__ne48c0643124cfecc19c98cff.TextValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "DEATH_DS3"); }
public b1c603af8c644ee58514013cfeecb0ef.CodeValue VarianceCat () { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "VARIANCE_CAT"); }
public SmoActItems.SmoActItem SmoActItem () {
  // Unlike the plain accessors, the raw field value goes through ValueConverter.ovy before the
  // cast to SmoActItem.
  return (SmoActItems.SmoActItem) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "SmoActItem"));
}
public void SetSmoActItem (SmoActItems.SmoActItem value) {
  // Writes through the same field object the getter reads, so getter and setter must keep the
  // identical literal.
  Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "SmoActItem"), value);
}
public __nef40760483bc017dbaefce9e.EntityCollection VarianceReasons () { return (__nef40760483bc017dbaefce9e.EntityCollection) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "VarianceReasons"); }
/// <summary>
/// Same pattern as the other entity: with no session, the record is created through the global
/// factory on IXRARIX.DISSECT, otherwise within the given session.
/// </summary>
public static DissectRecord Open (bool f = true, Domain.Session s = null) {
  // Casting to object forces a reference comparison, so any == operator defined on Session is not
  // used.
  if ((object) s == null)
    return (DissectRecord) Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.DISSECT", f);
  return (DissectRecord) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009 (s, "IXRARIX.DISSECT", f);
}
public static DissectRecord Resolve (object f, Domain.Session s = null) {
  if ((object) s == null)
    return (DissectRecord) Runtime2.EntityCreator.osz( "IXRARIX.DISSECT", f);
  return (DissectRecord) Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60 (s, "IXRARIX.DISSECT", f);
}
}
}
