/*
 * Wraps a stored record of "IXRARIX.OMS_SCHET", a BillingStatement subtype. It adds text, money
 * and code values read by field name, plus read-write links to an organisation form, an insurer
 * record, a disposition type, a medical request and an expertise act. Create and CreateFrom choose
 * a session-free or a session-bound path based on whether a Session is given. Validate first runs
 * the shared EntityValidator. Only for an ArchiveRule context does it then add four column sets,
 * covering the PLAT link, a registry-close key from the base class and two columns of
 * IXRARIX.MTR_SCHET_LPU.
 */
using System;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using MedicalBilling;
using Billing.SchetLpu;
using __n1e16b0b1f461f5f1fadf38be;
using __n7c9ba0e871db8260ce2b9758;
using __n80f474ed0ca38e45698de3c5;
using __nbe0d2b6b39e01693149caa5a;
using d6d118a0234a4d72ba085a2eb52bc70c;
using f66a78535f394dee8f973086ff9aeca8;
using f7862eadbcc14a7e8b132812492a1e92;

namespace OmsInvoices{

/// <summary>
/// Serializable works with the protected SerializationInfo constructor, which defers to
/// BillingStatement.
/// </summary>
[Serializable()]
public class OmsSchet : BillingStatement
{
/// <summary>
/// CreateRecord is the override through which the base builds instances bound to a definition,
/// session and key. CreateCopy passes only the data name, not this record's session or key.
/// </summary>
public OmsSchet() : base("IXRARIX.OMS_SCHET"){}protected OmsSchet(string DataName) : base (DataName){}protected OmsSchet(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue){}protected OmsSchet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}protected override EntityInstance CreateRecord(ObjectDefinition f,Session s,object ap){return new OmsSchet(f, s, ap); } protected override EntityInstance CreateCopy() { return new OmsSchet(EntityHelper.GetDataName(this)); }
/// <summary>
/// Value fields such as this one have only a getter. The value is fetched from
/// EntityAccess.GetValues(this) by its literal name and cast through object to its value type.
/// </summary>
public global::__ne48c0643124cfecc19c98cff.TextValue FILENAME{get{return (global::__ne48c0643124cfecc19c98cff.TextValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "FILENAME");} }
/// <summary>
/// The money fields that follow use the same read-only pattern, and each literal must match a name
/// in the entity definition for the lookup to find it.
/// </summary>
public global::__nc5b769568b2452f55dc268ed.MoneyValue SANK_MEK_REC{get{return (global::__nc5b769568b2452f55dc268ed.MoneyValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "SANK_MEK_REC");} }
public global::__nc5b769568b2452f55dc268ed.MoneyValue SANK_MEE_REC{get{return (global::__nc5b769568b2452f55dc268ed.MoneyValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "SANK_MEE_REC");} }
public global::__nc5b769568b2452f55dc268ed.MoneyValue SANK_EKMP_REC{get{return (global::__nc5b769568b2452f55dc268ed.MoneyValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "SANK_EKMP_REC");} }
public global::__nc5b769568b2452f55dc268ed.MoneyValue SUMP_REC{get{return (global::__nc5b769568b2452f55dc268ed.MoneyValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "SUMP_REC");} }
public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue SD_Z{get{return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "SD_Z");} }
public global::__ne48c0643124cfecc19c98cff.TextValue FILENAME_1{get{return (global::__ne48c0643124cfecc19c98cff.TextValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "FILENAME_1");} }
public global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue ALRITOCheckStatusOMS{get{return (global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "ALRITOCheckStatusOMS");} }
/// <summary>
/// Link properties convert the stored field with ValueConverter.ToEntity on read. On write they
/// hand the new entity to ValueWriter.SetEntity, targeting the same field object.
/// </summary>
public global::Medical.OrgRegistry.MedicalOrgForm CODE_MO{get{return (global::Medical.OrgRegistry.MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "CODE_MO"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "CODE_MO"), value);} }
public global::HealthInsurer.Registry.SmoRecord PLAT{get{return (global::HealthInsurer.Registry.SmoRecord)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "PLAT"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "PLAT"), value);} }
public global::App.Dispositions.DispositionType DISP{get{return (global::App.Dispositions.DispositionType)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "DISP"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "DISP"), value);} }
public global::MedicalRequests.MedicalRequest MedicalRequestRemek{get{return (global::MedicalRequests.MedicalRequest)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "MedicalRequestRemek"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "MedicalRequestRemek"), value);} }
public global::SmoExpertiseActs.SmoExpertiseAct SmoExpertiseAct{get{return (global::SmoExpertiseActs.SmoExpertiseAct)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "SmoExpertiseAct"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "SmoExpertiseAct"), value);} }

 /// <summary>
 /// A null s sends creation to EntityFactory, and any other session goes to EntityLoader with the
 /// same entity name and flag f.
 /// </summary>
 public static OmsSchet Create(bool f = true, Session s = null){ if ((object)s == null) return (OmsSchet) EntityFactory.Create("IXRARIX.OMS_SCHET", f); else return (OmsSchet) EntityLoader.Create ( s ,"IXRARIX.OMS_SCHET", f); }
 /// <summary>
 /// EntityCreator handles the no-session case and EntityFinder the session case, and both receive
 /// the source object f unchanged.
 /// </summary>
 public static OmsSchet CreateFrom(object f, Session s = null){ if ((object)s == null) return (OmsSchet) EntityCreator.CreateFrom ( "IXRARIX.OMS_SCHET", f); else return (OmsSchet) EntityFinder.CreateFrom (s, "IXRARIX.OMS_SCHET", f); }
