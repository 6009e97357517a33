/*
 * Wraps the entity named "IES.RAD_SUB_ISK", which has an integer COD_SUBISK, a Guid SUBISKID and a
 * choice field SUBISK. A nested class holds integer constants 1 to 4 under the choice field's
 * name. GetInstance obtains objects from the BaseObject factory or a supplied Apartment, and each
 * property casts the Fields entry under its name constant.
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
    /// Предмет иска
    /// </summary>
    [Serializable]
    public class RAD_SUB_ISK : IESDataObject
    {
   
        /// <summary>
        /// GetInstance() with no arguments binds here with isNew true and uses the shared
        /// BaseObject factory. The cast throws if the factory returns another type.
        /// </summary>
        public static RAD_SUB_ISK GetInstance(bool isNew = true,  GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
               
                return (RAD_SUB_ISK)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
                
            return (RAD_SUB_ISK)apartment.GetInstance(_Entity, isNew);
        }

        public static RAD_SUB_ISK GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (RAD_SUB_ISK)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_SUB_ISK)apartment.GetInstance(_Entity, primaryKey);
        }

        new public const string ObjectDescription = "Предмет иска"; 
        public const string aCOD_SUBISK = "COD_SUBISK";
        public static readonly StepString siaCOD_SUBISK = new StepString(aCOD_SUBISK); 
        public const string aSUBISKID = "SUBISKID";
        public static readonly StepString siaSUBISKID = new StepString(aSUBISKID); 
        public const string chSUBISK = "SUBISK";
        public static readonly StepString sichSUBISK = new StepString(chSUBISK); 
   /// <summary>
   /// Values match the digits in the names, so _SUBISK._4 is 4. Consts are compiled into callers,
   /// which need rebuilding after a change.
   /// </summary>
   public static class  _SUBISK  {
       public const Int32 _1 = 1;
       public const Int32 _2 = 2;
       public const Int32 _3 = 3;
       public const Int32 _4 = 4;
   }

        new public const string _Entity = "IES.RAD_SUB_ISK"; 

        public RAD_SUB_ISK()
            : base("IES.RAD_SUB_ISK")
        {

        }

        protected RAD_SUB_ISK(string DataName)
            : base(DataName)
        {

        }

        protected RAD_SUB_ISK(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        /// <summary>
        /// Constructor shape used by ISerializable deserialization; it forwards to the base.
        /// </summary>
        protected RAD_SUB_ISK(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od,
            GEst.Common.Apartment apartment, object pkValue)
        {
            return new RAD_SUB_ISK(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new RAD_SUB_ISK(DataName);
        }

        new public IntField COD_SUBISK { get { return ((IntField)Fields[aCOD_SUBISK]); } }

        new public GuidField SUBISKID { get { return ((GuidField)Fields[aSUBISKID]); } }

        /// <summary>
        /// Looks up the ch-prefixed name and needs a ChoiceField there, or the cast throws.
        /// </summary>
        new public ChoiceField SUBISK { get { return ((ChoiceField)Fields[chSUBISK]); } }
    }
}
