/*
 * Maps one tariff parameter history record onto a field-backed data object. The string constants
 * name its fields, the typed properties look those fields up in Fields, and the StepString statics
 * carry the same names for building expressions. Instances come from the static GetInstance
 * overloads, which go through a supplied Apartment or, without one, through BaseObject. The
 * KernelGetObject overrides let the base create further objects of this exact type.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Description;
using RaldaVia.Common;
using StepString = GEst.Expression.StepString;
using GEst;
using RaldaVia.Entities;
namespace IXRARIX.Entities
{
    [System.Serializable]
    public class TARIFF_PARAMETER_HISTORY : IESDataObject
    {
        /// <summary>
        /// Each property below finds its field by one of these strings. Each a-constant is read
        /// through a typed field wrapper, and each p-constant's field holds a related entity in its
        /// Value.
        /// </summary>
        public const string aHistoryID = "HistoryID";
        public const string aTariffParameterID = "TariffParameterID";
        public const string aName = "Name";
        public const string aCalcValue = "CalcValue";
        public const string aParamDescription = "ParamDescription";
        public const string pTariffAgreement = "TariffAgreement";
        public const string pEntities = "Entities";
        public const string pChangeType = "ChangeType";
        public const string pChangeset = "Changeset";
        public const string ObjectDescription = "Параметр тарифа - История";

        /// <summary>
        /// The public constructor passes the same entity name as _Entity, so keep the two strings
        /// equal.
        /// </summary>
        public TARIFF_PARAMETER_HISTORY() : base("IXRARIX.TARIFF_PARAMETER_HISTORY") { }
        protected TARIFF_PARAMETER_HISTORY(string DataName) : base(DataName) { }
        protected TARIFF_PARAMETER_HISTORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected TARIFF_PARAMETER_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Both overrides build a TARIFF_PARAMETER_HISTORY through the matching protected
        /// constructor, so the objects the base produces through these hooks have this type, not
        /// the base type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new TARIFF_PARAMETER_HISTORY(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject() { return new TARIFF_PARAMETER_HISTORY(this.DataName); }

        /// <summary>
        /// Each getter casts the field it looks up to its wrapper type, and a field of any other
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public IntField HistoryID { get { return (IntField)Fields[aHistoryID]; } }
        public GuidField TariffParameterID { get { return (GuidField)Fields[aTariffParameterID]; } }
        public StringField Name { get { return (StringField)Fields[aName]; } }
        public StringField CalcValue { get { return (StringField)Fields[aCalcValue]; } }
        public StringField ParamDescription { get { return (StringField)Fields[aParamDescription]; } }

        /// <summary>
        /// These properties work on the field's Value, not on the field itself: the getter casts
        /// Value to the related entity type, and the setter stores the given object into Value.
        /// </summary>
        public TARIFF_AGREEMENT TariffAgreement { get { return (TARIFF_AGREEMENT)Fields[pTariffAgreement].Value; } set { Fields[pTariffAgreement].Value = value; } }
        public ENTITIES Entities { get { return (ENTITIES)Fields[pEntities].Value; } set { Fields[pEntities].Value = value; } }
        public ENUMS ChangeType { get { return (ENUMS)Fields[pChangeType].Value; } set { Fields[pChangeType].Value = value; } }
        public CHANGESET Changeset { get { return (CHANGESET)Fields[pChangeset].Value; } set { Fields[pChangeset].Value = value; } }

        /// <summary>
        /// Picks the source by apartment: with none it uses the static BaseObject.GetInstance,
        /// otherwise the apartment's own GetInstance, and it casts either result to this type. A
        /// call like GetInstance(false) binds here because bool matches exactly, while a key of any
        /// other type binds to the object overload below.
        /// </summary>
        public static new TARIFF_PARAMETER_HISTORY GetInstance( bool isNew = true, Apartment apartment = null )
        {
            if ( apartment == null )
            {
                return (TARIFF_PARAMETER_HISTORY)BaseObject.GetInstance(_Entity, isNew);
            }
            else return (TARIFF_PARAMETER_HISTORY)apartment.GetInstance(_Entity, isNew);
        }
        public static new TARIFF_PARAMETER_HISTORY GetInstance( object primaryKey, Apartment apartment = null )
        {
            if ( apartment == null )
            {
                return (TARIFF_PARAMETER_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (TARIFF_PARAMETER_HISTORY)apartment.GetInstance(_Entity, primaryKey);
        }
        public const string _Entity = "IXRARIX.TARIFF_PARAMETER_HISTORY";
        /// <summary>
        /// Expression counterparts of the name constants, each built from the same string as its a-
        /// or p-constant.
        /// </summary>
        public new static readonly GEst.Expression.StepString siaHistoryID = new GEst.Expression.StepString("HistoryID");
        public new static readonly GEst.Expression.StepString siaTariffParameterID = new GEst.Expression.StepString("TariffParameterID");
        public new static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");
        public new static readonly GEst.Expression.StepString siaCalcValue = new GEst.Expression.StepString("CalcValue");
        public new static readonly GEst.Expression.StepString siaParamDescription = new GEst.Expression.StepString("ParamDescription");
        public new static readonly GEst.Expression.StepString sipTariffAgreement = new GEst.Expression.StepString("TariffAgreement");
        public new static readonly GEst.Expression.StepString sipEntities = new GEst.Expression.StepString("Entities");
        public new static readonly GEst.Expression.StepString sipChangeType = new GEst.Expression.StepString("ChangeType");
        public new static readonly GEst.Expression.StepString sipChangeset = new GEst.Expression.StepString("Changeset");
    }
}
