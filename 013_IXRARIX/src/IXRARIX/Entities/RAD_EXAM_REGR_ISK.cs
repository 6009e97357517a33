/*
 * Defines a data entity class on the GEst object framework whose three attributes (an integer, a
 * Guid and a choice value) are read by name through the inherited Fields collection. Callers get
 * instances from GetInstance, which goes either to a given Apartment or to the inherited static
 * factory. The framework calls the KernelGetObject overrides so that the object it builds has this
 * exact type. REGRESSION_ACTION stores a reference to one of these objects in its own
 * COD_EXAMREGRISK field.
 */
namespace IXRARIX.Entities
{
    using System;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Description;
    using GEst.Expression;
    using IXRARIX.Processes;
    
    
    [Serializable()]
    public class RAD_EXAM_REGR_ISK : IESDataObject
    {
        
        /// <summary>
        /// Marked new because the base class already has a member with this name. The property
        /// below looks up Fields by this exact string.
        /// </summary>
        public new const string aCOD_EXAMREGRISK = "COD_EXAMREGRISK";
        
        public new static readonly StepString siaCOD_EXAMREGRISK = new StepString(aCOD_EXAMREGRISK);
        
        public const string aEXAMREGRISKID = "EXAMREGRISKID";
        
        public static readonly StepString siaEXAMREGRISKID = new StepString(aEXAMREGRISKID);
        
        public const string chEXAMREGRISK = "EXAMREGRISK";
        
        public static readonly StepString sichEXAMREGRISK = new StepString(chEXAMREGRISK);
        
        public const string ObjectDescription = "Стадия рассмотрения дела";
        
        /// <summary>
        /// Every factory call in this class passes this entity name, and the public constructor
        /// binds new objects to it.
        /// </summary>
        public new const string _Entity = "IES.RAD_EXAM_REGR_ISK";
        
        public RAD_EXAM_REGR_ISK() : 
                this(_Entity)
        {
        }
        
        protected RAD_EXAM_REGR_ISK(string DataName) : 
                base(DataName)
        {
        }
        
        protected RAD_EXAM_REGR_ISK(IObjectDescription od, Apartment apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }

        protected RAD_EXAM_REGR_ISK(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        /// <summary>
        /// Factory hook that hands the framework a RAD_EXAM_REGR_ISK rather than a base object, so
        /// the casts in GetInstance succeed.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return (new RAD_EXAM_REGR_ISK(od, apartment, pkValue));
        }
        
        protected override BaseObject KernelGetObject()
        {
            return (new RAD_EXAM_REGR_ISK(this.DataName));
        }
        
        /// <summary>
        /// With no apartment, the inherited static lookup is used; otherwise the apartment creates
        /// the object. The cast throws InvalidCastException if a different type comes back.
        /// </summary>
        public static RAD_EXAM_REGR_ISK GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return ((RAD_EXAM_REGR_ISK)(GetInstance(_Entity, isNew)));
            }
            else
            {
                return ((RAD_EXAM_REGR_ISK)(apartment.GetInstance(_Entity, isNew)));
            }
        }
        
        public static RAD_EXAM_REGR_ISK GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return ((RAD_EXAM_REGR_ISK)(GetInstance(_Entity, primaryKey)));
            }
            else
            {
                return ((RAD_EXAM_REGR_ISK)(apartment.GetInstance(_Entity, primaryKey)));
            }
        }
        
        public new IntField COD_EXAMREGRISK
        {
            get
            {
                return ((IntField)(this.Fields[aCOD_EXAMREGRISK]));
            }
        }
        
        public GuidField EXAMREGRISKID
        {
            get
            {
                return ((GuidField)(this.Fields[aEXAMREGRISKID]));
            }
        }
        
        public ChoiceField EXAMREGRISK
        {
            get
            {
                return ((ChoiceField)(this.Fields[chEXAMREGRISK]));
            }
        }
        
        /// <summary>
        /// Seven integer constants, 1 through 7. Being const, they are compiled into any code that
        /// uses them, so changing a value means rebuilding those callers.
        /// </summary>
        public static class _EXAMREGRISK
        {
            
            public const int _1 = 1;
            
            public const int _2 = 2;
            
            public const int _3 = 3;
            
            public const int _4 = 4;
            
            public const int _5 = 5;
            
            public const int _6 = 6;
            
            public const int _7 = 7;
        }
    }
}
