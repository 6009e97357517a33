/*
 * Wraps the entity named "IES.RAD_LEG_NORM", which has three fields: the Guid LEGNORMID and the
 * text fields LEGNORM and TEXTLEGNORM. Objects come from GetInstance, which uses the BaseObject
 * factory or a supplied Apartment, and each property casts the Fields entry stored under its name
 * constant.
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
    /// Нормы
    /// </summary>
    [Serializable]
    public class RAD_LEG_NORM : IESDataObject
    {
   
        /// <summary>
        /// Calling GetInstance() with no arguments binds here with isNew true and no apartment, so
        /// the shared factory serves the call.
        /// </summary>
        public static RAD_LEG_NORM GetInstance(bool isNew = true,  GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
               
                return (RAD_LEG_NORM)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
                
            return (RAD_LEG_NORM)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// A Guid key is boxed to object and binds here; a bool argument would bind to the isNew
        /// overload instead.
        /// </summary>
        public static RAD_LEG_NORM GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (RAD_LEG_NORM)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_LEG_NORM)apartment.GetInstance(_Entity, primaryKey);
        }

        new public const string ObjectDescription = "Нормы"; 
        public const string aLEGNORMID = "LEGNORMID";
        /// <summary>
        /// This is static readonly, so it is built once at type initialization from aLEGNORMID and
        /// every later read shares the same StepString instance.
        /// </summary>
        public static readonly StepString siaLEGNORMID = new StepString(aLEGNORMID); 
        public const string aLEGNORM = "LEGNORM";
        public static readonly StepString siaLEGNORM = new StepString(aLEGNORM); 
        public const string aTEXTLEGNORM = "TEXTLEGNORM";
        public static readonly StepString siaTEXTLEGNORM = new StepString(aTEXTLEGNORM); 

        /// <summary>
        /// Must match the literal in the public constructor, which does not read this constant.
        /// </summary>
        new public const string _Entity = "IES.RAD_LEG_NORM"; 

        public RAD_LEG_NORM()
            : base("IES.RAD_LEG_NORM")
        {

        }

        protected RAD_LEG_NORM(string DataName)
            : base(DataName)
        {

        }

        protected RAD_LEG_NORM(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        protected RAD_LEG_NORM(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od,
            GEst.Common.Apartment apartment, object pkValue)
        {
            return new RAD_LEG_NORM(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new RAD_LEG_NORM(DataName);
        }

        /// <summary>
        /// If the stored field is of another type, this cast throws InvalidCastException; a null
        /// entry comes back as null.
        /// </summary>
        new public GuidField LEGNORMID { get { return ((GuidField)Fields[aLEGNORMID]); } }

        new public StringField LEGNORM { get { return ((StringField)Fields[aLEGNORM]); } }

        new public StringField TEXTLEGNORM { get { return ((StringField)Fields[aTEXTLEGNORM]); } }
    }
}
