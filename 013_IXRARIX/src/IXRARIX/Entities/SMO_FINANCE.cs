/*
 * Typed wrapper for the IXRARIX.SMO_FINANCE data object, which pairs an amount (Price) and a start
 * date with a reference to an F002_SMO object. Simple attributes come back as typed field objects
 * taken from the inherited Fields collection. The reference is exposed through its stored Value.
 * Static GetInstance overloads route creation and lookup either through the inherited factory or
 * through a supplied Apartment. The KernelGetObject overrides let the base type produce
 * SMO_FINANCE instances.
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
    ///  Данные объекта "Финансирование СМО на ведение дел" </summary>
    [Serializable]
    public
    class SMO_FINANCE : IESDataObject
    {
        /// <summary>
        /// Each constant is the key of one Fields entry and also the text of the matching
        /// StepString below, so changing one changes both uses.
        /// </summary>
        public const string aSmoFinanceID = "SmoFinanceID";
        public const string aDateBegin = "DateBegin";
        public const string aPrice = "Price";

        /// <summary>
        ///  Код СМО из секции F002Pack </summary>
        public const string pF002Smo = "F002Smo";

        public const string ObjectDescription = "Финансирование СМО на ведение дел";
        /// <summary>
        /// Entity name used by both GetInstance overloads; it is the same text the public
        /// constructor passes to the base.
        /// </summary>
        public const string _Entity = "IXRARIX.SMO_FINANCE";

        public SMO_FINANCE() : base( "IXRARIX.SMO_FINANCE")
        {
        }

        protected SMO_FINANCE( string DataName ) : base( DataName )
        {
        }

        protected SMO_FINANCE( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base( od, apartment, pkValue )
        {
        }

        protected SMO_FINANCE( SerializationInfo info, StreamingContext context ) : base( info, context )
        {
        }

        /// <summary>
        /// Hands the base a new SMO_FINANCE bound to the given description, apartment and primary
        /// key value.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue )
        {
            return new SMO_FINANCE( od, apartment, pkValue);
        }

        /// <summary>
        /// Builds a new SMO_FINANCE carrying only the current DataName.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new SMO_FINANCE( DataName);
        }

        public GuidField SmoFinanceID
        {
            get
            {
                return ( GuidField )Fields[ aSmoFinanceID];
            }
        }

        public DateTimeField DateBegin
        {
            get
            {
                return ( DateTimeField )Fields[ aDateBegin];
            }
        }

        public DecimalField Price
        {
            get
            {
                return ( DecimalField )Fields[ aPrice];
            }
        }

        public F002_SMO F002Smo
        {
            get
            {
                // Returns null if the reference field is empty; throws InvalidCastException if it
                // holds some other object type.
                return (F002_SMO) Fields[ pF002Smo].Value;
            }
            set
            {
                // Assigns the object to the field's Value; the property does no check of its own
                // here.
                Fields[ pF002Smo].Value = value;
            }
        }

        /// <summary>
        /// Path steps are created once from the name constants for code that builds attribute paths
        /// over this entity.
        /// </summary>
        public static readonly StepString siaSmoFinanceID = new StepString( aSmoFinanceID);
        public static readonly StepString siaDateBegin = new StepString( aDateBegin);
        public static readonly StepString siaPrice = new StepString( aPrice);
        public static readonly StepString sipF002Smo = new StepString( pF002Smo);

        /// <summary>
        /// Without an apartment, this calls the inherited GetInstance with the entity name and
        /// isNew; with one, it calls the apartment's GetInstance. The result is cast to
        /// SMO_FINANCE.
        /// </summary>
        public static SMO_FINANCE GetInstance( bool isNew = true, Apartment apartment = null)
        {
            if( apartment == null)
            {
                return ( SMO_FINANCE)GetInstance( _Entity, isNew);
            }
            return (SMO_FINANCE)apartment.GetInstance( _Entity, isNew);
        }

        /// <summary>
        /// Looks up by primaryKey along the same two routes instead of taking the isNew flag.
        /// </summary>
        public static SMO_FINANCE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if(apartment == null)
            {
                return (SMO_FINANCE)GetInstance(_Entity, primaryKey);
            }
            return (SMO_FINANCE)apartment.GetInstance(_Entity, primaryKey);
        }

    }
}
