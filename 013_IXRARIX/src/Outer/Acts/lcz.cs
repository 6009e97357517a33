/*
 * Defines two persistent entities that the entity framework stores in tables named by their
 * data-name strings. OuterActItemConcat has four text fields that are built when they are filled.
 * FillFromErrorFields walks the entity's linked outer act items and each item's errors. It gathers
 * distinct values in first-seen order and writes them joined with "; ". OuterError is a typed
 * wrapper over its stored fields and links, which other code reads through reader helpers. Both
 * classes offer Fetch and FetchByKey, which use a global factory or finder when no session is
 * given and a session-bound loader otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OuterActData;
using Runtime2;
using Outer.Errors;
using Data2;
using Domain;
using Ixrarix.Entities;
using Texts;
using Codes;
using Numerics;
using Outer.Reasons;
using Outer.Acts;
using Common.Data;
using EntityModels;
using FieldNames;
using Contexts;
using Types;
using Medical.Billing;
using EntitySets;
using Changes;
using ChangeTracking;
namespace Outer.Acts
{
  /// <summary>
  /// Read-side entity over IXRARIX.OUTER_ACT_ITEM_CONCAT. ErrorsCode, ErrorsOsn, ErrorsComments and
  /// OuterActItemsComments are built on read from the linked act items and their errors as ";
  /// "-joined lists of distinct values.
  /// </summary>
  [Serializable()]
  public class OuterActItemConcat: PersistentObjectBase
  {
    public OuterActItemConcat(): base("IXRARIX.OUTER_ACT_ITEM_CONCAT")
    {
    }
    protected OuterActItemConcat(string DataName):base(DataName)
    {
    }
    protected OuterActItemConcat(ObjectDefinition od,Session apartment,object pkValue):base(od,apartment,pkValue)
    {
    }
    protected OuterActItemConcat(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context):base(info,context)
    {
    }
    /// <summary>
    /// Framework hook for building an instance bound to a session and key; it returns this concrete
    /// type so loaded rows come back as OuterActItemConcat.
    /// </summary>
    protected override EntityInstance CreateInstance(ObjectDefinition definition,Session session,object key)
    {
      return new OuterActItemConcat(definition,session,key);
    }
    /// <summary>
    /// A clone starts as a fresh instance that takes only the data name of this one, through the
    /// string constructor, and has no session or key.
    /// </summary>
    protected override EntityInstance CreateClone()
    {
      return new OuterActItemConcat(EntityHelper.GetDataName(this));
    }
    public IdValue OuterActItemConcatId()
    {
      return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"OuterActItemConcatID");
    }
    public AccomplishedCaseInvoice SchetSluchAccomplished()
    {
      return (AccomplishedCaseInvoice)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"SchetSluchAccomplished"));
    }
    public void SetSchetSluchAccomplished(AccomplishedCaseInvoice value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"SchetSluchAccomplished"),value);
    }
    /// <summary>
    /// With no session the new entity comes from EntityFactory, and with a session it comes from
    /// EntityLoader in that session; initialize is passed through unchanged in both cases.
    /// </summary>
    public static OuterActItemConcat Fetch(bool initialize = true,Session session = null)
    {
      if(session == null) return (OuterActItemConcat)EntityFactory.CreateNew("IXRARIX.OUTER_ACT_ITEM_CONCAT",initialize);
      else return (OuterActItemConcat)EntityLoader.CreateNew(session,"IXRARIX.OUTER_ACT_ITEM_CONCAT",initialize);
    }
    /// <summary>
    /// Key lookup follows the same split: a session-less search goes through EntityCreator, and a
    /// session-bound search goes through EntityFinder.
    /// </summary>
    public static OuterActItemConcat FetchByKey(object key,Session session = null)
    {
      if(session == null) return (OuterActItemConcat)EntityCreator.FindByKey("IXRARIX.OUTER_ACT_ITEM_CONCAT",key);
      else return (OuterActItemConcat)EntityFinder.FindByKey(session,"IXRARIX.OUTER_ACT_ITEM_CONCAT",key);
    }
    /// <summary>
    /// The requested field name is read from the context, and each of the four computed names
    /// writes its own value and returns early. Any other name falls through to
    /// BaseFieldFiller.Fill, so only these four fields bypass normal filling. With no linked items
    /// each computed field is written as String.Empty.
    /// </summary>
    protected override void FillFromErrorFields(FieldContext context,FieldName field)
    {
      string fieldName = FieldNameReader.GetName(FieldContextReader.GetFieldName(context));
      if(TextComparer.AreEqual(fieldName,"ErrorsCode"))
      {
        List<string> codes = new List<string>();
        string result = String.Empty;
        foreach(EntityInstance item in CollectionReader.GetItems(ConcatReader.GetOuterActItems(this)))
        {
          foreach(OuterError error in OuterActItemReader.GetOuterErrors((OuterActItem)item))
          {
            // Errors without a deny reason add nothing to ErrorsCode, ErrorsOsn or ErrorsComments.
            if(OuterErrorReader.GetDenyReason(error) != null)
            {
              // The code passes through an int before it becomes text, so the deduplicated list
              // holds the int's decimal form. Example: errors with codes 5, 12 and 5 give "5; 12".
              int code = NumberConverter.ToInt32(ReasonCodeReader.GetCode(OuterErrorReader.GetDenyReason(error)));
              string text = code.ToString();
              if(!codes.Contains(text)) codes.Add(text);
            }
          }
          // The join runs again after each item, so the last pass covers the codes from every item
          // seen so far; the result matches a single join after the loop.
          result = TextJoiner.Join("; ",codes.ToArray());
        }
        ValueWriter.SetValue(context,result);
        return;
      }
      else
      {
        if(TextComparer.AreEqual(fieldName,"ErrorsOsn"))
        {
          List<string> bases = new List<string>();
          string result = String.Empty;
          foreach(EntityInstance item in CollectionReader.GetItems(ConcatReader.GetOuterActItems(this)))
          {
            foreach(OuterError error in OuterActItemReader.GetOuterErrors((OuterActItem)item))
            {
              if(OuterErrorReader.GetDenyReason(error) != null)
              {
                // Bases are compared as exact strings by List.Contains, so values that differ only
                // in case both appear.
                string text = StringFormatter.ToText(DenyReasonReader.GetBasis(OuterErrorReader.GetDenyReason(error)));
                if(!bases.Contains(text)) bases.Add(text);
              }
            }
            result = TextJoiner.Join("; ",bases.ToArray());
          }
          ValueWriter.SetValue(context,result);
          return;
        }
        else
        {
          if(TextComparer.AreEqual(fieldName,"ErrorsComments"))
          {
            List<string> comments = new List<string>();
            string result = String.Empty;
            foreach(EntityInstance item in CollectionReader.GetItems(ConcatReader.GetOuterActItems(this)))
            {
              foreach(OuterError error in OuterActItemReader.GetOuterErrors((OuterActItem)item))
              {
                if(OuterErrorReader.GetDenyReason(error) != null)
                {
                  // Empty deny-reason comments are skipped, so the joined text has no blank
                  // entries between separators.
                  if(!TextChecker.IsEmpty(DenyReasonReader.GetComments(OuterErrorReader.GetDenyReason(error))))
                  {
                    string text = StringFormatter.ToText(DenyReasonReader.GetComments(OuterErrorReader.GetDenyReason(error)));
                    if(!comments.Contains(text)) comments.Add(text);
                  }
                }
              }
              // As with codes, this value is rebuilt for each item, and the last rebuild includes
              // every collected comment.
              result = TextJoiner.Join("; ",comments.ToArray());
            }
            ValueWriter.SetValue(context,result);
            return;
          }
          else
          {
            // This field reads comments from the act items themselves rather than from their
            // errors. It is the only one of the four that skips the deny-reason step.
            if(TextComparer.AreEqual(fieldName,"OuterActItemsComments"))
            {
              List<string> comments = new List<string>();
              string result = String.Empty;
              foreach(EntityInstance item in CollectionReader.GetItems(ConcatReader.GetOuterActItems(this)))
              {
                OuterActItem actItem = (OuterActItem)item;
                if(!TextChecker.IsEmpty(OuterActItemFields.GetComments(actItem)))
                {
                  string text = StringFormatter.ToText(OuterActItemFields.GetComments(actItem));
                  if(!comments.Contains(text)) comments.Add(text);
                  // The join runs only when an item has a non-empty comment; if every item comment
                  // is empty, result stays String.Empty.
                  result = TextJoiner.Join("; ",comments.ToArray());
                }
              }
              ValueWriter.SetValue(context,result);
              return;
            }
            else
            {
              BaseFieldFiller.Fill(this,context,field);
            }
          }
        }
      }
    }
    /// <summary>
    /// The context is set up by EntityInitializer first, and the Selected, Editable and Deleted
    /// flags are then excluded from it. Those three flags are therefore left out of what this
    /// method writes for the change.
    /// </summary>
    public override void WriteSerializedFields(ChangeContext context,EntityInstance instance,string name,ChangeInfo change)
    {
      EntityInitializer.Initialize(this,context,instance,name,change);
      FieldRegistry.Exclude(context,EntityInstance.Selected);
      FieldRegistry.Exclude(context,EntityInstance.Editable);
      FieldRegistry.Exclude(context,EntityInstance.Deleted);
    }
    /// <summary>
    /// Field-name constants must match the string keys used by the accessors above; `new` hides any
    /// inherited member with the same name.
    /// </summary>
    public static readonly new FieldName OuterActItemConcatIdField = new FieldName("OuterActItemConcatID");
    public static readonly new FieldName SchetSluchAccomplishedField = new FieldName("SchetSluchAccomplished");
    public static readonly new FieldName ErrorsOsnField = new FieldName("ErrorsOsn");
    public static readonly new FieldName ErrorsCodeField = new FieldName("ErrorsCode");
    public static readonly new FieldName ErrorsCommentsField = new FieldName("ErrorsComments");
    public static readonly new FieldName OuterActItemsCommentsField = new FieldName("OuterActItemsComments");
  }
}
namespace Outer.Errors
{
  /// <summary>
  /// One error on an outer act item: code, sum, comments, source, deny reason, linked act item and
  /// sanction type, stored in IXRARIX.OUTER_ERROR.
  /// </summary>
  [Serializable()]
  public class OuterError: PersistentObjectBase
  {
    public OuterError(): base("IXRARIX.OUTER_ERROR")
    {
    }
    protected OuterError(string DataName):base(DataName)
    {
    }
    protected OuterError(ObjectDefinition od,Session apartment,object pkValue):base(od,apartment,pkValue)
    {
    }
    protected OuterError(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context):base(info,context)
    {
    }
    protected override EntityInstance CreateInstance(ObjectDefinition definition,Session session,object key)
    {
      return new OuterError(definition,session,key);
    }
    protected override EntityInstance CreateClone()
    {
      return new OuterError(EntityHelper.GetDataName(this));
    }
    public IdValue OuterErrorId()
    {
      return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"OuterErrorID");
    }
    /// <summary>
    /// Scalar accessors return the stored field object itself, cast to its value type; the keys
    /// S_CODE, S_SUM, S_COM and S_IST are the stored names behind Code, Sum, Comments and Source.
    /// </summary>
    public TextValue Code()
    {
      return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"S_CODE");
    }
    public MoneyValue Sum()
    {
      return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"S_SUM");
    }
    public TextValue Comments()
    {
      return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"S_COM");
    }
    public CodeValue Source()
    {
      return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"S_IST");
    }
    /// <summary>
    /// Reference accessors pass the field through ValueConverter to get the linked entity. Their
    /// setters write through ValueWriter, the same path the computed fields use.
    /// FillFromErrorFields treats a null here as "no deny reason" and skips the error.
    /// </summary>
    public DenyReason DenyReason()
    {
      return (DenyReason)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"DenyReason"));
    }
    public void SetDenyReason(DenyReason value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"DenyReason"),value);
    }
    /// <summary>
    /// This link points an error back to its act item; the concat fields read the item-to-errors
    /// direction through OuterActItemReader.
    /// </summary>
    public OuterActItem OuterActItem()
    {
      return (OuterActItem)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"OuterActItem"));
    }
    public void SetOuterActItem(OuterActItem value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"OuterActItem"),value);
    }
    public ControlTypeEntity SanctionType()
    {
      return (ControlTypeEntity)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"SanctionType"));
    }
    public void SetSanctionType(ControlTypeEntity value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"SanctionType"),value);
    }
    /// <summary>
    /// The OuterErrorSls collection is returned as the field object itself, with no conversion, and
    /// has no setter.
    /// </summary>
    public EntityCollection OuterErrorSls()
    {
      return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this),"OuterErrorSls");
    }
    /// <summary>
    /// Creation works like the concat entity's Fetch, with this entity's data name.
    /// </summary>
    public static OuterError Fetch(bool initialize = true,Session session = null)
    {
      if(session == null) return (OuterError)EntityFactory.CreateNew("IXRARIX.OUTER_ERROR",initialize);
      else return (OuterError)EntityLoader.CreateNew(session,"IXRARIX.OUTER_ERROR",initialize);
    }
    public static OuterError FetchByKey(object key,Session session = null)
    {
      if(session == null) return (OuterError)EntityCreator.FindByKey("IXRARIX.OUTER_ERROR",key);
      else return (OuterError)EntityFinder.FindByKey(session,"IXRARIX.OUTER_ERROR",key);
    }
    /// <summary>
    /// These names must stay in step with the string keys in the accessors, since each accessor
    /// looks up its field by the literal rather than by these constants.
    /// </summary>
    public static readonly new FieldName OuterErrorIdField = new FieldName("OuterErrorID");
    public static readonly new FieldName CodeField = new FieldName("S_CODE");
    public static readonly new FieldName SumField = new FieldName("S_SUM");
    public static readonly new FieldName CommentsField = new FieldName("S_COM");
    public static readonly new FieldName SourceField = new FieldName("S_IST");
    public static readonly new FieldName DenyReasonField = new FieldName("DenyReason");
    public static readonly new FieldName OuterActItemField = new FieldName("OuterActItem");
    public static readonly new FieldName SanctionTypeField = new FieldName("SanctionType");
    public static readonly new FieldName OuterErrorSlsField = new FieldName("OuterErrorSls");
  }
}
