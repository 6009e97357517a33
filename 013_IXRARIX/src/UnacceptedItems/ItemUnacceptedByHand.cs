/*
 * Wraps a stored record of "IXRARIX.ITEM_UNACCEPTED_BY_HAND" holding a read-only id and date plus
 * read-write links to an act item, a worker and a user. Properties resolve their fields by name
 * from EntityAccess.GetValues(this). Links go through ValueConverter.ToEntity on read and
 * ValueWriter.SetEntity on write. Create and CreateFrom switch between session-free and
 * session-bound creation depending on whether a Session is passed.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;

namespace UnacceptedItems{

/// <summary>
/// Marked Serializable to go with the protected SerializationInfo constructor, which leaves
/// deserialization to PersistentObjectBase.
/// </summary>
[Serializable()]
public class ItemUnacceptedByHand : PersistentObjectBase
{
/// <summary>
/// ItemUnacceptedByHand mirrors the change-reason entity but maps to
/// IXRARIX.ITEM_UNACCEPTED_BY_HAND. CreateCopy passes only the data name, so a copy carries no
/// field values.
/// </summary>
public ItemUnacceptedByHand() : base("IXRARIX.ITEM_UNACCEPTED_BY_HAND"){}protected ItemUnacceptedByHand(string DataName) : base (DataName){}protected ItemUnacceptedByHand(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue){}protected ItemUnacceptedByHand(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}protected override EntityInstance CreateEntity(ObjectDefinition f,Session s,object ap){return new ItemUnacceptedByHand(f, s, ap); } protected override EntityInstance CreateCopy() { return new ItemUnacceptedByHand(EntityHelper.GetDataName(this)); }
/// <summary>
/// The id is read-only: it is fetched by name and cast through object to IdValue, and no setter
/// exists to change it.
/// </summary>
public global::Types.IdValue ItemUnacceptedByHandID{get{return (global::Types.IdValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "ItemUnacceptedByHandID");} }
/// <summary>
/// The lookup uses the exact string "UnAcceptedDate", with that capitalisation, and
/// UnAcceptedDateField below repeats it, so both must match the entity definition.
/// </summary>
public global::b48ed280d5714673a5a2285833469aac.DateValue UnAcceptedDate{get{return (global::b48ed280d5714673a5a2285833469aac.DateValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "UnAcceptedDate");} }
/// <summary>
/// Reading converts the stored field into an ActItem via ValueConverter.ToEntity. Assigning passes
/// the entity to ValueWriter.SetEntity on the same field object.
/// </summary>
public global::MedicalBilling.ActItems.ActItem SchetActItem{get{return (global::MedicalBilling.ActItems.ActItem)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "SchetActItem"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "SchetActItem"), value);} }
public global::Staff.Worker Worker{get{return (global::Staff.Worker)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "Worker"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "Worker"), value);} }
public global::Accounts.User Users{get{return (global::Accounts.User)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "Users"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "Users"), value);} }

 /// <summary>
 /// Without a session EntityFactory creates the record; with one, EntityLoader creates it in that
 /// session. The flag f is forwarded on both paths.
 /// </summary>
 public static ItemUnacceptedByHand Create(bool f = true, Session s = null){ if ((object)s == null) return (ItemUnacceptedByHand) EntityFactory.Create("IXRARIX.ITEM_UNACCEPTED_BY_HAND", f); else return (ItemUnacceptedByHand) EntityLoader.Create ( s ,"IXRARIX.ITEM_UNACCEPTED_BY_HAND", f); }
 /// <summary>
 /// CreateFrom mirrors that split, using EntityCreator when s is null and EntityFinder otherwise,
 /// with the source f passed through.
 /// </summary>
 public static ItemUnacceptedByHand CreateFrom(object f, Session s = null){ if ((object)s == null) return (ItemUnacceptedByHand) EntityCreator.CreateFrom ( "IXRARIX.ITEM_UNACCEPTED_BY_HAND", f); else return (ItemUnacceptedByHand) EntityFinder.CreateFrom (s, "IXRARIX.ITEM_UNACCEPTED_BY_HAND", f); }
// Entity fields names
 protected static readonly FieldName ItemUnacceptedByHandIDField = new FieldName("ItemUnacceptedByHandID");
 /// <summary>
 /// The field-name constants hold the same strings as the accessors, so renaming a field means
 /// changing both.
 /// </summary>
 protected static readonly FieldName UnAcceptedDateField = new FieldName("UnAcceptedDate");
 protected static readonly FieldName SchetActItemField = new FieldName("SchetActItem");
 protected static readonly FieldName WorkerField = new FieldName("Worker");
 protected static readonly FieldName UsersField = new FieldName("Users");
}
}
