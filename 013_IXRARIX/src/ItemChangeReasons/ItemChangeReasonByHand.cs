/*
 * Wraps one stored record of the entity named "IXRARIX.ITEM_CHANGE_REASON_BY_HAND", exposing an id
 * and a date as read-only values and three links (an act item, a worker and a user) as read-write
 * entity references. Every property finds its field by name in the value set returned by
 * EntityAccess.GetValues(this), so the strings in the accessors must match the entity definition.
 * Create and CreateFrom take a session-free or a session-bound path depending on whether a Session
 * is passed.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;

namespace ItemChangeReasons{

/// <summary>
/// The Serializable attribute pairs with the protected SerializationInfo constructor below, which
/// hands deserialization to the base class.
/// </summary>
[Serializable()]
public class ItemChangeReasonByHand : PersistentObjectBase
{
/// <summary>
/// CreateEntity lets the base build typed instances bound to a definition, session and key value.
/// CreateCopy builds the copy from the data name alone, passing none of this instance's session or
/// key.
/// </summary>
public ItemChangeReasonByHand() : base("IXRARIX.ITEM_CHANGE_REASON_BY_HAND"){}protected ItemChangeReasonByHand(string DataName) : base (DataName){}protected ItemChangeReasonByHand(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue){}protected ItemChangeReasonByHand(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}protected override EntityInstance CreateEntity(ObjectDefinition f,Session s,object ap){return new ItemChangeReasonByHand(f, s, ap); } protected override EntityInstance CreateCopy() { return new ItemChangeReasonByHand(EntityHelper.GetDataName(this)); }
/// <summary>
/// Has only a getter: the id is read from the value set and cast through object to IdValue, so it
/// cannot be assigned here.
/// </summary>
public global::Types.IdValue ItemChangeReasonByHandID{get{return (global::Types.IdValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "ItemChangeReasonByHandID");} }
public global::b48ed280d5714673a5a2285833469aac.DateValue ChangeReasonDate{get{return (global::b48ed280d5714673a5a2285833469aac.DateValue)(object)FieldAccessor.GetValue(EntityAccess.GetValues(this), "ChangeReasonDate");} }
/// <summary>
/// Reads convert the stored field to an entity with ValueConverter.ToEntity and cast it; writes go
/// to the same field object through ValueWriter.SetEntity rather than replacing it.
/// </summary>
public global::MedicalBilling.ActItems.ActItem SchetActItem{get{return (global::MedicalBilling.ActItems.ActItem)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "SchetActItem"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "SchetActItem"), value);} }
public global::Staff.Worker Worker{get{return (global::Staff.Worker)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "Worker"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "Worker"), value);} }
public global::Accounts.User Users{get{return (global::Accounts.User)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "Users"));}set{ValueWriter.SetEntity(FieldAccessor.GetValue(EntityAccess.GetValues(this), "Users"), value);} }

 /// <summary>
 /// With s null the record comes from EntityFactory; otherwise EntityLoader creates it inside the
 /// given session. The flag f is passed through unchanged on both paths.
 /// </summary>
 public static ItemChangeReasonByHand Create(bool f = true, Session s = null){ if ((object)s == null) return (ItemChangeReasonByHand) EntityFactory.Create("IXRARIX.ITEM_CHANGE_REASON_BY_HAND", f); else return (ItemChangeReasonByHand) EntityLoader.Create ( s ,"IXRARIX.ITEM_CHANGE_REASON_BY_HAND", f); }
 /// <summary>
 /// Same split as Create: EntityCreator without a session, EntityFinder with one, and both receive
 /// the entity name and the source f.
 /// </summary>
 public static ItemChangeReasonByHand CreateFrom(object f, Session s = null){ if ((object)s == null) return (ItemChangeReasonByHand) EntityCreator.CreateFrom ( "IXRARIX.ITEM_CHANGE_REASON_BY_HAND", f); else return (ItemChangeReasonByHand) EntityFinder.CreateFrom (s, "IXRARIX.ITEM_CHANGE_REASON_BY_HAND", f); }
// Entity fields names
 protected static readonly FieldName ItemChangeReasonByHandIDField = new FieldName("ItemChangeReasonByHandID");
 /// <summary>
 /// These names repeat the strings used by the accessors above, so renaming a field means changing
 /// both places.
 /// </summary>
 protected static readonly FieldName ChangeReasonDateField = new FieldName("ChangeReasonDate");
 protected static readonly FieldName SchetActItemField = new FieldName("SchetActItem");
 protected static readonly FieldName WorkerField = new FieldName("Worker");
 protected static readonly FieldName UsersField = new FieldName("Users");
}
}
