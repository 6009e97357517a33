/*
 * Models the entity named "IES.RAD_SERG_OFF", which has an integer COD_SERG, five text fields from
 * NAMSERG_OFF to EMAILSERG_OFF and a Guid SERGOFFID. Two static GetInstance overloads obtain
 * objects by the isNew flag or by primary key, from either the BaseObject factory or a given
 * Apartment. The KernelGetObject overrides let base code build this concrete type. Each property
 * reads its field from the inherited Fields collection under its name constant and casts it.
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
    /// Подразделения Федеральной службы судебных приставов
    /// </summary>
    [Serializable]
    public class RAD_SERG_OFF : IESDataObject
    {
   
        /// <summary>
        /// A null apartment sends the request to the static BaseObject factory, and any other value
        /// sends it to that apartment. The result must be a RAD_SERG_OFF, or the cast throws.
        /// </summary>
        public static RAD_SERG_OFF GetInstance(bool isNew = true,  GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
               
                return (RAD_SERG_OFF)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
                
            return (RAD_SERG_OFF)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// An int or Guid key is boxed and binds here; a bool binds to the isNew overload, so a
        /// bool key needs a cast to object.
        /// </summary>
        public static RAD_SERG_OFF GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (RAD_SERG_OFF)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_SERG_OFF)apartment.GetInstance(_Entity, primaryKey);
        }

        new public const string ObjectDescription = "Подразделения Федеральной службы судебных приставов"; 
        public const string aCOD_SERG = "COD_SERG";
        public static readonly StepString siaCOD_SERG = new StepString(aCOD_SERG); 
        public const string aNAMSERG_OFF = "NAMSERG_OFF";
        public static readonly StepString siaNAMSERG_OFF = new StepString(aNAMSERG_OFF); 
        public const string aADDRSERG_OFF = "ADDRSERG_OFF";
        public static readonly StepString siaADDRSERG_OFF = new StepString(aADDRSERG_OFF); 
        public const string aPHONESERG_OFF = "PHONESERG_OFF";
        public static readonly StepString siaPHONESERG_OFF = new StepString(aPHONESERG_OFF); 
        public const string aFAXSERG_OFF = "FAXSERG_OFF";
        public static readonly StepString siaFAXSERG_OFF = new StepString(aFAXSERG_OFF); 
        public const string aEMAILSERG_OFF = "EMAILSERG_OFF";
        public static readonly StepString siaEMAILSERG_OFF = new StepString(aEMAILSERG_OFF); 
        public const string aSERGOFFID = "SERGOFFID";
        public static readonly StepString siaSERGOFFID = new StepString(aSERGOFFID); 

        /// <summary>
        /// Must match the literal in the public constructor below. Callers inline the const value
        /// and need rebuilding after a change.
        /// </summary>
        new public const string _Entity = "IES.RAD_SERG_OFF"; 

        public RAD_SERG_OFF()
            : base("IES.RAD_SERG_OFF")
        {

        }

        protected RAD_SERG_OFF(string DataName)
            : base(DataName)
        {

        }

        protected RAD_SERG_OFF(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        /// <summary>
        /// Constructor shape used by ISerializable deserialization; it forwards straight to the
        /// base.
        /// </summary>
        protected RAD_SERG_OFF(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od,
            GEst.Common.Apartment apartment, object pkValue)
        {
            return new RAD_SERG_OFF(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new RAD_SERG_OFF(DataName);
        }

        new public IntField COD_SERG { get { return ((IntField)Fields[aCOD_SERG]); } }

        new public StringField NAMSERG_OFF { get { return ((StringField)Fields[aNAMSERG_OFF]); } }

        new public StringField ADDRSERG_OFF { get { return ((StringField)Fields[aADDRSERG_OFF]); } }

        new public StringField PHONESERG_OFF { get { return ((StringField)Fields[aPHONESERG_OFF]); } }

        new public StringField FAXSERG_OFF { get { return ((StringField)Fields[aFAXSERG_OFF]); } }

        new public StringField EMAILSERG_OFF { get { return ((StringField)Fields[aEMAILSERG_OFF]); } }

        /// <summary>
        /// Expects a GuidField under aSERGOFFID. Because of new, a base-typed reference reaches any
        /// base member of this name instead of this accessor.
        /// </summary>
        new public GuidField SERGOFFID { get { return ((GuidField)Fields[aSERGOFFID]); } }
    }
}
