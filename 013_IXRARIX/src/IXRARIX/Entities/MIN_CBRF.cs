/*
 * Typed access to the IXRARIX.MIN_CBRF data object, which holds an amount (Price), a start date
 * and a link to a CBRF_TYPE object. Each property reads or writes one entry of the inherited
 * Fields collection, using one of the name constants as the key. The GetInstance overloads create
 * or load objects through the inherited factory or a given Apartment. The KernelGetObject
 * overrides let the base type build instances of this concrete class.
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
    ///  Данные объекта "Статичные суммы, установленные РФ" </summary>
    [Serializable]
    public
    class MIN_CBRF : IESDataObject
    {
        /// <summary>
        /// These strings are used twice: as keys for the Fields lookups and as the text of the
        /// StepString path steps further down.
        /// </summary>
        public const string aMinCbrfID = "MinCbrfID";
        public const string aPrice = "Price";
        public const string aDateBegin = "DateBegin";

        /// <summary>
        /// Key of the reference field. CbrfType reads and writes this field's Value rather than
        /// returning a typed field object.
        /// </summary>
        public const string pCbrfType = "CbrfType";

        public const string ObjectDescription = "Статичные суммы, установленные РФ";
        /// <summary>
        /// Entity name passed to the inherited and Apartment GetInstance calls. It matches the
        /// literal given to the base in the public constructor.
        /// </summary>
        public const string _Entity = "IXRARIX.MIN_CBRF";

        public MIN_CBRF() : base( "IXRARIX.MIN_CBRF")
        {
        }

        protected MIN_CBRF( string DataName ) : base( DataName )
        {
        }

        protected MIN_CBRF( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base( od, apartment, pkValue )
        {
        }

        protected MIN_CBRF( SerializationInfo info, StreamingContext context ) : base( info, context )
        {
        }

        /// <summary>
        /// Returns a new MIN_CBRF bound to the given description, apartment and key, so objects the
        /// base builds through this override have this concrete type.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject( GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue )
        {
            return new MIN_CBRF( od, apartment, pkValue);
        }

        /// <summary>
        /// This variant builds a fresh MIN_CBRF from the current DataName only.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new MIN_CBRF( DataName);
        }

        public GuidField MinCbrfID
        {
            get
            {
                return ( GuidField )Fields[ aMinCbrfID];
            }
        }

        public DecimalField Price
        {
            get
            {
                return ( DecimalField )Fields[ aPrice];
            }
        }

        public DateTimeField DateBegin
        {
            get
            {
                return ( DateTimeField )Fields[ aDateBegin];
            }
        }

        public CBRF_TYPE CbrfType
        {
            get
            {
                // The cast returns null when the field holds null and throws InvalidCastException
                // when it holds an object of another type.
                return (CBRF_TYPE) Fields[ pCbrfType].Value;
            }
            set
            {
                Fields[ pCbrfType].Value = value;
            }
        }

        /// <summary>
        /// Path steps are built once per type from the name constants, for code that assembles
        /// attribute paths.
        /// </summary>
        public static readonly StepString siaMinCbrfID = new StepString( aMinCbrfID);
        public static readonly StepString siaPrice = new StepString( aPrice);
        public static readonly StepString siaDateBegin = new StepString( aDateBegin);
        public static readonly StepString sipCbrfType = new StepString( pCbrfType);

        /// <summary>
        /// With no apartment, this uses the inherited GetInstance by entity name; otherwise it asks
        /// the apartment. Either result is cast to MIN_CBRF. isNew defaults to true.
        /// </summary>
        public static MIN_CBRF GetInstance( bool isNew = true, Apartment apartment = null)
        {
            if( apartment == null)
            {
                return ( MIN_CBRF)GetInstance( _Entity, isNew);
            }
            return (MIN_CBRF)apartment.GetInstance( _Entity, isNew);
        }

        /// <summary>
        /// Same dispatch as the overload above, but it fetches by primaryKey instead of passing the
        /// isNew flag.
        /// </summary>
        public static MIN_CBRF GetInstance(object primaryKey, Apartment apartment = null)
        {
            if(apartment == null)
            {
                return (MIN_CBRF)GetInstance(_Entity, primaryKey);
            }
            return (MIN_CBRF)apartment.GetInstance(_Entity, primaryKey);
        }

    }
}
