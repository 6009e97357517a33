/*
 * Describes one external act record as a GEst data object. Every value and link is stored in the
 * inherited Fields collection under a string key, and the properties here only cast and forward to
 * it. Value attributes come back as typed field objects. References to SCHET, USERS and
 * OUTER_ACT_FILE are read and written through the field's Value, and OuterActItems exposes a child
 * list. Each key has a const name for indexing Fields and a StepString built from that name for
 * use in GEst expressions. Instances are obtained through GetInstance, either from the global
 * object store or from a given apartment.
 */
using System;
using System.ComponentModel;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// [Serializable] pairs with the protected (SerializationInfo, StreamingContext) constructor
    /// below, which hands both to the base so that a serialized object can be rebuilt as this type.
    /// </summary>
    [Serializable()]
    public class OUTER_ACT : IESDataObject
    {
        /// <summary>
        /// The public constructor binds the instance to the entity name in _Entity, the same name
        /// that GetInstance asks the framework for.
        /// </summary>
        public OUTER_ACT()
            : base(_Entity)
        {}
        protected OUTER_ACT(string DataName)
            : base(DataName)
        { }
        protected OUTER_ACT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {}
        protected OUTER_ACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {}
        #region Методы BaseObject
        /// <summary>
        /// Both KernelGetObject overrides return a new OUTER_ACT, so base-class code that creates
        /// objects through them gets this subclass rather than a plain base object. The
        /// parameterless override copies the current DataName.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new OUTER_ACT(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new OUTER_ACT(DataName);
        }
        #endregion
        #region Атрибуты и Псевдонимы
        /// <summary>Уникальный идентификатор сторонней проверки</summary>
        public GEst.Common.Fields.GuidField OuterActID { get { return (GEst.Common.Fields.GuidField)this.Fields[aOuterActID]; } }
        /// <summary>
        /// OuterActID and the other value properties have no setter: they return the field object
        /// itself, and a value is changed through that object. The cast throws if the field
        /// registered under the name is of another kind.
        /// </summary>
        public const string aOuterActID = "OuterActID";
        public static readonly GEst.Expression.StepString siaOuterActID = new GEst.Expression.StepString(aOuterActID);
        /// <summary>Дата погрузки реестра в сторонний акт</summary>
        public GEst.Common.Fields.DateTimeField LoadDate { get { return (GEst.Common.Fields.DateTimeField)this.Fields[aLoadDate]; } }
        public const string aLoadDate = "LoadDate";
        public static readonly GEst.Expression.StepString siaLoadDate = new GEst.Expression.StepString(aLoadDate);
        public GEst.Common.Fields.DecimalField SUMMAV { get { return (GEst.Common.Fields.DecimalField)this.Fields[aSUMMAV]; } }
        public const string aSUMMAV = "SUMMAV";
        public static readonly GEst.Expression.StepString siaSUMMAV = new GEst.Expression.StepString(aSUMMAV);
        public GEst.Common.Fields.DecimalField SUMMAP { get { return (GEst.Common.Fields.DecimalField)this.Fields[aSUMMAP]; } }
        public const string aSUMMAP = "SUMMAP";
        public static readonly GEst.Expression.StepString siaSUMMAP = new GEst.Expression.StepString(aSUMMAP);
        public GEst.Common.Fields.DecimalField SANK_MEK { get { return (GEst.Common.Fields.DecimalField)this.Fields[aSANK_MEK]; } }
        public const string aSANK_MEK = "SANK_MEK";
        public static readonly GEst.Expression.StepString siaSANK_MEK = new GEst.Expression.StepString(aSANK_MEK);
        public GEst.Common.Fields.DecimalField SANK_MEE { get { return (GEst.Common.Fields.DecimalField)this.Fields[aSANK_MEE]; } }
        public const string aSANK_MEE = "SANK_MEE";
        public static readonly GEst.Expression.StepString siaSANK_MEE = new GEst.Expression.StepString(aSANK_MEE);
        public GEst.Common.Fields.DecimalField SANK_EKMP { get { return (GEst.Common.Fields.DecimalField)this.Fields[aSANK_EKMP]; } }
        public const string aSANK_EKMP = "SANK_EKMP";
        public static readonly GEst.Expression.StepString siaSANK_EKMP = new GEst.Expression.StepString(aSANK_EKMP);
        public GEst.Common.Fields.BoolField IsCreatedCorrect { get { return (GEst.Common.Fields.BoolField)this.Fields[aIsCreatedCorrect]; } }
        public const string aIsCreatedCorrect = "IsCreatedCorrect";
        public static readonly GEst.Expression.StepString siaIsCreatedCorrect = new GEst.Expression.StepString(aIsCreatedCorrect);
        /// <summary>
        /// Reference properties read and write the field's Value and cast it; a null Value reads
        /// back as null, because a reference-type cast of null succeeds.
        /// </summary>
        public SCHET Schet { get { return (SCHET)this.Fields[pSchet].Value; } set { this.Fields[pSchet].Value = value;} }
        /// <summary>
        /// This initializer uses pSchet before its declaration, which is valid because a const is
        /// fixed at compile time, so the StepString always gets "Schet".
        /// </summary>
        public static readonly GEst.Expression.StepString sipSchet = new GEst.Expression.StepString(pSchet);
        public const string pSchet = "Schet";
        public USERS Users { get { return (USERS)this.Fields[pUsers].Value; } set { this.Fields[pUsers].Value = value;} }
        public static readonly GEst.Expression.StepString sipUsers = new GEst.Expression.StepString(pUsers);
        public const string pUsers = "Users";
        public OUTER_ACT_FILE OuterActFile { get { return (OUTER_ACT_FILE)this.Fields[lOuterActFile].Value; } set { this.Fields[lOuterActFile].Value = value;} }
        public        const string lOuterActFile = "OuterActFile";
        public static readonly GEst.Expression.StepString silOuterActFile = new GEst.Expression.StepString(lOuterActFile);
        /// <summary>
        /// OuterActItems returns the child list field itself and has no setter, so items are added
        /// or removed through that list.
        /// </summary>
        public GEst.Common.Collections.ChildList OuterActItems { get { return (GEst.Common.Collections.ChildList)this.Fields[cOuterActItems]; } }
        public const string cOuterActItems = "OuterActItems";
        public static readonly GEst.Expression.StepString sicOuterActItems = new GEst.Expression.StepString(cOuterActItems);
        #endregion
        public const string ObjectDescription = "Сторонний акт проверки";
        public const string _Entity = "IES.OUTER_ACT";
        /// <summary>
        /// With no apartment the object comes from BaseObject.GetInstance, otherwise from the given
        /// apartment; isNew is passed through unchanged. The result is cast, so an object of
        /// another type under this entity name throws InvalidCastException.
        /// </summary>
        public static OUTER_ACT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ACT)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (IXRARIX.Entities.OUTER_ACT)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Loads by primary key with the same apartment choice as the overload above. A bool
        /// argument still binds to the isNew overload, since that is the better match than object.
        /// </summary>
        public static OUTER_ACT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ACT)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (IXRARIX.Entities.OUTER_ACT)apartment.GetInstance(_Entity, primaryKey);
        }
    }
}
