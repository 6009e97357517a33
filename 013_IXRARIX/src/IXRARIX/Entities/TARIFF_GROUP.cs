/*
 * Typed wrapper for the IXRARIX.TARIFF_GROUP data object, a group under a TARIFF_AGREEMENT with a
 * name, a priority, a condition text, an entity path text and a child list of agreement tariffs.
 * It also references an ENTITIES object. HRPath has no stored property; CalculateAttribute builds
 * it from EntPath whenever the framework asks for that field. Initialize stamps EditDate on new
 * objects. GetRequiredAttributes defines what a CopyFieldsContext copies.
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
    ///  Данные объекта "Группа тарифов" </summary>
    [Serializable]
    public
    class TARIFF_GROUP : IESDataObject
    {
        /// <summary>
        /// Keys for the Fields lookups, reused as the text of the StepString steps.
        /// </summary>
        public const string aTariffGroupID = "TariffGroupID";
        public const string aName = "Name";
        public const string aPriority = "Priority";
        public const string aCondition = "Condition";
        public const string aEntPath = "EntPath";
        public const string aEditDate = "EditDate";

        /// <summary>
        ///  Ссылка на тариное соглашение </summary>
        public const string pTariffAgreement = "TariffAgreement";

        /// <summary>
        ///  Сущность данных, в котором могут применяться тарифные коэффициенты </summary>
        public const string pEntities = "Entities";

        public const string cAgreementTariffs = "AgreementTariffs";
        /// <summary>
        /// Key of a calculated attribute that CalculateAttribute fills; no typed property exposes
        /// it.
        /// </summary>
        public const string aHRPath = "HRPath";

        public const string ObjectDescription = "Группа тарифов";
        public const string _Entity = "IXRARIX.TARIFF_GROUP";

        public TARIFF_GROUP() : base( "IXRARIX.TARIFF_GROUP")
        {
        }

        protected TARIFF_GROUP( string DataName ) : base( DataName )
        {
        }

        protected TARIFF_GROUP( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base( od, apartment, pkValue )
        {
        }

        protected TARIFF_GROUP( SerializationInfo info, StreamingContext context ) : base( info, context )
        {
        }

        /// <summary>
        /// Lets the base obtain a TARIFF_GROUP bound to a description, apartment and key.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue )
        {
            return new TARIFF_GROUP( od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new TARIFF_GROUP( DataName);
        }

        public GuidField TariffGroupID
        {
            get
            {
                return ( GuidField )Fields[ aTariffGroupID];
            }
        }

        public StringField Name
        {
            get
            {
                return ( StringField )Fields[ aName];
            }
        }

        public IntField Priority
        {
            get
            {
                return ( IntField )Fields[ aPriority];
            }
        }

        public StringField Condition
        {
            get
            {
                return ( StringField )Fields[ aCondition];
            }
        }

        public StringField EntPath
        {
            get
            {
                return ( StringField )Fields[ aEntPath];
            }
        }

        public DateTimeField EditDate
        {
            get
            {
                return ( DateTimeField )Fields[ aEditDate];
            }
        }

        public TARIFF_AGREEMENT TariffAgreement
        {
            get
            {
                // Returns null for an unset reference; throws InvalidCastException if the field
                // holds another type.
                return (TARIFF_AGREEMENT) Fields[ pTariffAgreement].Value;
            }
            set
            {
                Fields[ pTariffAgreement].Value = value;
            }
        }

        public RaldaVia.Entities.ENTITIES Entities
        {
            get
            {
                // Read by CalculateAttribute only as a non-null check before HRPath is built.
                return (RaldaVia.Entities.ENTITIES) Fields[ pEntities].Value;
            }
            set
            {
                Fields[ pEntities].Value = value;
            }
        }

        public GEst.Common.Collections.ChildList AgreementTariffs
        {
            get
            {
                // The Fields entry itself is the ChildList of agreement tariffs.
                return (GEst.Common.Collections.ChildList) Fields[ cAgreementTariffs];
            }
        }

        /// <summary>
        /// Built once from the key constants; GetRequiredAttributes uses several of them.
        /// </summary>
        public static readonly StepString siaTariffGroupID = new StepString( aTariffGroupID);
        public static readonly StepString siaName = new StepString( aName);
        public static readonly StepString siaPriority = new StepString( aPriority);
        public static readonly StepString siaCondition = new StepString( aCondition);
        public static readonly StepString siaEntPath = new StepString( aEntPath);
        public static readonly StepString siaEditDate = new StepString( aEditDate);
        public static readonly StepString sipTariffAgreement = new StepString( pTariffAgreement);
        public static readonly StepString sipEntities = new StepString( pEntities);
        public static readonly StepString sicAgreementTariffs = new StepString( cAgreementTariffs);
        public static readonly StepString siaHRPath = new StepString( aHRPath);

        /// <summary>
        /// A null apartment routes to the inherited GetInstance; otherwise the apartment is asked.
        /// The result is cast to TARIFF_GROUP.
        /// </summary>
        public static TARIFF_GROUP GetInstance( bool isNew = true, Apartment apartment = null)
        {
            if( apartment == null)
            {
                return ( TARIFF_GROUP)GetInstance( _Entity, isNew);
            }
            return (TARIFF_GROUP)apartment.GetInstance( _Entity, isNew);
        }

        /// <summary>
        /// Same routing as the overload above, fetching by primaryKey.
        /// </summary>
        public static TARIFF_GROUP GetInstance(object primaryKey, Apartment apartment = null)
        {
            if(apartment == null)
            {
                return (TARIFF_GROUP)GetInstance(_Entity, primaryKey);
            }
            return (TARIFF_GROUP)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Dispatches on the field's description name: HRPath is computed here, and every other
        /// field goes to the base.
        /// </summary>
        protected override void CalculateAttribute( IObjectField of, StepString step )
        {
            switch( of.Description.Name)
            {
                case aHRPath:
                {
                    // Both conditions must hold. If Entities is null, or EntPath is empty, HRPath
                    // becomes an empty string even when the other one is set.
                    if( Entities != null && !EntPath.IsEmpty)
                    {
                        // EntPath text is parsed into a Path object before it can be rendered.
                        Path p = GEst.Expression.LexemProcessor.ParseToPath( EntPath.Value);
                        // Renders the path as human-readable text against the description of
                        // IXRARIX.SCHET_SLUCH. That description is fixed here and is not taken
                        // from the Entities object.
                        of.Value = GEst.Expression.Lexem.ToHRString( p, GetObjectDescription( "IXRARIX.SCHET_SLUCH"));
                    }
                    else
                    {
                        // Assigning an empty string rather than leaving the previous value means a
                        // cleared EntPath also clears HRPath.
                        of.Value = string.Empty;
                    }
                }
                break;
                default:
                {
                    // Any field other than HRPath is calculated by the base unchanged.
                    base.CalculateAttribute( of, step);
                }
                break;
            }
        }

        /// <summary>
        /// base.Initialize runs first, then EditDate is set, so a new group's EditDate comes from
        /// LocalConfiguration.GetDateTime at creation.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            EditDate.Value = LocalConfiguration.GetDateTime();
        }

        /// <summary>
        /// Adds entries only for CopyFieldsContext; every other context gets the base collection
        /// unchanged.
        /// </summary>
        public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            PathsCollection pc = base.GetRequiredAttributes(context);
            // TariffGroupID, EditDate and the calculated HRPath are not listed, so a copy leaves
            // them to the new object's own initialization or calculation.
            if( context is RaldaVia.Common.CopyFieldsContext)
            {
                pc.Add( siaName);
                pc.Add( siaPriority);
                pc.Add( siaCondition);
                pc.Add( siaEntPath);
                // Both references are added as single steps, so the copy points to the same
                // agreement and entities object rather than copying their attributes.
                pc.Add( sipTariffAgreement);
                pc.Add( sipEntities);
                // Child agreement tariffs are copied with the required attributes of the
                // AGREEMENT_TARIFF entity, nested under the child-list step.
                pc.GetCollection( sicAgreementTariffs).Add( GetRequiredAttributes( "IXRARIX.AGREEMENT_TARIFF", context));
            }
            // The same collection is returned with any additions.
            return pc;
        }
    }
}
