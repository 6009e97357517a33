/*
 * Builds de-duplicated summaries across every act item attached to one accomplished case, rather
 * than across a single item. It stores only an ID and a SchetSluchAccomplished reference. The four
 * text attributes are produced in CalculateAttribute by walking
 * SchetSluchAccomplished.OuterActItems; three of them also walk each item's OuterErrors down to
 * the DenyReason. Values are gathered into lists that keep first-seen order and skip repeats, then
 * joined with "; ". DefineCommands strips the open, new and delete commands from the set the base
 * offers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
    [Serializable()]
    public class OUTER_ACT_ITEM_CONCAT : IESDataObject
    {
        public OUTER_ACT_ITEM_CONCAT()
            : base(_Entity)
        { }
        protected OUTER_ACT_ITEM_CONCAT(string DataName)
            : base(DataName)
        { }
        protected OUTER_ACT_ITEM_CONCAT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        { }
        protected OUTER_ACT_ITEM_CONCAT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #region Методы BaseObject
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new OUTER_ACT_ITEM_CONCAT(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new OUTER_ACT_ITEM_CONCAT(DataName);
        }
        #endregion
        #region Атрибуты и Псевдонимы
        /// <summary>Уникальный идентификатор записи</summary>
        public GEst.Common.Fields.GuidField OuterActItemConcatID { get { return (GEst.Common.Fields.GuidField)this.Fields[aOuterActItemConcatID]; } }
        public const string aOuterActItemConcatID = "OuterActItemConcatID";
        public static readonly GEst.Expression.StepString siaOuterActItemConcatID = new GEst.Expression.StepString(aOuterActItemConcatID);

        /// <summary>
        /// This reference is the starting point of all four calculated attributes.
        /// </summary>
        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished { get { return (SCHET_SLUCH_ACCOMPLISHED)this.Fields[pSchetSluchAccomplished].Value; } set { this.Fields[pSchetSluchAccomplished].Value = value; } }
        public static readonly GEst.Expression.StepString sipSchetSluchAccomplished = new GEst.Expression.StepString(pSchetSluchAccomplished);
        public const string pSchetSluchAccomplished = "SchetSluchAccomplished";

        /// <summary>
        /// ErrorsOsn, ErrorsCode, ErrorsComments and OuterActItemsComments have no typed
        /// properties; their values exist only through CalculateAttribute.
        /// </summary>
        public const string aErrorsOsn = "ErrorsOsn";
        public static readonly GEst.Expression.StepString siaErrorsOsn = new GEst.Expression.StepString(aErrorsOsn);

        public const string aErrorsCode = "ErrorsCode";
        public static readonly GEst.Expression.StepString siaErrorsCode = new GEst.Expression.StepString(aErrorsCode);
        
        public const string aErrorsComments = "ErrorsComments";
        public static readonly GEst.Expression.StepString siaErrorsComments = new GEst.Expression.StepString(aErrorsComments);

        public const string aOuterActItemsComments = "OuterActItemsComments";
        public static readonly GEst.Expression.StepString siaOuterActItemsComments = new GEst.Expression.StepString(aOuterActItemsComments);
        #endregion

        public const string ObjectDescription = "Вычислимые значения стороннего акта";
        public const string _Entity = "IES.OUTER_ACT_ITEM_CONCAT";
        public static OUTER_ACT_ITEM_CONCAT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ACT_ITEM_CONCAT)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (IXRARIX.Entities.OUTER_ACT_ITEM_CONCAT)apartment.GetInstance(_Entity, isNew);
        }
        public static OUTER_ACT_ITEM_CONCAT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ACT_ITEM_CONCAT)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (IXRARIX.Entities.OUTER_ACT_ITEM_CONCAT)apartment.GetInstance(_Entity, primaryKey);
        }

        #region CalculateAttribute
        /// <summary>
        /// Each case recomputes from the current object graph on every call, and nothing is kept
        /// between calls.
        /// </summary>
        protected override void CalculateAttribute(GEst.Common.IObjectField of, StepString step)
        {
            switch (of.Description.Name)
            {
                case aErrorsCode:
                    // List.Contains compares strings by value, so a code seen under several items
                    // or errors appears once, at the position where it was first seen. Items whose
                    // errors have codes 5, 7 and 5, 9 yield "5; 7; 9".
                    List<string> codeesList = new List<string>();
                    string aErrorsCode_value = string.Empty;
                    foreach (OUTER_ACT_ITEM oai in SchetSluchAccomplished.OuterActItems)
                    {
                        foreach (OUTER_ERROR oe in oai.OuterErrors)
                        {
                            // Errors without a DenyReason add nothing and, unlike in
                            // OUTER_ACT_ITEM, leave no empty slot in the joined text.
                            if (oe.DenyReason is null) { continue; }
                            string code = oe.DenyReason.Kod.Value.ToString();
                            if (!codeesList.Contains(code))
                            {
                                codeesList.Add(code);
                            }
                        }
                        // The join runs after each item, so the value kept is the one built after
                        // the last item. With no items at all the string stays empty.
                        aErrorsCode_value = string.Join("; ", codeesList.ToArray());
                    }                    
                    of.Value = aErrorsCode_value;
                    break;
                case aErrorsOsn:
                    List<string> osnList = new List<string>();
                    string aErrorsOsn_value = string.Empty;
                    foreach (OUTER_ACT_ITEM oai in SchetSluchAccomplished.OuterActItems)
                    {
                        foreach (IXRARIX.Entities.OUTER_ERROR oe in oai.OuterErrors)
                        {
                            if (oe.DenyReason is null) { continue; }
                            // Osn.Value is taken directly as a string here, while the ErrorsCode
                            // case converts Kod with ToString.
                            string osn = oe.DenyReason.Osn.Value;
                            if (!osnList.Contains(osn))
                            {
                                osnList.Add(osn);
                            }
                        }
                        aErrorsOsn_value = string.Join("; ", osnList.ToArray());
                    }
                    of.Value = aErrorsOsn_value;
                    break;
                case aErrorsComments:
                    List<string> commentsList = new List<string>();
                    string aErrorsComments_value = string.Empty;
                    foreach (OUTER_ACT_ITEM oai in SchetSluchAccomplished.OuterActItems)
                    {
                        foreach (IXRARIX.Entities.OUTER_ERROR oe in oai.OuterErrors)
                        {
                            // Errors whose reason has a null Komment are skipped in the same way
                            // as errors with no reason.
                            if (oe.DenyReason is null || oe.DenyReason.Komment.IsNull) { continue; }
                            string comment = oe.DenyReason.Komment.Value;
                            if (!commentsList.Contains(comment))
                            {
                                commentsList.Add(comment);
                            }
                        }
                        aErrorsComments_value = string.Join("; ", commentsList.ToArray());
                    }
                    of.Value = aErrorsComments_value;
                    break;
                // Uses the items' own COMENTSL text rather than their errors; items with a null
                // COMENTSL are skipped, so comments A, null, A, B give "A; B".
                case aOuterActItemsComments:
                    List<string> comList = new List<string>();
                    string aOuterActItemsComments_value = string.Empty;
                    foreach (OUTER_ACT_ITEM oai in SchetSluchAccomplished.OuterActItems)
                    {
                        if (oai.COMENTSL.IsNull) { continue; }
                        string comment = oai.COMENTSL.Value;
                        if (!comList.Contains(comment))
                        {
                            comList.Add(comment);
                        }
                        // The continue above also skips this join, so the value holds the join
                        // made after the last item that had a comment, which already contains
                        // every kept comment.
                        aOuterActItemsComments_value = string.Join("; ", comList.ToArray());
                    }
                    of.Value = aOuterActItemsComments_value;
                    break;
                default:
                    base.CalculateAttribute(of, step);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Once the base has built the command set, the open-form, new-object and delete commands
        /// are removed, so these computed records cannot be opened, created or deleted through
        /// those commands. The removals must follow the base call.
        /// </summary>
        public override void DefineCommands(GEst.Common.CommandCollection collection, GEst.Common.BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(OpenFormCommandName);
            collection.RemoveByName(NewObjectCommandName);
            collection.RemoveByName(GEst.Common.BaseObject.DeleteObjectCommandName);
        }

    }
}
