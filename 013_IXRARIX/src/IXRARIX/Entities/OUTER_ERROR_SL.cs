/*
 * Links one OUTER_ERROR to one SCHET_SLUCH record through two reference fields, plus its own GUID
 * ID. It follows the same pattern as the other act entities: typed properties over the inherited
 * Fields collection, KernelGetObject overrides that keep the subtype, and GetInstance choosing
 * between the global store and an apartment.
 */
using System;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    [Serializable()]
    public class OUTER_ERROR_SL : IESDataObject
    {
        public OUTER_ERROR_SL()
            : base(_Entity)
        {}
        protected OUTER_ERROR_SL(string DataName)
            : base(DataName)
        { }
        protected OUTER_ERROR_SL(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {}
        protected OUTER_ERROR_SL(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {}
        #region Методы BaseObject
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new OUTER_ERROR_SL(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new OUTER_ERROR_SL(DataName);
        }
        #endregion
        #region Атрибуты и Псевдонимы
        /// <summary>Уникальный идентификатор ошибки предъявляемой в стороннем акте</summary>
        public GEst.Common.Fields.GuidField OuterErrorSlID { get { return (GEst.Common.Fields.GuidField)this.Fields[aOuterErrorSlID]; } }
        /// <summary>
        /// The ID is exposed as the GuidField object itself, with no setter, so its value is read
        /// and changed through that field.
        /// </summary>
        public const string aOuterErrorSlID = "OuterErrorSlID";
        public static readonly GEst.Expression.StepString siaOuterErrorSlID = new GEst.Expression.StepString(aOuterErrorSlID);

        /// <summary>
        /// OuterError and SchetSluch are plain settable references. Setting either writes the
        /// field's Value, and a null Value reads back as null through the cast.
        /// </summary>
        public OUTER_ERROR OuterError { get { return (OUTER_ERROR)this.Fields[pOuterError].Value; } set { this.Fields[pOuterError].Value = value;} }
        public static readonly GEst.Expression.StepString sipOuterError = new GEst.Expression.StepString(pOuterError);
        public const string pOuterError = "OuterError";

        public SCHET_SLUCH SchetSluch { get { return (SCHET_SLUCH)this.Fields[pSchetSluch].Value; } set { this.Fields[pSchetSluch].Value = value;} }
        public static readonly GEst.Expression.StepString sipSchetSluch = new GEst.Expression.StepString(pSchetSluch);
        public const string pSchetSluch = "SchetSluch";

        #endregion
        public const string ObjectDescription = "Случаи ошибки стороннего акта";
        public const string _Entity = "IES.OUTER_ERROR_SL";
        /// <summary>
        /// With a null apartment the global BaseObject store is used, otherwise the given
        /// apartment. A bool argument binds to this overload, and any other argument goes to the
        /// primary-key overload.
        /// </summary>
        public static OUTER_ERROR_SL GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ERROR_SL)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (IXRARIX.Entities.OUTER_ERROR_SL)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Fetches an existing record by primary key with the same apartment rule, casting the
        /// result to OUTER_ERROR_SL.
        /// </summary>
        public static OUTER_ERROR_SL GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ERROR_SL)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (IXRARIX.Entities.OUTER_ERROR_SL)apartment.GetInstance(_Entity, primaryKey);
        }
    }
}
