/*
 * Maps a tariff section record onto a field-backed data object with an ID, a name, a condition
 * text, a related COMPANY and a child list named TariffAgreements. Properties look up their fields
 * by the string constants, and the StepString statics repeat those names for expressions.
 * Instances come from the GetInstance overloads, which use a supplied Apartment in preference to
 * BaseObject.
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
    public class TARIFF_SECTION : IESDataObject
    {
        public const string aTariffSectionID = "TariffSectionID";
        public const string aSectionName = "SectionName";
        public const string aCondition = "Condition";
        public const string pCompany = "Company";
        public const string cTariffAgreements = "TariffAgreements";
        public const string ObjectDescription = "Раздел тарифных соглашений";

        /// <summary>
        /// The name passed here must stay equal to _Entity, which GetInstance hands to the factory.
        /// </summary>
        public TARIFF_SECTION() : base("IXRARIX.TARIFF_SECTION") { }
        protected TARIFF_SECTION(string DataName) : base(DataName) { }
        protected TARIFF_SECTION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected TARIFF_SECTION(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Factory hooks that return this type through the matching protected constructors, so the
        /// base never gets a plain base instance from them.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new TARIFF_SECTION(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject() { return new TARIFF_SECTION(this.DataName); }

        public GuidField TariffSectionID { get { return (GuidField)Fields[aTariffSectionID]; } }
        public StringField SectionName { get { return (StringField)Fields[aSectionName]; } }
        public StringField Condition { get { return (StringField)Fields[aCondition]; } }

        /// <summary>
        /// Company reads and writes the related object through the field's Value. TariffAgreements
        /// has no setter and returns the field itself cast to ChildList, so callers work on that
        /// list object rather than replacing it.
        /// </summary>
        public COMPANY Company { get { return (COMPANY)Fields[pCompany].Value; } set { Fields[pCompany].Value = value; } }
        public ChildList TariffAgreements { get { return (ChildList)Fields[cTariffAgreements]; } }

        public static new TARIFF_SECTION GetInstance( bool isNew = true, Apartment apartment = null )
        {
            if ( apartment == null )
            {
                return (TARIFF_SECTION)BaseObject.GetInstance(_Entity, isNew);
            }
            else return (TARIFF_SECTION)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// The key is passed on unchanged. With apartment null the lookup goes to BaseObject,
        /// otherwise to that apartment, and the result is cast to TARIFF_SECTION.
        /// </summary>
        public static new TARIFF_SECTION GetInstance( object primaryKey, Apartment apartment = null )
        {
            if ( apartment == null )
            {
                return (TARIFF_SECTION)BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (TARIFF_SECTION)apartment.GetInstance(_Entity, primaryKey);
        }
        public const string _Entity = "IXRARIX.TARIFF_SECTION";
        public new static readonly GEst.Expression.StepString siaTariffSectionID = new GEst.Expression.StepString("TariffSectionID");
        public new static readonly GEst.Expression.StepString siaSectionName = new GEst.Expression.StepString("SectionName");
        public new static readonly GEst.Expression.StepString siaCondition = new GEst.Expression.StepString("Condition");
        public new static readonly GEst.Expression.StepString sipCompany = new GEst.Expression.StepString("Company");
        public new static readonly GEst.Expression.StepString sicTariffAgreements = new GEst.Expression.StepString("TariffAgreements");
    }
}
