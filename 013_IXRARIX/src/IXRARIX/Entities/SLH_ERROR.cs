/*
 * Defines a serializable GEst data object that ties one EXPERTISE_ERROR to one SCHET_LOAD_HISTORY
 * and keeps an integer Count alongside them, plus a Guid key. The key and Count are exposed as
 * typed field objects from the inherited Fields collection. The two references are read and
 * written through each field's Value. Static GetInstance overloads create or load an instance
 * through the base class or a given Apartment.
 */
using System;
using GEst;
using GEst.Common;
using RaldaVia.Common;
using GEst.Description;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    [Serializable]
    public class SLH_ERROR : IESDataObject
    {
        public const string aSlhErrorID = "SlhErrorID";
        /// <summary>
        /// Count is held in an IntField. Callers get the field object and work with its value
        /// themselves.
        /// </summary>
        public const string aCount = "Count";
        
        /// <summary>
        /// Keys of the two object references. Each is used both by its property and by its
        /// StepString.
        /// </summary>
        public const string pExpertiseError = "ExpertiseError";
        public const string pSchetLoadHistory = "SchetLoadHistory";
        
        public const string ObjectDescription = "Ошибки загруженного счета";
        public const string _Entity = "IXRARIX.SLH_ERROR";
        /// <summary>
        /// The public constructor uses _Entity. The DataName constructor lets the copy hook keep
        /// the current data name.
        /// </summary>
        public SLH_ERROR(): base(_Entity) { }

        protected SLH_ERROR(string DataName) : base(DataName) { }
        
        protected SLH_ERROR(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }

        protected SLH_ERROR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        /// <summary>
        /// These override the base factory hooks so that objects built through them are SLH_ERROR
        /// instances.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new SLH_ERROR(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new SLH_ERROR(DataName);
        }
        /// <summary>
        /// If the stored field is not a GuidField, the cast throws InvalidCastException.
        /// </summary>
        public GuidField SlhErrorID
        {
            get
            {
                return (GuidField)Fields[aSlhErrorID];
            }
        }
        
        public IntField Count
        {
            get
            {
                return (IntField)Fields[aCount];
            }
        }
        
        /// <summary>
        /// This reads Value rather than the field. A null reference yields null, and any other type
        /// throws InvalidCastException.
        /// </summary>
        public EXPERTISE_ERROR ExpertiseError
        {
            get
            {
                return (EXPERTISE_ERROR)Fields[pExpertiseError].Value;
            }
            set
            {
                Fields[pExpertiseError].Value = value;
            }
        }
        
        /// <summary>
        /// Same pattern as ExpertiseError: the setter stores the given SCHET_LOAD_HISTORY into the
        /// field's Value.
        /// </summary>
        public SCHET_LOAD_HISTORY SchetLoadHistory
        {
            get
            {
                return (SCHET_LOAD_HISTORY)Fields[pSchetLoadHistory].Value;
            }
            set
            {
                Fields[pSchetLoadHistory].Value = value;
            }
        }
        
        /// <summary>
        /// With no Apartment, this resolves to the inherited overload taking the entity name and
        /// isNew, because no local overload takes a string and a Boolean.
        /// </summary>
        public static SLH_ERROR GetInstance(Boolean isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (SLH_ERROR) GetInstance(_Entity, isNew);
            }
            else return (SLH_ERROR) apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// The object returned for primaryKey is cast to SLH_ERROR, so an object of any other type
        /// throws.
        /// </summary>
        public static SLH_ERROR GetInstance(Object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (SLH_ERROR) BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (SLH_ERROR) apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// StepString wrappers built from the key constants, for use in GEst expressions.
        /// </summary>
        public static readonly GEst.Expression.StepString siaSlhErrorID = new GEst.Expression.StepString(aSlhErrorID);
        public static readonly GEst.Expression.StepString siaCount = new GEst.Expression.StepString(aCount);
        public static readonly GEst.Expression.StepString sipExpertiseError = new GEst.Expression.StepString(pExpertiseError);
        public static readonly GEst.Expression.StepString sipSchetLoadHistory = new GEst.Expression.StepString(pSchetLoadHistory);
    }
}
