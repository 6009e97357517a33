/*
 * Typed wrapper for the IXRARIX.SOUL_TARIFF data object, which holds a decimal Tariff value and a
 * start date. It has no reference or child-list fields; each property casts an entry of the
 * inherited Fields collection to its field type. Static GetInstance overloads create or fetch
 * instances either through the inherited factory or through a given Apartment. The KernelGetObject
 * overrides make the base produce this concrete type.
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
    ///  Данные объекта "Размер годового подушевого финансирования" </summary>
    [Serializable]
    public
    class SOUL_TARIFF : IESDataObject
    {
        /// <summary>
        /// These keys serve both the Fields lookups and the StepString path steps declared below.
        /// </summary>
        public const string aSoulTariffID = "SoulTariffID";
        public const string aTariff = "Tariff";
        public const string aDateBegin = "DateBegin";

        public const string ObjectDescription = "Размер годового подушевого финансирования";
        /// <summary>
        /// Entity name used for every GetInstance call; it equals the literal in the public
        /// constructor.
        /// </summary>
        public const string _Entity = "IXRARIX.SOUL_TARIFF";

        public SOUL_TARIFF() : base( "IXRARIX.SOUL_TARIFF")
        {
        }

        protected SOUL_TARIFF( string DataName ) : base( DataName )
        {
        }

        protected SOUL_TARIFF( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base( od, apartment, pkValue )
        {
        }

        protected SOUL_TARIFF( SerializationInfo info, StreamingContext context ) : base( info, context )
        {
        }

        /// <summary>
        /// Lets the base obtain a new SOUL_TARIFF tied to a description, apartment and key.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue )
        {
            return new SOUL_TARIFF( od, apartment, pkValue);
        }

        /// <summary>
        /// Produces a new SOUL_TARIFF with the current DataName only.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new SOUL_TARIFF( DataName);
        }

        public GuidField SoulTariffID
        {
            get
            {
                return ( GuidField )Fields[ aSoulTariffID];
            }
        }

        public DecimalField Tariff
        {
            get
            {
                // The cast throws InvalidCastException if the Tariff entry is not a DecimalField.
                return ( DecimalField )Fields[ aTariff];
            }
        }

        public DateTimeField DateBegin
        {
            get
            {
                return ( DateTimeField )Fields[ aDateBegin];
            }
        }

        /// <summary>
        /// Created once per type from the key constants for use as attribute path steps.
        /// </summary>
        public static readonly StepString siaSoulTariffID = new StepString( aSoulTariffID);
        public static readonly StepString siaTariff = new StepString( aTariff);
        public static readonly StepString siaDateBegin = new StepString( aDateBegin);

        /// <summary>
        /// A null apartment sends the call to the inherited GetInstance; otherwise the apartment's
        /// GetInstance is used. Both results are cast to SOUL_TARIFF.
        /// </summary>
        public static SOUL_TARIFF GetInstance( bool isNew = true, Apartment apartment = null)
        {
            if( apartment == null)
            {
                return ( SOUL_TARIFF)GetInstance( _Entity, isNew);
            }
            return (SOUL_TARIFF)apartment.GetInstance( _Entity, isNew);
        }

        /// <summary>
        /// Same routing as the overload above, keyed by primaryKey.
        /// </summary>
        public static SOUL_TARIFF GetInstance(object primaryKey, Apartment apartment = null)
        {
            if(apartment == null)
            {
                return (SOUL_TARIFF)GetInstance(_Entity, primaryKey);
            }
            return (SOUL_TARIFF)apartment.GetInstance(_Entity, primaryKey);
        }

    }
}
