/*
 * Exposes the entity named "IES.RAD_PROC", which has an integer COD_PROC, a Guid PROCID and a
 * choice field PROC. The choice field's name constant uses the ch prefix instead of a. The nested
 * class _PROC holds the integer constants 1 to 3 under that field's name. Objects come from
 * GetInstance through the BaseObject factory or an Apartment.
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
    /// Порядок производства
    /// </summary>
    [Serializable]
    public class RAD_PROC : IESDataObject
    {
   
        /// <summary>
        /// Without an apartment, the static BaseObject factory answers; with one, that apartment
        /// does. The cast to RAD_PROC throws if another type comes back.
        /// </summary>
        public static RAD_PROC GetInstance(bool isNew = true,  GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
               
                return (RAD_PROC)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
                
            return (RAD_PROC)apartment.GetInstance(_Entity, isNew);
        }

        public static RAD_PROC GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (RAD_PROC)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_PROC)apartment.GetInstance(_Entity, primaryKey);
        }

        new public const string ObjectDescription = "Порядок производства"; 
        public const string aCOD_PROC = "COD_PROC";
        public static readonly StepString siaCOD_PROC = new StepString(aCOD_PROC); 
        public const string aPROCID = "PROCID";
        public static readonly StepString siaPROCID = new StepString(aPROCID); 
        public const string chPROC = "PROC";
        public static readonly StepString sichPROC = new StepString(chPROC); 
   /// <summary>
   /// Each constant's value equals the digit in its name, so _PROC._2 is 2. As consts, they are
   /// inlined into callers.
   /// </summary>
   public static class  _PROC  {
       public const Int32 _1 = 1;
       public const Int32 _2 = 2;
       public const Int32 _3 = 3;
   }

        new public const string _Entity = "IES.RAD_PROC"; 

        public RAD_PROC()
            : base("IES.RAD_PROC")
        {

        }

        protected RAD_PROC(string DataName)
            : base(DataName)
        {

        }

        protected RAD_PROC(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        protected RAD_PROC(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// Base code that creates objects through this override receives RAD_PROC instances built
        /// from the given description, apartment and key.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od,
            GEst.Common.Apartment apartment, object pkValue)
        {
            return new RAD_PROC(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new RAD_PROC(DataName);
        }

        new public IntField COD_PROC { get { return ((IntField)Fields[aCOD_PROC]); } }

        new public GuidField PROCID { get { return ((GuidField)Fields[aPROCID]); } }

        /// <summary>
        /// Indexes Fields with chPROC rather than an a-prefixed name and expects a ChoiceField
        /// there, or the cast throws.
        /// </summary>
        new public ChoiceField PROC { get { return ((ChoiceField)Fields[chPROC]); } }
    }
}
