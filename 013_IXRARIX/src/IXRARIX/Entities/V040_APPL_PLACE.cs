/*
 * Exposes one record of the data object "IES.V040_APPL_PLACE" through typed properties for a Guid
 * key, the ID_MOP and N_MOP strings, and DATEBEG and DATEEND dates. Each property reads the
 * inherited Fields collection by a name constant and casts the entry. GetInstance creates or loads
 * objects through BaseObject, or through an Apartment when one is passed. The KernelGetObject
 * overrides make base-class creation return this type.
 */
using System;
using System.Xml.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// [float]Классификатор мест обращений (посещений)
    /// </summary>
    [Serializable]
    public class V040_APPL_PLACE : IESDataObject,IFederalDictionary
    {
        /// <summary>
        /// Same value as _Entity and the GetInstance literals; they have to stay equal.
        /// </summary>
        public V040_APPL_PLACE() : base("IES.V040_APPL_PLACE")
        {
        }

        protected V040_APPL_PLACE(string DataName) : base(DataName)
        {
        }

        #region 
        /// <summary>
        /// Target of the three-argument KernelGetObject override.
        /// </summary>
        protected V040_APPL_PLACE(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected V040_APPL_PLACE(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new V040_APPL_PLACE(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a new blank object under the current DataName, not necessarily
        /// "IES.V040_APPL_PLACE".
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new V040_APPL_PLACE(this.DataName);
        }

        /// <summary>
        /// Without an apartment, the object comes from the static BaseObject factory. A mismatched
        /// returned type makes the cast throw.
        /// </summary>
        public static V040_APPL_PLACE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (V040_APPL_PLACE)BaseObject.GetInstance("IES.V040_APPL_PLACE", isNew);
            }
            return (V040_APPL_PLACE)apartment.GetInstance("IES.V040_APPL_PLACE", isNew);
        }
        /// <summary>
        /// Key lookup variant; the same null-apartment rule applies.
        /// </summary>
        public static V040_APPL_PLACE GetInstance(Object primaryKey, Apartment apartment = null)
        {

            if (apartment == null)
            {
                return (V040_APPL_PLACE)BaseObject.GetInstance("IES.V040_APPL_PLACE", primaryKey);
            }
            return (V040_APPL_PLACE)apartment.GetInstance("IES.V040_APPL_PLACE", primaryKey);
        }
        #endregion

        /// <summary>
        /// Each key must match a name in Fields for the property of the same name to resolve.
        /// </summary>
        public const string aV040ApplPlaceID = "V040ApplPlaceID";
        public const string aID_MOP = "ID_MOP";
        public const string aN_MOP = "N_MOP";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        public const string ObjectDescription = "Классификатор мест обращений (посещений)";
        public const string _Entity = "IES.V040_APPL_PLACE";
        
        public GuidField V040ApplPlaceID
        {
            get { return (GuidField)this.Fields[V040_APPL_PLACE.aV040ApplPlaceID]; }
        }
        
        /// <summary>
        /// Returns the StringField object itself; there is no setter.
        /// </summary>
        public StringField ID_MOP
        {
            get { return (StringField)this.Fields[V040_APPL_PLACE.aID_MOP]; }
        }
        
        public StringField N_MOP
        {
            get { return (StringField)this.Fields[V040_APPL_PLACE.aN_MOP]; }
        }
        
        public DateTimeField DATEBEG
        {
            get { return (DateTimeField)this.Fields[V040_APPL_PLACE.aDATEBEG]; }
        }
        
        public DateTimeField DATEEND
        {
            get { return (DateTimeField)this.Fields[V040_APPL_PLACE.aDATEEND]; }
        }
        
        /// <summary>
        /// One StepString per field constant, built once per type.
        /// </summary>
        public static readonly StepString siaV040ApplPlaceID = new StepString(V040_APPL_PLACE.aV040ApplPlaceID);
        public static readonly StepString siaID_MOP = new StepString(V040_APPL_PLACE.aID_MOP);
        public static readonly StepString siaN_MOP = new StepString(V040_APPL_PLACE.aN_MOP);
        public static readonly StepString siaDATEBEG = new StepString(V040_APPL_PLACE.aDATEBEG);
        public static readonly StepString siaDATEEND = new StepString(V040_APPL_PLACE.aDATEEND);
        
    }
}
