/*
 * Represents one line of an external act and derives three text attributes from its errors. Stored
 * values are typed wrappers over the inherited Fields collection: sanction amounts, a comment
 * string, and links to the owning act and to two accomplished-case records. OuterErrors is a child
 * list whose members are read as OUTER_ERROR. ErrorsCode, ErrorsOsn and ErrorsText have names but
 * no properties, and their values are filled in CalculateAttribute, which walks OuterErrors and
 * joins one field of each error's DenyReason with "; ". DefineCommands trims the command set the
 * base offers for this entity.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{ 
    [Serializable()]
    public class OUTER_ACT_ITEM : IESDataObject
    {
        public OUTER_ACT_ITEM()
            : base(_Entity)
        {}
        protected OUTER_ACT_ITEM(string DataName)
            : base(DataName)
        { }
        protected OUTER_ACT_ITEM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {}
        protected OUTER_ACT_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {}
        #region Методы BaseObject
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new OUTER_ACT_ITEM(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new OUTER_ACT_ITEM(DataName);
        }
        #endregion
        #region Атрибуты и Псевдонимы
        /// <summary>Уникальный идентификатор записи</summary>
        public GEst.Common.Fields.GuidField OuterActItemID { get { return (GEst.Common.Fields.GuidField)this.Fields[aOuterActItemID]; } }
        public const string aOuterActItemID = "OuterActItemID";
        public static readonly GEst.Expression.StepString siaOuterActItemID = new GEst.Expression.StepString(aOuterActItemID);

        public GEst.Common.Fields.DecimalField SANK_MEK { get { return (GEst.Common.Fields.DecimalField)this.Fields[aSANK_MEK]; } }
        public const string aSANK_MEK = "SANK_MEK";
        public static readonly GEst.Expression.StepString siaSANK_MEK = new GEst.Expression.StepString(aSANK_MEK);

        public GEst.Common.Fields.DecimalField SANK_MEE { get { return (GEst.Common.Fields.DecimalField)this.Fields[aSANK_MEE]; } }
        public const string aSANK_MEE = "SANK_MEE";
        public static readonly GEst.Expression.StepString siaSANK_MEE = new GEst.Expression.StepString(aSANK_MEE);

        public GEst.Common.Fields.DecimalField SANK_EKMP { get { return (GEst.Common.Fields.DecimalField)this.Fields[aSANK_EKMP]; } }
        public const string aSANK_EKMP = "SANK_EKMP";
        public static readonly GEst.Expression.StepString siaSANK_EKMP = new GEst.Expression.StepString(aSANK_EKMP);

        public GEst.Common.Fields.StringField COMENTSL { get { return (GEst.Common.Fields.StringField)this.Fields[aCOMENTSL]; } }
        public const string aCOMENTSL = "COMENTSL";
        public static readonly GEst.Expression.StepString siaCOMENTSL = new GEst.Expression.StepString(aCOMENTSL);

        public GEst.Common.Fields.DecimalField SANK_IT { get { return (GEst.Common.Fields.DecimalField)this.Fields[aSANK_IT]; } }
        public const string aSANK_IT = "SANK_IT";
        public static readonly GEst.Expression.StepString siaSANK_IT = new GEst.Expression.StepString(aSANK_IT);

        public OUTER_ACT OuterAct { get { return (OUTER_ACT)this.Fields[pOuterAct].Value; } set { this.Fields[pOuterAct].Value = value;} }
        public static readonly GEst.Expression.StepString sipOuterAct = new GEst.Expression.StepString(pOuterAct);
        public const string pOuterAct = "OuterAct";
        /// <summary>
        /// Two references of the same type, SCHET_SLUCH_ACCOMPLISHED, are kept under separate field
        /// names. OUTER_ACT_ITEM_CONCAT reaches items back through
        /// SchetSluchAccomplished.OuterActItems.
        /// </summary>
        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished { get { return (SCHET_SLUCH_ACCOMPLISHED)this.Fields[pSchetSluchAccomplished].Value; } set { this.Fields[pSchetSluchAccomplished].Value = value;} }
        public static readonly GEst.Expression.StepString sipSchetSluchAccomplished = new GEst.Expression.StepString(pSchetSluchAccomplished);
        public const string pSchetSluchAccomplished = "SchetSluchAccomplished";
        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplishedCorrect { get { return (SCHET_SLUCH_ACCOMPLISHED)this.Fields[pSchetSluchAccomplishedCorrect].Value; } set { this.Fields[pSchetSluchAccomplishedCorrect].Value = value;} }
        public static readonly GEst.Expression.StepString sipSchetSluchAccomplishedCorrect = new GEst.Expression.StepString(pSchetSluchAccomplishedCorrect);
        public const string pSchetSluchAccomplishedCorrect = "SchetSluchAccomplishedCorrect";
        public GEst.Common.Collections.ChildList OuterErrors { get { return (GEst.Common.Collections.ChildList)this.Fields[cOuterErrors]; } }
        public const string cOuterErrors = "OuterErrors";
        public static readonly GEst.Expression.StepString sicOuterErrors = new GEst.Expression.StepString(cOuterErrors);
        /// <summary>
        /// ErrorsCode, ErrorsOsn and ErrorsText have a key and a StepString but no property, so
        /// they are read through Fields or expressions by these names, and only CalculateAttribute
        /// supplies their values.
        /// </summary>
        public const string aErrorsCode = "ErrorsCode";
        public static readonly GEst.Expression.StepString siaErrorsCode = new GEst.Expression.StepString(aErrorsCode);

        public const string aErrorsOsn = "ErrorsOsn";
        public static readonly GEst.Expression.StepString siaErrorsOsn = new GEst.Expression.StepString(aErrorsOsn);

        public const string aErrorsText = "ErrorsText";
        public static readonly GEst.Expression.StepString siaErrorsText = new GEst.Expression.StepString(aErrorsText);
        #endregion
        public const string ObjectDescription = "Запись стороннего акта";
        public const string _Entity = "IES.OUTER_ACT_ITEM";
        public static OUTER_ACT_ITEM GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ACT_ITEM)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (IXRARIX.Entities.OUTER_ACT_ITEM)apartment.GetInstance(_Entity, isNew);
        }
        public static OUTER_ACT_ITEM GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ACT_ITEM)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (IXRARIX.Entities.OUTER_ACT_ITEM)apartment.GetInstance(_Entity, primaryKey);
        }

        #region CalculateAttribute
        /// <summary>
        /// Switches on the requested field's description name. Each known name rebuilds its string
        /// from scratch from the current OuterErrors, so the result reflects the list at the time
        /// of the call. Every other name goes to the base.
        /// </summary>
        protected override void CalculateAttribute(GEst.Common.IObjectField of, StepString step)
        {
            switch (of.Description.Name)
            {
                // The separator is added only once the accumulated text is non-empty, so empty
                // parts at the start vanish while later ones leave a gap. DenyReason codes 5,
                // none, 7 give "5; ; 7", while none, 5 gives "5". Duplicates are kept, and an
                // empty list gives an empty string.
                case aErrorsCode:            
                    string aErrorsCode_value = string.Empty;
                    // The typed foreach casts each child to OUTER_ERROR, so any other type in the
                    // list would throw InvalidCastException.
                    foreach (IXRARIX.Entities.OUTER_ERROR oe in OuterErrors)
                    {
                        aErrorsCode_value = string.Format("{0}{1}{2}",
                        aErrorsCode_value, (aErrorsCode_value == string.Empty ? string.Empty : "; "),
                        oe.DenyReason == null ? string.Empty : oe.DenyReason.Kod.Value.ToString());
                    }                                         
                    of.Value = aErrorsCode_value;
                    break;
                // Same concatenation and gap rule as ErrorsCode, taking Osn from each DenyReason
                // instead of Kod.
                case aErrorsOsn:            
                    string aErrorsOsn_value = string.Empty;
                    foreach (IXRARIX.Entities.OUTER_ERROR oe in OuterErrors)
                    {
                        aErrorsOsn_value = string.Format("{0}{1}{2}",
                        aErrorsOsn_value, (aErrorsOsn_value == string.Empty ? string.Empty : "; "),
                        oe.DenyReason == null ? string.Empty : oe.DenyReason.Osn.Value.ToString());
                    }                                         
                    of.Value = aErrorsOsn_value;
                    break;
                // Here a part is also empty when DenyReason exists but its Komment field is null,
                // so missing comments follow the same gap rule as missing reasons.
                case aErrorsText:            
                    string aErrorsText_value = string.Empty;
                    foreach (IXRARIX.Entities.OUTER_ERROR oe in OuterErrors)
                    {
                        aErrorsText_value = string.Format("{0}{1}{2}",
                        aErrorsText_value, (aErrorsText_value == string.Empty ? string.Empty : "; "),
                        oe.DenyReason != null && !oe.DenyReason.Komment.IsNull ? oe.DenyReason.Komment.Value : string.Empty);
                    }                                         
                    of.Value = aErrorsText_value;
                    break;
                // Names not handled above, including stored fields, fall through to the base
                // implementation.
                default:
                    base.CalculateAttribute(of, step);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Keeps everything the base defines except the open-form command, for every context and
        /// request type. The removal must come after the base call, or there would be nothing to
        /// remove.
        /// </summary>
        public override void DefineCommands(GEst.Common.CommandCollection collection, GEst.Common.BaseObject bo, string context, GEst.CommandsRequestType requestType) 
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(GEst.Common.BaseObject.OpenFormCommandName);
        }

    }
}
