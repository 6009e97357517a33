/*
 * Represents the entity named "IES.RAD_RES_REGR_ISK", which has an integer COD_RESREGRISK, a Guid
 * RESREGRISKID and a choice field RESREGRISK. A nested class holds integer constants 1 to 3 under
 * the choice field's name. GetInstance returns objects from the BaseObject factory or a supplied
 * Apartment, and each property casts the Fields entry under its name constant.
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
    /// Результат рассмотрения дела
    /// </summary>
    [Serializable]
    public class RAD_RES_REGR_ISK : IESDataObject
    {
   
        /// <summary>
        /// With no arguments, this overload wins with isNew true and no apartment, so the shared
        /// factory handles the call.
        /// </summary>
        public static RAD_RES_REGR_ISK GetInstance(bool isNew = true,  GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
               
                return (RAD_RES_REGR_ISK)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
                
            return (RAD_RES_REGR_ISK)apartment.GetInstance(_Entity, isNew);
        }

        public static RAD_RES_REGR_ISK GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (RAD_RES_REGR_ISK)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_RES_REGR_ISK)apartment.GetInstance(_Entity, primaryKey);
        }

        new public const string ObjectDescription = "Результат рассмотрения дела"; 
        public const string aCOD_RESREGRISK = "COD_RESREGRISK";
        public static readonly StepString siaCOD_RESREGRISK = new StepString(aCOD_RESREGRISK); 
        public const string aRESREGRISKID = "RESREGRISKID";
        public static readonly StepString siaRESREGRISKID = new StepString(aRESREGRISKID); 
        /// <summary>
        /// The ch prefix marks the choice field's name; the RESREGRISK property indexes Fields with
        /// it.
        /// </summary>
        public const string chRESREGRISK = "RESREGRISK";
        public static readonly StepString sichRESREGRISK = new StepString(chRESREGRISK); 
   /// <summary>
   /// Each value equals the digit in its name, so _RESREGRISK._3 is 3. Being consts, they are
   /// compiled into callers.
   /// </summary>
   public static class  _RESREGRISK  {
       public const Int32 _1 = 1;
       public const Int32 _2 = 2;
       public const Int32 _3 = 3;
   }

        new public const string _Entity = "IES.RAD_RES_REGR_ISK"; 

        public RAD_RES_REGR_ISK()
            : base("IES.RAD_RES_REGR_ISK")
        {

        }

        protected RAD_RES_REGR_ISK(string DataName)
            : base(DataName)
        {

        }

        protected RAD_RES_REGR_ISK(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        protected RAD_RES_REGR_ISK(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// Lets base code that calls this override obtain a RAD_RES_REGR_ISK; the parameterless
        /// overload below keeps the current DataName.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od,
            GEst.Common.Apartment apartment, object pkValue)
        {
            return new RAD_RES_REGR_ISK(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new RAD_RES_REGR_ISK(DataName);
        }

        new public IntField COD_RESREGRISK { get { return ((IntField)Fields[aCOD_RESREGRISK]); } }

        new public GuidField RESREGRISKID { get { return ((GuidField)Fields[aRESREGRISKID]); } }

        /// <summary>
        /// Throws InvalidCastException if the entry under chRESREGRISK is not a ChoiceField.
        /// </summary>
        new public ChoiceField RESREGRISK { get { return ((ChoiceField)Fields[chRESREGRISK]); } }
    }
}
