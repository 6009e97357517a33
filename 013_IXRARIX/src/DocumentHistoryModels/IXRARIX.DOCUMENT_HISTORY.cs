using System;
namespace DocumentHistoryModels
{
/// <summary>
/// Entity class over "IXRARIX.DOCUMENT_HISTORY", one row per recorded change of an identity
/// document; fields are read by name, so each string must match the data definition and its
/// descriptor.
/// </summary>
[Serializable]
public class DocumentHistory : Common.Data.PersistentObjectBase
{
/// <summary>
/// The data name here must match the strings used in Create and CreateByKey.
/// </summary>
public DocumentHistory() : base("IXRARIX.DOCUMENT_HISTORY") { }
protected DocumentHistory(string DataName) : base(DataName) { }
protected DocumentHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
/// <summary>
/// Needed for the Serializable attribute to round-trip instances.
/// </summary>
protected DocumentHistory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
/// <summary>
/// Makes rows loaded by the runtime come back as DocumentHistory.
/// </summary>
protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) { return new DocumentHistory(definition, session, primaryKey); }
/// <summary>
/// The copy is built with the same data name, so it has the same data type as this instance.
/// </summary>
protected override EntityModels.EntityInstance CreateCopy() { return new DocumentHistory("IXRARIX.DOCUMENT_HISTORY"); }
[System.Runtime.CompilerServices.SpecialName]
public Types.IdValue GetDocumentID()
{ return (Types.IdValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "DocumentID"); }
[System.Runtime.CompilerServices.SpecialName]
public __ne48c0643124cfecc19c98cff.TextValue GetDocSeries()
{ return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "DocSeries"); }
[System.Runtime.CompilerServices.SpecialName]
public __ne48c0643124cfecc19c98cff.TextValue GetDocNumber()
{ return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "DocNumber"); }
[System.Runtime.CompilerServices.SpecialName]
public b48ed280d5714673a5a2285833469aac.DateValue GetDocDate()
{ return (b48ed280d5714673a5a2285833469aac.DateValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "DocDate"); }
[System.Runtime.CompilerServices.SpecialName]
public __ne48c0643124cfecc19c98cff.TextValue GetNameVP()
{ return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "NameVP"); }
[System.Runtime.CompilerServices.SpecialName]
public b48ed280d5714673a5a2285833469aac.DateValue GetDocEndDate()
{ return (b48ed280d5714673a5a2285833469aac.DateValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "DocEndDate"); }
[System.Runtime.CompilerServices.SpecialName]
public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetHistoryID()
{ return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)(object)Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "HistoryID"); }
/// <summary>
/// DocumentType, ChangeType and Changeset are references: reading converts to the entity, writing
/// stores the foreign key.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public DocumentTypes.DocumentType GetDocumentType ()
{ return (DocumentTypes.DocumentType)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "DocumentType")); }
[System.Runtime.CompilerServices.SpecialName]
public void SetDocumentType (DocumentTypes.DocumentType value)
{ Runtime2.ValueWriter.SetForeignKey(Runtime2.FieldAccessor.GetMember(Runtime2.EntityAccess.GetSourceTable(this), "DocumentType"), value);}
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
/// <summary>Represents a static member of DocumentHistory that maps to a entity property named DocumentID.</summary>
public static readonly FieldNames.FieldName DocumentIDDescriptor = new FieldNames.FieldName("DocumentID");
/// <summary>Represents a static member of DocumentHistory that maps to a entity property named DocSeries.</summary>
public static readonly FieldNames.FieldName DocSeriesDescriptor = new FieldNames.FieldName("DocSeries");
/// <summary>Represents a static member of DocumentHistory that maps to a entity property named DocNumber.</summary>
public static readonly FieldNames.FieldName DocNumberDescriptor = new FieldNames.FieldName("DocNumber");
/// <summary>Represents a static member of DocumentHistory that maps to a entity property named DocDate.</summary>
public static readonly FieldNames.FieldName DocDateDescriptor = new FieldNames.FieldName("DocDate");
/// <summary>Represents a static member of DocumentHistory that maps to a entity property named NameVP.</summary>
public static readonly FieldNames.FieldName NameVPDescriptor = new FieldNames.FieldName("NameVP");
/// <summary>Represents a static member of DocumentHistory that maps to a entity property named DocEndDate.</summary>
public static readonly FieldNames.FieldName DocEndDateDescriptor = new FieldNames.FieldName("DocEndDate");
/// <summary>Represents a static member of DocumentHistory that maps to a entity property named HistoryID.</summary>
public static readonly FieldNames.FieldName HistoryIDDescriptor = new FieldNames.FieldName("HistoryID");
/// <summary>Represents a static member of DocumentHistory that maps to a association end role named DocumentType of the type DocumentTypes.DocumentType - actually its a foreign key mapping.</summary>
public static readonly FieldNames.FieldName DocumentTypeDescriptor = new FieldNames.FieldName("DocumentType");
/// <summary>Represents a static member of DocumentHistory that maps to a association end role named ChangeType of the type ChangeType - actually its a foreign key mapping.</summary>
public static readonly FieldNames.FieldName ChangeTypeDescriptor = new FieldNames.FieldName("ChangeType");
/// <summary>Represents a static member of DocumentHistory that maps to a association end role named Changeset of the type ChangesetValue - actually its a foreign key mapping.</summary>
public static readonly FieldNames.FieldName ChangesetDescriptor = new FieldNames.FieldName("Changeset");
/// <summary>
/// Creates a new unsaved row, inside the given session when one is passed, otherwise with no
/// session.
/// </summary>
public static DocumentHistory Create (bool fillDefaultValues=true, Domain.Session session = null) 
{
 if (session == null)
return (DocumentHistory)(object)Runtime2.EntityFactory.CreateEntity("IXRARIX.DOCUMENT_HISTORY", fillDefaultValues);
return (DocumentHistory)(object)Runtime2.EntityLoader.CreateEntity(session, "IXRARIX.DOCUMENT_HISTORY", fillDefaultValues);
}
/// <summary>
/// Finds an existing row by primary key; the session, when given, scopes the result.
/// </summary>
public static DocumentHistory CreateByKey (object key, Domain.Session session = null) 
{
 if (session == null)
return (DocumentHistory)(object)Runtime2.EntityCreator.FindByPK("IXRARIX.DOCUMENT_HISTORY", key);
return (DocumentHistory)(object)Runtime2.EntityFinder.FindByPK(session, "IXRARIX.DOCUMENT_HISTORY", key);
}
}
}
