/*
 * Exposes one record of the data object "IES.V035_MET_INTRO" as typed fields: a Guid key, the
 * MethCode and MethNam strings, and the DATEBEG and DATEEND dates. Each property is a thin cast
 * over the inherited Fields indexer, keyed by the matching constant. Static GetInstance overloads
 * create or load objects through BaseObject or through a supplied Apartment. The KernelGetObject
 * overrides let the base create instances of this class.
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
    /// [float]Способы введения
    /// </summary>
    [Serializable]
    public class V035_MET_INTRO : IESDataObject,IFederalDictionary
    {
        public V035_MET_INTRO() : base("IES.V035_MET_INTRO")
        {
        }

        /// <summary>
        /// Lets the data name differ from _Entity; KernelGetObject() relies on it to repeat the
        /// current object's name.
        /// </summary>
        protected V035_MET_INTRO(string DataName) : base(DataName)
        {
        }

        #region 
        /// <summary>
        /// Target of the three-argument KernelGetObject; it adds nothing beyond the base
        /// constructor.
        /// </summary>
        protected V035_MET_INTRO(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected V035_MET_INTRO(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new V035_MET_INTRO(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new V035_MET_INTRO(this.DataName);
        }

        /// <summary>
        /// When apartment is null, the object comes from the static BaseObject factory; otherwise
        /// it comes from the apartment passed in.
        /// </summary>
        public static V035_MET_INTRO GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (V035_MET_INTRO)BaseObject.GetInstance("IES.V035_MET_INTRO", isNew);
            }
            return (V035_MET_INTRO)apartment.GetInstance("IES.V035_MET_INTRO", isNew);
        }
        /// <summary>
        /// Same routing as above, but looking up by primaryKey. A null result from the factory
        /// passes through the cast as null.
        /// </summary>
        public static V035_MET_INTRO GetInstance(Object primaryKey, Apartment apartment = null)
        {

            if (apartment == null)
            {
                return (V035_MET_INTRO)BaseObject.GetInstance("IES.V035_MET_INTRO", primaryKey);
            }
            return (V035_MET_INTRO)apartment.GetInstance("IES.V035_MET_INTRO", primaryKey);
        }
        #endregion

        /// <summary>
        /// Field names used both by the properties and by the StepString statics below.
        /// </summary>
        public const string aV035MetIntroID = "V035MetIntroID";
        public const string aMethCode = "MethCode";
        public const string aMethNam = "MethNam";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        public const string ObjectDescription = "Способы введения";
        public const string _Entity = "IES.V035_MET_INTRO";
        
        public GuidField V035MetIntroID
        {
            get { return (GuidField)this.Fields[V035_MET_INTRO.aV035MetIntroID]; }
        }
        
        public StringField MethCode
        {
            get { return (StringField)this.Fields[V035_MET_INTRO.aMethCode]; }
        }
        
        public StringField MethNam
        {
            get { return (StringField)this.Fields[V035_MET_INTRO.aMethNam]; }
        }
        
        /// <summary>
        /// The property has no setter; it returns the DateTimeField object itself.
        /// </summary>
        public DateTimeField DATEBEG
        {
            get { return (DateTimeField)this.Fields[V035_MET_INTRO.aDATEBEG]; }
        }
        
        public DateTimeField DATEEND
        {
            get { return (DateTimeField)this.Fields[V035_MET_INTRO.aDATEEND]; }
        }
        
        /// <summary>
        /// Static readonly, so each StepString is created once per type, not once per instance.
        /// </summary>
        public static readonly StepString siaV035MetIntroID = new StepString(V035_MET_INTRO.aV035MetIntroID);
        public static readonly StepString siaMethCode = new StepString(V035_MET_INTRO.aMethCode);
        public static readonly StepString siaMethNam = new StepString(V035_MET_INTRO.aMethNam);
        public static readonly StepString siaDATEBEG = new StepString(V035_MET_INTRO.aDATEBEG);
        public static readonly StepString siaDATEEND = new StepString(V035_MET_INTRO.aDATEEND);
        
    }
}
