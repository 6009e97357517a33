/*
 * Provides typed access to the entity named "IES.RAD_PROSE_OFF", which has an integer COD_PROSE,
 * five text fields from NAMPROSE_OFF to EMAILPROSE_OFF, a Guid PROSEOFFTID and a text Comment. The
 * static GetInstance methods get objects through the BaseObject factory or a given Apartment. The
 * KernelGetObject overrides make base code build this concrete type, and each property reads its
 * field from the inherited Fields collection by its name constant.
 */
using System;
using System.Runtime.Serialization;
using GEst.Expression;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using IXRARIX.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Прокуратура
    /// </summary>
    [Serializable]
    public class RAD_PROSE_OFF : IESDataObject
    {
   
        /// <summary>
        /// The apartment check decides which source answers: null means the static BaseObject
        /// factory, otherwise the given apartment. The cast to RAD_PROSE_OFF throws
        /// InvalidCastException on any other type.
        /// </summary>
        public static RAD_PROSE_OFF GetInstance(bool isNew = true,  GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
               
                return (RAD_PROSE_OFF)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
                
            return (RAD_PROSE_OFF)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// An int or Guid key is boxed to object and binds here, but a bool argument binds to the
        /// isNew overload instead.
        /// </summary>
        public static RAD_PROSE_OFF GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (RAD_PROSE_OFF)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_PROSE_OFF)apartment.GetInstance(_Entity, primaryKey);
        }

        new public const string ObjectDescription = "Прокуратура"; 
        public const string aCOD_PROSE = "COD_PROSE";
        public static readonly StepString siaCOD_PROSE = new StepString(aCOD_PROSE); 
        public const string aNAMPROSE_OFF = "NAMPROSE_OFF";
        public static readonly StepString siaNAMPROSE_OFF = new StepString(aNAMPROSE_OFF); 
        public const string aADDRPROSE_OFF = "ADDRPROSE_OFF";
        public static readonly StepString siaADDRPROSE_OFF = new StepString(aADDRPROSE_OFF); 
        public const string aPHONEPROSE_OFF = "PHONEPROSE_OFF";
        public static readonly StepString siaPHONEPROSE_OFF = new StepString(aPHONEPROSE_OFF); 
        public const string aFAXPROSE_OFF = "FAXPROSE_OFF";
        public static readonly StepString siaFAXPROSE_OFF = new StepString(aFAXPROSE_OFF); 
        public const string aEMAILPROSE_OFF = "EMAILPROSE_OFF";
        public static readonly StepString siaEMAILPROSE_OFF = new StepString(aEMAILPROSE_OFF); 
        public const string aPROSEOFFTID = "PROSEOFFTID";
        public static readonly StepString siaPROSEOFFTID = new StepString(aPROSEOFFTID); 
        /// <summary>
        /// Unlike the other name constants, this one is mixed case, and the Comment property looks
        /// the field up with exactly this spelling.
        /// </summary>
        public const string aComment = "Comment";
        public static readonly StepString siaComment = new StepString(aComment); 

        /// <summary>
        /// The public constructor repeats this literal rather than reading the constant, so the two
        /// must change together.
        /// </summary>
        new public const string _Entity = "IES.RAD_PROSE_OFF"; 

        public RAD_PROSE_OFF()
            : base("IES.RAD_PROSE_OFF")
        {

        }

        protected RAD_PROSE_OFF(string DataName)
            : base(DataName)
        {

        }

        protected RAD_PROSE_OFF(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        /// <summary>
        /// Constructor shape used by ISerializable deserialization; it only forwards its arguments
        /// to the base.
        /// </summary>
        protected RAD_PROSE_OFF(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od,
            GEst.Common.Apartment apartment, object pkValue)
        {
            return new RAD_PROSE_OFF(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new RAD_PROSE_OFF(DataName);
        }

        new public IntField COD_PROSE { get { return ((IntField)Fields[aCOD_PROSE]); } }

        new public StringField NAMPROSE_OFF { get { return ((StringField)Fields[aNAMPROSE_OFF]); } }

        new public StringField ADDRPROSE_OFF { get { return ((StringField)Fields[aADDRPROSE_OFF]); } }

        new public StringField PHONEPROSE_OFF { get { return ((StringField)Fields[aPHONEPROSE_OFF]); } }

        new public StringField FAXPROSE_OFF { get { return ((StringField)Fields[aFAXPROSE_OFF]); } }

        new public StringField EMAILPROSE_OFF { get { return ((StringField)Fields[aEMAILPROSE_OFF]); } }

        /// <summary>
        /// Expects a GuidField under aPROSEOFFTID; a field of another type makes the cast throw.
        /// </summary>
        new public GuidField PROSEOFFTID { get { return ((GuidField)Fields[aPROSEOFFTID]); } }

        /// <summary>
        /// Because of new, a base-typed reference reaches any base member named Comment rather than
        /// this accessor.
        /// </summary>
        new public StringField Comment { get { return ((StringField)Fields[aComment]); } }
    }
}