// Entity fields names
 protected static readonly FieldName FilenameField = new FieldName("FILENAME");
 /// <summary>
 /// These names mirror the accessor strings and are how Validate refers to columns, as PlatField
 /// does below.
 /// </summary>
 protected static readonly FieldName SankMekRecField = new FieldName("SANK_MEK_REC");
 protected static readonly FieldName SankMeeRecField = new FieldName("SANK_MEE_REC");
 protected static readonly FieldName SankEkmpRecField = new FieldName("SANK_EKMP_REC");
 protected static readonly FieldName SumpRecField = new FieldName("SUMP_REC");
 protected static readonly FieldName SdZField = new FieldName("SD_Z");
 protected static readonly FieldName Filename1Field = new FieldName("FILENAME_1");
 protected static readonly FieldName ALRITOCheckStatusOMSField = new FieldName("ALRITOCheckStatusOMS");
 protected static readonly FieldName CodeMoField = new FieldName("CODE_MO");
 protected static readonly FieldName PlatField = new FieldName("PLAT");
 protected static readonly FieldName DispField = new FieldName("DISP");
 protected static readonly FieldName SoulTariffField = new FieldName("SoulTariff");
 protected static readonly FieldName MedicalRequestRemekField = new FieldName("MedicalRequestRemek");
 protected static readonly FieldName SmoExpertiseActField = new FieldName("SmoExpertiseAct");
 /// <summary>
 /// Returns the base validation result, widened only when the context is an ArchiveRule.
 /// </summary>
 public override ValidationResult Validate(ValidationContext context)
 {
   ValidationResult result = EntityValidator.Validate (this, context);
   // The is test is false for a null context, so a null or non-archive context returns the result
   // from EntityValidator as it is.
   if (context is ArchiveRule)
   {
    // Each ColumnSet here pairs an entity name with a field name; this one names the PLAT column
    // of this entity.
    PropertyAdder.Add (result, new ColumnSet(new ParameterValue[]{new EntityNameRef ("IXRARIX.OMS_SCHET"), PlatField}));
    // This entry is built from a key defined on BillingStatement rather than from an entity and
    // field pair.
    PropertyAdder.Add (result, new ColumnSet((KeyAttributeInfo)BillingStatement.reestrCloseInfoKey));
    // The next two entries name columns of IXRARIX.MTR_SCHET_LPU, taking their field names from
    // MtrSchetLpu so they stay in step with that class.
    PropertyAdder.Add (result, new ColumnSet(new ParameterValue[]{new EntityNameRef ("IXRARIX.MTR_SCHET_LPU"), MtrSchetLpu.OmsSchetField}));
    PropertyAdder.Add (result, new ColumnSet(new ParameterValue[]{new EntityNameRef ("IXRARIX.MTR_SCHET_LPU"), MtrSchetLpu.OmsSchetSourceField}));
   }
   return result;
 }
}
}
