using System;
namespace AttachmentHistoryModels
{
/// <summary>
/// Entity class over the data object "IXRARIX.ATTACHMENT_INFO_HISTORY", one row per attachment
/// change; every accessor reads its field from the source table by name, so renaming a field in the
/// data definition breaks the matching string here and in the descriptor below.
/// </summary>
[Serializable]
public class AttachmentInfoHistory : Common.Data.PersistentObjectBase
{
/// <summary>
/// The parameterless constructor binds to the fixed data name; the same string is repeated in
/// Create and CreateByKey, and all three must stay equal or instances and lookups would target
/// different objects.
/// </summary>
public AttachmentInfoHistory() : base("IXRARIX.ATTACHMENT_INFO_HISTORY") { }
/// <summary>
/// Lets a derived class bind to another data name while reusing these accessors.
/// </summary>
protected AttachmentInfoHistory(string DataName) : base(DataName) { }
/// <summary>
/// Used by CreateInstance when the runtime materialises a row for a session and primary key.
/// </summary>
protected AttachmentInfoHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
/// <summary>
/// Serialization constructor required by the Serializable attribute; without it deserialising an
/// instance fails.
/// </summary>
protected AttachmentInfoHistory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
/// <summary>
/// Factory hook so rows loaded by the runtime come back as AttachmentInfoHistory rather than the
/// base type.
/// </summary>
protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) { return new AttachmentInfoHistory(definition, session, primaryKey); }
/// <summary>
/// The copy is built with the same data name, so it has the same data type as this instance.
/// </summary>
protected override EntityModels.EntityInstance CreateCopy() { return new AttachmentInfoHistory("IXRARIX.ATTACHMENT_INFO_HISTORY"); }
/// <summary>
/// Getter-only fields such as this identifier have no setter here, so callers cannot reassign them
/// through this class.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public Types.IdValue GetAttachmentInfoID()
{ return (Types.IdValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "AttachmentInfoID"); }
[System.Runtime.CompilerServices.SpecialName]
public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetArea()
{ return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "Area"); }
[System.Runtime.CompilerServices.SpecialName]
public __ne48c0643124cfecc19c98cff.TextValue GetCode()
{ return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "Code"); }
[System.Runtime.CompilerServices.SpecialName]
public b48ed280d5714673a5a2285833469aac.DateValue GetAttachDate()
{ return (b48ed280d5714673a5a2285833469aac.DateValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "AttachDate"); }
[System.Runtime.CompilerServices.SpecialName]
public b48ed280d5714673a5a2285833469aac.DateValue GetRequestDate()
{ return (b48ed280d5714673a5a2285833469aac.DateValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "RequestDate"); }
[System.Runtime.CompilerServices.SpecialName]
public __ne48c0643124cfecc19c98cff.TextValue GetRequestNumber()
{ return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "RequestNumber"); }
[System.Runtime.CompilerServices.SpecialName]
public b48ed280d5714673a5a2285833469aac.DateValue GetDateCreate()
{ return (b48ed280d5714673a5a2285833469aac.DateValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "DateCreate"); }
[System.Runtime.CompilerServices.SpecialName]
public __ne48c0643124cfecc19c98cff.TextValue GetMisAttachmentID()
{ return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "MisAttachmentID"); }
[System.Runtime.CompilerServices.SpecialName]
public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetHistoryID()
{ return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "HistoryID"); }
/// <summary>
/// The field name is spelt "AttacmentType" in the data definition and must be kept that way, both
/// here and in its descriptor.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public d750f4b30bed4173934c2a4d543d0eb1.CodeValue GetAttacmentType()
{ return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "AttacmentType"); }
[System.Runtime.CompilerServices.SpecialName]
public d750f4b30bed4173934c2a4d543d0eb1.CodeValue GetMoType()
{ return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "MoType"); }
[System.Runtime.CompilerServices.SpecialName]
public d750f4b30bed4173934c2a4d543d0eb1.CodeValue GetCause()
{ return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "Cause"); }
/// <summary>
/// Reference fields are converted to the related entity on read; the setters below write them as
/// foreign keys, so assigning an entity stores its key, not a copy.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public Insured.InsuredPerson GetInsured ()
{ return (Insured.InsuredPerson)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "Insured")); }
[System.Runtime.CompilerServices.SpecialName]
public void SetInsured (Insured.InsuredPerson value)
{ Runtime2.ValueWriter.SetForeignKey(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "Insured"), value);}
[System.Runtime.CompilerServices.SpecialName]
public Medical.OrgRegistry.MedicalOrgForm GetMo ()
{ return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "Mo")); }
[System.Runtime.CompilerServices.SpecialName]
public void SetMo (Medical.OrgRegistry.MedicalOrgForm value)
{ Runtime2.ValueWriter.SetForeignKey(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "Mo"), value);}
[System.Runtime.CompilerServices.SpecialName]
public __na163638cd1d6a9b32a37540a.ChangeType GetChangeType ()
{ return (__na163638cd1d6a9b32a37540a.ChangeType)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "ChangeType")); }
[System.Runtime.CompilerServices.SpecialName]
public void SetChangeType (__na163638cd1d6a9b32a37540a.ChangeType value)
{ Runtime2.ValueWriter.SetForeignKey(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "ChangeType"), value);}
[System.Runtime.CompilerServices.SpecialName]
public __n60129927f33ad0ebcf6a1002.ChangesetValue GetChangeset ()
{ return (__n60129927f33ad0ebcf6a1002.ChangesetValue)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "Changeset")); }
[System.Runtime.CompilerServices.SpecialName]
public void SetChangeset (__n60129927f33ad0ebcf6a1002.ChangesetValue value)
{ Runtime2.ValueWriter.SetForeignKey(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "Changeset"), value);}
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named AttachmentInfoID.</summary>
public static readonly FieldNames.FieldName AttachmentInfoIDDescriptor = new FieldNames.FieldName("AttachmentInfoID");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named Area.</summary>
public static readonly FieldNames.FieldName AreaDescriptor = new FieldNames.FieldName("Area");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named Code.</summary>
public static readonly FieldNames.FieldName CodeDescriptor = new FieldNames.FieldName("Code");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named AttachDate.</summary>
public static readonly FieldNames.FieldName AttachDateDescriptor = new FieldNames.FieldName("AttachDate");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named RequestDate.</summary>
public static readonly FieldNames.FieldName RequestDateDescriptor = new FieldNames.FieldName("RequestDate");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named RequestNumber.</summary>
public static readonly FieldNames.FieldName RequestNumberDescriptor = new FieldNames.FieldName("RequestNumber");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named DateCreate.</summary>
public static readonly FieldNames.FieldName DateCreateDescriptor = new FieldNames.FieldName("DateCreate");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named MisAttachmentID.</summary>
public static readonly FieldNames.FieldName MisAttachmentIDDescriptor = new FieldNames.FieldName("MisAttachmentID");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named HistoryID.</summary>
public static readonly FieldNames.FieldName HistoryIDDescriptor = new FieldNames.FieldName("HistoryID");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named AttacmentType.</summary>
public static readonly FieldNames.FieldName AttacmentTypeDescriptor = new FieldNames.FieldName("AttacmentType");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named MoType.</summary>
public static readonly FieldNames.FieldName MoTypeDescriptor = new FieldNames.FieldName("MoType");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a entity property named Cause.</summary>
public static readonly FieldNames.FieldName CauseDescriptor = new FieldNames.FieldName("Cause");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a association end role named Insured of the type Insured.InsuredPerson - actually its a foreign key mapping.</summary>
public static readonly FieldNames.FieldName InsuredDescriptor = new FieldNames.FieldName("Insured");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a association end role named Mo of the type Medical.OrgRegistry.MedicalOrgForm - actually its a foreign key mapping.</summary>
public static readonly FieldNames.FieldName MoDescriptor = new FieldNames.FieldName("Mo");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a association end role named ChangeType of the type ChangeType - actually its a foreign key mapping.</summary>
public static readonly FieldNames.FieldName ChangeTypeDescriptor = new FieldNames.FieldName("ChangeType");
/// <summary>Represents a static member of AttachmentInfoHistory that maps to a association end role named Changeset of the type ChangesetValue - actually its a foreign key mapping.</summary>
public static readonly FieldNames.FieldName ChangesetDescriptor = new FieldNames.FieldName("Changeset");
/// <summary>
/// Creates a new unsaved row; fillDefaultValues decides whether defaults from the data definition
/// are applied.
/// </summary>
public static AttachmentInfoHistory Create (bool fillDefaultValues=true, Domain.Session session = null) 
{
 // With no session the entity is created outside any session; with one it is created through that
 // session, so the entity follows the session's scope.
 if (session == null)
return (AttachmentInfoHistory)(object)Runtime2.EntityFactory.CreateEntity("IXRARIX.ATTACHMENT_INFO_HISTORY", fillDefaultValues);
return (AttachmentInfoHistory)(object)Runtime2.EntityLoader.CreateEntity(session, "IXRARIX.ATTACHMENT_INFO_HISTORY", fillDefaultValues);
}
/// <summary>
/// Despite the name this looks up an existing row by primary key rather than creating one.
/// </summary>
public static AttachmentInfoHistory CreateByKey (object key, Domain.Session session = null) 
{
 // Without a session the lookup is made with no session; pass one to get the instance within that
 // session's scope.
 if (session == null)
return (AttachmentInfoHistory)(object)Runtime2.EntityCreator.FindByPK("IXRARIX.ATTACHMENT_INFO_HISTORY", key);
return (AttachmentInfoHistory)(object)Runtime2.EntityFinder.FindByPK(session, "IXRARIX.ATTACHMENT_INFO_HISTORY", key);
}
}
}
