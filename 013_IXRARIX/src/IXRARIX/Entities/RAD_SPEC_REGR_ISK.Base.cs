/*
 * Exposes the entity named "IES.RAD_SPEC_REGR_ISK", which has an integer COD_SPECREGRISK, a Guid
 * SPECREGRISKID and a choice field SPECREGRISK. A nested class holds integer constants 1 to 6
 * under the choice field's name. GetInstance obtains objects from the BaseObject factory or a
 * supplied Apartment, and each property casts the Fields entry stored under its name constant.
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
    /// Вид лица, участвующего в деле
    /// </summary>
    [Serializable]
    public class RAD_SPEC_REGR_ISK : IESDataObject
    {
   
        /// <summary>
        /// The apartment argument picks the source: null means the static BaseObject factory,
        /// otherwise that apartment. The cast throws if the source returns another type.
        /// </summary>
        public static RAD_SPEC_REGR_ISK GetInstance(bool isNew = true,  GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
               
                return (RAD_SPEC_REGR_ISK)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
                
            return (RAD_SPEC_REGR_ISK)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// An int or Guid key is boxed to object and binds here, while a bool argument binds to the
        /// isNew overload.
        /// </summary>
        public static RAD_SPEC_REGR_ISK GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (RAD_SPEC_REGR_ISK)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_SPEC_REGR_ISK)apartment.GetInstance(_Entity, primaryKey);
        }

        new public const string ObjectDescription = "Вид лица, участвующего в деле"; 
        public const string aCOD_SPECREGRISK = "COD_SPECREGRISK";
        public static readonly StepString siaCOD_SPECREGRISK = new StepString(aCOD_SPECREGRISK); 
        public const string aSPECREGRISKID = "SPECREGRISKID";
        public static readonly StepString siaSPECREGRISKID = new StepString(aSPECREGRISKID); 
        public const string chSPECREGRISK = "SPECREGRISK";
        public static readonly StepString sichSPECREGRISK = new StepString(chSPECREGRISK); 
   /// <summary>
   /// Six constants whose values equal the digits in their names, from _1 as 1 to _6 as 6. As
   /// consts, they are inlined into callers.
   /// </summary>
   public static class  _SPECREGRISK  {
       public const Int32 _1 = 1;
       public const Int32 _2 = 2;
       public const Int32 _3 = 3;
       public const Int32 _4 = 4;
       public const Int32 _5 = 5;
       public const Int32 _6 = 6;
   }

        new public const string _Entity = "IES.RAD_SPEC_REGR_ISK"; 

        public RAD_SPEC_REGR_ISK()
            : base("IES.RAD_SPEC_REGR_ISK")
        {

        }

        protected RAD_SPEC_REGR_ISK(string DataName)
            : base(DataName)
        {

        }

        protected RAD_SPEC_REGR_ISK(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        protected RAD_SPEC_REGR_ISK(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// Base code calling this override receives a RAD_SPEC_REGR_ISK built with the given
        /// description, apartment and key.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od,
            GEst.Common.Apartment apartment, object pkValue)
        {
            return new RAD_SPEC_REGR_ISK(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new RAD_SPEC_REGR_ISK(DataName);
        }

        new public IntField COD_SPECREGRISK { get { return ((IntField)Fields[aCOD_SPECREGRISK]); } }

        new public GuidField SPECREGRISKID { get { return ((GuidField)Fields[aSPECREGRISKID]); } }

        /// <summary>
        /// Indexes Fields with the ch-prefixed name and throws InvalidCastException unless a
        /// ChoiceField is stored there.
        /// </summary>
        new public ChoiceField SPECREGRISK { get { return ((ChoiceField)Fields[chSPECREGRISK]); } }
    }
}
