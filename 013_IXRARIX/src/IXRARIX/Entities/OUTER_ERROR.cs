/*
 * Models one error raised against an act item. Besides an ID, code, amount and comment strings and
 * the S_IST choice, it links to its owning OuterActItem, to a SanctionType, and to a DenyReason of
 * type F014_DENY_REASON. OUTER_ACT_ITEM and OUTER_ACT_ITEM_CONCAT read the DenyReason's Kod, Osn
 * and Komment fields when building their error summaries. OuterErrorSls is a child list, and
 * OUTER_ERROR_SL carries an OuterError reference back to this type.
 */
using System;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    [Serializable()]
    public class OUTER_ERROR : IESDataObject
    {
        /// <summary>
        /// Integer constants 1 to 4 grouped under the name of the S_IST choice field; this code
        /// does not state what each value means.
        /// </summary>
        public static class _S_IST
        {
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
        }
        
        public OUTER_ERROR()
            : base(_Entity)
        {}
        protected OUTER_ERROR(string DataName)
            : base(DataName)
        { }
        protected OUTER_ERROR(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {}
        protected OUTER_ERROR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {}
        #region Методы BaseObject
        /// <summary>
        /// These overrides return OUTER_ERROR so objects created through these hooks keep this
        /// type. The typed foreach loops in OUTER_ACT_ITEM and OUTER_ACT_ITEM_CONCAT depend on that
        /// when they cast list members.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new OUTER_ERROR(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new OUTER_ERROR(DataName);
        }
        #endregion
        #region Атрибуты и Псевдонимы
        /// <summary>Уникальный идентификатор ошибки предъявляемой в стороннем акте</summary>
        public GEst.Common.Fields.GuidField OuterErrorID { get { return (GEst.Common.Fields.GuidField)this.Fields[aOuterErrorID]; } }
        public const string aOuterErrorID = "OuterErrorID";
        public static readonly GEst.Expression.StepString siaOuterErrorID = new GEst.Expression.StepString(aOuterErrorID);

        public GEst.Common.Fields.StringField S_CODE { get { return (GEst.Common.Fields.StringField)this.Fields[aS_CODE]; } }
        public const string aS_CODE = "S_CODE";
        public static readonly GEst.Expression.StepString siaS_CODE = new GEst.Expression.StepString(aS_CODE);

        public GEst.Common.Fields.DecimalField S_SUM { get { return (GEst.Common.Fields.DecimalField)this.Fields[aS_SUM]; } }
        public const string aS_SUM = "S_SUM";
        public static readonly GEst.Expression.StepString siaS_SUM = new GEst.Expression.StepString(aS_SUM);

        public GEst.Common.Fields.StringField S_COM { get { return (GEst.Common.Fields.StringField)this.Fields[aS_COM]; } }
        public const string aS_COM = "S_COM";
        public static readonly GEst.Expression.StepString siaS_COM = new GEst.Expression.StepString(aS_COM);

        /// <summary>
        /// S_IST is a choice field, so its key uses the ch prefix where the other value fields use
        /// a; the Fields lookup depends only on the string "S_IST".
        /// </summary>
        public GEst.Common.Fields.ChoiceField S_IST { get { return (GEst.Common.Fields.ChoiceField)this.Fields[chS_IST]; } }
        public const string chS_IST = "S_IST";
        public static readonly GEst.Expression.StepString sichS_IST = new GEst.Expression.StepString(chS_IST);

        /// <summary>
        /// DenyReason may be null. Every calculation in OUTER_ACT_ITEM and OUTER_ACT_ITEM_CONCAT
        /// checks for that first and then takes empty text from this error or skips it.
        /// </summary>
        public F014_DENY_REASON DenyReason { get { return (F014_DENY_REASON)this.Fields[pDenyReason].Value; } set { this.Fields[pDenyReason].Value = value;} }
        public static readonly GEst.Expression.StepString sipDenyReason = new GEst.Expression.StepString(pDenyReason);
        public const string pDenyReason = "DenyReason";
        /// <summary>
        /// OuterActItem is the owning item, and OUTER_ACT_ITEM reaches its errors through its own
        /// OuterErrors child list.
        /// </summary>
        public OUTER_ACT_ITEM OuterActItem { get { return (OUTER_ACT_ITEM)this.Fields[pOuterActItem].Value; } set { this.Fields[pOuterActItem].Value = value;} }
        public static readonly GEst.Expression.StepString sipOuterActItem = new GEst.Expression.StepString(pOuterActItem);
        public const string pOuterActItem = "OuterActItem";
        public F006_CONTROL_TYPE SanctionType { get { return (F006_CONTROL_TYPE)this.Fields[pSanctionType].Value; } set { this.Fields[pSanctionType].Value = value;} }
        public static readonly GEst.Expression.StepString sipSanctionType = new GEst.Expression.StepString(pSanctionType);
        public const string pSanctionType = "SanctionType";
        public GEst.Common.Collections.ChildList OuterErrorSls { get { return (GEst.Common.Collections.ChildList)this.Fields[cOuterErrorSls]; } }
        public        const string cOuterErrorSls = "OuterErrorSls";
        public static readonly GEst.Expression.StepString sicOuterErrorSls = new GEst.Expression.StepString(cOuterErrorSls);

        #endregion
        public const string ObjectDescription = "Ошибка предъявленная в стороннем акте";
        public const string _Entity = "IES.OUTER_ERROR";
        /// <summary>
        /// Same store choice as the other entities: the global store when apartment is null,
        /// otherwise the apartment, with the result cast to OUTER_ERROR.
        /// </summary>
        public static OUTER_ERROR GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ERROR)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (IXRARIX.Entities.OUTER_ERROR)apartment.GetInstance(_Entity, isNew);
        }
        public static OUTER_ERROR GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ERROR)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (IXRARIX.Entities.OUTER_ERROR)apartment.GetInstance(_Entity, primaryKey);
        }
    }
}
