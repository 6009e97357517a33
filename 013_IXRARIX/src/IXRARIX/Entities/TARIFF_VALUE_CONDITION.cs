/*
 * Maps a tariff value condition record onto a field-backed data object holding an ID, a name,
 * condition text and links to a TARIFF_AGREEMENT and an ENTITIES object. Besides the name
 * constants, typed field properties, StepString statics and GetInstance factories, it overrides
 * GetRequiredAttributes. That override makes validation and field copying each require their own
 * set of paths on top of the base set.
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
    public class TARIFF_VALUE_CONDITION : IESDataObject
    {
        /// <summary>
        /// Field lookup keys, each with a StepString twin below that holds the same value.
        /// </summary>
        public const string aTariffValueConditionID = "TariffValueConditionID";
        public const string aName = "Name";
        public const string aCondition = "Condition";
        public const string pTariffAgreement = "TariffAgreement";
        public const string pEntities = "Entities";
        public const string ObjectDescription = "Условие функции расчёта тарифа";

        /// <summary>
        /// Passes the same entity name as _Entity.
        /// </summary>
        public TARIFF_VALUE_CONDITION() : base("IXRARIX.TARIFF_VALUE_CONDITION") { }
        protected TARIFF_VALUE_CONDITION(string DataName) : base(DataName) { }
        protected TARIFF_VALUE_CONDITION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected TARIFF_VALUE_CONDITION(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Builds this type through the matching protected constructors, so the instances the base
        /// makes through these hooks are TARIFF_VALUE_CONDITION.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new TARIFF_VALUE_CONDITION(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject() { return new TARIFF_VALUE_CONDITION(this.DataName); }

        public GuidField TariffValueConditionID { get { return (GuidField)Fields[aTariffValueConditionID]; } }
        public StringField Name { get { return (StringField)Fields[aName]; } }
        public StringField Condition { get { return (StringField)Fields[aCondition]; } }

        public TARIFF_AGREEMENT TariffAgreement { get { return (TARIFF_AGREEMENT)Fields[pTariffAgreement].Value; } set { Fields[pTariffAgreement].Value = value; } }
        public ENTITIES Entities { get { return (ENTITIES)Fields[pEntities].Value; } set { Fields[pEntities].Value = value; } }

        /// <summary>
        /// Without an apartment the call goes to BaseObject.GetInstance. isNew is forwarded
        /// unchanged, and the returned object is cast to this type.
        /// </summary>
        public static new TARIFF_VALUE_CONDITION GetInstance( bool isNew = true, Apartment apartment = null )
        {
            if ( apartment == null )
            {
                return (TARIFF_VALUE_CONDITION)BaseObject.GetInstance(_Entity, isNew);
            }
            else return (TARIFF_VALUE_CONDITION)apartment.GetInstance(_Entity, isNew);
        }
        public static new TARIFF_VALUE_CONDITION GetInstance( object primaryKey, Apartment apartment = null )
        {
            if ( apartment == null )
            {
                return (TARIFF_VALUE_CONDITION)BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (TARIFF_VALUE_CONDITION)apartment.GetInstance(_Entity, primaryKey);
        }
        public const string _Entity = "IXRARIX.TARIFF_VALUE_CONDITION";
        public new static readonly GEst.Expression.StepString siaTariffValueConditionID = new GEst.Expression.StepString("TariffValueConditionID");
        public new static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");
        public new static readonly GEst.Expression.StepString siaCondition = new GEst.Expression.StepString("Condition");
        public new static readonly GEst.Expression.StepString sipTariffAgreement = new GEst.Expression.StepString("TariffAgreement");
        public new static readonly GEst.Expression.StepString sipEntities = new GEst.Expression.StepString("Entities");

        /// <summary>
        /// Starts from the base paths and adds to them by context type. A ValidationContext adds
        /// Name, TariffAgreement and Entities, a CopyFieldsContext adds those three plus Condition,
        /// and any other context gets only the base paths. So Condition is copied but not listed
        /// for validation, and the ID path is added in neither case.
        /// </summary>
        public override PathsCollection GetRequiredAttributes( RequiredAttributeContext context )
        {
            var paths = base.GetRequiredAttributes(context);
            // ValidationContext is tested first, so a context of a type that matches both checks
            // takes the validation branch.
            if ( context is ValidationContext )
            {
                paths.Add(siaName);
                paths.Add(sipTariffAgreement);
                paths.Add(sipEntities);
            }
            else if ( context is CopyFieldsContext )
            {
                paths.Add(siaName);
                paths.Add(siaCondition);
                paths.Add(sipTariffAgreement);
                paths.Add(sipEntities);
            }
            return paths;
        }
    }
}
