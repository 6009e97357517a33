/*
 * Typed wrapper for the IXRARIX.TARIFF_AGREEMENT data object, the parent of four child lists:
 * tariff groups, agreement coefficients, tariff value groups and tariff parameters. It also holds
 * a reference to a TARIFF_SECTION and a two-value ConfigurationType choice. Initialize sets
 * defaults for new objects. GetRequiredAttributes tells the framework which attribute paths matter
 * for validation or for copying. InternalValidate extends the base validation to two of the child
 * lists, the same two that are named for ValidationContext.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GEst;
using GEst.Common;
using RaldaVia.Common;
using RaldaVia.Entities;
using GEst.Description;
using G = GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
    /// <summary>
    ///  Данные объекта "Тарифное соглашение" </summary>
    [Serializable]
    public
    class TARIFF_AGREEMENT : IESDataObject
    {
        /// <summary>
        /// Keys of attributes that are read as typed fields; these and the later constants are
        /// reused as the text of the StepString steps.
        /// </summary>
        public const string aTariffAgreementID = "TariffAgreementID";
        public const string aCode = "Code";
        public const string aName = "Name";
        public const string aDateBegin = "DateBegin";
        public const string aIsActive = "IsActive";

        /// <summary>
        /// Key of an entry read as a ChoiceField; its allowed values are listed in
        /// _ConfigurationType.
        /// </summary>
        public const string chConfigurationType = "ConfigurationType";

        /// <summary>
        ///  Сведения о разделе тарифного соглашения </summary>
        public const string pTariffSection = "TariffSection";

        /// <summary>
        /// Keys of entries read as ChildList collections rather than single values.
        /// </summary>
        public const string cTariffGroups = "TariffGroups";
        public const string cAgreementCoefficients = "AgreementCoefficients";
        public const string cTariffValueGroups = "TariffValueGroups";
        public const string cTariffParameters = "TariffParameters";

        public const string ObjectDescription = "Тарифное соглашение";
        public const string _Entity = "IXRARIX.TARIFF_AGREEMENT";

        public TARIFF_AGREEMENT() : base( "IXRARIX.TARIFF_AGREEMENT")
        {
        }

        protected TARIFF_AGREEMENT( string DataName ) : base( DataName )
        {
        }

        protected TARIFF_AGREEMENT( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base( od, apartment, pkValue )
        {
        }

        protected TARIFF_AGREEMENT( SerializationInfo info, StreamingContext context ) : base( info, context )
        {
        }

        /// <summary>
        /// Lets the base obtain a TARIFF_AGREEMENT bound to a description, apartment and key.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue )
        {
            return new TARIFF_AGREEMENT( od, apartment, pkValue);
        }

        /// <summary>
        /// Builds a fresh TARIFF_AGREEMENT from the current DataName only.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new TARIFF_AGREEMENT( DataName);
        }

        public GuidField TariffAgreementID
        {
            get
            {
                return ( GuidField )Fields[ aTariffAgreementID];
            }
        }

        public StringField Code
        {
            get
            {
                return ( StringField )Fields[ aCode];
            }
        }

        public StringField Name
        {
            get
            {
                return ( StringField )Fields[ aName];
            }
        }

        public DateTimeField DateBegin
        {
            get
            {
                return ( DateTimeField )Fields[ aDateBegin];
            }
        }

        public BoolField IsActive
        {
            get
            {
                return ( BoolField )Fields[ aIsActive];
            }
        }

        public ChoiceField ConfigurationType
        {
            get
            {
                return ( ChoiceField )Fields[ chConfigurationType];
            }
        }

        public TARIFF_SECTION TariffSection
        {
            get
            {
                // Returns null when no section is set; throws InvalidCastException if the field
                // holds another type.
                return (TARIFF_SECTION) Fields[ pTariffSection].Value;
            }
            set
            {
                Fields[ pTariffSection].Value = value;
            }
        }

        public GEst.Common.Collections.ChildList TariffGroups
        {
            get
            {
                // The whole Fields entry is the ChildList, so no Value is read here.
                return (GEst.Common.Collections.ChildList) Fields[ cTariffGroups];
            }
        }

        public GEst.Common.Collections.ChildList AgreementCoefficients
        {
            get
            {
                return (GEst.Common.Collections.ChildList) Fields[ cAgreementCoefficients];
            }
        }

        public GEst.Common.Collections.ChildList TariffValueGroups
        {
            get
            {
                return (GEst.Common.Collections.ChildList) Fields[ cTariffValueGroups];
            }
        }

        public GEst.Common.Collections.ChildList TariffParameters
        {
            get
            {
                return (GEst.Common.Collections.ChildList) Fields[ cTariffParameters];
            }
        }

        /// <summary>
        /// Path steps built once from the key constants. GetRequiredAttributes adds them directly
        /// or uses them as collection keys through GetCollection.
        /// </summary>
        public static readonly StepString siaTariffAgreementID = new StepString( aTariffAgreementID);
        public static readonly StepString siaCode = new StepString( aCode);
        public static readonly StepString siaName = new StepString( aName);
        public static readonly StepString siaDateBegin = new StepString( aDateBegin);
        public static readonly StepString siaIsActive = new StepString( aIsActive);
        public static readonly StepString sichConfigurationType = new StepString( chConfigurationType);
        public static readonly StepString sipTariffSection = new StepString( pTariffSection);
        public static readonly StepString sicTariffGroups = new StepString( cTariffGroups);
        public static readonly StepString sicAgreementCoefficients = new StepString( cAgreementCoefficients);
        public static readonly StepString sicTariffValueGroups = new StepString( cTariffValueGroups);
        public static readonly StepString sicTariffParameters = new StepString( cTariffParameters);

        /// <summary>
        /// Numeric values of the ConfigurationType choice; Initialize writes the literal 0, which
        /// equals _0.
        /// </summary>
        public static class _ConfigurationType
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }

        /// <summary>
        /// With no apartment, this uses the inherited GetInstance by entity name and isNew;
        /// otherwise the apartment's. The result is cast to TARIFF_AGREEMENT.
        /// </summary>
        public static TARIFF_AGREEMENT GetInstance( bool isNew = true, Apartment apartment = null)
        {
            if( apartment == null)
            {
                return ( TARIFF_AGREEMENT)GetInstance( _Entity, isNew);
            }
            return (TARIFF_AGREEMENT)apartment.GetInstance( _Entity, isNew);
        }

        /// <summary>
        /// Same routing as the overload above, fetching by primaryKey.
        /// </summary>
        public static TARIFF_AGREEMENT GetInstance(object primaryKey, Apartment apartment = null)
        {
            if(apartment == null)
            {
                return (TARIFF_AGREEMENT)GetInstance(_Entity, primaryKey);
            }
            return (TARIFF_AGREEMENT)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// base.Initialize runs first, so the two defaults below replace anything the base might
        /// have written to these fields.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // New agreements start with ConfigurationType 0 and IsActive true.
            ConfigurationType.Value = 0;
            IsActive.Value = true;
        }

        /// <summary>
        /// Starts from the base collection and adds entries according to the context type. A
        /// context that is neither ValidationContext nor CopyFieldsContext gets the base result
        /// unchanged.
        /// </summary>
        public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            PathsCollection pc = base.GetRequiredAttributes(context);
            if( context is ValidationContext)
            {
                // Under each child-list step this nests the required attributes of the child
                // entity type, so validation reaches into the value groups and parameters.
                pc.GetCollection( sicTariffValueGroups).Add( GetRequiredAttributes( "IXRARIX.TARIFF_VALUE_GROUP", context));
                pc.GetCollection( sicTariffParameters).Add( GetRequiredAttributes( "IXRARIX.TARIFF_PARAMETER", context));
            }
            else
            if( context is RaldaVia.Common.CopyFieldsContext)
            {
                // For copying, the listed own attributes are Code, Name, DateBegin,
                // ConfigurationType and IsActive; TariffAgreementID is not among them.
                pc.Add( siaCode);
                pc.Add( siaName);
                pc.Add( siaDateBegin);
                pc.Add( sichConfigurationType);
                pc.Add( siaIsActive);
                // The section reference is copied through the TARIFF_SECTION entity's own required
                // attributes, nested under the reference step.
                pc.GetCollection( sipTariffSection).Add( GetRequiredAttributes( "IXRARIX.TARIFF_SECTION", context));
                // All four child lists are added, each with the required attributes of its child
                // entity type, so a copy carries the whole agreement tree.
                pc.GetCollection( sicTariffValueGroups).Add( GetRequiredAttributes( "IXRARIX.TARIFF_VALUE_GROUP", context));
                pc.GetCollection( sicAgreementCoefficients).Add( GetRequiredAttributes( "IXRARIX.AGREEMENT_COEFFICIENT", context));
                pc.GetCollection( sicTariffGroups).Add( GetRequiredAttributes( "IXRARIX.TARIFF_GROUP", context));
                pc.GetCollection( sicTariffParameters).Add( GetRequiredAttributes( "IXRARIX.TARIFF_PARAMETER", context));
            }
            // The same collection object is returned after the additions above.
            return pc;
        }

        /// <summary>
        /// Collects the base errors first, then adds the results of validating the
        /// TariffValueGroups and TariffParameters children to the same collection.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
        {
            ValidateErrorsCollection ret = base.InternalValidate( context);
            // Only these two child lists are validated here; TariffGroups and
            // AgreementCoefficients get no child validation in this method.
            Validate( context, sicTariffValueGroups, ret);
            Validate( context, sicTariffParameters, ret);
            return ret;
        }
    }
}
