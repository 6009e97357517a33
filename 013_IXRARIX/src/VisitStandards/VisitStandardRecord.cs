/*
 * Wraps one row of the IXRARIX.VISIT_STANDARTS entity with typed members. Static FieldName
 * constants list its columns: an identifier, a Planed and a Fact money amount for each of the
 * twelve months plus a year pair, a category code, the Mo column and a standard type. Every getter
 * fetches its column through Runtime2.FieldAccessor by a literal equal to the constant's text and
 * casts the result. Mo and StandartType also pass through ValueConverter.ovy, and they are the
 * only columns with setters. Open and Resolve take one path when no session is given and another
 * when one is.
 */
using System;
namespace VisitStandards {
[System.Serializable]
public class VisitStandardRecord : Common.Data.PersistentObjectBase {
/// <summary>
/// The identifier keeps the spelling VisitStandartsID. The getter below uses the identical literal,
/// so both must change together.
/// </summary>
public static readonly FieldNames.FieldName VisitStandartsIdField = new FieldNames.FieldName ("VisitStandartsID");
/// <summary>
/// Months come in Planed/Fact pairs in calendar order from Jan to Dec. Each pair has a matching
/// getter pair returning MoneyValue.
/// </summary>
public static readonly FieldNames.FieldName JanAmountPlanedField = new FieldNames.FieldName ("JanAmountPlaned");
public static readonly FieldNames.FieldName JanAmountFactField = new FieldNames.FieldName ("JanAmountFact");
public static readonly FieldNames.FieldName FebAmountPlanedField = new FieldNames.FieldName ("FebAmountPlaned");
public static readonly FieldNames.FieldName FebAmountFactField = new FieldNames.FieldName ("FebAmountFact");
public static readonly FieldNames.FieldName MarAmountPlanedField = new FieldNames.FieldName ("MarAmountPlaned");
public static readonly FieldNames.FieldName MarAmountFactField = new FieldNames.FieldName ("MarAmountFact");
public static readonly FieldNames.FieldName AprAmountPlanedField = new FieldNames.FieldName ("AprAmountPlaned");
public static readonly FieldNames.FieldName AprAmountFactField = new FieldNames.FieldName ("AprAmountFact");
public static readonly FieldNames.FieldName MayAmountPlanedField = new FieldNames.FieldName ("MayAmountPlaned");
public static readonly FieldNames.FieldName MayAmountFactField = new FieldNames.FieldName ("MayAmountFact");
public static readonly FieldNames.FieldName JunAmountPlanedField = new FieldNames.FieldName ("JunAmountPlaned");
public static readonly FieldNames.FieldName JunAmountFactField = new FieldNames.FieldName ("JunAmountFact");
public static readonly FieldNames.FieldName JulAmountPlanedField = new FieldNames.FieldName ("JulAmountPlaned");
public static readonly FieldNames.FieldName JulAmountFactField = new FieldNames.FieldName ("JulAmountFact");
public static readonly FieldNames.FieldName AugAmountPlanedField = new FieldNames.FieldName ("AugAmountPlaned");
public static readonly FieldNames.FieldName AugAmountFactField = new FieldNames.FieldName ("AugAmountFact");
public static readonly FieldNames.FieldName SepAmountPlanedField = new FieldNames.FieldName ("SepAmountPlaned");
public static readonly FieldNames.FieldName SepAmountFactField = new FieldNames.FieldName ("SepAmountFact");
public static readonly FieldNames.FieldName OctAmountPlanedField = new FieldNames.FieldName ("OctAmountPlaned");
public static readonly FieldNames.FieldName OctAmountFactField = new FieldNames.FieldName ("OctAmountFact");
public static readonly FieldNames.FieldName NovAmountPlanedField = new FieldNames.FieldName ("NovAmountPlaned");
public static readonly FieldNames.FieldName NovAmountFactField = new FieldNames.FieldName ("NovAmountFact");
public static readonly FieldNames.FieldName DecAmountPlanedField = new FieldNames.FieldName ("DecAmountPlaned");
public static readonly FieldNames.FieldName DecAmountFactField = new FieldNames.FieldName ("DecAmountFact");
/// <summary>
/// The year pair is stored as two columns of its own. Nothing in this class computes them from the
/// monthly columns, so month and year values are read independently.
/// </summary>
public static readonly FieldNames.FieldName YearAmountPlanedField = new FieldNames.FieldName ("YearAmountPlaned");
public static readonly FieldNames.FieldName YearAmountFactField = new FieldNames.FieldName ("YearAmountFact");
/// <summary>
/// Category is read as a CodeValue, while the two columns after it are read as entity-typed values
/// through the converter.
/// </summary>
public static readonly FieldNames.FieldName CategoryField = new FieldNames.FieldName ("Category");
/// <summary>
/// The constant is named Month, but its column text is Mo. The Month and SetMonth members also use
/// the literal Mo, so a rename touches all three.
/// </summary>
public static readonly FieldNames.FieldName MonthField = new FieldNames.FieldName ("Mo");
public static readonly FieldNames.FieldName StandartTypeField = new FieldNames.FieldName ("StandartType");
/// <summary>
/// The public constructor binds the instance to the IXRARIX.VISIT_STANDARTS table; Open and Resolve
/// use the same name, so all of them must be renamed together.
/// </summary>
public VisitStandardRecord () : base ("IXRARIX.VISIT_STANDARTS") {}
/// <summary>
/// Also reached from the parameterless override below, which supplies the data name computed for
/// the current instance.
/// </summary>
protected VisitStandardRecord (string DataName) : base (DataName) {}
	/// <summary>
	/// Called by the three-argument override so the base type can get a VisitStandardRecord for a
	/// given definition, session and value.
	/// </summary>
	protected VisitStandardRecord (Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
{}

/// <summary>
/// Hands SerializationInfo and StreamingContext to the base constructor so a [Serializable]
/// instance can be rebuilt.
/// </summary>
protected VisitStandardRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
{}
protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(
	Data2.ObjectDefinition f,
	Domain.Session s,
	object ap) {
 // Returns the derived type rather than the base, so callers can cast the created instance back to
 // VisitStandardRecord.
 return new VisitStandardRecord(f, s, ap);
}
protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92() {
	// The only one-argument constructor takes a string, so whatever EntityHelper.osj returns for
	// this instance is used as the new record's data name.
	return new VisitStandardRecord(Runtime2.EntityHelper.osj(this));
}
/// <summary>
/// A null stored value passes through the cast, while a value of another type throws
/// InvalidCastException.
/// </summary>
public Types.IdValue VisitStandartsId () { return (Types.IdValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "VisitStandartsID"); }
/// <summary>
/// Every monthly getter follows the same shape: look up the field object for this instance, read
/// the named column and cast to MoneyValue. A wrong literal shows up only at run time.
/// </summary>
public __nc5b769568b2452f55dc268ed.MoneyValue JanAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "JanAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue JanAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "JanAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue FebAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "FebAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue FebAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "FebAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue MarAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "MarAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue MarAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "MarAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue AprAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "AprAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue AprAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "AprAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue MayAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "MayAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue MayAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "MayAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue JunAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "JunAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue JunAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "JunAmountFact"); }
/// <summary>
/// July onward repeat the January pattern. Keep each literal identical to its constant above,
/// including the Planed spelling.
/// </summary>
public __nc5b769568b2452f55dc268ed.MoneyValue JulAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "JulAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue JulAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "JulAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue AugAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "AugAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue AugAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "AugAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue SepAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "SepAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue SepAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "SepAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue OctAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "OctAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue OctAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "OctAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue NovAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "NovAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue NovAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "NovAmountFact"); }
public __nc5b769568b2452f55dc268ed.MoneyValue DecAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "DecAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue DecAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "DecAmountFact"); }
/// <summary>
/// The year getters read stored columns just like the monthly ones and do no summing of their own.
/// </summary>
public __nc5b769568b2452f55dc268ed.MoneyValue YearAmountPlaned () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "YearAmountPlaned"); }
public __nc5b769568b2452f55dc268ed.MoneyValue YearAmountFact () { return (__nc5b769568b2452f55dc268ed.MoneyValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "YearAmountFact"); }
/// <summary>
/// Category comes back as a CodeValue, with no conversion step, unlike Mo and StandartType.
/// </summary>
public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Category () { return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue) Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "Category"); }
public Medical.OrgRegistry.MedicalOrgForm Month () {
  // The raw Mo value goes through ValueConverter.ovy before the cast to MedicalOrgForm, the same
  // type SetMonth accepts.
  return (Medical.OrgRegistry.MedicalOrgForm) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "Mo"));
}
public void SetMonth (Medical.OrgRegistry.MedicalOrgForm value) {
  // Writes through the same field object the getter reads, so the literal Mo must match in both
  // members.
  Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "Mo"), value);
}
		public StandardTypes.StandardType StandartType () {
  // Same converter-then-cast pattern as Month, here targeting StandardType.
  return (StandardTypes.StandardType) Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "StandartType"));
}
		public void SetStandartType (StandardTypes.StandardType value) {
  // The setter takes the same StandardType that the getter returns, so a value read can be written
  // back unchanged.
  Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 (Runtime2.EntityAccess.phc (this), "StandartType"), value);
}
public static VisitStandardRecord Open (bool f = true, Domain.Session s = null) {
  // Casting to object forces a reference comparison and bypasses any == operator defined on
  // Session.
  if ((object) s == null)
    return (VisitStandardRecord) Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.VISIT_STANDARTS", f);
  return (VisitStandardRecord) Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009 (s, "IXRARIX.VISIT_STANDARTS", f);
}
public static VisitStandardRecord Resolve (object f, Domain.Session s = null) {
  if ((object) s == null)
    return (VisitStandardRecord) Runtime2.EntityCreator.osz( "IXRARIX.VISIT_STANDARTS", f);
  return (VisitStandardRecord) Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60 (s, "IXRARIX.VISIT_STANDARTS", f);
}
}
}
